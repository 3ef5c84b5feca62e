/*
 * Receives Firebase messages and token updates. A message with a non-empty notification body is
 * shown through the notification service along with a payload taken from its data; a new token is
 * sent to the server on a background task without waiting for it.
 */
using Android.App;
using Lorsaro;
using Firebase.Messaging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IxdeTia.Droid.Services.Notifications
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseMessagingService : Firebase.Messaging.FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Receiving messages while the app is already open does not automatically show a notification.
            // When this function is called, show the notification ourselfs.
            if (message == null || message.GetNotification() == null || string.IsNullOrEmpty(message.GetNotification().Body)) return;

            App.Resolve<INotificationService>().DisplayNotification(this, message.GetNotification().Title, message.GetNotification().Body, GetPayload(message));
        }

        private Dictionary<string, string> GetPayload(RemoteMessage message)
        {
            Dictionary<string, string> payload = new Dictionary<string, string>();

            // Only the "type" and "url" data keys are copied; other data entries are not passed
            // on.
            foreach (string key in new [] {"type", "url" })
            {
                string value = string.Empty;

                message.Data.TryGetValue(key, out value);

                // A missing key leaves value null, so keys that are missing, empty or whitespace
                // are left out of the payload.
                if (!string.IsNullOrWhiteSpace(value)) payload.Add(key, value);
            }

            return payload;
        }

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            Task.Run(async () => {
                await Lorsaro.App.Resolve<INotificationService>().PushTokenToServer(token);
            });
        }
    }
}
