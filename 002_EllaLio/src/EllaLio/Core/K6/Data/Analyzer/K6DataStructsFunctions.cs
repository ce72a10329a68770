/*
 * Maps gas measurement types, alarm types and analysis codes to unit labels, alarm categories,
 * active unit settings and report codes, and converts gas readings into the unit chosen in the
 * configuration. Each lookup is a switch over enum values. It reads a unit index from a
 * Configuration5, cast to K6Configuration5 for the COIR, HCIR and methane settings, and indexes
 * label and conversion tables held in DataStructs and Conversions. UnitConvGas is the entry point
 * for converting a reading: it sends each type to the local CO or methane converter or to
 * DataStructsFunctions, and the local converters rescale the value and resolution on the
 * measurement they are given. ReportsListGet runs Analysis2Report over a byte list and counts the
 * entries that are not dummies. The class holds no fields of its own.
 */
using System;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Common functions regarding structures used in Core. Functions is allowed to use
    /// classes defined at same level and one level under by "using" directive. 
    /// </summary>
    static public class K6DataStructsFunctions
    {
        //=====================----------------------------------
        // GAS PARAMETER NAMES & UNITS
        //=====================----------------------------------
        static public string F24GetMUGas(MEAS_TYPE_ENUM type, Configuration5 cfg5, bool ppm = false)
        {
            // Fallback label. It is returned for any type without a case and whenever a lookup
            // below throws. It is fetched before the try block, so it already exists if a lookup
            // fails.
            string MU = LanguageManager.Instance.GetTranslation("MU_");
            // Every exception inside is swallowed. An index outside a label array, a null cfg5 in
            // any case that reads it, or a cfg5 that is not a K6Configuration5 in the COIR and
            // HCIR cases all yield the fallback label instead of an error.
            try
            {
                // Each case returns a label from the matching DataStructs array, indexed by the
                // unit stored in cfg5 for that gas family. The setting is cast to byte to serve as
                // an array position, so a stored unit of 2 picks the third label.
                switch (type)
                {
                    // Percent
                    case MEAS_TYPE_ENUM.TYPE_O2: { return DataStructs.MU_O2_CONCENTRATION[0]; }
                    // Pressure
                    case MEAS_TYPE_ENUM.TYPE_PdiffInt: { return DataStructs.MU_PRESSURE[(byte)cfg5.UnitP]; }
                    // All three pressure types share the single UnitP setting, so changing it
                    // relabels them together.
                    case MEAS_TYPE_ENUM.TYPE_PlowExt: { return DataStructs.MU_PRESSURE[(byte)cfg5.UnitP]; }
                    case MEAS_TYPE_ENUM.TYPE_PlowInt: { return DataStructs.MU_PRESSURE[(byte)cfg5.UnitP]; }
                    // Temperature
                    case MEAS_TYPE_ENUM.TYPE_T: { return DataStructs.MU_TEMPERATURE[(byte)cfg5.UnitT]; }
                    // TYPE_U sits with the temperature types, so it also takes its label from the
                    // temperature array through UnitT.
                    case MEAS_TYPE_ENUM.TYPE_T2: { return DataStructs.MU_TEMPERATURE[(byte)cfg5.UnitT]; }
                    case MEAS_TYPE_ENUM.TYPE_U: { return DataStructs.MU_TEMPERATURE[(byte)cfg5.UnitT]; }
                    case MEAS_TYPE_ENUM.TYPE_T3: { return DataStructs.MU_TEMPERATURE[(byte)cfg5.UnitT]; }
                    case MEAS_TYPE_ENUM.TYPE_T_EXT: { return DataStructs.MU_TEMPERATURE[(byte)cfg5.UnitT]; }
                    // PPM
                    case MEAS_TYPE_ENUM.TYPE_CO: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    // When ppm is true, every concentration case here and below reads index 0 of
                    // its array instead of the configured unit. With ppm false and UnitCO stored
                    // as 1, the second CO label is returned for any CO variant.
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_100000: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    case MEAS_TYPE_ENUM.TYPE_CO_AUTO: { return DataStructs.MU_CO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitCO]; }
                    // NO, NO2 and both NOx kinds, in both ranges, follow the single UnitNOx
                    // setting and the NO label array.
                    case MEAS_TYPE_ENUM.TYPE_NO: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NO_LOW: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NO2: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NO2_LOW: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: { return DataStructs.MU_NO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNOx]; }
                    // SO2
                    case MEAS_TYPE_ENUM.TYPE_SO2: { return DataStructs.MU_SO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitSO2]; }
                    // The three SO2 ranges share UnitSO2, so they always show the same label.
                    case MEAS_TYPE_ENUM.TYPE_SO2_LOW: { return DataStructs.MU_SO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitSO2]; }
                    case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: { return DataStructs.MU_SO_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitSO2]; }
                    // CxHy
                    case MEAS_TYPE_ENUM.TYPE_CxHy: { return DataStructs.MU_CxHy_CONCENTRATION[ppm ? 0 : Configuration5.GetNormalizedIndex(29, (byte)cfg5.UnitCxHy)]; }
                    // For CxHy, the stored unit first passes through
                    // Configuration5.GetNormalizedIndex with a fixed first argument. The result of
                    // that call, not the raw setting, picks the entry. The ppm flag still bypasses
                    // the call and reads index 0.
                    case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL: { return DataStructs.MU_CxHy_CONCENTRATION[ppm ? 0 : Configuration5.GetNormalizedIndex(29, (byte)cfg5.UnitCxHy)]; }
                    // CO2
                    case MEAS_TYPE_ENUM.TYPE_CO2IR: { return DataStructs.MU_CO2IR_CONCENTRATION[ppm ? 0 : Configuration5.GetNormalizedIndex(30, (byte)cfg5.UnitCO2IR)]; }
                    // CO2IR does the same with its own fixed first argument. TYPE_CO2IR_20 and
                    // TYPE_CO2IR_LUM have no case in this switch and reach the fallback label.
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50: { return DataStructs.MU_CO2IR_CONCENTRATION[ppm ? 0 : Configuration5.GetNormalizedIndex(30, (byte)cfg5.UnitCO2IR)]; }
                    // PITOT
                    case MEAS_TYPE_ENUM.TYPE_PITOT: { return DataStructs.MU_VELOCITY[cfg5.PitotUnit]; }
                    // Ion
                    case MEAS_TYPE_ENUM.TYPE_ION: { return DataStructs.MU_I_ION[0]; }
                    // H2S
                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW: { return DataStructs.MU_H2S_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitH2S]; }
                    // Both H2S ranges share UnitH2S. The COIR and HCIR cases that follow read
                    // their unit from K6Configuration5 fields instead, and HCIR is also normalized
                    // with a fixed first argument.
                    case MEAS_TYPE_ENUM.TYPE_H2S: { return DataStructs.MU_H2S_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitH2S]; }
                    // COIR
                    case MEAS_TYPE_ENUM.TYPE_COIR: { return DataStructs.MU_COIR_CONCENTRATION[ppm ? 0 : (byte)((K6Configuration5)cfg5).UnitCOIR]; }
                    // CH4
                    case MEAS_TYPE_ENUM.TYPE_HCIR: { return DataStructs.MU_HCIR_CONCENTRATION[ppm ? 0 : Configuration5.GetNormalizedIndex(37, (byte)((K6Configuration5)cfg5).UnitCH4IR)]; }
                    // NH3
                    case MEAS_TYPE_ENUM.TYPE_NH3: { return DataStructs.MU_NH3_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNH3]; }
                    // Both NH3 ranges share UnitNH3, and both H2 ranges below share UnitH2.
                    case MEAS_TYPE_ENUM.TYPE_NH3_LOW: { return DataStructs.MU_NH3_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitNH3]; }
                    // H2
                    case MEAS_TYPE_ENUM.TYPE_H2: { return DataStructs.MU_H2_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitH2]; }
                    case MEAS_TYPE_ENUM.TYPE_H2_LOW: { return DataStructs.MU_H2_CONCENTRATION[ppm ? 0 : (byte)cfg5.UnitH2]; }
                    // TYPE_DUMMY fetches the same fallback translation again and leaves the
                    // switch, so it ends with the same result as an unlisted type.
                    case MEAS_TYPE_ENUM.TYPE_DUMMY: { MU = LanguageManager.Instance.GetTranslation("MU_"); break; }
                }
            }
            catch { }
            // Reached for TYPE_DUMMY, for unlisted types and after any exception caught above.
            return MU;
        }

        //=====================----------------------------------
        // ALARM
        //=====================----------------------------------
        static public string[] GetMUsByType(ALARM_TYPE_ENUM type)
        {
            // Returns the whole label array for an alarm's family, not one label chosen by
            // configuration. NO, NO2 and SO2 alarms are given the CO concentration array, as their
            // cases show. Alarm types without a case, ALARM_EMPTY among them, get
            // DataStructs.MU_EMPTY.
            switch (type)
            {
                case ALARM_TYPE_ENUM.ALARM_O2: { return DataStructs.MU_O2_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_CO: { return DataStructs.MU_CO_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_NO: { return DataStructs.MU_CO_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_NO2: { return DataStructs.MU_CO_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_SO2: { return DataStructs.MU_CO_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_CxHy: { return DataStructs.MU_CxHy_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_H2S: { return DataStructs.MU_H2S_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_CO2IR: { return DataStructs.MU_CO2IR_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_NH3: { return DataStructs.MU_NH3_CONCENTRATION; }
                case ALARM_TYPE_ENUM.ALARM_H2: { return DataStructs.MU_H2_CONCENTRATION; }
                // The three pressure alarms share the pressure labels, and the two temperature
                // alarms below share the temperature labels.
                case ALARM_TYPE_ENUM.ALARM_PdiffInt: { return DataStructs.MU_PRESSURE; }
                case ALARM_TYPE_ENUM.ALARM_PlowInt: { return DataStructs.MU_PRESSURE; }
                case ALARM_TYPE_ENUM.ALARM_PlowExt: { return DataStructs.MU_PRESSURE; }
                case ALARM_TYPE_ENUM.ALARM_T1: { return DataStructs.MU_TEMPERATURE; }
                case ALARM_TYPE_ENUM.ALARM_T2: { return DataStructs.MU_TEMPERATURE; }
            }
            return DataStructs.MU_EMPTY;
        }

        /// <summary>
        /// Collapses each measurement type into the alarm category that covers it, so the low and
        /// high-range variants of one gas map to the same alarm.
        /// </summary>
        static public ALARM_TYPE_ENUM AlarmGasType(MEAS_TYPE_ENUM gas)
        {
            // Types with no case fall to ALARM_EMPTY. These include the diluted and AUTO CO types,
            // COIR, HCIR, every NOx type, and the temperature and pressure types, so such readings
            // get no gas alarm category here.
            switch (gas)
            {
                case MEAS_TYPE_ENUM.TYPE_O2: { return ALARM_TYPE_ENUM.ALARM_O2; }
                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                    { return ALARM_TYPE_ENUM.ALARM_CO; }
                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    { return ALARM_TYPE_ENUM.ALARM_NO; }
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    { return ALARM_TYPE_ENUM.ALARM_NO2; }
                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    { return ALARM_TYPE_ENUM.ALARM_SO2; }
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    { return ALARM_TYPE_ENUM.ALARM_CxHy; }
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    { return ALARM_TYPE_ENUM.ALARM_H2S; }
                // Three infrared CO2 variants map to ALARM_CO2IR. TYPE_CO2IR_LUM is one of them,
                // although UnitGasActive has no case for it.
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    { return ALARM_TYPE_ENUM.ALARM_CO2IR; }
                case MEAS_TYPE_ENUM.TYPE_NH3:
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    { return ALARM_TYPE_ENUM.ALARM_NH3; }
                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    { return ALARM_TYPE_ENUM.ALARM_H2; }
                default: { return ALARM_TYPE_ENUM.ALARM_EMPTY; }
            }
        }

        //=====================----------------------------------
        // UNITS
        //=====================----------------------------------
        static public UNIT_GAS_ENUM UnitGasActive(MEAS_TYPE_ENUM type, Configuration5 cfg5)
        {
            // Returns the unit that the configuration selects for a type's gas family, as an enum
            // rather than a label. The unit settings are cast to UNIT_GAS_ENUM, except UnitCOIR,
            // which already has that type. O2 is fixed at percent. There is no try block here, so
            // an unsuitable cfg5 raises its exception to the caller.
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_O2: { return UNIT_GAS_ENUM.UNIT_pct; }
                case MEAS_TYPE_ENUM.TYPE_CO: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_DIL: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_20000: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_100000: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO: { return (UNIT_GAS_ENUM)cfg5.UnitCO; }
                // COIR needs the K6Configuration5 field, so for this case cfg5 must be that type
                // or the cast throws InvalidCastException.
                case MEAS_TYPE_ENUM.TYPE_COIR: { return ((K6Configuration5)cfg5).UnitCOIR; }
                case MEAS_TYPE_ENUM.TYPE_NO: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NO_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NO2: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitNOx; }
                case MEAS_TYPE_ENUM.TYPE_SO2: { return (UNIT_GAS_ENUM)cfg5.UnitSO2; }
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitSO2; }
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitSO2; }
                case MEAS_TYPE_ENUM.TYPE_CxHy: { return (UNIT_GAS_ENUM)cfg5.UnitCxHy; }
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL: { return (UNIT_GAS_ENUM)cfg5.UnitCxHy; }
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitH2S; }
                case MEAS_TYPE_ENUM.TYPE_H2S: { return (UNIT_GAS_ENUM)cfg5.UnitH2S; }
                case MEAS_TYPE_ENUM.TYPE_NH3: { return (UNIT_GAS_ENUM)cfg5.UnitNH3; }
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitNH3; }
                case MEAS_TYPE_ENUM.TYPE_H2: { return (UNIT_GAS_ENUM)cfg5.UnitH2; }
                case MEAS_TYPE_ENUM.TYPE_H2_LOW: { return (UNIT_GAS_ENUM)cfg5.UnitH2; }
                // Only the 20 and 50 CO2IR variants read UnitCO2IR. TYPE_CO2IR_LUM and TYPE_HCIR
                // are not listed and, like every other unlisted type, get the default below.
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20: { return (UNIT_GAS_ENUM)cfg5.UnitCO2IR; }
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50: { return (UNIT_GAS_ENUM)cfg5.UnitCO2IR; }
            }
            // Default for any type without a case, including the temperature and pressure types,
            // which therefore report UNIT_ppm.
            return UNIT_GAS_ENUM.UNIT_ppm;
        }

        /// <summary>
        /// Tells whether the active unit of a gas is flagged combDep in that gas's Conversions
        /// table; UnitConv_CO reads the same CO flag to choose its fuel-based step. The unit comes
        /// from UnitGasActive and is used as a byte index, so a stored unit of 3 reads combDep[3]
        /// of the gas's table.
        /// </summary>
        static public bool UnitGasEnergy(m64 meas, Configuration5 cfg5)
        {
            // Resolved once before the switch, even for types whose case ignores it. So cfg5 must
            // suit UnitGasActive for every type, including a K6Configuration5 for COIR.
            UNIT_GAS_ENUM unit = UnitGasActive(meas.Type, cfg5);
            switch (meas.Type)
            {
                case MEAS_TYPE_ENUM.TYPE_O2: { return false; }
                case MEAS_TYPE_ENUM.TYPE_CO: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_DIL: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_LOW: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_20000: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_100000: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                // COIR is looked up in the CO table, using the UnitCOIR value that UnitGasActive
                // returned.
                case MEAS_TYPE_ENUM.TYPE_COIR: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO: { return Conversions.Unit_CO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NO: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NO_LOW: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NO2: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: { return Conversions.Unit_NO.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_SO2: { return Conversions.Unit_SO2.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW: { return Conversions.Unit_SO2.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: { return Conversions.Unit_SO2.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CxHy: { return Conversions.Unit_CxHy.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL: { return Conversions.Unit_CxHy.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW: { return Conversions.Unit_H2S.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_H2S: { return Conversions.Unit_H2S.combDep[(byte)unit]; }
                // The infrared CO2 types and HCIR always answer false whatever unit is set, as do
                // O2 above and any unlisted type below.
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20: { return false; }
                case MEAS_TYPE_ENUM.TYPE_HCIR: { return false; }
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM: { return false; }
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50: { return false; }
                case MEAS_TYPE_ENUM.TYPE_NH3: { return Conversions.Unit_NH3.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW: { return Conversions.Unit_NH3.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_H2: { return Conversions.Unit_H2.combDep[(byte)unit]; }
                case MEAS_TYPE_ENUM.TYPE_H2_LOW: { return Conversions.Unit_H2.combDep[(byte)unit]; }
            }
            return false;
        }

        /// <summary>
        /// Sends one measurement to the converter for its gas family and returns the result. The
        /// local CO and methane converters update the object they are given and return that same
        /// object.
        /// </summary>
        static public m64 UnitConvGas(m64 meas, Fuel fuel, Configuration5 cfg5)
        {
            // A null measurement is returned as null without reading fuel or cfg5.
            if (meas is null) return meas;
            // The while acts as a breakable block. It is entered only for a measurement whose
            // status is not STATUS_INVALID, and the break at the end stops it after one pass, so
            // invalid readings come back unchanged.
            while (meas.Status != MEAS_STATUS_ENUM.STATUS_INVALID)
            {
                // Without fuel data no conversion happens, and the reading is returned unchanged
                // for every type.
                if (fuel is null) break;
                switch (meas.Type)
                {
                    // CO types, COIR and CO_AUTO go to the local UnitConv_CO, which itself chooses
                    // between UnitCO and UnitCOIR.
                    case MEAS_TYPE_ENUM.TYPE_CO: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_100000: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_COIR: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_AUTO: { meas = UnitConv_CO(meas, fuel, cfg5); break; }
                    // The other families go to DataStructsFunctions with the unit read here from
                    // cfg5, so cfg5 must be non-null for them; only the local CO and methane
                    // converters test cfg5 for null. NO and NO_LOW use the NO converter, while NO2
                    // and every NOx type use the NO2 converter.
                    case MEAS_TYPE_ENUM.TYPE_NO: { meas = DataStructsFunctions.UnitConv_NO(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NO_LOW: { meas = DataStructsFunctions.UnitConv_NO(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NO2: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NO2_LOW: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: { meas = DataStructsFunctions.UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break; }
                    case MEAS_TYPE_ENUM.TYPE_SO2: { meas = DataStructsFunctions.UnitConv_SO2(meas, fuel, cfg5.UnitSO2); break; }
                    case MEAS_TYPE_ENUM.TYPE_SO2_LOW: { meas = DataStructsFunctions.UnitConv_SO2(meas, fuel, cfg5.UnitSO2); break; }
                    case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: { meas = DataStructsFunctions.UnitConv_SO2(meas, fuel, cfg5.UnitSO2); break; }
                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW: { meas = DataStructsFunctions.UnitConv_H2S(meas, fuel, cfg5.UnitH2S); break; }
                    case MEAS_TYPE_ENUM.TYPE_H2S: { meas = DataStructsFunctions.UnitConv_H2S(meas, fuel, cfg5.UnitH2S); break; }
                    // HCIR uses the local methane converter, which reads UnitCH4IR from the
                    // K6Configuration5 fields.
                    case MEAS_TYPE_ENUM.TYPE_HCIR: { meas = UnitConv_CH4(meas, fuel, cfg5); break; }
                    case MEAS_TYPE_ENUM.TYPE_NH3: { meas = DataStructsFunctions.UnitConv_NH3(meas, fuel, cfg5.UnitNH3); break; }
                    case MEAS_TYPE_ENUM.TYPE_NH3_LOW: { meas = DataStructsFunctions.UnitConv_NH3(meas, fuel, cfg5.UnitNH3); break; }
                    case MEAS_TYPE_ENUM.TYPE_H2: { meas = DataStructsFunctions.UnitConv_H2(meas, fuel, cfg5.UnitH2); break; }
                    case MEAS_TYPE_ENUM.TYPE_H2_LOW: { meas = DataStructsFunctions.UnitConv_H2(meas, fuel, cfg5.UnitH2); break; }
                    case MEAS_TYPE_ENUM.TYPE_CxHy: { meas = DataStructsFunctions.UnitConv_CxHy(meas, fuel, cfg5.UnitCxHy); break; }
                    case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL: { meas = DataStructsFunctions.UnitConv_CxHy(meas, fuel, cfg5.UnitCxHy); break; }
                    // O2 and any type without a case pass through unchanged.
                    case MEAS_TYPE_ENUM.TYPE_O2: { break; }
                    default: { break; }
                }
                // Ends the single pass. Without it the loop would convert the same measurement
                // again and again for as long as its status stays valid.
                break;
            }
            return meas;
        }

        /// <summary>
        /// Conversion CO.
        /// </summary>
        static public m64 UnitConv_CO(m64 meas, Fuel fuel, Configuration5 cfg5)
        {
            // Same guards as UnitConvGas: null returns null, and an invalid status, missing fuel
            // or missing cfg5 leaves the measurement unchanged.
            if (meas is null) return meas;
            while (meas.Status != MEAS_STATUS_ENUM.STATUS_INVALID)
            {
                if (fuel is null) break;
                if (cfg5 is null) break;
                // COIR readings take their unit from the K6Configuration5 setting and all other
                // types from UnitCO. The chosen unit then indexes every table below, including the
                // resolution tables.
                UNIT_GAS_ENUM unit = meas.Type == MEAS_TYPE_ENUM.TYPE_COIR ? ((K6Configuration5)cfg5).UnitCOIR : cfg5.UnitCO;
                decimal val = meas.ToDecimal();
                // First step of the conversion: the raw value is scaled by the factor stored for
                // the chosen unit.
                val *= Conversions.Unit_CO.conv[(byte)unit];
                // Units flagged combDep get a second step: multiply by 3600, by the factor at
                // index 1 and by the fuel's VGasDry, then divide by its LHV, with both factors
                // applied. If conv[unit] is 2 and conv[1] is 1, a reading of 5 becomes 10, then 10
                // × 3600 × 1 × 0.5 / 100 = 180 for VGasDry 0.5 and LHV 100. An LHV of zero makes
                // the decimal division throw DivideByZeroException, which is not caught here.
                if (Conversions.Unit_CO.combDep[(byte)unit])
                    val = (val * 3600 * Conversions.Unit_CO.conv[1] * fuel.M64VGasDry.ToDecimal()) / fuel.M64LHV.ToDecimal();
                // Resolution comes from a table for the measurement type, indexed by unit.
                // TYPE_CO_AUTO has no case, so its Resol keeps its previous value while its number
                // is still converted.
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_CO: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_DIL[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_LOW[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_LOW_DIL[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_20000[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_20000_DIL[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_CO_100000: { meas.Resol = Conversions.Unit_CO.resolTYPE_CO_100000[(byte)unit]; break; }
                    case MEAS_TYPE_ENUM.TYPE_COIR: { meas.Resol = Conversions.Unit_CO.resolTYPE_COIR[(byte)unit]; break; }
                }
                // The converted number is written back into the same measurement after its
                // resolution is set, and that object is returned.
                meas.SetDecimal(val);
                break;
            }
            return meas;
        }

        /// <summary>
        /// Conversion methane
        /// </summary>
        static public m64 UnitConv_CH4(m64 meas, Fuel fuel, Configuration5 cfg5)
        {
            // Same guards as UnitConv_CO. Fuel must be non-null to proceed, although the methane
            // scaling never reads it.
            if (meas is null) return meas;
            while (meas.Status != MEAS_STATUS_ENUM.STATUS_INVALID)
            {
                if (fuel is null) break;
                if (cfg5 is null) break;
                // The unit always comes from the K6Configuration5 field, so any other
                // Configuration5 type throws InvalidCastException here.
                UNIT_GAS_ENUM unit = ((K6Configuration5)cfg5).UnitCH4IR;
                decimal val = meas.ToDecimal();
                // Only the single scaling by the unit factor applies; methane has no combDep step.
                // The resolution comes from the HCIR table for the same unit.
                val *= Conversions.Unit_HCIR.conv[(byte)unit];
                meas.Resol = Conversions.Unit_HCIR.resolTYPE_HCIR[(byte)unit];
                meas.SetDecimal(val);
                break;
            }
            return meas;
        }
        /// <summary>
        /// Translates an analysis code into the report code of the same name, with one case per
        /// member, including EMPTY, MAX and DUMMY.
        /// </summary>
        static public REPORT_LIST_ENUM Analysis2Report(ANALYSIS_LIST_ENUM analysis)
        {
            switch (analysis)
            {
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EMPTY: { return REPORT_LIST_ENUM.REPORT_LIST_Empty; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2: { return REPORT_LIST_ENUM.REPORT_LIST_GasO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2: { return REPORT_LIST_ENUM.REPORT_LIST_GasCO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda: { return REPORT_LIST_ENUM.REPORT_LIST_Lambda; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir: { return REPORT_LIST_ENUM.REPORT_LIST_ExcAir; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue: { return REPORT_LIST_ENUM.REPORT_LIST_Tflue; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair: { return REPORT_LIST_ENUM.REPORT_LIST_Tair; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT: { return REPORT_LIST_ENUM.REPORT_LIST_dT; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs: { return REPORT_LIST_ENUM.REPORT_LIST_Qs; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es: { return REPORT_LIST_ENUM.REPORT_LIST_Es; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec: { return REPORT_LIST_ENUM.REPORT_LIST_Ec; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et: { return REPORT_LIST_ENUM.REPORT_LIST_Et; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV: { return REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV: { return REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV: { return REPORT_LIST_ENUM.REPORT_LIST_Es_HHV; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV: { return REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV: { return REPORT_LIST_ENUM.REPORT_LIST_Et_HHV; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1: { return REPORT_LIST_ENUM.REPORT_LIST_Gas1; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3: { return REPORT_LIST_ENUM.REPORT_LIST_Gas3; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4: { return REPORT_LIST_ENUM.REPORT_LIST_Gas4; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5: { return REPORT_LIST_ENUM.REPORT_LIST_Gas5; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6: { return REPORT_LIST_ENUM.REPORT_LIST_Gas6; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx: { return REPORT_LIST_ENUM.REPORT_LIST_NOx; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2: { return REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2: { return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft: { return REPORT_LIST_ENUM.REPORT_LIST_Draft; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI: { return REPORT_LIST_ENUM.REPORT_LIST_PI; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO: { return REPORT_LIST_ENUM.REPORT_LIST_COAUTO; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2: { return REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P: { return REPORT_LIST_ENUM.REPORT_LIST_P; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT: { return REPORT_LIST_ENUM.REPORT_LIST_CO_EXT; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm: { return REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX: { return REPORT_LIST_ENUM.REPORT_LIST_MAX; }
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY: { return REPORT_LIST_ENUM.REPORT_LIST_DUMMY; }
                // Any value with no case throws NotImplementedException naming the value,
                // including a number that matches no named member. A new analysis member therefore
                // needs a case here before ReportsListGet can handle lists that contain it.
                default: throw new NotImplementedException("Report list does not support analysis: " + analysis.ToString());
            }
        }

        /// <summary>
        /// Turns a list of analysis codes into report codes in the same order and counts those that
        /// are not REPORT_LIST_DUMMY. For the bytes of {GasO2, DUMMY, Tflue} it returns their three
        /// report codes and sets nonDummyCount to 2. An empty list gives an empty array and a count
        /// of 0.
        /// </summary>
        static public byte[] ReportsListGet(byte[] analysesList, out int nonDummyCount)
        {
            // Set first because an out parameter must be assigned before the method returns; the
            // loop then raises it.
            nonDummyCount = 0;
            List<byte> outputList = new List<byte>();
            // A null analysesList makes this foreach throw NullReferenceException.
            foreach (byte analysis in analysesList)
            {
                // The byte is cast to the enum without a range check, so a byte with no matching
                // case reaches the default of Analysis2Report and throws, and the partial list is
                // lost.
                REPORT_LIST_ENUM report = Analysis2Report((ANALYSIS_LIST_ENUM)analysis);
                outputList.Add((byte)report);
                // Only DUMMY is left out of the count, so EMPTY and MAX entries are counted as
                // non-dummy.
                if (report != REPORT_LIST_ENUM.REPORT_LIST_DUMMY) nonDummyCount++; //avoid additional loop
            }
            return outputList.ToArray();
        }
    }
}
