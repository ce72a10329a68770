/*
 * Formats device measurements and sensor ranges for display and converts gas concentrations
 * between ppm and other units. The PpmToMUUI overloads chain together: a float widens to double, a
 * resolution is picked from DataStructs.ResolTable, PpmToMU converts the number, and
 * NumUtils.Stored formats it with the current language's ISO code. MUToPpm inverts PpmToMU for the
 * same unit, gas and LEL, and RangeToString uses it to build the upper bound for TYPE_GAS_MIN. A
 * unit with no branch falls through, so the value comes back unchanged.
 */
using EllaLio.Core.Data.Analyzer;
using Lang = MITEVEX.Lang;
using Conversions = EllaLio.Core.Data.Analyzer.Conversions;
using LanguageManager = MITEVEX.Lang.Core.LanguageManager;
using NumUtils = MITEVEX.Lang.NumUtils;

namespace EllaLio.Core.PM
{
    public static class MeasureToUIExtension
    {
        public static string MeasureTypeToString(this DataStructs.MEASURE measure)
        {
            return measure.type.MeasureTypeToString();
        }

        public static string MeasureADCToString(this DataStructs.MEASURE measure)
        {
            return measure.adc.ToString();
        }
        public static string MeasureIsToString(this DataStructs.MEASURE measure)
        {
            // Passes a fixed 2 as the resolution argument instead of measure.resol.
            return NumUtils.Stored(measure.Is, 2, Lang.Core.LanguageManager.Instance.Current.ISOCodeComplete);
        }

        public static string MeasureValueToString(this DataStructs.MEASURE measure)
        {
            // A null result from Stored becomes an empty string.
            return (NumUtils.Stored(measure.value, measure.resol, LanguageManager.Instance.Current.ISOCodeComplete) ?? "");
        }

        public static string MeasureUnitToString(this DataStructs.MEASURE measure)
        {
            int id = measure.unit.MeasureUnitToStringId();
            // The unit becomes a string-table id, which is then looked up in the current language.
            return MITEVEX.Lang.Core.LanguageManager.Instance[id, false];
        }

        public static string MeasureRangeToString(this DataStructs.MEASURE measure)
        {
            // Uses interpolation formatting with the thread's culture, not the language ISO code
            // the other formatters pass to NumUtils.
            return $"{measure.min:0.00} - {measure.max:0.00}";
        }

        /// <summary>
        /// Convert a ppm range to the current unit in textual format (with the LOWEL value). The minimum is optional
        /// </summary>
        public static string RangeToString(this DataStructs.SENSOR_RANGE rangePpm, e_MEASURE_UNIT unit, float LEL, e_MEASURE_TYPE gas, bool showMin = true)
        {
            double ppmMin = rangePpm.minPpm;
            double ppmMax = rangePpm.maxPpm;
            // For TYPE_GAS_MIN the maximum ignores rangePpm.maxPpm and becomes LEL read as %vol:
            // an LEL of 4.4 gives 4.4 × 10000 = 44000 ppm.
            if (gas == e_MEASURE_TYPE.TYPE_GAS_MIN)
            {
                ppmMax = MUToPpm(LEL, e_MEASURE_UNIT.UNIT_percVol, LEL, gas);
            }
            if (showMin)
            {
                return $"{PpmToMUUI(ppmMin, unit, LEL, gas)} - {PpmToMUUI(ppmMax, unit, LEL, gas)}";
            }
            // With showMin false, only the converted maximum is returned.
            return PpmToMUUI(ppmMax, unit, LEL, gas);
        }



        /// <summary>
        /// A negative resolution gives that many fraction digits (-2 gives 2). Zero or positive
        /// gives 0.
        /// </summary>
        public static int ToFractionDigits(this sbyte resol)
        {
            if (resol >= 0)
            {
                return 0;
            }
            return -resol;
        }

        public static string PpmToMUUISimplex(this float ppm, e_MEASURE_TYPE gas)
        {
            // LEL stays 0, which is harmless because only O2 and TYPE_GAS_MIN switch away from
            // ppm, and both go to %vol, never %LEL.
            float LEL = 0;
            e_MEASURE_UNIT unit = e_MEASURE_UNIT.UNIT_ppm;
            if (gas == e_MEASURE_TYPE.TYPE_GAS_O2 || gas == e_MEASURE_TYPE.TYPE_GAS_MIN)
                unit = e_MEASURE_UNIT.UNIT_percVol;

            return PpmToMUUI(ppm, unit, LEL, gas);
        }

        

        public static string PpmToMUUI(this double ppm, e_MEASURE_UNIT toUnit, float LEL, e_MEASURE_TYPE gasForMgM3, sbyte resol)
        {
            return NumUtils.Stored((float)ppm.PpmToMU(toUnit, LEL, gasForMgM3), resol, LanguageManager.Instance.Current.ISOCodeComplete);
        }

        public static string PpmToMUUI(this double ppm, e_MEASURE_UNIT toUnit, float LEL, e_MEASURE_TYPE gas)
        {
            // The display resolution depends on both the target unit and the gas.
            return PpmToMUUI(ppm, toUnit, LEL, gas, DataStructs.ResolTable(toUnit, gas));
        }
        public static string PpmToMUUI(this float ppm, e_MEASURE_UNIT toUnit, float LEL, e_MEASURE_TYPE gas)
        {
            return PpmToMUUI((double)ppm, toUnit, LEL, gas);
        }

        public static double PpmToMU(this double ppm, e_MEASURE_UNIT toUnit, float LEL, e_MEASURE_TYPE gasForMgM3)
        {

            // 1% equals 10000 ppm, so 209000 ppm gives 20.9.
            if (toUnit == e_MEASURE_UNIT.UNIT_perc || toUnit == e_MEASURE_UNIT.UNIT_percVol)
            {
                return ppm / 10000.0;
            }
            else if (toUnit == e_MEASURE_UNIT.UNIT_percLel)
            {
                // Converts to %vol, then takes it as a share of LEL: 2200 ppm with LEL 4.4 gives
                // 0.22 / 4.4 × 100 = 5 %LEL. With an LEL of 0, double division gives infinity, or
                // NaN for 0 ppm.
                return ppm / 10000.0 * 100.0 / LEL;
            }
            else if (toUnit == e_MEASURE_UNIT.UNIT_mg_m3)
            {
                // Each gas has its own factor, conv[1] of its Conversions unit. The _DS variants
                // share the factor of their base gas. A gas with no case falls out of the switch
                // and returns ppm unchanged.
                switch (gasForMgM3)
                {
                    case e_MEASURE_TYPE.TYPE_GAS_CH4:
                        return ppm * Conversions.Unit_HCIR.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_CO:
                    case e_MEASURE_TYPE.TYPE_GAS_CO_DS:
                        return ppm * Conversions.Unit_CO.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NO:
                        return ppm * Conversions.Unit_NO.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_SO2:
                        return ppm * Conversions.Unit_SO2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NO2:
                        return ppm * Conversions.Unit_NO2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_H2S:
                    case e_MEASURE_TYPE.TYPE_GAS_H2S_DS:
                        return ppm * Conversions.Unit_H2S.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NH3:
                        return ppm * Conversions.Unit_NH3.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_H2:
                        return ppm * Conversions.Unit_H2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_CL2:
                        return ppm * Conversions.Unit_CL2.conv[1];
                }
            }

            // ppm and every unit without a branch return the input as is.
            return ppm;
        }

        public static double MUToPpm(this double val, e_MEASURE_UNIT fromUnit, float LEL, e_MEASURE_TYPE gas)
        {
            if (fromUnit == e_MEASURE_UNIT.UNIT_perc || fromUnit == e_MEASURE_UNIT.UNIT_percVol)
            {
                return val * 10000;
            }
            else if (fromUnit == e_MEASURE_UNIT.UNIT_percLel)
            {
                // Inverse of the %LEL branch in PpmToMU: 5 %LEL with LEL 4.4 gives 50000 / 100 ×
                // 4.4 = 2200 ppm.
                return (val * 10000) / 100 * (double)(LEL);
            }
            else if (fromUnit == e_MEASURE_UNIT.UNIT_mg_m3)
            {
                // Divides by the same factor PpmToMU multiplies by, so converting there and back
                // returns the original value.
                switch (gas)
                {
                    case e_MEASURE_TYPE.TYPE_GAS_CH4:
                        return val / Conversions.Unit_HCIR.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_CO:
                    case e_MEASURE_TYPE.TYPE_GAS_CO_DS:
                        return val / Conversions.Unit_CO.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NO:
                        return val / Conversions.Unit_NO.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_SO2:
                        return val / Conversions.Unit_SO2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NO2:
                        return val / Conversions.Unit_NO2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_H2S:
                    case e_MEASURE_TYPE.TYPE_GAS_H2S_DS:
                        return val / Conversions.Unit_H2S.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_NH3:
                        return val / Conversions.Unit_NH3.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_H2:
                        return val / Conversions.Unit_H2.conv[1];
                    case e_MEASURE_TYPE.TYPE_GAS_CL2:
                        return val / Conversions.Unit_CL2.conv[1];
                }
            }

            return val;
        }

        public static float CelsiusToFahrenheit(this float celsius)
        {
            // For example, 25 °C gives 25 × 1.8 + 32 = 77 °F.
            return (float)(celsius * 1.8 + 32);
        }

    }
}
