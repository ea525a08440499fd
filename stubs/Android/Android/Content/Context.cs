// Part of the Android stand-in: Context and the phone services it hands out.
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using AndroidStub;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string FingerprintService = "fingerprint";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";

        public virtual AssetManager Assets => new AssetManager();
        public virtual ContentResolver ContentResolver => new ContentResolver();
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Java.IO.File FilesDir => new Java.IO.File(Phone.DataDir);
        public virtual PackageManager PackageManager => new PackageManager();
        public virtual Resources Resources => new Resources();
        public virtual string PackageName => Phone.PackageName;

        public virtual Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(Path.Combine(Phone.DataDir, "external", type));

        /// <summary>
        /// Each call reads the file into a new object, unlike Android, which keeps one shared
        /// instance per name.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            FingerprintService => new Android.Hardware.Fingerprints.FingerprintManager(),
            InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            LocationService => Android.Locations.LocationManager.Instance,
            _ => null
        };

        public virtual Permission CheckSelfPermission(string permission) =>
            Phone.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public virtual Stream OpenFileOutput(string name, FileCreationMode mode) => File.Create(Path.Combine(FilesDir.Path, name));

        public virtual void StartActivity(Intent intent) => Phone.StartActivity(this, intent, -1);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }

        /// <summary>
        /// Ignores the base context, unlike Android, where a wrapper forwards its calls to it.
        /// </summary>
        public ContextWrapper(Context @base) { }
    }

    public enum FileCreationMode { Private = 0 }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : System.Exception { }

    public enum DialogButtonType { Neutral = -3, Negative = -2, Positive = -1 }

    public class DialogClickEventArgs : System.EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }
}
