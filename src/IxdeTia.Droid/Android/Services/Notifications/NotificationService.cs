/*
 * Handles push and local notifications. It initialises Firebase and the notification channel,
 * sends the device token to the server, posts notifications that reopen MainActivity, and reads
 * them back from the launching intent. A token that arrives while no user is logged in is kept in
 * PendingToken until PushCachedToken sends it. A notification can likewise be held in
 * PendingNotification and taken once through PopPendingNotification. Notification data travels in
 * intent extras: "type" marks a notification intent, and "url" and any other parameters are copied
 * in as string extras.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.App;
using Lorsaro;
using Lorsaro.Models;
using Lorsaro.Services;
using Firebase;
using Firebase.Iid;
using Firebase.Messaging;
using IxdeTia.Droid.Activities;
using Notification = Lorsaro.Models.Notification;

namespace IxdeTia.Droid.Services.Notifications
{
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// This base value is combined with the current millisecond to build notification IDs.
        /// </summary>
        public static readonly int Identifier = 666;
        public static readonly string ChannelID = "ixdetia";
        public static readonly string IntentNotificationID = "id";
        /// <summary>
        /// An empty string means no token is waiting to be sent.
        /// </summary>
        private string PendingToken = "";
        public Notification PendingNotification;

        public void RegisterPendingNotification(Notification pendingNotification)
        {
            this.PendingNotification = pendingNotification; 
        }

        /// <summary>
        /// Returns the held notification at most once; later calls return null until another one is
        /// registered.
        /// </summary>
        public Notification PopPendingNotification()
        {
            if (this.PendingNotification == null) return null;
            Notification notification = this.PendingNotification;
            this.PendingNotification = null;
            return notification;
        }

        public Notification GetNotificationFromIntent(Context context, Intent intent)
        {
            if (intent?.Extras == null) return null;

            // Reading a notification from an intent also dismisses it from the tray before the
            // extras are parsed.
            this.RemoveNotification(context, intent);

            // Missing "type" or "url" extras are passed on as empty strings, not null.
            Notification notification = Notification.FromPlatformNotification(
                intent.Extras.GetString("type", string.Empty),
                intent.Extras.GetString("url", string.Empty)
            );

            return notification;
        }

        public async Task EnableNotifications(Context context)
        {
            // Firebase is initialised before the token is read, because the token comes from
            // FirebaseInstanceId.
            FirebaseApp.InitializeApp(context);
            this.CreateChannel(context);
            await this.PushTokenToServer();
        }

        public async Task PushTokenToServer(string token)
        {
            bool loggedIn = await App.Resolve<IUserService>().HasUser();
            if (!loggedIn) {
                // A new token replaces any earlier pending one, so only the latest is sent after
                // login.
                this.PendingToken = token;
                return;
            };
            await App.Resolve<ITokenService>().SetToken(token);
        }

        public async Task PushTokenToServer()
        {
            try {
                // Any exception while reading or sending the token is caught and ignored, so
                // EnableNotifications completes anyway.
                var token = FirebaseInstanceId.Instance.Token;
                if(!string.IsNullOrEmpty(token)) {
                    await PushTokenToServer(token);
                }    
            }
            catch(System.Exception e) 
            {
            }
        }

        public async Task PushCachedToken()
        {
            if (string.IsNullOrEmpty(this.PendingToken)) return;

            await App.Resolve<ITokenService>().SetToken(this.PendingToken);
            // The token is cleared only after SetToken completes, so if the send throws, the token
            // stays for a later call.
            this.PendingToken = "";
        }

        private NotificationManager GetManager(Context context)
        {
            return context.GetSystemService(Context.NotificationService) as NotificationManager;
        }

        public void CreateChannel(Context context)
        {  
            // Notification channels exist only from API 26, so older versions skip this step.
            if ((int) Build.VERSION.SdkInt < 26) return;

            GetManager(context).CreateNotificationChannel(new NotificationChannel(
                NotificationService.ChannelID, 
                "IxdeTia Notificaties", 
                NotificationImportance.Default
            ));
        }

        public bool IsNotificationIntent(Intent intent)
        {
            return intent != null && intent.HasExtra("type");
        }

        public void RemoveNotification(Context context, Intent intent)
        {
            if (!this.IsNotificationIntent(intent)) return;

            // From API 26 every notification of the app is cleared. Older versions cancel by the
            // ID in the "id" extra, or 0 if that extra is absent.
            if ((int) Build.VERSION.SdkInt >= 26)
            {
                this.GetManager(context).CancelAll();
            }
            else
            {
                this.GetManager(context).Cancel(intent.GetIntExtra(NotificationService.IntentNotificationID, 0));
            }
        }

        public void DisplayNotification(Context context, string title, string text, Dictionary<string, string> parameters = null)
        {
            var style = new NotificationCompat.BigTextStyle().SetBigContentTitle(title);
            var notificationBuilder = new NotificationCompat.Builder(context, NotificationService.ChannelID)
                .SetStyle(style)
                .SetPriority(NotificationCompat.PriorityDefault)
                .SetLargeIcon(BitmapFactory.DecodeResource(context.Resources, Resource.Mipmap.beuteltjes_push_icon))
                .SetContentTitle(title)
                .SetContentText(text);

            if ((int) Build.VERSION.SdkInt >= 21)
            {
                notificationBuilder.SetColor(context.Resources.GetColor(Resource.Color.main_theme_color, null));
                notificationBuilder.SetSmallIcon(Resource.Mipmap.beuteltjes_push_icon);
            }
            else
            {
                notificationBuilder.SetSmallIcon(Resource.Mipmap.beuteltjes_push_icon);
            }

            Intent intent = new Intent(context, typeof(MainActivity));
            // SingleTop reuses MainActivity when it is already on top, delivering the intent
            // through OnNewIntent instead of creating a new instance.
            intent.SetFlags(ActivityFlags.SingleTop);
            intent.PutExtra(NotificationService.IntentNotificationID,  NotificationService.Identifier + DateTime.Now.Millisecond);

            if (parameters != null)
            {
                // Every parameter becomes a string extra. A "type" key makes the intent count as a
                // notification intent, and an "id" key overwrites the ID extra set above.
                foreach((string id, string value) in parameters)
                {
                    intent.PutExtra(id, value);
                }   
            }

            // A random request code keeps each PendingIntent separate, so UpdateCurrent replaces
            // the extras of an earlier notification's intent only if the codes collide.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, new Random().Next(), intent, PendingIntentFlags.UpdateCurrent);
            notificationBuilder.SetContentIntent(pendingIntent);

            // The ID is the digits of Identifier followed by the millisecond; for example, 666 and
            // 42 give "66642", parsed as 66642. Notifications posted with the same millisecond
            // value share an ID, and the later one replaces the earlier.
            int notificationID = int.Parse(string.Format("{0}{1}", NotificationService.Identifier, DateTime.Now.Millisecond));
            GetManager(context).Notify(notificationID, notificationBuilder.Build());
        }
    }
}
