/*
 * Binds one row per time breakdown entry: its description and its start and end times in local
 * time.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.TimeBreakdown
{
    public class TimeBreakdownAdaptor : RowAdapter<TimeBreakdownViewModel>
    {
        public TimeBreakdownAdaptor(Activity context, List<TimeBreakdownViewModel> items)
            : base(context, items, Resource.Layout.TimeBreakdownListRow)
        {
        }

        protected override void Bind(View view, TimeBreakdownViewModel item)
        {
            view.FindViewById<TextView>(Resource.Id.lblTimeDescription).Text = item.Description;
            // hh with tt gives 12-hour time, so 14:05 shows as 02:05 PM under an English culture,
            // after LocalDateTime converts the offset to the device's zone.
            view.FindViewById<TextView>(Resource.Id.txtStartTime).Text = item.StartTime.LocalDateTime.ToString("MM/dd/yyyy hh:mm tt");
            // The empty first entry has no end time yet.
            view.FindViewById<TextView>(Resource.Id.txtEndTime).Text = item.EndTime == default ? "" : item.EndTime.LocalDateTime.ToString("MM/dd/yyyy hh:mm tt");
        }
    }
}
