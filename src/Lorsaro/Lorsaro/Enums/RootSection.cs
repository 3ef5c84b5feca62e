/*
 * Top-level app sections with a display label and a starting web address for each.
 */
using System;

namespace Lorsaro.Enums
{
  public enum RootSection
  {
    Home,
    Portfolio,
    Forum,
    Casusses,
    Account
  }

  public static class RootSectionExtensions
  {
    /// <summary>
    /// Every member has a label; the fallback arm only catches values cast from integers outside
    /// the enum.
    /// </summary>
    public static string GetFriendlyName(this RootSection value)
      => value switch
      {
        RootSection.Home => "Home",
        RootSection.Portfolio => "Portfolio",
        RootSection.Forum => "Forum",
        RootSection.Casusses => "Mijn casussen",
        RootSection.Account => "Account",
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
      };

    /// <summary>
    /// Account has no root URL and falls into the throwing arm.
    /// </summary>
    public static string GetRootUrl(this RootSection value)
      => value switch
      {
        RootSection.Home => "https://wellbeing.example/",
        RootSection.Portfolio => "https://wellbeing.example/portfolio/",
        RootSection.Forum => "https://wellbeing.example/forum/",
        RootSection.Casusses => "https://wellbeing.example/casussen/",
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
      };
  }
}
