/*
 * Event holder wrapping a single parameterless Action delegate that subscribers chain onto.
 */
using System;
using Xamarin.Essentials;

namespace Lorsaro.Events
{
  public class BaseObservable : IObservableEvent
  {
    public virtual Action Event { get; set; }

    /// <summary>
    /// Passing any arguments uses DynamicInvoke, which fails for a parameterless Action; raise with
    /// none.
    /// </summary>
    public virtual void Raise(params object[] arguments)
    {
      if (arguments is null || arguments.Length == 0)
      {
        Event?.Invoke();
        return;
      }

      Event?.DynamicInvoke(arguments);
    }
  }
}
