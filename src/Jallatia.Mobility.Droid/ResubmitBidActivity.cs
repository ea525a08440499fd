/*
 * Shows a two-choice screen after a bid is turned down. Both the icon and the text of the resubmit
 * choice close this activity, and both parts of the no choice go back to the scheduling list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Binding;
using Jallatia.Mobility.Helpers;
using Newtonsoft.Json;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.ResubmitBid")]
    public partial class ResubmitBidActivity : NavigationActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LayoutInflater.Inflate(Resource.Layout.resubmit_bid, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            ActionBar.Title = "Bid Not Accepted";
            updateButtonIcon("resubmit", yesIcon);
            updateButtonIcon("no", noIcon);

            yesIcon.Click += Yes_Click;
            yesText.Click += Yes_Click;
            noIcon.Click += No_Click;
            noText.Click += No_Click;
        }

        private void Yes_Click(object sender, System.EventArgs e)
        {
            // Finishing removes this screen from the back stack, so the activity that launched it
            // is shown again and can take a new bid.
            Finish();
        }

        private void No_Click(object sender, System.EventArgs e)
        {
            var intent = new Intent(this, typeof(MobileSchedulingActivity));
            // ClearTop finishes any activities above an existing scheduling list in the back
            // stack, so the bid screens are not left behind it.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void updateButtonIcon(string type, TextView icon)
        {
            var info = Common.schedulingButtons[type];
            icon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Assets, info.fontPath);
            icon.Text = info.statusText;
            icon.SetTextColor(Android.Graphics.Color.ParseColor(info.hexColor));
        }
    }
}
