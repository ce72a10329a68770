/*
 * Converts data-logger modes both ways between the universal e_DataLoggerModesU enum and the
 * Chemist DATA_LOGGER_MODE_ENUM. Five modes map one to one: manual, UNI 10389, datalogger,
 * attestation and BImSchV. Any other value falls to a default and is reported through the err
 * callback, which may be null.
 */
using EllaLio.Core.Data.Analyzer;
using System;
using System.Linq;

namespace EllaLio.Extensions
{
  /// <summary>
  /// Extensions because the old Chemist uses a different class
  /// </summary>
  public static class ChemistExtensions
  {
    /// <summary>
    /// Converters to chemist datalogger modes
    /// </summary>
    /// <param name="chemistMode">This chemist datalogger mode</param>
    /// <param name="err">Error handling</param>
    /// <returns></returns>
    public static DATA_LOGGER_MODE_ENUM ToChemistDLModeEnum(this e_DataLoggerModesU chemistMode, Action<string> err)
    {
      // err is invoked only on the default branch; mapped values return silently.
      switch (chemistMode)
      {
        case e_DataLoggerModesU.DATA_LOGGER_MANUAL:
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL;
        case e_DataLoggerModesU.DATA_LOGGER_UNI10389:
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389;
        case e_DataLoggerModesU.DATA_LOGGER_DATALOGGER:
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER;
        case e_DataLoggerModesU.DATA_LOGGER_ATESTATION:
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION;
        case e_DataLoggerModesU.DATA_LOGGER_BImSchV:
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV;
        default:
          // Unmapped universal modes, such as UNI 10389-2 or snapshot, become
          // DATA_LOGGER_DATALOGGER, which the message calls AUTO.
          err?.Invoke(string.Format("Warning. Defaulting {0} to AUTO !!!", chemistMode));
          return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER;
      }
    }

    /// <summary>
    /// Converters from chemist datalogger modes
    /// </summary>
    /// <param name="cMode">This chemist datalogger mode</param>
    /// <param name="err">Error handling</param>
    /// <returns></returns>
    public static e_DataLoggerModesU ToUniversalDlModeEnum(this DATA_LOGGER_MODE_ENUM cMode, Action<string> err)
    {
      switch (cMode)
      {
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
          return e_DataLoggerModesU.DATA_LOGGER_DATALOGGER;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
          return e_DataLoggerModesU.DATA_LOGGER_UNI10389;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL:
          return e_DataLoggerModesU.DATA_LOGGER_MANUAL;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION:
          return e_DataLoggerModesU.DATA_LOGGER_ATESTATION;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
          return e_DataLoggerModesU.DATA_LOGGER_BImSchV;
        default:
          // Unmapped Chemist modes become DATA_LOGGER_MANUAL. Because the two defaults differ, an
          // unmapped mode can't make a round trip: universal snapshot turns into
          // DATA_LOGGER_DATALOGGER and comes back as datalogger, not snapshot.
          err?.Invoke(string.Format("Warning. Defaulting {0} to MANUAL !!!", cMode));
          return e_DataLoggerModesU.DATA_LOGGER_MANUAL;
      }
    }
  }
}
