/*
 * Static helpers for views: find the first direct child of a given type, and focus an input field
 * while opening, forcing or hiding the soft keyboard.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace IxdeTia.Droid.Helpers
{
    public class ViewHelper
    {
        public static T FindFirst<T>(ViewGroup parent) where T : View
        {
            // Only direct children are checked, not nested groups; the first match in child order
            // is returned, and null when none matches.
            for (int i = 0; i <= parent.ChildCount; i++)
            {
                if (parent.GetChildAt(i) is T)
                {
                    return (T)parent.GetChildAt(i);
                }
            }
            
            return null;
        }

        public static void Focus(EditText view)
        {
            // Focus is requested before the keyboard is shown, so the keyboard's input goes to
            // this view.
            view.RequestFocus();
            ViewHelper.ShowKeyboard(view);
        }

        public static void ShowKeyboard(View forView)
        {
            InputMethodManager imm = forView.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;

            imm.ShowSoftInput(forView, ShowFlags.Forced);
        }

        public static void HideKeyboard(View forView)
        {
            InputMethodManager imm = forView.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
           
            // The window token ties the hide request to the window holding the view; flag 0 hides
            // the keyboard whether it was opened implicitly or explicitly.
            imm.HideSoftInputFromWindow(forView.WindowToken, 0);
        }
    }
}
