/*
 * A dialog fragment for asking for a callback. It fills a spinner with callback options taken from
 * CallbackService through the Ninject container, takes a phone number, writes both into the
 * CallbackViewModel and passes the model to ICallbackListener. The option list read in
 * OnCreateView is used again on Submit, so spinner positions and list indexes line up.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public interface ICallbackListener
    {
        void OnRequestCallback(CallbackViewModel model);
    }

    public class CallbackDialog : DialogFragment
    {
        private ICallbackListener _listener;
        private CallbackViewModel _model;

        public static CallbackDialog NewInstance(ICallbackListener listener, CallbackViewModel model)
        {
            // A null model is replaced by a new empty one, so the dialog always has a model to
            // fill.
            return new CallbackDialog { _listener = listener, _model = model ?? new CallbackViewModel() };
        }

        public void setListener(ICallbackListener listener)
        {
            _listener = listener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CallbackRequest, container, false);
            var options = App.Container.Get<CallbackService>().getCallbackOptions();
            var phone = view.FindViewById<EditText>(Resource.Id.phoneNumberField);
            var reasons = view.FindViewById<Spinner>(Resource.Id.CallbackOptions);
            reasons.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, options.Select(o => o.myespLabel).ToList());
            // FindIndex gives -1 when no option carries the model's reason id, and Math.Max turns
            // that into 0, the first option.
            reasons.SetSelection(Math.Max(0, options.FindIndex(o => o.ApiId == _model.selectedReasonId)));
            view.FindViewById<Button>(Resource.Id.callbackCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.callbackSubmit).Click += (s, e) =>
            {
                // A blank or whitespace-only number shows a toast and keeps the dialog open, with
                // the model unchanged.
                if (string.IsNullOrWhiteSpace(phone.Text))
                {
                    Toast.MakeText(Activity, "Please enter your phone number.", ToastLength.Long).Show();
                    return;
                }
                _model.phoneNumber = phone.Text;
                _model.selectedReasonId = options[reasons.SelectedItemPosition].ApiId;
                Dismiss();
                _listener.OnRequestCallback(_model);
            };
            return view;
        }
    }
}
