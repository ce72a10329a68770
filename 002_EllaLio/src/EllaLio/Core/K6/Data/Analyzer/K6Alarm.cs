/*
 * Turns an analyzer alarm into display text for its type, mode, threshold and unit of measure, and
 * builds the option lists a user can pick alarm types and units from. Type and mode labels come
 * from LanguageManager, either by numeric index or by translation key. The unit lookup picks a
 * DataStructs table by alarm type and indexes it with the stored unit. LoadCOtypes reads the
 * shared AnalyzerDataProvider.AnalyzerData configuration to decide which gas, pressure and
 * temperature alarm types to offer. LoadCOMUs lists the units for one chosen type.
 */
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

using System;
using System.Collections.Generic;

using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Alarm for the K6 analyzer; the base constructor takes the raw SINGLE_ALARM, and this class
    /// only adds the K6 rules for turning its type, mode, thres, Resol and unit fields into text.
    /// </summary>
    public class K6Alarm : Core.Data.Analyzer.Alarm
    {
        /// <summary>
        /// The language index is the alarm type added to a fixed base, so type 3 reads entry 1953.
        /// LoadCOtypes uses the same base for its labels, so both places show the same wording.
        /// </summary>
        public override string TypeS => LanguageManager.Instance[1950 + this.type];

        public override string ModeS
        {
            get
            {
                int mode;

                // Only types 1 to 15 and modes 0 to 2 get a mode label; anything else shows the
                // "device_disconnected" text instead.
                if (this.type < 1 || this.type >= 16 || (byte)this.mode < 0 || (byte)this.mode >= 3)
                    return LanguageManager.Instance.GetTranslation("device_disconnected");

                // The key number is 617 plus the mode, so mode 2 looks up the key
                // "alarm_mode_619".
                mode = 617 + (byte)this.mode;

                return LanguageManager.Instance.GetTranslation("alarm_mode_" + mode.ToString());
            }
        }

        public override string ThresholdS
        {
            get
            {
                // Uses the same type and mode range as ModeS, but an out-of-range alarm shows the
                // "alarm_empty" text here.
                if (this.type < 1 || this.type >= 16 || (byte)this.mode < 0 || (byte)this.mode >= 3)
                    return LanguageManager.Instance.GetTranslation("alarm_empty");

                // The stored threshold is scaled by ten to the power Resol and then converted to
                // decimal, so the text has no trailing binary noise; for example thres 125 with
                // Resol -1 gives 12.5.
                decimal threshold = (decimal)(thres * Math.Pow(10, Resol));

                return threshold.ToString();
            }
        }

        public K6Alarm(int id, Core.Data.Analyzer.DataStructs.SINGLE_ALARM singleAlarm) : base(id, singleAlarm)
        {
        }

        /// <summary>
        /// Chooses a unit table by alarm type and indexes it with unit. If unit falls outside the
        /// chosen table, mu keeps its initial empty value, so the caller gets an empty unit rather
        /// than an exception.
        /// </summary>
        protected override string getMUByAlarm()
        {
            string mu = "";

            switch ((ALARM_TYPE_ENUM)type)
            {
                // Types with no case of their own, such as ALARM_EMPTY, show the first entry of
                // MU_EMPTY and ignore unit.
                default:
                    mu = DataStructs.MU_EMPTY[0];
                    break;

                case ALARM_TYPE_ENUM.ALARM_O2:
                    if (unit >= 0 && unit < DataStructs.MU_O2_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_O2_CONCENTRATION[unit];
                    }
                    break;

                // CO, NO, NO2 and SO2 alarms share the CO concentration unit table.
                case ALARM_TYPE_ENUM.ALARM_CO:
                case ALARM_TYPE_ENUM.ALARM_NO:
                case ALARM_TYPE_ENUM.ALARM_NO2:
                case ALARM_TYPE_ENUM.ALARM_SO2:
                    if (unit >= 0 && unit < DataStructs.MU_CO_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_CO_CONCENTRATION[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_CxHy:
                    if (unit >= 0 && unit < DataStructs.MU_CxHy_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_CxHy_CONCENTRATION[unit];
                    }

                    break;

                case ALARM_TYPE_ENUM.ALARM_H2S:
                    if (unit >= 0 && unit < DataStructs.MU_H2S_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_H2S_CONCENTRATION[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_CO2IR:
                    if (unit >= 0 && unit < DataStructs.MU_CO2IR_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_CO2IR_CONCENTRATION[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_NH3:
                    if (unit >= 0 && unit < DataStructs.MU_NH3_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_NH3_CONCENTRATION[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_H2:
                    if (unit >= 0 && unit < DataStructs.MU_H2_CONCENTRATION.Length)
                    {
                        mu = DataStructs.MU_H2_CONCENTRATION[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_PdiffInt:
                case ALARM_TYPE_ENUM.ALARM_PlowExt:
                    if (unit >= 0 && unit < DataStructs.MU_PRESSURE.Length)
                    {
                        mu = DataStructs.MU_PRESSURE[unit];
                    }
                    break;

                case ALARM_TYPE_ENUM.ALARM_T1:
                case ALARM_TYPE_ENUM.ALARM_T2:
                    if (unit >= 0 && unit < DataStructs.MU_TEMPERATURE.Length)
                    {
                        mu = DataStructs.MU_TEMPERATURE[unit];
                    }
                    break;
            }

            return mu;
        }

        /// <summary>
        /// Builds the list of alarm types a user may choose, each paired with its translated label.
        /// The list always begins with ALARM_EMPTY and ends with T1 and T2. The gas and pressure
        /// entries in between are added only when AnalyzerDataProvider.AnalyzerData is not null.
        /// </summary>
        internal static List<EnumTrans<byte>> LoadCOtypes(Core.Data.Analyzer.AnalyzerData analyzerData)
        {
            var trList = new List<EnumTrans<byte>>();
            ALARM_TYPE_ENUM type = ALARM_TYPE_ENUM.ALARM_EMPTY;

            List<ALARM_TYPE_ENUM> alarmList = new List<ALARM_TYPE_ENUM>();

            // The empty choice goes first, so it stays available even when no configuration is
            // loaded.
            alarmList.Add(ALARM_TYPE_ENUM.ALARM_EMPTY);

            if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData != null)
            {
                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS1_INDEX));
                // A gas slot is offered only when three things hold: its configured measurement is
                // not TYPE_DUMMY, its bit is set in GasPosition, and it maps to a real alarm type.
                // Bits 0x01 to 0x20 stand for slots 1 to 6, so GasPosition 0x05 enables only slots
                // 1 and 3. Two slots that map to the same alarm type are both added.
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS1_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x01) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS2_INDEX));
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS2_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x02) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS3_INDEX));
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS3_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x04) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS4_INDEX));
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS4_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x08) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS5_INDEX));
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS5_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x10) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                type = K6DataStructsFunctions.AlarmGasType(Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS6_INDEX));
                if (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Core.Data.Analyzer.Configuration5.GAS6_INDEX) != Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY && (Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x20) != 0 && type != ALARM_TYPE_ENUM.ALARM_EMPTY)
                {
                    alarmList.Add(type);
                }

                // The internal differential pressure alarm is offered whenever configuration is
                // present. The external low pressure alarm is offered only when PlowExt equals 1.
                alarmList.Add(ALARM_TYPE_ENUM.ALARM_PdiffInt);

                // Configuration2 must really be a K6Configuration2 here; otherwise this cast
                // throws an InvalidCastException.
                if (((K6Configuration2)Core.Data.Analyzer.AnalyzerDataProvider.AnalyzerData.Configuration2).PlowExt == 1)
                {
                    alarmList.Add(ALARM_TYPE_ENUM.ALARM_PlowExt);
                }
            }

            // The two temperature alarms are added even when no configuration is loaded.
            alarmList.Add(ALARM_TYPE_ENUM.ALARM_T1);
            alarmList.Add(ALARM_TYPE_ENUM.ALARM_T2);

            foreach (ALARM_TYPE_ENUM i in alarmList)
            {
                // The label index uses the same base as TypeS, so the list labels match the
                // alarm's own type text.
                trList.Add(new EnumTrans<byte>(){ Enum = (byte)i, Trans = LanguageManager.Instance[ 1950 + (byte)i]});
            }

            return trList;
        }

        /// <summary>
        /// Lists the units for the given alarm type, and each entry's Enum is its position in the
        /// table. That position is the value getMUByAlarm later uses as unit to pick the same
        /// string. If GetMUsByType returns null, the result is an empty list.
        /// </summary>
        internal static List<EnumTrans<byte>> LoadCOMUs(Core.Data.Analyzer.AnalyzerData analyzerData, byte alarmType)
        {
            var trList = new List<EnumTrans<byte>>();

            string[] muList = K6DataStructsFunctions.GetMUsByType((ALARM_TYPE_ENUM) alarmType);

            if (muList != null)
            {
                for (byte i = 0; i < muList.Length; i++)
                {
                    trList.Add(new EnumTrans<byte>(){Enum = i, Trans = muList[i]});
                }
            }

            return trList;
        }
    }
}
