/*
 * NewInstance builds the dialog and copies message and href into Arguments. After the fragment is
 * recreated, OnCreateView rebuilds the model from those strings, but the listener must be handed
 * in again through setListener.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public interface IPasswordResetListener
    {
        void OnRequestCallback(LoginResponseViewModel model);
    }

    /// <summary>Shows the server's login message and offers to open its password page (model.href).</summary>
    public class PasswordResetDialog : DialogFragment
    {
        private IPasswordResetListener _listener;
        private LoginResponseViewModel _model;

        public static PasswordResetDialog NewInstance(IPasswordResetListener listener, LoginResponseViewModel model)
        {
            var arguments = new Bundle();
            arguments.PutString("message", model.message);
            arguments.PutString("href", model.href);
            // The model object and the listener live only in this instance; only the two strings
            // survive recreation through the Bundle.
            return new PasswordResetDialog { _listener = listener, _model = model, Arguments = arguments };
        }

        public void setListener(IPasswordResetListener listener)
        {
            _listener = listener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _model ??= new LoginResponseViewModel { message = Arguments.GetString("message"), href = Arguments.GetString("href") };
            var view = inflater.Inflate(Resource.Layout.PasswordReset, container, false);
            view.FindViewById<TextView>(Resource.Id.passwordMessage).Text = _model.message;
            view.FindViewById<Button>(Resource.Id.passwordCancel).Click += (s, e) => Dismiss();
            view.FindViewById<Button>(Resource.Id.passwordSubmit).Click += (s, e) =>
            {
                // Dismiss runs before the callback, so the listener acts while the dialog is
                // already closing; cancel only dismisses and never calls the listener.
                Dismiss();
                _listener.OnRequestCallback(_model);
            };
            return view;
        }
    }
}
