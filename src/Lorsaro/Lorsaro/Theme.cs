/*
 * App colour palette as plain RGB triples, convertible to Android colours.
 */
namespace Lorsaro
{
  public class Theme
  {
    public struct Color
    {
      public int R;
      public int G;
      public int B;
      
      public Color(int r, int g, int b)
      {
        R = r;
        G = g;
        B = b;
      }
    }
    
    public readonly Color BackgroundColor = new Color(255, 255, 255);
    /// <summary>
    /// Computed, so it always follows PrimaryColor.
    /// </summary>
    public Color TabbarBackgroundColor => PrimaryColor;
    public readonly Color TextColor = new Color(0, 0, 0);
    public readonly Color PrimaryColor = new Color(126, 191, 113);
    public readonly Color PrimaryContrastColor = new Color(255, 255, 255);
    public readonly Color SecondaryColor = new Color(233, 86, 151);
    public readonly Color SecondaryContrastColor = new Color(255, 255, 255);
    public readonly Color SecondaryLighterColor = new Color(0, 0, 0);
    /// <summary>
    /// Not readonly, unlike the others, so these two can be reassigned at run time.
    /// </summary>
    public Color TabbarForegroundActiveColor = new Color(17, 41, 13);
    public Color TabbarForegroundInactiveColor = new Color(255, 255, 255);
  }

  public static class ColorExtensions
  {
    /// <summary>
    /// Components go through unchecked; values outside 0–255 are not clamped here.
    /// </summary>
    public static Android.Graphics.Color Transform(this Theme.Color color) => new Android.Graphics.Color(color.R, color.G, color.B);
  }
}
