// Part of the Android stand-in: the web view keeps the address or page it was asked to show.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }

        public virtual WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public virtual void LoadUrl(string url) => Url = url;
        public virtual void LoadData(string data, string mimeType, string encoding) => Url = "data:" + mimeType + "," + data;
        public virtual void SetWebViewClient(WebViewClient client) { }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public int TextZoom { get; set; } = 100;
    }

    public class WebViewClient : Java.Lang.Object { }
}
