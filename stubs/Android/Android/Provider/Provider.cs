// Part of the Android stand-in: Android.Provider (calendar and media store names; the phone's gallery).
using System.IO;
using Android.Content;
using Android.Graphics;

namespace Android.Provider
{
    public class CalendarContract : Java.Lang.Object
    {
        public const string ExtraEventBeginTime = "beginTime";
        public const string ExtraEventEndTime = "endTime";

        public class Events : Java.Lang.Object
        {
            public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.calendar/events");

            public static class InterfaceConsts
            {
                public const string Description = "description";
                public const string EventLocation = "eventLocation";
                public const string Title = "title";
            }
        }
    }

    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public class Images : Java.Lang.Object
        {
            public static class ImageColumns
            {
                public const string DateTaken = "datetaken";
                public const string Latitude = "latitude";
                public const string Longitude = "longitude";
            }

            /// <summary>The gallery is the folder "gallery" in the app's data folder.</summary>
            public class Media : Java.Lang.Object
            {
                /// <summary>
                /// Android inserts the image into the media store and returns a content uri; this
                /// stub writes the bitmap's bytes to gallery/title and returns a file uri, ignoring
                /// the description.
                /// </summary>
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    var file = System.IO.Path.Combine(AndroidStub.Phone.DataDir, "gallery", title);
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                    using (var stream = File.Create(file)) source.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    return "file://" + file;
                }
            }
        }
    }
}
