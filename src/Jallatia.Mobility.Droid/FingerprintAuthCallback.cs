using Android.Hardware.Fingerprints;
using Android.Widget;

namespace Jallatia.Mobility.Droid
{
    /// <summary>Answers the login screen's fingerprint scan: a recognised finger logs in, another one asks to try again.</summary>
    public class FingerprintAuthCallback : FingerprintManager.AuthenticationCallback
    {
        private readonly TextView _prompt;
        private readonly LoginActivity _activity;

        public FingerprintAuthCallback(TextView prompt, LoginActivity activity)
        {
            _prompt = prompt;
            _activity = activity;
        }

        /// <summary>
        /// Hands off to LoginActivity, which stops the scan, closes the dialog and logs in with the
        /// stored credentials.
        /// </summary>
        public override void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
        {
            _activity.fingerprintSuccess();
        }

        /// <summary>
        /// A finger was read but not matched. The scan keeps running, so only the prompt text
        /// changes.
        /// </summary>
        public override void OnAuthenticationFailed()
        {
            _prompt.Text = "Fingerprint not recognized. Try again.";
        }
    }
}
