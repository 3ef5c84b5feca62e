/*
 * App-side form of a push notification: a target section and a URL.
 */
using Lorsaro.Enums;

namespace Lorsaro.Models
{
  public class Notification
  {
    public RootSection Section { get; set; }
    public string Url { get; set; }
    
    public static Notification FromPlatformNotification(string type, string url)
    {
      return new Notification {
        Url = url,
        Section = GetSectionFromString(type)
      };
    }

    /// <summary>
    /// "casus", "forum" and "portfolio" map to sections; any other value, null included, maps to
    /// Account.
    /// </summary>
    private static RootSection GetSectionFromString(string type)
    {
      return type switch {
        "casus" => RootSection.Casusses,
        "forum" => RootSection.Forum,
        "portfolio" => RootSection.Portfolio,
        _ => RootSection.Account
      };
    }

    public override string ToString()
    {
      return $"{Section} => {Url}";
    }
  }
}
