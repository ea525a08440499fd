/*
 * Binds milestone rows: the name always, and a status text whose font, text and color come from
 * Common.milestoneStatuses, keyed by the item's status. clicksEnabled lets the activity make every
 * row untappable at once.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Milestones
{
    public class MilestonesAdapter : RowAdapter<MilestoneViewModel>
    {
        public MilestonesAdapter(Activity context, List<MilestoneViewModel> items)
            : base(context, items, Resource.Layout.MilestoneListRow)
        {
        }

        // False while the milestones are being refreshed: rows do not open.
        public bool clicksEnabled { get; set; } = true;

        /// <summary>
        /// Gives the same answer for every position, so rows are enabled or disabled together.
        /// </summary>
        public override bool IsEnabled(int position) => clicksEnabled;

        protected override void Bind(View view, MilestoneViewModel item)
        {
            view.FindViewById<TextView>(Resource.Id.milestoneName).Text = item.name;
            var status = view.FindViewById<TextView>(Resource.Id.milestoneStatus);
            // A status missing from the table hides the view. It must be set Gone explicitly
            // because a recycled row may still be visible from an earlier item.
            if (Common.milestoneStatuses.ContainsKey(item.status))
            {
                IconInfo statusInfo = Common.milestoneStatuses[item.status];
                status.Typeface = Typeface.CreateFromAsset(_context.Assets, statusInfo.fontPath);
                status.Text = statusInfo.statusText;
                status.SetTextColor(Color.ParseColor(statusInfo.hexColor));
                status.Visibility = ViewStates.Visible;
            }
            else
            {
                status.Visibility = ViewStates.Gone;
            }
        }
    }
}
