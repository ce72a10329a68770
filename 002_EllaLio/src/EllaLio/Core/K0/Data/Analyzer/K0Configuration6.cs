/*
 * Turns a raw byte image into a typed configuration record, exposes its analysis and report byte
 * lists, and builds the labelled item lists that a selection control can bind to. On the
 * byte-array path, the constructor decodes the bytes with FromRawByte and then normalises both
 * lists, so only in-range ids stay at the front and the rest is padded with the DUMMY id.
 * ToRawByte encodes the current record again, and Copy round-trips through it. The static
 * AnalysisListTrans and ReportsListTrans build one entry per enum member with a translated label;
 * gas entries get their label from the report strings manager. When asked, they filter the entries
 * by which sensors AnalyzerDataProvider reports as enabled. The serialization constructor decodes
 * the stored bytes but skips the normalising step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Report;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K0.Data.Analyzer {
  /// <summary>
  /// Deserialization goes through the constructor that takes SerializationInfo and reads a byte
  /// array stored under the "ro" key.
  /// </summary>
  [Serializable]
  public class K0Configuration6 : Configuration6, ISerializable {
    /// <summary>
    /// Decoded record behind every property and method. The list getters hand out its arrays
    /// directly, and ToRawByte encodes it back to bytes, so any change made through AnalysisList or
    /// ReportList shows up in the next ToRawByte or Copy.
    /// </summary>
    private K0DataStructs.CONFIGURATION_6 _config_6;


    /// <summary>
    /// Leaves _config_6 at its default value, so nothing is decoded and neither list is normalised.
    /// Being private, it cannot be used to build an instance from outside.
    /// </summary>
    private K0Configuration6() {

    }
    /// <summary>
    /// Decoding must come first, because both Fill methods read the lists that FromRawByte has just
    /// placed into _config_6. After these calls each list keeps its decoded length, holds only ids
    /// below the matching MAX value at the front, and is padded with DUMMY.
    /// </summary>
    public K0Configuration6(byte[] rawData) {
      _config_6 = FromRawByte<K0DataStructs.CONFIGURATION_6>(rawData);
      FillAnalysisList();
      FillReportsList();
    }
    /// <summary>
    /// Decodes the bytes stored under "ro" the same way as the byte-array constructor, but does not
    /// call FillAnalysisList or FillReportsList. Lists restored this way keep their stored order,
    /// including any ids at or above MAX.
    /// </summary>
    public K0Configuration6(SerializationInfo info, StreamingContext ctxt) {
      var rawData = (byte[])info.GetValue("ro", typeof(byte[]));
      _config_6 = FromRawByte<K0DataStructs.CONFIGURATION_6>(rawData);
    }
    /// <summary>
    /// The getter returns the record's own array, not a copy, so writing an element through it
    /// changes the configuration in place. The setter ignores null and keeps the current list;
    /// otherwise it allocates a fresh array as long as the value and copies into it. The stored
    /// length can therefore change, and later writes to the caller's array do not reach the record.
    /// The setter does not filter out-of-range ids.
    /// </summary>
    public override byte[] AnalysisList {
      get { return _config_6.analysis_list; }
      set {
        if (value != null) {
          _config_6.analysis_list = new byte[value.Count()];
          Array.Copy(value, _config_6.analysis_list, value.Count());
        }
      }
    }
    /// <summary>
    /// Behaves like AnalysisList for the report list: the getter exposes the live array, a null
    /// value is ignored, and any other value is copied into a new array of its own length with no
    /// range check.
    /// </summary>
    public override byte[] ReportList {
      get { return _config_6.report_list; }
      set {
        if (value != null) {
          _config_6.report_list = new byte[value.Count()];
          Array.Copy(value, _config_6.report_list, value.Count());
        }
      }
    }
    /// <summary>
    /// Compacts the analysis list in place while keeping its length. Ids at or above
    /// ANALYSIS_LIST_MAX are dropped, the kept ids move to the front in their original order, and
    /// the freed tail is filled with ANALYSIS_LIST_DUMMY. Example: with MAX written as M, a list
    /// [3, M+2, 5, M] of length 4 becomes [3, 5, DUMMY, DUMMY]. A null list is left null.
    /// </summary>
    private void FillAnalysisList() {
      //save rawdata
      if (_config_6.analysis_list != null) {
        // Reads come from this copy while a fresh array is written, so writing the compacted ids
        // never overwrites a source id that has not been read yet.
        var oldList = new byte[_config_6.analysis_list.Length];
        Array.Copy(_config_6.analysis_list, oldList, _config_6.analysis_list.Length);

        //create new arry
        _config_6.analysis_list = new byte[oldList.Length];
        //copy old values
        int count = 0;
        // count only advances when an id is kept, so it can never pass the array length, and kept
        // ids keep their relative order.
        foreach (var e in oldList) {
          // The comparison is on byte values, so the MAX member itself is dropped along with
          // anything above it.
          if (e >= (byte)ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX)
            continue;
          _config_6.analysis_list[count++] = e;
        }
        //fill remainig values
        for (; count < _config_6.analysis_list.Length; count++) {
          // Pads every slot from the first unused index to the end, so the list length stays as
          // decoded. If every id was kept, this loop does not run.
          _config_6.analysis_list[count] = (byte)ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY;
        }
      }
    }
    /// <summary>
    /// Applies the same compact-and-pad rule to the report list against REPORT_LIST_MAX, padding
    /// with REPORT_LIST_DUMMY. Example: with MAX written as R, [R+1, 2, 7] becomes [2, 7, DUMMY]. A
    /// null list is left null.
    /// </summary>
    private void FillReportsList() {
      //save rawdata
      if (_config_6.report_list != null) {
        // As in FillAnalysisList, the source ids are read from this copy while the fresh array is
        // filled.
        var oldList = new byte[_config_6.report_list.Length];
        Array.Copy(_config_6.report_list, oldList, _config_6.report_list.Length);

        //create new arry
        _config_6.report_list = new byte[oldList.Length];

        //copy old values
        int count = 0;
        foreach (var e in oldList) {
          // The byte id is widened to int and compared with the MAX value, so both MAX and
          // anything above it are skipped.
          if (e >= (int)REPORT_LIST_ENUM.REPORT_LIST_MAX)
            continue;
          _config_6.report_list[count++] = e;
        }
        //fill remainig values
        for (; count < _config_6.report_list.Length; count++) {
          // Fills the rest of the list after the last kept id, keeping the list at its decoded
          // length.
          _config_6.report_list[count] = (byte)REPORT_LIST_ENUM.REPORT_LIST_DUMMY;
        }
      }
    }

    /// <summary>
    /// Builds the copy by encoding this record to bytes and decoding them through the byte-array
    /// constructor. The copy therefore shares no arrays with this instance, and its lists pass
    /// through FillAnalysisList and FillReportsList again.
    /// </summary>
    public override Configuration6 Copy() {
      return new K0Configuration6(this.ToRawByte());
    }

    /// <summary>
    /// Encodes the current _config_6, including any changes made through the list setters or
    /// through arrays returned by the getters.
    /// </summary>
    public override byte[] ToRawByte() {
      return ToRawByte(_config_6);
    }

    /// <summary>
    /// Builds one EnumTrans per analysis id in a fixed order: Empty first, the measurements next,
    /// and MAX and DUMMY last. Each label starts from a LanguageManager translation and is then
    /// adjusted by TransAnalysisListEnum. With onlyValid set, AnalyzerList filters the list. That
    /// filter rejects Empty, MAX and DUMMY, so those entries appear only in the unfiltered list.
    /// </summary>
    public static IEnumerable<object> AnalysisListTrans(K0ReportStringsManager rsm, Configuration5 cfg5, List<Sensor> sensors, bool onlyValid) {
      List<object> analysisTrans = new List<object>();

      // Every entry goes through TransAnalysisListEnum, which may keep, extend or replace the
      // starting translation depending on the id.
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Empty, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));

      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2, Trans = LanguageManager.Instance.GetTranslation("O2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2, Trans = LanguageManager.Instance.GetTranslation("CO2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda, Trans = LanguageManager.Instance.GetTranslation("Lambda") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir, Trans = LanguageManager.Instance.GetTranslation("Excessair") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue, Trans = LanguageManager.Instance.GetTranslation("FlueT") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair, Trans = LanguageManager.Instance.GetTranslation("AirT") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT, Trans = LanguageManager.Instance.GetTranslation("dT") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs, Trans = LanguageManager.Instance.GetTranslation("Qs") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es, Trans = LanguageManager.Instance.GetTranslation("Es") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec, Trans = LanguageManager.Instance.GetTranslation("Ec") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et, Trans = LanguageManager.Instance.GetTranslation("Et") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV, Trans = LanguageManager.Instance.GetTranslation("Qshhv") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV, Trans = LanguageManager.Instance.GetTranslation("Qthhv") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV, Trans = LanguageManager.Instance.GetTranslation("Eshhv") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV, Trans = LanguageManager.Instance.GetTranslation("Echhv") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV, Trans = LanguageManager.Instance.GetTranslation("Ethhv") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2, Trans = LanguageManager.Instance.GetTranslation("Ppm2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3, Trans = LanguageManager.Instance.GetTranslation("Ppm3") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4, Trans = LanguageManager.Instance.GetTranslation("Ppm4") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx, Trans = LanguageManager.Instance.GetTranslation("NOx") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm2RefO2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm3RefO2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm4RefO2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2, Trans = LanguageManager.Instance.GetTranslation("NOxRefO2") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft, Trans = LanguageManager.Instance.GetTranslation("Draft") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI, Trans = LanguageManager.Instance.GetTranslation("CO Inst.") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO, Trans = LanguageManager.Instance.GetTranslation("COAuto") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2, Trans = LanguageManager.Instance.GetTranslation("COAutoRefO2") }, rsm, cfg5, sensors));
      // ANALYSIS_LIST_P uses the same translation key as ANALYSIS_LIST_Draft, so both entries
      // start with the same label text.
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P, Trans = LanguageManager.Instance.GetTranslation("Draft") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm, Trans = LanguageManager.Instance.GetTranslation("NOx_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("NOxRefO2_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT, Trans = LanguageManager.Instance.GetTranslation("U-CO") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas2_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas3_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas4_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas2RefO2_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas3RefO2_ppm") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas4RefO2_ppm") }, rsm, cfg5, sensors));
      // Listing MAX and DUMMY gives a matching entry, labelled with the "-" key, to any stored
      // slot that holds one of these ids, including the padding written by FillAnalysisList.
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));
      analysisTrans.Add(TransAnalysisListEnum(new EnumTrans<ANALYSIS_LIST_ENUM>() { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));

      // Where is deferred, so AnalyzerList, and with it the sensor state in AnalyzerDataProvider,
      // is checked each time the result is enumerated, not when this method returns. Each item is
      // cast back to EnumTrans<ANALYSIS_LIST_ENUM> to read its id.
      if (onlyValid) return analysisTrans.Where(x => AnalyzerList((ANALYSIS_LIST_ENUM)((EnumTrans<ANALYSIS_LIST_ENUM>)x).Enum));

      // Without filtering, the full list is returned, with every entry in its fixed order.
      return analysisTrans;
    }

    /// <summary>
    /// Changes the given entry in place and returns it. Qs, Es, Ec and Et get "/" plus the
    /// translation of "Ln" plus ")" appended; the five HHV ids get the same ending built from "Hs".
    /// For example, a starting label T becomes T + "/" + translation("Ln") + ")". Every gas and NOx
    /// id has its label replaced by the report strings manager, so the caller's key is discarded.
    /// All other ids keep their starting label.
    /// </summary>
    private static EnumTrans<ANALYSIS_LIST_ENUM> TransAnalysisListEnum(EnumTrans<ANALYSIS_LIST_ENUM> etr, K0ReportStringsManager rsm, Configuration5 cfg5, List<Sensor> sensors) {
      switch (etr.Enum) {
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
          // The appended text ends with ")" but adds no opening bracket of its own, so the
          // starting translation decides how the finished label reads.
          etr.Trans = (String)etr.Trans + "/" + LanguageManager.Instance.GetTranslation("Ln") + ")";
          break;
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
          etr.Trans = (String)etr.Trans + "/" + LanguageManager.Instance.GetTranslation("Hs") + ")";
          break;

        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
          // Analysis ids are first converted to report ids with Analysis2Report, and GetLabel then
          // takes that report id as a byte together with cfg5 and the sensor list.
          etr.Trans = rsm.GetLabel((byte)K0DataStructsFunctions.Analysis2Report((ANALYSIS_LIST_ENUM)etr.Enum), cfg5, sensors);
          break;

      }
      return etr;
    }
    /// <summary>
    /// Decides which analysis ids stay when onlyValid is set. Fixed measurements, including the two
    /// COAUTO ids, always pass. Gas 2, 3 and 4 and NOx pass only while the matching sensor slot is
    /// enabled, as reported by AnalyzerDataProvider. Empty, MAX, DUMMY and any id not listed fall
    /// to the default and are rejected.
    /// </summary>
    private static bool AnalyzerList(ANALYSIS_LIST_ENUM id) {
      switch (id) {
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT:
          return true;

        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
          // All four Gas2 variants depend on the same slot, so switching that sensor off hides all
          // four together. Gas3 and Gas4 below follow the same pattern.
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS2_INDEX);
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS3_INDEX);
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS4_INDEX);
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
        case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
          // Unlike the other gas cases, the NOx slot index comes from K0Configuration5 rather than
          // Configuration5.
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(K0Configuration5.GASNOx_INDEX);

        default:
          return false;
      }
    }


    /// <summary>
    /// Works like AnalysisListTrans but over report ids. It adds Smoke, COmax, Tflow, Pgas, Pitot,
    /// ThermalPower and I_ion, which have no analysis counterpart. cfg2 is only passed to the
    /// onlyValid filter, where it decides whether Pitot is shown; labels are built from rsm, cfg5
    /// and sensors alone.
    /// </summary>
    public static IEnumerable<object> ReportsListTrans(K0ReportStringsManager rsm, Configuration02 cfg2, Configuration5 cfg5, List<Sensor> sensors, bool onlyValid) {
      List<object> reportsTrans = new List<object>();

      // Empty comes first and MAX and DUMMY come last, matching the analysis list, so padded slots
      // in a stored report list still find an entry.
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Empty, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));

      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_GasO2, Trans = LanguageManager.Instance.GetTranslation("O2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_GasCO2, Trans = LanguageManager.Instance.GetTranslation("CO2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Lambda, Trans = LanguageManager.Instance.GetTranslation("Lambda") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_ExcAir, Trans = LanguageManager.Instance.GetTranslation("Excessair") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflue, Trans = LanguageManager.Instance.GetTranslation("FlueT") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tair, Trans = LanguageManager.Instance.GetTranslation("AirT") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_dT, Trans = LanguageManager.Instance.GetTranslation("dT") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs, Trans = LanguageManager.Instance.GetTranslation("Qs") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Es, Trans = LanguageManager.Instance.GetTranslation("Es") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec, Trans = LanguageManager.Instance.GetTranslation("Ec") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Et, Trans = LanguageManager.Instance.GetTranslation("Et") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV, Trans = LanguageManager.Instance.GetTranslation("Qshhv") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV, Trans = LanguageManager.Instance.GetTranslation("Qthhv") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Es_HHV, Trans = LanguageManager.Instance.GetTranslation("Eshhv") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV, Trans = LanguageManager.Instance.GetTranslation("Echhv") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Et_HHV, Trans = LanguageManager.Instance.GetTranslation("Ethhv") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2, Trans = LanguageManager.Instance.GetTranslation("Ppm2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3, Trans = LanguageManager.Instance.GetTranslation("Ppm3") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4, Trans = LanguageManager.Instance.GetTranslation("Ppm4") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx, Trans = LanguageManager.Instance.GetTranslation("NOx") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm2RefO2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm3RefO2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2, Trans = LanguageManager.Instance.GetTranslation("Ppm4RefO2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2, Trans = LanguageManager.Instance.GetTranslation("NOxRefO2") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Draft, Trans = LanguageManager.Instance.GetTranslation("Draft") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Smoke, Trans = LanguageManager.Instance.GetTranslation("Smoke") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_COmax, Trans = LanguageManager.Instance.GetTranslation("COMax") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflow, Trans = LanguageManager.Instance.GetTranslation("FlowMedT") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Pgas, Trans = LanguageManager.Instance.GetTranslation("MediaGasP") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Pitot, Trans = LanguageManager.Instance.GetTranslation("MediaPitotP") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_ThermalPower, Trans = LanguageManager.Instance.GetTranslation("CaldPower") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_I_ion, Trans = LanguageManager.Instance.GetTranslation("Current") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_PI, Trans = LanguageManager.Instance.GetTranslation("COInstr") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTO, Trans = LanguageManager.Instance.GetTranslation("COAuto") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2, Trans = LanguageManager.Instance.GetTranslation("COAutoRefO2") }, rsm, cfg5, sensors));
      // REPORT_LIST_P uses the same "Draft" key as REPORT_LIST_Draft.
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_P, Trans = LanguageManager.Instance.GetTranslation("Draft") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm, Trans = LanguageManager.Instance.GetTranslation("NOx_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("NOxRefO2_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_CO_EXT, Trans = LanguageManager.Instance.GetTranslation("U-CO") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas2_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas3_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas4_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas2RefO2_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas3RefO2_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Gas4RefO2_ppm") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_MAX, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));
      reportsTrans.Add(TransReportsListEnum(new EnumTrans<REPORT_LIST_ENUM>() { Enum = REPORT_LIST_ENUM.REPORT_LIST_DUMMY, Trans = LanguageManager.Instance.GetTranslation("-") }, rsm, cfg5, sensors));

      // The filter is deferred, like the one in AnalysisListTrans, so ReportsList reads sensor
      // state, CO-auto state and the cfg2 captured here only when the result is enumerated.
      if (onlyValid) return reportsTrans.Where(x => ReportsList((REPORT_LIST_ENUM)((EnumTrans<REPORT_LIST_ENUM>)x).Enum, cfg2));

      return reportsTrans;
    }
    /// <summary>
    /// Follows the same three label rules as TransAnalysisListEnum. Because the id is already a
    /// report id, it is cast straight to byte for GetLabel, with no Analysis2Report mapping.
    /// </summary>
    private static EnumTrans<REPORT_LIST_ENUM> TransReportsListEnum(EnumTrans<REPORT_LIST_ENUM> etr, K0ReportStringsManager rsm, Configuration5 cfg5, List<Sensor> sensors) {
      switch (etr.Enum) {
        case REPORT_LIST_ENUM.REPORT_LIST_Qs:
        case REPORT_LIST_ENUM.REPORT_LIST_Es:
        case REPORT_LIST_ENUM.REPORT_LIST_Ec:
        case REPORT_LIST_ENUM.REPORT_LIST_Et:
          etr.Trans = (String)etr.Trans + "/" + LanguageManager.Instance.GetTranslation("Ln") + ")";
          break;
        case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
          etr.Trans = (String)etr.Trans + "/" + LanguageManager.Instance.GetTranslation("Hs") + ")";
          break;

        case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
        case REPORT_LIST_ENUM.REPORT_LIST_NOx:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:

          // The case labels run straight into this assignment, so all sixteen gas and NOx ids
          // share it.
          etr.Trans = rsm.GetLabel((byte)etr.Enum, cfg5, sensors);
          break;

      }
      return etr;
    }
    /// <summary>
    /// Report version of AnalyzerList. Fixed measurements pass, and Pgas passes while Pitot does
    /// not. The gas and NOx slots are gated by sensor enablement. Pitot is shown only when
    /// cfg2.Pitot equals 1, and the COAUTO ids only when CheckCOAuto returns true. Empty, MAX,
    /// DUMMY and anything not listed are rejected.
    /// </summary>
    private static Boolean ReportsList(REPORT_LIST_ENUM id, Configuration02 cfg2) {
      switch (id) {
        case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
        case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
        case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
        case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
        case REPORT_LIST_ENUM.REPORT_LIST_Tair:
        case REPORT_LIST_ENUM.REPORT_LIST_dT:
        case REPORT_LIST_ENUM.REPORT_LIST_Qs:
        case REPORT_LIST_ENUM.REPORT_LIST_Es:
        case REPORT_LIST_ENUM.REPORT_LIST_Ec:
        case REPORT_LIST_ENUM.REPORT_LIST_Et:
        case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
        case REPORT_LIST_ENUM.REPORT_LIST_Draft:
        case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
        case REPORT_LIST_ENUM.REPORT_LIST_COmax:
        case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
        case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
        case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
        case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
        case REPORT_LIST_ENUM.REPORT_LIST_PI:
        case REPORT_LIST_ENUM.REPORT_LIST_P:
        case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
          return true;
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS2_INDEX);
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS3_INDEX);
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(Configuration5.GAS4_INDEX);
        case REPORT_LIST_ENUM.REPORT_LIST_NOx:
        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
        case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
          return AnalyzerDataProvider.AnalyzerData.SensorEnabled(K0Configuration5.GASNOx_INDEX);
        case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
          // With a null cfg2 this gives a null byte?, and comparing null with 1 is false, so Pitot
          // is hidden rather than throwing. Example: Pitot 1 shows the entry, while 0 or 2 hide
          // it.
          byte? pitot = cfg2?.Pitot;
          int btn = 1;
          return pitot == btn;
        case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
        case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
          // In the analysis filter the COAUTO ids always pass, but here they depend on the
          // analyzer's CO-auto check, so the two lists can differ for the same ids.
          return AnalyzerDataProvider.AnalyzerData.CheckCOAuto();
        default:
          return false;
      }


    }
  }
}
