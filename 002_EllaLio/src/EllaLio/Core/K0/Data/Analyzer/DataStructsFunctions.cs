/*
 * Translates between the analyzer's enumerations and converts gas readings into the configured
 * units. Switch statements group the measurement types into gas families. AlarmGasType maps a type
 * to an alarm family, and GetMUsByType gives that family's unit-label array. UnitGasActive picks a
 * type's unit from the Configuration5 settings or uses a fixed unit. UnitGasEnergy and UnitConvGas
 * use the same grouping to look up the per-gas conversion tables, and UnitConvGas and UnitConv_CO
 * change the passed m64 in place and return it. Analysis2Report and ReportsListGet turn a byte
 * list of analysis entries into the matching byte list of report entries.
 */
using System;
using System.Collections.Generic;

using MITEVEX.Lang;
using EllaLio.Core.Data.Analyzer;

using static EllaLio.Core.Data.Analyzer.Conversions;
using static EllaLio.Core.Data.Analyzer.DataStructsFunctions;

namespace EllaLio.Core.K0.Data.Analyzer
{	
    public static partial class K0DataStructsFunctions
	{
		/// <summary>
		/// Returns the unit-label array for an alarm family. CO, NO, NO2 and SO2 alarms share the
		/// CO label array, both temperature alarms share one array, and the three pressure alarms
		/// share another. Any other value, including ALARM_EMPTY, gets MU_EMPTY, so every path
		/// assigns one of the DataStructs arrays.
		/// </summary>
		public static string[] GetMUsByType(ALARM_TYPE_ENUM type)
		{
			string[] mus = null;
            switch (type)
			{
				case ALARM_TYPE_ENUM.ALARM_O2: mus = DataStructs.MU_O2_CONCENTRATION; break;
				case ALARM_TYPE_ENUM.ALARM_CO: 
				case ALARM_TYPE_ENUM.ALARM_NO:
				case ALARM_TYPE_ENUM.ALARM_NO2:
                case ALARM_TYPE_ENUM.ALARM_SO2: mus = DataStructs.MU_CO_CONCENTRATION; break;
				case ALARM_TYPE_ENUM.ALARM_CxHy: mus = DataStructs.MU_CxHy_CONCENTRATION; break;
                case ALARM_TYPE_ENUM.ALARM_H2S: mus = DataStructs.MU_H2S_CONCENTRATION; break;
				case ALARM_TYPE_ENUM.ALARM_CO2IR: mus = DataStructs.MU_CO2IR_CONCENTRATION; break;
                case ALARM_TYPE_ENUM.ALARM_NH3: mus = DataStructs.MU_NH3_CONCENTRATION; break;
                case ALARM_TYPE_ENUM.ALARM_H2: mus = DataStructs.MU_H2_CONCENTRATION; break;
                case ALARM_TYPE_ENUM.ALARM_PdiffInt:
                case ALARM_TYPE_ENUM.ALARM_PlowInt:
                case ALARM_TYPE_ENUM.ALARM_PlowExt: mus = DataStructs.MU_PRESSURE; break;
                case ALARM_TYPE_ENUM.ALARM_T1: 
                case ALARM_TYPE_ENUM.ALARM_T2: mus = DataStructs.MU_TEMPERATURE; break;
                default: mus = DataStructs.MU_EMPTY; break;
			}
			return mus;
		}

		/// <summary>
		/// Folds the variants of one gas into a single alarm family; for example, TYPE_CO_LOW and
		/// TYPE_CO_20000 both give ALARM_CO. Types with no case here give ALARM_EMPTY, which
		/// GetMUsByType turns into MU_EMPTY. These include the _DIL variants, TYPE_CO_AUTO,
		/// TYPE_CO_EXT, the NOx types, and the temperature and pressure types.
		/// </summary>
		public static ALARM_TYPE_ENUM AlarmGasType(MEAS_TYPE_ENUM gas)
		{
			ALARM_TYPE_ENUM type;
			switch (gas)
			{
				case MEAS_TYPE_ENUM.TYPE_O2: type = ALARM_TYPE_ENUM.ALARM_O2; break;
				case MEAS_TYPE_ENUM.TYPE_CO: 
				case MEAS_TYPE_ENUM.TYPE_CO_LOW: 
				case MEAS_TYPE_ENUM.TYPE_CO_20000: 
				case MEAS_TYPE_ENUM.TYPE_CO_100000: type = ALARM_TYPE_ENUM.ALARM_CO; break;
				case MEAS_TYPE_ENUM.TYPE_NO: 
				case MEAS_TYPE_ENUM.TYPE_NO_LOW: type = ALARM_TYPE_ENUM.ALARM_NO; break;
				case MEAS_TYPE_ENUM.TYPE_NO2: 
				case MEAS_TYPE_ENUM.TYPE_NO2_LOW: type = ALARM_TYPE_ENUM.ALARM_NO2; break;
				case MEAS_TYPE_ENUM.TYPE_SO2: 
                case MEAS_TYPE_ENUM.TYPE_SO2_LOW: 
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: type = ALARM_TYPE_ENUM.ALARM_SO2; break;
				case MEAS_TYPE_ENUM.TYPE_CxHy: type = ALARM_TYPE_ENUM.ALARM_CxHy; break;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW: type = ALARM_TYPE_ENUM.ALARM_H2S; break;
				case MEAS_TYPE_ENUM.TYPE_CO2IR_20: 
				case MEAS_TYPE_ENUM.TYPE_CO2IR_50: type = ALARM_TYPE_ENUM.ALARM_CO2IR; break;
                case MEAS_TYPE_ENUM.TYPE_NH3: 
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW: type = ALARM_TYPE_ENUM.ALARM_NH3; break;
                case MEAS_TYPE_ENUM.TYPE_H2: 
                case MEAS_TYPE_ENUM.TYPE_H2_LOW: type = ALARM_TYPE_ENUM.ALARM_H2; break;
				default: type = ALARM_TYPE_ENUM.ALARM_EMPTY; break;
			}
			return type;
		}
        /// <summary>
        /// Gives the unit a gas reading is expressed in. O2 and both CO2IR types are fixed to
        /// percent, and TYPE_CO_EXT is fixed to ppm. Every other listed gas reads its family's unit
        /// from cfg5, and all NO, NO2 and NOx types share UnitNOx. Types with no case, such as
        /// temperatures and pressures, return the zero value of UNIT_GAS_ENUM. cfg5 is read only
        /// for the configurable cases.
        /// </summary>
        public static UNIT_GAS_ENUM UnitGasActive(MEAS_TYPE_ENUM type, Configuration5 cfg5)
		{
			UNIT_GAS_ENUM U = 0;
			switch(type)
			{
				case MEAS_TYPE_ENUM.TYPE_O2: U = UNIT_GAS_ENUM.UNIT_pct; break;
				case MEAS_TYPE_ENUM.TYPE_CO: 
				case MEAS_TYPE_ENUM.TYPE_CO_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_LOW: 
				case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_20000: 
				case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_100000: 
				case MEAS_TYPE_ENUM.TYPE_CO_AUTO: U = cfg5.UnitCO; break;
				case MEAS_TYPE_ENUM.TYPE_CO_EXT: U = UNIT_GAS_ENUM.UNIT_ppm; break;
				case MEAS_TYPE_ENUM.TYPE_NO: 
				case MEAS_TYPE_ENUM.TYPE_NO_LOW: 
				case MEAS_TYPE_ENUM.TYPE_NO2: 
				case MEAS_TYPE_ENUM.TYPE_NO2_LOW: 
				case MEAS_TYPE_ENUM.TYPE_NOx_CALC:  
				case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW:  
				case MEAS_TYPE_ENUM.TYPE_NOx_TRUE:  
				case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: U = cfg5.UnitNOx; break;
				case MEAS_TYPE_ENUM.TYPE_SO2: 
				case MEAS_TYPE_ENUM.TYPE_SO2_LOW:  
                case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: U = cfg5.UnitSO2; break;
				case MEAS_TYPE_ENUM.TYPE_CxHy: U = cfg5.UnitCxHy; break;
                case MEAS_TYPE_ENUM.TYPE_H2S_LOW: U = cfg5.UnitH2S; break;
				case MEAS_TYPE_ENUM.TYPE_CO2IR_20: 
				case MEAS_TYPE_ENUM.TYPE_CO2IR_50: U = UNIT_GAS_ENUM.UNIT_pct; break;
                case MEAS_TYPE_ENUM.TYPE_NH3: 
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW: U = cfg5.UnitNH3; break;
                case MEAS_TYPE_ENUM.TYPE_H2: 
                case MEAS_TYPE_ENUM.TYPE_H2_LOW:  U = cfg5.UnitH2; break;
			}
			return U;
		}

		/// <summary>
		/// Tells whether the active unit for this reading is flagged in its gas family's combDep
		/// table, the same flag UnitConv_CO checks before applying its fuel factor. The unit comes
		/// from UnitGasActive, so for TYPE_CO_EXT the index is always that of ppm. The unit's byte
		/// value indexes the table, so each combDep array needs an entry for every unit value that
		/// can reach it. O2, CO2IR and types with no case answer false without a lookup.
		/// </summary>
		public static bool UnitGasEnergy(m64 meas, Configuration5 cfg5)
		{
			bool energy = false;
			UNIT_GAS_ENUM u = UnitGasActive(meas.Type, cfg5);
			int i = (Byte)u;
			switch(meas.Type)
			{
				case MEAS_TYPE_ENUM.TYPE_O2: energy = false; break;
				case MEAS_TYPE_ENUM.TYPE_CO: 
				case MEAS_TYPE_ENUM.TYPE_CO_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_LOW: 
				case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_20000: 
				case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: 
				case MEAS_TYPE_ENUM.TYPE_CO_100000: 
				case MEAS_TYPE_ENUM.TYPE_CO_AUTO: 
				case MEAS_TYPE_ENUM.TYPE_CO_EXT: energy = Unit_CO.combDep[i]; break;
				case MEAS_TYPE_ENUM.TYPE_NO: 
				case MEAS_TYPE_ENUM.TYPE_NO_LOW: 
				case MEAS_TYPE_ENUM.TYPE_NO2: 
				case MEAS_TYPE_ENUM.TYPE_NO2_LOW: 
				case MEAS_TYPE_ENUM.TYPE_NOx_CALC: 
				case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: 
				case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: 
				case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: energy = Unit_NO.combDep[i]; break;
				case MEAS_TYPE_ENUM.TYPE_SO2: 
				case MEAS_TYPE_ENUM.TYPE_SO2_LOW: 
				case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: energy = Unit_SO2.combDep[i]; break;
				case MEAS_TYPE_ENUM.TYPE_CxHy: energy = Unit_CxHy.combDep[i]; break;
				case MEAS_TYPE_ENUM.TYPE_H2S_LOW: energy = Unit_H2S.combDep[i]; break;
				case MEAS_TYPE_ENUM.TYPE_CO2IR_20: 
				case MEAS_TYPE_ENUM.TYPE_CO2IR_50: energy = false; break;
                case MEAS_TYPE_ENUM.TYPE_NH3: 
                case MEAS_TYPE_ENUM.TYPE_NH3_LOW: energy = Unit_NH3.combDep[i]; break;
                case MEAS_TYPE_ENUM.TYPE_H2: 
                case MEAS_TYPE_ENUM.TYPE_H2_LOW: energy = Unit_H2.combDep[i]; break;
                default: break;
			}
			return energy;
		}

        public static m64 UnitConvGas(m64 meas, Fuel fuel, Configuration5 cfg5)
		{
			// The while loop works as a block that can be left early; the final break means the
			// body runs at most once. A null reading, an invalid reading or a missing fuel returns
			// meas as passed, unconverted.
			while (meas != null)
			{
				if (meas.Status == MEAS_STATUS_ENUM.STATUS_INVALID) break;
				if (fuel == null) break;
				// CO types pass the whole cfg5 because UnitConv_CO reads cfg5.UnitCO itself; the
				// other families pass only their unit. TYPE_NO and TYPE_NO_LOW go to the NO
				// converter, while NO2 and all NOx types go to the NO2 converter, and both use
				// UnitNOx. O2, CO2IR and any type with no case come back unchanged.
				switch(meas.Type)
				{
					case MEAS_TYPE_ENUM.TYPE_CO: 
					case MEAS_TYPE_ENUM.TYPE_CO_DIL: 
					case MEAS_TYPE_ENUM.TYPE_CO_LOW: 
					case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: 
					case MEAS_TYPE_ENUM.TYPE_CO_20000: 
					case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: 
					case MEAS_TYPE_ENUM.TYPE_CO_100000: 
					case MEAS_TYPE_ENUM.TYPE_CO_AUTO: 
					case MEAS_TYPE_ENUM.TYPE_CO_EXT: meas = UnitConv_CO(meas, fuel, cfg5); break;
					case MEAS_TYPE_ENUM.TYPE_NO: 
					case MEAS_TYPE_ENUM.TYPE_NO_LOW: meas = UnitConv_NO(meas, fuel, cfg5.UnitNOx); break;
					case MEAS_TYPE_ENUM.TYPE_NO2: 
					case MEAS_TYPE_ENUM.TYPE_NO2_LOW: 
					case MEAS_TYPE_ENUM.TYPE_NOx_CALC: 
					case MEAS_TYPE_ENUM.TYPE_NOx_CALC_LOW: 
					case MEAS_TYPE_ENUM.TYPE_NOx_TRUE: 
					case MEAS_TYPE_ENUM.TYPE_NOx_TRUE_LOW: meas = UnitConv_NO2(meas, fuel, cfg5.UnitNOx); break;
					case MEAS_TYPE_ENUM.TYPE_SO2: 
					case MEAS_TYPE_ENUM.TYPE_SO2_LOW: 
					case MEAS_TYPE_ENUM.TYPE_SO2_200_LOW: meas = UnitConv_SO2(meas, fuel, cfg5.UnitSO2); break;
					case MEAS_TYPE_ENUM.TYPE_CxHy: meas = UnitConv_CxHy(meas, fuel, cfg5.UnitCxHy); break;
					case MEAS_TYPE_ENUM.TYPE_H2S_LOW: meas = UnitConv_H2S(meas, fuel, cfg5.UnitH2S); break;
					case MEAS_TYPE_ENUM.TYPE_NH3: 
					case MEAS_TYPE_ENUM.TYPE_NH3_LOW: meas = UnitConv_NH3(meas, fuel, cfg5.UnitNH3); break;
					case MEAS_TYPE_ENUM.TYPE_H2: 
					case MEAS_TYPE_ENUM.TYPE_H2_LOW: meas = UnitConv_H2(meas, fuel, cfg5.UnitH2); break;
                    default: break;
				}
				break;
			}
			return meas;
		}

		/// <summary>
		/// Scales a CO reading into cfg5.UnitCO and sets its resolution, writing both into meas and
		/// returning the same object. It returns meas untouched when meas is null or invalid, or
		/// when fuel or cfg5 is null.
		/// </summary>
		public static m64 UnitConv_CO(m64 meas, Fuel fuel, Configuration5 cfg5)
		{
			while (meas != null)
			{
				if (meas.Status == MEAS_STATUS_ENUM.STATUS_INVALID) break;
				if (fuel == null) break;
				if (cfg5 == null) break;
				UNIT_GAS_ENUM u = cfg5.UnitCO;
				decimal value = meas.ToDecimal();
				// The unit's byte value indexes the conv factor table; for example, a reading of
				// 50 with a table entry of 2 becomes 100 before any fuel step.
				value *= Unit_CO.conv[(int)(Byte)u];
				// A unit flagged in combDep also depends on the fuel. The value is then multiplied
				// by 3600, by the percent entry of conv and by fuel.M64VGasDry, and divided by
				// fuel.M64LHV. An LHV of zero makes this decimal division throw
				// DivideByZeroException, which nothing here catches.
				if (Unit_CO.combDep[(int)(Byte)u])
				{
					value *= 3600m * Unit_CO.conv[(int)UNIT_GAS_ENUM.UNIT_pct] * fuel.M64VGasDry.ToDecimal() / fuel.M64LHV.ToDecimal();
				}

				// Each CO variant has its own resolution table, indexed by the same unit.
				// TYPE_CO_AUTO matches no case and keeps its current Resol.
				switch(meas.Type)
				{
					case MEAS_TYPE_ENUM.TYPE_CO: meas.Resol = Unit_CO.resolTYPE_CO[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_DIL: meas.Resol = Unit_CO.resolTYPE_CO_DIL[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_LOW: meas.Resol = Unit_CO.resolTYPE_CO_LOW[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_LOW_DIL: meas.Resol = Unit_CO.resolTYPE_CO_LOW_DIL[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_20000: meas.Resol = Unit_CO.resolTYPE_CO_20000[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_20000_DIL: meas.Resol = Unit_CO.resolTYPE_CO_20000_DIL[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_100000: meas.Resol = Unit_CO.resolTYPE_CO_100000[(int)(Byte)u]; break;
					case MEAS_TYPE_ENUM.TYPE_CO_EXT: meas.Resol = Unit_CO.resolTYPE_CO_ext[(int)(Byte)u]; break;
                    default: break;
				}

				// The converted value is stored after Resol is set and only on this path; every
				// early break leaves the reading as it came in.
				meas.SetDecimal(value);
				break;
			}
			return meas;
		}

        /// <summary>
        /// Maps each analysis entry to the report entry of the same name, with one case per value
        /// including Empty, MAX and DUMMY. A value with no case, such as an out-of-range byte cast
        /// to the enum, throws NotImplementedException carrying the value's name. A new
        /// ANALYSIS_LIST_ENUM member therefore needs a case here.
        /// </summary>
        public static REPORT_LIST_ENUM Analysis2Report(ANALYSIS_LIST_ENUM analysis)
        {
            switch (analysis)
            {
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Empty: return REPORT_LIST_ENUM.REPORT_LIST_Empty;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2: return REPORT_LIST_ENUM.REPORT_LIST_GasO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2: return REPORT_LIST_ENUM.REPORT_LIST_GasCO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda:  return REPORT_LIST_ENUM.REPORT_LIST_Lambda;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir: return REPORT_LIST_ENUM.REPORT_LIST_ExcAir;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue: return REPORT_LIST_ENUM.REPORT_LIST_Tflue;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair: return REPORT_LIST_ENUM.REPORT_LIST_Tair;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT: return REPORT_LIST_ENUM.REPORT_LIST_dT;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs: return REPORT_LIST_ENUM.REPORT_LIST_Qs;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es: return REPORT_LIST_ENUM.REPORT_LIST_Es;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec: return REPORT_LIST_ENUM.REPORT_LIST_Ec;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et: return REPORT_LIST_ENUM.REPORT_LIST_Et;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV: return REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV: return REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV: return REPORT_LIST_ENUM.REPORT_LIST_Es_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:  return REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV: return REPORT_LIST_ENUM.REPORT_LIST_Et_HHV;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2: return REPORT_LIST_ENUM.REPORT_LIST_Gas2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3: return REPORT_LIST_ENUM.REPORT_LIST_Gas3;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:  return REPORT_LIST_ENUM.REPORT_LIST_Gas4;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx: return REPORT_LIST_ENUM.REPORT_LIST_NOx;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2: return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2: return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:  return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2: return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft: return REPORT_LIST_ENUM.REPORT_LIST_Draft;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI: return REPORT_LIST_ENUM.REPORT_LIST_PI;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO: return REPORT_LIST_ENUM.REPORT_LIST_COAUTO;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2:  return REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P: return REPORT_LIST_ENUM.REPORT_LIST_P;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm: return REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm: return REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT: return REPORT_LIST_ENUM.REPORT_LIST_CO_EXT;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm: return REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX: return REPORT_LIST_ENUM.REPORT_LIST_MAX;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY: return REPORT_LIST_ENUM.REPORT_LIST_DUMMY;
                default: throw new NotImplementedException("Converter for analysis " + analysis.ToString());
            }
        }

        /// <summary>
        /// Converts a byte list of analysis entries into report entries of the same length and
        /// order, and counts the entries that are not REPORT_LIST_DUMMY. For example, the bytes for
        /// Empty, GasO2 and DUMMY give three report bytes and a nonDummyCount of 2, because Empty
        /// counts. A byte that Analysis2Report cannot map makes the whole call throw, and a null
        /// analysesList throws at its Length.
        /// </summary>
        public static byte[] ReportsListGet(byte[] analysesList, out int nonDummyCount)
        {
            nonDummyCount = 0;
            List<byte> reports = new List<byte>();
            for (int i = 0; i < analysesList.Length; i++)
            {
                // The byte is cast to the enum without a range check, so Analysis2Report alone
                // decides whether it is known.
                var r = Analysis2Report((ANALYSIS_LIST_ENUM)analysesList[i]);
                reports.Add((byte)r);
                if (r != REPORT_LIST_ENUM.REPORT_LIST_DUMMY)
                    nonDummyCount++;
            }
            return reports.ToArray();
        }
    }
}
