/*
 * Formats a single value with a bare format specifier under the current culture, falling back to
 * the value's own ToString when the specifier is invalid.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Agilent.RapidControl.StatusDashboard
{
  public static class FormatValue
  {
    /// <summary>
    /// Use the string.Format method and add the braces.
    /// </summary>
    public static string Format<T>(
      [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] string formatString, T value)
    {
      try
      {
        // E.g. "F2" becomes "{0:F2}".
        return string.Format(CultureInfo.CurrentCulture, "{0:" + formatString + "}", value);
      }
      catch (FormatException)
      {
        return value.ToString();
      }
    }
  }
}
