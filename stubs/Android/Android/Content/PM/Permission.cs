// Part of the Android stand-in: Android.Content.PM (permission results, package manager).
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class PackageManager : Java.Lang.Object { }
}
