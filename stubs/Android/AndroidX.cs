// Stand-in for AndroidX here (AppCompat's AlertDialog, Fragment, NotificationCompat). A dialog that
// is shown prints itself on the screen; the host's part (Last, Press, Choose) answers it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AlertDialog
    {
        // The host's part: the dialog shown last.
        public static AlertDialog Last { get; private set; }

        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        private EventHandler<DialogClickEventArgs> ItemHandler;

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string[] Items { get; private set; }
        public View View { get; private set; }
        public bool IsShowing { get; private set; }
        public IEnumerable<string> ButtonTexts => Buttons.Values.Select(b => b.Text);

        // The host's part: the user presses a button, or picks an item.
        public void Press(string text)
        {
            var button = Buttons.First(b => b.Value.Text == text);
            IsShowing = false;
            button.Value.Handler?.Invoke(this, new DialogClickEventArgs(button.Key));
        }

        public void Choose(int which)
        {
            IsShowing = false;
            ItemHandler?.Invoke(this, new DialogClickEventArgs(which));
        }

        public override string ToString()
        {
            string items = Items == null ? "" : " " + string.Join(" ", Items.Select((item, i) => $"({i}) {item}"));
            string date = View is DatePicker picker ? $" date {picker.DateTime:yyyy-MM-dd}" : "";
            string buttons = string.Concat(ButtonTexts.Select(text => $" [{text}]"));
            return $"dialog {Title}: {Message?.Replace("\n\n", "\n").Replace("\n", " / ")}{items}{date}{buttons}";
        }

        public class Builder
        {
            private readonly AlertDialog Dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetTitle(string title)
            {
                Dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                Dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                Dialog.View = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Dialog.Buttons[-1] = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Dialog.Buttons[-2] = (text, handler);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                Dialog.Items = items;
                Dialog.ItemHandler = handler;
                return this;
            }

            public AlertDialog Show()
            {
                Dialog.IsShowing = true;
                Last = Dialog;
                Screen.Show(Dialog.ToString());
                return Dialog;
            }
        }
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// Fragment has no members in this stub, unlike AndroidX's Fragment with its lifecycle and
    /// views.
    /// </summary>
    public class Fragment { }
}

namespace AndroidX.Core.App
{
    public class NotificationCompat
    {
        public const int PriorityDefault = 0;

        public class BigTextStyle
        {
            public string BigContentTitle { get; private set; }

            public BigTextStyle SetBigContentTitle(string title)
            {
                BigContentTitle = title;
                return this;
            }
        }

        public class Builder
        {
            private readonly Android.App.Notification Notification = new Android.App.Notification();

            public Builder(Context context, string channelId) => Notification.ChannelId = channelId;

            /// <summary>
            /// The style is ignored in this stub, unlike NotificationCompat, which applies it to
            /// the notification it builds.
            /// </summary>
            public Builder SetStyle(BigTextStyle style) => this;

            public Builder SetPriority(int priority)
            {
                Notification.Priority = priority;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon)
            {
                Notification.LargeIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                Notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                Notification.Text = text;
                return this;
            }

            public Builder SetColor(int argb)
            {
                Notification.Color = argb;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                Notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentIntent(Android.App.PendingIntent intent)
            {
                Notification.ContentIntent = intent;
                return this;
            }

            public Android.App.Notification Build() => Notification;
        }
    }
}
