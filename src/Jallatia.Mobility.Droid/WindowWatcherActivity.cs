/*
 * Lets the user report arrival status for one service request and sends that report as an ETA.
 * OnCreate loads the request named by the "requestId" intent extra and builds a
 * WindowWatcherViewModel from it and the app's stored coordinates. It then wires four image
 * buttons that each set the model's option. The on-time, en-route and not-going buttons submit
 * straight away; arriving-after opens a time dialog, and OnTimeSet then reveals the submit button.
 * submitETA sends the model to WindowWatchingService and, depending on the response, finishes with
 * a toast or opens the callback dialog, whose OnRequestCallback files a callback request. OnPause
 * and OnResume toggle a "noDialog" intent extra that showCallBack reads before opening that
 * dialog.
 */
using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.Extensions;
using Android.Locations;
using static Android.Widget.AdapterView;
using static Android.Widget.TextView;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Enums;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.WindowWatcher")]
    public class WindowWatcherActivity : NavigationActivity, ICallbackListener, TimePickerDialog.IOnTimeSetListener, IDialogCancelListener
    {
        #region Init
        /// <summary>
        /// Read from the intent in OnCreate and reused as srId when a callback is requested.
        /// </summary>
        private int _requestId;
        private ServiceRequestViewModel _serviceRequest;
        /// <summary>
        /// Built in OnCreate, changed by the button handlers and OnTimeSet, and sent as a whole by
        /// submitETA.
        /// </summary>
        private WindowWatcherViewModel _model;

        private ServiceRequestService _requestService;
        private WindowWatchingService _wwService;
        private IDeviceSettings _Settings;

        private Button btnSubmit;
        private EditText _EndTime;
        private TextView _lblOnTime;
        #endregion

        #region "Overrides/Events"
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.WindowWatcher, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            // Services
            _requestService = App.Container.Get<ServiceRequestService>();
            _wwService = App.Container.Get<WindowWatchingService>();
            _Settings = App.Container.Get<DeviceSettings>();

            // A missing extra gives 0, which is passed to the lookup as is.
            _requestId = this.Intent.GetIntExtra("requestId", 0);
            _serviceRequest = _requestService.GetServiceRequestBySRID(_requestId);
            this.ActionBar.Title = String.Format("SR: {0}", _serviceRequest.SRID);

            _model = new WindowWatcherViewModel();
            _model.SRID = _serviceRequest.SRID;
            // Coordinates are copied once here; Enroute treats 0,0 as meaning no location fix.
            _model.longitude = App.longitude;
            _model.latitude = App.Latitude;

            // Start and end are later reset only for apptEndTime: the three direct-submit handlers
            // restore it from the request, and OnTimeSet overwrites it.
            _model.apptEndTime = _serviceRequest.ApptEndTime;
            _model.apptStartTime = _serviceRequest.ApptStartTime;

            _EndTime = FindViewById<EditText>(Resource.Id.etEndTime);
            ImageButton _swtEnroute = FindViewById<ImageButton>(Resource.Id.swtEnroute);
            _swtEnroute.Click += Enroute; ;
            ImageButton _swtOnTime = FindViewById<ImageButton>(Resource.Id.swtOntime);
            _swtOnTime.Click += OnTime; ;
            ImageButton _swtArrivingAfter = FindViewById<ImageButton>(Resource.Id.swtArrivingAfter);
            _swtArrivingAfter.Click += ArrivingAfter;
            ImageButton _swtNotGoing = FindViewById<ImageButton>(Resource.Id.swtNotGoing);
            _swtNotGoing.Click += NotGoing;

            _lblOnTime = FindViewById<TextView>(Resource.Id.lblOnTime);

            // Equal start and end show a single time, for example "on time -- 2:00 PM"; otherwise
            // a range such as "2:00 PM - 4:00 PM" is shown.
            if (_serviceRequest.ApptStartTime.CompareTo(_serviceRequest.ApptEndTime) == 0)
            {
                _lblOnTime.SetText($"I will arrive on time -- {_serviceRequest.ApptEndTime.toTimeDisplay()}", TextView.BufferType.Normal);
            }
            else
            {
                _lblOnTime.SetText($"I will arrive on time {_serviceRequest.ApptStartTime.toTimeDisplay()} - {_serviceRequest.ApptEndTime.toTimeDisplay()}", TextView.BufferType.Normal);
            }
            btnSubmit = FindViewById<Button>(Resource.Id.btnETASubmit);
            btnSubmit.Click += submitETA;

            // Both stay hidden until a time is chosen in OnTimeSet.
            btnSubmit.Visibility = ViewStates.Invisible;
            _EndTime.Visibility = ViewStates.Invisible;

            // After the activity is recreated, the FragmentManager restores an open dialog under
            // its tag, and this activity is set as its listener again. The loop returns on the
            // first match, so at most one dialog is reattached, and "EndTime" is checked first.
            var tags = new string[] { "EndTime", "callback_ww" };
            foreach (var tag in tags)
            {
                if (tag == "EndTime")
                {
                    if (SupportFragmentManager.FindFragmentByTag(tag) is TimeSelectorDialog fragment)
                    {
                        fragment.reset(this, _serviceRequest.ApptEndTime, this);
                        return;
                    }
                }
                else if (tag == "callback_ww")
                {
                    if (SupportFragmentManager.FindFragmentByTag(tag) is CallbackWindowWatcherDialog callbackdialog)
                    {
                        callbackdialog.setListener(this);
                        return;
                    }
                }
            }
        }

        private void ArrivingAfter(object sender, EventArgs ea)
        {
            _model.option = WindowWatchingOptions.arrivingAfter;
            // The dialog starts at the appointment end time. Its "EndTime" tag must match the one
            // looked up in OnCreate, or the dialog is not reattached after recreation.
            TimeSelectorDialog fragment = new TimeSelectorDialog(this, _serviceRequest.ApptEndTime, this, 5, "", true, true);
            fragment.Show(SupportFragmentManager, "EndTime");
        }

        private void Enroute(object sender, EventArgs ea)
        {
            _model.option = WindowWatchingOptions.onMyWay;
            _model.apptEndTime = _serviceRequest.ApptEndTime;
            _EndTime.Visibility = ViewStates.Invisible;
            btnSubmit.Visibility = ViewStates.Invisible;

            // Only the en-route path checks for a location before sending; the other options
            // submit without this check.
            if (_model.latitude == 0 && _model.longitude == 0)
            {
                String msg = string.Format("Unable to send ETA because your location cannot be found.  Please verify that location services are turned on for your device.");
                Toast.MakeText(this, msg, ToastLength.Long).Show();
                return;
            }
            submitETA(sender, ea);
        }

        private void OnTime(object sender, EventArgs ea)
        {
            _model.option = WindowWatchingOptions.onTime;
            _model.apptEndTime = _serviceRequest.ApptEndTime;
            _EndTime.Visibility = ViewStates.Invisible;
            btnSubmit.Visibility = ViewStates.Invisible;
            submitETA(sender, ea);
        }

        private void NotGoing(object sender, EventArgs ea)
        {
            _model.option = WindowWatchingOptions.notGoing;
            _model.apptEndTime = _serviceRequest.ApptEndTime;
            _EndTime.Visibility = ViewStates.Invisible;
            btnSubmit.Visibility = ViewStates.Invisible;
            submitETA(sender, ea);
        }

        /// <summary>
        /// Shows a spinner while the service call is awaited, then handles the response in the
        /// switch. NotGoing, OutofRange, failure and any unlisted value open the callback dialog
        /// with the reason preselected from device settings. Success closes the screen, except for
        /// arrivingAfter. Offline closes the screen with a toast, and NoLocationAvailable leaves it
        /// open.
        /// </summary>
        private async void submitETA(object sender, System.EventArgs eventargs)
        {
            ProgressDialog progress = new ProgressDialog(this);
            progress.SetTitle("Please Wait");
            progress.SetMessage("Sending ETA");
            // The spinner can be cancelled, but the await continues and the switch still runs.
            progress.SetCancelable(true);
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.Show();
            WindowWatchingResponseOptions resp = await _wwService.processWindowWatching(_model);

            switch (resp)
            {
                case (WindowWatchingResponseOptions.NotGoing):
                    progress.Hide();
                    CallbackViewModel cbModel = new CallbackViewModel();
                    cbModel.selectedReasonId = _Settings.windowWatchingDefaultCallbackOption;
                    cbModel.Text = "Please specify callback number.";
                    showCallBack(cbModel);
                    break;
                case (WindowWatchingResponseOptions.OutofRange):
                    progress.Hide();
                    cbModel = new CallbackViewModel();
                    cbModel.selectedReasonId = _Settings.windowWatchingDefaultCallbackOption;
                    cbModel.Text = "Location shows late arrival.  Please specify callback number.";
                    showCallBack(cbModel);
                    break;
                case (WindowWatchingResponseOptions.success):
                    progress.Hide();
                    if (_model.option == WindowWatchingOptions.arrivingAfter)
                    {
                        cbModel = new CallbackViewModel();
                        cbModel.selectedReasonId = _Settings.windowWatchingDefaultCallbackOption;
                        cbModel.Text = "Please specify callback number.";
                        // After a successful arriving-after report, the callback dialog is shown
                        // without the option to cancel it.
                        cbModel.allowCancel = false;
                        this.showCallBack(cbModel);
                    }
                    else
                    {
                        Toast.MakeText(this, "ETA Sent.", ToastLength.Long).Show();
                        this.Finish();
                    }
                    break;
                case (WindowWatchingResponseOptions.Offline):
                    progress.Hide();
                    Toast.MakeText(this, "Your ETA can not be sent while offline!", ToastLength.Long).Show();
                    this.Finish();
                    break;
                case (WindowWatchingResponseOptions.NoLocationAvailable):
                    progress.Hide();
                    Toast.MakeText(this, "Unable to acquire your location!", ToastLength.Long).Show();
                    break;
                case (WindowWatchingResponseOptions.failure):
                    progress.Hide();
                    cbModel = new CallbackViewModel();
                    cbModel.selectedReasonId = _Settings.windowWatchingDefaultCallbackOption;
                    cbModel.Text = "There was an error submitting your ETA.  Please specify callback number.";
                    this.showCallBack(cbModel);
                    btnSubmit.Enabled = true;
                    break;
                default:
                    progress.Hide();
                    cbModel = new CallbackViewModel();
                    cbModel.selectedReasonId = _Settings.windowWatchingDefaultCallbackOption;
                    cbModel.Text = "There was an error submitting your ETA.  Please specify callback number.";
                    this.showCallBack(cbModel);
                    btnSubmit.Enabled = true;
                    break;
            }
            // Each branch has already hidden the dialog; dismissing it here releases it.
            progress.Dismiss();
        }

        /// <summary>
        /// Opens the callback dialog under the "callback_ww" tag, which OnCreate uses to reattach
        /// it.
        /// </summary>
        public void showCallBack(CallbackViewModel model)
        {
            // The flag is true between OnPause and OnResume, so a response that arrives while the
            // screen is paused shows a toast instead. A fragment transaction committed after the
            // activity's state is saved would raise an exception. The flag is cleared so that a
            // later call can show the dialog.
            if (Intent.GetBooleanExtra("noDialog", false))
            {
                Intent.PutExtra("noDialog", false);
                Toast.MakeText(this, "An error occurred while submitting your ETA.  Please try again.", ToastLength.Long).Show();
                return;
            }
            var fragment = CallbackWindowWatcherDialog.NewInstance(this, model);

            fragment.Show(SupportFragmentManager, "callback_ww");
        }

        /// <summary>
        /// Called back by the callback dialog. The request id is set on the model before it is
        /// sent. On error the server's message is shown, or a generic one when that message is
        /// null.
        /// </summary>
        public async void OnRequestCallback(CallbackViewModel model)
        {
            model.srId = _requestId;
            CallbackResponseViewModel response = await _requestService.RequestCallback(model);
            if (response.Error)
            {
                Toast errorMsg = Toast.MakeText(this, response.ErrorMessage ?? "Could not submit request, please try again later.", ToastLength.Long);
                errorMsg.Show();
                return;
            }

            Toast msg = Toast.MakeText(this, "Your callback request has been submitted successfully.", ToastLength.Long);
            msg.Show();
        }

        /// <summary>
        /// The picker's minute value is multiplied by 5, so it is treated as a count of five-minute
        /// steps. For example, hour 14 and value 3 give 14:15. The value must be 0–11, or
        /// DateTimeOffset rejects a minute of 60 or more. The date and offset are taken from the
        /// current day, not from the appointment.
        /// </summary>
        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            btnSubmit.Visibility = ViewStates.Visible;
            _EndTime.Visibility = ViewStates.Visible;
            DateTimeOffset dt = DateTimeOffset.Now;
            _model.apptEndTime = new DateTimeOffset(dt.Year, dt.Month, dt.Day, hourOfDay, minute * 5, 0, 0, dt.Offset);
            // The chosen time is converted to local time before it is shown; it is also kept on
            // the model for submitETA.
            _EndTime.Text = _model.apptEndTime.ToLocalTime().toTimeDisplay();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Allows showCallBack to open its dialog again once the screen is in the foreground.
            Intent.PutExtra("noDialog", false);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stored on the activity's own intent so that showCallBack can read it after an await
            // finishes.
            Intent.PutExtra("noDialog", true);
        }

        /// <summary>
        /// Cancelling the dialog has no effect on this screen.
        /// </summary>
        public void handleDialogCancel() { }
        #endregion
    }
}
