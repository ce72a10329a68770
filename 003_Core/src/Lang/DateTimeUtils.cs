/*
 * Formats and parses dates, times and durations for a language chosen by its complete ISO code.
 * Each method scans LanguageManager.Instance.Languages for the first entry whose ISOCodeComplete
 * equals the given code, and takes that entry's Culture and ID. With no match, the method keeps
 * InvariantCulture and LanguageManager.DEFAULT_LANGUAGE_ID. Methods with force flags check them
 * before the language, and the day-first or 24-hour flag is checked before the month-first or
 * 12-hour flag. Without flags, only e_Languages.English gets month-first dates and 12-hour times.
 * The pattern-returning methods give the same order that the matching formatting and parsing
 * methods use.
 */
using MITEVEX.Lang.Core;
using System;
using System.Globalization;
using System.Text;

namespace MITEVEX.Lang
{
  public static class DateTimeUtils
  {
    /// <summary>
    /// Joins the culture's short date pattern and long time pattern with one space, so the layout
    /// follows that culture entirely. For example, en-US gives something like "3/4/2024 2:05:09
    /// PM".
    /// </summary>
    public static String ToDateTimeString(this DateTime dateTime, String isoCodeComplete)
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
      return dateTime.ToString(culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.LongTimePattern, culture);
    }

    public static String ToShortDateString(this DateTime date, String isoCodeComplete)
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
      return date.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
    }

    /// <summary>
    /// Returns an order token rather than a .NET pattern. If both force flags are true, forceDDMM
    /// is tested first, so the result is "dd_mm_yyyy".
    /// </summary>
    public static string DateFormatString(string isoCodeComplete, bool forceDDMM = false, bool forceMMDD = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (forceDDMM)
      {
        return "dd_mm_yyyy";
      }
      if (forceMMDD)
      {
        return "mm_dd_yyyy";
      }
      if (currentLangId == e_Languages.English)
      {
        return "mm_dd_yyyy";
      }
      return "dd_mm_yyyy";
    }


    /// <summary>
    /// Tries patterns in a cascade and falls through whenever a parse fails. With English and
    /// "13/04/2024", "MM/dd/yyyy" fails because 13 is not a month, and the final "dd/MM/yyyy"
    /// attempt yields 13 April. A forced pattern that fails also falls through to the
    /// language-based attempts.
    /// </summary>
    public static DateTime DateFormatParse(string date, string isoCodeComplete, bool forceDDMM = false, bool forceMMDD = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      DateTime res;
      if (forceDDMM)
      {
        if (DateTime.TryParseExact(date, "dd/MM/yyyy", culture, DateTimeStyles.None, out res))
        {
          return res;
        }
      }
      if (forceMMDD)
      {
        if (DateTime.TryParseExact(date, "MM/dd/yyyy", culture, DateTimeStyles.None, out res))
        {
          return res;
        }
      }
      if (currentLangId == e_Languages.English)
      {
        if (DateTime.TryParseExact(date, "MM/dd/yyyy", culture, DateTimeStyles.None, out res))
        {
          return res;
        }
      }
      // The outcome of this last attempt is not checked. When it fails, res holds
      // default(DateTime), which is DateTime.MinValue, and that value is returned.
      DateTime.TryParseExact(date, "dd/MM/yyyy", culture, DateTimeStyles.None, out res);
      return res;
    }

    /// <summary>
    /// force24h ignores cutSeparator. cutSeparator only chooses between two forms: an unquoted ':',
    /// which .NET replaces with the culture's time separator, and a quoted ':', which always stays
    /// a colon.
    /// </summary>
    public static string TimeFormatString(string isoCodeComplete, bool force24h = false, bool force12h = false, bool cutSeparator = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (force24h)
      {
        return "HH':'mm";
      }
      if (force12h)
      {
        return cutSeparator ? "hh:mm tt" : "hh':'mm tt";
      }
      if (currentLangId == e_Languages.English)
      {
        return cutSeparator ? "hh:mm tt" : "hh':'mm tt";
      }
      return "HH':'mm";
    }

    /// <summary>
    /// An unquoted '/' in these patterns becomes the culture's date separator. For example, 4 March
    /// 2024 under de-DE gives "04.03.2024". With extendedYear false under English, the same date
    /// gives "03/04/24".
    /// </summary>
    public static string ToDateString(this DateTime date, string isoCodeComplete, bool forceDDMM = false, bool forceMMDD = false, Boolean extendedYear = true)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (forceDDMM)
      {
        if (!extendedYear)
        {
          return date.ToString("dd/MM/yy", culture);
        }
        return date.ToString("dd/MM/yyyy", culture);
      }
      if (forceMMDD)
      {
        if (!extendedYear)
        {
          return date.ToString("MM/dd/yy", culture);
        }
        return date.ToString("MM/dd/yyyy", culture);
      }
      if (currentLangId == e_Languages.English)
      {
        if (!extendedYear)
        {
          return date.ToString("MM/dd/yy", culture);
        }
        return date.ToString("MM/dd/yyyy", culture);
      }
      if (!extendedYear)
      {
        return date.ToString("dd/MM/yy", culture);
      }
      return date.ToString("dd/MM/yyyy", culture);
    }

    public static String ToLongTimeString(this DateTime time, String isoCodeComplete)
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
      return time.ToString(culture.DateTimeFormat.LongTimePattern, culture);
    }

    public static String ToShortTimeString(this DateTime time, String isoCodeComplete)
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
      return time.ToString(culture.DateTimeFormat.ShortTimePattern, culture);
    }

    /// <summary>
    /// Uses the same pattern choice as TimeFormatString but applies it directly. The 12-hour form
    /// pads the hour to two digits, so 21:05 gives "09:05 PM" under an English culture.
    /// </summary>
    public static String ToShortHourString(this DateTime time, String isoCodeComplete, Boolean forceFormat24h = false, Boolean forceFormat12h = false, Boolean cutSeparator = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (forceFormat24h)
      {
        return time.ToString("HH':'mm", culture);
      }
      if (forceFormat12h)
      {
        return cutSeparator ? time.ToString("hh:mm tt", culture) : time.ToString("hh':'mm tt", culture);
      }
      if (currentLangId == e_Languages.English)
      {
        return cutSeparator ? time.ToString("hh:mm tt", culture) : time.ToString("hh':'mm tt", culture);
      }
      return time.ToString("HH':'mm", culture);
    }

    /// <summary>
    /// Reverses ToShortHourString. ParseExact throws FormatException on text that does not match,
    /// instead of returning a default. "h" accepts "9:05 PM" as well as "09:05 PM". Because the
    /// patterns hold no date part, the result carries the current date.
    /// </summary>
    public static DateTime ToShortHour(this String time, String isoCodeComplete, Boolean forceFormat24h = false, Boolean forceFormat12h = false, Boolean cutSeparator = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (forceFormat24h)
      {
        // "\\:" escapes the colon so it must appear literally in the input, whatever the culture's
        // time separator is.
        return DateTime.ParseExact(time, "HH\\:mm", culture);
      }
      if (forceFormat12h)
      {
        return cutSeparator ? DateTime.ParseExact(time, "h:mm tt", culture)
          : DateTime.ParseExact(time, "h\\:mm tt", culture);
      }
      if (currentLangId == e_Languages.English)
      {
        return cutSeparator ? DateTime.ParseExact(time, "h:mm tt", culture)
                : DateTime.ParseExact(time, "h\\:mm tt", culture);
      }
      return DateTime.ParseExact(time, "HH\\:mm", culture);
    }

    /// <summary>
    /// The 24-hour output has no separator at all, so 14:05 gives "1405". The 12-hour output
    /// matches ToShortHourString.
    /// </summary>
    public static String ToShortHourMinutesString(this DateTime time, String isoCodeComplete, Boolean forceFormat24h = false,
                                                  Boolean forceFormat12h = false, Boolean cutSeparator = false)
    {
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      var culture = System.Globalization.CultureInfo.InvariantCulture;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          culture = item.Culture;
          currentLangId = item.ID;
          break;
        }
      }
      if (forceFormat24h)
      {
        return time.ToString("HHmm", culture);
      }
      if (forceFormat12h)
      {
        return cutSeparator ? time.ToString("hh:mm tt", culture) : time.ToString("hh':'mm tt", culture);
      }
      if (currentLangId == e_Languages.English)
      {
        return cutSeparator ? time.ToString("hh:mm tt", culture) : time.ToString("hh':'mm tt", culture);
      }
      return time.ToString("HHmm", culture);
    }

    /// <summary>
    /// Si basa sulla lingua specificata per capire se utilizzare hh o HH
    /// </summary>
    public static bool SystemTimeFormat24h(String isoCodeComplete)
    {
      // Returns false only when the matched language ID is e_Languages.English. For an unmatched
      // code, the answer depends on how DEFAULT_LANGUAGE_ID compares to English.
      var currentLangId = LanguageManager.DEFAULT_LANGUAGE_ID;
      foreach (var item in LanguageManager.Instance.Languages)
      {
        if (item.ISOCodeComplete == isoCodeComplete)
        {
          currentLangId = item.ID;
          break;
        }
      }
      if (currentLangId == e_Languages.English)
      {
        return false;
      }
      return true;
    }

    public static String TimeSpanToString(TimeSpan ts)
    {
      var res = new StringBuilder("");
      // The loop body returns on its first pass, so it works as a single check. The test is
      // strictly greater than 730 days, so exactly 730 days is still written in days. Years come
      // from integer division: 800 days gives 800/365 = 2, with a leading space.
      var tmpDays = ts.TotalDays;
      var intConst = 365 * 2;
      while (tmpDays > intConst)//Se ci sono anni fa il conto in anni per non avere numeri di giorni troppo lunghi
      {
        res.Append(" " + (ts.Days / 365).ToString() + " " + LanguageManager.Instance[3280, false]); // 3280 - anni
        return res.ToString();
      }
      // Components equal to zero are skipped, and each written part ends with a space. For
      // example, 1 day and 5 minutes gives "1 " + days text + " 5 " + minutes text + " ".
      if (ts.Days > 0)
      {
        res.Append((ts.Days).ToString() + " " + LanguageManager.Instance[3275, false] + " "); // 3275 - giorni
      }
      if (ts.Hours > 0)
      {
        res.Append((ts.Hours).ToString() + " " + LanguageManager.Instance[3276, false] + " "); // 3276 - ore
      }
      if (ts.Minutes > 0)
      {
        res.Append((ts.Minutes).ToString() + " " + LanguageManager.Instance[3277, false] + " "); // 3277 - minuti
      }
      if (ts.Seconds > 0)
      {
        res.Append((ts.Seconds).ToString() + " " + LanguageManager.Instance[3278, false] + " "); // 3278 - secondi
      }
      // Nothing has been appended when days, hours, minutes and seconds are all zero or negative.
      // That covers spans under one second, which ignore milliseconds, and negative spans.
      if (res.Length == 0)
      {
        res.Append("<1s");
      }
      return res.ToString();
    }
  }
}
