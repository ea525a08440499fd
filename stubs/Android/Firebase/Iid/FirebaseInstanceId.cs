// Part of the Android stand-in: Firebase instance id; its result gives the token made on the device (AndroidStub.DeviceState).
using AndroidStub;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>
        /// With no token the task gives a null result, not a failure.
        /// </summary>
        public virtual Android.Gms.Tasks.Task GetInstanceId() =>
            new Android.Gms.Tasks.Task(DeviceState.FirebaseToken == null ? null : new InstanceIdResult(DeviceState.FirebaseToken));
    }

    // Read by the app through Java reflection (getToken).
    sealed class InstanceIdResult : Java.Lang.Object
    {
        readonly string token;

        public InstanceIdResult(string token) { this.token = token; }

        public string GetToken() => token;
    }
}
