/*
 * Base for the app's fragment activities; it starts App Center analytics and crash reporting when
 * an activity is created.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using AndroidX.Fragment.App;



namespace Jallatia.Mobility.Droid
{
    public abstract class BaseActivity : FragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Runs after the platform OnCreate, for each activity derived from this class.
            AppCenter.Start("<appcenter-app-secret>", typeof(Analytics), typeof(Crashes));
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
