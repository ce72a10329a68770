
/*
 * Holds the fixed tables for converting values between units and rounding them, plus the abstract
 * base for one analysis result. Each gas class in Conversions keeps parallel arrays indexed by
 * unit position: a conversion factor, a flag, and one resolution table per sensor variant.
 * Pressure, temperature, altitude and velocity use their own column counts. DataOutput holds the
 * analysis, fuel, calculation and report objects that go with a result, and subclasses supply the
 * type, version, averaging range and logger sample fields and the raw byte form.
 */
namespace EllaLio.Core.Data.Analyzer
{
	/// <summary>
	/// Every table here is a public mutable static array addressed by position. Inserting or
	/// reordering a column would shift every index that consumers use, so columns should only ever
	/// be appended.
	/// </summary>
	public static class Conversions //compiled against parrent package so must be STABLE
	{
		public static class Unit_O2 //Percent
		{
			public static int[] resol = { 0, 0, 0, 0, 0, 0, -1, 0 };
		}

		public static class Unit_CO //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			/// <summary>
			/// The CO, NO, NO2, SO2, H2S, NH3 and H2 tables all have eight columns. In each of
			/// them, entry 4 of conv is entry 1 divided by 1000, for example 1.24922 and 0.00124922
			/// for CO, while entries 5 and 6 are 0.001 and 0.0001 for every gas.
			/// </summary>
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_CO;
			public static int[] resolTYPE_CO_DIL;
			public static int[] resolTYPE_CO_LOW;
			public static int[] resolTYPE_CO_LOW_DIL;
			public static int[] resolTYPE_CO_20000;
			public static int[] resolTYPE_CO_20000_DIL;
			public static int[] resolTYPE_CO_100000;
			public static int[] resolTYPE_COIR;
			public static int[] resolTYPE_CO_ext;

			/// <summary>
			/// The static constructor fills the arrays before the first access to any member of
			/// Unit_CO, so readers never see them null.
			/// </summary>
			static Unit_CO()
			{
				conv = new decimal[] { 1M, 1.24922M, 1M, 0.277778M, 0.00124922M, 0.001M, 0.0001M, 0.277778M };
				// Every gas class that has a combDep array uses this same pattern: true at columns
				// 2, 3, 5 and 7 and false elsewhere.
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_CO = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				// Each value in the CO dilution table is one step above the plain CO table, for
				// example 0 becomes 1 and -4 becomes -3. The LOW table is one step below it, for
				// example 0 becomes -1.
				resolTYPE_CO_DIL = new int[] { 1, 1, 1, 0, -2, -2, -3, 0 };
				resolTYPE_CO_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
				resolTYPE_CO_LOW_DIL = new int[] { 1, 1, 1, 0, -2, -2, -3, 0 };
				resolTYPE_CO_20000 = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_CO_20000_DIL = new int[] { 2, 2, 2, 1, -1, -1, -2, -1 };
				resolTYPE_CO_100000 = new int[] { 1, 1, 1, 0, -2, -2, -3, 0 };
				resolTYPE_COIR = new int[] { 0, 0, 0, -1, -3, -3, -4, 0 };
				resolTYPE_CO_ext = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
			}
		}

		public static class Unit_NO //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_NO;
			public static int[] resolTYPE_NO_LOW;

			static Unit_NO()
			{
				conv = new decimal[] { 1M, 1.33845M, 1M, 0.277778M, 0.00133845M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_NO = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_NO_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_NO2 //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_NO2;
			public static int[] resolTYPE_NO2_LOW;

			static Unit_NO2()
			{
				conv = new decimal[] { 1M, 2.05229M, 1M, 0.277778M, 0.00205229M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_NO2 = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_NO2_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_SO2 //ppmRaw, ppmCorr,Vol%,mg/m3,lv/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_SO2;
			public static int[] resolTYPE_SO2_LOW;

			static Unit_SO2()
			{
				conv = new decimal[] { 1M, 2.85535M, 1M, 0.277778M, 0.00285535M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_SO2 = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_SO2_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_CxHy //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,[ngC/J],g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_CxHy;

			static Unit_CxHy()
			{
				// Here every column except 0 and 6 has a factor of 0. In the other gas tables
				// those columns hold nonzero factors.
				conv = new decimal[] { 1M, 0M, 0M, 0M, 0M, 0M, 0.0001M, 0M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_CxHy = new int[] { 2, 0, 0, 0, 0, 0, -2, 0 };
			}
		}

		public static class Unit_H2S //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_H2S;
			public static int[] resolTYPE_H2S_LOW;

			static Unit_H2S()
			{
				conv = new decimal[] { 1M, 1.51691M, 1M, 0.277778M, 0.00151691M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_H2S = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_H2S_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_NH3 //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_NH3;
			public static int[] resolTYPE_NH3_LOW;

			static Unit_NH3()
			{
				conv = new decimal[] { 1M, 0.760046M, 1M, 0.277778M, 0.000760046M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_NH3 = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_NH3_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_H2 //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,mg/kscm,g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_H2;
			public static int[] resolTYPE_H2_LOW;

			static Unit_H2()
			{
				conv = new decimal[] { 1M, 0.0892299M, 1M, 0.277778M, 0.0000892299M, 0.001M, 0.0001M, 0.277778M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_H2 = new int[] { 0, 0, 0, -1, -3, -3, -4, -1 };
				resolTYPE_H2_LOW = new int[] { -1, -1, -1, -2, -4, -4, -5, -2 };
			}
		}

		public static class Unit_CO2IR //Vol%
		{
			/// <summary>
			/// Unlike the other gas classes, this one has only a conv array, with no combDep or
			/// resolution tables.
			/// </summary>
			public static decimal[] conv = { 0M, 0M, 0M, 0M, 0M, 0M, -2M, 0M };
		}

		public static class Unit_HCIR //ppmRaw, ppmCorr,Vol%,mg/m3,lb/mscf,[ngC/J],g/GJ,ng/J
		{
			public static decimal[] conv;
			public static bool[] combDep;
			public static int[] resolTYPE_HCIR;
			static Unit_HCIR()
			{
				conv = new decimal[] { 1M, 0M, 0M, 0M, 0M, 0M, 0.0001M, 0M };
				combDep = new[] { false, false, true, true, false, true, false, true };
				resolTYPE_HCIR = new int[] { 0, 0, 0, 0, 0, 0, -2, 0 };
			}
		}

		public static class Unit_P //Pa,Bar,mBar,inH2O,psi,mm.hg,inHg
		{
			public static decimal[] conv;
			public static int[] resolTYPE_P_HIGH;
			public static int[] resolTYPE_P_LOW;

			static Unit_P()
			{
				// There are seven columns, one for each name in the class comment, and both
				// resolution tables follow the same order. The high table sits one or two steps
				// above the low table in each column, for example -2 against -3.
				conv = new[] { 0.01M, 1M, 0.01M, 0.10197162M, 0.0075006150M, 0.0040146309M, 0.00014503774M };
				resolTYPE_P_HIGH = new[] { -2, 0, -2, -1, -3, -3, -4 };
				resolTYPE_P_LOW = new[] { -3, -1, -3, -3, -4, -4, -5 };
			}
		}

		public static class Unit_T //G∫F  G∫R= C  K
		{
			public static decimal[] convA0;
			public static decimal[] convA1;
			public static int[] resolTYPE_T_RTD;
			public static int[] resolTYPE_T_TcK;
			public static int[] resolTYPE_T_TcT;
			public static int[] res_Tboiler;

			static Unit_T()
			{
				// The two columns are paired as an offset and a scale. If they are applied as A0 +
				// A1·t, column 0 returns t unchanged, and column 1 maps 100 to 32 + 1.8 × 100 =
				// 212.
				convA0 = new decimal[] { 0.0M, 32.0M };
				convA1 = new decimal[] { 1.0M, 1.8M };
				resolTYPE_T_RTD = new int[] { -1, -1 };
				resolTYPE_T_TcK = new int[] { -1, -1 };
				resolTYPE_T_TcT = new int[] { -1, -1 };
				res_Tboiler = new int[] { -1, -1 };
			}
		}

		public static class Unit_Altitude //m         ft
		{
			/// <summary>
			/// Multiplying by the factor 1 in column 0 leaves a value unchanged, so 100 stays 100,
			/// while column 1 turns 100 into 328.083.
			/// </summary>
			public static decimal[] conv = { 1.0M, 3.28083M };//add conv so we can use 1 impl
			public static int[] resol = { 1, 1 };
		}

		public static class Unit_Velocity
		{
			/// <summary>
			/// Column 0 has a factor of 1. resolPitot gives one resolution per column, in the same
			/// four-column order.
			/// </summary>
			public static decimal[] conv = { 1, 3.6m, 196.8504m, 2.236936m };
			public static int[] resolPitot = { -1, -1, 0, -1 };
		}
	}

	/// <summary>
	/// One instance must correspond to data that have been 'analysed' AND analysis done 11092018
	/// </summary>
	public abstract class DataOutput : VComBindable
	{
		/// <summary>
		/// These fields are protected, so subclasses can set them directly without going through
		/// the public properties.
		/// </summary>
		protected Analysis analysis;
		protected Fuel fuel;
		protected Calculation calculation;
		protected EllaLio.Core.Report.ReportData _ReportData;

		public abstract byte Type { get; set; }
		public abstract byte Version { get; set; }
		public abstract DataStructs.ANALYSIS_AVG_RANGE AnalysisAVGRange { get; set; }
		public abstract DataStructs.DATA_LOGGER_SAMPLE DataLoggerSample { get; set; }

		public abstract DataOutput Copy();
		public abstract byte[] ToRawByte();

		public Analysis Analysis
		{
			get { return analysis; }
			// The setters only store the reference, so the caller and this object share the same
			// Analysis, Fuel, Calculation or ReportData instance. They raise no notification.
			set
			{
				analysis = value;
			}
		}

		public Fuel Fuel
		{
			get { return fuel; }
			set
			{
				fuel = value;
			}

		}

		public Calculation Calculation
		{
			get { return calculation; }
			set
			{
				calculation = value;
			}
		}
		/// <summary>
		/// This exposes the protected _ReportData field under a different public name.
		/// </summary>
		public EllaLio.Core.Report.ReportData PrintReportData { get { return _ReportData; }
			set { _ReportData = value; }
		}
}

}
