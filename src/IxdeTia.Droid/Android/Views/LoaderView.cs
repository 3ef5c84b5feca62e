/*
 * Shows a full-screen overlay with an indeterminate spinner over a root view group and blocks
 * input beneath it while work runs. Display disables edit texts and buttons under the root and
 * makes the window not touchable, then adds the overlay, which is built on first use. Hide undoes
 * both and drops the overlay, so the next Display builds a fresh one. All view changes are posted
 * to the activity's UI thread, so both methods can be called from background threads.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using System;
using Android.Views;

namespace IxdeTia.Droid.Views
{
    public class LoaderView
    {
        private ViewGroup Root;
        private Activity Activity;
        /// <summary>
        /// Null while no overlay exists; it is built on demand and set back to null by every Hide.
        /// </summary>
        private RelativeLayout Loader;
        public EventHandler OnCancel;
        public String Message = "";

        public LoaderView(Activity rootActivity, ViewGroup rootView)
        {
            this.Activity = rootActivity;
            this.Root = rootView;
        }

        ~LoaderView()
        {
            // Hide also runs on finalization, restoring touch input on the window if it was still
            // blocked.
            this.Hide();
        }

        public void Display()
        {
            this.Activity.RunOnUiThread(() =>
            {
                this.SetScreenEnabled(false);

                // This local shadows the field but holds the same object, because GetLoader
                // returns the field after building it.
                RelativeLayout Loader = this.GetLoader();

                Loader.Visibility = ViewStates.Visible;
                // The overlay is added as the last child and fills the root in both directions.
                this.Root.AddView(Loader, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
                Loader.RequestFocus();
            });
        }

        public void Hide()
        {
            try {
                Activity?.RunOnUiThread(() => {
                    try {
                        // Controls are re-enabled before the null check, so Hide restores input
                        // even when no overlay was added. The finally block clears the field even
                        // if RemoveView throws.
                        this.SetScreenEnabled(true);
                        if (this.Loader == null) return;
                        this.Root.RemoveView(this.Loader);
                    }
                    catch (Exception e) {
                    }
                    finally {
                        this.Loader = null;
                    }
                });

            } catch(Exception e) {}
         
        }

        private void SetScreenEnabled(bool enabled = true)
        {
            this.EnableControls(this.Root, enabled);
            if (!enabled) {
                // NotTouchable makes the whole window ignore touches; the mask argument limits the
                // change to that one flag.
                this.Activity?.Window?.SetFlags(Android.Views.WindowManagerFlags.NotTouchable, Android.Views.WindowManagerFlags.NotTouchable);
            } else {
                this.Activity?.Window?.ClearFlags(Android.Views.WindowManagerFlags.NotTouchable);
            }
        }

        private void EnableControls(ViewGroup view, bool enabled = true)
        {
            try
            {
                for (int i = 0; i < view.ChildCount; i++)
                {
                    Android.Views.View controlChild = view.GetChildAt(i);
                    // The overlay itself is skipped, so its own children are never disabled.
                    if (!controlChild.Equals(this.Loader))
                    {
                        // Only EditText and Button, including their subclasses, are toggled.
                        // Recursion enters only RelativeLayout, ScrollView and LinearLayout, so
                        // controls inside other containers keep their state.
                        if (controlChild is Android.Widget.EditText || controlChild is Android.Widget.Button)
                        {
                            controlChild.Enabled = enabled;
                        }
                        else if (controlChild is RelativeLayout || controlChild is ScrollView || controlChild is LinearLayout)
                        {
                            this.EnableControls(controlChild as ViewGroup, enabled);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }

        private RelativeLayout GetLoader()
        {
            if (this.Loader == null)
            {
                this.BuildLoader();
            }

            return Loader;
        }

        private void BuildLoader()
        {
            this.Loader = new RelativeLayout(this.Activity);
            this.Loader.SetBackgroundColor(this.Activity.Resources.GetColor(Resource.Color.main_theme_color_50, null));    
            // A clickable overlay consumes taps, so they do not reach the views beneath it.
            this.Loader.Clickable = true;
            this.Loader.SetGravity(Android.Views.GravityFlags.Center);
            this.BuildProgressBar();
        }

        private void BuildProgressBar()
        {
            ProgressBar progressBar = new ProgressBar(this.Activity)
            {
                Indeterminate = true
            };
          
            progressBar.SetBackgroundColor(Color.Transparent);
            // Multiply tints the spinner drawable with the main theme color.
            progressBar.IndeterminateDrawable.SetColorFilter(this.Activity.Resources.GetColor(Resource.Color.main_theme_color, null), PorterDuff.Mode.Multiply);
            // The spinner spans the full width, and the overlay's center gravity places it in the
            // middle vertically.
            progressBar.LayoutParameters = new RelativeLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            this.Loader.AddView(progressBar);
        }
    }
}
