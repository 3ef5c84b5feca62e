/*
 * Fire passes a notification to CoreEventObserver.RaiseEvent, and Raise casts its first argument
 * back to Notification for the typed Event handler.
 */
using System;
using Lorsaro.Models;

namespace Lorsaro.Events.Observables
{
  public class NotificationTapped : BaseObservable
  {
    new public Action<Notification> Event { get; set; }
    
    public Notification Notification;

    public override void Raise(params object[] arguments)
    {
      if (arguments.Length <= 0) return;
      // A first argument that is not a Notification throws InvalidCastException here.
      Event?.Invoke((Notification)arguments[0]);
    }

    public static void Fire(Notification notification) => CoreEventObserver.RaiseEvent<NotificationTapped>( notification );
  }
}
