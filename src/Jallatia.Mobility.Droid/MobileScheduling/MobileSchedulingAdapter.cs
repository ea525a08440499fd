/*
 * Binds mobile scheduling rows from MobileSchedulingViewModel: CTN, SR number, short description,
 * third address line and a closure offloading marker.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.MobileScheduling
{
    public class MobileSchedulingAdapter : RowAdapter<MobileSchedulingViewModel>
    {
        public MobileSchedulingAdapter(Activity context, List<MobileSchedulingViewModel> items)
            : base(context, items, Resource.Layout.MobileSchedulingListRow)
        {
        }

        protected override void Bind(View view, MobileSchedulingViewModel item)
        {
            view.FindViewById<TextView>(Resource.Id.lblCTN).Text = item.CTN;
            // Set both ways, since a recycled row keeps the last item's visibility.
            view.FindViewById<TextView>(Resource.Id.closureOffloading).Visibility = item.closureOffloadingEnabled ? ViewStates.Visible : ViewStates.Gone;
            // An SRID of 123 shows as "SR: 123".
            view.FindViewById<TextView>(Resource.Id.lblSr).Text = $"SR: {item.SRID}";
            view.FindViewById<TextView>(Resource.Id.lblShortDescription).Text = item.shortDescription;
            view.FindViewById<TextView>(Resource.Id.lblAddress3).Text = item.Address3;
        }
    }
}
