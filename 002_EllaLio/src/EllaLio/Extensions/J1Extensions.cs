/*
 * Translates data-logger modes between the universal e_DataLoggerModesU enum and the J1
 * DataloggerMode, picks a J1 AnalysisType from a Chemist mode, and turns modes into display text.
 * The two mode converters are inverses for six modes. Other values fall back to Auto or manual and
 * are reported through the err callback, which may be null. ToTrans on a J1 mode first converts it
 * to the universal enum, so both overloads share one table of labels, some fixed and some
 * localized.
 */
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;
using sw.j1grpc;
using System;
using System.Linq;

namespace EllaLio.Extensions {
  /// <summary>
  /// Extensions because the old Chemist uses a different class
  /// </summary>
  public static class J1Extensions {
    /// <summary>
    /// Converters to J1 datalogger modes
    /// </summary>
    /// <param name="chemistMode">This chemist datalogger mode</param>
    /// <param name="err">Error handling</param>
    /// <returns></returns>
    public static DataloggerMode ToJ1DLModeEnum(this e_DataLoggerModesU chemistMode, Action<string> err) {
      switch (chemistMode) {
        case e_DataLoggerModesU.DATA_LOGGER_MANUAL:
          return DataloggerMode.SnapshotMeasurement;
        case e_DataLoggerModesU.DATA_LOGGER_UNI10389:
          return DataloggerMode.Uni10389_1Measurement;
        case e_DataLoggerModesU.DATA_LOGGER_DATALOGGER:
          return DataloggerMode.Auto;
        case e_DataLoggerModesU.DATA_LOGGER_ATESTATION:
          return DataloggerMode.AdeMeasurement;
        case e_DataLoggerModesU.DATA_LOGGER_SNAPSHOT:
          return DataloggerMode.GstSnapshot;
        case e_DataLoggerModesU.DATA_LOGGER_UNI10389_2:
          return DataloggerMode.Uni10389_2Measurement;
        default:
          // BImSchV and periodic have no J1 counterpart here and become Auto, matching the message
          // text.
          err?.Invoke(string.Format("Warning. Defaulting {0} to AUTO !!!", chemistMode));
          return DataloggerMode.Auto;
      }
    }

    /// <summary>
    /// Converters from J1 datalogger modes
    /// </summary>
    /// <param name="j1Mode">This J1 datalogger mode</param>
    /// <param name="err">Error handling</param>
    /// <returns></returns>
    public static e_DataLoggerModesU ToUniversalDlModeEnum(this DataloggerMode j1Mode, Action<string> err) {
      switch (j1Mode) {
        case DataloggerMode.Auto:
          return e_DataLoggerModesU.DATA_LOGGER_DATALOGGER;
        case DataloggerMode.Uni10389_1Measurement:
          return e_DataLoggerModesU.DATA_LOGGER_UNI10389;
        case DataloggerMode.GstSnapshot:
          return e_DataLoggerModesU.DATA_LOGGER_SNAPSHOT;
        case DataloggerMode.SnapshotMeasurement:
          return e_DataLoggerModesU.DATA_LOGGER_MANUAL;
        case DataloggerMode.AdeMeasurement:
          return e_DataLoggerModesU.DATA_LOGGER_ATESTATION;
        case DataloggerMode.Uni10389_2Measurement:
          return e_DataLoggerModesU.DATA_LOGGER_UNI10389_2;
        default:
          // Unlisted J1 values become DATA_LOGGER_MANUAL, which ToTrans then shows with the
          // manual-snapshot label.
          err?.Invoke(string.Format("Warning. Defaulting {0} to MANUAL !!!", j1Mode));
          return e_DataLoggerModesU.DATA_LOGGER_MANUAL;
      }
    }

    /// <summary>
    /// Only UNI 10389, BImSchV and attestation get their own analysis type; every other Chemist
    /// mode, manual and datalogger included, maps to Auto.
    /// </summary>
    public static AnalysisType ToJ1AnalysisTypeEnum(this DATA_LOGGER_MODE_ENUM chemistMode, uint recordNumber) {
      switch (chemistMode) {
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
          return AnalysisType.Uni103891;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
          return AnalysisType.BimSchV;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_ATESTATION:
          return AnalysisType.Ade;
        default:
          return AnalysisType.Auto;
      }
    }

    /// <summary>
    /// Measurement type translation
    /// </summary>
    /// <param name="dlmJ1">J1 data logger mode</param>
    /// <param name="americas">dealer id is americas</param>
    /// <param name="err">error handling</param>
    /// <returns>the Dataloggermode translation</returns>
    public static string ToTrans(this DataloggerMode dlmJ1, bool americas, Action<string> err) {
      // Example: GstSnapshot becomes DATA_LOGGER_SNAPSHOT, then the localized SNAPSHOT string. An
      // unknown J1 mode is reported once, in the first step, and then shows as manual.
      return ToTrans(ToUniversalDlModeEnum(dlmJ1, err), americas, err);
    }

    /// <summary>
    /// Measurement type translation
    /// </summary>
    /// <param name="dlm">Datalogger Mode</param>
    /// <param name="americas">dealer id is americas</param>
    /// <param name="err">error handling</param>
    /// <returns>the Dataloggermode translation</returns>
    public static string ToTrans(this e_DataLoggerModesU dlm, bool americas, Action<string> err) {
      // Standard names (UNI 10389-1, UNI 10389-2, BImSchV, AdE) are fixed text; the other modes
      // come from the language manager and follow the current culture.
      switch (dlm) {
        case e_DataLoggerModesU.DATA_LOGGER_MANUAL:
          // The wording of the manual label depends on the americas flag.
          return LangConsts.ManualSnapshot(americas); //Manual
        case e_DataLoggerModesU.DATA_LOGGER_UNI10389:
          return "UNI 10389-1";
        case e_DataLoggerModesU.DATA_LOGGER_BImSchV:
          return "BImSchV";
        case e_DataLoggerModesU.DATA_LOGGER_DATALOGGER:
          return LanguageManager.Instance[LanguageString.PARZIALIZZAZIONE_DATALOGGER];
        case e_DataLoggerModesU.DATA_LOGGER_PERIODIC:
          // Periodic is reached only through the universal overload, since no J1 mode converts to
          // it.
          return LanguageManager.Instance[LanguageString.AUTOMATICMODE];
        case e_DataLoggerModesU.DATA_LOGGER_ATESTATION:
          return "AdE";
        case e_DataLoggerModesU.DATA_LOGGER_SNAPSHOT:
          return LanguageManager.Instance[LanguageString.SNAPSHOT]; //Snapshot
        case e_DataLoggerModesU.DATA_LOGGER_UNI10389_2:
          return "UNI 10389-2";
        default:
          // An unrecognized mode shows "---", the same placeholder the QR report uses for blank
          // header fields.
          err?.Invoke(string.Format("Dataloggermode not recognized: {0}", dlm));
          return "---";
      }
    }
  }
}
