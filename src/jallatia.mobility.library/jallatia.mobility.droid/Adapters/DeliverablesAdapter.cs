using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Adapters
{
    public class DeliverablesAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private readonly List<DeliverableViewModel> _items;

        public DeliverablesAdapter(Activity context, List<DeliverableViewModel> items)
        {
            _context = context;
            _items = items;
        }

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.DeliverablesListRow, parent, false);

            // Checked once submitted (pending review or approved), unchecked while photos are due.
            view.FindViewById<ImageView>(Resource.Id.imgDeliverableStatus).SetImageResource(item.State == DeliverableState.Submitted
                ? Resource.Drawable.checkbox_on_background : Resource.Drawable.checkbox_off_background);
            view.FindViewById<TextView>(Resource.Id.lblRequiredOrScope).Text = item.Type.ToString();
            view.FindViewById<TextView>(Resource.Id.lblDeliverableName).Text = item.Name;
            return view;
        }
    }
}
