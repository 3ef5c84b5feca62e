// Stand-in for the Android platform here (Android.App): a plain device that runs the app's
// activities and keeps the notifications they post. The host's part (Activity.Start,
// NotificationManager.Tap) is public, so a host program and the tests can do it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android
{
    // The device's screen: one line for each thing a user would see.
    internal static class Screen
    {
        public static void Show(string line) => Console.WriteLine("[screen] " + line);
    }
}

namespace Android.App
{
    public class ApplicationAttribute : Attribute { }

    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class ServiceAttribute : Attribute { }

    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
    }

    public class Application : Context
    {
        public static Context Context { get; private set; }

        // A new Application is a new process: no activity runs yet.
        public Application()
        {
            Context = this;
            Activity.Running = null;
        }

        public virtual void OnCreate() { }
    }

    public class Service : Context { }

    public class Activity : Context
    {
        // The host's part: the activity on screen.
        public static Activity Running { get; internal set; }

        private View Content;
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public List<Intent> StartedIntents { get; } = new List<Intent>();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        protected internal virtual void OnNewIntent(Intent intent) { }

        public void SetContentView(int layoutResID) => Content = Resources.Inflate(layoutResID, this);

        public View FindViewById(int id) => Content?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void RunOnUiThread(Action action) => action();

        public void StartActivity(Intent intent)
        {
            StartedIntents.Add(intent);
            Screen.Show("activity started for " + intent);
        }

        // The host's part: the system starting an activity for an intent; a single-top intent
        // for the activity that runs goes to its OnNewIntent.
        public static Activity Start(Intent intent)
        {
            if (Running != null && Running.GetType() == intent.Component && intent.Flags.HasFlag(ActivityFlags.SingleTop))
            {
                Running.OnNewIntent(intent);
                return Running;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Running = activity;
            activity.OnCreate(null);
            return activity;
        }
    }

    public enum NotificationImportance { Default = 3 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728 }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    public class Notification
    {
        public string ChannelId, Title, Text;
        public int Priority, SmallIcon, Color;
        public Bitmap LargeIcon;
        public PendingIntent ContentIntent;
    }

    public class PendingIntent
    {
        private PendingIntent(Intent intent) => Intent = intent;

        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);

        public void Send() => Activity.Start(Intent);
    }

    public class NotificationManager
    {
        internal static readonly NotificationManager Device = new NotificationManager();

        public Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();
        public Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel) => Channels[channel.Id] = channel;

        public void Notify(int id, Notification notification)
        {
            Posted[id] = notification;
            Screen.Show($"notification: {notification.Title}: {notification.Text}");
        }

        public void Cancel(int id) => Posted.Remove(id);

        public void CancelAll() => Posted.Clear();

        // The host's part: the user taps a posted notification.
        public void Tap(int id) => Posted[id].ContentIntent.Send();
    }
}
