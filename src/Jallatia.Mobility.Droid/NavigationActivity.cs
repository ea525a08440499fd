/*
 * Provides the side drawer menu and turns menu taps into screen launches, in-app feedback or
 * logout. OnCreate builds the drawer, choosing a five- or six-item menu from the hasFunction47
 * setting, and on a launch from login it opens the service request list straight away. OnResume
 * starts GPS updates, asking once for location permission when needed, and OnPause stops them. A
 * permission grant with request code 100 starts the updates from the result callback.
 * trackErrorAndReturnToLogin reports exceptions to App Center and can send the user through the
 * Logout menu entry.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Locations;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.Droid.LocationService;
using System.Threading.Tasks;
using Ninject;
using Jallatia.Mobility.Helpers;
using AndroidX.DrawerLayout.Widget;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace Jallatia.Mobility.Droid
{
    [Activity]
    public class NavigationActivity : BaseActivity
    {
        /// <summary>
        /// Static reference to the most recently created or resumed instance; OnCreate and OnResume
        /// both overwrite it.
        /// </summary>
        public static NavigationActivity instance;
        private static float minDistance = 804.672f; // (.5 mile in meters) DO NOT SET TOO LOW. RECOMMENDED >= 100
        protected FrameLayout ContentLayout;
        protected ListView DrawerList;
        /// <summary>
        /// Drawer entries when scheduling is available; OpenActivity relies on this order, so index
        /// 1 is Scheduling and index 5 is Logout.
        /// </summary>
        protected static string[] MenuItems =
                new string[] { "Service Requests", "Scheduling", "Archives", "Notifications", "Provide Feedback", "Logout" };
        /// <summary>
        /// Same list without Scheduling, so every entry after the first sits one index lower, e.g.
        /// Logout at 4 instead of 5.
        /// </summary>
        protected static string[] MenuItemsNoScheduling =
                new string[] { "Service Requests", "Archives", "Notifications", "Provide Feedback", "Logout" };
        private DrawerLayout _drawerLayout;
        private ActionBarDrawerToggle _actionBarDrawerToggle;
        /// <summary>
        /// Re-entry guard for trackErrorAndReturnToLogin; while it is set, further error reports
        /// are dropped.
        /// </summary>
        protected bool _crashing =false;
        /// <summary>
        /// Last drawer index opened; it is static, so all instances of this class share it.
        /// </summary>
        protected static int Position;
        /// <summary>
        /// True when the activity was started from login. OnCreate reads it from the FromLogin
        /// extra and Logout sets it back to true.
        /// </summary>
        public static bool _isAppLaunch = true;
        private LocationService.LocationService _LocationUpdateService;
        private LocationManager locMgr;
        private NetworkStatusReceiver _networkReceiver;
        private IDeviceSettings Settings;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A missing FromLogin extra defaults to false, so only an explicit launch from login
            // opens the first screen automatically.
            _isAppLaunch = this.Intent.GetBooleanExtra("FromLogin", false);

            instance = this;

            Settings = App.Container.Get<DeviceSettings>();
            SetContentView(Resource.Layout.Navigation);
            ContentLayout = FindViewById<FrameLayout>(Resource.Id.navFrameLayout);

            _LocationUpdateService = new LocationService.LocationService();

            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            // The toggle listens to the drawer and drives the action bar home icon; OnPostCreate
            // and OnOptionsItemSelected depend on it being created here.
            _actionBarDrawerToggle = new ActionBarDrawerToggle(this, _drawerLayout, Resource.String.open_drawer, Resource.String.close_drawer);
            _drawerLayout.AddDrawerListener(_actionBarDrawerToggle);
            //Sets the title to the app name and removes the caret next to the title.
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            try
            {
                ActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_menu);
            }
            catch (System.Exception)
            {
                //Note: This seems to work perfectly fine without this, but i'm leaving it in just in case. 
            }

            DrawerList = FindViewById<ListView>(Resource.Id.left_drawer);
            DrawerList.ItemClick += DrawerListOnItemClick;

            // hasFunction47 picks the menu array, and OpenActivity must check the same flag to map
            // a tapped index back to the right entry.
            if(Settings.hasFunction47)
            {
                DrawerList.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListItem, MenuItems);
            }
            else
            {
                DrawerList.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListItem, MenuItemsNoScheduling);
            }
            // OpenActivity(0) runs before the flag is cleared. Because it reaches StartActivity
            // before any await, the service request screen receives firstLoad = true.
            if (_isAppLaunch)
            {
                OpenActivity(0);
                _isAppLaunch = false;
            }


            _networkReceiver = new NetworkStatusReceiver();
        }

        private void DrawerListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            this.OpenActivity(itemClickEventArgs.Position);
        }

        protected override void OnResume()
        {
            base.OnResume();
            instance = this;
            try
            {
                // The location manager is fetched on every resume and kept in locMgr for OnPause
                // and the permission callback.
                locMgr = GetSystemService(Context.LocationService) as LocationManager;

                string provider = LocationManager.GpsProvider;

                // If the GPS provider is turned off, no updates start and no permission is
                // requested on this resume.
                if (locMgr.IsProviderEnabled(provider))
                {
                    // Runtime permissions exist from API 23; below that the install-time grant is
                    // enough and updates start directly.
                    if ((int)Build.VERSION.SdkInt >= 23 && CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
                    {
                        var sPref = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
                        if (!sPref.GetBoolean("AskedForLocationPermission", false))
                        {
                            //Becasue we are asking twice when minsdk is 23, we will only ask on the first occurance and then wait for the user to navigate to settings.
                            var ed = sPref.Edit();
                            ed.PutBoolean("AskedForLocationPermission", true);
                            ed.Commit();

                            // Request code 100 is matched in OnRequestPermissionsResult, which
                            // starts the updates once fine location is granted.
                            RequestPermissions(new string[] {
                            Android.Manifest.Permission.AccessCoarseLocation,
                            Android.Manifest.Permission.AccessFineLocation,
                }, 100);
                        }
                    }
                    else
                    {
                        // Updates come at most every 2000 ms and only after the device moves at
                        // least minDistance, about 805 m.
                        locMgr.RequestLocationUpdates(provider, 2000, minDistance, _LocationUpdateService);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // logout is false, so the failure is reported but the user stays on the current
                // screen and the crash guard is cleared again.
                trackErrorAndReturnToLogin(ex,"Navigation","OnResume",123,false);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stops the updates started in OnResume or in the permission callback while the
            // activity is paused.
            locMgr.RemoveUpdates(_LocationUpdateService);
        }

        /// <summary>
        /// Maps a drawer index to an action. Index 0 always means Service Requests. For the other
        /// indexes the meaning depends on hasFunction47, e.g. index 3 opens Notifications with
        /// scheduling and Provide Feedback without it. Any index not matched, such as 5 without
        /// scheduling, falls back to Service Requests.
        /// </summary>
        protected async void OpenActivity(int position)
        {
            //this marks the menu item as selected when resumming the activity
            DrawerList.SetItemChecked(position, true);
            //close drawer
            _drawerLayout.CloseDrawer(DrawerList);
            Position = position;

            if (Position == 0) // Service Requests
            {
                var intent = new Intent(this, typeof(ServiceRequestsActivity));
                intent.PutExtra("firstLoad",_isAppLaunch);
                StartActivity(intent);
            }
            else if (Position == 1 && Settings.hasFunction47) //Scheduling
            {
                var intent = new Intent(this, typeof(MobileSchedulingActivity));
                StartActivity(intent);
            }
            else if ((Position == 2 && Settings.hasFunction47) || (Position == 1 && !Settings.hasFunction47)) // Archives
            {
                StartActivity(new Intent(this, typeof(ArchivedRequestsActivity)));
            }
            else if ((Position == 3 && Settings.hasFunction47) || (Position == 2 && !Settings.hasFunction47)) //notifications
            {
                StartActivity(new Intent(this, typeof(PushNotificationsActivity)));
            }
            else if ((Position == 4 && Settings.hasFunction47) || (Position == 3 && !Settings.hasFunction47)) // Provide Feedback: Instabug
            {
                Com.Instabug.Library.Instabug.Show();
            }
            else if ((Position == 5 && Settings.hasFunction47) || (Position == 4 && !Settings.hasFunction47)) // Logout
            {
                try
                {
                    // Passing logout = false below keeps trackErrorAndReturnToLogin from calling
                    // OpenActivity for logout again, which would lead back into this branch.
                    await Logout();
                }
                catch(System.Exception ex)
                {
                    trackErrorAndReturnToLogin(ex, "Navigation", "OpenActivity",201, false);
                }
                    
            }
            else
            {
                StartActivity(new Intent(this, typeof(ServiceRequestsActivity)));
            }
            
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            // Syncs the home icon with the drawer's open or closed state after any restored state
            // has been applied.
            _actionBarDrawerToggle.SyncState();
            base.OnPostCreate(savedInstanceState);
        }

        //hook to use side menu as back button instead of sliding menu
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returns true when the toggle used the home tap to open or close the drawer.
            if (_actionBarDrawerToggle.OnOptionsItemSelected(item))
            {
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Logs out through the authentication service, then starts the login screen as a new task.
        /// </summary>
        private async Task Logout()
        {
            var authenticationService = App.Container.Get<AuthenticationService>();
            await authenticationService.Logout();
            var intent = new Intent(this, typeof(LoginActivity));
            // ClearTask with NewTask empties the back stack, so Back from login cannot return to
            // the signed-in screens.
            intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            StartActivity(intent);
            _isAppLaunch = true;
        }

        private void OnConnectionLost(object sender, System.EventArgs e)
        {
            Settings.IsNetworkConnected = false;
        }

        private void OnConnectionRestored(object sender, System.EventArgs e)
        {
            Settings.IsNetworkConnected = true;
        }

        /// <summary>
        /// Reports an exception to App Center Crashes with context, then either sends the user to
        /// the Logout menu entry or just clears the guard. An srId or milestoneId of -1 means
        /// absent, and that value is left out of the report.
        /// </summary>
        protected void trackErrorAndReturnToLogin(System.Exception ex,string activity, string function,int lineNumber, bool logout = true,int srId=-1, int milestoneId=-1)
        {
            // Only the first error is handled while a report is in progress. On the logout path
            // this method never clears _crashing, so later calls on this instance return at once.
            if (_crashing)
                return;
            else
                _crashing = true;
            // Activity and function names longer than 125 characters are cut to their first 125,
            // e.g. a 130-character name keeps characters 0 to 124.
            var Info = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Activity", (activity.Length<=125) ? activity : activity.Substring(0,125) },
                { "Function", (function.Length<=125) ? function : function.Substring(0,125) },
                { "Line Number", lineNumber.ToString() },
                { "Username", Settings.Username },
                { "Logged Out", logout.ToString() }
            };
            if (srId != -1)
                Info.Add("SR ID",srId.ToString());
            if (milestoneId != -1)
                Info.Add("Milestone ID", milestoneId.ToString());

            Crashes.TrackError(ex, Info);

            if(logout)
            {
                Toast.MakeText(this, "myESP has crashed or you are no longer logged in. Please log back in to continue.", ToastLength.Long).Show();
                // The Logout index differs by menu: 5 with Scheduling, 4 without.
                if (Settings.hasFunction47)
                    OpenActivity(5);
                else
                    OpenActivity(4);
            }
            else
            {
                _crashing = false;
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwards the result to Xamarin.Essentials so that permission requests it made can
            // complete.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the location request made in OnResume uses code 100.
            if (100 == requestCode)
            {
                if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
                {
                    string provider = LocationManager.GpsProvider;

                    // locMgr was set in OnResume, which issued this permission request.
                    if (locMgr.IsProviderEnabled(provider))
                    {
                        locMgr.RequestLocationUpdates(provider, 2000, minDistance, _LocationUpdateService);
                    }
                }
            }
        }
    }
}
