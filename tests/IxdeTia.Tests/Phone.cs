/*
 * Drives the app the way a user would. Start boots the application object and then the main
 * activity. The extension methods find its views by resource id to read or fill them, and Until
 * polls for results that arrive asynchronously. LoggedIn chains these into a full login with the
 * Site account and returns once the web view has a URL.
 */
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using IxdeTia.Droid;
using IxdeTia.Droid.Activities;
using Xunit;

namespace IxdeTia.Tests
{
    // The host's part: starts the app as Android would, and reads and works its screen.
    public static class Phone
    {
        public static MainActivity Start(Intent intent = null)
        {
            // The application object is created before the activity, so whatever it sets up exists
            // when the activity starts.
            new MainApplication().OnCreate();
            return (MainActivity)Activity.Start(intent ?? new Intent(Application.Context, typeof(MainActivity)));
        }

        public static void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(20)) Thread.Sleep(20);
            Assert.True(condition(), "the screen did not get there in time");
        }

        public static WebView WebView(this Activity activity) => activity.FindViewById<WebView>(Resource.Id.web_view);

        public static bool LoginFormShown(this Activity activity) => activity.FindViewById<View>(Resource.Id.login_form).Visibility == ViewStates.Visible;

        /// <summary>
        /// The password defaults to empty, so a call with only an address also clears the password
        /// field.
        /// </summary>
        public static void Press(this Activity activity, int button, string email, string password = "")
        {
            activity.FindViewById<EditText>(Resource.Id.email).Text = email;
            activity.FindViewById<EditText>(Resource.Id.password).Text = password;
            activity.FindViewById<Button>(button).PerformClick();
        }

        public static MainActivity LoggedIn()
        {
            var activity = Start();
            activity.Press(Resource.Id.login_button, Site.Email, Site.Password);
            Until(() => activity.WebView().Url != null);
            return activity;
        }
    }
}
