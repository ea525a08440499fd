/*
 * Lists push notifications as bulleted text lines, either all of them or only those for one
 * service request when the "requestId" extra is non-zero. OnCreate shows what the database holds,
 * then asks the API and redraws; when the API returns null it keeps the cached list and shows a
 * toast. With no request id and at least two notification types, a scrollable tab strip filters
 * the list by typeRank, where tag 0 means all types; otherwise every notification is shown. The
 * chosen tab tag, and whether the user picked it, survive recreation through the saved instance
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.Data.Models;
using Android.Text.Style;
using Android.Text;
using Android.Util;
using Android.Widget;
using Ninject;
using Jallatia.Mobility.Helpers;
using Android.Content.PM;
using Android.Views;
using AndroidX.Core.Content;
using Android.Graphics;
using Google.Android.Material.Tabs;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.PushNotifications")]
    public class PushNotificationsActivity : NavigationActivity
    {
        private int _requestId;
        private LinearLayout _notificationList;
        private ProgressBar _loadingSpinner;
        private LinearLayout _spinnerLinearLayout;
        private TabLayout _notificationTypes;
        private LinearLayout _notificationTypesContainer;
        private PushNotificationService _pushNotificationService;
        private List<PushNotificationDataModel> _notifications;
        /// <summary>
        /// The typeRank to show: 0 means all types, and -1 means none chosen yet, which lets
        /// setUpTabs fall back to the "Other" tab.
        /// </summary>
        private int _selectedTag = -1;
        /// <summary>
        /// Set once the user taps a tab, so a later rebuild of the tabs keeps that choice instead
        /// of resetting to the default.
        /// </summary>
        private bool _userSelectedTab = false;
        /// <summary>
        /// True while setUpTabs adds and selects tabs, so the TabSelected events it raises don't
        /// redraw the list partway through the build.
        /// </summary>
        private bool _loadingTabs = false;
        private const String _defaultTab = "Other";

        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            View view = LayoutInflater.Inflate(Resource.Layout.PushNotificationsLayout, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            ActionBar.Title = "Notifications";

            _notificationTypesContainer = FindViewById<LinearLayout>(Resource.Id.notificationTypesContainer);
            _notificationList = FindViewById<LinearLayout>(Resource.Id.notificationsList);
            _loadingSpinner = FindViewById<ProgressBar>(Resource.Id.LoadingSpinner);
            _spinnerLinearLayout = FindViewById<LinearLayout>(Resource.Id.spinnerTextLinearLayout);

            _pushNotificationService = App.Container.Get<PushNotificationService>();

            _requestId = Intent.GetIntExtra("requestId", 0);

            // Tabs are only built on API 21 and later; if building them throws, _notificationTypes
            // is left null and setUpTabs then shows everything without tabs.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                try
                {
                    ContextThemeWrapper wrapper = new ContextThemeWrapper(this, Resource.Style.Theme_AppCompat_Light_NoActionBar);
                    _notificationTypes = new TabLayout(wrapper);
                    var layout = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    _notificationTypes.LayoutParameters = layout;
                    _notificationTypes.TabMode = TabLayout.ModeScrollable;
                    _notificationTypes.SetSelectedTabIndicatorColor(ContextCompat.GetColor(this, Resource.Color.sb_accent));
                    _notificationTypes.TabSelected += _notificationTypes_TabSelected;
                    _notificationTypesContainer.AddView(_notificationTypes);
                }
                catch
                {
                    _notificationTypes = null;
                    _notificationTypesContainer.RemoveAllViews();
                }
            }

            // Restored before the first addNotifications call so that setUpTabs can reselect the
            // tab the user had chosen.
            if (savedInstanceState != null)
            {
                _selectedTag = savedInstanceState.GetInt("selectedTag", -1);
                _userSelectedTab = savedInstanceState.GetBoolean("userSelectedTab", false);
            }

            // With a request id the title becomes, for example, "SR123 Notifications".
            if (_requestId != 0)
                ActionBar.Title = String.Format("SR{0} {1}", _requestId, ActionBar.Title);
            _notifications = _pushNotificationService.getPushNotificationsFromDatabase(_requestId);

            // Cached notifications are shown right away, and an empty or null cache hides the tab
            // row until the API result arrives.
            if (_notifications != null && _notifications.Count != 0)
            {
                addNotifications(true);
            }
            else
            {
                _notificationTypesContainer.Visibility = ViewStates.Gone;
            }
            //OnWindowFocusChanged doesn't get fired if no SRs are displayed, so there will be no background spinner. Spinner in foreground gets set and focus isn't lost when web call occurs
            //  so focus not regained...we just set the spinner here instead
            _spinnerLinearLayout.BringToFront();
            _loadingSpinner.Visibility = ViewStates.Visible;
            // Holds the cached list so it can be put back if the API call returns null.
            var shownNotifications = _notifications;
            _notifications = await _pushNotificationService.getPushNotificationsFromApi(_requestId);
            // A null API result means the call failed, so the cached list stays both on screen and
            // in _notifications.
            if (_notifications == null)
            {
                _notifications = shownNotifications;
                Toast errorToast = Toast.MakeText(this, "An error occurred communicating with the server. Please try again.", ToastLength.Long);
                errorToast.Show();
            }
            else if (_notifications.Count == 0)
            {
                // An empty API result clears the tabs and any cached rows shown earlier.
                _notificationTypesContainer.Visibility = ViewStates.Gone;
                _notificationList.RemoveAllViews();
                Toast noNotificationsToast = Toast.MakeText(this, "No notifications have been received", ToastLength.Long);
                noNotificationsToast.Show();
            }
            else
            {
                // Tabs are rebuilt because the API list can hold different types from the cached
                // one.
                addNotifications(true);
            }
            _loadingSpinner.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Ignored while setUpTabs is building; otherwise the tapped tab's tag becomes the filter
        /// and the list is redrawn without rebuilding the tabs.
        /// </summary>
        private void _notificationTypes_TabSelected(object sender, TabLayout.TabSelectedEventArgs e) {
            if (!_loadingTabs)
            {
                _selectedTag = (int)e.Tab.Tag;
                _userSelectedTab = true;
                addNotifications(false);
            }
        }

        /// <summary>
        /// Clears the list and re-adds each notification whose typeRank equals _selectedTag, or all
        /// of them when it is 0; with tabsNeedSetup the tabs are rebuilt first, which can change
        /// _selectedTag.
        /// </summary>
        private void addNotifications(bool tabsNeedSetup)
        {
            if (tabsNeedSetup)
                setUpTabs();

            _notificationList.RemoveAllViews();
            if (_notifications == null) return;

            // A filter of -1 would match nothing, so setUpTabs leaves _selectedTag at 0 or at the
            // tag of the tab it selected.
            foreach (var notification in _notifications.Where(x => _selectedTag == 0 || _selectedTag == x.typeRank))
            {
                addNotification(notification);
            }
        }

        private void setUpTabs() {
            //tab per notification type
            if (_requestId != 0 || _notificationTypes == null) { //not showing tabs for Dispatch Details
                _selectedTag = 0;
                _notificationTypesContainer.Visibility = ViewStates.Gone;
            } else {
                // SortedDictionary gives one tab per typeRank, in rank order, labelled with the
                // last description seen for that rank.
                SortedDictionary<int, String> types = new SortedDictionary<int, string>();
                foreach (PushNotificationDataModel notification in _notifications)
                {
                    types[notification.typeRank] = notification.typeDescription;
                }
                // A single type leaves nothing to filter, so every notification is shown.
                if (types.Count < 2) { //only 1 type...no need to show tabs
                    _selectedTag = 0;
                    _notificationTypesContainer.Visibility = ViewStates.Gone;
                } else {
                    // Key 0 is the "All" tab, matching the 0 filter in addNotifications.
                    types[0] = "All";
                    _notificationTypes.RemoveAllTabs();
                    _notificationTypesContainer.Visibility = ViewStates.Visible;
                    _loadingTabs = true;
                    // Without a user choice the filter drops back to -1, so the loop selects the
                    // "Other" tab if there is one.
                    if (!_userSelectedTab) _selectedTag = -1;
                    int tagForDefault = 0;
                    foreach (var type in types) {
                        var tab = _notificationTypes.NewTab();
                        tab.SetText(type.Value).SetTag(type.Key);
                        // The second argument selects the tab as it is added: either the user's
                        // earlier tag, or "Other" when nothing is chosen. Example: types {0: All,
                        // 2: Alerts, 5: Other} with _selectedTag -1 selects the tab tagged 5.
                        _notificationTypes.AddTab(tab, _selectedTag == type.Key || (_selectedTag == -1 && type.Value == _defaultTab));
                        if (type.Value == _defaultTab) tagForDefault = type.Key; //store for later use
                    }
                    // If no tab was selected, for example because the saved tag no longer exists
                    // or there is no "Other" type, the tab tagged tagForDefault is picked; that
                    // stays 0 without "Other", which selects "All".
                    if (_notificationTypes.SelectedTabPosition == -1) { //fallback for default not being selected as the selected tab since no index of it is readily available
                        for (int i = 0; i < _notificationTypes.TabCount; i++) {
                            TabLayout.Tab tab = _notificationTypes.GetTabAt(i);
                            if ((int)tab.Tag == tagForDefault)
                            {
                                tab.Select();
                                break;
                            }
                        }
                    }
                    // Reads the filter back from the tab that ended up selected, so _selectedTag
                    // names a tab that exists.
                    _selectedTag = (int)_notificationTypes.GetTabAt(_notificationTypes.SelectedTabPosition).Tag;
                    _loadingTabs = false;
                }
            }
        }

        /// <summary>
        /// Appends one bulleted TextView holding the local send time as MM/dd/yy HH:mm, a dash, and
        /// the message, with sizes scaled by screen density.
        /// </summary>
        private void addNotification(PushNotificationDataModel notification)
        {
            #region demoScreenshotChanges
            Display display = WindowManager.DefaultDisplay;
            var metrics = new DisplayMetrics();
            display.GetMetrics(metrics);
            bool isTablet = false;
            if (isTablet) notification.message = Regex.Replace(notification.message, "[0-9]{8}", Common.getScreenshotId(8).ToString());
            #endregion

            String textString = String.Format("{0} - {1}", notification.sentOn.ToLocalTime().ToString("MM/dd/yy HH:mm"), notification.message);

            var textSpan = new SpannableString(textString);
            // A 10 dp bullet gap, for example 20 px on a screen with density 2.
            int bulletSize = (int)(10 * metrics.Density);
            textSpan.SetSpan(new BulletSpan(bulletSize), 0, textString.Length, 0);

            TextView text = new TextView(this);
            text.TextFormatted = textSpan;
            text.SetTextSize(ComplexUnitType.Sp, 18);
            text.Gravity = GravityFlags.Top;
            // 8 dp padding on the left, top and right only, so the top padding spaces stacked rows
            // apart.
            int padding = (int)(8 * metrics.Density);
            text.SetPadding(padding, padding, padding, 0);
            _notificationList.AddView(text);
        }

        /// <summary>
        /// Saves the tab state that OnCreate reads back when the activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);
            outState.PutInt("selectedTag", _selectedTag);
            outState.PutBoolean("userSelectedTab", _userSelectedTab);
        }
    }
}
