/*
 * Turns stored analyzer samples into string tables and labels for analysis reports. Subclasses
 * supply the tag, label, unit, value and gas lookups and the draft, temperature, pressure,
 * velocity, tightness and ventilation binders. This class supplies the smoke, ambient CO,
 * ionization and burner power binders, the gas label builder and the printer character
 * substitution. BindPlantMeasures picks one sample from a Record and runs every binder on it in a
 * fixed order. Each binder appends a string[rows, 4] table to rd.PlantMeasures only when its
 * measure is present, with the tag, translated label, unit and value in the columns named by
 * ReportData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1;
using EllaLio.Core.K1.Data.Analyzer;

namespace EllaLio.Core.Report
{
    /// <summary>
    /// Manages the strings for Analysis Reports used in AAS
    ///     and ALT/ELDARIX products
    /// </summary>
    public abstract class ReportStringsManager
    {
        /// <summary>
        /// Row 0 holds the characters to find and row 1 holds the replacement at the same column
        /// index. The rectangular array keeps both rows the same length. ReduceFont walks the
        /// columns in order, so a character produced by a later column is never passed through an
        /// earlier one again.
        /// </summary>
        public static readonly string[,]
            REDUCED_CHARACTERS =
            {
                {"μ", "α", "₂"},
                {"µ", "©", "μ"}
            }; // These characters are not supported in the A161 THT printer, so we have to replace them by other

        /// <summary>
        /// Each tag's value equals its own name, except ATTRIBUTE_VERSION, which is "Version".
        /// bindAmbientCO writes TAG_CO_MAX into the tag column of its row.
        /// </summary>
        public static readonly string
            TAG_DATE = "TAG_DATE",
            TAG_TIME = "TAG_TIME",

            TAG_02_PERC = "TAG_02_PERC",
            TAG_C02_PERC = "TAG_C02_PERC",
            TAG_T_FLUE = "TAG_T_FLUE",
            TAG_T_AIR = "TAG_T_AIR",
            TAG_T_DT = "TAG_T_DT",
            TAG_CO_MAX = "TAG_CO_MAX",
            TAG_P_DIFF = "TAG_P_DIFF",
            TAG_GAS2 = "TAG_GAS2",
            TAG_GAS2REFO2 = "TAG_GAS2REFO2",
            TAG_GAS3 = "TAG_GAS3",
            TAG_GAS3REFO2 = "TAG_GAS3REFO2",
            TAG_LAMBDA = "TAG_LAMBDA",
            TAG_AIRXS = "TAG_AIRXS",
            TAG_QS = "TAG_QS",
            TAG_ES = "TAG_ES",
            TAG_EC = "TAG_EC",
            TAG_ET = "TAG_ET",
            TAG_QSHHV = "TAG_QSHHV",
            TAG_QTHHV = "TAG_QTHHV",
            TAG_ESHHV = "TAG_ESHHV",
            TAG_ECHHV = "TAG_ECHHV",
            TAG_ETHHV = "TAG_ETHHV",
            TAG_GASNOX = "TAG_GASNOX",
            TAG_GASNOXREFO2 = "TAG_GASNOXREFO2",
            TAG_POISON_INDEX = "TAG_POISON_INDEX",
            TAG_T_FLOW = "TAG_T_FLOW",
            TAG_DRAFT = "TAG_DRAFT",
            TAG_DRAFT_T_OUT = "TAG_DRAFT_T_OUT",
            TAG_DRAFT_P_RIF = "TAG_DRAFT_P_RIF",
            TAG_PRESSURE = "TAG_PRESSURE",
            TAG_PRESSURE_AUX = "TAG_PRESSURE_AUX",
            TAG_T_AUX = "TAG_T_AUX",
            TAG_TFLUE_AUX = "TAG_TFLUE_AUX",
            TAG_TAIR_AUX = "TAG_TAIR_AUX",
            TAG_T_DT_AUX = "TAG_T_DT_AUX",

            TAG_NDIRHC = "TAG_NDIRHC",
            TAG_NDIRHCREFO2 = "TAG_NDIRHCREFO2",
            TAG_NDIRHCppm = "TAG_NDIRHCppm",
            TAG_NDIRHCREFO2ppm = "TAG_NDIRHCREFO2ppm",

            TAG_NUMBER = "TAG_NUMBER",
            TAG_MODEL = "TAG_MODEL",
            TAG_SERIAL_NUMBER = "TAG_SERIAL_NUMBER",

            TAG_CLIENT = "TAG_CLIENT",
            TAG_CLIENT_PHONE = "TAG_CLIENT_PHONE",
            TAG_CLIENT_ADDRESS_1 = "TAG_CLIENT_ADDRESS_1",
            TAG_CLIENT_ADDRESS_2 = "TAG_CLIENT_ADDRESS_2",
            TAG_CLIENT_ADDRESS_3 = "TAG_CLIENT_ADDRESS_3",

            TAG_BURNER = "TAG_BURNER",
            TAG_BURNER_PHONE = "TAG_BURNER_PHONE",
            TAG_BURNER_ADDRESS_1 = "TAG_BURNER_ADDRESS_1",
            TAG_BURNER_ADDRESS_2 = "TAG_BURNER_ADDRESS_2",
            TAG_BURNER_ADDRESS_3 = "TAG_BURNER_ADDRESS_3",

            TAG_OPERATOR = "TAG_OPERATOR",

            TAG_TIME_TIGHT_STAB = "TAG_TIME_TIGHT_STAB",
            TAG_TIME_TIGHT_TEST = "TAG_TIME_TIGHT_TEST",

            TAG_VENTILATION = "TAG_VENTILATION",
            TAG_VENTILATION_P_AVG = "TAG_VENTILATION_P_AVG",
            TAG_PROBE_SN = "TAG_PROBE_SN",
            TAG_ALTITUDE = "TAG_ALTITUDE",
            TAG_CONVERGENCY_FLAG = "TAG_CONVERGENCY_FLAG",
            TAG_DELTAP = "TAG_DELTAP",
            TAG_DENSITY = "TAG_DENSITY",
            TAG_FUEL_TYPE = "TAG_FUEL_TYPE",
            TAG_MILLIVOLT = "TAG_MILLIVOLT",
            TAG_P1 = "TAG_P1",
            TAG_P2 = "TAG_P2",
            TAG_P_ATM_STR = "TAG_P_ATM_STR",
            TAG_P_DIFF_REL = "TAG_P_DIFF_REL",
            TAG_P_FLUE = "TAG_P_FLUE",
            TAG_QREF = "TAG_QREF",
            TAG_QTEST = "TAG_QTEST",
            TAG_REPORT = "TAG_REPORT",
            TAG_RESULTS_READING = "TAG_RESULTS_READING",
            TAG_SAMPLE_REPORT = "TAG_SAMPLE_REPORT",
            TAG_TIGHTNESS = "TAG_TIGHTNESS",
            TAG_TIGHT_GASCOMB = "TAG_TIGHT_GASCOMB",
            TAG_TIGHT_GASTEST = "TAG_TIGHT_GASTEST",
            TAG_TIGHT_PLANT = "TAG_TIGHT_PLANT",
            TAG_TIGHT_REGULATION = "TAG_TIGHT_REGULATION",
            TAG_TIGHT_RESULT = "TAG_TIGHT_RESULT",
            TAG_TIGHT_VOLUME = "TAG_TIGHT_VOLUME",
            TAG_TYPE_DEVICE = "TAG_TYPE_DEVICE",
            TAG_TYPE_GAS = "TAG_TYPE_GAS",
            TAG_T_DIFF = "TAG_T_DIFF",
            TAG_T_RETURN = "TAG_T_RETURN",
            TAG_UOM = "TAG_UOM",
            TAG_UOM_VALUE = "TAG_UOM_VALUE",
            TAG_VELOCITY = "TAG_VELOCITY",
            TAG_VELOCITY_COEFFICIENT = "TAG_VELOCITY_COEFFICIENT",
            ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// Reduces the size of the font of the A161 Thermal printer, by replacing characters from this
        /// printer which are not available
        /// </summary>
        public static string ReduceFont(string input)
        {
            // GetLength(1) counts the columns, so there is one Replace per find/replace pair; with
            // three columns, "α" in the input becomes "©". Replace is called on input, so a null
            // input throws NullReferenceException, while an empty string comes back empty.
            for (int i = 0; i < REDUCED_CHARACTERS.GetLength(1); i++)
                input = input.Replace(REDUCED_CHARACTERS[0, i], REDUCED_CHARACTERS[1, i]);

            // Strings are immutable, so the caller's original string is left unchanged and only
            // the returned value carries the substitutions.
            return input;
        }

        /// <summary>
        /// Gets the tag given
        /// </summary>
        public abstract string GetTag(byte rpt);

        /// <summary>
        /// Gets the label given
        /// </summary>
        public abstract string GetLabel(byte reportListEnum, Configuration5 cfg5, List<Sensor> sensors,
            K1AnalyzerData k1AData = null);

        /// <summary>
        /// Gets the MU for the report plant measure given
        /// </summary>
        public abstract string GetMU(byte rpt, Configuration5 cfg5, K1AnalyzerData k1AData = null);

        /// <summary>
        /// Gets the value for the report plant measure given
        /// </summary>
        public abstract string GetValue(byte rpt, MemorySlotSampleLib sample, Fuel fuel, Configuration5 cfg5,
            out bool alarmed);

        /// <summary>
        /// This method returns the value for the gas selected
        /// </summary>
        public abstract m64 GetGasValue(Analysis analysis, Calculation calculation, Fuel fuel, byte gasIndexZeroBased,
            Configuration5 cfg5);

        /// <summary>
        /// This method returns the value for the gas selected RefO2%
        /// </summary>
        public abstract m64 GetGasRefO2Value(Calculation calculation, Fuel fuel, byte gasIndexZeroBased,
            Configuration5 cfg5);

        /// <summary>
        /// This method takes the values given and converts them in a memory slot that can be stored in the analyzer memory
        /// </summary>
        public abstract MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber,
            AnalyzerData aData, string notes = null);

        /// <summary>
        /// Subclasses implement these binders, which receive the sample chosen by BindPlantMeasures
        /// and the same ReportData. They are called in the order set out in that method, so their
        /// tables interleave with the ones from the concrete binders below.
        /// </summary>
        protected abstract void bindDraft(Sample sample, ReportData rd, Configuration5 cfg5);
        protected abstract void bindTemperature(Sample sample, ReportData rd, Configuration5 cfg5);
        protected abstract void bindPressure(Sample sample, ReportData rd, Configuration5 cfg5);
        /// <summary>
        /// altitudeMu is passed through unchanged from the BindPlantMeasures argument.
        /// </summary>
        protected abstract void bindVelocity(Sample sample, ReportData rd, Configuration5 cfg5, byte altitudeMu);
        protected abstract void bindTightness(Sample sample, ReportData rd, Configuration5 cfg5);
        protected abstract void bindVentilation(Sample sample, ReportData rd, Configuration5 cfg5);

        /// <summary>
        /// Gets the label for the gas selected (SO2, CO, CO 1, CO 2, ...)
        /// </summary>
        public string GetGasLabel(byte gasIndexZeroBased, bool refO2, Configuration5 cfg5, List<Sensor> sensors)
        {
            // With a null cfg5 the gas name is skipped and the label starts empty, so it can hold
            // only the suffixes added below.
            var str = "";
            if (cfg5 != null)
                str = DataStructsFunctions.MeasTypeToString(cfg5.GetTypeGas(gasIndexZeroBased), false);

            // When the configuration has more than one sensor for this gas, a one-based number
            // follows an underscore and the translated L_460 text, so index 1 ends in "2".
            if (DataStructsFunctions.SensorGasMultiple(gasIndexZeroBased, sensors, cfg5))
                str += "_" + LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_460) +
                       (gasIndexZeroBased + 1);

            // The reference O2 percentage is formatted with one decimal in the invariant culture.
            // For example, gas index 1 with multiple sensors and RefO2 3 gives the gas name + "_"
            // + translation + "2 3.0%".
            if (refO2)
                str += " " + cfg5.GetRefO2(gasIndexZeroBased).ToString("0.0",
                           CultureInfo.InvariantCulture) +
                       "%";

            return str;
        }

        /// <summary>
        /// Binds the plant measures of the last non-average sample of the record
        /// </summary>
        public virtual void BindPlantMeasures(MemorySlotLib memSlot, ReportData rd, Configuration5 cfg5,
            ANALYSIS_AVAIL_ENUM fraAnalysisAvail, byte altitudeMu)
        {
            // Only a Record with a non-null Samples list is bound, and any other memory slot type
            // produces no tables. The loop never uses its item and always exits on its first pass,
            // so it runs at most once and an empty Samples list binds nothing.
            if (memSlot is Record rec && rec.Samples != null)
                foreach (var sample in rec.Samples)
                {
                    // A null rd stops the method before anything is bound, because every binder
                    // needs it to add tables.
                    if (rd == null)
                        break;

                    // The sample is looked up by the number of the last non-average sample rather
                    // than taken from the loop. If no such sample exists, nothing is bound.
                    var smp = rec.GetSampleByNumber(rec.GetNumberOfLastNonAVGSample());
                    if (smp == null)
                        break;

                    // This call order is the order in which the tables appear in rd.PlantMeasures.
                    bindDraft(smp, rd, cfg5);
                    bindSmoke(smp, rd);
                    bindAmbientCO(smp, rd, rec, fraAnalysisAvail);
                    bindTemperature(smp, rd, cfg5);
                    bindPressure(smp, rd, cfg5);
                    bindIonization(smp, rd);
                    bindVelocity(smp, rd, cfg5, altitudeMu);
                    bindTightness(smp, rd, cfg5);
                    bindBurnerPower(smp, rd);
                    bindVentilation(smp, rd, cfg5);
                    // Leaving the loop here makes sure the selected sample is bound only once,
                    // however many samples the record holds.
                    break;
                }
        }

        /// <summary>
        /// Binds the Smoke measures
        /// </summary>
        protected void bindSmoke(Sample sample, ReportData rd)
        {
            // The table is added when at least one of the three smoke readings differs from NA. If
            // all three are NA, no smoke section appears, whatever smokeAVG holds.
            if (sample != null && rd != null)
                if (sample.Analysis.Smoke.smoke1 != (byte) SpecialDataEnum.NA ||
                    sample.Analysis.Smoke.smoke2 != (byte) SpecialDataEnum.NA ||
                    sample.Analysis.Smoke.smoke3 != (byte) SpecialDataEnum.NA)
                {
                    // There are five rows: a group header, three readings and the average. The MU
                    // column stays null in every row, because smoke values are written without a
                    // unit.
                    var tempValue = new string[5, 4];

                    var index = 0;
                    // The header row's tag is the group marker built from the begin marker, the
                    // smoke group and the end marker. Its label is translated, and its MU and
                    // value cells stay null.
                    tempValue[index, ReportData.TAG_COLUMN_INDEX] =
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_BEGIN + ReportData.TAG_GROUP_SMOKE +
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_END;
                    tempValue[index, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_502);
                    index++;

                    tempValue[index, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_COLUMN_1;
                    tempValue[index, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_501) + " 1";
                    // A reading is printed as its byte value unless it is FORBIDDEN or NA, in
                    // which case DEFAULT_VALUE is shown; for example, smoke1 = 2 gives "2".
                    tempValue[index, ReportData.MU_COLUMN_INDEX + 1] = sample.Analysis.Smoke.smoke1 !=
                                                                       (byte) SpecialDataEnum.FORBIDDEN &&
                                                                       sample.Analysis.Smoke.smoke1 !=
                                                                       (byte) SpecialDataEnum.NA
                        ? sample.Analysis.Smoke.smoke1.ToString()
                        : LangConsts.DEFAULT_VALUE;
                    index++;

                    tempValue[index, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_COLUMN_2;
                    tempValue[index, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_501) + " 2";
                    tempValue[index, ReportData.MU_COLUMN_INDEX + 1] = sample.Analysis.Smoke.smoke2 !=
                                                                       (byte) SpecialDataEnum.FORBIDDEN &&
                                                                       sample.Analysis.Smoke.smoke2 !=
                                                                       (byte) SpecialDataEnum.NA
                        ? sample.Analysis.Smoke.smoke2.ToString()
                        : LangConsts.DEFAULT_VALUE;
                    index++;

                    tempValue[index, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_COLUMN_3;
                    tempValue[index, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_501) + " 3";
                    tempValue[index, ReportData.MU_COLUMN_INDEX + 1] = sample.Analysis.Smoke.smoke3 !=
                                                                       (byte) SpecialDataEnum.FORBIDDEN &&
                                                                       sample.Analysis.Smoke.smoke3 !=
                                                                       (byte) SpecialDataEnum.NA
                        ? sample.Analysis.Smoke.smoke3.ToString()
                        : LangConsts.DEFAULT_VALUE;
                    index++;

                    // The average row follows the same FORBIDDEN/NA rule, applied to smokeAVG.
                    tempValue[index, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_COLUMN_AVERAGE;
                    tempValue[index, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_187);
                    tempValue[index, ReportData.MU_COLUMN_INDEX + 1] = sample.Analysis.Smoke.smokeAVG !=
                                                                       (byte) SpecialDataEnum.FORBIDDEN &&
                                                                       sample.Analysis.Smoke.smokeAVG !=
                                                                       (byte) SpecialDataEnum.NA
                        ? sample.Analysis.Smoke.smokeAVG.ToString()
                        : LangConsts.DEFAULT_VALUE;

                    rd.PlantMeasures.Add(tempValue);
                }
        }

        /// <summary>
        /// Binds the Ambient Gas measures
        /// </summary>
        protected void bindAmbientCO(Sample sample, ReportData rd, Record rec, ANALYSIS_AVAIL_ENUM fraAnalysisAvail)
        {
            if (sample != null && rd != null && rec != null)
            {
                // COmax is wrapped in an m64 so its status can be tested. A NOT_PRESENT status
                // skips the whole ambient gas section.
                var val = new m64(sample.Analysis.AmbientGas.COmax);

                if (val.Status != MEAS_STATUS_ENUM.NOT_PRESENT)
                {
                    // Three rows are allocated: the header, the CO max reading and an optional AdE
                    // result. When the record is not an AdE record, the third row keeps all its
                    // cells null.
                    var tempValue = new string[3, 4];

                    var row = 0;
                    tempValue[row, ReportData.TAG_COLUMN_INDEX] =
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_BEGIN + ReportData.TAG_GROUP_AMBIENT_GAS +
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_END;
                    tempValue[row, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_492);
                    row++;

                    tempValue[row, ReportData.TAG_COLUMN_INDEX] = TAG_CO_MAX;
                    tempValue[row, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_552);
                    // The unit is the first entry of MU_STANDARD_CONCENTRATION, and the value is
                    // the m64's own string form.
                    tempValue[row, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_STANDARD_CONCENTRATION[0];
                    tempValue[row, ReportData.MU_COLUMN_INDEX + 1] = val.ToString();
                    row++;

                    // The AdE check looks at both the analysis availability flags and all the
                    // samples in the record, not only the selected one.
                    if (MemorySlotLib.IsAdERecord(fraAnalysisAvail, rec.Samples))
                    {
                        tempValue[row, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_AMBIENT_CO_ADE_RESULT;
                        tempValue[row, ReportData.LABEL_COLUMN_INDEX] =
                            LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_5379);
                        // The record maps the CO max value and the availability flags to a
                        // translation ID, and that text becomes the value cell.
                        tempValue[row, ReportData.MU_COLUMN_INDEX + 1] =
                            LanguageManager.Instance.GetTranslation(rec.GetAdEResultID(val, fraAnalysisAvail));
                        row++;
                    }

                    rd.PlantMeasures.Add(tempValue);
                }
            }
        }

        /// <summary>
        /// Binds the Ionization I measures
        /// </summary>
        protected void bindIonization(Sample sample, ReportData rd)
        {
            if (sample != null && rd != null)
            {
                var val = new m64(sample.Analysis.Ionization.I);

                if (val.Status != MEAS_STATUS_ENUM.NOT_PRESENT)
                {
                    var tempValue = new string[2, 4];
                    var row = 0;
                    tempValue[row, ReportData.TAG_COLUMN_INDEX] =
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_BEGIN + ReportData.TAG_GROUP_IONIZATION +
                        ReportData.TAG_GROUP_PLANT_MEASURE_INFO_END;
                    tempValue[row, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_5513);
                    row++;

                    tempValue[row, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_IONIZATION_I;
                    tempValue[row, ReportData.LABEL_COLUMN_INDEX] =
                        LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_5514);
                    tempValue[row, ReportData.MU_COLUMN_INDEX] = DataStructs.MU_I_ION[0];
                    tempValue[row, ReportData.MU_COLUMN_INDEX + 1] = val.ToString();

                    rd.PlantMeasures.Add(tempValue);
                }
            }
        }

        /// <summary>
        /// Binds the burner power measures
        /// </summary>
        protected void bindBurnerPower(Sample sample, ReportData rd)
        {
            // Any pwr above -1, including zero, produces the row, and -1 or lower leaves burner
            // power out of the report.
            if (sample != null && rd != null && sample.Analysis.ThermalPower.pwr > -1)
            {
                // Unlike the other binders, this table has a single row and no group header row.
                var tempValue = new string[1, 4];
                tempValue[0, ReportData.TAG_COLUMN_INDEX] = ReportData.TAG_POWERVALUE;
                tempValue[0, ReportData.LABEL_COLUMN_INDEX] =
                    LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_5413);
                // The unit cell is a translated text, not an entry from DataStructs.
                tempValue[0, ReportData.MU_COLUMN_INDEX] =
                    LanguageManager.Instance.GetTranslation(LangTable.cTranslation.L_5042);
                // pwr is converted to decimal and multiplied by 10^-2, so a stored 12345 becomes
                // 123.45. That number goes to NumUtils.Stored with 2 and the culture name of the
                // current language.
                tempValue[0, ReportData.MU_COLUMN_INDEX + 1] =
                    NumUtils.Stored(((decimal) sample.Analysis.ThermalPower.pwr * (decimal) Math.Pow(10, -2)), 2,
                        LanguageManager.Instance.Culture.Name);

                rd.PlantMeasures.Add(tempValue);
            }
        }
    }
}
