/*
 * A callback dialog with only a phone field and a label showing the model's Text. On Submit it
 * sets phoneNumber and hands the same model to ICallbackListener, leaving the chosen reason as it
 * was. model.allowCancel decides whether the user may back out.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Dialogs
{
    /// <summary>Asks only for the phone number; the reason is the one the caller chose.</summary>
    public class CallbackWindowWatcherDialog : DialogFragment
    {
        private ICallbackListener _listener;
        private CallbackViewModel _model;

        public static CallbackWindowWatcherDialog NewInstance(ICallbackListener listener, CallbackViewModel model)
        {
            // model must not be null here. allowCancel sets Cancelable, so when it is false, Back
            // and taps outside the dialog do not close it.
            return new CallbackWindowWatcherDialog { _listener = listener, _model = model, Cancelable = model.allowCancel };
        }

        public void setListener(ICallbackListener listener)
        {
            _listener = listener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CallbackWindowWatcherRequest, container, false);
            var phone = view.FindViewById<EditText>(Resource.Id.callbackWWPhone);
            var cancel = view.FindViewById<Button>(Resource.Id.callbackWWCancel);
            view.FindViewById<TextView>(Resource.Id.callbackWWLabel).Text = _model.Text;
            // The Cancel button is hidden under the same flag, which leaves Submit as the only way
            // out.
            cancel.Visibility = _model.allowCancel ? ViewStates.Visible : ViewStates.Gone;
            cancel.Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.callbackWWSubmit).Click += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(phone.Text))
                {
                    Toast.MakeText(Activity, "Please enter your phone number.", ToastLength.Long).Show();
                    return;
                }
                _model.phoneNumber = phone.Text;
                Dismiss();
                _listener.OnRequestCallback(_model);
            };
            return view;
        }
    }
}
