/*
 * Maps gas measurement type enums to shared groups, localized titles, unit-name arrays and range
 * suffixes, and maps sensor enums to status texts and fixed model strings. The UnitConv_ methods
 * rescale an m64 reading in place: each multiplies the decimal value by a factor from a
 * Conversions table, indexed by the unit enum cast to byte, picks a resolution from a table chosen
 * by the reading's Type, then writes the value back with SetDecimal. Readings that are null or
 * have status MEAS_SENSOR_OFFLINE come back untouched. Translations come from the
 * LanguageManager.Instance singleton. Helpers for time, altitude, seconds, ticks, byte arrays and
 * DataTable building complete the class.
 */
namespace EllaLio.Core.Data.Analyzer
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;

    using MITEVEX.Lang.Core;

    #endregion Using Directives

    /// <summary>
    /// The data structs functions.
    /// </summary>
    public static class DataStructsFunctions
    {
        #region Public Methods and Operators

        /// <summary>
        /// The get meas normalized type.
        /// </summary>
        /// <param name="measType">
        /// The meas type.
        /// </param>
        /// <returns>
        /// The <see cref="MEAS_TYPE_ENUM"/>.
        /// </returns>
        public static MEAS_TYPE_ENUM GetMeasTypeNormalizedType(this MEAS_TYPE_ENUM measType)
        {
            // Extension method that folds each range, dilution or low variant of a gas into one
            // group type. The grouping matches the case lists in GetMULists and MeasTypeToString,
            // so a change to one group usually needs the same change in the others. Any type not
            // listed here, such as temperature, pressure, velocity or TYPE_CO_EXT, falls to the
            // default and yields TYPE_DUMMY.
            switch (measType)
            {
                case MEAS_TYPE_ENUM.TYPE_O2:
                    // O2 has no variants and maps to itself.
                    return MEAS_TYPE_ENUM.TYPE_O2;
                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    // All eight CO variants, including the auto-range type, collapse to TYPE_CO;
                    // TYPE_CO_EXT is not in this list and so gives TYPE_DUMMY.
                    return MEAS_TYPE_ENUM.TYPE_CO;
                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    // NO, NO2 and both NOx kinds, with their low variants, share the single group
                    // TYPE_NO, so callers cannot tell NO from NO2 after this call.
                    return MEAS_TYPE_ENUM.TYPE_NO;
                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    // All three SO2 variants map to TYPE_SO2.
                    return MEAS_TYPE_ENUM.TYPE_SO2;
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    // The CH4 infrared type is grouped with CxHy.
                    return MEAS_TYPE_ENUM.TYPE_CxHy;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    return MEAS_TYPE_ENUM.TYPE_H2S;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    // The CO2 infrared group is named after its first member, TYPE_CO2IR_20, not
                    // after a separate base value; LUM and 50 both map to it.
                    return MEAS_TYPE_ENUM.TYPE_CO2IR_20;
                case MEAS_TYPE_ENUM.TYPE_SNIFFER:
                    return MEAS_TYPE_ENUM.TYPE_SNIFFER;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    return MEAS_TYPE_ENUM.TYPE_COIR;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    return MEAS_TYPE_ENUM.TYPE_HCIR;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    return MEAS_TYPE_ENUM.TYPE_NH3;
                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    return MEAS_TYPE_ENUM.TYPE_H2;
                // TYPE_DUMMY is the marker for "no gas group"; callers can compare against it to
                // skip non-gas readings.
                default:
                    return MEAS_TYPE_ENUM.TYPE_DUMMY;
            }
        }

        /// <summary>
        /// The get sensor status string.
        /// </summary>
        /// <param name="status">
        /// The status.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetSensorStatusString(SENS_STATUS_ENUM status)
        {
            // Status values 0 to 6 are translated; each key is built by adding 180 to the status
            // byte, so status 0 looks up "MU_MEAS_BASIC_SENSOR_STATUS_180" and status 6 looks up
            // "..._186". Any status above 6 returns LangConsts.NA_VALUE without a lookup.
            return (byte)status <= 6
                       ? LanguageManager.Instance.GetTranslation("MU_MEAS_BASIC_SENSOR_STATUS_" + ((byte)status + 180))
                       : LangConsts.NA_VALUE;
        }

        /// <summary>
        /// The get sensor name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetSensorName(SENS_NAME_ENUM name)
        {
            string str;
            // Fixed lookup from sensor enum to a display string; these strings are not translated.
            // Every enum value missing from the case list, including any value added to
            // SENS_NAME_ENUM later, falls to LangConsts.NA_VALUE.
            switch (name)
            {
                case SENS_NAME_ENUM.SENS_AACSE11:
                    str = "GPT11";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE12:
                    str = "GPK12";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE10:
                    str = "8729";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE15:
                    str = "GE39718";
                    break;
                case SENS_NAME_ENUM.SENS_AACSExx:
                    str = "AAC-SEXX";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE13:
                    str = "GF56900";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE14:
                    str = "KLI06";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE18:
                    str = "GE39J14";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE17:
                    str = "W26212";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE33:
                    str = "9230075519";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE20:
                    str = "81-011261-00 10-014613-00";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE34:
                    str = "K3809";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE21:
                    str = "C6277C";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE30:
                    str = "4653";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE19:
                    str = "G1939";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE35:
                    str = "F1-007";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE38_1:
                    str = "DPG-100 DPG-01234";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE38_2:
                    str = "DPG-101V 01234";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE38_3:
                    str = "DPG-102X 01234";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE24:
                    str = "1501HT";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE25:
                    str = "RIWON / COTRANS PTK-808";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE26:
                    str = "53T3116-31 80.812.101";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE28:
                    str = "TG215";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE39:
                    str = "G6208";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE40:
                    str = "53T3068-64";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE41:
                    str = "GTC-3A488";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE42:
                    str = "GR";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE43:
                    str = "GT";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE44:
                    str = "53T1006-162";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE45:
                    str = "GM";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE47:
                    str = "49075";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE48:
                    str = "9132A630G01";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE56:
                    str = "PICKO 3";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE57:
                    str = "BM 102-D";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE68:
                    str = "JKF-270";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE71:
                    str = "HK 31   SY";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE72:
                    str = "UB-11";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE73:
                    str = "TT-500";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE74:
                    str = "INK02 UB-11";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE75:
                    str = "3009M";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE76_1:
                    str = "0019/5007075";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE76_2:
                    str = "PHTA 10/001/0365.131";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE76_3:
                    str = "430WU-Y1-A0 10/001/1327.231";
                    break;
                case SENS_NAME_ENUM.SENS_AACSE77:
                    str = "903901-058-010";
                    break;
                // The default keeps the method total, so it never returns null.
                default:
                    str = LangConsts.NA_VALUE;
                    break;
            }
            // The single exit returns the string chosen in the switch.
            return str;
        }

        /// <summary>
        /// The to data table.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <typeparam name="T">
        /// </typeparam>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        public static DataTable ToDataTable<T>(this IList<T> data)
        {
            // Columns are taken from the component-model properties of the static type T, not from
            // the runtime type of each item, so properties only present on a derived class are not
            // exported.
            var properties = TypeDescriptor.GetProperties(typeof(T));
            var table = new DataTable();
            // One column per property, in the order TypeDescriptor reports them; the row values
            // below rely on the same index order.
            for (var i = 0; i < properties.Count; i++)
            {
                var prop = properties[i];
                // DataColumn does not accept Nullable<T>, so a nullable property such as int?
                // becomes an int column; a null value in such a property is passed to Rows.Add as
                // null.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            // A single buffer sized to the column count is refilled for every item instead of
            // allocating one array per row.
            var values = new object[properties.Count];
            // An empty list yields a table with columns and no rows; a null list makes the foreach
            // throw NullReferenceException, because the extension call does not check it.
            foreach (var item in data)
            {
                for (var i = 0; i < values.Length; i++)
                {
                    // Index i addresses both the property and the column, keeping each value
                    // aligned with the column added for the same property.
                    values[i] = properties[i].GetValue(item);
                }

                // Rows.Add takes the values into a new row, which is why the same buffer can be
                // overwritten for the next item.
                table.Rows.Add(values);
            }

            // The table has no name and no primary key; callers add these if they need them.
            return table;
        }

        /// <summary>
        /// The altitude unit s.
        /// </summary>
        /// <param name="altitude_unit">
        /// The altitude_unit.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string AltitudeUnitS(byte altitude_unit)
        {
            // Returns the altitude unit name at that index of DataStructs.MU_ALTITUDE, or an empty
            // string for an index at or past its end, so a stored unit byte that is out of range
            // shows as blank rather than throwing.
            return altitude_unit >= 0 && altitude_unit < DataStructs.MU_ALTITUDE.Length
                       ? DataStructs.MU_ALTITUDE[altitude_unit]
                       : string.Empty;
        }

        /// <summary>
        /// The sensor gas multiple.
        /// </summary>
        /// <param name="gasIndex0based">
        /// The gas index 0 based.
        /// </param>
        /// <param name="sensors">
        /// The sensors.
        /// </param>
        /// <param name="cfg5">
        /// The cfg 5.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool SensorGasMultiple(byte gasIndex0based, List<Sensor> sensors, Configuration5 cfg5)
        {
            // Stays false when sensors or cfg5 is null, when there is only one sensor, or when no
            // other slot shares the gas.
            var flag = false;
            if (sensors != null)
            {
                // count1 is not read again; the loop bound is taken from num below.
                var count1 = sensors.Count;
                if (cfg5 != null)
                {
                    // Only the number of sensors is used: each index from 0 to Count-1 is a slot
                    // whose gas type is read from cfg5, not from the Sensor objects.
                    var num = sensors.Count;
                    for (var index = 0; index < num; ++index)
                    {
                        // The slot being tested is skipped so it never matches itself.
                        if (gasIndex0based != index)
                        {
                            // An exact type match in any other slot counts as a duplicate.
                            // Example: slot types [CO, O2, CO], gasIndex0based 0; slot 1 differs,
                            // slot 2 matches here, so the method returns true.
                            if (cfg5.GetTypeGas(gasIndex0based) == cfg5.GetTypeGas(index))
                            {
                                flag = true;
                                break;
                            }

                            // The next six checks treat TYPE_CO2IR_20, TYPE_CO2IR_LUM and
                            // TYPE_CO2IR_50 as one gas, testing every ordered pair of the three,
                            // so any two of them in different slots count as multiple.
                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_20
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_LUM)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_LUM
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_20)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_50
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_LUM)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_LUM
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_50)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_20
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_50)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO2IR_50
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO2IR_20)
                            {
                                flag = true;
                                break;
                            }

                            // Each base CO range and its _DIL form count as the same gas, tested
                            // in both orders; for example slot types [CO, O2, CO_DIL] return true
                            // for index 0 or index 2.
                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO_DIL)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO_DIL
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO)
                            {
                                flag = true;
                                break;
                            }

                            // Pairing applies only within a range: CO_LOW matches CO_LOW_DIL but
                            // not CO or CO_DIL, so slot types [CO, CO_LOW] return false.
                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO_LOW
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO_LOW)
                            {
                                flag = true;
                                break;
                            }

                            // The 20000 range pairs only with its own _DIL form; TYPE_CO_100000
                            // and TYPE_CO_AUTO have no pair here and match only an exact
                            // duplicate.
                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO_20000
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO_20000_DIL)
                            {
                                flag = true;
                                break;
                            }

                            if (cfg5.GetTypeGas(gasIndex0based) == MEAS_TYPE_ENUM.TYPE_CO_20000_DIL
                                && cfg5.GetTypeGas(index) == MEAS_TYPE_ENUM.TYPE_CO_20000)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                }
            }

            // The loop breaks on the first match, so the result is just whether any other slot
            // matches, not how many do.
            return flag;
        }

        /// <summary>
        /// The get decimal.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/>.
        /// </returns>
        public static byte GetDecimal(decimal value)
        {
            // Counts the digits after the decimal point by recursion, capped at 5. Example: 1.25
            // is not whole, so the call recurses on 12.5, which recurses on 125; 125 is whole and
            // returns 0, 12.5 returns 1, and 1.25 returns 2.
            byte result = 0;

            // Decimal equality ignores trailing zeros, so 1.50m gives 1 and 15.0m gives 0; the
            // count reflects the value, not the scale it was written with.
            if (Math.Truncate(value) != value)
            {
                // Each level adds one to the count of the value shifted one place left; negative
                // values work the same because Math.Truncate rounds toward zero, so -1.5 gives 1.
                result += (byte)(GetDecimal(value * 10) + 1);
            }

            // The cap applies at every level of the recursion, so an inner result is at most 5 and
            // the sum here is at most 6 before capping; 0.1234567 returns 5.
            if (result > 5)
            {
                result = 5;
            }

            // Whole numbers, including 0, return 0.
            return result;
        }

        /// <summary>
        /// The get mu lists.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The <see cref="string[]"/>.
        /// </returns>
        public static string[] GetMULists(byte type)
        {
            // The byte is cast straight to MEAS_TYPE_ENUM, so any byte that is not a listed gas
            // type, including O2 and SNIFFER, takes the default path.
            switch ((MEAS_TYPE_ENUM)type)
            {
                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    // All CO variants share one unit-name array; TYPE_CO_EXT is not listed and
                    // gets the empty array.
                    return DataStructs.MU_CO_CONCENTRATION;

                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    // NO, NO2 and NOx types all share the NO unit names, matching their grouping
                    // in GetMeasTypeNormalizedType.
                    return DataStructs.MU_NO_CONCENTRATION;

                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    return DataStructs.MU_SO_CONCENTRATION;

                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    return DataStructs.MU_CxHy_CONCENTRATION;

                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    return DataStructs.MU_H2S_CONCENTRATION;

                // The three CO2 infrared types share one array, matching their single group
                // elsewhere.
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return DataStructs.MU_CO2IR_CONCENTRATION;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    return DataStructs.MU_COIR_CONCENTRATION;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    return DataStructs.MU_HCIR_CONCENTRATION;
                // Velocity has a unit list here even though GetMeasTypeNormalizedType maps it to
                // TYPE_DUMMY.
                case MEAS_TYPE_ENUM.TYPE_VELOCITY_GAS:
                    return DataStructs.MU_VELOCITY;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    return DataStructs.MU_NH3_CONCENTRATION;
                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    return DataStructs.MU_H2_CONCENTRATION;
                default:
                    // A new empty array rather than null, so callers can read Length or loop
                    // without a null check.
                    return new string[0];
            }
        }

        /// <summary>
        /// The meas type to string.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="addInfoRange">
        /// The add info range.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string MeasTypeToString(MEAS_TYPE_ENUM type, bool addInfoRange)
        {
            string str;
            // Picks a translated title per gas family; unlike GetMeasTypeNormalizedType, NO, NO2
            // and NOx get separate titles here, and TYPE_CO_EXT is included with CO.
            switch (type)
            {
                case MEAS_TYPE_ENUM.TYPE_O2:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_O2");
                    break;
                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                case MEAS_TYPE_ENUM.TYPE_CO_EXT:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_CO");
                    break;
                case MEAS_TYPE_ENUM.TYPE_NO:
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_NO");
                    break;
                case MEAS_TYPE_ENUM.TYPE_NO2:
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_NO2");
                    break;
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_NOX");
                    break;
                case MEAS_TYPE_ENUM.TYPE_SO2:
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_SO2");
                    break;
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_CXHY");
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_H2S");
                    break;
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_CO2IR");
                    break;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_COIR");
                    break;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_HCIR");
                    break;
                case MEAS_TYPE_ENUM.TYPE_SNIFFER:
                    str = LanguageManager.Instance.GetTranslation("LANG_MEAS_BASIC_TITLE_SNIFFER");
                    break;
                case MEAS_TYPE_ENUM.TYPE_NH3:
                    // NH3 and NH3_LOW use the numeric indexer of LanguageManager with the same key
                    // instead of a named key, so both get the same title.
                    str = LanguageManager.Instance[614, false];
                    break;
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                    str = LanguageManager.Instance[614, false];
                    break;
                case MEAS_TYPE_ENUM.TYPE_H2:
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                    // Both H2 types share one numeric key through the same indexer.
                    str = LanguageManager.Instance[615, false];
                    break;
                default:
                    // Unknown types get LangConsts.NA_VALUE, and may still get a range suffix
                    // below when addInfoRange is set.
                    str = LangConsts.NA_VALUE;
                    break;
            }

            // The suffix is appended with no separator. Example: TYPE_CO_LOW with addInfoRange
            // true gives the CO title followed by "(0-75.0) " and the translation of
            // LANG_MEAS_DPPM; TYPE_CO gives the CO title alone, since its suffix is empty.
            if (addInfoRange)
            {
                str += GetRangeInfoS(type);
            }

            return str;
        }

        /// <summary>
        /// The get range info s.
        /// </summary>
        /// <param name="kt">
        /// The kt.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private static string GetRangeInfoS(MEAS_TYPE_ENUM kt)
        {
            // Returns a suffix only for the low variants and for TYPE_CO_20000, TYPE_CO_20000_DIL
            // and TYPE_CO_100000; every other type, listed or not, returns an empty string, so the
            // result is never null.
            switch (kt)
            {
                case MEAS_TYPE_ENUM.TYPE_O2:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_CO:
                case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                    // Low variants append the fixed text "(0-75.0) " plus the translated
                    // LANG_MEAS_DPPM unit; the trailing space separates the range from the unit.
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_CO_20000:
                case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                    // The 20000 and 100000 CO ranges use the same range text but the LANG_MEAS_PPM
                    // unit key instead of LANG_MEAS_DPPM.
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_PPM");
                case MEAS_TYPE_ENUM.TYPE_CO_100000:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_PPM");
                case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_NO:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_NO2:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_SO2:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_CxHy:
                case MEAS_TYPE_ENUM.TYPE_CH4IR_PEL:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_H2S:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                    return "(0-75.0) " + LanguageManager.Instance.GetTranslation("LANG_MEAS_DPPM");
                case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_LUM:
                case MEAS_TYPE_ENUM.TYPE_CO2IR_50:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_COIR:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_HCIR:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_SNIFFER:
                    return string.Empty;
                case MEAS_TYPE_ENUM.TYPE_DUMMY:
                    return string.Empty;
                default:
                    // The explicit cases that return an empty string give the same result as this
                    // default.
                    return string.Empty;
            }
        }

        /// <summary>
        /// The byte array compare.
        /// </summary>
        /// <param name="a1">
        /// The a 1.
        /// </param>
        /// <param name="a2">
        /// The a 2.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool ByteArrayCompare(byte[] a1, byte[] a2)
        {
            // Equal only when both arrays are non-null and of equal length with the same bytes in
            // order; two null arrays compare as not equal, while two empty arrays compare as
            // equal.
            if (a1 != null
                && (a2 != null && (a1.Length == a2.Length)))
            {
                // The loop returns at the first differing byte, so the run time depends on where
                // the arrays first differ.
                for (var i = 0; i < a1.Length; i++)
                {
                    if (a1[i] != a2[i])
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Reached when either array is null or the lengths differ.
                return false;
            }

            // Reached only after every position matched, including the zero-length case.
            return true;
        }

        #region Unit Convertions

        /// <summary>
        /// The unit conv_ t.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_T(m64 meas, UNIT_TEMP_ENUM muID)
        {
            // Null readings and readings with status MEAS_SENSOR_OFFLINE are returned as they are,
            // so a null argument returns null; otherwise the same instance is changed in place and
            // returned.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                // The reading is read as decimal, so the conversion math stays in decimal.
                decimal value = meas.ToDecimal();
                // Linear conversion, value * convA1 + convA0, both taken at the target unit index.
                // With a factor of 2 and an offset of 10, a reading of 20 becomes 50. A muID
                // outside the table throws IndexOutOfRangeException.
                value = (value * Conversions.Unit_T.convA1[(byte)muID])
                        + Conversions.Unit_T.convA0[(byte)muID];

                // The resolution table depends on the sensor type; any other type keeps its
                // current Resol.
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_T_RTD:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_RTD[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_T_TcK:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_TcK[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_T_TcT:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_TcT[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_T_BOILER:
                        meas.Resol = Conversions.Unit_T.res_Tboiler[(byte)muID];
                        break;
                }

                // The converted value is stored only after Resol has been set for the target unit.
                meas.SetDecimal(value);
            }
            else
            {
                // Returns the reading unchanged, with no resolution change.
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ d t.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_dT(m64 meas, UNIT_TEMP_ENUM muID)
        {
            // Same guards as UnitConv_T: null or offline readings come back untouched, others are
            // changed in place.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                decimal value = meas.ToDecimal();
                // Only the factor convA1 is applied, with no convA0 offset, so the value is
                // converted as a temperature difference: with a factor of 2, a difference of 10
                // becomes 20 whatever the offset.
                value = (value * Conversions.Unit_T.convA1[(byte)muID]);

                // TYPE_T_BOILER has no case here, unlike UnitConv_T, so a boiler reading keeps its
                // current Resol.
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_T_RTD:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_RTD[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_T_TcK:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_TcK[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_T_TcT:
                        meas.Resol = Conversions.Unit_T.resolTYPE_T_TcT[(byte)muID];
                        break;
                }

                // Writes back the scaled difference on the same instance.
                meas.SetDecimal(value);
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ no.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_NO(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Null or offline readings return unchanged; a null fuel also leaves the reading
            // untouched, because every step below needs it.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    // The first step converts by conv[muID] for the chosen unit.
                    decimal value = meas.ToDecimal();

                    // pr normalization
                    value = (value * Conversions.Unit_NO.conv[(byte)muID]);

                    // spr normalization
                    if (Conversions.Unit_NO.combDep[(byte)muID])
                    {
                        // When combDep is set for the target unit, the value is further scaled by
                        // 3600, the mg/m3 factor, the fuel's dry flue gas volume, and divided by
                        // the fuel's LHV. Example with conv[muID]=1, mg/m3 factor 2, VGasDry 10,
                        // LHV 40: a reading of 5 becomes 5*3600*2*10/40 = 9000. An LHV of zero
                        // makes the decimal division throw DivideByZeroException.
                        value = value * 3600 * Conversions.Unit_NO.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // Only TYPE_NO and TYPE_NO_LOW get a new resolution; other types keep their
                    // Resol but still get the converted value.
                    switch (meas.Type)
                    {
                        case MEAS_TYPE_ENUM.TYPE_NO:
                            meas.Resol = Conversions.Unit_NO.resolTYPE_NO[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                            meas.Resol = Conversions.Unit_NO.resolTYPE_NO_LOW[(byte)muID];
                            break;
                    }

                    // The converted value is written into the same m64 instance.
                    meas.SetDecimal(value);
                }
            }
            else
            {
                // Returns the reading unchanged when it is null or its sensor is offline.
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ no 2.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_NO2(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Follows the same steps as UnitConv_NO, but reads the Unit_NO2 factor and combDep
            // tables.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();

                    // pr normalization
                    value = (value * Conversions.Unit_NO2.conv[(byte)muID]);

                    // The fuel-dependent step uses the Unit_NO2 mg/m3 factor, so the same reading
                    // and fuel can give a different result here than in UnitConv_NO.
                    if (Conversions.Unit_NO2.combDep[(byte)muID])
                    {
                        value = value * 3600 * Conversions.Unit_NO2.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // This method also covers the NOx types, choosing the resolution table by
                    // type.
                    switch (meas.Type)
                    {
                        // The calculated NOx types take their resolution from the Unit_NO tables,
                        // while the true NOx and NO2 types below use the Unit_NO2 tables.
                        case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                            meas.Resol = Conversions.Unit_NO.resolTYPE_NO[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                            meas.Resol = Conversions.Unit_NO.resolTYPE_NO_LOW[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                            meas.Resol = Conversions.Unit_NO2.resolTYPE_NO2[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                            meas.Resol = Conversions.Unit_NO2.resolTYPE_NO2_LOW[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NO2:
                            meas.Resol = Conversions.Unit_NO2.resolTYPE_NO2[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                            meas.Resol = Conversions.Unit_NO2.resolTYPE_NO2_LOW[(byte)muID];
                            break;
                    }

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ so 2.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_SO2(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Null or offline readings are returned unchanged, and a null fuel skips the
            // conversion.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();

                    // pr normalization
                    value = (value * Conversions.Unit_SO2.conv[(byte)muID]);

                    // spr normalization
                    if (Conversions.Unit_SO2.combDep[(byte)muID])
                    {
                        // The fuel-dependent scaling uses the Unit_SO2 mg/m3 factor with the
                        // fuel's dry gas volume and LHV; a zero LHV throws DivideByZeroException.
                        value = value * 3600 * Conversions.Unit_SO2.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // Resolution is chosen from the SO2 tables by sensor type.
                    switch (meas.Type)
                    {
                        case MEAS_TYPE_ENUM.TYPE_SO2:
                            meas.Resol = Conversions.Unit_SO2.resolTYPE_SO2[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                            meas.Resol = Conversions.Unit_SO2.resolTYPE_SO2_LOW[(byte)muID];
                            break;
                        // The 200 low range reuses the SO2_LOW resolution table.
                        case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW:
                            meas.Resol = Conversions.Unit_SO2.resolTYPE_SO2_LOW[(byte)muID];
                            break;
                    }

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ cx hy.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_CxHy(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Null fuel leaves the reading unchanged here too, although fuel values are not read
            // in this method.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();
                    // CxHy has no combDep step, so the conversion is a single multiplication by
                    // conv[muID].
                    value = (value * Conversions.Unit_CxHy.conv[(byte)muID]);
                    // Resolution is set from the CxHy table for every type, with no switch on
                    // meas.Type.
                    meas.Resol = Conversions.Unit_CxHy.resolTYPE_CxHy[(byte)muID];

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ h 2 s.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_H2S(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Same guards as the other gas conversions: null or offline reading, or null fuel,
            // means no change.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();
                    value = (value * Conversions.Unit_H2S.conv[(byte)muID]);

                    // The fuel-dependent step applies only to units flagged in Unit_H2S.combDep;
                    // it uses the Unit_H2S mg/m3 factor and divides by the fuel LHV.
                    if (Conversions.Unit_H2S.combDep[(byte)muID])
                    {
                        value = value * 3600 * Conversions.Unit_H2S.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // H2S and H2S_LOW take separate resolution tables; other types keep their
                    // Resol.
                    switch (meas.Type)
                    {
                        case MEAS_TYPE_ENUM.TYPE_H2S_LOW:
                            meas.Resol = Conversions.Unit_H2S.resolTYPE_H2S_LOW[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_H2S:
                            meas.Resol = Conversions.Unit_H2S.resolTYPE_H2S[(byte)muID];
                            break;
                    }

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ nh 3.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_NH3(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Null or offline readings and a null fuel leave the reading as it is.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();

                    // pr normalization
                    value = (value * Conversions.Unit_NH3.conv[(byte)muID]);

                    // For units flagged in Unit_NH3.combDep, the value is scaled by 3600, the NH3
                    // mg/m3 factor and VGasDry, then divided by LHV.
                    if (Conversions.Unit_NH3.combDep[(byte)muID])
                    {
                        value = value * 3600 * Conversions.Unit_NH3.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // NH3 and NH3_LOW take separate resolution tables.
                    switch (meas.Type)
                    {
                        case MEAS_TYPE_ENUM.TYPE_NH3:
                            meas.Resol = Conversions.Unit_NH3.resolTYPE_NH3[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_NH3_LOW:
                            meas.Resol = Conversions.Unit_NH3.resolTYPE_NH3_LOW[(byte)muID];
                            break;
                    }

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ h 2.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="fuel">
        /// The fuel.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_H2(m64 meas, Fuel fuel, UNIT_GAS_ENUM muID)
        {
            // Same guard pattern as the other gas conversions: no change for a null or offline
            // reading or a null fuel.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                if (fuel != null)
                {
                    decimal value = meas.ToDecimal();

                    // pr normalization
                    value = (value * Conversions.Unit_H2.conv[(byte)muID]);

                    // Fuel-dependent scaling applies only to units flagged in Unit_H2.combDep,
                    // using the H2 mg/m3 factor.
                    if (Conversions.Unit_H2.combDep[(byte)muID])
                    {
                        value = value * 3600 * Conversions.Unit_H2.conv[((byte)UNIT_GAS_ENUM.UNIT_mg_m3)]
                                * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
                    }

                    // H2 and H2_LOW take separate resolution tables; other types keep their Resol.
                    switch (meas.Type)
                    {
                        case MEAS_TYPE_ENUM.TYPE_H2:
                            meas.Resol = Conversions.Unit_H2.resolTYPE_H2[(byte)muID];
                            break;
                        case MEAS_TYPE_ENUM.TYPE_H2_LOW:
                            meas.Resol = Conversions.Unit_H2.resolTYPE_H2_LOW[(byte)muID];
                            break;
                    }

                    meas.SetDecimal(value);
                }
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ p.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_P(m64 meas, UNIT_PRESS_ENUM muID)
        {
            // Null or offline readings come back unchanged; no fuel is needed for pressure.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                decimal value = meas.ToDecimal();
                // Pressure conversion is a single multiplication by conv[muID], with no offset.
                value = (value * Conversions.Unit_P.conv[(byte)muID]);

                // The internal and external low-pressure types share the P_LOW resolution table;
                // other types keep their Resol.
                switch (meas.Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_P_HIGH:
                        meas.Resol = Conversions.Unit_P.resolTYPE_P_HIGH[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_P_LOW_INT:
                        meas.Resol = Conversions.Unit_P.resolTYPE_P_LOW[(byte)muID];
                        break;
                    case MEAS_TYPE_ENUM.TYPE_P_LOW_EXT:
                        meas.Resol = Conversions.Unit_P.resolTYPE_P_LOW[(byte)muID];
                        break;
                }

                meas.SetDecimal(value);
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ altitude.
        /// </summary>
        /// <param name="altitude">
        /// The altitude.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_Altitude(ushort altitude, int muID)
        {
            // Unlike the other conversions, this overload builds a new m64 from a raw ushort
            // instead of changing an existing reading; status is always MEAS_OK and type
            // TYPE_DUMMY. An int argument binds to this overload, while a byte argument binds to
            // the ushort overload below.
            var meas = new m64(false)
            {
                Status = MEAS_STATUS_ENUM.MEAS_OK,
                Type = MEAS_TYPE_ENUM.TYPE_DUMMY,
                Alarm = false,
                Value = 0,
                Resol = 0
            };

            // The ushort widens to decimal without loss, so the multiplication below keeps
            // fractions.
            decimal value = altitude;
            // A muID outside the conversion table throws IndexOutOfRangeException; no exception is
            // caught here.
            value = (value * Conversions.Unit_Altitude.conv[muID]);

            // Resolution comes from the altitude table at the same index as the factor.
            meas.Resol = Conversions.Unit_Altitude.resol[muID];
            meas.SetDecimal(value);

            return meas;
        }

        /// <summary>
        /// The unit conv_ velocity.
        /// </summary>
        /// <param name="meas">
        /// The meas.
        /// </param>
        /// <param name="muID">
        /// The mu id.
        /// </param>
        /// <returns>
        /// The <see cref="m64"/>.
        /// </returns>
        public static m64 UnitConv_Velocity(m64 meas, int muID)
        {
            // Null or offline readings are returned as they are; otherwise the reading is changed
            // in place.
            if (meas != null && meas.Status != MEAS_STATUS_ENUM.MEAS_SENSOR_OFFLINE)
            {
                decimal value = meas.ToDecimal();
                value = (value * Conversions.Unit_Velocity.conv[muID]);
                // The Pitot resolution table is used for every reading type, since there is no
                // switch on meas.Type.
                meas.Resol = Conversions.Unit_Velocity.resolPitot[muID];

                meas.SetDecimal(value);
            }
            else
            {
                return meas;
            }

            return meas;
        }

        /// <summary>
        /// The unit conv_ time.
        /// </summary>
        /// <param name="timeNullable">
        /// The time nullable.
        /// </param>
        /// <param name="fromNullable">
        /// The from nullable.
        /// </param>
        /// <param name="to">
        /// The to.
        /// </param>
        /// <param name="ceilingUp">
        /// The ceiling up.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int UnitConv_Time(int? timeNullable, UNIT_TIME_ENUM? fromNullable, UNIT_TIME_ENUM to, bool ceilingUp = true)
        {
            // Stays 0 when either nullable input is null or when the from/to pair has no case
            // below.
            int result = 0;

            // Both the value and the source unit must be present; the target unit is required.
            if (timeNullable != null && fromNullable != null)
            {
                var time = timeNullable.Value;
                switch (fromNullable.Value)
                {
                    case UNIT_TIME_ENUM.UNIT_TIME_s:
                        switch (to)
                        {
                            case UNIT_TIME_ENUM.UNIT_TIME_h:
                                // Seconds to hours rounds up by default: 3601 s gives
                                // Math.Ceiling(1.0003) = 2 h, while ceilingUp false truncates
                                // toward zero to 1 h.
                                result = ceilingUp ? (int)Math.Ceiling(time / 3600d) : (int)(time / 3600d);
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_s:
                                result = time;
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_min:
                                // Seconds to minutes follows the same rule: 61 s gives 2 min with
                                // ceilingUp, 1 min without.
                                result = ceilingUp ? (int)Math.Ceiling(time / 60d) : (int)(time / 60d);
                                break;
                        }

                        break;
                    case UNIT_TIME_ENUM.UNIT_TIME_min:
                        switch (to)
                        {
                            case UNIT_TIME_ENUM.UNIT_TIME_s:
                                // Conversions to a smaller unit multiply exactly, with no
                                // rounding.
                                result = time * 60;
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_min:
                                result = time;
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_h:
                                // Minutes to hours divides by 60 with the same ceiling or
                                // truncation choice; 90 min gives 2 h or 1 h.
                                result = ceilingUp ? (int)Math.Ceiling(time / 60d) : (int)(time / 60d);
                                break;
                        }

                        break;
                    case UNIT_TIME_ENUM.UNIT_TIME_h:
                        switch (to)
                        {
                            case UNIT_TIME_ENUM.UNIT_TIME_s:
                                // Hours to seconds multiplies by 3600 in int arithmetic.
                                result = time * 3600;
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_min:
                                result = time * 60;
                                break;
                            case UNIT_TIME_ENUM.UNIT_TIME_h:
                                result = time;
                                break;
                        }

                        break;
                }
            }

            // Results are whole units; any fraction is lost to the ceiling or the cast.
            return result;
        }

        /// <summary>
        /// The unit conv_ altitude.
        /// </summary>
        /// <param name="altitude">
        /// The altitude.
        /// </param>
        /// <param name="altitudeMu">
        /// The altitude mu.
        /// </param>
        /// <returns>
        /// The <see cref="ushort"/>.
        /// </returns>
        public static ushort UnitConv_Altitude(ushort altitude, byte altitudeMu)
        {
            // 0 is also returned when the conversion below throws.
            ushort result = 0;

            try
            {
                // The product is cast to ushort, which drops the fraction; an altitudeMu outside
                // the table throws and is caught below.
                result = (ushort)(altitude * Conversions.Unit_Altitude.conv[altitudeMu]);

                // Only unit index 1 is rounded to the nearest hundred.
                if (altitudeMu == 1)
                {
                    // Rounds to hundreds: 3281 becomes 32.81, rounds to 33, giving 3300.
                    // Math.Round with no mode rounds a midpoint to even, so 3250 gives 3200.
                    result = (ushort)(Math.Round((double)result / 100, 0) * 100);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// The seconds to date.
        /// </summary>
        /// <param name="seconds">
        /// The seconds.
        /// </param>
        /// <returns>
        /// The <see cref="DataStructs.DATE"/>.
        /// </returns>
        public static DataStructs.DATE SecondsToDate(ushort seconds)
        {
            // Splits a second count into hours, minutes and seconds. Example: 3725 gives hrs 1,
            // min 2, sec 5.
            DataStructs.DATE result = new DataStructs.DATE();

            try
            {
                // Hours are not wrapped at 24: the largest ushort, 65535, gives 18 hours, which
                // still fits in a byte.
                result.hrs = (byte)(seconds / 3600);
                // Whole minutes are reduced modulo 60, so minutes stay in 0 to 59.
                result.min = (byte)((seconds / 60) % 60);
                result.sec = (byte)(seconds % 60);
            }
            catch
            {
            }

            // Fields not set in the try block keep the defaults of a new DATE.
            return result;
        }

        /// <summary>
        /// Treats 0 ticks as "no date" and returns null, pairing with DatetimeToTicks, which stores
        /// null as 0; a stored DateTime.MinValue, also 0 ticks, therefore reads back as null.
        /// </summary>
        public static DateTime? DatetimeFromTicks(Int64 ticks)
        {
            if (ticks == 0)
            {
                return null;
            }

            // The DateTime constructor throws ArgumentOutOfRangeException for negative ticks or
            // ticks past DateTime.MaxValue; the result has DateTimeKind.Unspecified.
            return new DateTime(ticks);
        }

        /// <summary>
        /// Inverse of DatetimeFromTicks: a date becomes its tick count, and null becomes 0.
        /// </summary>
        public static Int64 DatetimeToTicks(DateTime? date)
        {
            if (date != null)
            {
                return date.Value.Ticks;
            }

            // 0 marks a missing date, matching the null return of DatetimeFromTicks for 0.
            return 0;
        }

        #endregion
        #endregion
    }
}
