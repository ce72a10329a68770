/*
 * Answers report-column queries for K2 analyzers. Tag, label and unit look up whether the K2 entry
 * has a K0 entry of the same name. If it does, they delegate to the K0 base with the K0 number; if
 * not, they derive the text from the K2 enum name. Values bypass the base entirely and read fields
 * of the sample's Calculation. ConvertSnapToMemory wraps a live snapshot into a one-sample memory
 * slot.
 */
using System;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Report;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.K2.Data.Analyzer;
using MITEVEX.Lang.Core;
using K0List = EllaLio.Core.K0.Data.Analyzer.REPORT_LIST_ENUM;

namespace EllaLio.Core.K2.Report
{
    /// <summary>
    /// Report strings of the K2 family. The K2 report list holds the K0 one and more gases; an entry that K0 has
    /// (same name) gets the K0 tag, label and unit, and the plant measures are bound as for K0. Values come from
    /// the K2 sample's calculation.
    /// </summary>
    public class K2ReportStringsManager : K0ReportStringsManager
    {
        /// <summary>
        /// The K2 byte is matched to K0 by enum name, not by number, so a shared entry can have
        /// different numeric values in the two lists. An undefined K2 byte turns into a digit
        /// string, which Enum.TryParse accepts, so it passes through as the same K0 number.
        /// </summary>
        static K0List? toK0(byte rpt)
        {
            K0List k0;
            return Enum.TryParse(((REPORT_LIST_ENUM)rpt).ToString(), out k0) ? k0 : (K0List?)null;
        }

        public override string GetTag(byte rpt)
        {
            K0List? k0 = toK0(rpt);
            // For a name K0 lacks, REPORT_LIST_Name becomes TAG_NAME.
            return k0 != null ? base.GetTag((byte)k0.Value) : ((REPORT_LIST_ENUM)rpt).ToString().Replace("REPORT_LIST_", "TAG_").ToUpperInvariant();
        }

        public override string GetLabel(byte reportListEnum, Configuration5 cfg5, List<Sensor> sensors, K1AnalyzerData k1AData = null)
        {
            K0List? k0 = toK0(reportListEnum);
            // The prefix is removed and the name's case is kept.
            return k0 != null ? base.GetLabel((byte)k0.Value, cfg5, sensors, k1AData) : ((REPORT_LIST_ENUM)reportListEnum).ToString().Replace("REPORT_LIST_", "");
        }

        public override string GetMU(byte rpt, Configuration5 cfg5, K1AnalyzerData k1AData = null)
        {
            K0List? k0 = toK0(rpt);
            // Entries found only in K2 have no unit.
            return k0 != null ? base.GetMU((byte)k0.Value, cfg5, k1AData) : "";
        }

        public override string GetValue(byte rpt, MemorySlotSampleLib sampleLib, Fuel fuel, Configuration5 cfg5, out bool alarmed)
        {
            // This override never raises an alarm.
            alarmed = false;
            // A null sample, or one that is not a Sample, gives the default value.
            Calculation c = (sampleLib as Sample)?.Calculation;
            if (c == null)
                return LangConsts.DEFAULT_VALUE;

            // Entries are switched on the K2 enum here, not routed to the K0 base, so any entry
            // not listed returns the default value.
            switch ((REPORT_LIST_ENUM)rpt)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2: return c.GasO2;
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2: return c.GasCO2;
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda: return c.Lambda;
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir: return c.ExcAir;
                case REPORT_LIST_ENUM.REPORT_LIST_dT: return c.DT;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs: return c.Qs;
                case REPORT_LIST_ENUM.REPORT_LIST_Es: return c.Es;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec: return c.Ec;
                case REPORT_LIST_ENUM.REPORT_LIST_Et: return c.Et;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV: return c.QsHHV;
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV: return c.QtHHV;
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV: return c.EsHHV;
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV: return c.EcHHV;
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV: return c.EtHHV;
                case REPORT_LIST_ENUM.REPORT_LIST_NOx: return c.GasNOx;
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2: return c.GasNOxRefO2;
                case REPORT_LIST_ENUM.REPORT_LIST_PI: return c.PI;
                default: return LangConsts.DEFAULT_VALUE;
            }
        }

        public override MemorySlotLib ConvertSnapToMemory(DataOutput dt, DateTime sampleDate, ushort? sampleNumber, AnalyzerData aData, string notes = null)
        {
            MemorySlotLib memoryLib = aData.FromEmpty();
            memoryLib.FuelIndex = aData.FuelCurrent.Number;
            // The 1024-byte buffer is empty storage, and the snapshot's analysis and calculation
            // are copied onto the new sample.
            Sample sample = new K2Sample(new byte[1024]) { Analysis = dt.Analysis, Calculation = dt.Calculation };
            // Without a number, the sample keeps whatever number K2Sample gives it.
            if (sampleNumber is ushort number)
                sample.Number = number;
            // The date is set on a local copy and then assigned back through the property, so the
            // change reaches the sample whatever kind of type Analysis is.
            Analysis analysis = sample.Analysis;
            // The year is stored as an offset from 2000, so year 2000 + n gives n; years outside
            // 2000 to 2255 wrap in the byte cast.
            analysis.Date = new DataStructs.DATE { yer = (byte)(sampleDate.Year - 2000), mth = (byte)sampleDate.Month, day = (byte)sampleDate.Day, sec = (byte)sampleDate.Second, min = (byte)sampleDate.Minute, hrs = (byte)sampleDate.Hour };
            sample.Analysis = analysis;
            memoryLib.Samples.Add(sample);
            return memoryLib;
        }
    }
}
