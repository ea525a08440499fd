/*
 * Shows header and body pairs, one per row, using RowAdapter's inflation and recycling; the caller
 * builds the list of MobileSchedulingDetailsModel.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.Adapters;

namespace Jallatia.Mobility.Droid.MobileScheduling
{
    /// <summary>
    /// A plain pair of texts per row; it carries no id, so rows are told apart only by position.
    /// </summary>
    public class MobileSchedulingDetailsModel
    {
        public string Header { get; set; }
        public string Body { get; set; }
    }

    public class MobileSchedulingDetailsAdapter : RowAdapter<MobileSchedulingDetailsModel>
    {
        public MobileSchedulingDetailsAdapter(Activity context, List<MobileSchedulingDetailsModel> items)
            : base(context, items, Resource.Layout.MobileSchedulingDetailsListRow)
        {
        }

        protected override void Bind(View view, MobileSchedulingDetailsModel item)
        {
            view.FindViewById<TextView>(Resource.Id.lblHeader).Text = item.Header;
            view.FindViewById<TextView>(Resource.Id.lblBody).Text = item.Body;
        }
    }
}
