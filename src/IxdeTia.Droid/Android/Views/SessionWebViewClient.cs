/*
 * Passes the URL of each page the web view starts loading to the web service given at
 * construction, through InvokeLogoutIfNeeded, after the base handling.
 */
using Android.Graphics;
using Android.Webkit;
using Lorsaro.Services;

namespace IxdeTia.Droid.Views
{
    public class SessionWebViewClient : WebViewClient
    {
        private readonly IWebService WebService;

        public SessionWebViewClient(IWebService webService)
        {
            this.WebService = webService;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            this.WebService.InvokeLogoutIfNeeded(url);
        }
    }
}
