/*
 * Turns a caught exception into a user-facing alert. A handler is built around one exception,
 * optionally bound to an activity with On and given callbacks via Fallback, ErrorDismissed or
 * DisplayedMessage, and then Handle picks one outcome. The exception is ignored, mapped to a fixed
 * message, passed to Fallback, or shown with a generic message. Alerts go through AlertService and
 * need the bound activity.
 */
using Android.App;
using IxdeTia.Droid.Services;
using System;
using System.Collections.Generic;

namespace IxdeTia.Droid.Helpers
{
    public class ExceptionHandler
    {
        /// <summary>
        /// Lookups here and in UserMessages compare the exact runtime type, so subclasses do not
        /// match; TaskCanceledException is therefore not ignored even though it derives from
        /// OperationCanceledException.
        /// </summary>
        private readonly List<Type> Ignore = new() { typeof(OperationCanceledException), typeof(NullReferenceException) };

        private readonly Dictionary<Type, string> UserMessages = new() { 
            {typeof(NotImplementedException), "🔥 You forgot to implement this function! 🔥"},
            {typeof(System.Net.WebException), "De app kan geen verbinding maken met de server. Controleer uw internet verbinding en probeer het opnieuw."},
            {typeof(System.Threading.Tasks.TaskCanceledException), "De app kan geen verbinding maken met de server. Controleer uw internet verbinding en probeer het opnieuw." },
            {typeof(Lorsaro.Exceptions.LoginException), "Uw gebruikersnaam en/of wachtwoord is onjuist." }
        };

        private readonly Exception Exception;
        public Action<Exception> Fallback;
        public Action<Exception> ErrorDismissed = null;
        private Activity Controller;
        public Action<string> DidShowMessage { get; set; }
            
        public ExceptionHandler(Exception exception)
        {
            this.Exception = exception;
            // Adding to a null delegate field yields a delegate holding only this method, so
            // ErrorDismissed is never null unless a caller clears it.
            this.ErrorDismissed += DefaultErrorDismissedActions;
        }

        private void DefaultErrorDismissedActions(Exception exception)
        {
            // no specific actions are needed in this specific app!
        }

        public ExceptionHandler On(Activity controller)
        {
            this.Controller = controller;
            return this;
        }

        public void Handle()
        {
            this.Log();
            this.Sentry();

            Type exceptionType = this.Exception.GetType();

            // The checks run in order and the first match wins: ignore, mapped message, Fallback,
            // then the generic text.
            if (this.Ignore.Contains(exceptionType)) {
                return;
            }

            if (this.UserMessages.ContainsKey(exceptionType))
            {
                this.DisplayWarning(this.UserMessages[exceptionType]);
                return;
            }

            // Fallback only runs for types that are neither ignored nor mapped, and it replaces
            // the generic alert completely.
            if(this.Fallback != null) {
                this.Fallback(Exception);
                return;
            }

            this.DisplayWarning("Er ging iets fout. Probeer het opnieuw.");
        }

        private void Sentry()
        {
        }

        private string GetAppName()
        {
            return Lorsaro.App.Instance.GetType().Namespace;
        }

        private void DisplayWarning(string message)
        {
            // Without a prior On call no alert is shown and neither callback fires, so Handle then
            // has no visible effect.
            if(this.Controller == null) return;
            
            // Any "{reason}" placeholder in the message is replaced with the exception's own
            // message, or with nothing when that is null.
            message = message.Replace("{reason}", this.Exception?.Message ?? string.Empty);

            new AlertService().ShowError(this.Controller, "Oeps", message);

            // ShowError only posts the dialog and returns, so ErrorDismissed and DidShowMessage
            // fire before the user has closed the alert.
            this.ErrorDismissed?.Invoke(this.Exception);
            this.DidShowMessage?.Invoke(message);
        }

        private void Log()
        {
        }

        public ExceptionHandler DisplayedMessage(Action<string> callback)
        {
            this.DidShowMessage = callback;
            return this;
        }
    }
}
