/*
 * When Firebase reports a refreshed instance token, sends the current token to the server through
 * the notification service on a background task.
 */
using Android.App;
using Lorsaro.Services;
using Firebase.Iid;
using System.Threading.Tasks;

namespace IxdeTia.Droid.Services.Notifications
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseInstanceService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            // The Task is not awaited, so the callback returns right away and any failure inside
            // the upload is not seen by this method.
            Task.Run(async () => {
                await Lorsaro.App.Resolve<INotificationService>().PushTokenToServer(FirebaseInstanceId.Instance.Token);
            });
        }
    }
}
