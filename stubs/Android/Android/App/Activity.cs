// Part of the Android stand-in: Activity (its lifecycle virtuals, navigation and view calls go through AndroidStub.Phone).
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidStub;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        LayoutInflater inflater;
        internal bool Resumed, Finishing;
        internal Menu Menu;

        public virtual Intent Intent { get; set; }
        public Application Application => Phone.Application;
        public bool IsTaskRoot => Phone.Activities.IndexOf(this) == 0;
        /// <summary>
        /// Always a non-null ActionBar in this stub, unlike Android, where ActionBar is null when
        /// the theme has no action bar.
        /// </summary>
        public virtual ActionBar ActionBar { get; } = new ActionBar();
        public virtual IWindowManager WindowManager { get; } = new WindowManager();
        public virtual LayoutInflater LayoutInflater => inflater ??= new LayoutInflater(this);
        public virtual Window Window { get; } = new Window();

        public virtual void SetContentView(int layoutResID) => Window.DecorView = LayoutInflater.Inflate(layoutResID, null);
        public virtual View FindViewById(int id) => Window.DecorView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public virtual void Finish() => Phone.Finish(this);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(this, intent, requestCode);
        public void RequestPermissions(string[] permissions, int requestCode) => Phone.RequestPermissions(this, permissions, requestCode);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnBackPressed() => Finish();
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        public static Context Context => Phone.Application;

        public virtual void OnCreate() { }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public bool IsShowing { get; private set; } = true;

        public void Hide() => IsShowing = false;
        /// <summary>
        /// Does nothing in this stub, unlike Android, which shows or hides the up arrow in the
        /// action bar.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public virtual void SetHomeAsUpIndicator(int resId) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ActivityAttribute : System.Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ApplicationAttribute : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : System.Attribute
    {
        public string Name { get; set; }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : System.Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }

        /// <summary>
        /// Ignores both arguments in this stub, unlike Android, which wraps the base context and
        /// applies the theme.
        /// </summary>
        public ContextThemeWrapper(Android.Content.Context @base, int themeResId) { }
    }
}
