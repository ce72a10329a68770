/*
 * Static lookup helpers for K1 sensors and measurements: they map a sensor code to its gas, its
 * 1-based position and its sensor model, turn a measurement unit into display text, and map
 * measure types to analysis indexes. ReportsListGet runs TypeToAnalysisIndex over a byte list to
 * build the index list that the K1 report builder uses to size and fill its rows. Unmatched input
 * gets a sentinel or fallback value instead of an exception.
 */
using MITEVEX.Lang.Core;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;

namespace EllaLio.Core.K1
{
	public static class K1DataStructsFunctions
	{
		/// <summary>
		/// Unlisted codes fall through to SENS_GAS_TYPE_MAX as a not-found value. The groups here
		/// match the rows of sensorPosCodes, so each gas corresponds to one position.
		/// </summary>
		public static SENS_GAS_TYPE_ENUM GetGasValue(SensorCode sensCode)
		{
			switch (sensCode)
			{
				case SensorCode.AACSE50:
				case SensorCode.AACSE67:
				case SensorCode.AACSE70:
					return SENS_GAS_TYPE_ENUM.SENS_GAS_O2;
				case SensorCode.AACSE54:
				case SensorCode.AACSE58:
					return SENS_GAS_TYPE_ENUM.SENS_GAS_CO;
				case SensorCode.AACSE60:
				case SensorCode.AACSE64:
					return SENS_GAS_TYPE_ENUM.SENS_GAS_NO;
				default:
					return SENS_GAS_TYPE_ENUM.SENS_GAS_TYPE_MAX;
			}
		}

		/// <summary>
		/// Returns the 1-based row of sensorPosCodes that holds the code, or 0 when it is not
		/// found. Codes with a byte value of 7 or more skip the search. Example: if AACSE58's byte
		/// value is below 7, it is found in row index 1, so the method returns 2.
		/// </summary>
		public static byte GetPosition1BasedFor(SensorCode sensCode)
		{
			// Only known sensor codes.
			if ((byte)sensCode < 7)
			{
				// Search for positions.
				for (var i = 0; i < sensorPosCodes.GetLength(0); i++)
				{
					// The 255 padding cells never match, because any code that reaches this loop
					// has a byte value below 7.
					for (var j = 0; j < sensorPosCodes.GetLength(1); j++)
					{
						var code = sensorPosCodes[i, j];

						if (code == (byte)sensCode)
							return (byte)(i + 1);
					}
				}
			}

			// Not found.
			return (byte)0;
		}

		/// <summary>
		/// Each row is a position and each cell is a code allowed there. A rectangular array needs
		/// rows of equal length, so the shorter rows are padded with 255.
		/// </summary>
		private static byte[,] sensorPosCodes =
		{
			// Position 1
			{ (byte)SensorCode.AACSE50, (byte)SensorCode.AACSE67, (byte)SensorCode.AACSE70 },

			// Position 2
			{ (byte)SensorCode.AACSE54, (byte)SensorCode.AACSE58, 255 },

			// Position 3
			{ (byte)SensorCode.AACSE60, (byte)SensorCode.AACSE64, 255 }
		};

		/// <summary>
		/// Scans column 0 from the top and casts column 3 of the first matching row to SensorModel.
		/// An unknown code returns MODEL_MAX.
		/// </summary>
		public static SensorModel GetSensorModelFor(SensorCode sensCode)
		{
			for (var i = 0; i < SensorParametersDatabase.GetLength(0); i++)
			{
				var sensorCode = (SensorCode)SensorParametersDatabase[i, 0];
				
				if (sensorCode == sensCode)
					return (SensorModel)SensorParametersDatabase[i, 3];
			}

			// Not found.
			return SensorModel.MODEL_MAX;
		}

		/// <summary>
		/// Columns are code, gas, a string value and model, in that order. GetSensorModelFor relies
		/// on the code being at index 0 and the model at index 3. The cells are boxed objects, so
		/// each read needs a cast.
		/// </summary>
		public static object[,] SensorParametersDatabase =
		{
			{ SensorCode.AACSE50, SensorGas.O2,   "3647",  SensorModel.MODEL_O2A2NI },
			{ SensorCode.AACSE54, SensorGas.CO,   "2715",  SensorModel.MODEL_GS_4COF },
			{ SensorCode.AACSE58, SensorGas.CO,   "5930",  SensorModel.MODEL_COAX },
			{ SensorCode.AACSE60, SensorGas.NO,   "5160",  SensorModel.MODEL_NE4_NO },
			{ SensorCode.AACSE64, SensorGas.NO,   "5411",  SensorModel.MODEL_NO_A1 },
			{ SensorCode.AACSE67, SensorGas.O2,   "1740",  SensorModel.MODEL_4OXV },
			{ SensorCode.AACSE70, SensorGas.O2,   "2715",  SensorModel.MODEL_S_4OX }
    };

		/// <summary>
		/// Units are wrapped in double backticks, with HTML sup and sub tags for exponents and
		/// subscripts. Dimensionless gives an empty string, and any unlisted unit gives the
		/// translated INVALID text.
		/// </summary>
		public static string MU(MeasUnitType mu)
		{
			switch (mu)
			{
				case MeasUnitType.ppm: return "``ppm``";
				case MeasUnitType.mg_m3: return "``mg/m<sup>3</sup>``";
				case MeasUnitType.mg_kWh: return "``mg/kWh``";
				case MeasUnitType.g_GJ: return "``g/GJ``";
				case MeasUnitType.g_m3: return "``g/m<sup>3</sup>rif ``";
				case MeasUnitType.g_kWh: return "``g/kWh``";
				case MeasUnitType.pct: return "``%``";
				case MeasUnitType.oC: return "``°C``";
				case MeasUnitType.oF: return "``°F``";
				case MeasUnitType.hPa: return "``hPa``";
				case MeasUnitType.Pa: return "``Pa``";
				case MeasUnitType.mbar: return "``mbar``";
				case MeasUnitType.mmH2O: return "``mmH<sub>2</sub>O``";
				case MeasUnitType.mmHg: return "``mmHg``";
				case MeasUnitType.inH2O: return "``inH<sub>2</sub>O``";
				case MeasUnitType.psi: return "``psi``";
				case MeasUnitType.m: return "``m``";
				case MeasUnitType.ft: return "``ft``";
				case MeasUnitType.m_s: return "``m/sec``";
				case MeasUnitType.km_h: return "``km/h``";
				case MeasUnitType.fpm: return "``fpm``";
				case MeasUnitType.mph: return "``mph``";
				case MeasUnitType.mV: return "``mV``";
				case MeasUnitType.uV: return "``uV``";
				case MeasUnitType.uA: return "``uA``";
				case MeasUnitType.kg_m3: return "``kg/m<sup>3</sup>``";
				case MeasUnitType.kg_kg: return "``kg/kg``";
				case MeasUnitType.kJ_kg: return "``kJ/kg``";
				case MeasUnitType.dimensionless: return "";
				case MeasUnitType.ng_J: return "``ng/J``";
				default: return LanguageManager.Instance[LanguageId.INVALID, false];
			}
		}

    /// <summary>
    /// Each listed measure type maps to the analysis index of the same name, and anything else maps
    /// to ANALYSIS_INDEX_INVALID.
    /// </summary>
    public static AnalysisIndex TypeToAnalysisIndex(this MeasureType type)
		{
			switch (type)
			{
				case MeasureType.T_FLUE:
					return AnalysisIndex.T_FLUE;

				case MeasureType.T_AIR:
					return AnalysisIndex.T_AIR;

				case MeasureType.T_DT:
					return AnalysisIndex.T_DT;

				case MeasureType.CNC_O2_GAS:
					return AnalysisIndex.CNC_O2_GAS;

				case MeasureType.CNC_CO_GAS:
					return AnalysisIndex.CNC_CO_GAS;

				case MeasureType.CNC_CO_GAS_ref0:
					return AnalysisIndex.CNC_CO_GAS_ref0;

				case MeasureType.CNC_CO_GAS_refO2:
					return AnalysisIndex.CNC_CO_GAS_refO2;

				case MeasureType.CNC_NO_GAS:
					return AnalysisIndex.CNC_NO_GAS;

				case MeasureType.CNC_NO_GAS_ref0:
					return AnalysisIndex.CNC_NO_GAS_ref0;

				case MeasureType.CNC_NO_GAS_refO2:
					return AnalysisIndex.CNC_NO_GAS_refO2;

				case MeasureType.CNC_CO2_T:
					return AnalysisIndex.CNC_CO2_T;

				case MeasureType.LAMBDA:
					return AnalysisIndex.LAMBDA;

				case MeasureType.EXC_AIR:
					return AnalysisIndex.EXC_AIR;

				case MeasureType.QS:
					return AnalysisIndex.QS;

				case MeasureType.ES:
					return AnalysisIndex.ES;

				case MeasureType.EC:
					return AnalysisIndex.EC;

				case MeasureType.ET:
					return AnalysisIndex.ET;

				case MeasureType.QS_HHV:
					return AnalysisIndex.QS_HHV;

				case MeasureType.ES_HHV:
					return AnalysisIndex.ES_HHV;

				case MeasureType.EC_HHV:
					return AnalysisIndex.EC_HHV;

				case MeasureType.ET_HHV:
					return AnalysisIndex.ET_HHV;

				case MeasureType.QT_HHV:
					return AnalysisIndex.QT_HHV;

				case MeasureType.CNC_NOx_GAS:
					return AnalysisIndex.CNC_NOx_GAS;

				case MeasureType.CNC_NOx_GAS_ref0:
					return AnalysisIndex.CNC_NOx_GAS_ref0;

				case MeasureType.CNC_NOx_GAS_refO2:
					return AnalysisIndex.CNC_NOx_GAS_refO2;

				case MeasureType.POISON_INDEX:
					return AnalysisIndex.POISON_INDEX;

				default:
					return AnalysisIndex.ANALYSIS_INDEX_INVALID;
			}
		}

		/// <summary>
		/// Extracts non-dummy report indexes from the given analysis list.
		/// </summary>
		public static byte[] ReportsListGet(byte[] analysesList, out int nonDummyCount)
		{
			var list = new List<byte>();
			
			// An entry is kept only if its mapped index has a byte value below 32, and the input
			// order is preserved. nonDummyCount always equals the returned length, and an empty
			// input gives an empty array and 0.
			foreach (var analysis in analysesList)
			{
				// Get report analysis index
				var index = TypeToAnalysisIndex((MeasureType) analysis);

				// Check if it's not dummy (valid).
				if ((byte) index < 32)
					// Add as a report index.
					list.Add((byte) index);
			}

			// Save count.
			nonDummyCount = list.Count;
			
			// Return list.
			return list.ToArray();
		}
  }
}
