/*
 * Static helpers that turn an analyzer measurement type and its configured unit selection into
 * several results: display unit text, a unit enum value, a flag from per-gas combDep tables, or a
 * converted value with a new resolution. They also map measurement types to alarm types and
 * analysis list codes to report list codes. Most methods switch on the measurement type and group
 * sensor variants (low range, dilution, IR and similar) so that they share one unit setting read
 * from the Configuration5 argument. Several of them cast that argument to K2Configuration5 to read
 * the COIR and HCIR units, so callers must pass that subtype whenever those types can occur.
 * UnitConvGas is the conversion entry point: it dispatches to UnitConv_CO and UnitConv_HC here and
 * to the shared DataStructsFunctions converters for the other gases, while ReportsListGet drives
 * Analysis2Report over a whole byte list.
 */
using System;
using System.Collections.Generic;
using MITEVEX.Lang.Core;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K2.Data.Analyzer
{
    /// <summary>
    /// Wrapper for functions and procedures related to analyzer data structures.
    /// </summary>
    public static class K2DataStructsFunctions
    {
        /// <summary>
        /// Gas multiplication unit text.
        /// </summary>
        /// <param name="type">Measurement type/gas.</param>
        /// <param name="cfg5">Configuration memory - unit selection.</param>
        /// <param name="ppm">Unit: ppm (<code>true</code>) or concentration (<code>false</code>)?</param>
        /// <returns>The multiplication unit text.</returns>
        public static String F24GetMUGas(EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM type, EllaLio.Core.Data.Analyzer.Configuration5 cfg5, bool ppm)
        {
            // The fallback text comes from the language manager; it is what the method returns
            // whenever no unit array is picked, the index falls outside the chosen array, or the
            // switch throws.
            String tmpResult = MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("");
            // Index into the chosen unit text array; it stays 0 for types with a single unit and
            // is forced to 0 when ppm is requested, which relies on entry 0 of those concentration
            // arrays being the ppm text.
            byte multUnitIndex = 0;
            // Stays null for TYPE_DUMMY, for every type not listed in the switch, and when a case
            // throws before its array assignment; a null array makes the method return the
            // fallback text.
            String[] MUarray = null;

            // Any exception inside the switch, for example an InvalidCastException when cfg5 is
            // not a K2Configuration5 in the COIR or HCIR case, is swallowed by the empty catch
            // below and ends in the fallback text.
            try
            {
                switch (type)
                {
                    // O2 has one concentration unit, so both the configuration and the ppm flag
                    // are ignored.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_O2:
                        multUnitIndex = 0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_O2_CONCENTRATION;
                        break;

                    // Every CO range and dilution variant, plus the automatic CO type, shares the
                    // single UnitCO setting and the CO text array.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_DIL:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_20000:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_100000:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                        // The configured unit's enum value is used directly as the array index;
                        // for example a unit whose underlying value is 2 selects
                        // MU_CO_CONCENTRATION[2].
                        multUnitIndex = (byte)cfg5.UnitCO;
                        // ppm overrides the configured unit: with ppm true the result is
                        // MU_CO_CONCENTRATION[0] whatever UnitCO holds.
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CO_CONCENTRATION;
                        break;

                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                        // All three CO2IR variants normalize with the TYPE_CO2IR_20 code, so they
                        // share one index mapping; unlike most concentration gases, the ppm flag
                        // is not applied here.
                        multUnitIndex = EllaLio.Core.Data.Analyzer.Configuration5.GetNormalizedIndex((byte)EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_20, (byte)cfg5.UnitCO2IR);
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CO2IR_CONCENTRATION;
                        break;

                    // NO, NO2 and the calculated and true NOx types, in normal and low range, all
                    // use the one UnitNOx setting and the NO text array.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO2:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                        multUnitIndex = (byte)cfg5.UnitNOx;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_NO_CONCENTRATION;
                        break;

                    // The SO2 variants share UnitSO2; with ppm true they return entry 0 of the SO
                    // text array.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                        multUnitIndex = (byte)cfg5.UnitSO2;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_SO_CONCENTRATION;
                        break;

                    // CxHy and the CH4 IR type share the CxHy setting; the raw setting goes
                    // through GetNormalizedIndex with the TYPE_CxHy code before ppm may force it
                    // to 0.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CxHy:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                        multUnitIndex = EllaLio.Core.Data.Analyzer.Configuration5.GetNormalizedIndex((byte)EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CxHy, (byte)cfg5.UnitCxHy);
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CxHy_CONCENTRATION;
                        break;

                    // Pressure, velocity and temperature use their own settings and ignore the ppm
                    // flag.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_P:
                        multUnitIndex = (byte)cfg5.UnitP;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_PRESSURE;
                        break;

                    // PitotUnit is taken as a byte without a cast and indexes the velocity texts.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_VELOCITY:
                        multUnitIndex = cfg5.PitotUnit;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_VELOCITY;
                        break;

                    // Both temperature channels share the one UnitT setting.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_T1:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_T2:
                        multUnitIndex = (byte)cfg5.UnitT;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_TEMPERATURE;
                        break;

                    // Ion current has a fixed index 0, independent of cfg5.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_I_ION:
                        multUnitIndex = 0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_I_ION;
                        break;

                    // Flow also has a fixed index 0, independent of cfg5.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_FLOW:
                        multUnitIndex = 0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_FLOW;
                        break;

                    // Both H2S ranges share UnitH2S and its ppm override.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2S:
                        multUnitIndex = (byte)cfg5.UnitH2S;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_H2S_CONCENTRATION;
                        break;

                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_COIR:
                        // This cast throws InvalidCastException when cfg5 is a plain
                        // Configuration5; the catch then leaves MUarray null and the fallback text
                        // is returned.
                        multUnitIndex = (byte)((K2Configuration5)cfg5).UnitCOIR;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_COIR_CONCENTRATION;
                        break;

                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_HCIR:
                        // HCIR normalizes the K2-only UnitHCIR setting with its own type code
                        // before the ppm override; the same cast rule as COIR applies.
                        multUnitIndex = (byte)EllaLio.Core.Data.Analyzer.Configuration5.GetNormalizedIndex((byte)EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_HCIR, (byte)((K2Configuration5)cfg5).UnitHCIR);
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_HCIR_CONCENTRATION;
                        break;

                    // Both NH3 ranges share UnitNH3; ppm selects entry 0.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NH3:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                        multUnitIndex = (byte)cfg5.UnitNH3;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_NH3_CONCENTRATION;
                        break;

                    // Both H2 ranges share UnitH2; ppm selects entry 0.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2:
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2_LOW:
                        multUnitIndex = (byte)cfg5.UnitH2;
                        if (ppm) multUnitIndex = (byte)0;
                        MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_H2_CONCENTRATION;
                        break;
                    // The dummy type reassigns the fallback text and leaves MUarray null, so the
                    // fallback is what it returns.
                    case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_DUMMY:
                        tmpResult = MITEVEX.Lang.Core.LanguageManager.Instance.GetTranslation("");
                        break;
                    // Unlisted types keep MUarray null and return the fallback text.
                    default:
                        break;
                }
            }
            catch
            {
                // nothing to do, if there is any problem the result will be the empty result
            }
            // avoiding unavailable index problems
            if ((null == MUarray) || (0 > multUnitIndex) || (MUarray.Length <= multUnitIndex))
            {
                // Reached when no array was chosen or the index is past its end; for an array of
                // three entries, an index of 3 or more returns the fallback text instead of
                // throwing IndexOutOfRangeException.
                return tmpResult;
            }
            // The index is within bounds here, so this reads one entry of the selected unit array.
            return MUarray[multUnitIndex];
        }

        /// <summary>
        /// Returns measured units matching alarm type 
        /// </summary>
        /// <param name="type">Alarm type</param>
        /// <returns>Measured units list</returns>
        public static String[] GetMUsByType(this ALARM_TYPE_ENUM type)
        {
            // Every branch, the default included, assigns this before it is returned.
            String[] MUarray = null;

            // Extension method, so callers can write alarmType.GetMUsByType(); it returns the
            // whole unit text array for the alarm's gas rather than one selected entry as
            // F24GetMUGas does.
            switch (type)
            {
                case ALARM_TYPE_ENUM.ALARM_O2:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_O2_CONCENTRATION;
                    break;
                // The CO, NO, NO2 and SO2 alarms all use the CO concentration text array.
                case ALARM_TYPE_ENUM.ALARM_CO:
                case ALARM_TYPE_ENUM.ALARM_NO:
                case ALARM_TYPE_ENUM.ALARM_NO2:
                case ALARM_TYPE_ENUM.ALARM_SO2:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CO_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_CxHy:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CxHy_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_H2S:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_H2S_CONCENTRATION;
                    break;
                // The single CO2IR alarm covers every CO2IR sensor variant, as AlarmGasType shows.
                case ALARM_TYPE_ENUM.ALARM_CO2IR:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_CO2IR_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_COIR:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_COIR_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_NH3:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_NH3_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_H2:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_H2_CONCENTRATION;
                    break;
                case ALARM_TYPE_ENUM.ALARM_HCIR:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_HCIR_CONCENTRATION;
                    break;
                // Both pressure alarms share the pressure unit texts.
                case ALARM_TYPE_ENUM.ALARM_PdiffInt:
                case ALARM_TYPE_ENUM.ALARM_PlowExt:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_PRESSURE;
                    break;
                // Both temperature alarms share the temperature unit texts.
                case ALARM_TYPE_ENUM.ALARM_T1:
                case ALARM_TYPE_ENUM.ALARM_T2:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_TEMPERATURE;
                    break;
                // Alarm types without a gas unit, such as ALARM_EMPTY, get MU_EMPTY instead of a
                // null array.
                default:
                    MUarray = EllaLio.Core.Data.Analyzer.DataStructs.MU_EMPTY;
                    break;
            }

            return MUarray;
        }

        /// <summary>
        /// Returns alarm type matching measured gas
        /// </summary>
        /// <param name="gas">Measured gas</param>
        /// <returns>Alarm type</returns>
        public static ALARM_TYPE_ENUM AlarmGasType(this EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM gas)
        {
            // Extension method on the measurement type; it collapses range variants of a gas onto
            // one alarm type, for example TYPE_CO_LOW and TYPE_CO_20000 both give ALARM_CO.
            switch (gas)
            {
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_O2:
                    return ALARM_TYPE_ENUM.ALARM_O2;

                // Only these four CO variants map to ALARM_CO; the dilution variants and
                // TYPE_CO_AUTO are not listed and reach the default.
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_20000:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_100000:
                    return ALARM_TYPE_ENUM.ALARM_CO;

                // Only NO and NO_LOW give ALARM_NO; the calculated and true NOx types are not
                // listed and reach the default.
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    return ALARM_TYPE_ENUM.ALARM_NO;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO2:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    return ALARM_TYPE_ENUM.ALARM_NO2;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    return ALARM_TYPE_ENUM.ALARM_SO2;

                // CxHy and the CH4 IR type both give ALARM_CxHy.
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CxHy:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    return ALARM_TYPE_ENUM.ALARM_CxHy;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2S:
                    return ALARM_TYPE_ENUM.ALARM_H2S;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NH3:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    return ALARM_TYPE_ENUM.ALARM_NH3;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    return ALARM_TYPE_ENUM.ALARM_H2;

                // All three CO2IR variants give the one CO2IR alarm.
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return ALARM_TYPE_ENUM.ALARM_CO2IR;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_COIR:
                    return ALARM_TYPE_ENUM.ALARM_COIR;

                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_HCIR:
                    return ALARM_TYPE_ENUM.ALARM_HCIR;

                // Types without a gas alarm, including pressure, temperature, flow and the NOx
                // types, give ALARM_EMPTY.
                default:
                    return ALARM_TYPE_ENUM.ALARM_EMPTY;

            }
        }

        /// <summary>
        /// Returns unit gas in effect.
        /// </summary>
        /// <param name="type">Measure type.</param>
        /// <param name="cfg5">Configuration memory - unit selection.</param>
        /// <returns>Unit gas.</returns>
        public static EllaLio.Core.Data.Analyzer.UNIT_GAS_ENUM UnitGasActive(EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM type, EllaLio.Core.Data.Analyzer.Configuration5 cfg5)
        {
            // Returns the raw configured UNIT_GAS_ENUM for the gas, without the GetNormalizedIndex
            // step or the ppm override used by F24GetMUGas.
            switch (type)
            {
                // O2 is fixed at percent whatever cfg5 holds; cfg5 is not read in this branch or
                // the default, so a null cfg5 fails only in branches that read it.
                case MEAS_TYPE_ENUM.TYPE_O2:
                    return UNIT_GAS_ENUM.UNIT_pct;

                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_20000:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_100000:
                case EllaLio.Core.Data.Analyzer.MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    // All CO range and dilution variants share UnitCO; TYPE_COIR is handled
                    // separately below with its own setting.
                    return cfg5.UnitCO;

                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    return cfg5.UnitNOx;

                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    return cfg5.UnitSO2;

                // Only TYPE_CxHy reads UnitCxHy here; TYPE_CH4IR_PEL is not listed and reaches the
                // ppm default.
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                    return cfg5.UnitCxHy;

                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    return cfg5.UnitH2S;

                case MEAS_TYPE_ENUM.TYPE_NH3:
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    return cfg5.UnitNH3;

                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    return cfg5.UnitH2;

                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return cfg5.UnitCO2IR;

                // Casts to K2Configuration5; a plain Configuration5 instance makes this throw
                // InvalidCastException, which is not caught in this method.
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    return ((K2Configuration5)cfg5).UnitCOIR;

                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    return ((K2Configuration5)cfg5).UnitHCIR;

                // Types without a configurable gas unit, such as pressure, temperature and
                // TYPE_CH4IR_PEL, report ppm.
                default:
                    return UNIT_GAS_ENUM.UNIT_ppm;
            }
        }

        /// <summary>
        /// Reports the combDep flag of the active unit for the measurement's gas. The unit comes
        /// from UnitGasActive, and its numeric value indexes the combDep array of the matching
        /// Conversions table; UnitConv_CO reads the same kind of flag to decide whether to apply
        /// its fuel-based formula. meas must not be null, since meas.Type is read without a check.
        /// </summary>
        public static bool UnitGasEnergy(EllaLio.Core.Data.Analyzer.m64 meas, EllaLio.Core.Data.Analyzer.Configuration5 cfg5)
        {
            // The unit is looked up before the switch, so for TYPE_HCIR the K2Configuration5 cast
            // inside UnitGasActive still runs, and can throw, even though that case returns false.
            UNIT_GAS_ENUM unit = UnitGasActive(meas.Type, cfg5);

            // The enum's numeric value is the index into each combDep array; for example a unit
            // whose underlying value is 1 reads combDep[1].
            byte unitInd = (byte)unit;
            switch (meas.Type)
            {
                // O2 returns false without reading any table.
                case MEAS_TYPE_ENUM.TYPE_O2:
                    return false;

                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                // TYPE_COIR is grouped with the CO types, so its UnitCOIR value indexes the CO
                // table's combDep array.
                case MEAS_TYPE_ENUM.TYPE_COIR:
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    return Conversions.Unit_CO.combDep[unitInd];

                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    // NO, NO2 and every NOx type read the NO table with the shared UnitNOx value.
                    return Conversions.Unit_NO.combDep[unitInd];

                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    return Conversions.Unit_SO2.combDep[unitInd];

                case MEAS_TYPE_ENUM.TYPE_CxHy:
                    return Conversions.Unit_CxHy.combDep[unitInd];

                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    return Conversions.Unit_H2S.combDep[unitInd];
                                        
                // The CO2IR variants and HCIR return false without reading any combDep table.
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return false;

                case MEAS_TYPE_ENUM.TYPE_NH3:
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    return Conversions.Unit_NH3.combDep[unitInd];

                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    return Conversions.Unit_H2.combDep[unitInd];

                // Unlisted types, including TYPE_CH4IR_PEL, return false.
                default:
                    return false;
            }
        }


        /// <summary>
        /// Converts a measurement into the unit selected in cfg5 for its gas by dispatching on
        /// meas.Type, and returns either the chosen converter's result or meas unchanged. The CO
        /// variants and HCIR go to the methods below, which read K2-specific unit settings. The
        /// other gases go to the shared DataStructsFunctions converters, each given the matching
        /// unit from cfg5.
        /// </summary>
        public static EllaLio.Core.Data.Analyzer.m64 UnitConvGas(EllaLio.Core.Data.Analyzer.m64 meas, EllaLio.Core.Data.Analyzer.Fuel fuel, EllaLio.Core.Data.Analyzer.Configuration5 cfg5)
        {
            // A null meas, an empty status or a null fuel skips conversion and returns meas as
            // passed. cfg5 is not checked here, so a null cfg5 throws in branches that read a unit
            // from it; UnitConv_CO and UnitConv_HC check it themselves.
            if ((null != meas) && (meas.Status != MEAS_STATUS_ENUM.STATUS_EMPTY) && (null != fuel))
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_CO:
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_20000:
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_100000:
                    case MEAS_TYPE_ENUM.TYPE_COIR:
                    case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                        // UnitConv_CO picks UnitCOIR for TYPE_COIR and UnitCO for every other CO
                        // variant.
                        meas = UnitConv_CO(meas, fuel, cfg5);
                        break;

                    // NO goes to UnitConv_NO, while NO2 and all NOx types go to UnitConv_NO2, both
                    // with the same UnitNOx setting.
                    case MEAS_TYPE_ENUM.TYPE_NO:
                    case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_NO(meas, fuel, cfg5.UnitNOx);
                        break;

                    case MEAS_TYPE_ENUM.TYPE_NO2:
                    case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx);
                        break;

                    case MEAS_TYPE_ENUM.TYPE_SO2:
                    case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                    case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_SO2(meas, fuel, cfg5.UnitSO2);
                        break;

                    // The CH4 IR type is converted with the CxHy converter and the CxHy unit.
                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                    case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_CxHy(meas, fuel, cfg5.UnitCxHy);
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                    case MEAS_TYPE_ENUM.TYPE_H2S:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_H2S(meas, fuel, cfg5.UnitH2S);
                        break;

                    // UnitConv_HC reads UnitHCIR from the K2 configuration itself, so only cfg5 is
                    // passed.
                    case MEAS_TYPE_ENUM.TYPE_HCIR:
                        meas = UnitConv_HC(meas, fuel, cfg5);
                        break;

                    case MEAS_TYPE_ENUM.TYPE_NH3:
                    case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_NH3(meas, fuel, cfg5.UnitNH3);
                        break;

                    case MEAS_TYPE_ENUM.TYPE_H2:
                    case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                        meas = EllaLio.Core.Data.Analyzer.DataStructsFunctions.UnitConv_H2(meas, fuel, cfg5.UnitH2);
                        break;

                    // no conversion required for following gases
                    case MEAS_TYPE_ENUM.TYPE_O2:
                    // O2 and every type not listed, such as the CO2IR variants, pressure and
                    // temperature, pass through unconverted.
                    default:
                        break;
                }

            // meas holds either the converter's result or the original argument.
            return meas;
        }

        /// <summary>
        /// Selection of unit for CO measurement.
        /// </summary>
        /// <param name="meas">Measurement value</param>
        /// <param name="fuel">Fuel coefficients</param>
        /// <param name="cfg5">Unit selection.</param>
        /// <returns>Measurement value.</returns>
        public static EllaLio.Core.Data.Analyzer.m64 UnitConv_CO(EllaLio.Core.Data.Analyzer.m64 meas, EllaLio.Core.Data.Analyzer.Fuel fuel, EllaLio.Core.Data.Analyzer.Configuration5 cfg5)
        {
            // All four inputs must be present and the measurement non-empty; otherwise meas is
            // returned untouched. When they pass, the value is scaled by the selected unit's
            // factor, optionally by the fuel terms, and the variant's resolution is set before the
            // new value is stored.
            if ((null != meas) && (meas.Status != MEAS_STATUS_ENUM.STATUS_EMPTY) && (null != fuel) && (null != cfg5))
            {
                // TYPE_COIR uses its own K2 setting, and all other CO variants use UnitCO; the
                // cast throws InvalidCastException for a plain Configuration5 and is not caught
                // here.
                UNIT_GAS_ENUM unt = cfg5.UnitCO;
                if (meas.Type == MEAS_TYPE_ENUM.TYPE_COIR)
                    unt = ((K2Configuration5)cfg5).UnitCOIR;

                // The value is read once as Decimal, scaled through the steps below, and written
                // back once with SetDecimal.
                Decimal tmp = meas.ToDecimal();
                // The unit's numeric value indexes the conv factor table; with a factor of 1 the
                // value is unchanged at this step.
                tmp *= Conversions.Unit_CO.conv[(int)unt];
                // When the selected unit's combDep flag is set, the fuel-based formula is applied
                // on top of the first factor.
                if (Conversions.Unit_CO.combDep[(int)unt])
                    unchecked
                    {
                        // Result = v × conv[unt] × 3600 × conv[1] × VGasDry ÷ LHV, where conv[1]
                        // is used whatever unt is. For example v = 100, conv[unt] = 1, conv[1] =
                        // 2, VGasDry = 10 and LHV = 36000 give 100 × 3600 × 2 × 10 ÷ 36000 = 200.
                        // An LHV of zero makes the Decimal division throw DivideByZeroException.
                        tmp = (tmp
                            * (Decimal)(3600)
                            * Conversions.Unit_CO.conv[1]
                            * fuel.M64VGasDry.ToDecimal())
                            / fuel.M64LHV.ToDecimal();
                    };

                // Each CO sensor variant has its own resolution table, indexed by the same unit
                // value as the factor.
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_CO:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_DIL[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_LOW[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_LOW_DIL[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_20000:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_20000[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_20000_DIL[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_CO_100000:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_CO_100000[(int)unt];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_COIR:
                        meas.Resol = Conversions.Unit_CO.resolTYPE_COIR[(int)unt];
                        break;

                    // TYPE_CO_AUTO has no resolution table here and keeps its current Resol.
                    default:
                        break;
                }

                // The converted value is written only after Resol has been assigned.
                meas.SetDecimal(tmp);
            }
            // Returns the same object that was passed in, whether or not it was modified.
            return meas;
        }

        /// <summary>
        /// Selection of unit for HCIR measurement.
        /// </summary>
        /// <param name="meas">Measurement value</param>
        /// <param name="fuel">Fuel coefficients</param>
        /// <param name="cfg5">Unit selection.</param>
        /// <returns>Measurement value.</returns>
        public static EllaLio.Core.Data.Analyzer.m64 UnitConv_HC(EllaLio.Core.Data.Analyzer.m64 meas, EllaLio.Core.Data.Analyzer.Fuel fuel, EllaLio.Core.Data.Analyzer.Configuration5 cfg5)
        {
            // Same guard as UnitConv_CO; failing any check returns meas unchanged.
            if ((null != meas) && (meas.Status != MEAS_STATUS_ENUM.STATUS_EMPTY) && (null != fuel) && (null != cfg5))
            {
                // HCIR has only the K2 setting, so cfg5 must be a K2Configuration5 or this cast
                // throws InvalidCastException.
                UNIT_GAS_ENUM unt = ((K2Configuration5)cfg5).UnitHCIR;
                Decimal tmp = meas.ToDecimal();
                // There is no combDep fuel step here, unlike the CO path; the result is the value
                // times the unit factor, so a value of 50 with a factor of 2 becomes 100.
                tmp *= Conversions.Unit_HCIR.conv[(int)unt];
                // The resolution comes from the HCIR table at the same unit index.
                meas.Resol = Conversions.Unit_HCIR.resolTYPE_HCIR[(int)unt];

                // Stores the scaled value after the resolution has been set, in the same order as
                // UnitConv_CO.
                meas.SetDecimal(tmp);
            }
            return meas;
        }


        /// <summary>
        /// Convert analysis value to report value
        /// </summary>
        /// <param name="analysis">Analysis value</param>
        /// <returns>Report value</returns>
        public static REPORT_LIST_ENUM Analysis2Report(ANALYSIS_LIST_ENUM analysis)
        {
            // Each analysis code maps to the report code of the same name, MAX and DUMMY included,
            // so dummy analyses come out as dummy reports.
            switch (analysis)
            {
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EMPTY:
                    return REPORT_LIST_ENUM.REPORT_LIST_EMPTY;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_GasO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_GasCO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda:
                    return REPORT_LIST_ENUM.REPORT_LIST_Lambda;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir:
                    return REPORT_LIST_ENUM.REPORT_LIST_ExcAir;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue:
                    return REPORT_LIST_ENUM.REPORT_LIST_Tflue;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair:
                    return REPORT_LIST_ENUM.REPORT_LIST_Tair;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Taux:
                    return REPORT_LIST_ENUM.REPORT_LIST_Taux;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tpeltier:
                    return REPORT_LIST_ENUM.REPORT_LIST_Tpeltier;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Thead:
                    return REPORT_LIST_ENUM.REPORT_LIST_Thead;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Those:
                    return REPORT_LIST_ENUM.REPORT_LIST_Those;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT:
                    return REPORT_LIST_ENUM.REPORT_LIST_dT;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
                    return REPORT_LIST_ENUM.REPORT_LIST_Qs;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
                    return REPORT_LIST_ENUM.REPORT_LIST_Es;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
                    return REPORT_LIST_ENUM.REPORT_LIST_Ec;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
                    return REPORT_LIST_ENUM.REPORT_LIST_Et;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
                    return REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
                    return REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
                    return REPORT_LIST_ENUM.REPORT_LIST_Es_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
                    return REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
                    return REPORT_LIST_ENUM.REPORT_LIST_Et_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas1;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas3;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas4;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas5;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas6;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas7;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas8;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas9;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
                    return REPORT_LIST_ENUM.REPORT_LIST_NOx;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2RefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft:
                    return REPORT_LIST_ENUM.REPORT_LIST_Draft;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tsen:
                    return REPORT_LIST_ENUM.REPORT_LIST_Tsen;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO:
                    return REPORT_LIST_ENUM.REPORT_LIST_COAUTO;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2:
                    return REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_FlowRate:
                    return REPORT_LIST_ENUM.REPORT_LIST_FlowRate;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI:
                    return REPORT_LIST_ENUM.REPORT_LIST_PI;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P:
                    return REPORT_LIST_ENUM.REPORT_LIST_P;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm;
                // The one mapping whose names differ: the Pitot velocity analysis becomes
                // REPORT_LIST_Pitot.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VPitot:
                    return REPORT_LIST_ENUM.REPORT_LIST_Pitot;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas7_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas8_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas9_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2_ppm:
                    return REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX:
                    return REPORT_LIST_ENUM.REPORT_LIST_MAX;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY:
                    return REPORT_LIST_ENUM.REPORT_LIST_DUMMY;
                // Any other value, including a byte cast from outside the enum, throws
                // NotImplementedException with the value's ToString text in its message; the
                // exception is not caught here or in ReportsListGet.
                default:
                    throw new NotImplementedException("" + analysis.ToString());
            }
        }

        /// <summary>
        /// Remove dummy values from analysis list. Create reports list from the rest of them.
        /// </summary>
        /// <param name="analysesList">Analyses list</param>
        /// <returns>Reports list</returns>
        public static Byte[] ReportsListGet(Byte[] analysesList, out Int32 nonDummyCount)
        {
            // The output gets exactly one entry per input byte, in input order; dummy entries are
            // kept and are only left out of the count.
            List<Byte> lreports = new List<Byte>();
            // Assigned before the loop so the out parameter is set even for an empty input, which
            // yields an empty array and a count of zero.
            nonDummyCount = 0;

            // A null analysesList throws NullReferenceException here.
            foreach (byte analysis in analysesList)
            {
                // Each byte is reinterpreted as an analysis code; an unmapped value throws from
                // Analysis2Report and aborts the whole call, so no partial list is returned.
                REPORT_LIST_ENUM report = Analysis2Report((ANALYSIS_LIST_ENUM)analysis);
                // The report enum value is narrowed back to a byte for the output list.
                lreports.Add((byte)report);
                // For example, the input GasO2, DUMMY, GasCO2 gives the three report bytes GasO2,
                // DUMMY, GasCO2 and a nonDummyCount of 2.
                if (report != REPORT_LIST_ENUM.REPORT_LIST_DUMMY)
                {
                    nonDummyCount++;
                }
            }

            // A new array is built from the list, so later changes to the list cannot affect the
            // caller's copy.
            return lreports.ToArray();
        }

    }
}
