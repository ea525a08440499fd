/*
 * Runs the app's login screen, which signs in with typed credentials or, when fingerprint use is
 * allowed and quick login is checked, with saved credentials released by a fingerprint scan.
 * OnCreate wires up the views, decides whether fingerprint use is available and calls
 * toggleQuickLogin to set which inputs are enabled; the login button then goes to login directly
 * or through the fingerprint dialog, whose success path is fingerprintSuccess. login shows a
 * progress dialog, calls the authentication service, and then shows an error, opens the password
 * reset dialog, prompts for an app update, or moves on through navigate. A Firebase instance id
 * token is fetched once into shared preferences, and navigate later uses it to register with an
 * Azure notification hub under tags built from the username. The "noDialog" intent extra is set in
 * OnPause and cleared in OnResume, and login reads it to know whether the screen was in the
 * background when the response arrived.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Xamarin.Essentials;
using Java.Lang;
using Ninject;
using System.Net.Http;
using Jallatia.Mobility.Cells;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AppCenter.Crashes;
using Jallatia.Mobility.Droid;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Android.Views.InputMethods;
using Android.Content.Res;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json.Linq;
using static Android.Hardware.Fingerprints.FingerprintManager;
using Jallatia.Mobility.Droid.Dialogs;
using Plugin.Settings;
using Android.Gms.Tasks;
using Jallatia.Mobility.ViewModels;
using Android.Gms.Common;
using WindowsAzure.Messaging;
using Android.Net;
using Jallatia.Mobility.Helpers;

namespace Jallatia.Mobility.Droid
{
    /// <summary>
    /// As MainLauncher this activity is the entry point, and StateVisible opens the keyboard unless
    /// hideKeyboardAndDeselectInputs overrides it.
    /// </summary>
    [Activity(Name = "jallatia.Mobility.Droid.Login"
    , MainLauncher = true, WindowSoftInputMode = SoftInput.StateVisible)]
    public class LoginActivity : BaseActivity, IPasswordResetListener, IOnSuccessListener
    {
        #region props
        /// <summary>
        /// Static handle to the live login screen, reassigned in OnCreate and OnResume, where
        /// NavigationActivity.instance is also cleared.
        /// </summary>
        public static LoginActivity instance = null;
        IAuthenticationService _authService;
        IDeviceSettings Settings;
        MilestoneService _milestoneService;
        ProgressDialog _progress;
        CheckBox _quickLogin;
        EditText _username;
        EditText _password;
        /// <summary>
        /// A new signal is made for each fingerprint attempt in loginClick; cancelling it stops the
        /// scan, from the dialog's Cancel button or after success.
        /// </summary>
        CancellationSignal _cancellationSignal;
        AlertDialog _fingerprintDialog;
        /// <summary>
        /// Set only by fingerprintUpdate; decides whether the quick login box means fingerprint
        /// login or just remembering the username, and whether buildDeviceModel reports
        /// biometricAuth.
        /// </summary>
        bool _fingerprintAllowed;
        /// <summary>
        /// Assigned near the end of OnCreate and read by OnSuccess and registerAzure, so those
        /// depend on OnCreate having got past the early Finish.
        /// </summary>
        private Android.Content.ISharedPreferences _prefs;
        #endregion

        #region main
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Xamarin.Essentials must be initialised before buildDeviceModel reads DeviceInfo.
            Platform.Init(this, bundle);

            //close the application if it is already open and not at the root
            if (!IsTaskRoot
                && Intent.HasCategory(Intent.CategoryLauncher)
                && Intent.Action != null && Intent.Action.Equals(Intent.ActionMain))
            {
                // Finishing and returning skips all setup below, so the fields stay unset on this
                // instance and the task that is already running stays in front.
                Finish();
                return;
            }

            NavigationActivity.instance = null;
            instance = this;

            // Services are resolved from the Ninject container by their concrete types.
            _authService = App.Container.Get<Services.AuthenticationService>();
            _milestoneService = App.Container.Get<Services.MilestoneService>();
            Settings = App.Container.Get<DeviceSettings>();

            SetContentView(Resource.Layout.Login);

            var loginButton = FindViewById<Button>(Resource.Id.btnLogin);
            _username = FindViewById<EditText>(Resource.Id.etUsername);
            _password = FindViewById<EditText>(Resource.Id.etPassword);
            _quickLogin = FindViewById<CheckBox>(Resource.Id.cbQuickLogin);
            //https://stackoverflow.com/a/34212288
            var reference = Resources.GetIdentifier("btn_check_holo_light", "drawable", "android");
            // The drawable is looked up by name at runtime; GetIdentifier returns 0 when no such
            // resource exists.
            _quickLogin.SetButtonDrawable(reference);

            this.ActionBar.Hide();

            _quickLogin.CheckedChange += quickLogin_CheckedChange;
            loginButton.Click += loginClick;

            // The handler is already attached, so if this changes the checked state it raises
            // quickLogin_CheckedChange as if clicked, while _fingerprintAllowed is still false;
            // the toggleQuickLogin(false) call further down sets the final input state.
            _quickLogin.Checked = Settings.QuickLogin;

            // After recreation the fragment manager can restore the password reset dialog under
            // the "Fix" tag; its listener is pointed at this new instance so OnRequestCallback
            // still reaches a live screen.
            var fixFragment = SupportFragmentManager.FindFragmentByTag("Fix") as PasswordResetDialog;
            if (fixFragment != null)
            {
                fixFragment.setListener(this);
            }

            // A launching intent carrying "unauthorized" set to true shows a notice that the
            // session has ended.
            if (Intent.GetBooleanExtra("unauthorized", false))
            {
                Toast.MakeText(this, "You are no longer logged in to myESP. Please log back in to continue.",
                                     ToastLength.Long).Show();
            }

            // All five conditions must hold for fingerprint mode; if any one fails, the checkbox
            // falls back to "Remember Username".
            FingerprintManager fingerprintManager = GetSystemService(Context.FingerprintService) as FingerprintManager;
            // Only consider fingerprint for >= 23 (Marshmallow) - https://stackoverflow.com/a/33043219
            // Huawei phone prompts for permission after major upgrade regardless of granted before
            if ((int)Build.VERSION.SdkInt >= 23
                && fingerprintManager != null
                && fingerprintManager.IsHardwareDetected
                && fingerprintManager.HasEnrolledFingerprints
                && CheckSelfPermission(Android.Manifest.Permission.UseFingerprint) == Permission.Granted)
            {
                fingerprintUpdate(true);
            }
            else
            {
                fingerprintUpdate(false);
            }

            // userClicked false is the start-up case: it may prefill the saved username and move
            // focus, and it never shows the toast.
            toggleQuickLogin(false);
            //Cleanup milestone guide's "installFinished" flag now (granted it would be set later, this just ensures it is done)
            _milestoneService.installGuideCleanup();
            //Check that Play Services is installed. Mostly needed for Huawei devices
            playServicesAvailable();
            //Setup notification channel (app database updates)
            createNotificationChannel();
            //Get the Firebase Token and register to the Azure Hub
            _prefs = global::Android.App.Application.Context.GetSharedPreferences("myESP Firebase", Android.Content.FileCreationMode.Private);
            // The token is requested only while none is stored; the result arrives asynchronously
            // in OnSuccess, which this class implements, and only exceptions thrown by the call
            // itself are caught here.
            if (!_prefs.Contains("Firebase Token"))
            {
                try
                {
                    Firebase.Iid.FirebaseInstanceId.Instance.GetInstanceId().AddOnSuccessListener(this);
                }
                catch (System.Exception e)
                {
                    Crashes.TrackError(e);
                }
            }

        }
        /// <summary>
        /// A user toggle hides the keyboard first, then recomputes input state with userClicked
        /// true, so focus is not moved and a missing-credentials toast can be shown.
        /// </summary>
        private void quickLogin_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            hideKeyboardAndDeselectInputs(true);
            toggleQuickLogin(true);
        }

        /// <summary>
        /// Sets which fields are enabled and where focus goes. Example: fingerprint allowed, box
        /// checked, saved username and password present, so both fields are cleared and disabled,
        /// and loginClick will take the fingerprint branch; with the saved password missing, the
        /// fields stay enabled and the user must type them once.
        /// </summary>
        private void toggleQuickLogin(bool userClicked)
        {
            //No fingerprint, just select username or password if QuickLogin is checked
            if (!_fingerprintAllowed)
            {
                _username.Enabled = true;
                _password.Enabled = true;
                // Example: no fingerprint, box checked at start-up and a saved username, so the
                // username is prefilled and focus goes to the password.
                if (_quickLogin.Checked && !userClicked
                    && !string.IsNullOrEmpty(Settings.Username))
                {
                    _username.Text = Settings.Username;
                    _password.RequestFocus();
                }
                else
                {
                    if (!userClicked)
                        _username.RequestFocus();
                }
                return;
            }

            //Fingerprint
            if (_quickLogin.Checked)
            {
                //Disable user inputs since they may use fingerprint
                //Don't disable if we don't have what we need - prompt user instead
                if (string.IsNullOrEmpty(Settings.Username) || string.IsNullOrEmpty(Settings.Password))
                {
                    _username.Enabled = true;
                    _password.Enabled = true;

                    if (userClicked)
                        Toast.MakeText(this, "Enter your username and password to log in once to enable fingerprint authentication",
                                ToastLength.Long).Show();
                    else
                        _username.RequestFocus();

                    return;
                }
                // Disabling the fields is what marks fingerprint mode: loginClick and
                // buildDeviceModel both test _username.Enabled.
                _username.Text = "";
                _password.Text = "";
                _username.Enabled = false;
                _password.Enabled = false;

                hideKeyboardAndDeselectInputs(userClicked);
            }
            else
            {
                _username.Enabled = true;
                _password.Enabled = true;

                if (!userClicked)
                    _username.RequestFocus();
            }
        }

        /// <summary>
        /// With userClicked true the keyboard is hidden at once through the input method manager;
        /// otherwise the window's soft input mode is set to keep it hidden. Focus then moves to the
        /// outer layout so neither text field keeps it.
        /// </summary>
        private void hideKeyboardAndDeselectInputs(bool userClicked)
        {
            LinearLayout primaryLayout = FindViewById<LinearLayout>(Resource.Id.primaryLayout);

            if (userClicked)
            {
                InputMethodManager inputMethodManager = GetSystemService(Activity.InputMethodService) as InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(_quickLogin.WindowToken, 0);
            }
            else
            {
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            }

            primaryLayout.RequestFocus();
        }

        /// <summary>
        /// The username field's Enabled state is the only thing that picks typed login or the
        /// fingerprint dialog.
        /// </summary>
        private async void loginClick(object sender, EventArgs e)
        {
            hideKeyboardAndDeselectInputs(true);

            if (_username.Enabled == true)
            {
                // The trimmed username is written back so the field shows what is sent; the
                // password is sent untrimmed.
                _username.Text = _username.Text.Trim();

                await login(_username.Text, _password.Text);
            }
            else
            {
                View view = LayoutInflater.Inflate(Resource.Layout.Item_FingerprintDialog, null);
                TextView txt = view.FindViewById<TextView>(Resource.Id.scanningPrompt);
                _cancellationSignal = new CancellationSignal();
                FingerprintAuthCallback callback = new FingerprintAuthCallback(txt, this);
                FingerprintManager fingerprintManager = GetSystemService(Context.FingerprintService) as FingerprintManager;

                AlertDialog.Builder builder = new AlertDialog.Builder(this)
                    .SetView(view)
                    .SetNegativeButton(Resource.String.Cancel, (sender2, args2) =>
                    {
                        _cancellationSignal.Cancel();
                    });

                _fingerprintDialog = builder.Create();

                // No crypto object and no handler are passed, so the scan is not tied to a key and
                // callbacks run on the main looper; the callback gets the prompt text view and
                // this activity.
                fingerprintManager.Authenticate(null,
                        _cancellationSignal,
                        0,
                        callback,
                        null);

                _fingerprintDialog.Show();
            }
        }

        /// <summary>
        /// Public so it can be invoked once a scan succeeds. The scan is cancelled and the dialog
        /// dismissed inside a try, since dismissal may fail. Only after login completes are the
        /// fields re-enabled, and only if either saved credential is empty.
        /// </summary>
        public async void fingerprintSuccess()
        {
            _cancellationSignal.Cancel();
            try
            {
                _fingerprintDialog.Dismiss();
            }
            catch (System.Exception ex)
            {
                Crashes.TrackError(ex);
            }
            await login(Settings.Username, Settings.Password);
            if (string.IsNullOrEmpty(Settings.Username) || string.IsNullOrEmpty(Settings.Password))
            {
                _username.Enabled = true;
                _password.Enabled = true;
            }
        }

        /// <summary>
        /// A null model or an empty token counts as failure; a failed model with an href goes to
        /// password reset, and any other failure shows the server message or "Login failed." On
        /// success the update check decides between an update prompt, a blocking error or navigate.
        /// </summary>
        private async System.Threading.Tasks.Task login(string username, string password)
        {
            //show the loading dialog
            _progress = new ProgressDialog(this);
            _progress.SetTitle("Please Wait");
            _progress.SetMessage("Authenticating");
            _progress.SetCancelable(false); // disable dismiss by tapping outside of the dialog
            _progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            _progress.Show();

            var model = await _authService.Login(username, password, _quickLogin.Checked, buildDeviceModel());

            var error = FindViewById<TextView>(Resource.Id.loginError);

            if (model == null || string.IsNullOrEmpty(model.token))
            {
                _password.Text = string.Empty;
                _progress.Hide();

                if (model != null && !string.IsNullOrEmpty(model.href))
                {
                    // noDialog is true when OnPause ran and OnResume has not, so a generic error
                    // is shown instead of opening the dialog fragment, and the flag is reset.
                    if (Intent.GetBooleanExtra("noDialog", false))
                    {
                        //Clear temp tombstone
                        Intent.PutExtra("noDialog", false);
                        error.Text = "An error occurred while logging in.  Please try again.";
                        error.Visibility = ViewStates.Visible;
                        return;
                    }
                    // The "Fix" tag is what OnCreate uses to find this dialog again after
                    // recreation; its callback here is OnRequestCallback.
                    PasswordResetDialog alert = PasswordResetDialog.NewInstance(this, model);
                    alert.Show(SupportFragmentManager, "Fix");
                    error.Visibility = ViewStates.Invisible;
                }
                else
                {
                    error.Text = model == null ? "Login failed." : model.message;
                    error.Visibility = ViewStates.Visible;
                }
                return;
            }

            //Check version
            var currentAppVersion = double.Parse("2.71", CultureInfo.InvariantCulture);
            // Three cases: supported OS and a newer version gives an update prompt, required or
            // optional; an OS below the minimum with a newer required version blocks with a
            // message; anything else navigates. Example: an OS below the minimum and a newer
            // optional version goes to navigate.
            if ((int)Build.VERSION.SdkInt >= Settings.minSupportedAndroid && currentAppVersion < Settings.mostRecentVersionAndroid)
            {
                // The progress dialog stays up under the prompt until navigate dismisses it or the
                // required-cancel path hides it.
                showUpdateDialog(Settings.mostRecentVersionAndroidRequired, model.isStaffAug, username);
            }
            else if ((int)Build.VERSION.SdkInt < Settings.minSupportedAndroid && currentAppVersion < Settings.mostRecentVersionAndroid && Settings.mostRecentVersionAndroidRequired)
            {
                //User's OS is too old to support a new required update
                _progress.Hide();
                error.Text = "There is a new required version of myESP available, but it does not support the older version of Android on this device.";
                error.Visibility = ViewStates.Visible;
            }
            else
            {
                navigate(model.isStaffAug, username);
            }
        }

        #endregion

        #region Activity State
        protected override void OnResume()
        {
            base.OnResume();
            // The other screen's static handle is cleared while this one becomes current again.
            NavigationActivity.instance = null;
            instance = this;
            // Cleared on return so a login response that arrives while the screen is visible may
            // show dialogs again.
            Intent.PutExtra("noDialog", false);
        }

        protected override void OnPause()
        {
            base.OnPause();
            //Put some extra info in the intent, so when the activity is restored and the dialog attempts
            //to pop a message can still be found.
            Intent.PutExtra("noDialog", true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// os and deviceType both get the platform name. biometricAuth is set only in fingerprint
        /// mode, true when the fields are disabled, and otherwise keeps the view model's default.
        /// </summary>
        private DeviceInfoViewModel buildDeviceModel()
        {
            var m = new DeviceInfoViewModel
            {
                device = DeviceInfo.Model,
                os = DeviceInfo.Platform.ToString(),
                deviceType = DeviceInfo.Platform.ToString(),
                version = DeviceInfo.VersionString,
                myespVersion = "2.71"
            };
            if (_fingerprintAllowed)
            {
                m.biometricAuth = !_username.Enabled;
            }
            return m;
        }

        /// <summary>
        /// Called from the password reset dialog; opens the model's href in WebViewActivity under
        /// the "PasswordUrl" extra.
        /// </summary>
        public void OnRequestCallback(LoginResponseViewModel model)
        {
            //open link
            Intent intent = new Intent(this, typeof(WebViewActivity));
            intent.PutExtra("PasswordUrl", model.href);
            StartActivity(intent);
        }

        /// <summary>
        /// Registration with the hub starts without being awaited, then the next screen starts.
        /// This activity is not finished, so the back button returns to it.
        /// </summary>
        private void navigate(bool staffAug, string username)
        {
            _progress.Dismiss();
            //Login to the Azure Hub with push tags
            App.PushTags = username + ",Android,FE";
            registerAzure();

            if (staffAug)
            {
                var nav = new Intent(this, typeof(StaffAugActivity));
                StartActivity(nav);
            }
            else
            {
                var nav = new Intent(this, typeof(NavigationActivity));
                nav.PutExtra("FromLogin", true);

                StartActivity(nav);
            }
        }

        /// <summary>
        /// The handlers are attached after Show through GetButton, which replaces the default
        /// dismiss-on-click, so the dialog stays up while the store opens and closes only through
        /// the paths below.
        /// </summary>
        private void showUpdateDialog(bool required, bool staffAug, string username)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetCancelable(false);
            builder.SetTitle(required ? "A required myESP update is available" : "New myESP release available");
            builder.SetPositiveButton(required ? "Update now" : "Yes", (c, d) => { });
            builder.SetNegativeButton(required ? "Cancel" : "Not right now", (c, d) => { });
            if (!required)
            {
                builder.SetMessage("Would you like to update?");
            }
            AlertDialog ad = builder.Show();

            ad.GetButton((int)DialogButtonType.Positive).Click += (s, e) =>
            {
                try
                {
                    // The market scheme opens the store app; if no activity can handle it, the web
                    // store page is opened instead.
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + PackageName)).AddFlags(ActivityFlags.NewTask));
                }
                catch (ActivityNotFoundException)
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + PackageName)).AddFlags(ActivityFlags.NewTask));
                }
            };

            ad.GetButton((int)DialogButtonType.Negative).Click += (s, e) =>
            {
                // A required update blocks going further: the dialog closes and the user stays on
                // the login screen.
                if (required)
                {
                    ad.Dismiss();
                    _progress.Hide();
                }
                else
                {
                    navigate(staffAug, username);
                }
            };
        }

        /// <summary>
        /// Only sets the flag and the checkbox label; toggleQuickLogin must run afterwards to
        /// update the inputs.
        /// </summary>
        private void fingerprintUpdate(bool allowed)
        {
            if (allowed)
            {
                _fingerprintAllowed = true;
                _quickLogin.Text = "Log in with Fingerprint";
            }
            else
            {
                _fingerprintAllowed = false;
                _quickLogin.Text = "Remember Username";
            }
        }

        /// <summary>
        /// A missing or outdated Play Services install is only reported to crash tracking, with the
        /// readable error text when Google says the user can resolve it.
        /// </summary>
        private bool playServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                string msg;
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    msg = GoogleApiAvailability.Instance.GetErrorString(resultCode);
                else
                    msg = "This device is not supported";
                Crashes.TrackError(new System.Exception("Google Play Services error - " + msg));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Channels exist only from API 26 on; the channel is created once, when
        /// GetNotificationChannel finds none with this id.
        /// </summary>
        private void createNotificationChannel()
        {
            //Before api 26, channel not needed
            if ((int)Build.VERSION.SdkInt < 26)
                return;
            NotificationManager notificationManager = NotificationManager.FromContext(this);
            var channelId = "com.deployjallatia.myesp.channel";
            if (notificationManager.GetNotificationChannel(channelId) == null)
            {
                var channel = new NotificationChannel(channelId, "Default", NotificationImportance.High);
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        /// <summary>
        /// The result object's getToken method is called through Java reflection, and Commit writes
        /// the preference synchronously, so registerAzure can read it on a later login.
        /// </summary>
        public void OnSuccess(Java.Lang.Object result)
        {
            try
            {
                //Use reflection to get under the hood
                var token = result.Class.GetMethod("getToken").Invoke(result).ToString();

                var edit = _prefs.Edit();
                edit.PutString("Firebase Token", token);
                edit.Commit();
            }
            catch (System.Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        /// <summary>
        /// Without a stored token the registration is skipped silently. Register blocks on the
        /// network, so it runs on a worker thread; exceptions from it surface at the await and are
        /// reported.
        /// </summary>
        private async void registerAzure()
        {
            var token = _prefs.GetString("Firebase Token", string.Empty);
            if (!string.IsNullOrEmpty(token))
            {
                try
                {
                    var hub = new NotificationHub("myesp-prod", "Endpoint=sb://push-namespace.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_LISTEN_KEY", this);

                    //Setting push tags
                    List<string> tags = new List<string>();
                    // The comma-joined PushTags string is added as a single list entry.
                    tags.Add(App.PushTags);

                    //running off the main thread
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        var regID = hub.Register(token, tags.ToArray()).RegistrationId;
                    });
                }
                catch (System.Exception e)
                {
                    Crashes.TrackError(e);
                }
            }
        }
        #endregion
    }
}
