// Part of the Android stand-in: AndroidX Core (colours and drawables of the app's resources, file provider, text view helper).
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidStub;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>The colour of values/colors.xml.</summary>
        public static int GetColor(Context context, int id) => Color.ParseColor(Phone.Value("color", id));

        public static Drawable GetDrawable(Context context, int id) => new Drawable();
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>content://authority/path-of-the-file, so the uri's path is the file.</summary>
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            global::Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
    }
}

namespace AndroidX.Core.Widget
{
    public class TextViewCompat : Java.Lang.Object
    {
        public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit) { }
    }
}
