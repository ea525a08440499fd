// Part of the Android stand-in: Google Play services (availability from AndroidStub.DeviceState; tasks that call back on success).
using AndroidStub;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public virtual int IsGooglePlayServicesAvailable(Android.Content.Context context) =>
            DeviceState.PlayServices ? ConnectionResult.Success : ConnectionResult.ServiceMissing;

        public virtual bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;
        public virtual string GetErrorString(int errorCode) => errorCode == ConnectionResult.Success ? "SUCCESS" : "SERVICE_MISSING";
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener : Android.Runtime.IJavaObject
    {
        void OnSuccess(Java.Lang.Object result);
    }

    /// <summary>A task with its result; listeners are called on the main thread, and only when there is a result.</summary>
    public class Task : Java.Lang.Object
    {
        readonly Java.Lang.Object result;

        internal Task(Java.Lang.Object result) { this.result = result; }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            if (result != null) Phone.Post(() => listener.OnSuccess(result));
            return this;
        }
    }
}
