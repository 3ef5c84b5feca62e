// Stand-in for the Android platform here (Android.Webkit): the device's cookie store, kept per host,
// and a WebView that keeps its page and tells its WebViewClient. It renders nothing.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
    public class CookieManager
    {
        public static CookieManager Instance { get; } = new CookieManager();

        private readonly Dictionary<string, Dictionary<string, string>> Cookies = new Dictionary<string, Dictionary<string, string>>();
        private bool Accept;

        private static string Host(string url) => new System.Uri(url).Host;

        public void SetAcceptCookie(bool accept) => Accept = accept;

        public void SetCookie(string url, string value)
        {
            if (!Accept) return;
            if (!Cookies.ContainsKey(Host(url))) Cookies[Host(url)] = new Dictionary<string, string>();
            Cookies[Host(url)][value.Split(';')[0].Split('=')[0].Trim()] = value;
        }

        // The cookies a page of that url is sent, as "name=value; name=value", or null when there are none.
        public string GetCookie(string url)
        {
            if (!Cookies.TryGetValue(Host(url), out var cookies) || cookies.Count == 0) return null;
            return string.Join("; ", cookies.Values.Select(cookie => cookie.Split(';')[0].Trim()));
        }

        // Session cookies are those with no expiry.
        public void RemoveSessionCookie()
        {
            foreach (var cookies in Cookies.Values)
            {
                foreach (var session in cookies.Where(c => !c.Value.ToLowerInvariant().Contains("expires=") && !c.Value.ToLowerInvariant().Contains("max-age=")).ToList())
                {
                    cookies.Remove(session.Key);
                }
            }
        }

        public void Flush() { }
    }

    public class WebViewClient
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebView : View
    {
        private WebViewClient Client;

        public WebView(Context context) : base(context) { }

        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => Client = client;

        public void LoadUrl(string url)
        {
            Url = url;
            Screen.Show($"page {url} (cookies: {CookieManager.Instance.GetCookie(url) ?? "none"})");
            Client?.OnPageStarted(this, url, null);
            Client?.OnPageFinished(this, url);
        }
    }
}
