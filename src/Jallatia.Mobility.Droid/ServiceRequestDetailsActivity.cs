/*
 * Shows the details screen for one service request. OnCreate loads the request and its milestones
 * through the container's services, using the "requestId" intent extra. It tints the header and
 * icon buttons with the request's color and builds server-defined action buttons plus either
 * tabbed or single-list field text. Dynamic buttons are tracked in three dictionaries keyed by
 * generated view id, which the click handlers read to open callback dialogs or run API calls. Icon
 * buttons and menu items open other activities with the same request id. OnResume reloads the
 * request after every return except the first, and a missing request is reported to crash tracking
 * and closes the screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Droid.ObjectManagers;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Google.Android.Material.Tabs;
using Microsoft.AppCenter.Crashes;
using Ninject;
using static Jallatia.Mobility.Droid.MobilityApp;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.ServiceRequestDetails")]
    public class ServiceRequestDetailsActivity : NavigationActivity, Dialogs.ICallbackListener
    {
        /// <summary>
        /// Maps the generated view id of each dynamic button to that button's id in
        /// _model.dynamicButtons. It only holds buttons whose actions were processed, so an empty
        /// map hides the whole actions container.
        /// </summary>
        private Dictionary<int, int> _dynamicButtons = new Dictionary<int, int>();
        /// <summary>
        /// Filled by processDynamicButtonActions, keyed by view id; having a key is what attaches
        /// Callback_ActionButton_Click to that button.
        /// </summary>
        private Dictionary<int, CallbackViewModel> _callbackActionModels = new Dictionary<int, CallbackViewModel>();
        /// <summary>
        /// Filled by processDynamicButtonActions, keyed by view id; having a key is what attaches
        /// ApiCall_ActionButton_Click to that button.
        /// </summary>
        private Dictionary<int, ApiCallActionModel> _apiCalls = new Dictionary<int, ApiCallActionModel>();
        private int _requestId;
        /// <summary>
        /// Stays false until the first OnResume, so the resume that follows OnCreate does not
        /// reload the request OnCreate just loaded.
        /// </summary>
        private bool _resumedOnce = false;
        /// <summary>
        /// Used as bit flags: OnCreateOptionsMenu tests the Archive bit with a mask.
        /// </summary>
        private SRListType _srListType;
        private ServiceRequestViewModel _model;
        private List<MilestoneViewModel> _milestones;
        private ServiceRequestService _requestService;
        private MilestoneService _milestoneService;

        /// <summary>
        /// Order matters here: the layout must be inflated before any FindViewById, and _model must
        /// be loaded before every helper that reads it. A null model leaves early after
        /// trackErrorAndFinish has already called Finish.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.service_request_details, ContentLayout);
            DrawerList.SetItemChecked(NavigationActivity.Position, true);
            _requestService = App.Container.Get<ServiceRequestService>();
            _milestoneService = App.Container.Get<MilestoneService>();
            // A missing extra yields 0, which is then looked up like any other id.
            _requestId = Intent.GetIntExtra("requestId", 0);
            _srListType = (SRListType)Intent.GetIntExtra("srListType", (int)SRListType.None);
            _model = _requestService.GetServiceRequestBySRID(_requestId);
            if (_model == null)
            {
                trackErrorAndFinish("OnCreate");
                return;
            }
            _milestones = _milestoneService.getMilestonesForSr(_requestId);
            ActionBar.Title = $"SR: {_model.SRID}";
            setStatusColorAndButtonStatus();
            setUpEventHandlers();
            setUpDynamicButtons();
            var result = setUpTabs();
            // -1 means no tab strip was built, so all fields are shown at once by passing -1 as
            // the tab index.
            if (result == -1)
            {
                addHeadersAndData(result);
            }
            // After the activity is recreated, a callback dialog that was showing can be found
            // again by its tag. Reattaching this activity as its listener lets its result reach
            // OnRequestCallback. The tags and dialog types match those used in
            // Callback_ActionButton_Click and OnOptionsItemSelected.
            var tags = new string[] { "callback", "callback_ww" };
            foreach (var tag in tags)
            {
                if (tag == "callback" &&
                    SupportFragmentManager.FindFragmentByTag(tag) is Dialogs.CallbackDialog existingDialog)
                {
                    existingDialog.setListener(this);
                    return;
                }
                else if (tag == "callback_ww" &&
                         SupportFragmentManager.FindFragmentByTag(tag) is Dialogs.CallbackWindowWatcherDialog existingDialog2)
                {
                    existingDialog2.setListener(this);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a scrollable Material tab strip with one tab per entry in Common.srDetailsTabs,
        /// each tagged with its index for TabLayout_TabSelected. It returns 0 when the container
        /// ends up with children and -1 otherwise. -1 covers SDK below 21 and any exception while
        /// building the tabs.
        /// </summary>
        int setUpTabs()
        {
            var dataTabs = FindViewById<LinearLayout>(Resource.Id.dataTabs);
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                try
                {
                    var wrapper = new ContextThemeWrapper(this, Resource.Style.CustomMaterialTabs);
                    var actualTabLayout = new TabLayout(wrapper);
                    var layoutParams = new FrameLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                    actualTabLayout.LayoutParameters = layoutParams;
                    actualTabLayout.TabMode = TabLayout.ModeScrollable;
                    actualTabLayout.SetSelectedTabIndicatorColor(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark));
                    // The handler is attached before any tab is added.
                    actualTabLayout.TabSelected += TabLayout_TabSelected;
                    dataTabs.AddView(actualTabLayout);
                    for (int i = 0; i < Common.srDetailsTabs.Count; i++)
                    {
                        var tab = actualTabLayout.NewTab();
                        // Only the first tab is added as selected.
                        var selected = (i == 0 ? true : false);
                        tab.SetText(Common.srDetailsTabs[i]).SetTag(i);
                        actualTabLayout.AddTab(tab, selected);
                    }
                }
                catch
                {
                    // Removes a partly built tab strip so the ChildCount check below falls back to
                    // the untabbed layout.
                    dataTabs.RemoveAllViews();
                }
            }

            if (dataTabs.ChildCount == 0)
            {
                dataTabs.Visibility = ViewStates.Gone;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Wires each icon button to its handler. Site history is then hidden and disabled with a
        /// dimmed icon, the same state setStatusColorAndButtonStatus gives it, so its handler
        /// cannot be reached while it stays hidden.
        /// </summary>
        void setUpEventHandlers()
        {
            var mapButton = FindViewById<ImageButton>(Resource.Id.openMapButton);
            mapButton.Click += OpenMapOnClick;

            var addToCalButton = FindViewById<ImageButton>(Resource.Id.addToCalButton);
            addToCalButton.Click += AddToCalOnClick;

            var viewDeliverablesBtn = FindViewById<ImageButton>(Resource.Id.viewDeliverablesButton);
            viewDeliverablesBtn.Click += ViewDeliverablesOnClick;

            var etaBtn = FindViewById<ImageButton>(Resource.Id.etaButton);
            etaBtn.Click += goToETA;

            var loginBtn = FindViewById<ImageButton>(Resource.Id.loginButton);
            loginBtn.Click += goToLogin;

            var installBtn = FindViewById<ImageButton>(Resource.Id.viewInstallGuideButton);
            installBtn.Click += loadInstallGuide;

            var historyBtn = FindViewById<ImageButton>(Resource.Id.siteHistoryButton);
            historyBtn.Click += goToSiteHistory;

            var pushNotificationsBtn = FindViewById<ImageButton>(Resource.Id.pushNotificationsButton);
            pushNotificationsBtn.Click += goToNotifications;

            historyBtn.Visibility = ViewStates.Gone;
            historyBtn.Enabled = false;
            historyBtn.Drawable.SetAlpha(70);
        }

        /// <summary>
        /// Creates one Button per model dynamic button and gives it a fresh view id before
        /// processing, because processDynamicButtonActions stores its callback or API entries under
        /// that id. Buttons whose actions are not processed are never added. Text and enabled state
        /// come from the click counts: with successClicks 1 and clicksAllowed 2 it shows buttonText
        /// and is enabled; with 2 of 2 it shows afterClickText and is disabled.
        /// </summary>
        void setUpDynamicButtons()
        {
            var prevButtonViewId = -1;
            var dynamicButtons = _model.dynamicButtons;
            var actionsContainer = FindViewById<LinearLayout>(Resource.Id.actionsContainer);
            var marginSize = getDpValue(5);
            foreach (var button in dynamicButtons)
            {
                var view = new Button(this);
                view.Id = Android.Views.View.GenerateViewId();
                var processed = _requestService.processDynamicButtonActions(_model.SRID, view.Id, button.mdb.actions, _callbackActionModels, _apiCalls);
                if (processed)
                {
                    _dynamicButtons.Add(view.Id, button.id);
                    view.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
                    view.Text = button.successClicks < button.clicksAllowed ? button.buttonText : button.afterClickText;
                    setActionButtonState(view, (button.successClicks < button.clicksAllowed));
                    var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    // Only buttons after the first get a top margin of 5 dp, so the stack starts
                    // flush with the container.
                    layoutParams.SetMargins(0, (prevButtonViewId == -1 ? 0 : marginSize), 0, 0);
                    actionsContainer.AddView(view, layoutParams);
                    prevButtonViewId = view.Id;
                    // Both checks run independently, so a view id present in both dictionaries
                    // gets both click handlers.
                    if (_callbackActionModels.ContainsKey(view.Id))
                    {
                        view.Click += Callback_ActionButton_Click;
                    }
                    if (_apiCalls.ContainsKey(view.Id))
                    {
                        view.Click += ApiCall_ActionButton_Click;
                    }
                }
            }
            if (_dynamicButtons.Count == 0)
            {
                actionsContainer.Visibility = ViewStates.Gone;
            }
        }

        private void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            // The tag is the tab index set in setUpTabs.
            var index = (int)e.Tab.Tag;
            addHeadersAndData(index);
        }

        /// <summary>
        /// Clears the data layout and re-adds a header and value pair for each field the service
        /// returns for this tab index, or for -1 when there are no tabs. A field whose value is
        /// null, empty or whitespace is skipped along with its header.
        /// </summary>
        private void addHeadersAndData(int index)
        {
            var dataLayout = FindViewById<LinearLayout>(Resource.Id.detailsDataLayout);
            dataLayout.RemoveAllViews();
            var marginSize = getDpValue(5);
            var headersAndData = _requestService.getSrDetailsFields(index, _model);
            foreach (var field in headersAndData)
            {
                if (!string.IsNullOrWhiteSpace(field.Value))
                {
                    addHeader(dataLayout, field.Key);
                    addData(dataLayout, field.Value, marginSize);
                }
            }
        }

        private void addHeader(LinearLayout dataLayout, string text)
        {
            var tv = new TextView(this);
            tv.Text = text;
            tv.SetTextAppearance(this, Android.Resource.Style.TextAppearanceMedium);
            tv.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorTextBlack)));
            var lparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            lparams.SetMargins(0, 0, 0, 0);
            dataLayout.AddView(tv, lparams);
        }

        private void addData(LinearLayout dataLayout, string text, int margin)
        {
            var tv = new TextView(this);
            tv.Text = text;
            tv.SetTextAppearance(this, Android.Resource.Style.TextAppearanceMedium);
            tv.Background = ContextCompat.GetDrawable(this, Resource.Drawable.rounded_white_box);
            var lparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lparams.SetMargins(0, margin, 0, margin);
            dataLayout.AddView(tv, lparams);
        }

        /// <summary>
        /// Converts dp to pixels by the display density and truncates. For example, 5 dp at density
        /// 2.75 gives 13.75, which becomes 13.
        /// </summary>
        private int getDpValue(int value)
        {
            var display = WindowManager.DefaultDisplay;
            var metrics = new DisplayMetrics();
            display.GetMetrics(metrics);
            return (int)(value * metrics.Density);
        }

        /// <summary>
        /// Looks up the callback model by the clicked view's id. showOptions picks the full
        /// callback dialog under tag "callback"; otherwise it uses the window-watcher dialog under
        /// tag "callback_ww", the same tags OnCreate searches to reattach the listener.
        /// </summary>
        private void Callback_ActionButton_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            CallbackViewModel actionModel;
            _callbackActionModels.TryGetValue(button.Id, out actionModel);
            DialogFragment dFragment;
            if (actionModel.showOptions)
            {
                dFragment = Dialogs.CallbackDialog.NewInstance(this, actionModel);
                dFragment.Show(SupportFragmentManager, "callback");
            }
            else
            {
                dFragment = Dialogs.CallbackWindowWatcherDialog.NewInstance(this, actionModel);
                dFragment.Show(SupportFragmentManager, "callback_ww");
            }
        }

        /// <summary>
        /// Disables the button while the call is awaited so it cannot be tapped again. On success
        /// it raises successClicks on the model's button entry and saves the whole model. For
        /// example, with clicksAllowed 3, going from 1 to 2 successes re-enables the button and
        /// shows afterClickText as a toast; reaching 3 swaps the label to afterClickText and leaves
        /// it disabled. On failure it re-enables the button and shows an error toast.
        /// </summary>
        private async void ApiCall_ActionButton_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            int dynamicButtonId;
            // Translates the view id into the model button id, because the model list is searched
            // by its own ids, not view ids.
            _dynamicButtons.TryGetValue(button.Id, out dynamicButtonId);
            var dynButton = _model.dynamicButtons.Find(r => r.id == dynamicButtonId);
            setActionButtonState(button, false);
            ApiCallActionModel actionModel;
            _apiCalls.TryGetValue(button.Id, out actionModel);
            if (await _requestService.DynamicApiCall(actionModel))
            {
                dynButton.successClicks += 1;
                // Persists the raised click count so the button state survives reloads in
                // OnResume.
                _requestService.SaveRecordToDatabase(_model, SRListType.None);
                if (dynButton.successClicks >= dynButton.clicksAllowed)
                {
                    button.Text = dynButton.afterClickText;
                }
                else
                {
                    setActionButtonState(button, true);
                    Toast.MakeText(this, dynButton.afterClickText, ToastLength.Long).Show();
                }
            }
            else
            {
                setActionButtonState(button, true);
                Toast.MakeText(this, "An error occurred communicating with the server. Please try again.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// The disabled state also greys the text, since only the text color signals it on the
        /// primary-colored background.
        /// </summary>
        void setActionButtonState(Button button, bool enabled)
        {
            if (enabled)
            {
                button.Enabled = true;
                button.SetTextColor(Color.Black);
            }
            else
            {
                button.Enabled = false;
                button.SetTextColor(Color.LightGray);
            }
        }

        private void ViewDeliverablesOnClick(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(DeliverablesActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        private void goToETA(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(WindowWatcherActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        private void goToLogin(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(SRLoginActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        private void goToSiteHistory(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(SiteHistoryActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        private void goToNotifications(object sender, EventArgs eventArgs)
        {
            var intent = new Intent(this, typeof(PushNotificationsActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Shared by the Milestones menu item and the Confirmed-to-InProgress jump in OnResume.
        /// </summary>
        private void goToMilestones()
        {
            var intent = new Intent(this, typeof(MilestonesActivity));
            intent.PutExtra("requestId", _requestId);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Builds an insert-event intent prefilled with the appointment start and window end in
        /// epoch milliseconds, Identifier2 as the title, the notes, and the address as location.
        /// </summary>
        private Intent getCalendarIntent()
        {
            var beginTime = GetCalendarFromDateTime(_model.ApptStartTime).TimeInMillis;
            var endTime = GetCalendarFromDateTime(_model.ApptWindowEndtime).TimeInMillis;
            var title = _model.Identifier2;
            return new Intent(Intent.ActionInsert)
                .SetData(CalendarContract.Events.ContentUri)
                .PutExtra(CalendarContract.ExtraEventBeginTime, beginTime)
                .PutExtra(CalendarContract.ExtraEventEndTime, endTime)
                .PutExtra(CalendarContract.Events.InterfaceConsts.Title, title)
                .PutExtra(CalendarContract.Events.InterfaceConsts.Description, _model.Notes)
                .PutExtra(CalendarContract.Events.InterfaceConsts.EventLocation, _model.Address);
        }

        /// <summary>
        /// Proceeds only when some app can handle the calendar intent. On SDK 23 and up, if
        /// read-calendar permission is missing, it requests read and write with request code 1 and
        /// returns. OnRequestPermissionsResult then opens the intent once the grant arrives. Only
        /// the read permission is checked before launching.
        /// </summary>
        private void AddToCalOnClick(object sender, EventArgs eventArgs)
        {
            var intent = getCalendarIntent();
            if (intent.ResolveActivity(PackageManager) != null)
            {
                if ((int)Build.VERSION.SdkInt >= 23)
                {
                    if (CheckSelfPermission(Android.Manifest.Permission.ReadCalendar) != Permission.Granted)
                    {
                        RequestPermissions(new string[] { Android.Manifest.Permission.ReadCalendar, Android.Manifest.Permission.WriteCalendar }, 1);
                        return;
                    }
                }
                this.StartActivity(intent);
            }
            else
            {
                var toast = Toast.MakeText(this, "No calendar application is installed on this phone.", ToastLength.Long);
                toast.Show();
            }
        }

        private void OpenMapOnClick(object sender, EventArgs eventArgs)
        {
            // A geo URI at 0,0 with a q parameter asks the map app to search for the URL-encoded
            // address rather than a coordinate.
            var geoUri = Android.Net.Uri.Parse(string.Format("geo:0,0?q={0}", System.Net.WebUtility.UrlEncode(_model.Address)));
            var mapIntent = new Intent(Intent.ActionView, geoUri);
            if (mapIntent.ResolveActivity(PackageManager) != null)
            {
                this.StartActivity(mapIntent);
            }
            else
            {
                var toast = Toast.MakeText(this, "No map/navigation application is installed on this phone.", ToastLength.Long);
                toast.Show();
            }
        }

        /// <summary>
        /// Opens the request's install-guide PDF download in whatever app handles the view intent,
        /// passing the request id and the URL-encoded pdfFileName as query parameters. The button
        /// is enabled only when pdfFileName is non-empty.
        /// </summary>
        private void loadInstallGuide(object sender, EventArgs eventArgs)
        {
            var url = $"https://portal.example/do_download_sr_pdf.php?sr={_requestId}&name={System.Net.WebUtility.UrlEncode(_model.pdfFileName)}";
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Copies the wall-clock date, hour and minute of dt into a Calendar from
        /// Calendar.Instance, so the device's default time zone applies and dt's offset is ignored.
        /// Seconds and milliseconds keep the current time's values, because the five-argument Set
        /// leaves them unchanged.
        /// </summary>
        private Java.Util.Calendar GetCalendarFromDateTime(DateTimeOffset dt)
        {

            var beginTime = Java.Util.Calendar.Instance;
            var year = dt.Year;
            // Java Calendar months are zero-based, so March (3) becomes 2.
            var month = dt.Month - 1;
            var day = dt.Day;
            var hour = dt.Hour;
            var minute = dt.Minute;
            beginTime.Set(year, month, day, hour, minute);
            return beginTime;
        }

        /// <summary>
        /// Request Callback is always shown. When the request has no milestone group and no
        /// milestones, Time Breakdown appears only while the status is InProgress. Otherwise
        /// Milestones appears unless the list type has the Archive bit. The ids 1000, 1001 and 1007
        /// are the ones OnOptionsItemSelected matches.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, 1000, 0, "Request Callback").SetIcon(Resource.Drawable.ic_call).SetShowAsAction(ShowAsAction.Always);
            if (_model.milestoneTypeGroupId == 0 && (_milestones == null || _milestones.Count == 0))
            {
                if (_model.Status == SRStatus.InProgress)
                {
                    menu.Add(0, 1001, 0, "Time Breakdown").SetIcon(Resource.Drawable.ic_time_balance).SetShowAsAction(ShowAsAction.Always);
                }
            }
            else if ((_srListType & SRListType.Archive) != SRListType.Archive)
            {
                menu.Add(0, 1007, 0, "Milestones").SetIcon(Resource.Drawable.list_white).SetShowAsAction(ShowAsAction.Always);
            }

            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == 1000)
            {
                // A null model opens a general callback dialog not tied to any dynamic button.
                var dFragment = Dialogs.CallbackDialog.NewInstance(this, null);
                dFragment.Show(SupportFragmentManager, "callback");
                return true;
            }
            if (item.ItemId == 1007)
            {
                goToMilestones();
                return true;
            }
            if (item.ItemId == 1001)
            {
                var intent = new Intent(this, typeof(TimeBreakdownActivity));
                intent.PutExtra("requestId", _requestId);
                this.StartActivity(intent);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Receives the dialogs' result through ICallbackListener and stamps the current request id
        /// before sending it. It shows the server's error message, or a fallback text when that
        /// message is null.
        /// </summary>
        public async void OnRequestCallback(CallbackViewModel model)
        {
            model.srId = _requestId;
            var result = await _requestService.RequestCallback(model);
            if (result.Error)
            {
                var toast = Toast.MakeText(this, result.ErrorMessage ?? "Could not submit request, please try again later.", ToastLength.Long);
                toast.Show();
            }
            else
            {
                var toast = Toast.MakeText(this, "Your callback request has been submitted successfully.", ToastLength.Long);
                toast.Show();
            }
        }

        /// <summary>
        /// Tints the header and all icon buttons with _model.Color parsed as a color string.
        /// Enabled icons use alpha 255 and disabled ones 70. ETA and login work only while
        /// Confirmed, and the install guide only with a pdf file name. Deliverables are visible
        /// only with no milestone group, no milestones, and ShowDeliverables approving the
        /// appointment start against the current local time. Called from OnCreate and from every
        /// later OnResume so a changed status is re-applied.
        /// </summary>
        private void setStatusColorAndButtonStatus()
        {
            var headerContainer = FindViewById<LinearLayout>(Resource.Id.srHeaderContainer);
            var mapButton = FindViewById<ImageButton>(Resource.Id.openMapButton);
            var addToCalButton = FindViewById<ImageButton>(Resource.Id.addToCalButton);
            var viewInstallGuideButton = FindViewById<ImageButton>(Resource.Id.viewInstallGuideButton);
            var viewDeliverablesBtn = FindViewById<ImageButton>(Resource.Id.viewDeliverablesButton);
            var etaBtn = FindViewById<ImageButton>(Resource.Id.etaButton);
            var loginBtn = FindViewById<ImageButton>(Resource.Id.loginButton);
            var historyBtn = FindViewById<ImageButton>(Resource.Id.siteHistoryButton);
            var pushNotificationsBtn = FindViewById<ImageButton>(Resource.Id.pushNotificationsButton);

            headerContainer.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            mapButton.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            addToCalButton.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            viewInstallGuideButton.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            viewDeliverablesBtn.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            etaBtn.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            loginBtn.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            historyBtn.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));
            pushNotificationsBtn.SetBackgroundColor(new Color(Color.ParseColor(_model.Color)));

            historyBtn.Visibility = ViewStates.Gone;
            historyBtn.Enabled = false;
            historyBtn.Drawable.SetAlpha(70);

            if (_model.Status == SRStatus.Confirmed)
            {
                etaBtn.Enabled = true;
                loginBtn.Enabled = true;
                etaBtn.Drawable.SetAlpha(255);
                loginBtn.Drawable.SetAlpha(255);
            }
            else
            {
                etaBtn.Enabled = false;
                loginBtn.Enabled = false;
                etaBtn.Drawable.SetAlpha(70);
                loginBtn.Drawable.SetAlpha(70);
            }

            if (!string.IsNullOrEmpty(_model.pdfFileName))
            {
                viewInstallGuideButton.Enabled = true;
                viewInstallGuideButton.Drawable.SetAlpha(255);
            }
            else
            {
                viewInstallGuideButton.Enabled = false;
                viewInstallGuideButton.Drawable.SetAlpha(70);
            }

            if (_model.milestoneTypeGroupId == 0)
            {
                if (_milestones == null || _milestones.Count == 0)
                {
                    if (_requestService.ShowDeliverables(_model.ApptStartTime, DateTimeOffset.Now.LocalDateTime))
                    {
                        viewDeliverablesBtn.Visibility = ViewStates.Visible;
                        viewDeliverablesBtn.Enabled = true;
                        viewDeliverablesBtn.Drawable.SetAlpha(255);
                    }
                    else
                    {
                        viewDeliverablesBtn.Visibility = ViewStates.Gone;
                        viewDeliverablesBtn.Enabled = false;
                        viewDeliverablesBtn.Drawable.SetAlpha(70);
                    }
                }
                else
                {
                    viewDeliverablesBtn.Visibility = ViewStates.Gone;
                    viewDeliverablesBtn.Enabled = false;
                    viewDeliverablesBtn.Drawable.SetAlpha(70);
                }
            }
            else
            {
                viewDeliverablesBtn.Visibility = ViewStates.Gone;
                viewDeliverablesBtn.Enabled = false;
                viewDeliverablesBtn.Drawable.SetAlpha(70);
            }
        }

        /// <summary>
        /// The first resume follows OnCreate and only sets the flag. Later resumes reload the
        /// request and re-apply the button states. _milestones is not reloaded and keeps its
        /// OnCreate value.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!_resumedOnce)
            {
                _resumedOnce = true;
            }
            else
            {
                var previousStatus = _model.Status;
                _model = _requestService.GetServiceRequestBySRID(_requestId);
                if (_model == null)
                {
                    trackErrorAndFinish("OnResume");
                    return;
                }
                setStatusColorAndButtonStatus();
                // Moving from Confirmed to InProgress opens the milestones screen, but only for
                // requests that use milestones. This is the same condition under which the menu
                // offers Milestones instead of Time Breakdown.
                if (previousStatus == SRStatus.Confirmed && _model.Status == SRStatus.InProgress)
                {
                    if (_model.milestoneTypeGroupId != 0 || (_milestones != null && _milestones.Count > 0))
                    {
                        goToMilestones();
                    }
                }
            }
        }

        /// <summary>
        /// Reports the missing request with diagnostics: username, whether a token exists (not the
        /// token itself), request id, list type, the calling method and remember-me. The service
        /// may add list details through the ref dictionary. It then shows a toast and finishes, so
        /// callers must return right after.
        /// </summary>
        private void trackErrorAndFinish(string location)
        {
            var settings = App.Container.Get<Jallatia.Mobility.Helpers.DeviceSettings>();
            var props = new Dictionary<string, string>
            {
                {  "username", settings.Username },
                {  "hasToken", String.IsNullOrEmpty(settings.Token) ? "No" : "Yes" },
                {  "SR", _requestId.ToString() },
                {  "srListType", _srListType.ToString() },
                {  "location", location },
                {  "rememberMe", settings.RememberMe.ToString() }
            };
            _requestService.addSrListToErrorProperties(ref props, _srListType);
            Crashes.TrackError(new Exception("SR Details - Null SR"), props);
            Toast.MakeText(this, "Error loading the selected SR", ToastLength.Long).Show();
            Finish();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Request code 1 is the one AddToCalOnClick uses. Only the first result, the
            // read-calendar permission, is checked, and the intent is resolved again before it is
            // started.
            if (requestCode == 1 && grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                var intent = getCalendarIntent();
                if (intent.ResolveActivity(PackageManager) != null)
                {
                    this.StartActivity(intent);
                }
            }
        }
    }
}
