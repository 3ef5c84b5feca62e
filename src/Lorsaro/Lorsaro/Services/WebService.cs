/*
 * Detects when the embedded web view lands on a login page and tries a silent re-login with stored
 * credentials before firing a cookie-reload event.
 */
using System;
using System.Threading.Tasks;
using Lorsaro.Events.Observables;
using Android.Views;
using Android.Webkit;
using Lorsaro.Models;

namespace Lorsaro.Services
{
  public class WebService : IWebService
  {
    public bool isLoginPage(string url)
    {
      // Plain substring test, case-sensitive, anywhere in the URL.
      return url.Contains("/login/");
    }

    public string GetRedirectUrl(string url)
    {
      return string.Empty;
    }

    public async Task<bool> InvokeLogoutIfNeeded(string url)
    {
      if (!isLoginPage(url)) return false;

      // Credentials are read before Logout, because Logout clears them from storage.
      var auth = await App.Resolve<IUserService>().GetAuthenticationDetails();
      await App.Resolve<IUserService>().Logout();

      var user = auth == null ? null : await App.Resolve<IUserService>().Login(auth.Email, auth.Password);

      if (user == null)
      {
        App.Resolve<IUserService>().Logout();
        return false;
      }

      // GetRedirectUrl currently returns an empty string, so that is what the event receives.
      ReloadUserCookieEvent.Fire(GetRedirectUrl(url));
      return true;
    }

  }
}
