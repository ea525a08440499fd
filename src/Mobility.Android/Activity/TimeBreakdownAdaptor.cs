using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.TimeBreakdown
{
    public class TimeBreakdownAdaptor : BaseAdapter
    {
        private readonly Activity _context;
        private List<TimeBreakdownViewModel> _items;

        public TimeBreakdownAdaptor(Activity context, List<TimeBreakdownViewModel> items)
        {
            _context = context;
            _items = items;
        }

        public void refreshEvents(List<TimeBreakdownViewModel> items)
        {
            _items = items;
            NotifyDataSetChanged();
        }

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.TimeBreakdownListRow, parent, false);

            view.FindViewById<TextView>(Resource.Id.lblTimeDescription).Text = item.Description;
            view.FindViewById<TextView>(Resource.Id.txtStartTime).Text = item.StartTime.LocalDateTime.ToString("MM/dd/yyyy hh:mm tt");
            // The empty first entry has no end time yet.
            view.FindViewById<TextView>(Resource.Id.txtEndTime).Text = item.EndTime == default ? "" : item.EndTime.LocalDateTime.ToString("MM/dd/yyyy hh:mm tt");
            return view;
        }
    }
}
