// Part of the Android stand-in: the phone the app runs on, as the device (stubs/Device) and the tests drive it.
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
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;

namespace AndroidStub
{
    public static partial class Phone
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement manifest;
        static List<Type> receivers;

        /// <summary>The app: its Resource class, receivers and activities; its folder holds Properties/ and Resources/.</summary>
        public static Assembly App { get; private set; }
        public static Application Application { get; private set; } = new Application();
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
        /// <summary>The permissions the user granted, kept in the data folder's "permissions" file.</summary>
        public static readonly HashSet<string> Granted = new HashSet<string>();
        public static View Focused { get; internal set; }
        /// <summary>An intent's extras by name.</summary>
        public static IReadOnlyDictionary<string, object> Extras(Intent intent) => intent.Extras.Values;
        /// <summary>The activity on screen.</summary>
        public static Activity Top => Activities.LastOrDefault();

        /// <summary>The dialog in front of the top activity: an AlertDialog, or a DialogFragment with its view; null when none.</summary>
        public static Java.Lang.Object Dialog =>
            Dialogs.LastOrDefault(d => d.Context == Top) ?? (Java.Lang.Object)(Top as FragmentActivity)?.SupportFragmentManager.Fragments.LastOrDefault(f => f is DialogFragment && f.View != null);

        static string GrantedFile => Path.Combine(DataDir, "permissions");
        static string AppDir => Path.GetDirectoryName(App.Location);
        static XElement Manifest => manifest ??= XElement.Load(Path.Combine(AppDir, "Properties", "AndroidManifest.xml"));
        static IEnumerable<string> Declared => Manifest.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name"));

        /// <summary>Starts the app as the launcher does: its [Application] class, then its MainLauncher activity.</summary>
        public static void Start(Assembly app)
        {
            App = app;
            manifest = null;
            lock (queue)
            {
                queue.Clear();
                running = 0;
            }
            Activities.Clear(); Intents.Clear(); Toasts.Clear(); Dialogs.Clear(); Granted.Clear();
            Focused = null;
            // A normal permission is granted when the app is installed, a dangerous one when the user allows it.
            Granted.UnionWith(Declared.Where(p => p == Android.Manifest.Permission.UseFingerprint));
            if (File.Exists(GrantedFile)) Granted.UnionWith(File.ReadAllLines(GrantedFile));
            LocationManager.Instance.Listeners.Clear();
            FingerprintManager.Waiting = default;
            var types = app.GetTypes();
            receivers = types.Where(t => t.IsDefined(typeof(BroadcastReceiverAttribute)) && t.IsDefined(typeof(IntentFilterAttribute))).ToList();
            var type = types.FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute)));
            Application = type == null ? new Application() : (Application)Activator.CreateInstance(type, true);
            var launcher = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() =>
            {
                Application.OnCreate();
                StartActivity(Application, new Intent(Application, launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask), -1);
            });
        }

        /// <summary>Runs the action on the main thread, then waits for idle.</summary>
        public static void Run(Action action)
        {
            Post(action);
            WaitIdle();
        }

        /// <summary>Starts an activity from outside the app, as `am start` does.</summary>
        public static void Launch(Intent intent) => Run(() => StartActivity(Application, intent.AddFlags(ActivityFlags.NewTask), -1));

        /// <summary>The visible views of a view tree, in tree order.</summary>
        public static IEnumerable<View> Views(View root) =>
            root == null || root.Visibility != ViewStates.Visible ? Enumerable.Empty<View>()
            : root is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Views(g.GetChildAt(i))).Prepend(root) : new[] { root };

        /// <summary>The views the user can reach: those of the dialog in front, else those of the top activity.</summary>
        public static IEnumerable<View> Views() => Dialog switch
        {
            AlertDialog d => Views(d.View).Concat(d.Buttons.Values),
            DialogFragment f => Views(f.View),
            _ => Views(Top?.Window.DecorView)
        };

        /// <summary>The reachable view with that id name (Resource.Id), that text or that handle (see Handle); null when none.</summary>
        public static View Find(string idOrText) =>
            Views().FirstOrDefault(v => Name("id", v.Id) == idOrText) ?? Views().FirstOrDefault(v => (v as TextView)?.Text == idOrText)
            ?? Views().FirstOrDefault(v => Handle(v, Views()) == idOrText);

        /// <summary>A view by its type and rank among the views of that type, e.g. "EditText#2" (for views made in code without an id).</summary>
        public static string Handle(View view, IEnumerable<View> among) =>
            $"{view.GetType().Name}#{among.TakeWhile(v => v != view).Count(v => v.GetType() == view.GetType()) + 1}";

        /// <summary>The rows of a list or spinner as its adapter makes them: the texts of each row, joined with " | ".</summary>
        public static IEnumerable<string> Rows(AdapterView list) => Enumerable.Range(0, list.adapter?.Count ?? 0)
            .Select(i => string.Join(" | ", Views(list.adapter.GetView(i, null, list)).Select(Shown).Where(t => !string.IsNullOrEmpty(t))));

        /// <summary>What a view shows: a text view its text, an image view its image resource's name.</summary>
        public static string Shown(View view) => view switch
        {
            TextView t => t.Text,
            ImageView i when i.ImageResource != 0 => "@" + Name("drawable", i.ImageResource),
            ImageView { Picture: { } p } => $"picture {p.Width}x{p.Height}",
            TabLayout l => string.Join(" | ", Tabs(l).Select((t, i) => i == l.SelectedTabPosition ? $"[{t.Text}]" : t.Text)),
            _ => null
        };

        static IEnumerable<TabLayout.Tab> Tabs(TabLayout layout) => Enumerable.Range(0, layout.TabCount).Select(layout.GetTabAt);

        /// <summary>A tap on an enabled view (a compound button toggles, a text field takes the focus; a view made unclickable ignores it).</summary>
        public static void Click(string idOrText) => Run(() =>
        {
            var tab = Find(idOrText) == null ? Views().OfType<TabLayout>().SelectMany(Tabs).FirstOrDefault(t => t.Text == idOrText) : null;
            if (tab != null) tab.Select();
            else if (Reach(idOrText) is EditText field) { field.RequestFocus(); field.PerformClick(); }
            else if (Reach(idOrText) is { Clickable: true } view) view.PerformClick();
        });

        /// <summary>The pull-down on a refresh layout.</summary>
        public static void Pull(string id) => Run(() => ((AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)Reach(id)).PerformRefresh());

        /// <summary>A long press on an enabled view.</summary>
        public static void Hold(string idOrText) => Run(() => Reach(idOrText).PerformLongClick());

        /// <summary>Types the text into the text field (replacing what it held).</summary>
        public static void Type(string id, string text) => Run(() =>
        {
            var field = (TextView)Reach(id);
            field.RequestFocus();
            field.Text = text;
        });

        /// <summary>A tap on the list's row at that position.</summary>
        public static void Item(string list, int position) => Run(() => ((AdapterView)Reach(list)).PerformItemClick(null, position, position));

        /// <summary>Picks the spinner's item at that position.</summary>
        public static void Select(string spinner, int position) => Run(() => ((AdapterView)Reach(spinner)).SetSelection(position));

        /// <summary>The titles of the top activity's options menu.</summary>
        public static IEnumerable<string> MenuItems => Items(Top?.Menu).Select(i => i.TitleFormatted.ToString());

        /// <summary>Picks the item of the top activity's options menu with that title.</summary>
        public static void Menu(string title) =>
            Run(() => Top.OnOptionsItemSelected(Items(Top.Menu).FirstOrDefault(i => i.TitleFormatted.ToString() == title) ?? throw new ArgumentException("No menu item " + title)));

        /// <summary>The back key: cancels the dialog in front (when cancelable), else goes to the activity.</summary>
        public static void Back() => Run(() =>
        {
            if (Dialog is Dialog d) { if (d.Cancelable) d.Cancel(); }
            else if (Dialog is DialogFragment f) f.Cancel();
            else Top?.OnBackPressed();
        });

        /// <summary>Turns the network on or off; the app's connectivity receivers hear of it as the manifest would register them.</summary>
        public static void Network(bool on)
        {
            DeviceState.NetworkOn = on;
            foreach (var type in receivers.Where(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(ConnectivityManager.ConnectivityAction))))
                Run(() => ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application, new Intent(ConnectivityManager.ConnectivityAction).PutExtra(ConnectivityManager.ExtraNoConnectivity, !on)));
        }

        /// <summary>Moves the phone; the location listeners get OnLocationChanged.</summary>
        public static void MoveTo(double latitude, double longitude)
        {
            DeviceState.Latitude = latitude;
            DeviceState.Longitude = longitude;
            // The list is copied so a listener can unregister during its call. Delivery ignores
            // DeviceState.LocationOn, unlike Android, which sends no updates while providers are
            // off.
            Run(() => LocationManager.Instance.Listeners.ToList().ForEach(l => l.OnLocationChanged(LocationManager.Last)));
        }

        /// <summary>A finger on the reader (the phone then has a reader and an enrolled finger): the waiting authentication succeeds (and ends) or fails.</summary>
        public static void Finger(bool recognised)
        {
            DeviceState.FingerprintHardware = DeviceState.FingerprintEnrolled = true;
            var (callback, cancel) = FingerprintManager.Waiting;
            if (callback == null || cancel?.IsCanceled == true) return;
            // A failure leaves the authentication waiting; repeated failures never end in a
            // lockout as they do on Android.
            if (recognised) FingerprintManager.Waiting = default;
            Run(() =>
            {
                if (recognised) callback.OnAuthenticationSucceeded(new FingerprintManager.AuthenticationResult());
                else callback.OnAuthenticationFailed();
            });
        }

        static View Reach(string idOrText)
        {
            var view = Find(idOrText) ?? throw new ArgumentException("Not on screen: " + idOrText);
            return view.Enabled ? view : throw new InvalidOperationException("Disabled: " + idOrText);
        }

        static IEnumerable<IMenuItem> Items(IMenu menu) =>
            menu == null ? Enumerable.Empty<IMenuItem>() : Enumerable.Range(0, menu.Size()).Select(menu.GetItem).SelectMany(i => Items(i.SubMenu).Prepend(i));

        // The user allows what the manifest declares, except what DeviceState.Refused holds; Android refuses the rest.
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // No dialog is shown; the answer is posted straight after the request.
            Granted.UnionWith(permissions.Where(Declared.Contains).Except(DeviceState.Refused));
            File.WriteAllLines(GrantedFile, Granted);
            var results = permissions.Select(p => Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray();
            Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}
