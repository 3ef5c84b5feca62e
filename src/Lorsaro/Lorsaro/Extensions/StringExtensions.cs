/*
 * Case-related string helpers.
 */
using System;

namespace Lorsaro.Extensions
{

  public static class StringExtensions
  {
    /// <summary>
    /// "hELLO" becomes "Hello"; an empty string makes Substring throw.
    /// </summary>
    public static string Capitalize(this string str) => str.Substring(0, 1).ToUpper() + str.Substring(1).ToLower();

    public static bool SameAs(this string firstString, string otherString) =>
      String.Compare(firstString, otherString, StringComparison.OrdinalIgnoreCase) == 0;

    /// <summary>
    /// A null search term gives false instead of throwing.
    /// </summary>
    public static bool DoesContain(this string firstString, string otherString) =>
      otherString != null && firstString.IndexOf(otherString, StringComparison.CurrentCultureIgnoreCase) >= 0;
  }
}
