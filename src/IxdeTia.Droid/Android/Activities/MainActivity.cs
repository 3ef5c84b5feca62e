/*
 * Runs the launcher screen, which holds a web view for the site and a native login form, and
 * switches between them. OnCreate resolves the views and services, wires the buttons and the core
 * events, then asks the app to start up. If startup succeeds, the site opens; if it reports false
 * or throws a handled exception, the login form shows. A notification in the launch intent is kept
 * as pending until OpenSite takes its URL, while one arriving as a new intent is fired as an event
 * that loads its URL at once.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using IxdeTia.Droid.Helpers;
using IxdeTia.Droid.Services;
using IxdeTia.Droid.Services.Notifications;
using IxdeTia.Droid.Views;
using Lorsaro;
using Lorsaro.Enums;
using Lorsaro.Events;
using Lorsaro.Events.Observables;
using Lorsaro.Services;

namespace IxdeTia.Droid.Activities
{
    [Activity(Label = "IxdeTia", MainLauncher = true)]
    public class MainActivity : Activity
    {
        [Resolve(Resource.Id.root)]
        private RelativeLayout Root;

        [Resolve(Resource.Id.web_view)]
        private WebView WebView;

        [Resolve(Resource.Id.login_form)]
        private LinearLayout LoginForm;

        [Resolve(Resource.Id.email)]
        private EditText Email;

        [Resolve(Resource.Id.password)]
        private EditText Password;

        [Resolve(Resource.Id.login_button)]
        private Button LoginButton;

        [Resolve(Resource.Id.forgot_password_button)]
        private Button ForgotPasswordButton;

        private IUserService UserService;
        private IWebService WebService;
        private INotificationService NotificationService;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.activity_main);
            // Nothing in this class assigns the view fields or the three service fields, so these
            // calls must come before any use of them, including the WebService handed to the web
            // view client below.
            new ViewResolverService().ResolveViews(this);
            new InterfaceResolverService().Resolve(this);

            ThemeHelper.ApplyStyling(this.LoginButton, this.ForgotPasswordButton);
            ThemeHelper.ApplyStyling(this.Email, this.Password);
            this.WebView.SetWebViewClient(new SessionWebViewClient(this.WebService));
            this.LoginButton.Click += this.OnLoginClicked;
            this.ForgotPasswordButton.Click += this.OnForgotPasswordClicked;
            this.Listen();

            if (this.NotificationService.IsNotificationIntent(this.Intent))
            {
                // This registers the notification instead of loading it, because the site is not
                // open yet; OpenSite later pops it and opens its URL instead of the home page.
                this.NotificationService.RegisterPendingNotification(this.NotificationService.GetNotificationFromIntent(this, this.Intent));
            }

            await this.NotificationService.EnableNotifications(this);

            try
            {
                if (await (App.Instance as AndroidApp).PerformStartUp())
                {
                    await this.OpenSite();
                    return;
                }
            }
            catch (Exception exception)
            {
                new ExceptionHandler(exception).On(this).Handle();
            }

            this.ShowLoginForm();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (this.NotificationService.IsNotificationIntent(intent))
            {
                NotificationTapped.Fire(this.NotificationService.GetNotificationFromIntent(this, intent));
            }
        }

        /// <summary>
        /// Each observable's Event is assigned, not added to, so these handlers replace any set
        /// before. A logout brings back the login form, and a cookie reload reopens the site at its
        /// goTo URL.
        /// </summary>
        private void Listen()
        {
            CoreEventObserver observer = App.Resolve<CoreEventObserver>();
            ((BaseObservable)observer.Get<LoginEvent>()).Event = () => (App.Instance as AndroidApp).FinalizeLogin();
            ((BaseObservable)observer.Get<LogoutEvent>()).Event = this.ShowLoginForm;
            ((ReloadUserCookieEvent)observer.Get<ReloadUserCookieEvent>()).Event = goTo => this.OpenSite(goTo);
            ((NotificationTapped)observer.Get<NotificationTapped>()).Event = notification => this.RunOnUiThread(() => this.WebView.LoadUrl(notification.Url));
        }

        /// <summary>
        /// The session cookie is awaited before any URL loads. The URL is the argument when it is
        /// non-empty, else the popped pending notification's URL, else the home root URL. For
        /// example, OpenSite(null) with nothing pending loads RootSection.Home's root URL, while a
        /// non-empty goTo leaves any pending notification in place.
        /// </summary>
        private async Task OpenSite(string url = null)
        {
            await new CookieService().SetSessionCookie();
            url = string.IsNullOrEmpty(url) ? this.NotificationService.PopPendingNotification()?.Url : url;

            // Android views may only be touched on the UI thread, and this method and
            // ShowLoginForm are also reached from core events.
            this.RunOnUiThread(() =>
            {
                this.LoginForm.Visibility = ViewStates.Gone;
                this.WebView.Visibility = ViewStates.Visible;
                this.WebView.LoadUrl(string.IsNullOrEmpty(url) ? RootSection.Home.GetRootUrl() : url);
            });
        }

        private void ShowLoginForm()
        {
            this.RunOnUiThread(() =>
            {
                this.WebView.Visibility = ViewStates.Gone;
                this.LoginForm.Visibility = ViewStates.Visible;
            });
        }

        private async void OnLoginClicked(object sender, EventArgs e)
        {
            // Both checks run before anything is presented, so an empty e-mail and an empty
            // password show their two messages together and no login is tried.
            ErrorMessageBag errors = new ErrorMessageBag();
            if (string.IsNullOrEmpty(this.Email.Text)) errors.Add("Vul uw e-mailadres in.");
            if (string.IsNullOrEmpty(this.Password.Text)) errors.Add("Vul uw wachtwoord in.");

            if (errors.ContainsErrors)
            {
                errors.PresentMessages(this);
                return;
            }

            // The loader appears only after validation passes, and the finally hides it whether
            // the login or the site opening succeeds or throws.
            LoaderView loader = new LoaderView(this, this.Root);
            loader.Display();

            try
            {
                await this.UserService.Login(this.Email.Text, this.Password.Text);
                await this.OpenSite();
            }
            catch (Exception exception)
            {
                new ExceptionHandler(exception).On(this).Handle();
            }
            finally
            {
                loader.Hide();
            }
        }

        private async void OnForgotPasswordClicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.Email.Text))
            {
                ErrorMessageBag errors = new ErrorMessageBag();
                errors.Add("Vul uw e-mailadres in.");
                errors.PresentMessages(this);
                return;
            }

            // Only the e-mail is needed here, and the returned bool picks a confirmation message
            // or an error alert.
            if (await this.UserService.RequestNewPassword(this.Email.Text))
            {
                new AlertService().ShowMessage(this, "Wachtwoord vergeten", "U ontvangt een e-mail waarmee u een nieuw wachtwoord kunt instellen.");
            }
            else
            {
                new AlertService().ShowError(this, "Oeps", "Er kon geen nieuw wachtwoord worden aangevraagd voor dit e-mailadres.");
            }
        }
    }
}
