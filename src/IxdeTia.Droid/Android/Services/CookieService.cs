using System.Threading.Tasks;
using Android.Webkit;
using Lorsaro;
using Lorsaro.Services;

namespace IxdeTia.Droid.Services
{
    public class CookieService
    {
        private async Task SetSessionCookie()
        {
            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie(true);
            cookieManager.RemoveSessionCookie(); 
                       
            foreach (string cookie in await App.Resolve<IUserService>().GetCookies())
            {
                cookieManager.SetCookie("https://app-host.example/", cookie);
            }

            cookieManager.Flush();
        }
    }
}
