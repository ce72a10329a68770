/*
 * Turns each report list entry of a K6 analyzer into four strings for a printed report: a
 * placeholder tag, a translated label, a unit and a formatted value. Each of these comes from a
 * switch on the byte cast to REPORT_LIST_ENUM. Values and units are built with the conversion
 * helpers in K6DataStructsFunctions and DataStructsFunctions, using the units and reference oxygen
 * levels held in Configuration5. The protected bind methods fill fixed-size string grids for
 * draft, temperature, pressure, velocity and tightness. Each grid row holds a tag, a label, a unit
 * and a value column, and each grid is appended to the report's PlantMeasures. ConvertSnapToMemory
 * wraps a live DataOutput snapshot in a one-sample memory slot, so a snapshot can be reported the
 * same way as a stored sample.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using EllaLio.Core.Report;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using MEAS_TYPE_ENUM = EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM;

namespace EllaLio.Core.K6.Report
{
    /// <summary>
    /// K6 specialisation of ReportStringsManager. It overrides the per-entry string lookups and the
    /// plant-measure bindings and adds no state of its own, so every call works only on its
    /// arguments and on the LanguageManager singleton.
    /// </summary>
    public class K6ReportStringsManager : ReportStringsManager
    {
        /// <summary>
        /// Returns the template placeholder for a report list entry. Some entries reuse constants
        /// from the base class, such as TAG_T_FLUE; the rest are brace-wrapped literals. The byte
        /// is cast straight to REPORT_LIST_ENUM, so a value not listed in the switch falls through
        /// and yields the empty string.
        /// </summary>
        public override string GetTag(byte measType)
        {
            // Starts empty so any entry without a case returns "" rather than null, which callers
            // can concatenate or compare without a null check.
            var tag = "";
            switch ((REPORT_LIST_ENUM) measType)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                    tag = ReportStringsManager.TAG_02_PERC;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                    tag = ReportStringsManager.TAG_C02_PERC;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                    tag = "{Lambda}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                    tag = "{Eccesso Aria}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                    tag = ReportStringsManager.TAG_T_FLUE;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                    tag = ReportStringsManager.TAG_T_AIR;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_dT:
                    tag = "{T Diff}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                    tag = "{n [%]}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                    tag = "{Qa [%]}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                    tag = "{nc [%]}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    tag = "{Qc [%]}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                    tag = "{n [%](HHV)}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                    tag = "{Dispersioni [%](HHV)}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                    tag = "{Qa [%](HHV)}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                    tag = "{nc [%](HHV)}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                    tag = "{Qc [%](HHV)}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                    tag = "{Gas 1}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                    tag = "{Gas 2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                    tag = "{Gas 3}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                    tag = "{Gas 4}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                    tag = "{Gas 5}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                    tag = "{Gas 6}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                    tag = "{NOx}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                    tag = "{Gas 1 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                    tag = "{Gas 2 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                    tag = "{Gas 3 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                    tag = "{Gas 4 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                    tag = "{Gas 5 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                    tag = "{Gas 6 refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                    tag = "{NOx refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                    tag = "{Draft}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                    tag = "{Smoke}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                    tag = ReportStringsManager.TAG_CO_MAX;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                    tag = "{Anerometer}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                    tag = "{P Gas}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                    tag = "{Velocity}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                    tag = "{ThermalPower}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                    tag = "{IonCurr}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_PI:
                    tag = "{CO}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                    tag = "{CO Auto}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                    tag = "{CO Auto refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_P:
                    tag = "{Pressure}";
                    break;
                // This gives the same tag as REPORT_LIST_NOx, and REPORT_LIST_NOxRefO2_ppm below
                // repeats the tag of REPORT_LIST_NOxRefO2. A template filled by tag therefore
                // receives whichever of the two entries is bound last under that placeholder.
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                    tag = "{NOx}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                    tag = "{NOx refO2}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                    tag = "{CO EXT}";
                    break;
                // The ppm variants of the six numbered gases get their own tags with a " ppm"
                // suffix, so a template can show a raw ppm reading next to the converted one from
                // the plain Gas entries.
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                    tag = "{Gas 1 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                    tag = "{Gas 2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                    tag = "{Gas 3 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                    tag = "{Gas 4 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                    tag = "{Gas 5 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                    tag = "{Gas 6 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                    tag = "{Gas 1 refO2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                    tag = "{Gas 2 refO2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                    tag = "{Gas 3 refO2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                    tag = "{Gas 4 refO2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                    tag = "{Gas 5 refO2 ppm}";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                    tag = "{Gas 6 refO2 ppm}";
                    break;
            }

            // The result is either one of the tags above or "" for an entry this switch does not
            // list.
            return tag;
        }

        /// <summary>
        /// Builds the human-readable label for a report list entry. Most entries translate a
        /// numeric key derived from the enum value. Gas entries go through GetGasLabel with the
        /// slot index from Configuration5, and the reference-oxygen entries append the configured
        /// oxygen percentage. The sensors list is used only by the gas cases, and k1AData is not
        /// read here.
        /// </summary>
        public override string GetLabel(byte reportListEnum, Configuration5 cfg5, List<Sensor> sensors,
            K1AnalyzerData k1AData = null)
        {
            var tag = "";
            // Returns "" at once when there is no configuration, because the gas labels, the
            // appended units and the reference-oxygen percentages all read cfg5.
            if (cfg5 == null)
                return tag;

            switch ((REPORT_LIST_ENUM) reportListEnum)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                    // The translation key is the enum value plus 1800, written as a decimal
                    // string. For example, an enum value of 3 looks up the key "1803". Grouped
                    // cases therefore each get their own text even though they share this line.
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                case REPORT_LIST_ENUM.REPORT_LIST_dT:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    // The HHV entries add the translated "HHV" in parentheses after the base
                    // label. For example, a base label L becomes "L (" + translation of "HHV" +
                    // ")".
                    tag += " (" + LanguageManager.Instance.GetTranslation("HHV") + ")";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                {
                    // The false argument asks GetGasLabel for the plain label of gas slot 1. The
                    // RefO2 cases further down pass true for the same slot.
                    tag = GetGasLabel(Configuration5.GAS1_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS1_INDEX, false, cfg5, sensors);
                    // GetMU is called with the same ppm enum value, so it takes its ppm branch and
                    // the unit is appended right after " ppm" with no separator. For example, a
                    // gas label G with unit U gives "G ppmU".
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                {
                    tag = GetGasLabel(Configuration5.GAS2_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS2_INDEX, false, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                {
                    tag = GetGasLabel(Configuration5.GAS3_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS3_INDEX, false, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                {
                    tag = GetGasLabel(Configuration5.GAS4_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS4_INDEX, false, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                {
                    tag = GetGasLabel(Configuration5.GAS5_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS5_INDEX, false, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                {
                    tag = GetGasLabel(Configuration5.GAS6_INDEX, false, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS6_INDEX, false, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                    // NOx uses the computed numeric key like the combustion entries, while the
                    // reference-oxygen NOx label below is built from the literal key "{NOx}".
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                    // True selects the reference-oxygen form of the gas label for slot 1. The ppm
                    // variant in the next case adds the same " ppm" and unit suffix as the plain
                    // ppm gases.
                    tag = GetGasLabel(Configuration5.GAS1_INDEX, true, cfg5, sensors);
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS1_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                    tag = GetGasLabel(Configuration5.GAS2_INDEX, true, cfg5, sensors);
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS2_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                {
                    tag = GetGasLabel(Configuration5.GAS3_INDEX, true, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS3_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                {
                    tag = GetGasLabel(Configuration5.GAS4_INDEX, true, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS4_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                {
                    tag = GetGasLabel(Configuration5.GAS5_INDEX, true, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS5_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                {
                    tag = GetGasLabel(Configuration5.GAS6_INDEX, true, cfg5, sensors);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                {
                    tag = GetGasLabel(Configuration5.GAS6_INDEX, true, cfg5, sensors);
                    tag += " ppm";
                    tag += GetMU(reportListEnum, cfg5);
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                {
                    // The label is the translated "{NOx}", then " refO2", then the configured NOx
                    // reference oxygen with one decimal, then "%". For example, RefO2NOxDec of 3
                    // gives translation + " refO23.0%".
                    var label = LanguageManager.Instance.GetTranslation("{NOx}");
                    label += " refO2";
                    // Invariant culture keeps a dot as the decimal separator whatever the current
                    // UI language, so the percentage reads the same in every translation.
                    label += cfg5.RefO2NOxDec.ToString("0.0", CultureInfo.InvariantCulture);
                    label += "%";
                    tag = label;
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                    tag = LanguageManager.Instance.GetTranslation((1800 + reportListEnum).ToString());
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                    // From here on the labels use literal translation keys instead of the
                    // 1800-based numeric key.
                    tag = LanguageManager.Instance.GetTranslation("{Velocity}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                    tag = LanguageManager.Instance.GetTranslation("{ThermalPower}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                    // The label key "{IonC}" differs from the tag "{IonCurr}" that GetTag returns
                    // for the same entry, so the two are looked up independently.
                    tag = LanguageManager.Instance.GetTranslation("{IonC}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_PI:
                    tag = LanguageManager.Instance.GetTranslation("{CO}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                    tag = LanguageManager.Instance.GetTranslation("{CO Auto}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                {
                    // Same layout as the NOx reference label, but the percentage comes from
                    // RefO2CO, the carbon monoxide reference oxygen setting, rather than
                    // RefO2NOxDec.
                    var label = LanguageManager.Instance.GetTranslation("{CO Auto}");
                    label += " refO2";
                    label += cfg5.RefO2CO.ToString("0.0", CultureInfo.InvariantCulture);
                    label += "%";
                    tag = label;
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_P:
                    tag = LanguageManager.Instance.GetTranslation("{Pressure}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                    tag = LanguageManager.Instance.GetTranslation("{NOx ppm}");
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                {
                    // Same as the NOx reference label above, but it starts from the "{NOx ppm}"
                    // translation while still using RefO2NOxDec for the percentage.
                    var label = LanguageManager.Instance.GetTranslation("{NOx ppm}");
                    label += " refO2";
                    label += cfg5.RefO2NOxDec.ToString("0.0", CultureInfo.InvariantCulture);
                    label += "%";
                    tag = label;
                }
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                    tag = LanguageManager.Instance.GetTranslation("{CO EXT}");
                    break;
            }

            // Returns "" when cfg5 was present but the entry has no case, and the built label
            // otherwise.
            return tag;
        }

        /// <summary>
        /// Returns the unit string shown next to a report value. Most units come from
        /// K6DataStructsFunctions.F24GetMUGas with a measure type and the configuration. A few read
        /// fixed entries from the DataStructs unit tables or translate a unit key. k1AData is not
        /// read.
        /// </summary>
        public override string GetMU(byte measType, Configuration5 cfg5, K1AnalyzerData k1AData = null)
        {
            string tag = "";

            // Without a configuration every entry gets "", because the gas and pressure units
            // depend on configured gas types and unit selections.
            if (cfg5 != null)
            {
                switch ((REPORT_LIST_ENUM) measType)
                {
                    case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                        tag = LanguageManager.Instance.GetTranslation("{%}");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                        // Lambda is a pure ratio, so no unit is printed.
                        tag = "";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                        tag = LanguageManager.Instance.GetTranslation("{%}");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                    case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                    case REPORT_LIST_ENUM.REPORT_LIST_dT:
                        // Flue, air and difference temperatures all ask for the TYPE_T_TcK unit,
                        // so all three print the same configured temperature unit.
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                    case REPORT_LIST_ENUM.REPORT_LIST_Es:
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                    case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                        tag = LanguageManager.Instance.GetTranslation("{%}");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                        // The measure type for a numbered gas is read from the configuration slot,
                        // so the unit follows whatever gas is currently assigned to that slot.
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS1_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS5_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS6_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                        // Both NOx and NOx refO2 use the TYPE_NO unit. The ppm variants further
                        // down instead use a fixed ppm entry from the NO concentration table.
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_NO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS1_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS5_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS6_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_NO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                        // UnitPDraft is used as an index into MU_PRESSURE. If that lookup throws,
                        // for example when the index is past the end of the table, the catch
                        // leaves tag as "" instead of failing the whole report.
                        try
                        {
                            tag = DataStructs.MU_PRESSURE[(byte) cfg5.UnitPDraft];
                        }
                        catch
                        {
                        }

                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                        // Smoke has no unit, so tag stays "".
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                        // COmax and CO_EXT both take the first entry of MU_STANDARD_CONCENTRATION,
                        // whatever concentration unit the configuration selects.
                        tag = DataStructs.MU_STANDARD_CONCENTRATION[0];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                        // Tflow is a temperature, so it shares the TYPE_T_TcK unit with the other
                        // temperatures.
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                        try
                        {
                            // Same guarded lookup as the draft unit, but indexed by the general
                            // pressure unit UnitP.
                            tag = DataStructs.MU_PRESSURE[(byte) cfg5.UnitP];
                        }
                        catch
                        {
                        }

                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_VELOCITY_GAS, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                        tag = LanguageManager.Instance.GetTranslation("{kW}");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_Iion, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_PI:
                        tag = LanguageManager.Instance.GetTranslation("{%}");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_CO_AUTO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_CO_AUTO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_P:
                        tag = K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                        // The ppm NOx entries always print the ppm unit, matching GetValue, which
                        // returns their raw unconverted readings.
                        tag = DataStructs.MU_NO_CONCENTRATION[DataStructs.MU_NO_CONCENTRATION_PPM_INDEX];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                        tag = DataStructs.MU_STANDARD_CONCENTRATION[0];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                        // The extra true argument marks the ppm variant in F24GetMUGas. The plain
                        // gas cases above call the same method with the same gas type but without
                        // it.
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS1_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS5_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS6_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS1_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5,
                            true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS5_INDEX), cfg5,
                            false);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                        tag = K6DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS6_INDEX), cfg5,
                            true);
                        break;
                }
            }

            // Returns "" for a null configuration or an entry without a case.
            return tag;
        }

        /// <summary>
        /// Produces the printed value for one report list entry from a stored sample, and reports
        /// through alarmed whether the value is flagged. Gas and pressure values are converted to
        /// the configured units, using the fuel where the gas conversion needs it. The ppm variants
        /// return the raw reading.
        /// </summary>
        public override string GetValue(byte measType, MemorySlotSampleLib sampleLib, Fuel fuel, Configuration5 cfg5,
            out bool alarmed)
        {
            // Defaults mean that any path that never reaches a case leaves the value as
            // DEFAULT_VALUE and the alarm flag cleared.
            alarmed = false;
            var val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;

            if (sampleLib is Sample)
            {
                var s = sampleLib as Sample;
                // Values are read only when the sample, its calculation and its analysis are all
                // K6 types and a fuel is given. Otherwise the defaults are returned, so a non-K6
                // sample never reaches the K6 casts below.
                if (s is K6Sample && s.Calculation != null && s.Calculation is K6Calculation && s.Analysis != null &&
                    s.Analysis is K6Analysis && fuel != null)
                {
                    var calc = (K6Calculation) s.Calculation;
                    var analy = (K6Analysis) s.Analysis;
                    // Shared by the NOx and NOx refO2 cases, which assign it before use.
                    m64 val64;

                    switch ((REPORT_LIST_ENUM) measType)
                    {
                        case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                            // For O2 and CO2 the alarm comes from the calculation record, while
                            // the value comes from the calculation's formatted property.
                            alarmed = calc.calculations.gasO2.Alarmed;
                            val = calc.GasO2;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                            alarmed = calc.calculations.gasCO2.Alarmed;
                            val = calc.GasCO2;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                            // Lambda and excess air carry no alarm, so alarmed stays false for
                            // them.
                            val = calc.Lambda;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                            val = calc.ExcAir;

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                        {
                            var t = analy.Tflue;
                            // The alarm is read from the stored reading before conversion.
                            // UnitConv_T then converts a fresh m64 built from the same reading
                            // into the configured temperature unit.
                            alarmed = t.Alarmed;
                            val = DataStructsFunctions.UnitConv_T(new m64(analy.Tflue), cfg5.UnitT).ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                        {
                            var t = analy.Tair;
                            alarmed = t.Alarmed;
                            val = DataStructsFunctions.UnitConv_T(new m64(analy.Tair), cfg5.UnitT).ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_dT:
                            // The temperature difference goes through UnitConv_dT, which is meant
                            // for differences, not absolute temperatures.
                            var dt = DataStructsFunctions.UnitConv_dT(calc.M64DT, cfg5.UnitT);
                            dt.Resol = -1;
                            // Resol is set to -1 and the value is divided by 100 before
                            // formatting. For example, a Value of 1234 is stored as 12.34.
                            dt.SetDecimal((decimal) dt.Value / 100M);
                            val = dt.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                            val = calc.Qs;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Es:
                            val = calc.Es;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                            val = calc.Ec;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Et:
                            val = calc.Et;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                            val = calc.QsHHV;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                            val = calc.QtHHV;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                            val = calc.EsHHV;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                            val = calc.EcHHV;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                            val = calc.EtHHV;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                        {
                            // The ppm entry wraps the raw analysis reading with no unit
                            // conversion. The plain entry goes through GetGasValue, which may
                            // substitute the zero-reference value and then converts with fuel and
                            // configuration.
                            var val1 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm ? new m64(analy.GetGasValue(Configuration5.GAS1_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS1_INDEX, cfg5);
                            alarmed = val1.Alarm;
                            val = val1.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                        {
                            var val2 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm ? new m64(analy.GetGasValue(Configuration5.GAS2_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS2_INDEX, cfg5);
                            alarmed = val2.Alarm;
                            val = val2.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                        {
                            var val3 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm ? new m64(analy.GetGasValue(Configuration5.GAS3_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS3_INDEX, cfg5);
                            alarmed = val3.Alarm;
                            val = val3.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                        {
                            var val4 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm ? new m64(analy.GetGasValue(Configuration5.GAS4_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS4_INDEX, cfg5);
                            alarmed = val4.Alarm;
                            val = val4.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                        {
                            var val5 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm ? new m64(analy.GetGasValue(Configuration5.GAS5_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS5_INDEX, cfg5);
                            alarmed = val5.Alarm;
                            val = val5.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                        {
                            var val6 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm ? new m64(analy.GetGasValue(Configuration5.GAS6_INDEX)) : GetGasValue(analy, calc, fuel, Configuration5.GAS6_INDEX, cfg5);
                            alarmed = val6.Alarm;
                            val = val6.ToString();
                        }
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                            // Starts from the calculated NOx. When this reading is absent it is
                            // neither substituted nor converted, and it is formatted as it is.
                            val64 = calc.M64GasNOx;
                            if (val64.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                // A switched-off reading is replaced by the calculated NOx
                                // zero-reference value only when UnitGasEnergy holds for it under
                                // this configuration. This matches the substitution GetGasValue
                                // does for the numbered gases.
                                if (val64.Status == MEAS_STATUS_ENUM.MEAS_OFF &&
                                    K6DataStructsFunctions.UnitGasEnergy(val64, cfg5))
                                {
                                    val64 = calc.M64GasNOxRef0;
                                }

                                val64 = K6DataStructsFunctions.UnitConvGas(val64, fuel, cfg5);
                            }

                            alarmed = val64.Alarm;
                            val = val64.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                        {
                            // The ppm entry takes the calculated reference-oxygen value as it is.
                            // The plain entry goes through GetGasRefO2Value, which can switch to
                            // the zero-reference value and converts units.
                            var val1 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS1_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS1_INDEX, cfg5);
                            alarmed = val1.Alarm;
                            val = val1.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                        {
                            var val2 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS2_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS2_INDEX, cfg5);
                            alarmed = val2.Alarm;
                            val = val2.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                        {
                            var val3 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS3_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS3_INDEX, cfg5);
                            alarmed = val3.Alarm;
                            val = val3.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                        {
                            var val4 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS4_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS4_INDEX, cfg5);
                            alarmed = val4.Alarm;
                            val = val4.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                        {
                            var val5 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS5_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS5_INDEX, cfg5);
                            alarmed = val5.Alarm;
                            val = val5.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                        case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                        {
                            var val6 = (REPORT_LIST_ENUM) measType == REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm ? calc.GetM64GasRefO2(Configuration5.GAS6_INDEX) : GetGasRefO2Value(calc, fuel, Configuration5.GAS6_INDEX, cfg5);
                            alarmed = val6.Alarm;
                            val = val6.ToString();
                        }
                            break;
                        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                            // Unlike plain NOx, the energy-unit check here runs before the status
                            // check and does not require the reading to be off.
                            val64 = calc.M64GasNOxRefO2;
                            if (K6DataStructsFunctions.UnitGasEnergy(val64, cfg5))
                                val64 = calc.M64GasNOxRef0;

                            if (val64.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                // The alarm is cleared before conversion, so a present
                                // reference-oxygen NOx value reports only whatever alarm state
                                // UnitConvGas leaves on the result.
                                val64.Alarm = false;
                                val64 = K6DataStructsFunctions.UnitConvGas(val64, fuel, cfg5);
                            }

                            alarmed = val64.Alarm;
                            val = val64.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                            // Draft prefers the draft measurement's pressure and falls back to the
                            // separate Pdraft reading. Whichever is used is converted to the
                            // configured draft pressure unit.
                            var val0 = new m64(analy.Draft.P);
                            var val0p = new m64(analy.Pdraft);

                            if (val0.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val0 = DataStructsFunctions.UnitConv_P(val0, cfg5.UnitPDraft);
                                alarmed = val0.Alarm;
                                val = val0.ToString();
                            }
                            else if (val0p.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val0p = DataStructsFunctions.UnitConv_P(val0p, cfg5.UnitPDraft);
                                alarmed = val0p.Alarm;
                                val = val0p.ToString();
                            }
                            else
                            {
                                // When both readings are absent, the absent draft value is
                                // formatted unconverted, so its own placeholder text appears
                                // instead of DEFAULT_VALUE.
                                alarmed = val0.Alarm;
                                val = val0.ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                            // Smoke is already formatted by the analysis, so no conversion or
                            // alarm applies.
                            val = analy.SmokeToString;
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            // COmax shows only when the ambient gas reading is present. Otherwise
                            // it keeps the default value set just above.
                            m64 v = new m64(analy.AmbientGas.COmax);
                            if (v.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = v.Alarm;
                                val = v.ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Tflow:

                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            // Tflow comes from the temperature block and is converted to the
                            // configured temperature unit. It stays at the default when absent.
                            var val7 = new m64(analy.Temperature.Tflow);

                            if (val7.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val7.Alarm;
                                val = DataStructsFunctions.UnitConv_T(val7, cfg5.UnitT).ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Pgas:

                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            // The pressure block's reading is preferred and the Pgas reading is
                            // the fallback. Both are converted with UnitP, and DEFAULT_VALUE
                            // remains when both are absent.
                            var val8 = new m64(analy.Pressure.P);
                            var val9 = new m64(analy.Pgas);

                            if (val8.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val8.Alarm;
                                val = DataStructsFunctions.UnitConv_P(val8, cfg5.UnitP).ToString();
                            }
                            else if (val9.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val9.Alarm;
                                val = DataStructsFunctions.UnitConv_P(val9, cfg5.UnitP).ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                            // The Pitot velocity is converted to the configured Pitot unit only
                            // when present. An absent reading leaves DEFAULT_VALUE and alarmed
                            // false.
                            var val10 = new m64(analy.Pitot.v);
                            if (val10.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val10 = DataStructsFunctions.UnitConv_Velocity(val10, cfg5.PitotUnit);
                                alarmed = val10.Alarm;
                                val = val10.ToString();
                            }
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            // A power of -1 or lower counts as no reading and keeps the default
                            // value.
                            if (analy.ThermalPower.pwr > -1)
                            {
                                // The stored power is divided by 100 and formatted with two
                                // decimals for the current language culture. For example, a stored
                                // 1550 prints as 15.50 in that culture's number format.
                                val = ((decimal) s.Analysis.ThermalPower.pwr / 100)
                                    .Stored(2, MITEVEX.Lang.Core.LanguageManager.Instance.Culture.Name);
                            }
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            // The ionization current is printed as stored, with no unit
                            // conversion, and only when present.
                            var val11 = new m64(s.Analysis.Ionization.I);

                            if (val11.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val11.Alarm;
                                val = val11.ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_PI:
                            // The calculated PI value goes through the CO conversion with fuel and
                            // configuration when present. Its alarm and text are taken after that,
                            // or straight from the absent value.
                            var val12 = new m64(s.Calculation.M64PI);
                            if (val12.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val12 = K6DataStructsFunctions.UnitConv_CO(val12, fuel, cfg5);
                            }

                            alarmed = val12.Alarm;
                            val = val12.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                            // CO Auto follows the same pattern as NOx: an off reading switches to
                            // the zero-reference value when UnitGasEnergy holds, and then it is
                            // converted.
                            var val13 = new m64(analy.GasCOAuto);
                            if (val13.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                if (val13.Status == MEAS_STATUS_ENUM.MEAS_OFF &&
                                    K6DataStructsFunctions.UnitGasEnergy(val13, cfg5))
                                {
                                    val13 = new m64(calc.M64GasCOAutoRef0);
                                }

                                val13 = K6DataStructsFunctions.UnitConvGas(val13, fuel, cfg5);
                            }

                            alarmed = val13.Alarm;
                            val = val13.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                            // Mirrors the NOx refO2 case: the energy check runs first, then the
                            // alarm is cleared and the value converted when present.
                            var val14 = new m64(calc.M64GasCOAutoRefO2);
                            if (K6DataStructsFunctions.UnitGasEnergy(val14, cfg5))
                                val14 = new m64(calc.M64GasCOAutoRef0);

                            if (val14.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val14.Alarm = false;
                                val14 = K6DataStructsFunctions.UnitConvGas(val14, fuel, cfg5);
                            }

                            alarmed = val14.Alarm;
                            val = val14.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_P:

                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;

                            // Reads the same two pressure sources in the same order as Pgas, so
                            // both entries print the same value.
                            var val15 = new m64(analy.Pressure.P);
                            var val16 = new m64(analy.Pgas);

                            if (val15.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val15.Alarm;
                                val = DataStructsFunctions.UnitConv_P(val15, cfg5.UnitP).ToString();
                            }
                            else if (val16.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = val16.Alarm;
                                val = DataStructsFunctions.UnitConv_P(val16, cfg5.UnitP).ToString();
                            }

                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                            // The ppm NOx entries return the calculated value unconverted, with
                            // the alarm taken from the calculation record rather than from the
                            // m64.
                            alarmed = calc.calculations.gasNOx.Alarmed;
                            val = calc.M64GasNOx.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                            alarmed = calc.calculations.gasNOx_refO2.Alarmed;
                            val = calc.M64GasNOxRefO2.ToString();
                            break;

                        case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                            val = MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
                            var val17 = new m64(analy.GasCOExt);
                            // An absent external CO reading leaves the default value and no alarm.
                            if (val17.Status == MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                break;
                            }

                            alarmed = val17.Alarm;
                            val = val17.ToString();
                            break;
                    }
                }
            }

            // Always returns a string: DEFAULT_VALUE when the sample was rejected or the entry has
            // no case, and the formatted reading otherwise.
            return val;
        }

        /// <summary>
        /// Returns one numbered gas reading, converted for display. If the reading is absent it is
        /// returned unchanged. If it is off and UnitGasEnergy holds, the zero-reference value from
        /// the calculation is used instead. The result is then converted with UnitConvGas for the
        /// given fuel and configuration.
        /// </summary>
        public override m64 GetGasValue(Analysis analysis, Calculation calculation, Fuel fuel, byte gasIndexZeroBased,
            Configuration5 cfg5)
        {
            m64 v = new m64(analysis.GetGasValue(gasIndexZeroBased));

            if (v.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
            {
                // Only a reading with status MEAS_OFF is substituted. A live reading keeps its own
                // value even in an energy unit.
                if (v.Status == MEAS_STATUS_ENUM.MEAS_OFF && K6DataStructsFunctions.UnitGasEnergy(v, cfg5))
                {
                    v = calculation.GetM64GasRef0(gasIndexZeroBased);
                }

                v = K6DataStructsFunctions.UnitConvGas(v, fuel, cfg5);
            }

            return v;
        }

        /// <summary>
        /// Returns the reference-oxygen value of one numbered gas, converted for display. It is
        /// replaced by the zero-reference value whenever UnitGasEnergy holds, and if present its
        /// alarm is cleared before UnitConvGas runs.
        /// </summary>
        public override m64 GetGasRefO2Value(Calculation calculation, Fuel fuel, byte gasIndexZeroBased,
            Configuration5 cfg5)
        {
            m64 v = calculation.GetM64GasRefO2(gasIndexZeroBased);

            // The energy-unit check runs before the absence check, so an absent reference value
            // can still be swapped for the zero-reference value.
            if (K6DataStructsFunctions.UnitGasEnergy(v, cfg5))
                v = calculation.GetM64GasRef0(gasIndexZeroBased);

            if (v.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
            {
                // Clearing the alarm means a present reference-oxygen value reports only the alarm
                // state UnitConvGas leaves on the result.
                v.Alarm = false;
                v = K6DataStructsFunctions.UnitConvGas(v, fuel, cfg5);
            }

            return v;
        }

        /// <summary>
        /// Adds the draft block to the report's plant measures. It writes nothing unless the draft
        /// pressure is present and both sample and report data are given.
        /// </summary>
        protected override void bindDraft(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                m64 draft = new m64(sample.Analysis.Draft.P);
                m64 tflow = new m64(sample.Analysis.Draft.T);
                m64 pcomp = new m64(sample.Analysis.Draft.Pcomp);

                // Four rows cover the header, differential pressure, flue temperature and the
                // optional relative pressure. Unused rows stay null, and i tracks the next free
                // row.
                string[,] str = new string[4, 4];
                int i = 0;

                if (draft.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    // The header row carries only a tag and a label, with no unit or value.
                    str[i, ReportData.TAG_COLUMN_INDEX] = "{Draft}";
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Draft");
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P_DIFF;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Pressione}");
                    // The unit defaults to "" and keeps that value if the lookup by UnitPDraft
                    // throws, so a bad unit index yields a blank unit rather than an exception.
                    string MU = "";
                    try
                    {
                        MU = DataStructs.MU_PRESSURE[(byte) cfg5.UnitPDraft];
                    }
                    catch
                    {
                    }

                    str[i, ReportData.MU_COLUMN_INDEX] = MU;
                    // The value goes in the column after the unit column, converted to the same
                    // draft pressure unit as the unit text.
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_P(draft, cfg5.UnitPDraft).ToString();
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_FLUE;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Fumi}");
                    // The flue temperature row uses the draft measurement's own temperature, and
                    // it is written even when that temperature is absent.
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_T(tflow, cfg5.UnitT).ToString();
                    i++;

                    // The relative pressure row is added only when the compensated pressure is
                    // present, so the grid then has all four rows filled.
                    if (pcomp.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P_DIFF_REL;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Pressione") +
                                                                " " + LanguageManager.Instance.GetTranslation("relativa");

                        str[i, ReportData.MU_COLUMN_INDEX] = "";
                        try
                        {
                            str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_PRESSURE[(byte) cfg5.UnitPDraft];
                        }
                        catch
                        {
                        }

                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            DataStructsFunctions.UnitConv_P(pcomp, cfg5.UnitPDraft).ToString();
                        i++;
                    }

                    // The grid is appended whole, with any trailing null rows, so consumers must
                    // skip rows whose tag is null.
                    rd.PlantMeasures.Add(str);
                }
            }
        }

        /// <summary>
        /// Adds the flow and return temperature block. It writes nothing unless the flow
        /// temperature is present and both sample and report data are given.
        /// </summary>
        protected override void bindTemperature(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                m64 tflow = new m64(sample.Analysis.Temperature.Tflow);
                m64 treturn = new m64(sample.Analysis.Temperature.Treturn);
                m64 tdiff = new m64(sample.Analysis.Temperature.Tdiff);

                // Four rows cover the header, flow, optional return and optional difference. The
                // difference row is the last possible row, so i is not advanced after it.
                string[,] str = new string[4, 4];

                int i = 0;
                if (tflow.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    // The header reuses TAG_T_FLUE as its tag.
                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_FLUE;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Fumi");
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_FLOW;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Mandata");
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_T(tflow, cfg5.UnitT).ToString();
                    i++;

                    // When the return temperature is absent, the difference row moves up into the
                    // third row.
                    if (treturn.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_RETURN;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Ritorno");

                        str[i, ReportData.MU_COLUMN_INDEX] =
                            K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            DataStructsFunctions.UnitConv_T(treturn, cfg5.UnitT).ToString();
                        i++;
                    }

                    if (tdiff.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_DIFF;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{T Diff}");
                        str[i, ReportData.MU_COLUMN_INDEX] =
                            K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        // The difference is converted with UnitConv_dT, the converter for
                        // temperature differences, although its unit text is the same as for the
                        // absolute temperatures.
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            DataStructsFunctions.UnitConv_dT(tdiff, cfg5.UnitT).ToString();
                    }

                    rd.PlantMeasures.Add(str);
                }
            }
        }

        /// <summary>
        /// Adds a two-row pressure block, a header and one value row. It writes nothing unless the
        /// pressure is present and both sample and report data are given.
        /// </summary>
        protected override void bindPressure(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                m64 press = new m64(sample.Analysis.Pressure.P);

                string[,] str = new string[2, 4];
                int i = 0;

                if (press.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P_FLUE;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Relative}");
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P_ATM_STR;

                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Atmosferica}");

                    // The unit comes from the TYPE_P_HIGH measure type, while the value is
                    // converted with UnitP.
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(press, cfg5.UnitP).ToString();

                    rd.PlantMeasures.Add(str);
                }
            }
        }

        /// <summary>
        /// Adds the Pitot velocity block of up to seven rows. It writes nothing unless the velocity
        /// is present, and also writes nothing when cfg5 is null, because most rows need configured
        /// units. altitudeMu picks both the altitude unit text and its conversion factor.
        /// </summary>
        protected override void bindVelocity(Sample sample, ReportData rd, Configuration5 cfg5,
            byte altitudeMu)
        {
            //Type
            //Gas
            //Velocita
            //Densita di riferimento
            //Altitudine
            //Fattore
            //Temperatura compensazione 

            if (sample != null && rd != null)
            {
                m64 vel = new m64(sample.Analysis.Pitot.v);
                m64 rho = new m64(sample.Analysis.Pitot.Rho);
                m64 tref = new m64(sample.Analysis.Pitot.T);
                string[,] str = new string[7, 4];
                int i = 0;

                if (vel.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    // The rows are written in a fixed order, so with a configuration all seven
                    // rows of the grid are filled.
                    if (cfg5 != null)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TYPE_DEVICE;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Tipo");
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_MILLIVOLT;
                        str[i, ReportData.LABEL_COLUMN_INDEX] =
                            LanguageManager.Instance.GetTranslation("Tensione Mis.");
                        str[i, ReportData.MU_COLUMN_INDEX] =
                            K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_VELOCITY_GAS, cfg5);
                        // The value is converted to the configured Pitot unit, matching the unit
                        // text from the TYPE_VELOCITY_GAS measure type.
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            DataStructsFunctions.UnitConv_Velocity(vel, cfg5.PitotUnit).ToString();
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TYPE_GAS;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Condotto");
                        // A gas code of 0 means the duct carries air; any other code is shown with
                        // the flue-gas translation.
                        if (sample.Analysis.Pitot.gas == 0)
                        {
                            str[i, ReportData.MU_COLUMN_INDEX + 1] = LanguageManager.Instance.GetTranslation("Aria");
                        }
                        else
                        {
                            str[i, ReportData.MU_COLUMN_INDEX + 1] = LanguageManager.Instance.GetTranslation("Fumi");
                        }

                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DENSITY;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Densità");
                        // Density always uses the first density unit, and the value is printed
                        // unconverted.
                        str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_DENSITY[0];
                        str[i, ReportData.MU_COLUMN_INDEX + 1] = rho.ToString();
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_ALTITUDE;
                        str[i, ReportData.LABEL_COLUMN_INDEX] =
                            LanguageManager.Instance.GetTranslation("{Altitudine}");
                        str[i, ReportData.MU_COLUMN_INDEX] =
                            DataStructsFunctions.AltitudeUnitS(altitudeMu);
                        ushort alt = 0;
                        try
                        {
                            // The stored altitude is scaled by the factor for altitudeMu and
                            // truncated to ushort. If the factor lookup throws, the catch leaves
                            // alt at 0.
                            alt = (ushort) (sample.Analysis.Pitot.altitude *
                                            Conversions.Unit_Altitude.conv[(byte) altitudeMu]);

                            if (altitudeMu ==
                                (byte) REPORT_ALTITUDE_UNIT_ENUM.REPORT_ALTITUDE_UNIT_METERS)
                            {
                                // In meters the altitude is rounded to the nearest hundred with
                                // Math.Round's default to-even rule. For example, 1249 becomes
                                // 12.49, then 12, then 1200, and 1250 becomes 12.5, which rounds
                                // to even 12 and gives 1200.
                                alt = (ushort) (Math.Round(alt / 100.0, 0) * 100);
                            } // arrotonda a 100
                        }
                        catch
                        {
                        }

                        str[i, ReportData.MU_COLUMN_INDEX + 1] = alt.ToString();
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] =
                            ReportStringsManager.TAG_VELOCITY_COEFFICIENT;
                        // As in the duct row, gas code 0 selects the air label and any other code
                        // selects the flue-gas label. The row's value is the Pitot reference
                        // temperature in the configured unit.
                        if (sample.Analysis.Pitot.gas == 0)
                        {
                            str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance
                                .GetTranslation("{Coefficiente Misuraz. Aria}");
                        }
                        else
                        {
                            str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance
                                .GetTranslation("{Coefficiente Misuraz. Fumi}");
                        }

                        str[i, ReportData.MU_COLUMN_INDEX] =
                            K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            DataStructsFunctions.UnitConv_T(tref, cfg5.UnitT).ToString();
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_VELOCITY;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Velocity}");
                        // The stored K is scaled by one thousandth and printed with decimal
                        // formatting. For example, a K of 1500 prints as 1.5.
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            ((decimal) sample.Analysis.Pitot.K * (decimal) Math.Pow(10, -3)).ToString();
                        i++;

                        rd.PlantMeasures.Add(str);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the tightness test block. It is written only when the first test pressure is
        /// present, and the test type decides which optional rows appear.
        /// </summary>
        protected override void bindTightness(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null)
            {
                DataStructs.TIGHTNESS b = sample.Analysis.Tightness;
                // The raw tightness record is wrapped in a Tightness helper, which supplies the
                // formatted names, times and pressures used below.
                Tightness t = new Tightness(ref b);
                // Sixteen rows fit the largest layout: six fixed leading rows, three circuit rows,
                // the volume row, three pressure rows, the two flow rows and the result row.
                string[,] str = new string[16, 4];
                int i = 0;

                if (t.M64P1.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHTNESS;
                    str[i, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(" Prova di tenuta ");
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_REGULATION;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation(" Normativa ");
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = t.RegulationIsoName;

                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DATE;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Data");
                    // The test date and time are formatted with the current language culture, so
                    // they follow the report's language.
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = t.Date.ToDateTime()
                        .ToShortDateString(LanguageManager.Instance.Culture.Name);
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Ora");
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = t.Date.ToDateTime()
                        .ToLongTimeString(LanguageManager.Instance.Culture.Name);
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME_TIGHT_STAB;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Durata Stab.");
                    // The stabilization duration is the configured time minus the remaining
                    // countdown, in seconds. For example, 300 minus 120 gives 180 seconds, which
                    // is then shown as a time of day.
                    var dttt = DataStructsFunctions.SecondsToDate((ushort) (t.StabTime - t.StabCountdown));
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = dttt.ToDateTime()
                        .ToLongTimeString(LanguageManager.Instance.Culture.Name);
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME_TIGHT_TEST;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Durata Test");
                    var dttes = DataStructsFunctions.SecondsToDate((ushort) (t.TestTime - t.TestCountdown));
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = dttes.ToDateTime()
                        .ToLongTimeString(LanguageManager.Instance.Culture.Name);
                    i++;

                    // The gas and plant rows appear only for the two circuit test types.
                    if (t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_ACIRCUIT ||
                        t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_ACIRCUIT_NORMAL)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_GASCOMB;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Comb.Gas");
                        str[i, ReportData.MU_COLUMN_INDEX + 1] = t.GasCombToString;
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_GASTEST;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Gas Test");
                        str[i, ReportData.MU_COLUMN_INDEX + 1] = t.GasTestToString;
                        i++;

                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_PLANT;
                        // These labels use numbered translation entries through the
                        // LanguageManager indexer instead of text keys.
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[1343, false];
                        // External and internal plants get their own translated names. Any other
                        // plant value leaves the value cell empty.
                        str[i, ReportData.MU_COLUMN_INDEX + 1] =
                            t.Plant == TIGHTNESS_PLANT_ENUM.TIGHTNESS_PLANT_EXT
                                ? LanguageManager.Instance[1345, false]
                                : t.Plant == TIGHTNESS_PLANT_ENUM.TIGHTNESS_PLANT_INT
                                    ? LanguageManager.Instance[1344, false]
                                    : "";

                        i++;
                    }

                    // Every test type except the anormal one shows a volume row.
                    if (t.Type != (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_ANORMAL)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_VOLUME;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Volume");

                        // The internal free, external contained and external free types use the
                        // second volume unit. All other types use the first.
                        if (t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_INT_FREE ||
                            t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_EXT_CONT ||
                            t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_EXT_FREE)
                        {
                            str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_VOLUME[1];
                        }
                        else
                        {
                            str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_VOLUME[0];
                        }

                        str[i, ReportData.MU_COLUMN_INDEX + 1] = t.VolumeToString;
                        i++;
                    }

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P1;
                    str[i, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation("Pressione P 1");
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    // P1, P2 and the pressure difference all print the TYPE_P_HIGH unit and are
                    // converted with UnitP.
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_P(t.M64P1, cfg5.UnitP).ToString();
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P2;
                    str[i, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation("Pressione P 2");
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_P(t.M64P2, cfg5.UnitP).ToString();
                    i++;

                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DELTAP;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Delta Pressione}");
                    str[i, ReportData.MU_COLUMN_INDEX] =
                        K6DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    str[i, ReportData.MU_COLUMN_INDEX + 1] =
                        DataStructsFunctions.UnitConv_P(t.M64DP, cfg5.UnitP).ToString();
                    i++;

                    // Test and reference flow rows are added only for the circuit test types, both
                    // using the first tightness unit.
                    if (t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_ACIRCUIT ||
                        t.Type == (byte) REPORT_REPORT_TIGHTNESS_ENUM.REPORT_ENUM_TIGHTNESS_ACIRCUIT_NORMAL)
                    {
                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_QTEST;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Qtest}");
                        str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_TIGHTNESS[0];
                        str[i, ReportData.MU_COLUMN_INDEX + 1] = t.M64Qtest.ToString();
                        i++;


                        str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_QREF;
                        str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("{Qref}");
                        str[i, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_TIGHTNESS[0];
                        str[i, ReportData.MU_COLUMN_INDEX + 1] = t.M64QRef.ToString();
                        i++;
                    }

                    // The result row is always the last row written. i is not advanced after it,
                    // because no row follows.
                    str[i, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIGHT_RESULT;
                    str[i, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("Risultato");
                    str[i, ReportData.MU_COLUMN_INDEX + 1] = t.ResultToString;

                    rd.PlantMeasures.Add(str);
                }
            }
        }

        /// <summary>
        /// Builds a memory slot holding one K6 sample from a live output snapshot, so a snapshot
        /// can be reported like a stored measurement. The slot starts from aData.FromEmpty and
        /// takes the current fuel number. notes is not read.
        /// </summary>
        public override MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber,
            AnalyzerData aData, string notes = null)
        {
            MemorySlotLib memory = aData.FromEmpty();
            memory.FuelIndex = aData.FuelCurrent.Number;
            // The sample is built over a fresh 1024-byte buffer, and its analysis and calculation
            // are then replaced by the snapshot's.
            MemorySlotSampleLib sample = new K6Sample(new byte[1024]);
            (sample as Sample).Analysis = dt.Analysis;
            (sample as Sample).Calculation = dt.Calculation;

            // The number is set only when one is given. A null sampleNumber keeps whatever number
            // the new sample starts with.
            if (sampleNumber is ushort)
                sample.Number = (ushort) sampleNumber;
            EllaLio.Core.Data.Analyzer.Analysis aa = (sample as Sample).Analysis;
            DataStructs.DATE da;
            // The year is stored as an offset from 2000 in a byte, so only years 2000 to 2255 fit
            // without wrapping. The other fields copy the calendar and clock parts directly.
            da.yer = (byte) (sampleDate.Year - 2000);
            da.mth = (byte) sampleDate.Month;
            da.day = (byte) sampleDate.Day;
            da.sec = (byte) sampleDate.Second;
            da.min = (byte) sampleDate.Minute;
            da.hrs = (byte) sampleDate.Hour;
            // The analysis is read out, given the new date, and assigned back to the sample. This
            // keeps the date in place whether the property returns the analysis by value or by
            // reference.
            aa.Date = da;

            (sample as Sample).Analysis = aa;

            // The slot then holds exactly this one sample, together with the fuel index set
            // earlier.
            memory.Samples.Add(sample);
            return memory;
        }

        protected override void bindVentilation(Sample sample, ReportData rd,
            Configuration5 cfg5)
        {
        }
    }
}
