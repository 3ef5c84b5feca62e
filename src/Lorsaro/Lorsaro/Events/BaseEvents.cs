/*
 * Marker observables for login and logout, keyed by type in CoreEventObserver.
 */
namespace Lorsaro.Events.Observables
{
  public class LoginEvent : BaseObservable { }
  
  public class LogoutEvent : BaseObservable { }
  
}
