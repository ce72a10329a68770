/*
 * Looks up the display label of a measurement's unit from the type and the Configuration5
 * settings. When no label can be chosen, it falls back to the translated not-available text.
 */
using System;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using EllaLio.Core.Data.Analyzer;


namespace EllaLio.Core.K0.Data.Analyzer
{
    public static partial class K0DataStructsFunctions
    {
        /// <summary>
        /// The type selects a label array and an index into it. O2 types and TYPE_I_ION always use
        /// index 0, while temperatures, pressures and Vpitot use their configured unit. The gas
        /// families use their configured unit unless ppm is true, in which case the index stays 0.
        /// CO2IR and CxHy pass their unit through Configuration5.GetNormalizedIndex before
        /// indexing.
        /// </summary>
        public static string F24GetMUGas(MEAS_TYPE_ENUM type, Configuration5 cfg5, bool ppm = false)
        {
            string mu = LanguageManager.Instance.GetTranslation(Strings.NotAva);
            try
            {
                int i = 0;
                string[] mus = null;
                switch (type)
                {
                    case MEAS_TYPE_ENUM.TYPE_O2:
                    case MEAS_TYPE_ENUM.TYPE_O2_CALC:
                    case MEAS_TYPE_ENUM.TYPE_O2rv:
                    case MEAS_TYPE_ENUM.TYPE_O2_CALC_AIR: i = 0; mus = DataStructs.MU_O2_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_T1:
                    case MEAS_TYPE_ENUM.TYPE_T2:
                    case MEAS_TYPE_ENUM.TYPE_T1F: i = (Byte)cfg5.UnitT; mus = DataStructs.MU_TEMPERATURE; break;
                    case MEAS_TYPE_ENUM.TYPE_CO:
                    case MEAS_TYPE_ENUM.TYPE_CO_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW:
                    case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_20000:
                    case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL:
                    case MEAS_TYPE_ENUM.TYPE_CO_100000:
                    case MEAS_TYPE_ENUM.TYPE_CO_AUTO:
                    case MEAS_TYPE_ENUM.TYPE_CO_EXT: 
                        // The if guards only the assignment to i, so mus is set for every CO type
                        // whatever ppm says; the same holds for each gas case below.
                        if (!ppm) i = (Byte)cfg5.UnitCO; mus = DataStructs.MU_CO_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_20:
                    case MEAS_TYPE_ENUM.TYPE_CO2IR_50: 
                        if (!ppm) i = Configuration5.GetNormalizedIndex(30, (Byte)cfg5.UnitCO2IR); mus = DataStructs.MU_CO2IR_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_NO:
                    case MEAS_TYPE_ENUM.TYPE_NO_LOW:
                    case MEAS_TYPE_ENUM.TYPE_NO2:
                    case MEAS_TYPE_ENUM.TYPE_NO2_LOW:
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC:
                    case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:
                    case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW:
                        if (!ppm) i = (Byte)cfg5.UnitNOx; mus = DataStructs.MU_NO_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_SO2:
                    case MEAS_TYPE_ENUM.TYPE_SO2_LOW:
                    case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: 
                        if (!ppm) i = (Byte)cfg5.UnitSO2; mus = DataStructs.MU_SO_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_CxHy:
                        if (!ppm) i = Configuration5.GetNormalizedIndex(29, (Byte)cfg5.UnitCxHy); mus = DataStructs.MU_CxHy_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_P1int:
                    case MEAS_TYPE_ENUM.TYPE_P2int:
                    case MEAS_TYPE_ENUM.TYPE_P2ext:
                    case MEAS_TYPE_ENUM.TYPE_PlowInt:
                    case MEAS_TYPE_ENUM.TYPE_PlowExt:
                    case MEAS_TYPE_ENUM.TYPE_PD2:
                    case MEAS_TYPE_ENUM.TYPE_PB: i = (Byte)cfg5.UnitP; mus = DataStructs.MU_PRESSURE; break;
                    case MEAS_TYPE_ENUM.TYPE_Vpitot: i = cfg5.PitotUnit; mus = DataStructs.MU_VELOCITY; break;
                    case MEAS_TYPE_ENUM.TYPE_I_ION: i = 0; mus = DataStructs.MU_I_ION; break;
                    case MEAS_TYPE_ENUM.TYPE_H2S_LOW: 
                        if (!ppm) i = (Byte)cfg5.UnitH2S; mus = DataStructs.MU_H2S_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_NH3:
                    case MEAS_TYPE_ENUM.TYPE_NH3_LOW: 
                        if (!ppm) i = (Byte)cfg5.UnitNH3; mus = DataStructs.MU_NH3_CONCENTRATION; break;
                    case MEAS_TYPE_ENUM.TYPE_H2:
                    case MEAS_TYPE_ENUM.TYPE_H2_LOW: 
                        if (!ppm) i = (Byte)cfg5.UnitH2; mus = DataStructs.MU_H2_CONCENTRATION; break;
                    default: break;
                }
                // The bounds check keeps the fallback text when the type has no case, leaving mus
                // null, or when the index falls outside the array.
                if (mus != null && i >= 0 && i < mus.Length)
                    mu = mus[i];
            }
            catch { }
            return mu;
        }
    }
}
