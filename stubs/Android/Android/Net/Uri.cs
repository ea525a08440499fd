// Part of the Android stand-in: Android.Net (Uri, connectivity names).
namespace Android.Net
{
    /// <summary>
    /// Equals compares references here, while Android compares the uri strings.
    /// </summary>
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string uri;

        Uri(string uri) { this.uri = uri; }

        /// <summary>The path part; for file and content uris of the stand-in, the file on disk.</summary>
        public string Path => System.Uri.UnescapeDataString(new System.Uri(uri).AbsolutePath);

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ExtraNoConnectivity = "noConnectivity";
    }
}
