/*
 * Shows the details of one service request from local data: its notes and, when there is one, an
 * approved date. OnCreate reads the request and its milestones synchronously through
 * ServiceRequestService and MilestoneService, with no network call. addMilestone builds a
 * read-only checkbox row for a milestone, checked and green when approved, unchecked and red
 * otherwise.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ninject;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.MetaData;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.SiteHistoryDetails")]
    public class SiteHistoryDetailsActivity : NavigationActivity
    {
     
        /// <summary>
        /// Taken from the "requestId" extra, or 0 when the extra is missing.
        /// </summary>
        private int _requestId;
        private ServiceRequestViewModel _model;
        private List<MilestoneViewModel> _milestones;
        private ServiceRequestService _requestService;
        private MilestoneService _milestoneService;
        private LinearLayout _linearLayout;

        protected override void OnCreate(Bundle savedInstanceState) 
        {


            base.OnCreate(savedInstanceState);

            View view = LayoutInflater.Inflate(Resource.Layout.SiteHistoryDetailsLayout, ContentLayout);
            DrawerList.SetItemChecked(Position, true);
            ActionBar.Title = "Dispatch Details";

            _requestService = App.Container.Get<ServiceRequestService>();
            _milestoneService = App.Container.Get<MilestoneService>();


            _requestId = Intent.GetIntExtra("requestId", 0);

            _model = _requestService.GetServiceRequestBySRID(_requestId);

            _milestones = _milestoneService.getMilestonesForSr(_requestId);
            _linearLayout = FindViewById<LinearLayout>(Resource.Id.milestoneStatusLayout);

            var approvedDate = FindViewById<TextView>(Resource.Id.approvedDateValue);
            var notes = FindViewById<TextView>(Resource.Id.notesValue);

            // approvedDateText starts empty and isn't assigned again here, so the else branch
            // below hides the date and its label.
            string approvedDateText = "";

            notes.Text = _model.Notes;
            
            if (approvedDateText.Length > 0)
                approvedDate.Text = approvedDateText;
            else
            {
                var lblApprovedDate = FindViewById<TextView>(Resource.Id.lblApprovedDate);
                lblApprovedDate.Visibility = ViewStates.Gone;
                approvedDate.Visibility = ViewStates.Gone;
            }

            // With old set to true, the milestone status heading is hidden and no milestone rows
            // are added.
            bool old = true;

            if (old)
            { //don't show MilestoneStatus
                var lblMilestoneStatus = FindViewById<TextView>(Resource.Id.MilestoneStatus);
                lblMilestoneStatus.Visibility = ViewStates.Gone;
            }
            else
                foreach (var milestone in _milestones)
                {
                    addMilestone(milestone.name, milestone.status == MilestoneStatus.Approved);
                }
        }

        /// <summary>
        /// Adds a CheckBox to _linearLayout in which the chosen box image and its tint, not the
        /// checked state, show whether the milestone is complete.
        /// </summary>
        private void addMilestone(string text, bool complete)
        {
            CheckBox checker = new CheckBox(this);
            // Not clickable, so the user can't toggle a status that only reflects the data.
            checker.Clickable = false;
            checker.SetTextSize(ComplexUnitType.Sp, 18);
            checker.Text = text;
            checker.Gravity = GravityFlags.Top;

            if (complete)
            {
                checker.SetButtonDrawable(Resource.Drawable.checkbox_on_background);
                checker.ButtonDrawable.SetTint(Color.Green);
            }
            else
            {
                checker.SetButtonDrawable(Resource.Drawable.checkbox_off_background);
                checker.ButtonDrawable.SetTint(Color.Red);
            }

            Display display = WindowManager.DefaultDisplay;
            var metrics = new DisplayMetrics();
            display.GetMetrics(metrics);

            // A 5 dp padding and an indent 1.5 times that size: on a density-2 screen these are 10
            // px and 15 px, used for the left text padding and the right margin.
            int padding = (int)(5 * metrics.Density);
            double indent = padding * 1.5;

            checker.SetPadding((int)indent, 0, 0, 0);


            var layout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layout.SetMargins(padding, padding, (int)indent, padding);
            _linearLayout.AddView(checker, layout);
        }
    }
}
