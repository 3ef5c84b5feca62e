/*
 * Tests the login flow end to end against a live Site. Each test opens its own Site with using, so
 * the process is killed afterwards and storage starts fresh. The test then drives the activity
 * through Phone and checks the screen, the web view's cookies, the user service from the app's
 * container, and what the site printed.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Android.Webkit;
using AndroidX.AppCompat.App;
using IxdeTia.Droid;
using Lorsaro;
using Lorsaro.Services;
using Xunit;

namespace IxdeTia.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The page the web view should reach after a login, and the one whose cookies are checked.
        /// </summary>
        private const string Home = "https://wellbeing.example/";

        [Fact]
        public void AStartShowsTheLoginFormThenWithStoredCredentialsLogsInByItself()
        {
            using var site = new Site();
            var first = Phone.Start();
            Assert.True(first.LoginFormShown());
            Assert.Null(first.WebView().Url);

            // LoggedIn stores the credentials. The second start then logs in without a press, so
            // the site issues two tokens in all.
            Phone.LoggedIn();
            var second = Phone.Start();
            Phone.Until(() => second.WebView().Url == Home);
            Assert.False(second.LoginFormShown());
            Assert.Equal(2, site.Lines.Count(line => line == "site: token issued for anna@example.com"));
        }

        [Fact]
        public async Task ALoginOpensTheSiteWithTheUsersCookies()
        {
            using var site = new Site();
            var activity = Phone.LoggedIn();

            Assert.Equal(Home, activity.WebView().Url);
            Assert.Equal(ViewStates.Visible, activity.WebView().Visibility);
            Assert.False(activity.LoginFormShown());
            // The site's logged-in cookie has been handed to the web view's cookie manager.
            Assert.Contains("wordpress_logged_in_", CookieManager.Instance.GetCookie(Home));
            Assert.Equal(Site.Name, (await App.Resolve<IUserService>().CurrentUser()).Name);
        }

        [Fact]
        public void EmptyFieldsAndAWrongPasswordAreTold()
        {
            using var site = new Site();
            var activity = Phone.Start();

            activity.Press(Resource.Id.login_button, "");
            // Both missing fields are listed in one dialog, checked at once without waiting.
            Assert.Equal("Het volgende ging fout:\n\nVul uw e-mailadres in.\nVul uw wachtwoord in.", AlertDialog.Last.Message);

            activity.Press(Resource.Id.login_button, Site.Email, "fout");
            // A wrong password is answered by the site, so the dialog is polled for. The form
            // stays and the web view never loads.
            Phone.Until(() => AlertDialog.Last.Message == "Uw gebruikersnaam en/of wachtwoord is onjuist.");
            Assert.True(activity.LoginFormShown());
            Assert.Null(activity.WebView().Url);
        }

        [Fact]
        public void ForgotPasswordTellsTheOutcome()
        {
            using var site = new Site();
            var activity = Phone.Start();

            activity.Press(Resource.Id.forgot_password_button, "");
            Assert.Equal("Het volgende ging fout:\n\nVul uw e-mailadres in.", AlertDialog.Last.Message);

            activity.Press(Resource.Id.forgot_password_button, Site.Email);
            // Each wait checks the latest dialog's title, so the next press only follows once the
            // previous outcome is shown.
            Phone.Until(() => AlertDialog.Last.Title == "Wachtwoord vergeten");
            activity.Press(Resource.Id.forgot_password_button, "onbekend@example.com");
            Phone.Until(() => AlertDialog.Last.Title == "Oeps");
            Assert.True(site.Said("password reset mailed to anna@example.com"));
        }

        [Fact]
        public async Task ALogoutClearsTheStorageAndBringsBackTheLoginForm()
        {
            using var site = new Site();
            var activity = Phone.LoggedIn();

            // Logout reaches the site, brings back the form, and leaves no user and no cookies in
            // storage.
            await App.Resolve<IUserService>().Logout();

            Assert.True(site.Said("logged out"));
            Assert.True(activity.LoginFormShown());
            Assert.False(await App.Resolve<IUserService>().HasUser());
            Assert.Null(await App.Resolve<IUserService>().GetCookies());
        }

        [Fact]
        public async Task TheSitesLoginPageLeadsToANewLoginAndAReload()
        {
            using var site = new Site();
            var activity = Phone.LoggedIn();
            // With the session cookie gone, the login page is loaded. The test expects a second
            // login, with the site handing out login cookies again, before the web view returns
            // home.
            CookieManager.Instance.RemoveSessionCookie();

            activity.WebView().LoadUrl(Home + "login/");

            Phone.Until(() => activity.WebView().Url == Home);
            Assert.Equal(2, site.Lines.Count(line => line == "site: login cookies given to anna@example.com"));
            Assert.Contains("wordpress_logged_in_", CookieManager.Instance.GetCookie(Home));
            Assert.False(activity.LoginFormShown());
            // The null-conditional makes a missing user fail the equality instead of throwing.
            Assert.Equal(Site.Name, (await App.Resolve<IUserService>().CurrentUser())?.Name);
        }
    }
}
