// Part of the Android stand-in: Android.Util (display metrics, size units).
namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1, Sp = 2 }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Density stays 0 until something sets it; on Android the display fills it in.
        /// </summary>
        public float Density { get; set; }
    }
}
