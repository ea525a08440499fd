/*
 * Fills each deliverables list row from a DeliverableViewModel. RowAdapter handles inflation and
 * recycling, so this class only binds three views: a status checkbox image, the type label and the
 * name.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Adapters
{
    public class DeliverablesAdapter : RowAdapter<DeliverableViewModel>
    {
        public DeliverablesAdapter(Activity context, List<DeliverableViewModel> items)
            : base(context, items, Resource.Layout.DeliverablesListRow)
        {
        }

        /// <summary>
        /// Sets every view on each call, because a recycled row still holds the previous item's
        /// image and texts.
        /// </summary>
        protected override void Bind(View view, DeliverableViewModel item)
        {
            // Checked once submitted (pending review or approved), unchecked while photos are due.
            view.FindViewById<ImageView>(Resource.Id.imgDeliverableStatus).SetImageResource(item.State == DeliverableState.Submitted
                ? Resource.Drawable.checkbox_on_background : Resource.Drawable.checkbox_off_background);
            // Type is shown as its ToString text.
            view.FindViewById<TextView>(Resource.Id.lblRequiredOrScope).Text = item.Type.ToString();
            view.FindViewById<TextView>(Resource.Id.lblDeliverableName).Text = item.Name;
        }
    }
}
