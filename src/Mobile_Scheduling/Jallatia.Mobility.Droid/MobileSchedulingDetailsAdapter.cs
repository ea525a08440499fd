using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Jallatia.Mobility.Droid.MobileScheduling
{
    public class MobileSchedulingDetailsModel
    {
        public string Header { get; set; }
        public string Body { get; set; }
    }

    public class MobileSchedulingDetailsAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private readonly List<MobileSchedulingDetailsModel> _items;

        public MobileSchedulingDetailsAdapter(Activity context, List<MobileSchedulingDetailsModel> items)
        {
            _context = context;
            _items = items;
        }

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.MobileSchedulingDetailsListRow, parent, false);
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = _items[position].Header;
            view.FindViewById<TextView>(Resource.Id.lblBody).Text = _items[position].Body;
            return view;
        }
    }
}
