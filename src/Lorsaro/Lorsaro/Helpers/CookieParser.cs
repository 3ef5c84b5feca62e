/*
 * Reads the name and value from a Set-Cookie style string.
 */
using System;

namespace Lorsaro.Helpers
{
  public static class CookieParser
  {
    /// <summary>
    /// "sid=abc; Path=/" yields ("sid", "abc"); "k=a=b" yields ("k", "a=b") because the first '='
    /// splits.
    /// </summary>
    public static (string, string) ExtractKeyValue(string cookie)
    {
      // Null, empty or leading-semicolon input returns two empty strings.
      if (String.IsNullOrEmpty(cookie)) return ( String.Empty, String.Empty );
      
      var end = cookie.IndexOf(";");
      var firstToken = end >= 0 ? cookie.Substring(0, end) : cookie;
      
      if (String.IsNullOrEmpty(firstToken)) return ( String.Empty, String.Empty );
      
      var split = firstToken.IndexOf("=");
      
      var key = firstToken.Substring(0, split);
      var value = firstToken.Substring(split + 1);
      
      return ( key, value );
    }
  }
}
