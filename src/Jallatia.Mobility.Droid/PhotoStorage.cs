using Android.Graphics;

namespace Jallatia.Mobility.Droid
{
    // The camera photo being taken: its folder, file and name, kept while the camera app runs.
    public static class PhotoStorage
    {
        /// <summary>
        /// Static, so the values outlast this screen while the camera app is in front.
        /// </summary>
        public static Java.IO.File _dir;
        public static Java.IO.File _file;
        public static string fileName;
        public static Bitmap bitmap;
    }
}
