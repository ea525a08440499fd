// Part of the Android stand-in: AndroidX AppCompat (drawer toggle, text view).
namespace AndroidX.AppCompat.App
{
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(global::Android.App.Activity activity, DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }

        // Only the home button toggles the drawer; the app's menus have none.
        public virtual bool OnOptionsItemSelected(global::Android.Views.IMenuItem item) => false;
        public virtual void SyncState() { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatTextView : global::Android.Widget.TextView
    {
        public AppCompatTextView(global::Android.Content.Context context) : base(context) { }
    }
}
