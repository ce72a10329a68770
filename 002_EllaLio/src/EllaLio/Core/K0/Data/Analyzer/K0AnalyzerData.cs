/*
 * Holds the K0 analyzer's state on top of the shared AnalyzerData base, and supplies the K0 limits
 * and lookups that the base exposes. That state is version info, configuration blocks 0 to 7,
 * alarms, headers, operators, service info, fuels, sensors and languages. It is persisted through
 * ISerializable: GetObjectData writes named entries and the deserialization constructor reads them
 * back by the same names, so both sides must change together. Copy builds a new object by copying
 * each block, and GetSerializationHash hashes such a copy with several blocks blanked. Incoming
 * configuration blocks are accepted only as the K0 subtype and are rebuilt from their raw bytes.
 */
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;
using MITEVEX.VCom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// Both the Serializable attribute and ISerializable are needed: the attribute lets the
    /// formatter accept the type, and the interface routes the work through GetObjectData and the
    /// (SerializationInfo, StreamingContext) constructor.
    /// </summary>
    [Serializable()]
    public class K0AnalyzerData : AnalyzerData, ISerializable
    {
        /// <summary>
        /// The base always receives 1, the same value the deserialization constructor passes.
        /// </summary>
        public K0AnalyzerData() : base(1) { }

        /// <summary>
        /// Each GetValue uses the key and type written by GetObjectData. A key that is not present
        /// makes GetValue throw SerializationException, so renaming a key on one side breaks
        /// reading stored data.
        /// </summary>
        public K0AnalyzerData(SerializationInfo info, StreamingContext ctxt) : base(1)
        {
            vComDataVersionT = (K0VComVersionDataT)info.GetValue("vComDataVersionT", typeof(K0VComVersionDataT));
            vComVersionSystemT = (VComVersionSystemT)info.GetValue("vComVersionSystemT", typeof(VComVersionSystemT));

            configuration0 = (K0Configuration0)info.GetValue("configuration0", typeof(K0Configuration0));
            configuration2 = (K0Configuration2)info.GetValue("configuration2", typeof(K0Configuration2));
            configuration4 = (K0Configuration4)info.GetValue("configuration4", typeof(K0Configuration4));
            configuration5 = (K0Configuration5)info.GetValue("configuration5", typeof(K0Configuration5));
            configuration6 = (K0Configuration6)info.GetValue("configuration6", typeof(K0Configuration6));

            _Alarms = (Alarms)info.GetValue("Alarms", typeof(Alarms));
            headers = (Headers)info.GetValue("headers", typeof(Headers));
            operators = (Operators)info.GetValue("operators", typeof(Operators));

            infoService = (InfoService)info.GetValue("infoService", typeof(InfoService));

            // Fuels are appended to the existing _Fuels list rather than replacing it.
            _Fuels.AddRange((List<Fuel>)info.GetValue("Fuels", typeof(List<Fuel>)));
            SerializationFlavourAddition(info);
        }

        /// <summary>
        /// K0Calculation reads this as the upper bound for gas indices, so it limits both classes.
        /// It is static and not readonly.
        /// </summary>
        public static int SENSORS_COUNT = 4;

        public override int SensorsCount => SENSORS_COUNT;

        public override e_AnalyzerType Family => e_AnalyzerType.K0;

        /// <summary>
        /// The as cast yields null if configuration2 is unset or not a K0Configuration2, and the
        /// member access then throws NullReferenceException. Read this only after configuration2
        /// has been loaded.
        /// </summary>
        public override bool BeGreenEdition { get { return (configuration2 as K0Configuration2).InternalPrinterOff == 1; } }

        public override List<Alarm> AlarmsToList
        {
            get
            {
                var res = new List<Alarm>();
                int i = 1;
                foreach (var item in _Alarms.Number)
                {
                    // Alarm numbers are one-based and follow the order of _Alarms.Number, so three
                    // entries become alarms 1, 2 and 3.
                    res.Add(new K0Alarm(i, item));
                    ++i;
                }
                return res;
            }
        }

        public override int MaxRecordNumber => K0Record.MAX_RECORD_NUMBER;

        public override ushort DataLoggerPeriodMax_s => 1000;

        public override ushort DataLoggerPeriodMax_m => 1000;

        public override ushort DataLoggerPeriodMax_h => 100;

        public override ushort DataLoggerSamplesMax => 1000;

        /// <summary>
        /// Clears blocks 0, 2, 4, 5 and 6 and maintenance after the base reset. Blocks 1, 3 and 7
        /// are not touched here.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.configuration0 = null;
            this.configuration2 = null;
            this.configuration4 = null;
            this.configuration5 = null;
            this.configuration6 = null;
            this.maintenance = null;
        }

        /// <summary>
        /// Writes the keys the deserialization constructor reads. Any added field must be written
        /// here and read there under the same name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("vComDataVersionT", this.vComDataVersionT);
            info.AddValue("vComVersionSystemT", this.vComVersionSystemT);
            info.AddValue("configuration0", this.configuration0);
            info.AddValue("configuration2", this.configuration2);
            info.AddValue("configuration4", this.configuration4);
            info.AddValue("configuration5", this.configuration5);
            info.AddValue("configuration6", this.configuration6);
            info.AddValue("Alarms", this._Alarms);
            info.AddValue("headers", this.headers);
            info.AddValue("operators", this.operators);
            info.AddValue("infoService", this.infoService);
            SerializationFlavourAddition(info, ctxt);
        }

        /// <summary>
        /// Works on a copy so the live object keeps its blocks. Blocks 1, 3 and 7, calibration,
        /// maintenance and RTC are set to null on that copy before GetHashCode, which keeps their
        /// contents out of the result.
        /// </summary>
        public override int GetSerializationHash()
        {
            K0AnalyzerData copy = this.Copy();

            copy.Configuration1 = null;
            copy.Configuration3 = null;
            copy.Configuration7 = null;
            copy.Calibration = null;
            copy.Maintenance = null;
            copy.RTC = null;
            return copy.GetHashCode();
        }

        /// <summary>
        /// Each block is duplicated through its own Copy, and a null block stays null.
        /// </summary>
        public K0AnalyzerData Copy()
        {
            var res = new K0AnalyzerData
            {
                configuration0 = this.configuration0?.Copy(),
                configuration1 = this.configuration1?.Copy(),
                configuration2 = this.configuration2?.Copy(),
                configuration3 = this.configuration3?.Copy(),
                configuration4 = this.configuration4?.Copy(),
                configuration5 = this.configuration5?.Copy(),
                configuration6 = this.configuration6?.Copy(),
                configuration7 = this.configuration7?.Copy(),
                _Alarms = this._Alarms?.Copy(),
                headers = this.headers?.Copy(),
                operators = this.operators?.Copy(),
                infoService = this.infoService?.Copy(),
                maintenance = this.maintenance?.Copy()
            };
            // The fuel, sensor and language lists are new lists, but their items are added as they
            // are, without a per-item Copy.
            res._Fuels.AddRange(this._Fuels);
            res.sensors = new List<Sensor>();
            // A null source list yields an empty list, so the copy never has null sensors or
            // languages.
            res.sensors.AddRange(this.sensors?.ToArray() ?? new Sensor[0]);
            res.languages = new List<AnalyzerLanguage>();
            res.languages.AddRange(this.languages?.ToArray() ?? new AnalyzerLanguage[0]);
            return res;
        }
        /// <summary>
        /// Gas slots 1 to 4 are enabled when configuration5 gives them a type other than TYPE_DUMMY
        /// and their bit in Configuration2.GasPosition (0x1, 0x2, 0x4, 0x8) is set. For example,
        /// GasPosition 0x5 allows only slots 1 and 3. The NOx index is enabled when checkNO returns
        /// true for any slot with its matching bit. Any other id, or a null configuration5, gives
        /// false.
        /// </summary>
        public override bool SensorEnabled(int id)
        {
            bool ret = false;
            if (configuration5 != null)
            {
                if (id == K0Configuration5.GAS1_INDEX && configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & 0x1) != 0)
                {
                    ret = true;
                }
                else if (id == K0Configuration5.GAS2_INDEX && configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & 0x2) != 0)
                {
                    ret = true;
                }
                else if (id == K0Configuration5.GAS3_INDEX && configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & 0x4) != 0)
                {
                    ret = true;
                }
                else if (id == K0Configuration5.GAS4_INDEX && configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & 0x8) != 0)
                {
                    ret = true;
                }
                else if (id == K0Configuration5.GASNOx_INDEX)
                {
                    // The checks short-circuit in slot order, so later slots are not examined once
                    // one passes.
                    if (checkNO(K0Configuration5.GAS1_INDEX, 1)
                        || checkNO(K0Configuration5.GAS2_INDEX, 2)
                        || checkNO(K0Configuration5.GAS3_INDEX, 4)
                        || checkNO(K0Configuration5.GAS4_INDEX, 8))
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The while loop runs at most once and acts as a guarded if, so null or a non-K0 block
        /// leaves configuration0 unchanged. A new K0Configuration0 is built from the argument's raw
        /// bytes instead of storing the argument itself.
        /// </summary>
        public override void UpdateConfiguration0(Configuration02 newConf)
        {
            while (newConf != null)
            {
                if (newConf is K0Configuration0)
                    configuration0 = new K0Configuration0(newConf.ToRawByte());
                break;
            }
        }

        /// <summary>
        /// Same guarded rebuild from raw bytes as UpdateConfiguration0, for block 2.
        /// </summary>
        public override void UpdateConfiguration2(Configuration02 newConf)
        {
            while (newConf != null)
            {
                if (newConf is K0Configuration2)
                    configuration2 = new K0Configuration2(newConf.ToRawByte());
                break;
            }
        }

        /// <summary>
        /// Same guarded rebuild from raw bytes, for block 4.
        /// </summary>
        public override void UpdateConfiguration4(Configuration4 newConf)
        {
            while (newConf != null)
            {
                if (newConf is K0Configuration4)
                    configuration4 = new K0Configuration4(newConf.ToRawByte());
                break;
            }
        }

        /// <summary>
        /// Same guarded rebuild from raw bytes, for block 5, which SensorEnabled reads.
        /// </summary>
        public override void UpdateConfiguration5(Configuration5 newConf)
        {
            while (newConf != null)
            {
                if (newConf is K0Configuration5)
                    configuration5 = new K0Configuration5(newConf.ToRawByte());
                break;
            }
        }

        /// <summary>
        /// Same guarded rebuild from raw bytes, for block 6, which the report and analysis lists
        /// read.
        /// </summary>
        public override void UpdateConfiguration6(Configuration6 newConf)
        {
            while (newConf != null)
            {
                if (newConf is K0Configuration6)
                    configuration6 = new K0Configuration6(newConf.ToRawByte());
                break;
            }
        }

        /// <summary>
        /// Builds an empty memory slot record for the K0 family, passing 0 as the second argument.
        /// </summary>
        public override MemorySlotLib FromEmpty()
        {
            return Record.FromEmpty(e_AnalyzerType.K0, 0);
        }

        /// <summary>
        /// Copies configuration6.ReportList entry by entry, so the result keeps its length and
        /// order, and configuration6 must be set. Example: [5, 30, 7] with pitot false gives [5,
        /// 0xff, 7], and with pitot true it comes back unchanged.
        /// </summary>
        public override byte[] ReportListGet(bool pitot)
        {
            List<byte> list = new List<byte>();
            foreach (byte report in configuration6.ReportList)
            {
                switch (report)
                {
                    case 30:
                        if (pitot)
                        {
                            list.Add(report);
                        }
                        else
                        {
                            list.Add(0xff);
                        }
                        break;
                    default:
                        list.Add(report);
                        break;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Reads straight through to configuration6, so that block must be loaded first.
        /// </summary>
        public override byte[] AnalysesListAll => configuration6.AnalysisList;

        /// <summary>
        /// K0DataStructsFunctions.ReportsListGet fills nonDummyCount from the full analysis list.
        /// </summary>
        public override byte[] AnalysisListGet(out int nonDummyCount)
        {
            return K0DataStructsFunctions.ReportsListGet(AnalysesListAll, out nonDummyCount);
        }
    }
}
