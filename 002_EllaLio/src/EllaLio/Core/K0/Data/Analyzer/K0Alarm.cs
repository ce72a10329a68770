/*
 * Describes one analyzer alarm as display text and lists the alarm types and units that the user
 * can choose from. The inherited type, mode, threshold, unit and resolution values are turned into
 * translated strings through LanguageManager. getMUByAlarm picks the unit table for the alarm's
 * type and reads the unit index from it. GetAlarmTypes builds the type list from the analyzer's
 * gas slots and pressure configuration. GetAlarmUnits lists the units for one type, using the same
 * unit indexes that getMUByAlarm reads.
 */
using System;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// Alarm variant for K0 analyzers; construction is left entirely to the base class.
    /// </summary>
    public class K0Alarm : Alarm
    {
        public override string TypeS
        {
            get
            {
                // Type names are translation entries at 600 plus the type value, the same key
                // scheme GetAlarmTypes uses, so this label matches the list entry.
                return LanguageManager.Instance[600 + type];
            }
        }

        public override string ModeS
        {
            get
            {
                // Only types 1 to 15 with modes 0 to 2 have a mode label; the key is built from
                // 617 plus the mode, so mode 1 reads "JRNL_GAS_MODE618".
                if (type >= 1 && type < 16 && (byte)mode >= 0 && (byte)mode < 3) return LanguageManager.Instance.GetTranslation("JRNL_GAS_MODE" + (617 + (byte)mode));

                return LanguageManager.Instance.GetTranslation("DEFAULT");
            }
        }

        public override string ThresholdS
        {
            get
            {
                // The stored integer threshold is scaled by ten to the power Resol, so thres 125
                // with Resol -1 shows "12.5"; converting the double to decimal keeps at most 15
                // significant digits, which hides tiny binary rounding in the text.
                if (type >= 1 && type < 16 && (byte)mode >= 0 && (byte)mode < 3) return ((decimal)(thres * Math.Pow(10, Resol))).ToString();

                return LanguageManager.Instance.GetTranslation("NOT_APPLICABLE");
            }
        }

        public K0Alarm(int id, DataStructs.SINGLE_ALARM singleAlarm)
            : base(id, singleAlarm)
        {
        }

        /// <summary>
        /// Maps the alarm type to the unit table for its quantity and indexes it with the stored
        /// unit.
        /// </summary>
        protected override string getMUByAlarm()
        {
            switch (((ALARM_TYPE_ENUM)type))
            {
                case ALARM_TYPE_ENUM.ALARM_O2:
                    // A unit index outside the table yields an empty string, not an exception.
                    if (unit >= 0 && unit < DataStructs.MU_O2_CONCENTRATION.Length)
                        return DataStructs.MU_O2_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_CO:
                case ALARM_TYPE_ENUM.ALARM_NO:
                case ALARM_TYPE_ENUM.ALARM_NO2:
                case ALARM_TYPE_ENUM.ALARM_SO2:
                    if (unit >= 0 && unit < DataStructs.MU_CO_CONCENTRATION.Length)
                        return DataStructs.MU_CO_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_CxHy:
                    if (unit >= 0 && unit < DataStructs.MU_CxHy_CONCENTRATION.Length)
                        return DataStructs.MU_CxHy_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_H2S:
                    if (unit >= 0 && unit < DataStructs.MU_H2S_CONCENTRATION.Length)
                        return DataStructs.MU_H2S_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_CO2IR:
                    if (unit >= 0 && unit < DataStructs.MU_CO2IR_CONCENTRATION.Length)
                        return DataStructs.MU_CO2IR_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_NH3:
                    if (unit >= 0 && unit < DataStructs.MU_NH3_CONCENTRATION.Length)
                        return DataStructs.MU_NH3_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_H2:
                    if (unit >= 0 && unit < DataStructs.MU_H2_CONCENTRATION.Length)
                        return DataStructs.MU_H2_CONCENTRATION[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_PdiffInt:
                case ALARM_TYPE_ENUM.ALARM_PlowInt:
                case ALARM_TYPE_ENUM.ALARM_PlowExt:
                    if (unit >= 0 && unit < DataStructs.MU_PRESSURE.Length)
                        return DataStructs.MU_PRESSURE[unit];
                    return string.Empty;
                case ALARM_TYPE_ENUM.ALARM_T1:
                case ALARM_TYPE_ENUM.ALARM_T2:
                    if (unit >= 0 && unit < DataStructs.MU_TEMPERATURE.Length)
                        return DataStructs.MU_TEMPERATURE[unit];
                    return string.Empty;
                // Types with no unit table, such as the empty alarm, fall back to the first
                // MU_EMPTY entry.
                default:
                    return DataStructs.MU_EMPTY[0];
            }
        }

        /// <summary>
        /// Returns the selectable alarm types as value and translation pairs, in a fixed order:
        /// empty, enabled gases, pressures, then temperatures.
        /// </summary>
        internal static List<EnumTrans<byte>> GetAlarmTypes(AnalyzerData analyzerData)
        {
            var result = new List<EnumTrans<byte>>();
            var types = new List<ALARM_TYPE_ENUM>();

            // The empty type always comes first, so the list is never empty, even when
            // analyzerData is null.
            types.Add(ALARM_TYPE_ENUM.ALARM_EMPTY);

            if (analyzerData != null)
            {
                var gas = K0DataStructsFunctions.AlarmGasType(analyzerData.Configuration5.GetTypeGas(Configuration5.GAS1_INDEX));
                // A gas slot counts only when its type is not the dummy type, its GasPosition bit
                // is set (0x01, 0x02, 0x04 and 0x08 for slots one to four) and it maps to a real
                // alarm type; GasPosition 0x05 admits only slots one and three.
                if (((analyzerData.Configuration5.GetTypeGas(Configuration5.GAS1_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY) && (analyzerData.Configuration2.GasPosition & 0x01) != 0)
                    && (gas != ALARM_TYPE_ENUM.ALARM_EMPTY))
                {
                    types.Add(gas);
                }

                gas = K0DataStructsFunctions.AlarmGasType(analyzerData.Configuration5.GetTypeGas(Configuration5.GAS2_INDEX));
                if (((analyzerData.Configuration5.GetTypeGas(Configuration5.GAS2_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY) && (analyzerData.Configuration2.GasPosition & 0x02) != 0)
                    && (gas != ALARM_TYPE_ENUM.ALARM_EMPTY))
                {
                    types.Add(gas);
                }

                gas = K0DataStructsFunctions.AlarmGasType(analyzerData.Configuration5.GetTypeGas(Configuration5.GAS3_INDEX));
                if (((analyzerData.Configuration5.GetTypeGas(Configuration5.GAS3_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY) && (analyzerData.Configuration2.GasPosition & 0x04) != 0)
                    && (gas != ALARM_TYPE_ENUM.ALARM_EMPTY))
                {
                    types.Add(gas);
                }

                gas = K0DataStructsFunctions.AlarmGasType(analyzerData.Configuration5.GetTypeGas(Configuration5.GAS4_INDEX));
                if (((analyzerData.Configuration5.GetTypeGas(Configuration5.GAS4_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY) && (analyzerData.Configuration2.GasPosition & 0x08) != 0)
                    && (gas != ALARM_TYPE_ENUM.ALARM_EMPTY))
                {
                    types.Add(gas);
                }

                // Differential pressure is offered whenever analyzer data is present, whatever the
                // configuration says.
                types.Add(ALARM_TYPE_ENUM.ALARM_PdiffInt);

                // Requires Configuration2 to be a K0Configuration2, otherwise the cast throws;
                // internal low pressure also needs a diagnostic reading that is not absent.
                if (((K0Configuration2)analyzerData.Configuration2).PlowInt == (byte)1 && analyzerData.Diagnostic.PlowInt.Status != MEAS_STATUS_ENUM.MEAS_ABSENT)
                {
                    types.Add(ALARM_TYPE_ENUM.ALARM_PlowInt);
                }

                // External low pressure depends only on the PlowInt configuration flag, not on the
                // diagnostic status.
                if (((K0Configuration2)analyzerData.Configuration2).PlowInt == (byte)1)
                {
                    types.Add(ALARM_TYPE_ENUM.ALARM_PlowExt);
                }
            }

            // Both temperature alarms are added even with no analyzer data.
            types.Add(ALARM_TYPE_ENUM.ALARM_T1);
            types.Add(ALARM_TYPE_ENUM.ALARM_T2);

            types.ForEach(t => result.Add(new EnumTrans<byte>
            {
                Enum = (byte)t,
                Trans = LanguageManager.Instance[600 + (byte)t]
            }));

            return result;
        }

        /// <summary>
        /// Returns the unit choices for one alarm type, with each entry's Enum set to its position
        /// in the unit table.
        /// </summary>
        internal static List<EnumTrans<byte>> GetAlarmUnits(AnalyzerData analyzerData, byte alarmType)
        {
            var result = new List<EnumTrans<byte>>();
            var muArr = K0DataStructsFunctions.GetMUsByType(((ALARM_TYPE_ENUM)alarmType));

            if (muArr == null)
            {
                return result;
            }

            // Because the Enum value is the array index, a selected entry can be stored directly
            // as the alarm's unit and read back by getMUByAlarm.
            for (byte i = 0; i < muArr.Length; ++i)
            {
                result.Add(new EnumTrans<byte> { Enum = i, Trans = muArr[i] });
            }

            return result;
        }
    }
}
