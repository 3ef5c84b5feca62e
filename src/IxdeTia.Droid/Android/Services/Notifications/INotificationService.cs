/*
 * Lists the notification operations the Android app needs. MainActivity uses them to tell whether
 * an intent comes from a notification and to read it out. It also registers a pending notification
 * from the launch intent and later pops it for its URL.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Lorsaro.Models;

namespace IxdeTia.Droid.Services.Notifications
{
    public interface INotificationService
    {
        void RegisterPendingNotification(Notification pendingNotification);
        Notification PopPendingNotification();
        Notification GetNotificationFromIntent(Context context, Intent intent);
        Task EnableNotifications(Context context);
        Task PushTokenToServer(string token);
        Task PushCachedToken();
        bool IsNotificationIntent(Intent intent);
        void DisplayNotification(Context context, string title, string text, Dictionary<string, string> parameters = null);
    }
}
