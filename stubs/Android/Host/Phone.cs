// Part of the Android stand-in: the phone the app runs on; navigation, inflation, main-thread work and resources go through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Fingerprints;
using Android.Locations;
using Android.Net;
using Android.Views;
using Android.Widget;

namespace AndroidStub
{
    public static class Phone
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly Queue<Action> queue = new Queue<Action>();
        static XElement manifest;

        /// <summary>The app: its Resource class, receivers and activities; its folder holds Properties/ and Resources/.</summary>
        public static Assembly App { get; private set; }
        public static Application Application { get; } = new Application();
        /// <summary>The app's data folder: the Personal folder, chosen by the device or the test.</summary>
        public static string DataDir => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        public static string PackageName => (string)Manifest.Attribute("package");
        /// <summary>The activity stack, top last.</summary>
        public static readonly List<Activity> Activities = new List<Activity>();
        /// <summary>Every intent the app started, in order (its own activities and other apps).</summary>
        public static readonly List<Intent> Intents = new List<Intent>();
        public static readonly List<string> Toasts = new List<string>();
        /// <summary>The dialogs on screen, in the order shown.</summary>
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        /// <summary>The permissions the user granted.</summary>
        public static readonly HashSet<string> Granted = new HashSet<string>();
        public static View Focused { get; internal set; }

        static string AppDir => Path.GetDirectoryName(App.Location);
        static XElement Manifest => manifest ??= XElement.Load(Path.Combine(AppDir, "Properties", "AndroidManifest.xml"));

        public static void Start(Assembly app)
        {
            App = app;
            manifest = null;
        }

        /// <summary>Runs the work posted to the main thread until none is left.</summary>
        public static void WaitIdle()
        {
            while (queue.Count > 0) queue.Dequeue()();
        }

        /// <summary>Queues work for the main thread.</summary>
        public static void Post(Action action) => queue.Enqueue(action);

        // For now an intent is recorded; the activity stack comes with the device.
        internal static void StartActivity(Context from, Intent intent, int requestCode) => Intents.Add(intent);

        internal static void Finish(Activity activity) => Activities.Remove(activity);

        // For now an empty frame; reading the layout XML comes with the device.
        internal static View Inflate(Context context, int layout) => new FrameLayout(context);

        // The user allows what the manifest declares; Android refuses the rest.
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var declared = Manifest.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name")).ToHashSet();
            Granted.UnionWith(permissions.Where(declared.Contains));
            var results = permissions.Select(p => Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        /// <summary>Turns the network on or off; the app's connectivity receivers hear of it as the manifest would register them.</summary>
        public static void Network(bool on)
        {
            DeviceState.NetworkOn = on;
            foreach (var type in App.GetTypes().Where(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(ConnectivityManager.ConnectivityAction))))
            {
                var receiver = (BroadcastReceiver)Activator.CreateInstance(type);
                Post(() => receiver.OnReceive(Application, new Intent(ConnectivityManager.ConnectivityAction).PutExtra(ConnectivityManager.ExtraNoConnectivity, !on)));
            }
        }

        /// <summary>Moves the phone; the location listeners get OnLocationChanged.</summary>
        public static void MoveTo(double latitude, double longitude)
        {
            DeviceState.Latitude = latitude;
            DeviceState.Longitude = longitude;
            foreach (var listener in LocationManager.Instance.Listeners.ToList()) Post(() => listener.OnLocationChanged(LocationManager.Last));
        }

        /// <summary>A finger on the reader: the waiting authentication succeeds (and ends) or fails.</summary>
        public static void Finger(bool recognised)
        {
            var (callback, cancel) = FingerprintManager.Waiting;
            if (callback == null || cancel?.IsCanceled == true) return;
            if (recognised) FingerprintManager.Waiting = default;
            Post(() =>
            {
                if (recognised) callback.OnAuthenticationSucceeded(new FingerprintManager.AuthenticationResult());
                else callback.OnAuthenticationFailed();
            });
        }

        /// <summary>The app's resource id, e.g. Id("id", "btn_submit") is Resource.Id.btn_submit; 0 when there is none.</summary>
        public static int Id(string kind, string name) => (int?)ResourceClass(kind)?.GetField(name)?.GetValue(null) ?? 0;

        /// <summary>The name of the app's resource of that kind and id; null when there is none.</summary>
        public static string Name(string kind, int id) => ResourceClass(kind)?.GetFields().FirstOrDefault(f => f.GetValue(null) is int i && i == id)?.Name;

        /// <summary>The value of a string or colour resource, from Resources/values/strings.xml or colors.xml.</summary>
        public static string Value(string kind, int id)
        {
            var name = Name(kind, id);
            return (string)XElement.Load(Path.Combine(AppDir, "Resources", "values", kind + "s.xml")).Elements(kind).FirstOrDefault(e => (string)e.Attribute("name") == name);
        }

        internal static string String(int id) => id == Android.Resource.String.Cancel ? "Cancel" : Value("string", id);

        static Type ResourceClass(string kind) => App.GetType(App.GetName().Name + ".Resource+" + char.ToUpper(kind[0]) + kind.Substring(1));
    }
}
