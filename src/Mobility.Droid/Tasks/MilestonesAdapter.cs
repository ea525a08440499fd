using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Milestones
{
    public class MilestonesAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private readonly List<MilestoneViewModel> _items;

        public MilestonesAdapter(Activity context, List<MilestoneViewModel> items)
        {
            _context = context;
            _items = items;
        }

        // False while the milestones are being refreshed: rows do not open.
        public bool clicksEnabled { get; set; } = true;

        public override bool IsEnabled(int position) => clicksEnabled;

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.MilestoneListRow, parent, false);

            view.FindViewById<TextView>(Resource.Id.milestoneName).Text = item.name;
            var status = view.FindViewById<TextView>(Resource.Id.milestoneStatus);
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
            return view;
        }
    }
}
