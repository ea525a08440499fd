// Part of the Android stand-in: the platform's permission names and its own resource ids.
namespace Android
{
    public static class Manifest
    {
        /// <summary>
        /// Holds only these names; Android's Manifest.Permission defines many more.
        /// </summary>
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>
    /// Only these few framework resource ids exist in this stub.
    /// </summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }

        public static class String
        {
            public const int Cancel = 17039360;
        }

        public static class Style
        {
            public const int TextAppearanceMedium = 16973892;
        }
    }
}
