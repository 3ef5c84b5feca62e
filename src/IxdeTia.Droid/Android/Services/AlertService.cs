/*
 * Shows simple alert dialogs: an OK message, a yes/no confirmation, a two-button question, a date
 * picker and an item menu. Each public method posts its work to a Handler on the main looper, so
 * it can be called from any thread, and then returns at once. Results come back only through the
 * optional callbacks, which run when the user taps a button or an item.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace IxdeTia.Droid.Services
{
    public class AlertService
    {
        public void ShowMessage(Context context, string title, string message, System.Action callback = null)
        {
            // ShowMessage and ShowError build exactly the same dialog; only the name differs for
            // the caller.
            this.ShowError(context, title, message, callback);
        }

        public void ShowError(Context context, string title, string message, System.Action callback = null)
        {
            // Dialogs must be created on the UI thread, so building them is deferred to the main
            // looper instead of running on the calling thread.
            var handler = new Handler(Looper.MainLooper);

            handler.Post(() =>
            {
                try{
                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
                    builder.SetTitle(title);
                    builder.SetMessage(message);
                
                    builder.SetPositiveButton("OK", (sender, e) => {
                        // The callback runs only when OK is tapped; closing the dialog any other
                        // way does not invoke it.
                        callback?.Invoke();
                    });
            
                    builder.Show();    
                }
                catch (System.Exception) {}
            });
        }

        public void Confirm(Context context, string title, string message, System.Action confirmed = null)
        {
            var handler = new Handler(Looper.MainLooper);
            
            handler.Post(() => {
                try{
                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
                    builder.SetTitle(title);
                    builder.SetMessage(message);
                
                    builder.SetPositiveButton("Ja", (sender, e) => {
                        confirmed?.Invoke();
                    });
                
                    // The "Nee" button only closes the dialog; just the "Ja" button calls
                    // confirmed.
                    builder.SetNegativeButton("Nee",(sender, e) => {});
                    builder.Show();    
                }
                catch (System.Exception) {}
            });
        }

        public void Question(
            Context context, string title, string message, string positiveTitle, string negativeTitle,
            System.Action positiveAction = null, System.Action negativeAction = null)
        {
            var handler = new Handler(Looper.MainLooper);
            
            handler.Post(() => {
                try{
                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
                    builder.SetTitle(title);
                    builder.SetMessage(message);
                
                    // Each action is optional, so a null action gives a button that only closes
                    // the dialog.
                    builder.SetPositiveButton(positiveTitle, (sender, e) => { positiveAction?.Invoke(); });
                    builder.SetNegativeButton(negativeTitle,(sender, e) => { negativeAction?.Invoke(); });
                    builder.Show();    
                }
                catch (System.Exception) {}
            });
        }

        public void Datepicker(Context context, string title, System.DateTime date, System.Action<System.DateTime> confirmed = null)
        {
            var handler = new Handler(Looper.MainLooper);   
            
            handler.Post(() => {
                try{
                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);

                    DatePicker datePicker = new DatePicker(context);
                    datePicker.DateTime = date;
                    builder.SetView(datePicker);
   
                    builder.SetPositiveButton("OK", (sender, e) => {
                        // The picker's DateTime is read when OK is tapped, so the callback
                        // receives the date the user chose, not the starting date.
                        confirmed?.Invoke(datePicker.DateTime);
                    });

                    builder.SetNegativeButton("Annuleren",(sender, e) => {});
                    builder.Show();    
                }
                catch (System.Exception) {}
            });
        }

        public void ShowMenu(Context context, string title, System.Collections.Generic.List<string> items, System.Action<int, string> callback )
        {
            var handler = new Handler(Looper.MainLooper); 

            handler.Post(() => {
                try {
                    var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
                    builder.SetTitle(title);

                    // The array is copied from items when the dialog is built, while the callback
                    // text is read from items again at tap time by the tapped index args.Which.
                    builder.SetItems(items.ToArray(), (sender, args) =>
                    {
                        callback?.Invoke(args.Which, items[args.Which]);
                    });

                    builder.Show();  
                }
                catch (System.Exception) {}
            });
        }
    }
}
