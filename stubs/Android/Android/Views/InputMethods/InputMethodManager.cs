// Part of the Android stand-in: the soft keyboard (nothing is shown, so hiding it is a no-op).
namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public enum ImeAction { Done = 6 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}
