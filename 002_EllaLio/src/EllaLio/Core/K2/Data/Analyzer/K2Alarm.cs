/*
 * K2Alarm is the K2 analyzer's alarm: it turns the base alarm's raw type, mode, threshold and unit
 * codes into display strings, and it holds a relay value that marks the alarm as changed. Two
 * static helpers build the choice lists for an alarm editor. GetAlarmTypeTranslations reads the
 * current analyzer configuration through AnalyzerDataProvider.AnalyzerData to list which alarm
 * types can be chosen. GetMUsByAlarmType lists the measurement units for a chosen type. The unit
 * positions it returns are the same indexes that getMUByAlarm later matches against the stored
 * unit code, so the two must stay in step.
 */
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K2.Data.Analyzer
{
    public class K2Alarm : Alarm
    {
        /// <summary>
        /// Backing store for VolatileRelay, kept here rather than in the base alarm so that the
        /// setter can compare the old and new values before flagging a change.
        /// </summary>
        private RELAY_ENUM _volatileRelay;

        /// <summary>
        /// The label comes from the LanguageManager indexer at 2200 plus the raw type code.
        /// GetAlarmTypeTranslations uses the same offset, so a selected entry and this label always
        /// agree.
        /// </summary>
        public override string TypeS => LanguageManager.Instance[2200 + type, false];
        /// <summary>
        /// A mode text is shown only when type is from 1 to 16 and mode is 0, 1 or 2. Any other
        /// combination gives the "scr_empty" translation.
        /// </summary>
        public override string ModeS
        {
            get
            {
                // The loop only tests whether type lies in 1..16. It returns on the first match,
                // and it falls through to the final return when no value matches.
                for (byte i = 1; i < 17; i++)
                {
                    if (type != i)
                        continue;
                    var typeMode = (byte) mode;
                    // Modes 0 to 2 map to the translation keys "key_617" to "key_619". For
                    // example, type 3 with mode 1 looks up "key_618".
                    if (typeMode >= 0 && typeMode < 3)
                        return LanguageManager.Instance.GetTranslation("key_" + (617 + typeMode));
                    return LanguageManager.Instance.GetTranslation("scr_empty");
                }
                return LanguageManager.Instance.GetTranslation("scr_empty");
            }
        }

        /// <summary>
        /// Uses the same type 1..16 and mode 0..2 gate as ModeS. Inside that range the stored
        /// threshold is scaled by ten to the power Resol; outside it the text is the "scr_empty"
        /// translation.
        /// </summary>
        public override string ThresholdS
        {
            get
            {
                for (byte i = 1; i < 17; i++)
                {
                    if (type != i)
                        continue;
                    if (((byte)mode >= 0) && ((byte)mode < 3))
                    {
                        // Math.Pow yields a double, and the product is converted to decimal before
                        // formatting. For example, thres 25 with Resol -1 gives 2.5, and with
                        // Resol 0 gives 25. Converting a double that is NaN, infinite or beyond
                        // decimal's range throws OverflowException.
                        decimal value = (decimal)(thres * System.Math.Pow(10, Resol));
                        return value.ToString();
                    }
                    return LanguageManager.Instance.GetTranslation("scr_empty");
                }
                return LanguageManager.Instance.GetTranslation("scr_empty");
            }
        }



        /// <summary>
        /// The relay value is not part of the SINGLE_ALARM struct passed to the base class. It
        /// comes in separately through the constructor.
        /// </summary>
        public override RELAY_ENUM VolatileRelay
        {
            get
            {
                return _volatileRelay;
            }
            set
            {
                // IsChanged is raised only when the value really differs, so writing the same
                // relay again does not mark the alarm dirty. The setter never clears the flag.
                if (_volatileRelay != value)
                    IsChanged = true;
                _volatileRelay = value;
            }
        }

        /// <summary>
        /// The base constructor runs first and builds the alarm from singleAlarm. The relay is then
        /// assigned through the property.
        /// </summary>
        public K2Alarm(int id, DataStructs.SINGLE_ALARM singleAlarm, RELAY_ENUM rele):base(id, singleAlarm)
        {
            VolatileRelay = rele;
            // Assigning through the property above can set IsChanged. It is cleared here so that a
            // newly built alarm starts out unchanged; moving this line before the assignment would
            // leave every new alarm flagged.
            IsChanged = false;
        }


        /// <summary>
        /// Picks the unit table for the alarm's type and returns the entry whose position equals
        /// the stored unit code.
        /// </summary>
        protected override string getMUByAlarm()
        {
            string mu = "";
            // Each case's loop acts as a bounds-checked lookup. When unit is beyond the table's
            // length, nothing matches and mu stays an empty string. For example, ALARM_O2 with
            // unit 1 returns MU_O2_CONCENTRATION[1].
            switch ((ALARM_TYPE_ENUM)type)
            {
                case ALARM_TYPE_ENUM.ALARM_O2:
                    for (int i = 0; i < DataStructs.MU_O2_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_O2_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_CO:
                    for (int i = 0; i < DataStructs.MU_CO_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CO_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                // ALARM_NO, and ALARM_NO2 and ALARM_SO2 below, read their unit text from
                // MU_CO_CONCENTRATION, the same table as ALARM_CO.
                case ALARM_TYPE_ENUM.ALARM_NO:
                    for (int i = 0; i < DataStructs.MU_CO_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CO_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_NO2:
                    for (int i = 0; i < DataStructs.MU_CO_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CO_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_SO2:
                    for (int i = 0; i < DataStructs.MU_CO_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CO_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_CxHy:
                    for (int i = 0; i < DataStructs.MU_CxHy_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CxHy_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_H2S:
                    for (int i = 0; i < DataStructs.MU_H2S_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_H2S_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_CO2IR:
                    for (int i = 0; i < DataStructs.MU_CO2IR_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_CO2IR_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_COIR:
                    for (int i = 0; i < DataStructs.MU_COIR_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_COIR_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_NH3:
                    for (int i = 0; i < DataStructs.MU_NH3_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_NH3_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_H2:
                    for (int i = 0; i < DataStructs.MU_H2_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_H2_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_HCIR:
                    for (int i = 0; i < DataStructs.MU_HCIR_CONCENTRATION.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_HCIR_CONCENTRATION[i];
                            break;
                        }
                    }
                    break;
                // Both pressure alarms, ALARM_PdiffInt and ALARM_PlowExt, share MU_PRESSURE. Both
                // temperature alarms, ALARM_T1 and ALARM_T2, share MU_TEMPERATURE.
                case ALARM_TYPE_ENUM.ALARM_PdiffInt:
                    for (int i = 0; i < DataStructs.MU_PRESSURE.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_PRESSURE[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_PlowExt:
                    for (int i = 0; i < DataStructs.MU_PRESSURE.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_PRESSURE[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_T1:
                    for (int i = 0; i < DataStructs.MU_TEMPERATURE.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_TEMPERATURE[i];
                            break;
                        }
                    }
                    break;
                case ALARM_TYPE_ENUM.ALARM_T2:
                    for (int i = 0; i < DataStructs.MU_TEMPERATURE.Length; i++)
                    {
                        if (unit == i)
                        {
                            mu = DataStructs.MU_TEMPERATURE[i];
                            break;
                        }
                    }
                    break;
                // Any type code without a case, such as ALARM_EMPTY or an undefined value, gets
                // the first MU_EMPTY entry instead of an empty string.
                default:
                    mu = DataStructs.MU_EMPTY[0];
                    break;
            }

            return mu;

        }




        /// <summary>
        /// Builds the ordered list of alarm types offered for selection, each paired with its
        /// translated label. The order is: the empty choice, the enabled gas slots, internal
        /// differential pressure, optional external low pressure, then the two temperatures. The
        /// analyzerData argument is not read; the body reads the static
        /// AnalyzerDataProvider.AnalyzerData on every access.
        /// </summary>
        internal static List<EnumTrans<byte>> GetAlarmTypeTranslations(AnalyzerData analyzerData)
        {
            var translations = new List<EnumTrans<byte>>();
            ALARM_TYPE_ENUM typeNext = ALARM_TYPE_ENUM.ALARM_EMPTY;
            List<ALARM_TYPE_ENUM> indexesToAdd = new List<ALARM_TYPE_ENUM>();
            // target is only another reference to indexesToAdd, so adding through it grows the
            // same list.
            var target = indexesToAdd;

            target.Add(ALARM_TYPE_ENUM.ALARM_EMPTY);


            // When no analyzer data is loaded, only the empty, T1 and T2 entries are produced.
            if (AnalyzerDataProvider.AnalyzerData != null)
            {
                // Each of the twelve slot blocks adds a slot's alarm type only when three
                // conditions hold: the slot's measurement type is not TYPE_DUMMY, the slot's bit
                // in GasPosition is set, and the type maps to a non-empty alarm type. The bits run
                // 0x01 for gas 1 up to 0x800 for the HCIR slot. For example, a GasPosition of 0x05
                // allows gas 1 and gas 3 only. Nothing removes duplicates, so two slots mapping to
                // the same alarm type give two entries.
                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS1_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS1_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x01) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS2_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS2_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x02) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS3_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS3_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x04) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS4_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS4_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x08) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS5_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS5_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x10) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS6_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS6_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x20) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS7_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS7_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x40) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS8_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS8_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x80) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS9_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.GAS9_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x100) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_CO2IR_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_CO2IR_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x200) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_COIR_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_COIR_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x400) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                typeNext = AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_HCIR_INDEX).AlarmGasType();
                if (AnalyzerDataProvider.AnalyzerData.Configuration5.GetTypeGas(Configuration5.NDIR_HCIR_INDEX) != MEAS_TYPE_ENUM.TYPE_DUMMY)
                    if ((AnalyzerDataProvider.AnalyzerData.Configuration2.GasPosition & 0x800) != 0)
                        if (typeNext != ALARM_TYPE_ENUM.ALARM_EMPTY)
                            indexesToAdd.Add(typeNext);

                // Internal differential pressure is always offered when data is present. External
                // low pressure is offered only when PlowExt equals 1. The cast throws
                // InvalidCastException if Configuration2 is not a K2Configuration2.
                indexesToAdd.Add(ALARM_TYPE_ENUM.ALARM_PdiffInt);
                if (((K2Configuration2)AnalyzerDataProvider.AnalyzerData.Configuration2).PlowExt == 1)
                    indexesToAdd.Add(ALARM_TYPE_ENUM.ALARM_PlowExt);
            }
            // The temperature alarms are appended whether or not analyzer data exists.
            indexesToAdd.Add(ALARM_TYPE_ENUM.ALARM_T1);
            indexesToAdd.Add(ALARM_TYPE_ENUM.ALARM_T2);
            // Each label uses the same 2200-plus-code lookup as TypeS. Enum holds the raw byte of
            // the alarm type, so the selected value can be stored directly as the alarm's type
            // code.
            foreach (ALARM_TYPE_ENUM index in indexesToAdd)
                translations.Add(new EnumTrans<byte> { Enum = (byte)index, Trans = LanguageManager.Instance[2200 + (byte)index, false] });

            return translations;
        }




        /// <summary>
        /// Lists the units for an alarm type. Each entry's Enum is its position in the unit array,
        /// which is the code that getMUByAlarm compares against unit. The analyzerData argument is
        /// not read.
        /// </summary>
        internal static List<EnumTrans<byte>> GetMUsByAlarmType(AnalyzerData analyzerData, byte alarmType)
        {
            var translations = new List<EnumTrans<byte>>();

            var result = ((ALARM_TYPE_ENUM)alarmType).GetMUsByType();
            // A null unit array from GetMUsByType yields an empty list rather than an exception,
            // so callers always receive a list.
            if (result != null)
                for (byte muIndex = 0; muIndex < result.Length; muIndex++)
                    translations.Add(new EnumTrans<byte> {Enum = muIndex, Trans = result[muIndex]});

            return translations;
        }

    }
}
