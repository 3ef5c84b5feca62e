/*
 * Styles Android buttons and text views with colors from the app's current theme and sizes from
 * dimension resources. The theme is read again from the app instance on each access. The corner
 * radius or font size is read once per call from the first view's resources. Each call therefore
 * needs at least one view, since an empty array throws IndexOutOfRangeException.
 */
using Android.Widget;
using Lorsaro;

namespace IxdeTia.Droid.Helpers
{
    public static class ThemeHelper
    {
        /// <summary>
        /// The cast uses `as`, so if the app instance is not an AndroidApp this yields null and the
        /// member access after it throws NullReferenceException.
        /// </summary>
        private static Lorsaro.Theme Theme {
            get => (Lorsaro.App.Instance as AndroidApp).Theme;
        }

        public static void ApplyStyling(params Button[] buttons)
        {
            // The radius comes from the first button's context and is shared by all buttons in the
            // call.
            int radius = buttons[0].Context.Resources.GetDimensionPixelSize(Resource.Dimension.theme_corner_radius);

            foreach (var button in buttons)
            {
                // Each button gets its own drawable instance, so the backgrounds do not share
                // drawable state.
                Android.Graphics.Drawables.GradientDrawable shape = new Android.Graphics.Drawables.GradientDrawable();
                shape.SetCornerRadius(radius);
                shape.SetColor(Theme.SecondaryColor.Transform());
                // A stroke width of 0 draws no visible border.
                shape.SetStroke(0, Theme.SecondaryColor.Transform());
                button.Background = shape;
                button.SetTextColor(Theme.SecondaryContrastColor.Transform());
                button.SetAllCaps(false);
            }
        }

        public static void ApplyStylingRounded(params Button[] buttons)
        {
            // The radius is the theme radius scaled up; for example, an 8 px dimension gives 20
            // px.
            float radius = buttons[0].Context.Resources.GetDimensionPixelSize(Resource.Dimension.theme_corner_radius) * 2.5f;

            foreach (var button in buttons)
            {
                Android.Graphics.Drawables.GradientDrawable shape = new Android.Graphics.Drawables.GradientDrawable();
                shape.SetCornerRadius(radius);
                shape.SetColor(Theme.SecondaryColor.Transform());
                shape.SetStroke(0, Theme.SecondaryColor.Transform());
                button.Background = shape;
                button.SetTextColor(Theme.SecondaryContrastColor.Transform());
                button.SetAllCaps(false);
            }
        }

        public static void ApplyStyling(params TextView[] textViews)
        {
            // The pixel size is applied with the Px unit, so it is not scaled again by the font
            // scale.
            int fontSize = textViews[0].Context.Resources.GetDimensionPixelSize(Resource.Dimension.theme_font_size);

            foreach (var textView in textViews)
            {
                textView.SetTextColor(Theme.TextColor.Transform());
                textView.SetTextSize(Android.Util.ComplexUnitType.Px, fontSize);
            }
        }
    }
}
