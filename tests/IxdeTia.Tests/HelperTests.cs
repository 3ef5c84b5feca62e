/*
 * Runs the app's dialog, exception and intent helpers against a bare activity and checks what each
 * one shows, which callback fires for which button, and which intents are started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.AppCompat.App;
using IxdeTia.Droid.Helpers;
using IxdeTia.Droid.Services;
using Lorsaro.Exceptions;
using Xunit;

namespace IxdeTia.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// A bare Activity with no content view; it is the context for every dialog and records
        /// each intent started through it in StartedIntents.
        /// </summary>
        private readonly Activity Activity = new Activity();

        [Fact]
        public void DialogsShowTheirButtonsAndAnswerWhatIsPressed()
        {
            var alerts = new AlertService();
            string answer = null;
            alerts.ShowMessage(this.Activity, "Gelukt", "Opgeslagen", () => answer = "ok");
            // A message dialog with a callback has a single OK button, and pressing it runs the
            // callback.
            Assert.Equal(("Gelukt", "Opgeslagen", "OK"), (AlertDialog.Last.Title, AlertDialog.Last.Message, AlertDialog.Last.ButtonTexts.Single()));
            AlertDialog.Last.Press("OK");
            Assert.Equal("ok", answer);

            // Pressing Nee leaves answer at "ok", so the confirm action does not run on the
            // negative button.
            alerts.Confirm(this.Activity, "Zeker?", "Verwijderen?", () => answer = "ja");
            AlertDialog.Last.Press("Nee");
            Assert.Equal("ok", answer);

            // Question takes its own two button labels; pressing the second one, Stoppen, runs the
            // second callback.
            alerts.Question(this.Activity, "Vraag", "Doorgaan?", "Verder", "Stoppen", () => answer = "verder", () => answer = "stoppen");
            AlertDialog.Last.Press("Stoppen");
            Assert.Equal("stoppen", answer);

            DateTime picked = default;
            // The picker opens at the given date, but the callback gets the date on the picker
            // when OK is pressed: 2026-12-11 goes in, 2027-01-02 comes out.
            alerts.Datepicker(this.Activity, "Datum", new DateTime(2026, 12, 11), date => picked = date);
            Assert.Equal(new DateTime(2026, 12, 11), ((DatePicker)AlertDialog.Last.View).DateTime);
            ((DatePicker)AlertDialog.Last.View).DateTime = new DateTime(2027, 1, 2);
            AlertDialog.Last.Press("OK");
            Assert.Equal(new DateTime(2027, 1, 2), picked);

            (int, string) chosen = default;
            alerts.ShowMenu(this.Activity, "Ga naar", new List<string> { "Home", "Forum" }, (index, item) => chosen = (index, item));
            // Choose(1) picks the second item, and the callback gets both its index and its text:
            // (1, "Forum").
            AlertDialog.Last.Choose(1);
            Assert.Equal((1, "Forum"), chosen);
        }

        [Fact]
        public void EachExceptionTypeShowsItsMessageAndErrorsAreListed()
        {
            string shown = null;
            // Only the start of the connection message is checked; the text handed to
            // DisplayedMessage is the same one the dialog titled Oeps shows.
            new ExceptionHandler(new TaskCanceledException()).On(this.Activity).DisplayedMessage(message => shown = message).Handle();
            Assert.StartsWith("De app kan geen verbinding maken met de server.", shown);
            Assert.Equal(("Oeps", shown), (AlertDialog.Last.Title, AlertDialog.Last.Message));

            new ExceptionHandler(new InvalidOperationException()).On(this.Activity).DisplayedMessage(message => shown = message).Handle();
            // An exception type with no text of its own gets the generic message when no Fallback
            // is set.
            Assert.Equal("Er ging iets fout. Probeer het opnieuw.", shown);

            var errors = new ErrorMessageBag();
            Assert.False(errors.ContainsErrors);
            errors.Add("Vul uw naam in.");
            errors.Add("Vul uw e-mailadres in.");
            // The bag shows one dialog titled Oeps! with a heading, a blank line and each added
            // message on its own line, in the order added.
            errors.PresentMessages(this.Activity);
            Assert.Equal(("Oeps!", "Het volgende ging fout:\n\nVul uw naam in.\nVul uw e-mailadres in."), (AlertDialog.Last.Title, AlertDialog.Last.Message));
        }

        [Fact]
        public void IgnoredExceptionsShowNothingAndTheFallbackTakesOnlyUnknownOnes()
        {
            // Kept so the checks below can show that neither the ignored nor the unknown exception
            // opened a dialog.
            var before = AlertDialog.Last;
            Exception fellBack = null;
            // TaskCanceledException derives from OperationCanceledException, yet the test above
            // showed a message for it, so the handler tells the two apart; this base type shows
            // nothing and does not reach the Fallback.
            new ExceptionHandler(new OperationCanceledException()) { Fallback = e => fellBack = e }.On(this.Activity).Handle();
            Assert.Null(fellBack);

            var unknown = new InvalidOperationException();
            new ExceptionHandler(unknown) { Fallback = e => fellBack = e }.On(this.Activity).Handle();
            Assert.Same(unknown, fellBack);
            // With a Fallback set, an unknown exception goes to it instead of a dialog.
            Assert.Same(before, AlertDialog.Last);

            // A known type such as LoginException still shows its own message even when a Fallback
            // is set.
            new ExceptionHandler(new LoginException("Login failed", null)) { Fallback = e => fellBack = e }.On(this.Activity).Handle();
            Assert.Equal("Uw gebruikersnaam en/of wachtwoord is onjuist.", AlertDialog.Last.Message);
        }

        [Fact]
        public void OtherAppsAreOpenedThroughTheirIntents()
        {
            // Email starts a chooser that wraps the send intent, so the send intent is read back
            // from the chooser's extras.
            Assert.True(OpenService.Email(this.Activity, "info@example.com"));
            var chooser = this.Activity.StartedIntents.Last();
            var email = (Intent)chooser.Extras.Get(Intent.ExtraIntent);
            Assert.Equal((Intent.ActionChooser, "Verstuur een email met..."), (chooser.Action, chooser.Extras.GetString(Intent.ExtraTitle, null)));
            Assert.Equal((Intent.ActionSend, "mailto:info@example.com", "info@example.com", "RISE"), (email.Action, email.Data.ToString(), ((string[])email.Extras.Get(Intent.ExtraEmail)).Single(), email.Extras.GetString(Intent.ExtraSubject, null)));

            // Spaces are dropped from the number: "06 123 456" becomes "tel:06123456".
            Assert.True(OpenService.Call(this.Activity, "06 123 456"));
            Assert.Equal((Intent.ActionCall, "tel:06123456"), (this.Activity.StartedIntents.Last().Action, this.Activity.StartedIntents.Last().Data.ToString()));

            // The address is URL-encoded into the maps link, a space becoming + and a comma %2C,
            // and the intent is aimed at the maps package.
            Assert.True(OpenService.Address(this.Activity, "Dam 1, Amsterdam"));
            var map = this.Activity.StartedIntents.Last();
            Assert.Equal((Intent.ActionView, "http://maps.google.com/maps?saddr=Dam+1%2C+Amsterdam", "com.google.android.apps.maps"), (map.Action, map.Data.ToString(), map.Package));
        }
    }
}
