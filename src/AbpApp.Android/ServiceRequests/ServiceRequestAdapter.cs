using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.ServiceRequests
{
    public class ServiceRequestAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private List<ServiceRequestViewModel> _items;
        private readonly bool _siteHistory;

        // siteHistory: earlier SRs of the site, dated by their close date.
        public ServiceRequestAdapter(Activity context, List<ServiceRequestViewModel> items, bool siteHistory)
        {
            _context = context;
            _items = items;
            _siteHistory = siteHistory;
        }

        public void refreshEvents(List<ServiceRequestViewModel> items)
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
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ServiceRequestListRow, parent, false);

            view.FindViewById<ImageView>(Resource.Id.photoImageView).SetBackgroundColor(Color.ParseColor(item.Color ?? "#757575"));
            view.FindViewById<TextView>(Resource.Id.lblSRID).Text = $"SR: {item.SRID}";
            view.FindViewById<TextView>(Resource.Id.closureOffloading).Visibility = item.closureOffloadingEnabled ? ViewStates.Visible : ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.lblDateTime).Text = _siteHistory && item.CloseDate.HasValue
                ? item.CloseDate.Value.LocalDateTime.ToString("MM/dd/yyyy HH:mm") : item.FullDateTime;
            view.FindViewById<TextView>(Resource.Id.lblIdentifier1).Text = item.Identifier1;
            view.FindViewById<TextView>(Resource.Id.lblIdentifier2).Text = item.Identifier2;
            return view;
        }
    }
}
