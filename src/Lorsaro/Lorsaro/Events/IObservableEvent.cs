/*
 * Declares an event raised with any number of argument objects.
 */
namespace Lorsaro.Events
{
  public interface IObservableEvent
  {
    void Raise(params object[] arguments);
  }
}
