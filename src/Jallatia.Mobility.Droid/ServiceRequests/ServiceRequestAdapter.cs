/*
 * Binds service request rows: a color swatch, SR number, closure offloading marker, a date and two
 * identifiers. The siteHistory flag chosen at construction decides which date each row shows.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.ServiceRequests
{
    public class ServiceRequestAdapter : RowAdapter<ServiceRequestViewModel>
    {
        private readonly bool _siteHistory;

        // siteHistory: earlier SRs of the site, dated by their close date.
        public ServiceRequestAdapter(Activity context, List<ServiceRequestViewModel> items, bool siteHistory)
            : base(context, items, Resource.Layout.ServiceRequestListRow)
        {
            _siteHistory = siteHistory;
        }

        protected override void Bind(View view, ServiceRequestViewModel item)
        {
            // A null Color falls back to grey #757575; any string ParseColor cannot read throws.
            view.FindViewById<ImageView>(Resource.Id.photoImageView).SetBackgroundColor(Color.ParseColor(item.Color ?? "#757575"));
            view.FindViewById<TextView>(Resource.Id.lblSRID).Text = $"SR: {item.SRID}";
            view.FindViewById<TextView>(Resource.Id.closureOffloading).Visibility = item.closureOffloadingEnabled ? ViewStates.Visible : ViewStates.Gone;
            // In site history, a row with a close date shows it in local time as MM/dd/yyyy HH:mm
            // (24-hour). Otherwise, even in site history, FullDateTime is shown as the item gives
            // it.
            view.FindViewById<TextView>(Resource.Id.lblDateTime).Text = _siteHistory && item.CloseDate.HasValue
                ? item.CloseDate.Value.LocalDateTime.ToString("MM/dd/yyyy HH:mm") : item.FullDateTime;
            view.FindViewById<TextView>(Resource.Id.lblIdentifier1).Text = item.Identifier1;
            view.FindViewById<TextView>(Resource.Id.lblIdentifier2).Text = item.Identifier2;
        }
    }
}
