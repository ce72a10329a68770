/*
 * Holds the data model of one K2 analyzer on top of AnalyzerData: its configuration blocks,
 * alarms, headers, operators, service info, fuels, sensors, languages and maintenance. Objects are
 * saved through ISerializable. GetObjectData writes the fields under string keys, and the
 * deserialization constructor reads them back under the same keys, so the two must change
 * together. Update methods replace a configuration block by rebuilding it from its raw bytes. Copy
 * feeds GetSerializationHash, which clears some blocks on the copy before hashing. SensorEnabled
 * and the report and analysis list methods read configuration5, Configuration2 and configuration6,
 * which must be loaded first.
 */
#region Using

using System.Collections.Generic;

using EllaLio.Core.Data.Analyzer;


#endregion

namespace EllaLio.Core.K2.Data.Analyzer
{
    [System.Serializable]
    public class K2AnalyzerData : AnalyzerData, System.Runtime.Serialization.ISerializable
    {

        /// <summary>
        /// Public, static and mutable, so a change affects every K2 instance at once; SensorsCount
        /// returns its current value.
        /// </summary>
        public static int SENSORS_COUNT = 12;
        #region Constructor

        /// <summary>
        /// Passes 1 to the base constructor, the same value the deserialization constructor passes.
        /// </summary>
        public K2AnalyzerData() : base(1)
        {
        }

        /// <summary>
        /// Deserialization constructor: each key read here must match the key GetObjectData wrote,
        /// or GetValue throws a SerializationException.
        /// </summary>
        public K2AnalyzerData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(1)
        {
            vComDataVersionT =
                (K2VComVersionDataT)
                    info.GetValue("_vComDataVersionT", typeof(K2VComVersionDataT));
            vComVersionSystemT =
                (VComVersionSystemT)
                info.GetValue("vComVersionSystemT", typeof(VComVersionSystemT));
            configuration0 =
                (K2Configuration0)info.GetValue("_configuration0", typeof(K2Configuration0));
            configuration2 =
                (K2Configuration2)info.GetValue("_configuration2", typeof(K2Configuration2));
            configuration4 =
                (K2Configuration4)info.GetValue("_configuration4", typeof(K2Configuration4));
            configuration5 =
                (K2Configuration5)info.GetValue("_configuration5", typeof(K2Configuration5));
            configuration6 =
                (K2Configuration6)info.GetValue("_configuration6", typeof(K2Configuration6));
            _Alarms =
                (Alarms)info.GetValue("_Alarms", typeof(Alarms));
            headers =
                (Headers)info.GetValue("_headers", typeof(Headers));
            operators =
                (Operators)info.GetValue("_operators", typeof(Operators));
            infoService =
                (InfoService)info.GetValue("_infoService", typeof(InfoService));
            // Fuels are appended to the _Fuels list set up by the base class rather than assigned,
            // so the list object itself is kept.
            List<Fuel> fuels =
                (List<Fuel>)info.GetValue("_fuels", typeof(List<Fuel>));
            _Fuels.AddRange(fuels);

            // Runs after every K2 field is restored; GetObjectData also calls its overload last,
            // so the extra data comes at the end on both sides.
            SerializationFlavourAddition(info);
        }

        #endregion

        #region Public Override Metodi

        public override int SensorsCount
        {
            get { return SENSORS_COUNT; }
        }
        public override e_AnalyzerType Family
        {
            get { return e_AnalyzerType.K2; }
        }

        public override List<Alarm> AlarmsToList
        {
            get
            {
                List<Alarm> lst = new List<Alarm>();
                int i;
                // The loop counter is 1-based and the arrays are 0-based: with three entries in
                // Number, alarms 1, 2 and 3 are built from Number[0..2] and Relays[0..2]. Relays
                // must be at least as long as Number.
                for (i = 1; i <= _Alarms.Number.Length; i++)
                {
                    Alarm al = new K2Alarm(i, _Alarms.Number[i - 1],
                        _Alarms.Relays[i - 1]);
                    lst.Add(al);
                }

                return lst;
            }
        }

        /// <summary>
        /// The limit comes from the K2Record type, not from this class.
        /// </summary>
        public override int MaxRecordNumber
        {
            get { return K2Record.MAX_RECORD_NUMBER; }
        }

        /// <summary>
        /// The K2 data-logger limits are fixed: the _s and _m periods both cap at 1000, _h caps at
        /// 100 and the sample count at 16000.
        /// </summary>
        public override ushort DataLoggerPeriodMax_s
        {
            get { return 1000; }
        }

        public override ushort DataLoggerPeriodMax_m
        {
            get { return 1000; }
        }

        public override ushort DataLoggerPeriodMax_h
        {
            get { return 100; }
        }

        public override ushort DataLoggerSamplesMax
        {
            get { return 16000; }
        }

        /// <summary>
        /// The base reset runs first, then the K2-specific blocks 0, 2, 4, 5 and 6 and maintenance
        /// are set to null. Afterwards SensorEnabled returns false, and ReportListGet and
        /// AnalysesListAll need configuration6 to be loaded again.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            configuration0 = null;
            configuration2 = null;
            configuration4 = null;
            configuration5 = null;
            configuration6 = null;

            maintenance = null;
        }

        /// <summary>
        /// Writes the fields under the keys the deserialization constructor reads; renaming a key
        /// here breaks loading of objects saved before.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
        {
            info.AddValue("_vComDataVersionT", vComDataVersionT);
            info.AddValue("vComVersionSystemT", vComVersionSystemT);
            info.AddValue("_configuration0", configuration0);
            info.AddValue("_configuration2", configuration2);
            info.AddValue("_configuration4", configuration4);
            info.AddValue("_configuration5", configuration5);
            info.AddValue("_configuration6", configuration6);
            info.AddValue("_Alarms", _Alarms);
            info.AddValue("_headers", headers);
            info.AddValue("_operators", operators);
            info.AddValue("_infoService", infoService);

            SerializationFlavourAddition(info, ctxt);
        }

        /// <summary>
        /// Works on a copy, so nulling blocks does not change this instance. Configuration1,
        /// Configuration3, Configuration7, Calibration, Maintenance and RTC are cleared so that
        /// they do not affect the value passed to GetHashCode.
        /// </summary>
        public override int GetSerializationHash()
        {
            K2AnalyzerData copy = Copy();
            copy.Configuration1 = null;
            copy.Configuration3 = null;
            copy.Configuration7 = null;
            copy.Calibration = null;
            copy.Maintenance = null;
            copy.RTC = null;

            return copy.GetHashCode();
        }

        /// <summary>
        /// Each block is copied through its own Copy, and a null block stays null. The fuel, sensor
        /// and language lists are new lists, but their elements are added as they are, not copied.
        /// A null sensors or languages list becomes an empty list. Calibration and RTC are not set
        /// on the copy.
        /// </summary>
        public K2AnalyzerData Copy()
        {
            K2AnalyzerData data = new K2AnalyzerData();
            data.configuration0 = configuration0?.Copy();
            data.configuration1 = configuration1?.Copy();
            data.configuration2 = configuration2?.Copy();
            data.configuration3 = configuration3?.Copy();
            data.configuration4 = configuration4?.Copy();
            data.configuration5 = configuration5?.Copy();
            data.configuration6 = configuration6?.Copy();
            data.configuration7 = configuration7?.Copy();
            data._Alarms = _Alarms?.Copy();
            data.headers = headers?.Copy();
            data.operators = operators?.Copy();
            data.infoService = infoService?.Copy();
            data._Fuels.AddRange(_Fuels);
            data.sensors = new List<Sensor>();
            data.sensors.AddRange(sensors?.ToArray() ?? new Sensor[0]);
            data.languages = new List<AnalyzerLanguage>();
            data.languages.AddRange(languages?.ToArray() ?? new AnalyzerLanguage[0]);
            data.maintenance = maintenance?.Copy();

            return data;
        }

        /// <summary>
        /// Returns true only when configuration5 is loaded, id is one of the twelve gas indices,
        /// that index's gas type is not TYPE_DUMMY, and the matching bit of
        /// Configuration2.GasPosition is set. The bits run from 0x01 for GAS1 up to 0x800 for
        /// NDIR_HCIR; for example, GasPosition 0x005 enables only GAS1 and GAS3. For GASNOx_INDEX
        /// the result is true if checkNO returns true for any of the twelve index and bit pairs,
        /// which use the same bit values in decimal.
        /// </summary>
        public override bool SensorEnabled(int id)
        {
            bool ret = false;

            if (configuration5 != null)
            {
                if (
                    (id == Configuration5.GAS1_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x01) != 0)) ||

                    (id == Configuration5.GAS2_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x02) != 0))
                    ||

                    (id == Configuration5.GAS3_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x04) != 0))
                    ||

                    (id == Configuration5.GAS4_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x08) != 0))
                    ||

                    (id == Configuration5.GAS5_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x10) != 0))
                    ||

                    (id == Configuration5.GAS6_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x20) != 0))
                    ||

                    (id == Configuration5.GAS7_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x40) != 0))
                    ||

                    (id == Configuration5.GAS8_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x80) != 0))
                    ||

                    (id == Configuration5.GAS9_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x100) != 0))
                    ||

                    (id == Configuration5.NDIR_CO2IR_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x200) != 0))
                    ||

                    (id == Configuration5.NDIR_COIR_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x400) != 0))
                    ||

                    (id == Configuration5.NDIR_HCIR_INDEX &&
                     configuration5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY &&
                     ((Configuration2.GasPosition & 0x800) != 0))
                    ||

                    (id == K2Configuration5.GASNOx_INDEX &&
                     (
                         checkNO(Configuration5.GAS1_INDEX, 1) ||
                         checkNO(Configuration5.GAS2_INDEX, 2) ||
                         checkNO(Configuration5.GAS3_INDEX, 4) ||
                         checkNO(Configuration5.GAS4_INDEX, 8) ||
                         checkNO(Configuration5.GAS5_INDEX, 16) ||
                         checkNO(Configuration5.GAS6_INDEX, 32) ||
                         checkNO(Configuration5.GAS7_INDEX, 64) ||
                         checkNO(Configuration5.GAS8_INDEX, 128) ||
                         checkNO(Configuration5.GAS9_INDEX, 256) ||

                         checkNO(Configuration5.NDIR_CO2IR_INDEX, 512) ||
                         checkNO(Configuration5.NDIR_COIR_INDEX, 1024) ||
                         checkNO(Configuration5.NDIR_HCIR_INDEX, 2048)
                         )
                    )
                    )
                {
                    ret = true;
                }
            }

            return ret;
        }
        #endregion
        #region Metodi di aggiornamento

        /// <summary>
        /// Only a K2Configuration0 is accepted. It is stored as a new object built from its raw
        /// bytes instead of the caller's reference. Any other subtype is ignored, and the current
        /// block is kept. The four methods below follow the same rule for their own blocks.
        /// </summary>
        public override void UpdateConfiguration0(Configuration02 newConf)
        {
            if (newConf is K2Configuration0)
            {
                this.configuration0 = new K2Configuration0(newConf.ToRawByte());
            }
        }
        public override void UpdateConfiguration2(Configuration02 newConf)
        {
            if (newConf is K2Configuration2)
            {
                this.configuration2 = new K2Configuration2(newConf.ToRawByte());
            }
        }
        public override void UpdateConfiguration4(Configuration4 newConf)
        {
            if (newConf is K2Configuration4)
            {
                this.configuration4 = new K2Configuration4(newConf.ToRawByte());
            }
        }
        public override void UpdateConfiguration5(Configuration5 newConf)
        {
            if (newConf is K2Configuration5)
            {
                this.configuration5 = new K2Configuration5(newConf.ToRawByte());
            }
        }
        public override void UpdateConfiguration6(Configuration6 newConf)
        {
            if (newConf is K2Configuration6)
            {
                this.configuration6 = new K2Configuration6(newConf.ToRawByte());
            }
        }

        #endregion

        #region Public Override Metodi Statici

        /// <summary>
        /// Delegates to Record.FromEmpty for the K2 family with 0 as the second argument.
        /// </summary>
        public override MemorySlotLib FromEmpty()
        {
            return Record.FromEmpty(e_AnalyzerType.K2, 0);
        }

        /// <summary>
        /// Copies configuration6.ReportList one byte at a time, so the length and positions never
        /// change. Code 52 is kept only when pitot is true; otherwise 0xff takes its place. For
        /// example, [3, 52, 7] with pitot false gives [3, 0xff, 7]. configuration6 must be loaded.
        /// </summary>
        public override byte[] ReportListGet(bool pitot)
        {
            List<byte> lst = new List<byte>();
            foreach (byte b in configuration6.ReportList)
            {
                switch (b)
                {
                    case 52:
                    {
                        if (pitot)
                        {
                            lst.Add(b);
                        }
                        else
                        {
                            lst.Add(0xff);
                        }
                    }
                        break;

                    default:
                    {
                        lst.Add(b);
                    }
                        break;
                }
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Returns configuration6.AnalysisList, so configuration6 must be loaded.
        /// </summary>
        public override byte[] AnalysesListAll
        {
            get { return configuration6.AnalysisList; }
        }

        /// <summary>
        /// The filtering and the value of nonDummyCount both come from
        /// K2DataStructsFunctions.ReportsListGet, applied to AnalysesListAll.
        /// </summary>
        public override byte[] AnalysisListGet(out int nonDummyCount)
        {
            return K2DataStructsFunctions.ReportsListGet(AnalysesListAll, out nonDummyCount);
        }
        #endregion

    }
}
