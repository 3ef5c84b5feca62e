/*
 * Shared application root: a platform subclass is instantiated by Run, becomes the static Instance
 * and fills the SimpleInjector container that Resolve reads from everywhere. Startup tries to log
 * in again from stored credentials. Resolve works only after Run has set Instance and
 * InitializeContainer has registered services.
 */
using System;
using System.Threading.Tasks;
using Lorsaro.Events;
using Lorsaro.Models;
using Lorsaro.Services;
using SimpleInjector;


namespace Lorsaro
{
  public abstract class App : ISharedApplication
  {
    private Container _Container;
    public static ISharedApplication Instance { get; private set; }
    public abstract Task FinalizeLogin();
    public abstract void InitializeContainer();

    /// <summary>
    /// Created lazily on first use, so InitializeContainer can register into it from the subclass.
    /// </summary>
    public Container Container() => _Container ??= new Container();
    
    public Theme Theme = new Theme();
    
    private IUserService UserService => Resolve<IUserService>();

    public static T Resolve<T>() where T: class => Instance.Container().GetInstance<T>();
    /// <summary>
    /// The type must derive from App; otherwise the cast yields null and InitializeApp throws.
    /// </summary>
    public static void Run(Type ApplicationClass)
    {
      Instance = Activator.CreateInstance(ApplicationClass) as ISharedApplication;
      Instance.InitializeApp();
    }

    
    public async Task<bool> PerformStartUp()
    {
      if (Resolve<IUserService>().CurrentUser() == null)
      {
        return false;
      }

      // Login() returns null when no credentials are stored, making startup report false.
      var user = await Resolve<IUserService>().Login();
      
      return user != null;
    }

    public virtual void InitializeApp()
    {
      BuildDI();
    }

    private void BuildDI() => InitializeContainer();

    
    public virtual async Task InitializeUserData()
    {
      var currentUser = await UserService.CurrentUser();
    }
  }
}
