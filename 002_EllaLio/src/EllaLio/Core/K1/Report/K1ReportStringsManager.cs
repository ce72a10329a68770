/*
 * Builds report text for K1 analyzer data. Each public hook casts a byte to AnalysisIndex and maps
 * it to a localized label, a unit string or a fixed report tag, and GetValue formats the stored
 * EEREP measure directly. Labels and units read the K1 configuration from the K1AnalyzerData
 * argument on every call, so reference-O2 percentages and unit codes follow its current instance.
 * Internal helpers do the same for AuxiliaryIndex values. The plant-measure binding hooks do
 * nothing, the gas-value hooks report absent measures, and ConvertSnapToMemory wraps a live K1
 * output into a one-sample memory record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using MITEVEX.Lang.Core;

using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.Report;

namespace EllaLio.Core.K1.Report
{
    /// <summary>
    /// The same AnalysisIndex value picks parallel cases in GetLabel, GetMU and GetTag. A new index
    /// therefore needs a case in all three; otherwise label and tag fall back to the enum name, and
    /// the unit falls back to a fixed language entry.
    /// </summary>
    public class K1ReportStringsManager : ReportStringsManager
    {        
        /// <summary>
        /// Returns the localized caption for one analysis index. Reference-O2 variants append the
        /// configured percentage, and HHV variants append a second language entry plus the literal
        /// " _H".
        /// </summary>
        public override string GetLabel(byte analysisIndexEnum, Configuration5 cfg5, List<Sensor> sensors, K1AnalyzerData k1AData = null)
        {
            // This is read before the switch, so every call needs a non-null K1AnalyzerData, even
            // for cases that use no configuration.
            K1DataStructs.EEPCONFIGURATION u = k1AData.K1Configuration.Instance;
            // A byte that matches no enum member reaches the default branch, and Enum.ToString
            // then returns its number, e.g. byte 200 yields "200".
            AnalysisIndex i = (AnalysisIndex)analysisIndexEnum;

            switch (i)
            {
                case AnalysisIndex.T_FLUE:
                    return LanguageManager.Instance[1105];
                case AnalysisIndex.T_AIR:
                    return LanguageManager.Instance[1106];
                case AnalysisIndex.T_DT:
                    return LanguageManager.Instance[1107];
                case AnalysisIndex.CNC_O2_GAS:
                    return LanguageManager.Instance[601];
                case AnalysisIndex.CNC_CO_GAS:
                    return LanguageManager.Instance[602];
                case AnalysisIndex.CNC_CO_GAS_refO2:
                    // Invariant culture keeps a dot decimal separator whatever the UI culture is.
                    // For example, refO2[1] = 3 gives the CO caption followed by " 3.0%".
                    return LanguageManager.Instance[602] + " " + u.analysisUser.refO2[1].ToString("F1", CultureInfo.InvariantCulture) + "%";
                case AnalysisIndex.CNC_NO_GAS:
                    return LanguageManager.Instance[603];
                case AnalysisIndex.CNC_NO_GAS_refO2:
                    // NO takes its reference percentage from refO2[2], the same slot that the NOx
                    // reference label below uses.
                    return LanguageManager.Instance[603] + " " + u.analysisUser.refO2[2].ToString("F1", CultureInfo.InvariantCulture) + "%";
                case AnalysisIndex.CNC_CO2_T:
                    return LanguageManager.Instance[1102];
                case AnalysisIndex.LAMBDA:
                    return LanguageManager.Instance[1103];
                case AnalysisIndex.EXC_AIR:
                    return LanguageManager.Instance[1104];
                case AnalysisIndex.QS:
                    return LanguageManager.Instance[1108];
                case AnalysisIndex.ES:
                    return LanguageManager.Instance[1109];
                case AnalysisIndex.EC:
                    return LanguageManager.Instance[1110];
                case AnalysisIndex.ET:
                    return LanguageManager.Instance[1111];
                case AnalysisIndex.QS_HHV:
                    // The five HHV labels share one pattern: their own language entry, then entry
                    // 1191, then " _H", each joined by a space.
                    return LanguageManager.Instance[1112] + " " + LanguageManager.Instance[1191] + " _H";
                case AnalysisIndex.ES_HHV:
                    return LanguageManager.Instance[1114] + " " + LanguageManager.Instance[1191] + " _H";
                case AnalysisIndex.EC_HHV:
                    return LanguageManager.Instance[1115] + " " + LanguageManager.Instance[1191] + " _H";
                case AnalysisIndex.ET_HHV:
                    return LanguageManager.Instance[1116] + " " + LanguageManager.Instance[1191] + " _H";
                case AnalysisIndex.QT_HHV:
                    return LanguageManager.Instance[1113] + " " + LanguageManager.Instance[1191] + " _H";
                case AnalysisIndex.CNC_NOx_GAS:
                    return LanguageManager.Instance[1120];
                case AnalysisIndex.CNC_NOx_GAS_refO2:
                    return LanguageManager.Instance[1120] + " " + u.analysisUser.refO2[2].ToString("F1", CultureInfo.InvariantCulture) + "%";
                case AnalysisIndex.POISON_INDEX:
                    return LanguageManager.Instance[1134];
                case AnalysisIndex.CNC_CO_GAS_ref0:
                    return LanguageManager.Instance[602] + " " + Convert.ToDouble(0).ToString("F1", CultureInfo.InvariantCulture) + "%";
                case AnalysisIndex.CNC_NO_GAS_ref0:
                    return LanguageManager.Instance[603] + " " + Convert.ToDouble(0).ToString("F1", CultureInfo.InvariantCulture) + "%";
                case AnalysisIndex.CNC_NOx_GAS_ref0:
                    return LanguageManager.Instance[1120] + " " + Convert.ToDouble(0).ToString("F1", CultureInfo.InvariantCulture) + "%";
                default:
                    return i.ToString();
            }
        }

        /// <summary>
        /// Returns the unit string for an analysis index. Most gas and temperature cases look up a
        /// unit code in analysisUser.unit and format it through K1DataStructsFunctions.MU; the rest
        /// use fixed language entries.
        /// </summary>
        public override string GetMU(byte analysisIndexEnum, Configuration5 cfg5, K1AnalyzerData k1AData = null)
        {
            // Like GetLabel, this dereferences k1AData before any case is chosen.
            K1DataStructs.EEPCONFIGURATION u = k1AData.K1Configuration.Instance;
            AnalysisIndex i = (AnalysisIndex)analysisIndexEnum;

            switch (i)
            {
                case AnalysisIndex.T_FLUE:
                case AnalysisIndex.T_AIR:
                case AnalysisIndex.T_DT:
                    // All three temperature indices share unit slot 10, so changing that slot
                    // changes all of them together.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[10]));
                case AnalysisIndex.CNC_O2_GAS:
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[0]));
                case AnalysisIndex.CNC_CO_GAS:
                case AnalysisIndex.CNC_CO_GAS_refO2:
                case AnalysisIndex.CNC_CO_GAS_ref0:
                    // Plain, reference-O2 and ref0 CO values all share slot 1, so the ref variants
                    // always show the same unit as the raw gas.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[1]));
                case AnalysisIndex.CNC_NO_GAS:
                case AnalysisIndex.CNC_NO_GAS_refO2:
                case AnalysisIndex.CNC_NO_GAS_ref0:
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[2]));
                case AnalysisIndex.CNC_CO2_T:
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[6]));
                case AnalysisIndex.LAMBDA:
                    // Lambda is the only case that returns an empty unit string.
                    return ("");
                case AnalysisIndex.EXC_AIR:
                case AnalysisIndex.QS:
                case AnalysisIndex.ES:
                case AnalysisIndex.EC:
                case AnalysisIndex.ET:
                case AnalysisIndex.QS_HHV:
                case AnalysisIndex.ES_HHV:
                case AnalysisIndex.EC_HHV:
                case AnalysisIndex.ET_HHV:
                case AnalysisIndex.QT_HHV:
                    // Excess air and every loss or efficiency index, including the HHV ones, use
                    // the same language entry and ignore the configured units.
                    return (LanguageManager.Instance[235]);
                case AnalysisIndex.CNC_NOx_GAS:
                case AnalysisIndex.CNC_NOx_GAS_refO2:
                case AnalysisIndex.CNC_NOx_GAS_ref0:
                    // NOx reuses slot 2, the NO slot, so NO and NOx always display the same unit.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[2]));
                case AnalysisIndex.POISON_INDEX:
                    return (LanguageManager.Instance[235]);
                default:
                    // Unknown indices get language entry 239 instead of an empty string.
                    return (LanguageManager.Instance[239]);
            }
        }

        /// <summary>
        /// Maps an analysis index to its fixed report tag. No configuration is involved, so this
        /// method needs no analyzer data.
        /// </summary>
        public override string GetTag(byte analysisIndexEnum)
        {
            AnalysisIndex i = (AnalysisIndex)analysisIndexEnum;

            switch (i)
            {
                case AnalysisIndex.T_FLUE:
                    return (ReportStringsManager.TAG_T_FLUE);
                case AnalysisIndex.T_AIR:
                    return (ReportStringsManager.TAG_T_AIR);
                case AnalysisIndex.T_DT:
                    return (ReportStringsManager.TAG_T_DT);
                case AnalysisIndex.CNC_O2_GAS:
                    return (ReportStringsManager.TAG_02_PERC);
                case AnalysisIndex.CNC_CO_GAS:
                    return (ReportStringsManager.TAG_GAS2);
                case AnalysisIndex.CNC_CO_GAS_refO2:
                    return (ReportStringsManager.TAG_GAS2REFO2);
                case AnalysisIndex.CNC_NO_GAS:
                    return (ReportStringsManager.TAG_GAS3);
                case AnalysisIndex.CNC_NO_GAS_refO2:
                    return (ReportStringsManager.TAG_GAS3REFO2);
                case AnalysisIndex.CNC_CO2_T:
                    return (ReportStringsManager.TAG_C02_PERC);
                case AnalysisIndex.LAMBDA:
                    return (ReportStringsManager.TAG_LAMBDA);
                case AnalysisIndex.EXC_AIR:
                    return (ReportStringsManager.TAG_AIRXS);
                case AnalysisIndex.QS:
                    return (ReportStringsManager.TAG_QS);
                case AnalysisIndex.ES:
                    return (ReportStringsManager.TAG_ES);
                case AnalysisIndex.EC:
                    return (ReportStringsManager.TAG_EC);
                case AnalysisIndex.ET:
                    return (ReportStringsManager.TAG_ET);
                case AnalysisIndex.QS_HHV:
                    return (ReportStringsManager.TAG_QSHHV);
                case AnalysisIndex.ES_HHV:
                    return (ReportStringsManager.TAG_ESHHV);
                case AnalysisIndex.EC_HHV:
                    return (ReportStringsManager.TAG_ECHHV);
                case AnalysisIndex.ET_HHV:
                    return (ReportStringsManager.TAG_ETHHV);
                case AnalysisIndex.QT_HHV:
                    return (ReportStringsManager.TAG_QTHHV);
                case AnalysisIndex.CNC_NOx_GAS:
                    return (ReportStringsManager.TAG_GASNOX);
                case AnalysisIndex.CNC_NOx_GAS_refO2:
                    return (ReportStringsManager.TAG_GASNOXREFO2);
                case AnalysisIndex.POISON_INDEX:
                    return (ReportStringsManager.TAG_POISON_INDEX);
                case AnalysisIndex.CNC_CO_GAS_ref0:
                    // The ref0 tags are the base gas tag with a literal "0%" suffix, e.g. TAG_GAS2
                    // becomes TAG_GAS2 + "0%". That keeps them distinct from the refO2 tags.
                    return (ReportStringsManager.TAG_GAS2 + "0%");
                case AnalysisIndex.CNC_NO_GAS_ref0:
                    return (ReportStringsManager.TAG_GAS3 + "0%");
                case AnalysisIndex.CNC_NOx_GAS_ref0:
                    return (ReportStringsManager.TAG_GASNOX + "0%");
                default:
                    // Unmatched indices use the enum name as the tag, matching GetLabel's
                    // fallback.
                    return (i.ToString());
            }
        }

        /// <summary>
        /// Formats the measure at analysesIndex by wrapping the EEREP stored in the K1 sample and
        /// calling ToString. No alarm evaluation happens here.
        /// </summary>
        public override string GetValue(byte analysesIndex, EllaLio.Core.Data.Analyzer.MemorySlotSampleLib sampleLib, EllaLio.Core.Data.Analyzer.Fuel fuel, EllaLio.Core.Data.Analyzer.Configuration5 cfg5, out bool alarmed)
        {
            alarmed = false;
            // sampleLib must be a K1MemorySample, and analysesIndex must be within its Measures
            // array. The element is passed by ref, so the array slot itself is handed to EERep.
            return (new EERep(ref (sampleLib as K1MemorySample).Measures[analysesIndex]).ToString());
        }

        /// <summary>
        /// Maps auxiliary indices to report tags. Anything not listed returns null, not an empty
        /// string.
        /// </summary>
        internal string GetAuxNameTag(AuxiliaryIndex ket)
        {
            switch (ket)
            {
                case AuxiliaryIndex.T_MEAS_FLUE:
                    return (ReportStringsManager.TAG_TFLUE_AUX);
                case AuxiliaryIndex.T_MEAS_AIR:
                    return (ReportStringsManager.TAG_TAIR_AUX);
                case AuxiliaryIndex.T_MEAS_DT:
                    return (ReportStringsManager.TAG_T_DT_AUX);
                case AuxiliaryIndex.P_MEAS_PRESSURE:
                    return (ReportStringsManager.TAG_PRESSURE_AUX);
                case AuxiliaryIndex.CNC_CO_MAX:
                    return (ReportStringsManager.TAG_CO_MAX);
                case AuxiliaryIndex.P_MEAS_DRAFT:
                    return (ReportStringsManager.TAG_DRAFT);
                case AuxiliaryIndex.P_MEAS_DRAFT_RIF:
                    return (ReportStringsManager.TAG_DRAFT_P_RIF);
                case AuxiliaryIndex.T_MEAS_DRAFT:
                    return (ReportStringsManager.TAG_DRAFT_T_OUT);
            }

            // Callers can tell "no tag" from a tag by testing for null here, whereas GetAuxLabel
            // and GetAuxMU return "".
            return (null);
        }

        /// <summary>
        /// T_MEAS_DT has a tag in GetAuxNameTag but no case here, so its label comes out as "".
        /// </summary>
        internal string GetAuxLabel(AuxiliaryIndex ket)
        {
            switch (ket)
            {
                case AuxiliaryIndex.T_MEAS_FLUE:
                    return (LanguageManager.Instance[1303]);
                case AuxiliaryIndex.T_MEAS_AIR:
                    return (LanguageManager.Instance[1304]);
                case AuxiliaryIndex.P_MEAS_PRESSURE:
                    return (LanguageManager.Instance[482]);
                case AuxiliaryIndex.CNC_CO_MAX:
                    return (LanguageManager.Instance[1127]);
                case AuxiliaryIndex.P_MEAS_DRAFT:
                    return (LanguageManager.Instance[1125]);
                case AuxiliaryIndex.P_MEAS_DRAFT_RIF:
                    // The reference draft label is the draft caption followed by entry 1299,
                    // joined by a space.
                    return (LanguageManager.Instance[1125] + " " + LanguageManager.Instance[1299]);
                case AuxiliaryIndex.T_MEAS_DRAFT:
                    return (LanguageManager.Instance[1301]);
            }

            return ("");
        }

        /// <summary>
        /// Takes the base AnalyzerData type and casts it to K1AnalyzerData, so only K1 analyzer
        /// data can be passed in.
        /// </summary>
        internal string GetAuxMU(AuxiliaryIndex ket, AnalyzerData k1AData)
        {
            K1DataStructs.EEPCONFIGURATION u = ((K1AnalyzerData)k1AData).K1Configuration.Instance;

            switch (ket)
            {
                case AuxiliaryIndex.T_MEAS_FLUE:
                case AuxiliaryIndex.T_MEAS_AIR:
                    // Auxiliary flue and air temperatures use slot 10, the same unit as the main
                    // temperature analyses in GetMU.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[10]));
                case AuxiliaryIndex.P_MEAS_PRESSURE:
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[11]));
                case AuxiliaryIndex.CNC_CO_MAX:
                    // CO max is shown in the CO gas unit, slot 1, so it always matches the CO
                    // analysis rows.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[1]));
                case AuxiliaryIndex.P_MEAS_DRAFT:
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[12]));
                case AuxiliaryIndex.P_MEAS_DRAFT_RIF:
                    // Draft and reference draft both read slot 12, while the plain pressure uses
                    // slot 11.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[12]));
                case AuxiliaryIndex.T_MEAS_DRAFT:
                    // Draft temperature shares slot 10 with the other temperatures.
                    return (K1DataStructsFunctions.MU(u.analysisUser.unit[10]));
            }

            return ("");
        }

        /// <summary>
        /// K1 records carry no plant measures, so binding leaves rd unchanged.
        /// </summary>
        public override void BindPlantMeasures(MemorySlotLib rec, ReportData rd, Configuration5 cfg5, ANALYSIS_AVAIL_ENUM fraAnalysisAvail, byte altitudeMu)
        {
            return;
        }

        protected override void bindVentilation(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            return;
        }

        // K1 memories keep their measures as EEREP (GetValue): there are no plant measures and no Analysis/Calculation gas values
        public override m64 GetGasValue(Analysis analysis, Calculation calculation, Fuel fuel, byte gasIndexZeroBased, Configuration5 cfg5)
        {
            // A default M64RAW marked MEAS_ABSENT, wrapped in m64, tells report code there is no
            // value for any gas index.
            return new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT));
        }

        /// <summary>
        /// Same absent result as GetGasValue, for every gas index and reference setting.
        /// </summary>
        public override m64 GetGasRefO2Value(Calculation calculation, Fuel fuel, byte gasIndexZeroBased, Configuration5 cfg5)
        {
            return new m64(m64.SetM64RAWStatus(new DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT));
        }

        protected override void bindDraft(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            return;
        }

        protected override void bindTemperature(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            return;
        }

        protected override void bindPressure(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            return;
        }

        protected override void bindVelocity(Sample sample, ReportData rd, Configuration5 cfg5, byte altitudeMu)
        {
            return;
        }

        protected override void bindTightness(Sample sample, ReportData rd, Configuration5 cfg5)
        {
            return;
        }

        /// <summary>
        /// Turns a live K1 data output into a memory record holding one sample stamped with
        /// sampleDate and the current fuel number.
        /// </summary>
        public override MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber, AnalyzerData aData, string notes = null)
        {
            // dt must be a K1DataOutput, because its AnalysisMeasures array is read below.
            K1DataOutput dto = (dt as K1DataOutput);

            // FromEmpty supplies the blank record, and its result is cast to K1Memory, so aData
            // must produce a K1 memory.
            K1Memory kRec = (K1Memory)aData.FromEmpty();
            // The fuel index is taken from the analyzer's current fuel at conversion time, not
            // from the snapshot.
            kRec.FuelIndex = aData.FuelCurrent.Number;
            kRec.SetDate(sampleDate);

            // The analysis gets the same timestamp as the record and a fixed array of 32 measure
            // slots.
            K1DataStructs.ANALYSIS kAnalysis = new K1DataStructs.ANALYSIS()
            {
                timeDate = K1DataStructs.TIMEDATE.FromDateTime(sampleDate),
                measures = new K1DataStructs.EEREP[32]
            };

            // Copies slot by slot, e.g. AnalysisMeasures[5].Instance goes into measures[5]. dto
            // must therefore expose at least 32 measures.
            for (int id = 0; id < kAnalysis.measures.Length; id++)
            {
                kAnalysis.measures[id] = dto.AnalysisMeasures[id].Instance;
            }

            // The single sample is appended to the new record's Samples list, so the returned
            // record holds exactly one sample.
            K1MemorySample kSample = new K1MemorySample(kAnalysis, 1);
            kRec.Samples.Add(kSample);

            return kRec;
        }
    }
}
