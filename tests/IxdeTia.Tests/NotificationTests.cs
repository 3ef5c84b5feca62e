/*
 * Drives the app's Firebase messaging service and a simulated phone, checking when the device push
 * token reaches the site, how a received message becomes a posted notification, and where tapping
 * it leads, both in a running app and after a fresh start.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Firebase.Iid;
using Firebase.Messaging;
using IxdeTia.Droid;
using Xunit;
using FirebaseMessagingService = IxdeTia.Droid.Services.Notifications.FirebaseMessagingService;

namespace IxdeTia.Tests
{
    public class NotificationTests
    {
        private const string Forum = "https://wellbeing.example/forum/12/";
        private const string Casus = "https://wellbeing.example/casussen/3/";

        /// <summary>
        /// Resolves to the device's single NotificationManager, so notifications posted in one test
        /// remain for the next unless cleared.
        /// </summary>
        private static NotificationManager Manager => (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

        /// <summary>
        /// Each message also carries an "other" key, so a test can check that only type and url
        /// reach the notification's intent.
        /// </summary>
        private static void Receive(string title, string body, string type, string url) =>
            new FirebaseMessagingService().OnMessageReceived(new RemoteMessage(title, body, new Dictionary<string, string> { { "type", type }, { "url", url }, { "other", "x" } }));

        [Fact]
        public void TheDeviceTokenIsKeptUntilALoginAndSentAtOnceWhenLoggedIn()
        {
            using var site = new Site();
            var activity = Phone.Start();
            // Starting the app without logging in sends no push token to the site.
            Assert.DoesNotContain(site.Lines, line => line.Contains("push token"));

            activity.Press(Resource.Id.login_button, Site.Email, Site.Password);
            // After the login the token made by FirebaseInstanceId is sent for the logged-in user.
            Phone.Until(() => site.Said($"push token {FirebaseInstanceId.Instance.Token} kept for anna@example.com"));

            // A new token arriving while logged in is sent on without a new login.
            new FirebaseMessagingService().OnNewToken("device-2");
            Phone.Until(() => site.Said("push token device-2 kept for anna@example.com"));
        }

        [Fact]
        public void AMessageIsPostedAsANotificationWithItsTypeAndUrl()
        {
            new MainApplication().OnCreate();
            // Clears what earlier tests posted on the shared manager, so Single below sees only
            // this test's notification.
            Manager.CancelAll();

            // A message with a title but an empty body posts nothing.
            Receive("Forum", "", "forum", Forum);
            Assert.Empty(Manager.Posted);

            Receive("Forum", "Er is gereageerd op uw bericht", "forum", Forum);
            var notification = Manager.Posted.Values.Single();
            Assert.Equal(("Forum", "Er is gereageerd op uw bericht"), (notification.Title, notification.Text));
            Assert.Equal(Resource.Mipmap.beuteltjes_push_icon, notification.SmallIcon);
            var extras = notification.ContentIntent.Intent.Extras;
            Assert.Equal(("forum", Forum), (extras.GetString("type", null), extras.GetString("url", null)));
            // The extra "other" key is not copied to the intent.
            Assert.Null(extras.GetString("other", null));
        }

        [Fact]
        public void ATapOpensItsPageAtOnceWhenRunningAndAfterTheLoginAtAColdStart()
        {
            using var site = new Site();
            var activity = Phone.LoggedIn();
            Receive("Forum", "Er is gereageerd", "forum", Forum);
            Manager.Tap(Manager.Posted.Keys.Single());
            Assert.Equal(Forum, activity.WebView().Url);
            // Tapping removes the notification and opens its page in the same running activity.
            Assert.Empty(Manager.Posted);

            Receive("Casus", "Een nieuwe casus", "casus", Casus);
            // A new MainApplication clears Activity.Running, so the tap cannot reach the old
            // activity and a new MainActivity is created.
            new MainApplication().OnCreate();
            Manager.Tap(Manager.Posted.Keys.Single());
            var started = (Droid.Activities.MainActivity)Activity.Running;
            Assert.NotSame(activity, started);
            // The new activity's page is waited for rather than checked at once.
            Phone.Until(() => started.WebView().Url == Casus);
        }
    }
}
