// Part of the Android stand-in: the fingerprint reader of AndroidStub.DeviceState; a touch (Phone.Finger) answers the waiting callback.
using Android.OS;
using AndroidStub;

namespace Android.Hardware.Fingerprints
{
    public enum FingerprintAuthenticationFlags { None = 0 }

    public class FingerprintManager : Java.Lang.Object
    {
        internal static (AuthenticationCallback Callback, CancellationSignal Cancel) Waiting;

        public bool IsHardwareDetected => DeviceState.FingerprintHardware;
        public bool HasEnrolledFingerprints => DeviceState.FingerprintEnrolled;

        public void Authenticate(CryptoObject crypto, CancellationSignal cancel, FingerprintAuthenticationFlags flags, AuthenticationCallback callback, Handler handler) =>
            Waiting = (callback, cancel);

        public class CryptoObject : Java.Lang.Object { }

        /// <summary>
        /// The result carries no CryptoObject here, unlike Android, whose result hands back the one
        /// passed to Authenticate.
        /// </summary>
        public class AuthenticationResult : Java.Lang.Object { }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
        }
    }
}
