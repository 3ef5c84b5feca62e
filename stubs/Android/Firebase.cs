// Stand-in for Firebase here (Firebase, Firebase.Iid, Firebase.Messaging): the device's push token,
// made once, and the services Firebase would call. The host delivers a message or a new token by
// calling OnMessageReceived, OnNewToken or OnTokenRefresh on the app's service.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp Instance { get; private set; }

        public static FirebaseApp InitializeApp(Context context) => Instance ??= new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; } = Guid.NewGuid().ToString("N");
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }

        public virtual void OnNewToken(string token) { }
    }

    public class RemoteMessage
    {
        public class Notification
        {
            public string Title { get; set; }
            public string Body { get; set; }
        }

        private readonly Notification Content;

        // A message with no title and no body is a data message: it has no notification.
        public RemoteMessage(string title, string body, IDictionary<string, string> data)
        {
            Content = title == null && body == null ? null : new Notification { Title = title, Body = body };
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => Content;
    }
}
