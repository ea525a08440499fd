// Stand-in for Android.OS.Bundle.
namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object
    {
    }

    public class Bundle : BaseBundle
    {
    }
}
