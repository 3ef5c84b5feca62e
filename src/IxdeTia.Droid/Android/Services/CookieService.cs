/*
 * Copies the signed-in user's cookies into the Android WebView cookie store. Existing session
 * cookies are removed, each cookie string from the user service is set against the Home root URL,
 * and Flush then writes the store.
 */
using System.Threading.Tasks;
using Android.Webkit;
using Lorsaro;
using Lorsaro.Enums;
using Lorsaro.Services;

namespace IxdeTia.Droid.Services
{
    public class CookieService
    {
        public async Task SetSessionCookie()
        {
            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie(true);
            // Clearing session cookies first keeps cookies from an earlier session from staying
            // next to the new ones.
            cookieManager.RemoveSessionCookie(); 
                       
            foreach (string cookie in await App.Resolve<IUserService>().GetCookies())
            {
                cookieManager.SetCookie(RootSection.Home.GetRootUrl(), cookie);
            }

            cookieManager.Flush();
        }
    }
}
