// Stand-in for the Android platform here (Android.Graphics, Android.Graphics.Drawables,
// Android.Util, Android.Net): colours, bitmaps read from the app's images, and drawables.
using System.Globalization;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;

        public Color(int r, int g, int b, int a = 255)
        {
            A = (byte)a;
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
        }

        public Color(int argb) : this((argb >> 16) & 0xff, (argb >> 8) & 0xff, argb & 0xff, (argb >> 24) & 0xff) { }

        public static Color Transparent => new Color(0);

        /// <summary>
        /// This stub reads only hex digits, with or without the leading '#', and six digits get an
        /// opaque alpha. Android's parseColor needs the '#' for hex and also accepts colour names
        /// such as red, which throw a FormatException here.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            string hex = colorString.TrimStart('#');
            return new Color(int.Parse(hex.Length == 6 ? "ff" + hex : hex, NumberStyles.HexNumber));
        }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();

        public override string ToString() => $"#{ToArgb():X8}";
    }

    public class Bitmap
    {
        internal Bitmap(string name, byte[] data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; }
        public byte[] Data { get; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id) => res.DecodeBitmap(id);
    }

    public class PorterDuff
    {
        public enum Mode { Multiply = 13 }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public Color? FilterColor { get; private set; }
        public PorterDuff.Mode? FilterMode { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            FilterColor = color;
            FilterMode = mode;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) => Color = color;

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }
    }

    public class GradientDrawable : Drawable
    {
        public float CornerRadius { get; private set; }
        public Color Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0 }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string Value;

        private Uri(string value) => Value = value;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => Value;
    }
}
