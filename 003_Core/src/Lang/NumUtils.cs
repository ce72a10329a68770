/*
 * Formats decimals and floats with the number format of a language chosen by complete ISO code,
 * and parses such strings back. Parsing also reports how many characters follow the decimal
 * separator. Both directions use the first language whose ISOCodeComplete matches, and fall back
 * to InvariantCulture.
 */
using MITEVEX.Lang.Core;
using System;
using System.Globalization;

namespace MITEVEX.Lang
{
  public static class NumUtils
  {
    /// <summary>
    /// Standard "N" numeric format: it adds group separators and takes the decimal count appended
    /// as its precision.
    /// </summary>
    private static String formatPrefix = "N";

    /// <summary>
    /// The float is converted to decimal first. That cast throws OverflowException for NaN,
    /// infinity or values out of decimal range.
    /// </summary>
    public static string Stored(this float f, int decimalPlaces, string isoCodeComplete)
    {
      return Stored((decimal)f, decimalPlaces, isoCodeComplete);
    }

    public static string Stored(this decimal d, int decimalPlaces, string isoCodeComplete)
    {
      if (decimalPlaces < 0)
      {
        decimalPlaces = 0;
      }
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          break;
        }
      }
      // For example, 1234.5m with 2 places under InvariantCulture gives "1,234.50".
      return d.ToString(formatPrefix + decimalPlaces.ToString(), culture);
    }

    public static bool ToDecimal(string culturizedDecimalString, string isoCodeComplete, out decimal decimalValue, out int decimalPlaces)
    {
      try
      {
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        foreach (var item in LanguageManager.Instance.Languages)
        {
          if (item.ISOCodeComplete == isoCodeComplete)
          {
            culture = item.Culture;
            break;
          }
        }
        // NumberStyles.Any also accepts currency symbols, group separators, exponents and
        // parentheses. A null string makes TryParse return false.
        if (decimal.TryParse(culturizedDecimalString, NumberStyles.Any, culture, out decimalValue))
        {
          // Counts every character after the first decimal separator, including any trailing
          // symbols. For example, "1,25" in a comma-decimal culture gives 4 - 1 - 1 = 2.
          var decimalSeparatorIndex = culturizedDecimalString.IndexOf(culture.NumberFormat.NumberDecimalSeparator);
          if (decimalSeparatorIndex >= 0)
          {
            decimalPlaces = culturizedDecimalString.Length - decimalSeparatorIndex - 1;
          }
          else
          {
            decimalPlaces = 0;
          }
          return true;
        }
      }
      catch
      {
        //Do nothing
      }
      // Reached when parsing fails or when the lookup or parsing throws. Both outputs are then
      // zero.
      decimalValue = 0;
      decimalPlaces = 0;
      return false;
    }
  }
}
