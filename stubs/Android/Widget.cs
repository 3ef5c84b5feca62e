// Stand-in for the Android platform here (Android.Widget): the widgets the app's layouts and code use.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        public Color CurrentTextColor { get; private set; } = new Color(0, 0, 0);
        public float TextSize { get; private set; } = 14;
        public bool AllCaps { get; private set; }

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// The unit is ignored and the size is kept as given, unlike Android, which converts the
        /// size to pixels by that unit, so TextSize reads back the raw number.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) => SetAllCaps(true);
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }

        public bool Indeterminate { get; set; }
        public Drawable IndeterminateDrawable { get; } = new Drawable();
    }

    public class DatePicker : View
    {
        public DatePicker(Context context) : base(context) { }

        public DateTime DateTime { get; set; }
    }
}
