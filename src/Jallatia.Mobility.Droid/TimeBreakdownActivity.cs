/*
 * Shows and edits the time entries logged against one service request, and sends them to the
 * server. GetRequests loads the list from the server when the request is closed and from the local
 * database otherwise, adding a placeholder row when there are no entries. Tapping a row or the Add
 * Time action opens an edit dialog, whose save and delete calls come back through OnRequestSave
 * and OnRequestDelete; each is followed by a reload into the adapter. The overflow actions upload
 * the time, then either show a toast or open a callback dialog with a preset reason, whose answer
 * returns through OnRequestCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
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
using Jallatia.Mobility.Droid.TimeBreakdown;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    /// <summary>
    /// Expects an int extra "requestId" naming the service request.
    /// </summary>
    [Activity(Name = "jallatia.Mobility.Droid.TimeBreakdownListing")]
    public class TimeBreakdownActivity : NavigationActivity, IAddEditTimeListener, ICallbackListener
    {
        /// <summary>
        /// Replaced by a new list on every GetRequests call, and each new list is handed to the
        /// adapter through refreshEvents.
        /// </summary>
        private List<TimeBreakdownViewModel> _model;
        private ITimeBreakdownService _timeService;
        private int _requestId;

        private ListView list;
        private TimeBreakdownAdaptor _adapter;
        private ServiceRequestViewModel serviceRequest;

        private ServiceRequestService _requestService;
        private IDeviceSettings _settings;

        /// <summary>
        /// Lets OnResume skip the reload right after OnCreate, which has already loaded the data;
        /// every later resume reloads.
        /// </summary>
        private bool reloadData = true;

        protected override async void OnCreate(Bundle bundle)
        {
            // Set before anything else, so the first OnResume after creation does not load the
            // list a second time.
            reloadData = false;
            base.OnCreate(bundle);
            
            LayoutInflater.Inflate(Resource.Layout.TimeBreakdownActivity, ContentLayout);
            DrawerList.SetItemChecked(Position, true);
            this.ActionBar.Title = "Time Breakdown";

            _requestId = Intent.GetIntExtra("requestId", 0);

            list = FindViewById<ListView>(Resource.Id.TimeBreakdownList);
            list.EmptyView = FindViewById(Resource.Id.emptyList);

            _timeService = App.Container.Get<TimeBreakdownService>();
            _requestService = App.Container.Get<ServiceRequestService>();
            _settings = App.Container.Get<DeviceSettings>();

            serviceRequest = _requestService.GetServiceRequestBySRID(_requestId);
            // Awaited before the adapter is built, so the adapter starts with the loaded list,
            // including any placeholder.
            await GetRequests();

            _adapter = new TimeBreakdownAdaptor(this, _model);
            list.Adapter = _adapter;
            list.ItemClick += ListOnItemClick;


            // Dialogs that survived a configuration change are found by the tags they were shown
            // with and get this activity as their listener again. The loop breaks on the first
            // dialog found, so at most one of the two is reattached per creation.
            String[] fragments = new String[] { "Update time entry", "callback_ww" };
            foreach (string tag in fragments)
            {
                if (tag == "Update time entry")
                {
                    AddEditTimeDialog btf = this.SupportFragmentManager.FindFragmentByTag(tag) as AddEditTimeDialog;
                    if (btf != null)
                    {
                        btf.setListener(this);
                        break;
                    }
                }

                if (tag == "callback_ww")
                {
                    CallbackWindowWatcherDialog ccrf = this.SupportFragmentManager.FindFragmentByTag(tag) as CallbackWindowWatcherDialog;
                    if (ccrf != null)
                    {
                        ccrf.setListener(this);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Keeps the list from being empty. The placeholder starts at the request's onsite time, or
        /// at the current time if none is recorded, and is only added to the in-memory list, not
        /// saved.
        /// </summary>
        private void addEmptyItemIfNeeded()
        {
            if (!_model.Any())
            {
                TimeBreakdownViewModel newRecord = new TimeBreakdownViewModel();
                newRecord.SRID = _requestId;

                if (serviceRequest.Onsite.HasValue)
                {
                    newRecord.StartTime = serviceRequest.Onsite.Value;
                    newRecord.SRStartTime = serviceRequest.Onsite.Value;
                }
                else
                {
                    newRecord.StartTime = DateTimeOffset.Now;
                    newRecord.SRStartTime = DateTimeOffset.Now;
                }

                _model.Add(newRecord);
            }

        }

        /// <summary>
        /// For a closed request the entries come from the server through refreshTimeFromAPI; for
        /// any other status they come from the local database.
        /// </summary>
        private async Task GetRequests()
        {
            
            if (serviceRequest.Status == SRStatus.Closed)
            {
                _model = await _timeService.refreshTimeFromAPI(_requestId);
            }
            else
            {
                _model = _timeService.LoadAllTimeBreakdownFromDB(_requestId);
            }
            
            addEmptyItemIfNeeded();
        }

        /// <summary>
        /// The actions are added only while the request is not closed, so a closed request offers
        /// no add or upload actions here. Items 1002 and 1004 to 1006 are handled in
        /// OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (serviceRequest.Status != SRStatus.Closed)
            {
                menu.Add(0, 1002, 0, "Add Time")
                    .SetIcon(Resource.Drawable.DM_Icon_White_HourGlass)
                .SetShowAsAction(ShowAsAction.Always);

                // The submenu has an empty title, and its item appears in the action bar as the
                // more-options icon.
                var sub = menu.AddSubMenu("");

                sub.Add(0, 1004, 0, "Ready to Close – Please call me");
                sub.Add(0, 1005, 1, "OT Approval Needed – Please call me");
                sub.Add(0, 1006, 2, "Send Timeline to TAC – No callback required");

                IMenuItem moreOptionsItem = sub.Item;
                moreOptionsItem.SetIcon(Resource.Drawable.Moreoptions);
                moreOptionsItem.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
            }
            return true;
        }

        /// <summary>
        /// Before editing, the row's SRStartTime is set to the onsite time, or to the last entry's
        /// start time when there is none. The dialog also receives the row's position.
        /// </summary>
        void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            var row = _model[itemClickEventArgs.Position];
            if (serviceRequest.Onsite.HasValue)
            {
                row.SRStartTime = serviceRequest.Onsite.Value;
            }
            else
            {
                row.SRStartTime = _model.Last().StartTime;
            }
            
            AddEditTimeDialog processDlg = AddEditTimeDialog.NewInstance(this, row, itemClickEventArgs.Position);
            processDlg.Show(this.SupportFragmentManager, "Update time entry");
        }

        /// <summary>
        /// The callback option decides what follows a successful upload. A value of 0 only shows a
        /// success toast; any other value opens the callback dialog with that value preselected as
        /// the reason, such as the OT approval default from settings. A failed upload shows an
        /// error toast and offers no callback.
        /// </summary>
        private async void submitETA(int callbackOption)
        {
            // SHOW PROGRESS BAR
            ProgressDialog progress = new ProgressDialog(this);
            progress.SetTitle("Please Wait");
            progress.SetMessage("Sending time breakdown");
            progress.SetCancelable(true);
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.Show();
            bool result = await _timeService.UploadTime(_requestId);
            if (result)
            {
                if(callbackOption == 0)
                {
                    // SUCCESS
                    progress.Hide();
                    var message1 = string.Format("Your time was uploaded successfully.");
                    Toast.MakeText(this, message1, ToastLength.Long).Show();
                }
                else
                {
                    progress.Hide();
                    CallbackViewModel callbackModel = new CallbackViewModel();
                    callbackModel.selectedReasonId = callbackOption;
                    callbackModel.allowCancel = true;
                    callbackModel.Text = "Please submit your callback number";
                    showCallBack(callbackModel);
                }
            }
            else
            {
                // ERROR
                progress.Hide();
                var message = string.Format("Unable to upload your time. Please try again later.");
                Toast.MakeText(this, message, ToastLength.Long).Show();
            }
            // Hides the spinner once more, after whichever branch ran.
            progress.Hide();
        }

        public void showCallBack(CallbackViewModel model)
        {
            // Show dialog.
            CallbackWindowWatcherDialog callbackDlg = CallbackWindowWatcherDialog.NewInstance(this, model);
            callbackDlg.Show(this.SupportFragmentManager, "callback_ww");
        }
      
        /// <summary>
        /// Each item ID is checked in turn, and every path returns the base handler's result.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
           
            if (item.ItemId == 1002)
            {
                // Add time entry from the toolbar button.
                TimeBreakdownViewModel newRecord = new TimeBreakdownViewModel();
                newRecord.SRID = _requestId;

               
                // A new entry continues from the previous one: if the last entry ended at 10:30,
                // the new one starts at 10:30. With no entries it starts at the onsite time.
                if (_model.Any())
                {
                    newRecord.StartTime = _model.Last().EndTime;
                    newRecord.SRStartTime = _model.Last().EndTime;
                }
                else if (serviceRequest.Onsite.HasValue)
                {
                    newRecord.StartTime = serviceRequest.Onsite.Value;
                    newRecord.SRStartTime = serviceRequest.Onsite.Value;
                }
                else
                {
                    newRecord.StartTime = default;
                    newRecord.SRStartTime = serviceRequest.Onsite.Value;
                }

                // EndTime is left at its default for the dialog to fill in.
                newRecord.EndTime = default;
                // The index passed is one less than the entry count, which is the position of the
                // last existing entry.
                AddEditTimeDialog processDlg = AddEditTimeDialog.NewInstance(this, newRecord, _model.Count()-1);
                processDlg.Show(this.SupportFragmentManager, "Update time entry");
            }


            if (item.ItemId == 1004)
            {
                // Ready to Close uses the logout default callback reason from settings.
                submitETA(_settings.LogoutDefaultCallbackOption);
            }


            if (item.ItemId == 1005)
            {
                submitETA(_settings.OTApprovalDefaultCallbackOption);
            }


            if (item.ItemId == 1006)
            {
                // Passing 0 means the timeline is uploaded without asking for a callback.
                submitETA(0);
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// After the first resume, every return to the foreground reloads the entries and pushes
        /// them to the adapter attached to the list.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();

            if (reloadData)
            {
                await GetRequests();
                var adaptor = this.list.Adapter as TimeBreakdownAdaptor;
                adaptor.refreshEvents(_model);
            }
            reloadData = true;
        }

        /// <summary>
        /// The save runs synchronously before the reload, so the refreshed list includes it; a
        /// failed save still reloads.
        /// </summary>
        public async void OnRequestSave(TimeBreakdownViewModel model)
        {
            SaveRecord(model);
            await GetRequests();
            _adapter.refreshEvents(_model);
        }

        /// <summary>
        /// Follows the same order as saving: delete, then reload and refresh the adapter.
        /// </summary>
        public async void OnRequestDelete(int Id,int SRID)
        {
            DeleteRecord(Id,SRID);
            await GetRequests();
            _adapter.refreshEvents(_model);
        }

        /// <summary>
        /// Sends the callback request for this SR and reports the outcome in a toast, using the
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
        /// Any exception from the database save becomes a short toast and is not rethrown, so the
        /// caller goes on to reload. A message set on the model by the save is shown to the user.
        /// </summary>
        protected void SaveRecord(TimeBreakdownViewModel model)
        {
            try
            {
                _timeService.SaveTimeToDB(model);
                if (model.Message != null) Toast.MakeText(this, model.Message, ToastLength.Short).Show();

            }
            catch
            {
                Toast.MakeText(this, "Unable to save record", ToastLength.Short).Show();
                return;
            }
        }

        /// <summary>
        /// DeleteById returns a status string. "success" shows nothing, "failed" shows a generic
        /// error, and any other text is shown as the message itself; an exception shows the generic
        /// error.
        /// </summary>
        protected void DeleteRecord(int Id, int SRID)
        {
            string returnMessage = "";

            try
            {
                returnMessage = _timeService.DeleteById(Id, SRID);
            }
            catch
            {
                Toast.MakeText(this, "Unable to delete record", ToastLength.Short).Show();
                return;
            }

            if (returnMessage == "success")
            {
                return;
            }
            else if (returnMessage == "failed")
            {
                Toast.MakeText(this, "Unable to delete record", ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(this, returnMessage, ToastLength.Short).Show();
            }

        }
    }
}
