/*
 * Shows one scheduling request, taken from the JSON "model" intent extra, as header and body rows
 * with an action button in the list footer. OnCreate builds the available-dates text, adds rows
 * whose body is not empty, and labels the button according to the request type. A button click
 * opens SchedulingDatesActivity for reverse auctions and self-scheduling, shows an alert when the
 * user is not qualified, and otherwise opens a callback dialog whose result comes back through
 * OnRequestCallback. Tapping the address row opens a map app. The dialog is tagged "callback_ww"
 * so OnCreate can reattach this activity as its listener after the activity is recreated.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using Ninject;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Droid.MobileScheduling;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Xamarin.Essentials;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.MobileSchedulingDetails")]
    public class MobileSchedulingDetailsActivity : NavigationActivity, ICallbackListener
    {
        /// <summary>
        /// Deserialized once in OnCreate; every row, the button label and the click routing read
        /// from it.
        /// </summary>
        private MobileSchedulingViewModel _viewModel;

        private Button _btnSubmit;
        private IMobileSchedulingService _msService;
        private IServiceRequestService _requestService;
        private IDeviceSettings _settings;
        private ListView list;
        /// <summary>
        /// Rows appear in the order AddRow is called. Empty fields are skipped, so a row position
        /// does not map to a fixed field, and the footer sits after the last row.
        /// </summary>
        private List<MobileSchedulingDetailsModel> _model = new List<MobileSchedulingDetailsModel>();
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.MobileSchedulingDetails, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            _msService = App.Container.Get<MobileSchedulingService>();
            _requestService = App.Container.Get<ServiceRequestService>();
            _settings = App.Container.Get<DeviceSettings>();

            string jsonString = Intent.GetStringExtra("model");
            // Expects the "model" extra to hold the JSON that the listing screen serialized.
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(jsonString);
            ActionBar.Title = $"SR: {_viewModel.SRID}";

            string dateTimeStr = "";
            // Reverse auction takes precedence over a fixed ETA, which takes precedence over the
            // service's grouped date list.
            if (_viewModel.reverseAuction)
            {
                dateTimeStr = _msService.getReverseAuctionDateTimeString(_viewModel);
            }
            else if (_viewModel.hardEta.HasValue)
            {
                // Formats the ETA as month/day/year and 12-hour time with AM/PM, then appends the
                // time-zone abbreviation.
                dateTimeStr = _viewModel.hardEta.Value.ToString("MM/dd/yyyy hh:mm tt") + " " + _viewModel.timeZoneAbbr;
            }
            else
            {
                var dates = _msService.getDateTimeStrings(_viewModel);
                List<string> dateTimeStrList = new List<string>();
                if (dates.Count > 0)
                {
                    // Each entry's date strings are joined with commas and followed by " - " and
                    // its value, so a key of ["Mon","Tue"] with value "8-5" gives "Mon, Tue -
                    // 8-5". Entries are separated by a blank line. With no entries the string
                    // stays empty and AddRow skips it.
                    foreach (KeyValuePair<List<string>, string> entry in dates)
                    {
                        string dateArrayStr = string.Join(", ", entry.Key);
                        dateTimeStrList.Add(dateArrayStr + " - " + entry.Value);
                    }
                    dateTimeStr = string.Join("\n\n", dateTimeStrList);
                }
            }

            AddRow(_viewModel.CTN, "CTN ID");
            AddRow(_viewModel.MaxDuration, "Max Expected Duration");
            AddRow(_viewModel.Rate, "Rate");
            AddRow(_viewModel.AddressFull, "Address");
            AddRow(dateTimeStr, "Available Dates and Times");
            AddRow(_viewModel.Description, "Description of Work");
            AddRow(_viewModel.Tools, "Required Tools");
            AddRow(_viewModel.Materials, "Required Materials");

            list = FindViewById<ListView>(Resource.Id.List);

            // Adds button to the list view 
            var item = (FrameLayout)LayoutInflater.Inflate(Resource.Layout.MobileSchedulingButton, null);
            _btnSubmit = item.FindViewById<Button>(Resource.Id.btn_ms_submit);
            _btnSubmit.Click += BtnSubmitOnClick;
            // With neither case, the label defined in the layout stays, covering qualified
            // self-scheduling and unqualified users.
            if (_viewModel.reverseAuction)
            {
                _btnSubmit.Text = "Bid";
                _btnSubmit.SetBackgroundColor(Color.ParseColor("#007BFF"));
            } 
            else if (_viewModel.qualified && !_viewModel.canFeSelfSchedule)
            {
                _btnSubmit.Text = "Callback";
            }
            // The footer is added before the adapter is assigned, which older Android versions
            // require for ListView footers.
            list.AddFooterView(item);
            list.Adapter = new MobileSchedulingDetailsAdapter(this, _model);
            list.ItemClick += ListOnItemClick;
            
            // A dialog fragment restored after recreation, such as a rotation, still points at the
            // old activity, so the listener is reset to this instance.
            var cbDialog = SupportFragmentManager.FindFragmentByTag("callback_ww") as CallbackWindowWatcherDialog;

            if (cbDialog != null)
            {
                cbDialog.setListener(this);
            }
        }

        /// <summary>
        /// Adds a row only when the body is neither null nor empty.
        /// </summary>
        private void AddRow(string Body, string Head)
        {
            if (Body != null && Body != "")
            {
                MobileSchedulingDetailsModel toRow = new MobileSchedulingDetailsModel();
                toRow.Header = Head;
                toRow.Body = Body;
                _model.Add(toRow);
            }
        }

        private void BtnSubmitOnClick(object sender, EventArgs eventArgs)
        {
            // Follows the same order of checks as the label choice in OnCreate, so the "Callback"
            // label matches the final branch: qualified, but not able to self-schedule.
            if (_viewModel.reverseAuction)
            {
                var schedulingDates = new Intent(this, typeof(SchedulingDatesActivity));
                schedulingDates.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                StartActivity(schedulingDates);
            } 
            else if (!_viewModel.qualified)
            {
				new Android.App.AlertDialog.Builder(this)
					.SetPositiveButton(Resource.String.ok, (sender2, args) => { })
					.SetCancelable(false)
					.SetMessage("You are not qualified for this dispatch.  Please reach out to Field Services for further information.")
					.Show();
            }
            else if (_viewModel.canFeSelfSchedule)
            {
                var schedulingDates = new Intent(this, typeof(SchedulingDatesActivity));
                schedulingDates.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                StartActivity(schedulingDates);
            }
            else
            {
                CallbackViewModel model = new CallbackViewModel();
                model.selectedReasonId = _settings.windowWatchingDefaultCallbackOption;
                model.Text = "Please submit your callback number";
                model.allowCancel = true;
                showCallBack(model);
            }
        }

        private void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            // The position check excludes the footer row. A row counts as the address row when its
            // body text equals the address, so any other row with identical text would also open
            // the map.
            if (itemClickEventArgs.Position < _model.Count && _viewModel.AddressFull == _model[itemClickEventArgs.Position].Body)
            {
                // A geo URI at 0,0 with a q parameter asks the map app to search for the
                // URL-encoded address.
                Android.Net.Uri gmmIntentUri = Android.Net.Uri.Parse($"geo:0,0?q={WebUtility.UrlEncode(_viewModel.AddressFull)}");
                var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
                // Checks that some app can handle the map intent before starting it; if none can,
                // a toast is shown instead.
                if (mapIntent.ResolveActivity(PackageManager) != null)
                {
                    StartActivity(mapIntent);
                }
                else
                {
                    Toast noMapHandlerToast = Toast.MakeText(this, "No map/navigation application is installed on this phone.", ToastLength.Long);
                    noMapHandlerToast.Show();
                    return;
                }
            }
        }

        /// <summary>
        /// Called by the callback dialog through ICallbackListener. It stamps the request's SRID on
        /// the model before sending it and reports success or the server's error in a toast.
        /// </summary>
        public async void OnRequestCallback(CallbackViewModel model)
        {
            model.srId = _viewModel.SRID;
            CallbackResponseViewModel resp = await _requestService.RequestCallback(model);
            if (resp.Error)
            {
                Toast errorToast = Toast.MakeText(this, resp.ErrorMessage ?? "Could not submit request, please try again later.", ToastLength.Long);
                errorToast.Show();
            }
            else
            {
                Toast infoToast = Toast.MakeText(this, "Your callback request has been submitted successfully.", ToastLength.Long);
                infoToast.Show();
            }
        }
        protected override void OnResume()
        {
            base.OnResume();

        }
        /// <summary>
        /// Uses the "callback_ww" tag that OnCreate looks up when it reattaches the listener.
        /// </summary>
        public void showCallBack(CallbackViewModel model)
        {
            var cbDialog = CallbackWindowWatcherDialog.NewInstance(this, model);
            cbDialog.Show(SupportFragmentManager, "callback_ww");
        }
    }
}
