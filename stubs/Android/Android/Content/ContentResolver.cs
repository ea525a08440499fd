// Part of the Android stand-in: the content resolver over the phone's picture files (a content uri's path is the file).
using System;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Database;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public AssetFileDescriptor OpenAssetFileDescriptor(Android.Net.Uri uri, string mode) => new AssetFileDescriptor(new Java.IO.FileDescriptor(uri.Path));

        /// <summary>One row for an existing picture, as the media scanner indexed it: date taken and place from its EXIF
        /// (no EXIF date: the file's time; no GPS: no place).</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var file = new FileInfo(uri.Path);
            if (!file.Exists) return new Cursor([], null);
            var tags = ImageMetadataReader.ReadMetadata(file.FullName);
            var taken = tags.OfType<ExifSubIfdDirectory>().FirstOrDefault() is { } exif && exif.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out var t)
                ? new DateTimeOffset(t) : new DateTimeOffset(file.LastWriteTimeUtc);
            var place = tags.OfType<GpsDirectory>().FirstOrDefault()?.GetGeoLocation();
            return new Cursor(["datetaken", "latitude", "longitude"], [taken.ToUnixTimeMilliseconds(), place?.Latitude, place?.Longitude]);
        }
    }
}
