using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.MobileScheduling
{
    public class MobileSchedulingAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private List<MobileSchedulingViewModel> _items;

        public MobileSchedulingAdapter(Activity context, List<MobileSchedulingViewModel> items)
        {
            _context = context;
            _items = items;
        }

        public void refreshEvents(List<MobileSchedulingViewModel> items)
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
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.MobileSchedulingListRow, parent, false);

            view.FindViewById<TextView>(Resource.Id.lblCTN).Text = item.CTN;
            view.FindViewById<TextView>(Resource.Id.closureOffloading).Visibility = item.closureOffloadingEnabled ? ViewStates.Visible : ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.lblSr).Text = $"SR: {item.SRID}";
            view.FindViewById<TextView>(Resource.Id.lblShortDescription).Text = item.shortDescription;
            view.FindViewById<TextView>(Resource.Id.lblAddress3).Text = item.Address3;
            return view;
        }
    }
}
