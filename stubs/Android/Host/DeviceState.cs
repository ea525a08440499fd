// Part of the Android stand-in: the state of the phone the app runs on, changed by the device (stubs/Device) and the tests.
namespace AndroidStub
{
    public static class DeviceState
    {
        /// <summary>Network connected (connectivity broadcasts follow a change).</summary>
        public static bool NetworkOn = true;

        /// <summary>Last known location; null when the phone has none.</summary>
        public static double? Latitude;
        public static double? Longitude;

        /// <summary>Location providers (GPS, network) switched on in the phone's settings.</summary>
        public static bool LocationOn = true;

        /// <summary>Fingerprint hardware present and a finger enrolled.</summary>
        public static bool FingerprintHardware;
        public static bool FingerprintEnrolled;

        /// <summary>The picture file the camera or the gallery hands back; null when none.</summary>
        public static string PictureFile;

        /// <summary>The permissions the user refuses when the app asks (precise location refused: only approximate granted).</summary>
        public static readonly System.Collections.Generic.HashSet<string> Refused = new System.Collections.Generic.HashSet<string>();

        /// <summary>Google Play services installed and working.</summary>
        public static bool PlayServices = true;

        /// <summary>The Firebase token made on the device.</summary>
        public static string FirebaseToken = System.Guid.NewGuid().ToString("N");
    }
}
