/*
 * Opens the address passed in the "PasswordUrl" extra in a WebView with JavaScript turned on.
 * Setting a plain WebViewClient keeps link navigation inside this view instead of handing it to
 * another app. The OnResume and OnPause overrides only call the base class.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Jallatia.Mobility.MetaData;
using Jallatia.Mobility.Models;
using static Android.Views.View;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.WebView")]
    public class WebViewActivity : BaseActivity
    {

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.WebviewLayout);


            var passwordUrl = Intent.GetStringExtra("PasswordUrl");

            var webView = FindViewById<WebView>(Resource.Id.webView);
            webView.SetWebViewClient(new WebViewClient());
            webView.Settings.JavaScriptEnabled = true;
            webView.LoadUrl(passwordUrl);

        }

        protected override void OnResume()
        {
            base.OnResume();

                            
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        



    }
}
