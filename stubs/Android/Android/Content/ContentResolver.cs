// Part of the Android stand-in: the content resolver over the phone's picture files (a content uri's path is the file).
using System;
using System.IO;
using Android.Content.Res;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        public AssetFileDescriptor OpenAssetFileDescriptor(Android.Net.Uri uri, string mode) => new AssetFileDescriptor(new Java.IO.FileDescriptor(uri.Path));

        /// <summary>One row for an existing picture; the phone knows its date taken (the file's time), not where it was taken.</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var file = new FileInfo(uri.Path);
            if (!file.Exists) return new Cursor([], null);
            long taken = new DateTimeOffset(file.LastWriteTimeUtc).ToUnixTimeMilliseconds();
            return new Cursor(["datetaken"], [taken]);
        }
    }
}
