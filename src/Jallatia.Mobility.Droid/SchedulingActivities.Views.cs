/*
 * Each property runs FindViewById again on every read. It returns the view from the current
 * content view, or null when the id is not there, including before the layout is set. Partial
 * classes keep these members private to each activity, so the same names, such as yesIcon or
 * refreshLayout, can point at views of different layouts.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.Tabs;

// Layout code-behind of the scheduling activities: each view found by its id in the activity's content view.
namespace Jallatia.Mobility.Droid
{
    partial class MobileSchedulingActivity
    {
        /// <summary>
        /// MobileSchedulingActivity's views: the zip code, radius and search controls, the tabs,
        /// the result list and its loading spinner.
        /// </summary>
        LinearLayout topLinearLayout => FindViewById<LinearLayout>(Resource.Id.topLinearLayout);
        TabLayout tabLayout => FindViewById<TabLayout>(Resource.Id.tabLayout);
        AppCompatTextView searchButton => FindViewById<AppCompatTextView>(Resource.Id.searchButton);
        EditText zipCode => FindViewById<EditText>(Resource.Id.zipCode);
        Spinner radiusSpinner => FindViewById<Spinner>(Resource.Id.radiusSpinner);
        TextView zipCodeText => FindViewById<TextView>(Resource.Id.zipCodeText);
        ListView MobileSchedulingListView => FindViewById<ListView>(Resource.Id.MobileSchedulingListView);
        ProgressBar listLoad => FindViewById<ProgressBar>(Resource.Id.listLoad);
    }

    partial class SchedulingDatesActivity
    {
        /// <summary>
        /// SchedulingDatesActivity's views: a pull-to-refresh wrapper, two questions with a yes/no
        /// group, the date and time inputs, and a button made of an icon and a text.
        /// </summary>
        SwipeRefreshLayout refreshLayout => FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
        LinearLayout topLinearLayout => FindViewById<LinearLayout>(Resource.Id.topLinearLayout);
        TextView question1 => FindViewById<TextView>(Resource.Id.question1);
        TextView date1 => FindViewById<TextView>(Resource.Id.date1);
        RadioGroup yesNo => FindViewById<RadioGroup>(Resource.Id.yesNo);
        RadioButton yes => FindViewById<RadioButton>(Resource.Id.yes);
        RadioButton no => FindViewById<RadioButton>(Resource.Id.no);
        /// <summary>
        /// Backing field for dateTimeTable: it is null until the first read, then keeps that
        /// TableLayout instance even if the id can no longer be found from the content view.
        /// </summary>
        TableLayout _dateTimeTable;
        TableLayout dateTimeTable => _dateTimeTable ??= FindViewById<TableLayout>(Resource.Id.dateTimeTable); // kept once found: OnCreate moves it
        TextView question2 => FindViewById<TextView>(Resource.Id.question2);
        LinearLayout dateTimeLinearLayout => FindViewById<LinearLayout>(Resource.Id.dateTimeLinearLayout);
        EditText date => FindViewById<EditText>(Resource.Id.date);
        EditText time => FindViewById<EditText>(Resource.Id.time);
        View buttonLayout => FindViewById<View>(Resource.Id.buttonLayout);
        TextView buttonIcon => FindViewById<TextView>(Resource.Id.buttonIcon);
        TextView buttonText => FindViewById<TextView>(Resource.Id.buttonText);
    }

    partial class SchedulingRemindersActivity
    {
        /// <summary>
        /// SchedulingRemindersActivity offers three choices, yes, next and no, each as an icon text
        /// plus a label text.
        /// </summary>
        LinearLayout schedulingReminders => FindViewById<LinearLayout>(Resource.Id.schedulingReminders);
        TextView question => FindViewById<TextView>(Resource.Id.question);
        TextView yesIcon => FindViewById<TextView>(Resource.Id.yesIcon);
        TextView yesText => FindViewById<TextView>(Resource.Id.yesText);
        TextView nextIcon => FindViewById<TextView>(Resource.Id.nextIcon);
        TextView nextText => FindViewById<TextView>(Resource.Id.nextText);
        TextView noIcon => FindViewById<TextView>(Resource.Id.noIcon);
        TextView noText => FindViewById<TextView>(Resource.Id.noText);
    }

    partial class ZeroTravelActivity
    {
        /// <summary>
        /// ZeroTravelActivity asks one question with yes and no choices, each as an icon plus a
        /// label, inside a pull-to-refresh layout.
        /// </summary>
        SwipeRefreshLayout refreshLayout => FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
        TextView question => FindViewById<TextView>(Resource.Id.question);
        TextView yesIcon => FindViewById<TextView>(Resource.Id.yesIcon);
        TextView yesText => FindViewById<TextView>(Resource.Id.yesText);
        TextView noIcon => FindViewById<TextView>(Resource.Id.noIcon);
        TextView noText => FindViewById<TextView>(Resource.Id.noText);
    }

    partial class TravelBidActivity
    {
        /// <summary>
        /// TravelBidActivity's views: an intro text, an address link, the bid input, and a submit
        /// icon and label.
        /// </summary>
        SwipeRefreshLayout refreshLayout => FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
        LinearLayout topLinearLayout => FindViewById<LinearLayout>(Resource.Id.topLinearLayout);
        TextView topText => FindViewById<TextView>(Resource.Id.topText);
        TextView addressLink => FindViewById<TextView>(Resource.Id.addressLink);
        EditText travelBid => FindViewById<EditText>(Resource.Id.travelBid);
        TextView submitIcon => FindViewById<TextView>(Resource.Id.submitIcon);
        TextView submitText => FindViewById<TextView>(Resource.Id.submitText);
    }

    partial class ResubmitBidActivity
    {
        /// <summary>
        /// ResubmitBidActivity has only yes and no choices, as icon and label pairs.
        /// </summary>
        TextView yesIcon => FindViewById<TextView>(Resource.Id.yesIcon);
        TextView yesText => FindViewById<TextView>(Resource.Id.yesText);
        TextView noIcon => FindViewById<TextView>(Resource.Id.noIcon);
        TextView noText => FindViewById<TextView>(Resource.Id.noText);
    }

    partial class TravelBidConfirmationActivity
    {
        /// <summary>
        /// TravelBidConfirmationActivity's views: a top text and a calendar entry whose layout
        /// holds an icon and a text.
        /// </summary>
        TextView topText => FindViewById<TextView>(Resource.Id.topText);
        View calendarLayout => FindViewById<View>(Resource.Id.calendarLayout);
        TextView calendarIcon => FindViewById<TextView>(Resource.Id.calendarIcon);
        TextView calendarText => FindViewById<TextView>(Resource.Id.calendarText);
    }
}
