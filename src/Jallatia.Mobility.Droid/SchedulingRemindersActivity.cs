/*
 * Shows either the site requirements or the scheduling requirements from a serialized view model
 * as a list of checkboxes. The launching intent supplies the model as JSON and the requirement
 * type. One checkbox is built for each dictionary key, and each tap checks whether every box is
 * ticked to decide which of the yes and next buttons is active. Either button writes the checkbox
 * states back into the model and starts the next screen with the model re-serialized.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Widget;
using Binding;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Helpers;
using Newtonsoft.Json;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.SchedulingReminders")]
    public partial class SchedulingRemindersActivity : NavigationActivity
    {
        private MobileSchedulingViewModel _viewModel;
        private SchedulingReminderType _reminderType;
        /// <summary>
        /// Holds the checkboxes in the order they were created; Checkbox_Click and
        /// buildRequirementsList both read this list.
        /// </summary>
        private List<CheckBox> _checkboxes = new List<CheckBox>();

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LayoutInflater.Inflate(Resource.Layout.scheduling_reminders, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            var viewModelJson = Intent.GetStringExtra("model");
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(viewModelJson);
            // A missing extra falls back to site requirements, so only an explicit scheduling
            // value shows the second list.
            _reminderType = (SchedulingReminderType)Intent.GetIntExtra("requirementType", (int)SchedulingReminderType.SiteRequirements);

            Dictionary<string, bool> reminders;
            if (_reminderType == SchedulingReminderType.SiteRequirements)
            {
                ActionBar.Title = "Site Requirements";
                reminders = _viewModel.siteRequirements;
                question.Text = "Do you confirm all of the above requirements for this site?";
            } else
            {
                ActionBar.Title = "Scheduling Requirements";
                reminders = _viewModel.schedulingRequirements;
                question.Text = "Do you confirm you understand the requirements for this site?";
            }

            updateButtonIcon("yes", yesIcon);
            updateButtonIcon("remindersNext", nextIcon);
            updateButtonIcon("no", noIcon);

            yesIcon.Click += YesNext_Click;
            yesText.Click += YesNext_Click;
            nextIcon.Click += YesNext_Click;
            nextText.Click += YesNext_Click;
            noIcon.Click += No_Click;
            noText.Click += No_Click;

            // Only the first checkbox has no top margin, so the gaps fall between boxes and not
            // above the list.
            var first = true;
            foreach (var reminder in reminders)
            {
                addReminder(reminder.Key, first);
                first = false;
            }

            // Called after the Click handlers are attached, since attaching a click listener makes
            // a view clickable again and would undo the disabled state. With no reminders there
            // are no checkboxes, so yes stays dimmed and next stays active.
            enableYes(false);
        }

        private void YesNext_Click(object sender, System.EventArgs e)
        {
            // Records the current checkbox states before the model is serialized, so the next
            // screen receives them.
            buildRequirementsList();

            // Only a site pass can chain, by launching this same activity again with the
            // scheduling type. A scheduling pass, or a site pass with an empty scheduling
            // dictionary, goes straight to the zero-travel screen.
            if (_reminderType == SchedulingReminderType.SiteRequirements && _viewModel.schedulingRequirements.Count > 0)
            {
                var intent = new Intent(this, typeof(SchedulingRemindersActivity));
                intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                intent.PutExtra("requirementType", (int)SchedulingReminderType.SchedulingRequirements);
                StartActivity(intent);
                return;
            }

            var nextIntent = new Intent(this, typeof(ZeroTravelActivity));
            nextIntent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
            StartActivity(nextIntent);
            return;
        }

        private void No_Click(object sender, System.EventArgs e)
        {
            var intent = new Intent(this, typeof(MobileSchedulingActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        /// <summary>
        /// Keeps exactly one of the two forward buttons active: yes when every box is ticked, next
        /// otherwise. The inactive one is dimmed to half opacity and stops taking taps. Both
        /// buttons route to YesNext_Click, so this changes only which button the user sees.
        /// </summary>
        private void enableYes(bool enable)
        {
            if(enable)
            {
                yesIcon.Alpha = 1;
                yesText.Alpha = 1;
                nextIcon.Alpha = 0.5f;
                nextText.Alpha = 0.5f;
            } else
            {
                yesIcon.Alpha = 0.5f;
                yesText.Alpha = 0.5f;
                nextIcon.Alpha = 1;
                nextText.Alpha = 1;
            }
            yesIcon.Clickable = yesText.Clickable = enable;
            nextIcon.Clickable = nextText.Clickable = !enable;
        }

        private void updateButtonIcon(string type, TextView icon)
        {
            var info = Common.schedulingButtons[type];
            icon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Assets, info.fontPath);
            icon.Text = info.statusText;
            icon.SetTextColor(Android.Graphics.Color.ParseColor(info.hexColor));
        }

        private void addReminder(string reminder, bool first)
        {
            Display display = WindowManager.DefaultDisplay;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            display.GetMetrics(displayMetrics);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);

            if (!first)
            {
                // Converts 10 density-independent pixels to pixels; for example, a density of 2.0
                // gives a 20 pixel top margin.
                var density = displayMetrics.Density * 10;
                int margin = (int)density;
                layoutParams.TopMargin = margin;
            }

            var cb = new CheckBox(this);
            cb.LayoutParameters = layoutParams;
            cb.SetTextSize(ComplexUnitType.Sp, 14);
            cb.Gravity = GravityFlags.CenterVertical;
            cb.Text = reminder;

            // Uses the same conversion for the 14 dp left padding, for example 42 pixels at a
            // density of 3.0.
            var padding = (int)(14 * displayMetrics.Density);
            cb.SetPadding(padding, 0, 0, 0);
            cb.Click += Checkbox_Click;
            _checkboxes.Add(cb);
            schedulingReminders.AddView(cb);
        }

        private void Checkbox_Click(object sender, System.EventArgs e)
        {
            // Stops at the first unticked box; yes is enabled only when the loop finds none.
            foreach (var cb in _checkboxes)
            {
                if (cb.Checked == false)
                {
                    enableYes(false);
                    return;
                }
            }

            enableYes(true);
        }

        private void buildRequirementsList()
        {
            if (_reminderType == SchedulingReminderType.SiteRequirements)
            {
                // Replaces the dictionary instead of updating it, so the model ends up with one
                // entry per checkbox, keyed by its text, with its ticked state as the value.
                _viewModel.siteRequirements = new Dictionary<string, bool>();
            }
            else
            {
                _viewModel.schedulingRequirements = new Dictionary<string, bool>();
            }

            foreach (var cb in _checkboxes)
            {
                if (_reminderType == SchedulingReminderType.SiteRequirements)
                {
                    _viewModel.siteRequirements.Add(cb.Text, cb.Checked);
                } else
                {
                    _viewModel.schedulingRequirements.Add(cb.Text, cb.Checked);
                }
            }
        }
    }
}
