/*
 * Shows the outcome of a scheduling request for the view model passed in as JSON, choosing between
 * a "Dispatch Scheduled" result and a "Request Submitted" result from its reverse-auction flag,
 * the scheduling service's ableToConfirm check, its zeroTravel flag and its best-offer result.
 * Only the scheduled result shows the calendar link. That link builds a calendar-provider insert
 * intent from the model's times and details. On Android M and later it first asks for calendar
 * permissions, and OnRequestPermissionsResult launches the same intent once they are granted. Back
 * navigation returns to the existing MobileSchedulingActivity instead of the previous screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Graphics;
using Android.Widget;
using Android.Provider;
using Android.Net;
using Java.Util;
using Newtonsoft.Json;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "TravelBidConfirmation")]
    public partial class TravelBidConfirmationActivity : NavigationActivity
    {
        /// <summary>
        /// Filled in OnCreate and read by every other method, so none of them can run before
        /// OnCreate.
        /// </summary>
        MobileSchedulingViewModel _viewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            LayoutInflater.Inflate(Resource.Layout.TravelBidConfirmation, ContentLayout);

            DrawerList.SetItemChecked(Position, true);

            string modelString = Intent.GetStringExtra("model");
            // The model arrives under the "model" extra, which is how ZeroTravelActivity sends it.
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(modelString);

            MobileSchedulingService msService = App.Container.Get<MobileSchedulingService>();

            // There are two confirmed cases: a non-reverse-auction SR that the service can confirm
            // and that was marked zeroTravel, or a reverse auction whose bid returned Success. For
            // example, a reverse auction with SuccessNotRescheduled goes to the else branch.
            if ((!_viewModel.reverseAuction && msService.ableToConfirm(_viewModel) && _viewModel.zeroTravel) ||
                (_viewModel.reverseAuction && _viewModel.bestOfferResult == BestOfferResult.Success))
            {
                ActionBar.Title = "Dispatch Scheduled";
                topText.Text = "Thank you.  This SR has been confirmed in your name.  You will also receive an email with details.";

                updateCalendarIcon();
                calendarIcon.Click += addToCalendar;
                calendarText.Click += addToCalendar;
            }
            else
            {
                ActionBar.Title = "Request Submitted";

                // The calendar link is only offered once the SR is actually scheduled.
                calendarLayout.Visibility = Android.Views.ViewStates.Gone;

                // SuccessNotRescheduled together with ableToConfirm means the request will be
                // added to the schedule later, so the wording differs from the plain "will
                // evaluate submissions" message.
                if (_viewModel.reverseAuction && msService.ableToConfirm(_viewModel) && _viewModel.bestOfferResult == BestOfferResult.SuccessNotRescheduled)
                {
                    topText.Text = "Thank you.  Someone from Provisioning is working to add this to your schedule.  You will receive an email shortly confirming the details.";
                }
                else
                {
                    topText.Text = "Thank you.  Someone from Provisioning will evaluate submissions from all field engineers and will contact you by phone if you are selected for this job.";
                }
            }
        }

        private void addToCalendar(object sender, System.EventArgs e)
        {
            Intent intent = getCalendarIntent();

            // ResolveActivity returns null when no installed app handles the insert intent.
            if (intent.ResolveActivity(PackageManager) != null)
            {
                // Only ReadCalendar is checked, but both calendar permissions are requested. The
                // intent is not started here; request code 1 makes OnRequestPermissionsResult
                // start it after a grant.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M && CheckSelfPermission(Android.Manifest.Permission.ReadCalendar) != Permission.Granted)
                {
                    RequestPermissions(new string[] { Android.Manifest.Permission.ReadCalendar, Android.Manifest.Permission.WriteCalendar }, 1);
                }
                else
                {
                    StartActivity(intent);
                }
            }
            else
            {
                Toast.MakeText(this, "No calendar application is installed on this phone.", ToastLength.Long).Show();
            }
        }

        private Intent getCalendarIntent()
        {
            // Both schedule times are nullable and are read with .Value, so they must be set. The
            // end time is dtToScheduleEnd plus expDuration minutes, converted to local time before
            // it becomes epoch milliseconds.
            long beginTime = GetCalendarFromDateTime(_viewModel.dtToScheduleStart.Value.ToLocalTime()).TimeInMillis;
            long endTime = GetCalendarFromDateTime(_viewModel.dtToScheduleEnd.Value.ToLocalTime().AddMinutes(_viewModel.expDuration)).TimeInMillis;
            string title = _viewModel.shortDescription;

            // The extra keys match the calendar provider's insert-intent names for begin and end
            // time, title, description and location.
            return new Intent(Intent.ActionInsert)
                .SetData(Android.Provider.CalendarContract.Events.ContentUri)
                .PutExtra("beginTime", beginTime)
                .PutExtra("endTime", endTime)
                .PutExtra("title", title)
                .PutExtra("description", _viewModel.Description)
                .PutExtra("eventLocation", _viewModel.AddressFull);
        }

        private Calendar GetCalendarFromDateTime(DateTimeOffset dt)
        {
            // Calendar.Instance starts at the current moment in the default time zone. Seconds and
            // milliseconds are not set, so they keep the current moment's values.
            Calendar cal = Calendar.Instance;
            // Java months are zero-based, so March (3) becomes 2. The wall-clock fields are read
            // as local time, which matches the ToLocalTime the callers apply.
            cal.Set(dt.Year, dt.Month - 1, dt.Day, dt.Hour, dt.Minute);
            return cal;
        }

        private void updateCalendarIcon()
        {
            // The icon is a font glyph: the typeface comes from an asset, the text is the glyph,
            // and the colour is parsed from hex.
            IconInfo icon = Common.schedulingButtons["calendar"];

            calendarIcon.Typeface = Typeface.CreateFromAsset(Assets, icon.fontPath);
            calendarIcon.Text = icon.statusText;
            calendarIcon.SetTextColor(Color.ParseColor(icon.hexColor));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Only the first result, ReadCalendar, is checked. If it is denied, nothing happens.
            if (requestCode == 1 && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                Intent intent = getCalendarIntent();
                if (intent.ResolveActivity(PackageManager) != null)
                {
                    StartActivity(intent);
                }
            }
        }

        public override void OnBackPressed()
        {
            Intent intent = new Intent(this, typeof(MobileSchedulingActivity));
            // ClearTop brings back the MobileSchedulingActivity already in the task and clears the
            // screens above it.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }
    }
}
