/*
 * Collects error texts and shows them together in one alert. Callers Add messages, may check
 * ContainsErrors, then call PresentMessages, which joins Message and every error into one text and
 * passes it with Title to AlertService.ShowError.
 */
using Android.Content;
using IxdeTia.Droid.Services;
using System.Collections.Generic;
using System.Linq;

namespace IxdeTia.Droid.Helpers
{
    public class ErrorMessageBag
    {
        public string Title { get; set; } = "Oeps!";
        public string Message { get; set; } = "Het volgende ging fout:";
        public bool ContainsErrors
        {
            get
            {
                return this.Errors.Any();
            }
        }
        private readonly List<string> Errors = new  List<string>();

        public void Add(string msg)
        {
            this.Errors.Add(msg);
        }

        private string BuildMessage()
        {
            // Message gets one newline and each error adds another before itself, so Message "M"
            // with errors "a" and "b" gives M, a blank line, then a and b on their own lines.
            string message = this.Message + "\n";

            foreach (string error in this.Errors)
            {
                message += ("\n" + error);
            }

            return message;
        }

        public void PresentMessages(Context context)
        {
            // This shows the alert even when no errors were added, so callers check ContainsErrors
            // first.
            new AlertService().ShowError(context, this.Title, this.BuildMessage());
        }
    }
}
