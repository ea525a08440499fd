/*
 * Shows a notification fragment whose text view is filled with a long repeated sample sentence.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Text;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace Jallatia.Mobility.Droid
{
    public class NotificationFragment : Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Insert with a count of 450 adds 450 copies of the 45-character sentence at index 0,
            // giving a 20,250-character string.
            string message = new StringBuilder().Insert(0, "The quick brown fox jumps over the lazy dog. ", 450).ToString();
            Android.Views.View view = inflater.Inflate(Resource.Layout.fragment_notification, container, false);
            TextView notificationMessage = view.FindViewById<TextView>(Resource.Id.txtnotificationmessage);
            notificationMessage.Text = message;
            return view;
            
        }
    }
}
