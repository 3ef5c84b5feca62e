/*
 * Registry holding at most one observable per event type, created lazily on first Get or Raise.
 * Subscribers and raisers meet by asking for the same type, so both must use this one resolved
 * instance. Reset and ReCreate discard existing instances, dropping every subscriber attached to
 * them.
 */
using System;
using System.Collections.Generic;
using Lorsaro.Events;

namespace Lorsaro.Events
{
  public class CoreEventObserver
  {
    /// <summary>
    /// Static shortcut that resolves the registered observer from the app container before raising.
    /// </summary>
    public static void RaiseEvent<ObservableEvent>(params object[] arguments) where ObservableEvent: IObservableEvent => App.Resolve<CoreEventObserver>()?.Raise<ObservableEvent>(arguments);

    private readonly Dictionary<Type, IObservableEvent> Observables = new Dictionary<Type, IObservableEvent>();

    public void Reset()
    {
      Observables.Clear();
    }

    public void Remove<ObservableEvent>() where ObservableEvent: IObservableEvent
    {
      if (Observables.ContainsKey(typeof(ObservableEvent)))
      {
        Observables.Remove(typeof(ObservableEvent));
      }
    }

    /// <summary>
    /// Returns a fresh instance; handlers attached to the old one no longer fire.
    /// </summary>
    public IObservableEvent ReCreate<ObservableEvent>() where ObservableEvent: IObservableEvent
    {
      Remove<ObservableEvent>();
      return Register<ObservableEvent>();
    }

    /// <summary>
    /// Creates on demand, so raising before anyone subscribes still works and invokes nothing.
    /// </summary>
    public IObservableEvent Get<ObservableEvent>() where ObservableEvent: IObservableEvent
    {
      if (!Observables.ContainsKey(typeof(ObservableEvent)))
        return Register<ObservableEvent>();

      return Observables[typeof(ObservableEvent)];
    }

    private IObservableEvent Register<ObservableEvent>() where ObservableEvent: IObservableEvent
    {
      // The event type needs a public parameterless constructor for Activator.
      Observables[typeof(ObservableEvent)] = (IObservableEvent)Activator.CreateInstance(typeof(ObservableEvent));

      return Observables[typeof(ObservableEvent)];
    }

    public void Raise<ObservableEvent>(params object[] arguments) where ObservableEvent: IObservableEvent => Get<ObservableEvent>().Raise(arguments);
  }
}
