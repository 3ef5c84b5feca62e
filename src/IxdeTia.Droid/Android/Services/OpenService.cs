/*
 * Starts external apps from an activity through intents: an email chooser, a phone call, Google
 * Maps directions, or any action with a URI. Each method returns true when starting the activity
 * did not throw. It returns false otherwise, for example when no app handles the intent or a
 * permission is missing.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;

namespace IxdeTia.Droid.Services
{
    public class OpenService
    {
        public static bool Email(Activity activity, string email)
        {
            try {
                Intent intent = new Intent(Intent.ActionSend);
                intent.SetType("*/*");
                // The recipient goes both into ExtraEmail and into the mailto data. The subject is
                // fixed and the body is empty.
                intent.PutExtra(Intent.ExtraEmail, new string[] { email });
                intent.PutExtra(Intent.ExtraSubject, "RISE");
                intent.PutExtra(Intent.ExtraText, "");
                intent.SetData (Android.Net.Uri.Parse ("mailto:" + email));
                intent.AddFlags (ActivityFlags.NewTask);
               
                activity.StartActivity(Intent.CreateChooser(intent, "Verstuur een email met..."));

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public static bool Call(Activity activity, string number)
        {
            // Spaces are removed, so "06 12" becomes "tel:0612". ActionCall dials directly and
            // needs the CALL_PHONE permission; without it, StartActivity throws and this returns
            // false.
            return OpenService.Open(activity, Intent.ActionCall, "tel:" + number.Replace(" ", string.Empty));
        }

        public static bool Address(Activity activity, string address)
        {
            try {
                // The address is URL-encoded as the start address; for example, "Main St 1"
                // becomes "Main+St+1".
                var mapUri = "http://maps.google.com/maps?saddr=" + System.Net.WebUtility.UrlEncode(address);
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(mapUri));
                // Limits the intent to the Google Maps app; if that app is not installed,
                // StartActivity throws and the method returns false.
                intent.SetPackage("com.google.android.apps.maps");
                activity.StartActivity(intent);
                
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public static bool Open(Activity activity, string type, string open)
        {
            try {
                // The type argument is used as the intent action, and open is parsed as its data
                // URI.
                Intent intent = new Intent(type, Android.Net.Uri.Parse(open));
                activity.StartActivity(intent);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
