using System.IO;
using System.Linq;
using Android.Widget;
using AndroidStub;
using Jallatia.Mobility.Droid;

namespace Jallatia.Mobility.Tests.Screens
{
    // The app freshly installed on the phone stand-in against EspServer (new Esp(seed)) and started as the launcher
    // starts it; LogIn goes through the login screen as the user does.
    static class OnPhone
    {
        /// <summary>
        /// Returns the running Esp, which the caller disposes.
        /// </summary>
        public static Esp Start(object seed, bool logIn = true)
        {
            var esp = new Esp(seed);
            // A fresh install and a fresh phone: what an earlier test left in the data folder, the phone and the app's statics.
            var prefs = Path.Combine(Phone.DataDir, "shared_prefs");
            // Directory.Delete throws on a missing folder, hence the check. File.Delete returns
            // quietly when the file is absent. Clearing shared_prefs drops a remembered username
            // and a stored Firebase token.
            if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
            File.Delete(Path.Combine(Phone.DataDir, "permissions"));
            (DeviceState.FingerprintHardware, DeviceState.FingerprintEnrolled) = (false, false);
            DeviceState.Refused.Clear();
            (DeviceState.Latitude, DeviceState.Longitude, App.Latitude, App.longitude) = (null, null, 0, 0);
            // The start comes only after the reset, so the app reads clean state.
            Phone.Start(typeof(App).Assembly);
            if (logIn) LogIn();
            return esp;
        }

        /// <summary>
        /// The default password is the one every seed gives the user "jsmith".
        /// </summary>
        public static void LogIn(string password = "Field#2024")
        {
            Phone.Type("etUsername", "jsmith");
            Phone.Type("etPassword", password);
            Phone.Click("btnLogin");
        }

        public static string Text(string id) => ((TextView)Phone.Find(id)).Text;

        public static string[] Rows(string list) => Phone.Rows((AdapterView)Phone.Find(list)).ToArray();
    }
}
