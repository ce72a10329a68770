/*
 * Supplies the K0 analyzer's report text. Each measurement is named by a report-list byte, and
 * four overrides turn that byte into a short tag, a translated label, a unit string and a
 * formatted value. GetLabel calls GetMU to add units to the ppm rows. GetValue sends gas readings
 * through GetGasValue and GetGasRefO2Value, which apply the energy-reference swap and the unit
 * conversion. The bind methods each fill a string[rows, 4] table, with a header row holding only
 * tag and label followed by data rows placed by the ReportData column indices, and add it to
 * rd.PlantMeasures only when the leading measurement is present. All text and culture come from
 * the shared LanguageManager.Instance. ConvertSnapToMemory wraps a live snapshot and its timestamp
 * into a new memory slot.
 */
using EllaLio.Core.Data.Analyzer;
using System;
using System.Collections.Generic;
using MITEVEX.Lang.Core;
using EllaLio.Core.Report;
using MITEVEX.Lang;
using System.Globalization;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.K0.Report
{
    /// <summary>
    /// K0 override of ReportStringsManager. It keeps no fields; every result is derived from its
    /// arguments, the configuration and the LanguageManager singleton, so one instance can serve
    /// any number of reports.
    /// </summary>
    public class K0ReportStringsManager : ReportStringsManager
    {
        /// <summary>
        /// Maps a report-list byte to its short column tag. Some tags come from base-class
        /// constants and others are literals written here, so changing a shared constant changes
        /// only the cases that reference it.
        /// </summary>
        public override string GetTag(byte measType)
        {
            // Starts empty so that a byte with no case, including any value outside the listed
            // enum members, yields "" rather than throwing.
            string result = "";
            switch ((REPORT_LIST_ENUM)measType)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                    result = ReportStringsManager.TAG_02_PERC;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                    result = ReportStringsManager.TAG_C02_PERC;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                    result = ReportStringsManager.TAG_LAMBDA;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                    result = ReportStringsManager.TAG_AIRXS;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                    result = ReportStringsManager.TAG_T_FLUE;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                    result = ReportStringsManager.TAG_T_AIR;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_dT:
                    result = ReportStringsManager.TAG_T_DT;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                    result = ReportStringsManager.TAG_QS;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                    result = ReportStringsManager.TAG_ES;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                    result = ReportStringsManager.TAG_EC;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    result = ReportStringsManager.TAG_ET;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                    // The HHV variants use literal tags that end in an asterisk to tell them apart
                    // from the plain Qs/Es/Ec/Et tags above.
                    result = "qs*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                    result = "qt*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                    result = "Es*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                    result = "Ec*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                    result = "Et*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                    result = "Gas2";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                    result = "Gas3";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                    result = "Gas4";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                    result = "NOx";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                    // The reference-O2 gas tags append a superscript digit to "GasO", so the slot
                    // number stays visible in a narrow column.
                    result = "GasO²";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                    result = "GasO³";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                    result = "GasO⁴";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                    result = "NOxO²";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                    result = ReportStringsManager.TAG_DRAFT;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                    result = "BS";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                    result = ReportStringsManager.TAG_CO_MAX;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                    result = ReportStringsManager.TAG_T_FLOW;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                    result = "P";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                    result = "v";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                    result = "Pth";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                    result = "Iion";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_PI:
                    // The PI entry is tagged "CO*", which is distinct from the "COi" tag of the
                    // automatic CO reading below.
                    result = "CO*";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                    result = "COi";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                    result = "COiO²";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_P:
                    result = ReportStringsManager.TAG_PRESSURE;
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                    // The ppm variants reuse the base tag with a " ppm" suffix. Report readers can
                    // then tell the raw concentration column from the converted one.
                    result = "NOx ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                    result = "NOxO² ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                    result = "COa";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                    result = "Gas2 ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                    result = "Gas3 ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                    result = "Gas4 ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                    result = "GasO² ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                    result = "GasO³ ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                    result = "GasO⁴ ppm";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Ventilation:
                    result = ReportStringsManager.TAG_VENTILATION;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds the translated row label for a report-list byte. Gas slots get their label from
        /// GetGasLabel, using the configured gas type and the sensor list. The ppm variants add
        /// their unit from GetMU, and the reference-O2 variants add the configured O2 percentage.
        /// </summary>
        public override string GetLabel(byte reportListEnum, Configuration5 cfg5, List<Sensor> sensors,
            K1AnalyzerData k1AData = null)
        {
            // A null configuration returns "" for every byte, even for labels that would not read
            // cfg5. Callers get an empty label rather than an exception.
            string res = "";
            if (cfg5 != null)
            {
                switch ((REPORT_LIST_ENUM)reportListEnum)
                {
                    case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                        // The translation key is 1100 plus the raw byte, turned into a decimal
                        // string. For example, byte 5 looks up the key "1105". Renumbering the
                        // enum would shift which translation each of these cases gets.
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString());
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString());
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                    case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                    case REPORT_LIST_ENUM.REPORT_LIST_dT:
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString());
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                    case REPORT_LIST_ENUM.REPORT_LIST_Es:
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                    case REPORT_LIST_ENUM.REPORT_LIST_Et:
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString());
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                    case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                        // HHV labels reuse the same numeric key as the base quantity and append "
                        // (@" plus the "_HHV" translation plus ")".
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString()) + " (@" + LanguageManager.Instance.GetTranslation("_HHV") + ")";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                        // The false argument asks GetGasLabel for the plain label of this slot.
                        // The RefO2 cases below pass true for the same slot index.
                        res = GetGasLabel(Configuration5.GAS2_INDEX, false, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                        // The ppm label is the gas label, one space, then the unit that GetMU
                        // returns for this same ppm byte. That unit call passes a null K1 data
                        // argument.
                        res = GetGasLabel(Configuration5.GAS2_INDEX, false, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                        res = GetGasLabel(Configuration5.GAS3_INDEX, false, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                        res = GetGasLabel(Configuration5.GAS3_INDEX, false, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                        res = GetGasLabel(Configuration5.GAS4_INDEX, false, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                        res = GetGasLabel(Configuration5.GAS4_INDEX, false, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                        // NOx uses a fixed translation key rather than a configured gas slot, so
                        // its label does not depend on the sensor list.
                        res = LanguageManager.Instance.GetTranslation("_NOx");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                        res = GetGasLabel(Configuration5.GAS2_INDEX, true, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                        res = GetGasLabel(Configuration5.GAS2_INDEX, true, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                        res = GetGasLabel(Configuration5.GAS3_INDEX, true, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                        res = GetGasLabel(Configuration5.GAS3_INDEX, true, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                        res = GetGasLabel(Configuration5.GAS4_INDEX, true, cfg5, sensors);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                        res = GetGasLabel(Configuration5.GAS4_INDEX, true, cfg5, sensors) + " " + GetMU(reportListEnum, cfg5, null);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                        // The reference O2 value is formatted with "n2" under the invariant
                        // culture. A RefO2NOxDec of 3 therefore prints "(@3.00%O2)" in every UI
                        // language, with a point as the decimal separator.
                        res = LanguageManager.Instance.GetTranslation("_NOx") + " (@" + cfg5.RefO2NOxDec.ToString("n2", CultureInfo.InvariantCulture) + "%O2)";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                    case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                    case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                    case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                        res = LanguageManager.Instance.GetTranslation((1100 + reportListEnum).ToString());
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                        // The Pitot row is labelled as a velocity, which matches GetValue
                        // converting it with the configured Pitot unit.
                        res = LanguageManager.Instance.GetTranslation("_Velocity");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                        res = LanguageManager.Instance.GetTranslation("_ThermalPower");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                        res = LanguageManager.Instance.GetTranslation("_Ion");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_PI:
                        res = LanguageManager.Instance.GetTranslation("_CO");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                        res = LanguageManager.Instance.GetTranslation("_COAuto");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                        // The automatic-CO reference label reads RefO2CO, not the NOx reference,
                        // so the two reference percentages can differ on the same report.
                        res = LanguageManager.Instance.GetTranslation("_COAuto") + " (@" + cfg5.RefO2CO.ToString("n2", CultureInfo.InvariantCulture) + "%O2)";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_P:
                        res = LanguageManager.Instance.GetTranslation("_Pressure");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                        res = LanguageManager.Instance.GetTranslation("_NOxMass");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                        // The ppm NOx reference label uses the same NOx reference percentage as
                        // the plain NOxRefO2 label, with the "_NOxMass" wording.
                        res = LanguageManager.Instance.GetTranslation("_NOxMass") + " (@" + cfg5.RefO2NOxDec.ToString("n2", CultureInfo.InvariantCulture) + "%O2)";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                        res = LanguageManager.Instance.GetTranslation("_COa");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Ventilation:
                        // Ventilation uses the numeric indexer of LanguageManager rather than a
                        // string key. bindVentilation uses the same entry for its header and its
                        // average-pressure label.
                        res = LanguageManager.Instance[3335, false];
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the unit string for a report-list byte. Most gas and temperature units come from
        /// F24GetMUGas, which is given a measurement type and the configuration. Pressure units are
        /// looked up by the configured unit byte, and a few units are fixed translations.
        /// </summary>
        public override string GetMU(byte measType, Configuration5 cfg5, K1AnalyzerData k1AData = null)
        {
            string result = "";
            // As in GetLabel, a null configuration makes every byte return "".
            if (cfg5 != null)
            {
                switch ((REPORT_LIST_ENUM)measType)
                {
                    case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                        result = LanguageManager.Instance.GetTranslation("_%VOL");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                        // Lambda is dimensionless, so it gets an empty unit, while excess air
                        // below is shown as a volume percentage.
                        result = "";
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                        result = LanguageManager.Instance.GetTranslation("_%VOL");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                    case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                    case REPORT_LIST_ENUM.REPORT_LIST_dT:
                        // Flue, air and differential temperatures all ask for the unit of the TcK
                        // temperature type, so they follow the same configured temperature unit.
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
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
                        // Losses, efficiencies and their HHV variants all share the plain percent
                        // unit.
                        result = LanguageManager.Instance.GetTranslation("_%");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                        // The unit follows whatever gas type is configured in slot 2. Reassigning
                        // that slot to another gas changes this unit without any change here.
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                        // NOx and NOxRefO2 both take the unit of the NO measurement type.
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_NO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_NO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                        // The unit is found by using the configured draft pressure unit as an
                        // index into MU_PRESSURE. Any exception from that lookup is swallowed, so
                        // the unit stays "".
                        try
                        {
                            result = DataStructs.MU_PRESSURE[(byte)cfg5.UnitPDraft];
                        }
                        catch
                        {
                        }

                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                        // COmax and the external CO reading both use the first entry of the
                        // standard concentration units, whatever the configured gas unit is.
                        result = DataStructs.MU_STANDARD_CONCENTRATION[0];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                        try
                        {
                            // Pgas uses the general pressure unit UnitP, not the draft unit, which
                            // matches the UnitConv_P call in GetValue for this byte.
                            result = DataStructs.MU_PRESSURE[(byte)cfg5.UnitP];
                        }
                        catch
                        {
                        }

                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_VELOCITY_GAS, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                        result = LanguageManager.Instance.GetTranslation("_MU_ThermalPower");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_Iion, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_PI:
                        result = LanguageManager.Instance.GetTranslation("_%");
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_CO_AUTO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_CO_AUTO, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_P:
                        // The high-pressure measurement type supplies the unit for the generic
                        // pressure entry.
                        result = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                        // The ppm NOx entries use the ppm element of the NO concentration units,
                        // selected by a named index rather than by configuration.
                        result = DataStructs.MU_NO_CONCENTRATION[DataStructs.MU_NO_CONCENTRATION_PPM_INDEX];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                        result = DataStructs.MU_STANDARD_CONCENTRATION[0];
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                        // The extra true argument to F24GetMUGas is passed only by the ppm gas
                        // variants. This keeps their unit apart from the configured unit used by
                        // the plain Gas2 entry.
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS2_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS3_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                        result = K0DataStructsFunctions.F24GetMUGas(cfg5.GetTypeGas(Configuration5.GAS4_INDEX), cfg5, true);
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Ventilation:
                        try
                        {
                            // Ventilation is labelled with the draft pressure unit, matching the
                            // UnitPDraft conversion in GetValue and bindVentilation.
                            result = DataStructs.MU_PRESSURE[(byte)cfg5.UnitPDraft];
                        }
                        catch
                        {
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Formats the value for one report-list byte from a stored sample and sets alarmed from
        /// that reading's alarm flag. Most cases skip conversion for an absent reading and print
        /// its raw string. Present gas readings are converted with the fuel and configuration.
        /// </summary>
        public override string GetValue(byte measType, MemorySlotSampleLib sampleLib, Fuel fuel, Configuration5 cfg5, out bool alarmed)
        {
            // The defaults hold whenever the guard below fails or the byte has no case: no alarm
            // and the placeholder string LangConsts.DEFAULT_VALUE.
            alarmed = false;
            string result = LangConsts.DEFAULT_VALUE;
            // The sample must be a K0Sample whose calculation and analysis are the K0 types, and a
            // fuel must be given, because the gas conversions need it. cfg5 itself is not checked
            // here, yet many cases read its unit fields.
            if (sampleLib is K0Sample s && s.Calculation is K0Calculation calculation && s.Analysis is K0Analysis analysis && fuel != null)
            {
                switch ((REPORT_LIST_ENUM)measType)
                {
                    case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                        // Percent gases take their alarm from the stored calculation record and
                        // their text from the already-formatted GasO2 property.
                        alarmed = calculation.calculation.gasO2.Alarmed;
                        result = calculation.GasO2;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                        alarmed = calculation.calculation.gasCO2.Alarmed;
                        result = calculation.GasCO2;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                        // Lambda and excess air never set alarmed, so it stays false for them.
                        result = calculation.Lambda;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                        result = calculation.ExcAir;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                        {
                            // The alarm is read from the raw analysis value before the conversion.
                            // The printed text is the value converted to cfg5.UnitT.
                            var t = analysis.Tflue;
                            alarmed = t.Alarmed;
                            result = DataStructsFunctions.UnitConv_T(new m64(analysis.Tflue), cfg5.UnitT).ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                        {
                            var t = analysis.Tair;
                            alarmed = t.Alarmed;
                            result = DataStructsFunctions.UnitConv_T(new m64(analysis.Tair), cfg5.UnitT).ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_dT:
                        // The differential temperature is converted to the configured unit, given
                        // a resolution of -1, and its value is divided by 100. For example, a
                        // converted value of 1234 is stored as 12.34 before it is turned into
                        // text.
                        var m64DT = DataStructsFunctions.UnitConv_dT(calculation.M64DT, cfg5.UnitT);
                        m64DT.Resol = -1;
                        m64DT.SetDecimal((decimal)m64DT.Value / 100M);
                        result = m64DT.ToString();
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                        result = calculation.Qs;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Es:
                        result = calculation.Es;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                        // Ec is read through the base-typed s.Calculation, which the guard above
                        // has already proven to be the same object as calculation.
                        result = s.Calculation.Ec;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Et:
                        result = calculation.Et;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                        result = calculation.QsHHV;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                        result = calculation.QtHHV;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                        result = calculation.EsHHV;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                        result = calculation.EcHHV;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                        result = calculation.EtHHV;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                        {
                            // The ppm variant wraps the raw analysis gas value with no conversion.
                            // The plain variant goes through GetGasValue, which may swap in the
                            // energy-referenced value and applies the configured unit.
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm ? new m64(analysis.GetGasValue(Configuration5.GAS2_INDEX)) : GetGasValue(analysis, calculation, fuel, Configuration5.GAS2_INDEX, cfg5);
                            // Reading the alarm from the value that is returned means the ppm and
                            // converted variants each report the alarm of the value they print.
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                        {
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm ? new m64(analysis.GetGasValue(Configuration5.GAS3_INDEX)) : GetGasValue(analysis, calculation, fuel, Configuration5.GAS3_INDEX, cfg5);
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                        {
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm ? new m64(analysis.GetGasValue(Configuration5.GAS4_INDEX)) : GetGasValue(analysis, calculation, fuel, Configuration5.GAS4_INDEX, cfg5);
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                        {
                            // The NOx path has the same shape as GetGasValue, but uses the NOx
                            // calculation fields: an absent value is printed unchanged, and a
                            // present one is converted.
                            var val = calculation.M64GasNOx;
                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                // Only a status of 0 together with an energy unit reported by
                                // UnitGasEnergy swaps in the zero-O2 reference value. Any other
                                // present status keeps the measured value but is still converted.
                                if ((int)val.Status == 0 && K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
                                {
                                    val = calculation.M64GasNOxRef0;
                                }

                                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
                            }

                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                        {
                            // The ppm reference-O2 variant prints the raw calculated value with
                            // its own alarm. The plain variant goes through GetGasRefO2Value,
                            // which clears the alarm before converting.
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm ? calculation.GetM64GasRefO2(Configuration5.GAS2_INDEX) : GetGasRefO2Value(calculation, fuel, Configuration5.GAS2_INDEX, cfg5);
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                        {
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm ? calculation.GetM64GasRefO2(Configuration5.GAS3_INDEX) : GetGasRefO2Value(calculation, fuel, Configuration5.GAS3_INDEX, cfg5);
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                    case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                        {
                            var val = (REPORT_LIST_ENUM)measType == REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm ? calculation.GetM64GasRefO2(Configuration5.GAS4_INDEX) : GetGasRefO2Value(calculation, fuel, Configuration5.GAS4_INDEX, cfg5);
                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                        {
                            // The energy-unit check comes before the presence check here, so the
                            // swap to the zero-O2 reference value can happen even when the
                            // reference-O2 value is absent.
                            var val = calculation.M64GasNOxRefO2;
                            if (K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
                            {
                                val = calculation.M64GasNOxRef0;
                            }

                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                // The alarm is cleared before the conversion, so a reference-O2
                                // NOx value reports alarmed only if UnitConvGas itself sets the
                                // flag.
                                val.Alarm = false;
                                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
                            }

                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                        {
                            // The dedicated draft measurement is preferred. If it is absent, the
                            // analysis Pdraft value is used. If both are absent, the absent draft
                            // value is printed as it is.
                            var val = new m64(analysis.Draft.P);
                            var val2 = new m64(analysis.Pdraft);
                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val = DataStructsFunctions.UnitConv_P(val, cfg5.UnitPDraft);
                                alarmed = val.Alarm;
                                result = val.ToString();
                            }
                            else if (val2.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val2 = DataStructsFunctions.UnitConv_P(val2, cfg5.UnitPDraft);
                                alarmed = val2.Alarm;
                                result = val2.ToString();
                            }
                            else
                            {
                                alarmed = val.Alarm;
                                result = val.ToString();
                            }

                            break;
                        }
                    case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                        // Smoke is already formatted by the analysis and carries no alarm.
                        result = analysis.SmokeToString;
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                        // COmax and the cases below start from the placeholder and overwrite it
                        // only when their reading is present. An absent reading shows the
                        // placeholder rather than the m64 string.
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            var COmax = new m64(analysis.AmbientGas.COmax);
                            if (COmax.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = COmax.Alarm;
                                result = COmax.ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            var Tflow = new m64(analysis.Temperature.Tflow);
                            if (Tflow.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = Tflow.Alarm;
                                result = DataStructsFunctions.UnitConv_T(Tflow, cfg5.UnitT).ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            // The pressure module reading wins over the analysis Pgas value. If
                            // both are absent the placeholder remains. The generic P case below
                            // repeats this exact logic.
                            var pressure = new m64(analysis.Pressure.P);
                            var pgas = new m64(analysis.Pgas);
                            if (pressure.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = pressure.Alarm;
                                result = DataStructsFunctions.UnitConv_P(pressure, cfg5.UnitP).ToString();
                            }
                            else if (pgas.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = pgas.Alarm;
                                result = DataStructsFunctions.UnitConv_P(pgas, cfg5.UnitP).ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            var Pitot = new m64(analysis.Pitot.v);
                            if (Pitot.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                // Velocity is converted with cfg5.PitotUnit and not with a
                                // pressure or temperature unit, and the alarm is read after that
                                // conversion.
                                Pitot = DataStructsFunctions.UnitConv_Velocity(Pitot, cfg5.PitotUnit);
                                alarmed = Pitot.Alarm;
                                result = Pitot.ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                        result = LangConsts.DEFAULT_VALUE;
                        // A pwr of -1 or less means no thermal power reading. Otherwise the stored
                        // hundredths are shown with two decimals in the current UI culture. For
                        // example, 2550 becomes 25.50.
                        if (analysis.ThermalPower.pwr > -1)
                        {
                            result = NumUtils.Stored((decimal)analysis.ThermalPower.pwr / 100M, 2, LanguageManager.Instance.Culture.Name);
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            var I = new m64(analysis.Ionization.I);
                            if (I.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = I.Alarm;
                                result = I.ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_PI:
                        {
                            // The CO conversion runs only when the value is present. The alarm,
                            // however, is always read from the unconverted M64PI.
                            var v = new m64(calculation.M64PI);
                            if (v.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                v = K0DataStructsFunctions.UnitConv_CO(v, fuel, cfg5);
                            }

                            alarmed = calculation.M64PI.Alarm;
                            result = v.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                        {
                            // Automatic CO follows the NOx pattern: a status of 0 with an energy
                            // unit swaps in its zero-O2 reference value, and any present value is
                            // then converted.
                            var val = new m64(analysis.GasCOAuto);
                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                if ((int)val.Status == 0 && K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
                                {
                                    val = new m64(calculation.M64GasCOAutoRef0);
                                }

                                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
                            }

                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                        {
                            // As with NOxRefO2, the energy check runs before the presence check,
                            // and the alarm is cleared before the conversion.
                            var val = new m64(calculation.M64GasCOAutoRefO2);
                            if (K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
                            {
                                val = new m64(calculation.M64GasCOAutoRef0);
                            }

                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val.Alarm = false;
                                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
                            }

                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_P:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            var pressure = new m64(analysis.Pressure.P);
                            var pgas = new m64(analysis.Pgas);
                            if (pressure.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = pressure.Alarm;
                                result = DataStructsFunctions.UnitConv_P(pressure, cfg5.UnitP).ToString();
                            }
                            else if (pgas.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = pgas.Alarm;
                                result = DataStructsFunctions.UnitConv_P(pgas, cfg5.UnitP).ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                        // The ppm NOx values are printed raw, without fuel or unit conversion. The
                        // alarm comes from the stored calculation record, not from the m64.
                        alarmed = calculation.calculation.gasNOx.Alarmed;
                        result = calculation.M64GasNOx.ToString();
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                        alarmed = calculation.calculation.gasNOx_refO2.Alarmed;
                        result = calculation.M64GasNOxRefO2.ToString();
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                        result = LangConsts.DEFAULT_VALUE;
                        {
                            // The external CO reading is printed without conversion, and only when
                            // it is present.
                            var COa = new m64(analysis.GasCOExt);
                            if (COa.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                alarmed = COa.Alarm;
                                result = COa.ToString();
                            }
                        }
                        break;
                    case REPORT_LIST_ENUM.REPORT_LIST_Ventilation:
                        {
                            // Ventilation pressure is converted with the draft unit only when
                            // present. An absent value is printed unconverted with its own alarm
                            // flag.
                            var val = new m64(analysis.Ventilation.P);
                            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                            {
                                val = DataStructsFunctions.UnitConv_P(val, cfg5.UnitPDraft);
                            }

                            alarmed = val.Alarm;
                            result = val.ToString();
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the gas in a zero-based slot, converted for display. An absent reading comes
        /// back as read. A present one with status 0 is replaced by the calculated zero-O2
        /// reference value when UnitGasEnergy reports an energy unit, and is then converted with
        /// the fuel and configuration.
        /// </summary>
        public override m64 GetGasValue(Analysis analysis, Calculation calculation, Fuel fuel, byte gasIndexZeroBased, Configuration5 cfg5)
        {
            var val = new m64(analysis.GetGasValue(gasIndexZeroBased));
            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
            {
                // The status is cast to int and compared with 0, so only that status takes the
                // energy-referenced value. Other present statuses are converted from the measured
                // value.
                if ((int)val.Status == 0 && K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
                {
                    val = calculation.GetM64GasRef0(gasIndexZeroBased);
                }

                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
            }

            return val;
        }

        /// <summary>
        /// Returns the reference-O2 value for a slot. If an energy unit applies, it is replaced by
        /// the zero-O2 reference value. A present result then has its alarm cleared and is
        /// converted, so the caller sees alarmed only if UnitConvGas sets it.
        /// </summary>
        public override m64 GetGasRefO2Value(Calculation calculation, Fuel fuel, byte gasIndexZeroBased, Configuration5 cfg5)
        {
            var val = calculation.GetM64GasRefO2(gasIndexZeroBased);
            // This check runs before the presence test, so even an absent reference-O2 value is
            // swapped when the unit is an energy unit.
            if (K0DataStructsFunctions.UnitGasEnergy(val, cfg5))
            {
                val = calculation.GetM64GasRef0(gasIndexZeroBased);
            }

            if (val.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
            {
                val.Alarm = false;
                val = K0DataStructsFunctions.UnitConvGas(val, fuel, cfg5);
            }

            return val;
        }

        /// <summary>
        /// Adds a draft table to the report when the sample has a draft pressure. The table holds a
        /// header row, the draft pressure, the outlet temperature and, if present, the compensated
        /// pressure. Rows that are not filled stay null.
        /// </summary>
        protected override void bindDraft(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                var p = new m64(sample.Analysis.Draft.P);
                var t = new m64(sample.Analysis.Draft.T);
                var p_comp = new m64(sample.Analysis.Draft.Pcomp);

                // The table is 4 rows by 4 columns. The rows are the header plus at most three
                // data rows. The columns are filled at the tag, label, unit and unit+1 positions,
                // and the unit+1 column holds the value.
                var arr = new string[4, 4];
                int cont = 0;

                if (p.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    // The header row carries only a tag and a label. Its unit and value cells stay
                    // null.
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DRAFT;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Draft");

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_P_DIFF;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Pressure");
                    string mu = "";
                    try
                    {
                        // Any exception from the unit lookup is swallowed, leaving the unit cell
                        // "" while the value is still converted and written.
                        mu = DataStructs.MU_PRESSURE[(byte)cfg5.UnitPDraft];
                    }
                    catch { }

                    arr[cont, ReportData.MU_COLUMN_INDEX] = mu;
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(p, cfg5.UnitPDraft).ToString();

                    cont++;

                    // The outlet temperature row is written whenever the draft pressure is
                    // present. The temperature's own status is not checked, so an absent
                    // temperature prints its raw string.
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DRAFT_T_OUT;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_T_OUT");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_T(t, cfg5.UnitT).ToString();

                    cont++;

                    // The compensated pressure row is optional. Without it, the fourth row stays
                    // null.
                    if (p_comp.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DRAFT_P_RIF;
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Pressure") + " " + LanguageManager.Instance.GetTranslation("_Comp");

                        mu = "";
                        try
                        {
                            mu = DataStructs.MU_PRESSURE[(byte)cfg5.UnitPDraft];
                        }
                        catch { }

                        arr[cont, ReportData.MU_COLUMN_INDEX] = mu;
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(p_comp, cfg5.UnitPDraft).ToString();

                        cont++;
                    }

                    // The table is added only inside the pressure-present branch. A sample without
                    // draft pressure adds nothing to PlantMeasures.
                    rd.PlantMeasures.Add(arr);
                }
            }
        }

        /// <summary>
        /// Adds a temperature table when the flow temperature is present. It holds a header, the
        /// flow temperature, and the auxiliary and differential temperatures when each of those is
        /// present.
        /// </summary>
        protected override void bindTemperature(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                var tmcu = new m64(sample.Analysis.Temperature.Tflow);
                var t_aux = new m64(sample.Analysis.Temperature.Treturn);
                var dT = new m64(sample.Analysis.Temperature.Tdiff);

                // Four rows fit the header plus the three possible readings. With any reading
                // absent, the trailing rows stay null.
                var arr = new string[4, 4];
                int cont = 0;

                if (tmcu.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    // The header uses the auxiliary-temperature tag constant, while the data rows
                    // use literal tags written here.
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_T_AUX;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Temperature");

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TMCU";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TMCU");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_T(tmcu, cfg5.UnitT).ToString();

                    cont++;

                    if (t_aux.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "T AUX";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_T_AUX");
                        arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_T(t_aux, cfg5.UnitT).ToString();

                        cont++;
                    }

                    if (dT.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "Δ T";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_T_DIFF");
                        arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                        // The difference row is converted with UnitConv_dT rather than UnitConv_T,
                        // because a temperature difference takes a different conversion than an
                        // absolute temperature.
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_dT(dT, cfg5.UnitT).ToString();
                    }

                    rd.PlantMeasures.Add(arr);
                }
            }
        }

        /// <summary>
        /// Adds a two-row table, a header and the pressure module reading in the general pressure
        /// unit, only when that reading is present.
        /// </summary>
        protected override void bindPressure(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                var press = new m64(sample.Analysis.Pressure.P);

                var arr = new string[2, 4];
                int cont = 0;

                if (press.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_PRESSURE_AUX;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Press._AUX");

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "P (L)";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Pressure");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(press, cfg5.UnitP).ToString();

                    rd.PlantMeasures.Add(arr);
                }
            }
        }

        /// <summary>
        /// Adds a Pitot table with seven filled rows: header, velocity, gas kind, density,
        /// altitude, gas temperature and probe factor. It needs both a velocity reading and a
        /// non-null configuration, since most rows read cfg5 units.
        /// </summary>
        protected override void bindVelocity(Sample sample, ReportData rd, Configuration5 cfg5, byte altitudeMu)
        {
            if (sample != null && rd != null)
            {
                var vel = new m64(sample.Analysis.Pitot.v);
                var rho = new m64(sample.Analysis.Pitot.Rho);
                var tgas = new m64(sample.Analysis.Pitot.T);

                // There are exactly seven rows, one for each row written below, so adding a row
                // means enlarging this array.
                var arr = new string[7, 4];
                int cont = 0;

                if (vel.Status != MEAS_STATUS_ENUM.MEAS_ABSENT && cfg5 != null)
                {
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "v";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_velocity");
                    cont++;

                    // The velocity row carries the unit of the gas-velocity type and the value
                    // converted with cfg5.PitotUnit, matching GetMU and GetValue for Pitot.
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "v_O2";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_velocity");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_VELOCITY_GAS, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_Velocity(vel, cfg5.PitotUnit).ToString();
                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "Gas";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Gas");

                    // A gas code of 0 prints the air translation and any other code prints the
                    // fumes translation. The gas temperature label below uses the same test.
                    if (sample.Analysis.Pitot.gas == 0)
                    {
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = LanguageManager.Instance.GetTranslation("_Air");
                    }
                    else
                    {
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = LanguageManager.Instance.GetTranslation("_Fumes");
                    }

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "rho";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Density");
                    // Density always uses the first density unit and prints the raw value without
                    // conversion.
                    arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_DENSITY[0];
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = rho.ToString();

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "H";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Height");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructsFunctions.AltitudeUnitS(altitudeMu);
                    ushort alt = 0;
                    try
                    {
                        // The stored altitude is scaled by the conversion factor at index
                        // altitudeMu and cast to ushort. A bad index, or a product outside the
                        // ushort range, throws, and the value stays 0.
                        alt = (ushort)(EllaLio.Core.Data.Analyzer.Conversions.Unit_Altitude.conv[altitudeMu] * (decimal)sample.Analysis.Pitot.altitude);
                        // A unit byte of 1 rounds to the nearest hundred. For example, 1234
                        // becomes round(12.34) × 100 = 1200.
                        if (altitudeMu == 1)
                        {
                            alt = (ushort)(Math.Round(alt / 100.0, 0) * 100);
                        }
                    }
                    catch { }

                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = alt.ToString();

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "Tg";
                    if (sample.Analysis.Pitot.gas == 0)
                    {
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TAria");
                    }
                    else
                    {
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TGas");
                    }

                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_T_TcK, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_T(tgas, cfg5.UnitT).ToString();
                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = " ";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Factor");
                    // The stored factor is scaled by 10^-3 in decimal. For example, 850 prints as
                    // 0.850 under a culture that uses a point as its decimal separator.
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = ((decimal)sample.Analysis.Pitot.K * (decimal)Math.Pow(10.0, -3.0)).ToString();

                    rd.PlantMeasures.Add(arr);
                }
            }
        }

        /// <summary>
        /// Adds a tightness test table when the first test pressure is present. The rows present
        /// depend on the test type: types 0 and 1 add the gas, plant and flow rows, and type 6
        /// omits the volume row.
        /// </summary>
        protected override void bindTightness(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null)
            {
                var dt = sample.Analysis.Tightness;
                // The stored tightness record is wrapped in a Tightness object, which supplies the
                // m64 pressures, the formatted strings and the date used below.
                var tightness = new Tightness(ref dt);
                // Sixteen rows is the largest possible count: the header, the regulation row,
                // date, time, the two elapsed times, three gas/plant rows, volume, three
                // pressures, two flow rows and the result.
                var arr = new string[16, 4];
                int cont = 0;

                if (tightness.M64P1.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TIGHT";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TEST");

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TiPr";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Tightness");
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.RegulationIsoName;

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DATE;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Date");
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DateTimeUtils.ToShortDateString(tightness.Date.ToDateTime(), LanguageManager.Instance.Culture.Name);

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Time");
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DateTimeUtils.ToLongTimeString(tightness.Date.ToDateTime(), LanguageManager.Instance.Culture.Name);

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME_TIGHT_STAB;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TimeStab");
                    // The elapsed stabilization time is the configured time minus the remaining
                    // countdown, cast to ushort. For example, 300 − 120 gives 180 seconds, which
                    // is turned into a DATE and printed as a long time string.
                    DataStructs.DATE dmp = DataStructsFunctions.SecondsToDate((ushort)(tightness.StabTime - tightness.StabCountdown));
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DateTimeUtils.ToLongTimeString(dmp.ToDateTime(), LanguageManager.Instance.Culture.Name);

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME_TIGHT_TEST;
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_TimeTest");
                    dmp = DataStructsFunctions.SecondsToDate((ushort)(tightness.TestTime - tightness.TestCountdown));
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DateTimeUtils.ToLongTimeString(dmp.ToDateTime(), LanguageManager.Instance.Culture.Name);

                    cont++;

                    // Only types 0 and 1 add the precombustion pressure, the combustion test
                    // pressure and the plant kind rows.
                    if (tightness.Type == 0 || tightness.Type == 1)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TIGPR??";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_PressPrecomb");
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.GasCombToString;

                        cont++;

                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TIGPR?A";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_PressCombOK");
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.GasTestToString;

                        cont++;

                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TIGPR???";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[1343, false];
                        // The external plant value prints one translation and a raw plant byte of
                        // 0 prints another. Any other value leaves the cell "".
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.Plant == TIGHTNESS_PLANT_ENUM.TIGHTNESS_PLANT_EXT ? LanguageManager.Instance[1345, false] : ((byte)tightness.Plant == 0) ? LanguageManager.Instance[1344, false] : "";

                        cont++;
                    }

                    // Type 6 has no volume row. Types 3, 4 and 5 use the second volume unit, and
                    // every other type uses the first.
                    if (tightness.Type != 6)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TIM?_V";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Volume");
                        if (tightness.Type == 3 || tightness.Type == 4 || tightness.Type == 5)
                        {
                            arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_VOLUME[1];
                        }
                        else
                        {
                            arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_VOLUME[0];
                        }
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.VolumeToString;

                        cont++;
                    }

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TI-PR1";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Press.1");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    // The three pressure rows all use the high-pressure unit type and are
                    // converted with the general pressure unit UnitP.
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(tightness.M64P1, cfg5.UnitP).ToString();

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TI-PR2";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Press.2");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(tightness.M64P2, cfg5.UnitP).ToString();

                    cont++;

                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TI-DIFF";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Press.Diff");
                    arr[cont, ReportData.MU_COLUMN_INDEX] = K0DataStructsFunctions.F24GetMUGas(MEAS_TYPE_ENUM.TYPE_P_HIGH, cfg5);
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(tightness.M64DP, cfg5.UnitP).ToString();

                    cont++;

                    // The test and reference flow rows are written only for types 0 and 1, using
                    // the first tightness unit.
                    if (tightness.Type == 0 || tightness.Type == 1)
                    {
                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TI-P";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Q.test");
                        arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_TIGHTNESS[0];
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.M64Qtest.ToString();

                        cont++;

                        arr[cont, ReportData.TAG_COLUMN_INDEX] = "TP_REF";
                        arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Q.Ref");
                        arr[cont, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_TIGHTNESS[0];
                        arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.M64QRef.ToString();

                        cont++;
                    }

                    // The result row is always the last row written, so unused rows stay null
                    // after it.
                    arr[cont, ReportData.TAG_COLUMN_INDEX] = "TI-RES";
                    arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance.GetTranslation("_Result");
                    arr[cont, ReportData.MU_COLUMN_INDEX + 1] = tightness.ResultToString;

                    rd.PlantMeasures.Add(arr);
                }
            }
        }

        /// <summary>
        /// Adds a ventilation table for K0 analyses whose average pressure is present. It has six
        /// rows: header, date, time, probe serial number, average pressure and result.
        /// </summary>
        protected override void bindVentilation(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            if (sample != null && rd != null)
            {
                Analysis a2 = null;
                if (sample.Analysis != null)
                {
                    a2 = sample.Analysis;
                }

                // Only a K0Analysis carries the Ventilation record. Other analysis types, or a
                // null analysis, add nothing.
                if (a2 is K0Analysis a)
                {
                    if (a.Ventilation is DataStructs.VENTILATION dt)
                    {
                        // The ventilation struct is passed by ref into a Ventilation object, which
                        // supplies PressureAVG, the date, the probe serial number and the result
                        // text.
                        var ventilation = new Ventilation(ref dt);
                        if (ventilation.PressureAVG.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                        {
                            // Exactly six rows are filled, so the table has no trailing null rows.
                            string[,] arr = new string[6, 4];
                            int cont = 0;
                            arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_VENTILATION;
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[3335, false];
                            cont++;

                            arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_DATE;
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[261, false];
                            arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DateTimeUtils.ToShortDateString(ventilation.Date.ToDateTime(), LanguageManager.Instance.Culture.Name);
                            cont++;

                            arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_TIME;
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[272, false];
                            arr[cont, ReportData.MU_COLUMN_INDEX + 1] =
                                DateTimeUtils.ToLongTimeString(ventilation.Date.ToDateTime(), LanguageManager.Instance.Culture.Name);
                            cont++;

                            arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_PROBE_SN;
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[3336, false];
                            arr[cont, ReportData.MU_COLUMN_INDEX + 1] = ventilation.ProbeSerialNumber;
                            cont++;

                            arr[cont, ReportData.TAG_COLUMN_INDEX] = ReportStringsManager.TAG_VENTILATION_P_AVG;
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[3335, false];
                            // The unit comes from GetMU called with the literal byte 46 and the
                            // same configuration, so it follows whichever report-list case that
                            // byte selects.
                            arr[cont, ReportData.MU_COLUMN_INDEX] = GetMU(46, cfg5);
                            // The average pressure is converted with the draft unit, as the
                            // Ventilation value is in GetValue.
                            arr[cont, ReportData.MU_COLUMN_INDEX + 1] = DataStructsFunctions.UnitConv_P(ventilation.PressureAVG, cfg5.UnitPDraft).ToString();
                            cont++;

                            arr[cont, ReportData.TAG_COLUMN_INDEX] = "VE_RSLT";
                            arr[cont, ReportData.LABEL_COLUMN_INDEX] = LanguageManager.Instance[1316, false];
                            arr[cont, ReportData.MU_COLUMN_INDEX + 1] = ventilation.ResultToString;

                            rd.PlantMeasures.Add(arr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a live snapshot into a new memory slot holding one K0 sample. The sample takes the
        /// snapshot's analysis and calculation, the given number when one is supplied, and the
        /// timestamp written into the analysis date.
        /// </summary>
        public override MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber, AnalyzerData aData, string notes = null)
        {
            // The slot is created empty by the analyzer data, and its fuel index is taken from the
            // analyzer's current fuel.
            var memoryLib = aData.FromEmpty();
            memoryLib.FuelIndex = aData.FuelCurrent.Number;
            // The sample is built over a fresh 1024-byte buffer before the snapshot's analysis and
            // calculation objects are attached to it.
            MemorySlotSampleLib sampleLib = new K0Sample(new byte[1024]);
            (sampleLib as Sample).Analysis = dt.Analysis;
            (sampleLib as Sample).Calculation = dt.Calculation;

            // The pattern test on the nullable matches only when it has a value. A null sample
            // number leaves the sample's default number.
            if (sampleNumber is ushort)
            {
                sampleLib.Number = sampleNumber.Value;
            }

            var sample = (sampleLib as Sample);
            var da = sample.Analysis;
            // The year is stored as its offset from 2000 in one byte, and the time keeps whole
            // seconds only, so sub-second parts of sampleDate are dropped.
            var d = new DataStructs.DATE { yer = (byte)(sampleDate.Year - 2000), mth = (byte)sampleDate.Month, day = (byte)sampleDate.Day, sec = (byte)sampleDate.Second, min = (byte)sampleDate.Minute, hrs = (byte)sampleDate.Hour };

            // The date is written into the analysis object, which is assigned back to the sample
            // before the sample is added as the slot's only entry.
            da.Date = d;
            sample.Analysis = da;
            memoryLib.Samples.Add(sampleLib);
            return memoryLib;
        }
    }
}
