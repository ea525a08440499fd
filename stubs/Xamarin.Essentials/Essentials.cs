// Replacement of the Xamarin.Essentials package for this build: the device facts and platform hooks the app calls.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model => System.Environment.MachineName;

        public static DevicePlatform Platform => new DevicePlatform("Android");

        public static string VersionString => System.Environment.OSVersion.Version.ToString();
    }

    public readonly struct DevicePlatform
    {
        private readonly string _name;

        public DevicePlatform(string name) => _name = name;

        public override string ToString() => _name;
    }

    // Essentials keeps no state or pending permission requests here, so both hooks have nothing to do.
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
