/*
 * Android app setup that registers services in the SimpleInjector container and, once login
 * finishes, pushes the cached notification token through the singleton notification service.
 */
using System.Threading.Tasks;

using IxdeTia.Droid.Services.Notifications;

using SimpleInjector;

using Lorsaro;
using Lorsaro.Api;
using Lorsaro.Services;
using Lorsaro.Events;

namespace IxdeTia.Droid
{
	public class AndroidApp : App
	{

		public override async Task FinalizeLogin()
		{
			await App.Resolve<INotificationService>().PushCachedToken();
		}

		public override void InitializeContainer()
		{
			var container = Container();

			// With auto-verification off, a broken registration surfaces only when that service is
			// first resolved.
			container.Options.EnableAutoVerification = false;

			// Register your app's services
			container.Options.ResolveUnregisteredConcreteTypes = true;
			container.Register<CoreEventObserver>(Lifestyle.Singleton);
			// Each resolve reads Theme from the current App.Instance, which must be an AndroidApp.
			container.Register<Theme>(() => (App.Instance as AndroidApp)!.Theme, Lifestyle.Transient);
			container.Register<IUserService, UserService>();
			container.Register<IApiService, ApiService>();
			container.Register<ITokenService, TokenService>();
			container.Register<IWebService, WebService>(Lifestyle.Singleton);

			container.Register<INotificationService, NotificationService>(Lifestyle.Singleton);
		}

	}
}
