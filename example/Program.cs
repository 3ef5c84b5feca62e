// The host's part, done by Android on a phone: it starts the app's process (MainApplication) and its
// launcher activity; when the login form shows, it types the e-mail and password given as arguments
// and presses the login button, then waits for the outcome. The stand-in's [screen] lines show it.
using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using IxdeTia.Droid;
using IxdeTia.Droid.Activities;

new MainApplication().OnCreate();
Activity activity = Activity.Start(new Intent(Application.Context, typeof(MainActivity)));
WebView webView = activity.FindViewById<WebView>(Resource.Id.web_view);
View loginForm = activity.FindViewById<View>(Resource.Id.login_form);

bool Until(Func<bool> done)
{
    var clock = Stopwatch.StartNew();
    while (!done() && clock.Elapsed < TimeSpan.FromSeconds(30)) Thread.Sleep(50);
    return done();
}

Until(() => webView.Url != null || loginForm.Visibility == ViewStates.Visible);
if (webView.Url != null) return 0;

if (args.Length < 2)
{
    Console.WriteLine("[host] the login form is shown; give an e-mail and a password to log in");
    return 0;
}

Console.WriteLine($"[host] typing {args[0]} and a password, pressing the login button");
activity.FindViewById<EditText>(Resource.Id.email).Text = args[0];
activity.FindViewById<EditText>(Resource.Id.password).Text = args[1];
activity.FindViewById<Button>(Resource.Id.login_button).PerformClick();
return Until(() => webView.Url != null || AlertDialog.Last != null) ? 0 : 1;
