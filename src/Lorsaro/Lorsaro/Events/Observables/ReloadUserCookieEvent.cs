/*
 * Fire passes a string to CoreEventObserver.RaiseEvent, and Raise casts its first argument back to
 * string for Event.
 */
using System;

namespace Lorsaro.Events.Observables
{
  public class ReloadUserCookieEvent : BaseObservable
  {
    new public Action<string> Event { get; set; }

    public override void Raise(params object[] arguments)
    {
      // An empty argument list invokes nothing.
      if (arguments.Length <= 0) return;
      Event?.Invoke((string)arguments[0]);
    }

    public static void Fire(string goTo) => CoreEventObserver.RaiseEvent<ReloadUserCookieEvent>( goTo );
  }
}
