/*
 * Lets a technician log in to one service request. The activity loads the request by the ID passed
 * in the intent, asks the login service whether the device's position allows a login, and shows
 * the submit button only if it does; otherwise it closes. Submitting first checks the request's
 * status, then runs the login and handles each result. A manual result opens a callback dialog,
 * whose answer comes back through OnRequestCallback. OnPause and OnResume toggle a "noDialog"
 * intent flag so that a manual result arriving while paused shows a message instead of a dialog.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;

namespace Jallatia.Mobility.Droid {
  /// <summary>
  /// Registered under an explicit Java name and expects an int extra "requestId" naming the service
  /// request.
  /// </summary>
  [Activity(Name = "jallatia.Mobility.Droid.SRLogin")]
  public class SRLoginActivity: NavigationActivity, ICallbackListener {

        /// <summary>
        /// Read from the launching intent, defaulting to 0 when the extra is absent; it is later
        /// copied into callback requests.
        /// </summary>
        int _requestId;
    ServiceRequestViewModel _serviceRequest;

    /// <summary>
    /// Carries the SR ID and the coordinates read at creation, and both the location check and the
    /// login call read from it.
    /// </summary>
    SRLoginViewModel _model;

    ServiceRequestService _requestService;
    SRLoginService _srLoginService;
    IDeviceSettings _Settings;


    // Widget components
    Button btnSubmit;

    protected override async void OnCreate(Bundle bundle) {
      base.OnCreate(bundle);

      // Inflates into the navigation shell's content area and marks this screen's drawer entry as
      // checked.
      LayoutInflater.Inflate(Resource.Layout.SRLogin, ContentLayout);
      DrawerList.SetItemChecked(Position, true);

      _requestService = App.Container.Get<ServiceRequestService>();
      _srLoginService = App.Container.Get<SRLoginService>();
        _Settings = App.Container.Get<DeviceSettings>();

        _requestId = Intent.GetIntExtra("requestId", 0);
      _serviceRequest = _requestService.GetServiceRequestBySRID(_requestId);

      this.ActionBar.Title = $"SR: {_serviceRequest.SRID}";


      _model = new SRLoginViewModel();
      _model.SRID = _serviceRequest.SRID;
      // Coordinates are copied once from the app-wide values, so later location updates do not
      // reach this model.
      _model.longitude = App.longitude;
      _model.latitude = App.Latitude;


      btnSubmit = FindViewById<Button>(Resource.Id.btnSubmit);
      btnSubmit.Click += submitLogin;
      // Kept hidden until the location check succeeds, so a login cannot be sent before
      // verification.
      btnSubmit.Visibility = ViewStates.Invisible;

      
      // After a configuration change the callback dialog may already exist under this tag, and
      // reattaching the listener lets its answer still reach OnRequestCallback.
      CallbackWindowWatcherDialog ccrf = this.SupportFragmentManager.FindFragmentByTag("callback_ww") as CallbackWindowWatcherDialog;
            if (ccrf != null)
            {
                ccrf.setListener(this);

            }

            // OnCreate is async void, so the screen is already shown while this check runs; a
            // failed check closes it with a toast.
            bool verified = await verifyLocation();
      if (!verified) {
        var message = string.Format("You are currently too far away to login.");
        Toast.MakeText(this, message, ToastLength.Long).Show();
          this.Finish();

      }
      else
      {
          btnSubmit.Visibility = ViewStates.Visible;
      }
    }

    private async Task<bool> verifyLocation() {

      // A coordinate of exactly 0.0 on either axis counts as no GPS fix and skips the server
      // check. For example, latitude 0.0 with longitude 12.5 returns true without any call.
      if(_model.latitude == 0.0 || _model.longitude == 0.0) {
        // This means the user app's GPS isn't available, so let user attempt login
        return true;
      }else {
        // The server decides whether these coordinates are acceptable for this request, and its
        // answer is returned unchanged.
        bool verified = await _srLoginService.allowSrLogin(_serviceRequest.SRID, _model.latitude, _model.longitude).ConfigureAwait(false);

        if(verified) {
          return true;
        }else {
          return false;
        }
      }

    }

    /// <summary>
    /// Makes two server calls in order: the status check must pass before processSRlogin runs, and
    /// a failed check closes the activity. The spinner is cancelable, so the user can dismiss it
    /// while the calls are in progress.
    /// </summary>
    private async void submitLogin(Object sender, EventArgs eventargs) {
      string message = "";
        Button btn = (Button)sender;

     ProgressDialog progress = new ProgressDialog(this);
            progress.SetTitle("Please Wait");
            progress.SetMessage("Logging in");
            progress.SetCancelable(true);
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.Show();

            

            bool isValidState = await _srLoginService.verifySRStatus(_model.SRID);
            if (!isValidState)
            {
                message = string.Format("This service request is not in the correct status.");
                Toast.MakeText(this, message, ToastLength.Long).Show();
                progress.Hide();
                Finish();
                return;
            }

            // Success closes the activity, while Failure and InvalidState leave it open so the
            // user can try again.
            SRLoginReturnOptions result = await _srLoginService.processSRlogin(_model);
            if (result == SRLoginReturnOptions.Success)
            {
                message = string.Format("You have been logged in.");
                Toast.MakeText(this, message, ToastLength.Long).Show();
                progress.Hide();
                Finish();
            }
            else if (result == SRLoginReturnOptions.Failure)
            {
                message = string.Format("An error occurred logging in.  Please try again or schedule a callback.");
                Toast.MakeText(this, message, ToastLength.Long).Show();
                progress.Hide();
            }
            else if (result == SRLoginReturnOptions.Manual)
            {


                //  callback required
                if (Intent.GetBooleanExtra("noDialog", false))
                {
                    // Clears the flag so that a later manual result, while the screen stays in
                    // front, opens the callback dialog.
                    Intent.PutExtra("noDialog", false);
                    progress.Hide();
                    Toast.MakeText(this, "An error occurred logging in.  Please try again.", ToastLength.Long).Show();
                }
                else
                {
                    // Ask for a callback number.
                    CallbackViewModel callbackModel = new CallbackViewModel();
                    // Preselects the callback reason from device settings.
                    callbackModel.selectedReasonId = _Settings.LoginDefaultCallbackOption;
                    callbackModel.Text = "This service request requires login over the phone. Please enter your phone number for a callback.";
                    progress.Hide();
                    showCallBack(callbackModel);
                }
            }
            else if (result == SRLoginReturnOptions.InvalidState)
            {
                message = string.Format("An error occurred logging in.  Please try again or schedule a callback.");
                Toast.MakeText(this, message, ToastLength.Long).Show();
                progress.Hide();
            }
           

    }


        /// <summary>
        /// The "callback_ww" tag must match the lookup in OnCreate, which reattaches the listener
        /// after the activity is recreated.
        /// </summary>
        public void showCallBack(CallbackViewModel model)
        {
            // Show dialog.
            CallbackWindowWatcherDialog callbackDlg = CallbackWindowWatcherDialog.NewInstance(this, model);
            callbackDlg.Show(this.SupportFragmentManager, "callback_ww");
        }


        /// <summary>
        /// Sends the callback request to the server and reports the outcome in a toast, using the
        /// server's error message when one is present.
        /// </summary>
        public async void OnRequestCallback(CallbackViewModel model)
        {
            // Set the request ID.
            model.srId = _requestId;


            var response = await _requestService.RequestCallback(model);
            if (response.Error)
            {
                Toast toast = Android.Widget.Toast.MakeText(this, response.ErrorMessage ?? "Could not submit request, please try again later.",
                    ToastLength.Long);

                toast.Show();
            }
            else
            {
                Toast toast = Android.Widget.Toast.MakeText(this, "Your callback request has been submitted successfully.",
                    ToastLength.Long);

                toast.Show();
            }
        }

        /// <summary>
        /// Flags that the activity is paused, so a manual login result that comes in
        /// meanwhile shows a message instead of the callback dialog.
        /// </summary>
        protected override void OnPause() {
      base.OnPause();
      Intent.PutExtra("noDialog", true);
    }

        /// <summary>
        /// Clears the flag set in OnPause, so results that arrive while the screen is visible open
        /// the callback dialog again.
        /// </summary>
        protected override void OnResume() {
      base.OnResume();
      Intent.PutExtra("noDialog", false);
    }

  }


}
