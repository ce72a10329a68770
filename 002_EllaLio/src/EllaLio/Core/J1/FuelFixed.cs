using EllaLio.Core.Data.Analyzer;
using sw.j1grpc;

namespace EllaLio.Core.J1
{
	/// <summary>
	/// FuelFixed is a partial view of Fuel (Data.Analyzer.Fuel) ordered by A1, just for look-up purposes. So it will be or contained in Data.Analyzer.Fuel. For internal use.
	/// </summary>
	public class FuelFixed
	{
		public int Ordering { get; set; }
		/// <summary>
		/// Nullable, unlike Ordering, so a fuel can have no position in the Brazil ordering.
		/// </summary>
		public int? OrderingBrazil { get; set; }
		public string Nome { get; set; } // _Nome (length: 40)
		public float A1 { get; set; } // _A1
		public float B { get; set; } // _B
		public float Co2t { get; set; } // _Co2t
		public float Lhv { get; set; } // _Plc
		public float Hhv { get; set; } // _Psc
		public float Mair { get; set; } // _Mair
		public float Mh2o { get; set; } // _Mh2o
		public float Vdrygas { get; set; } // _Vdrygas
		public float Rho { get; set; } // _Rho
		public COMB_PHASE_ENUM Phase { get; set; } // _Phase
		/// <summary>
		/// Backs _Fixed; Nomefisso below backs _Nomefisso.
		/// </summary>
		public bool Fisso { get; set; } // _Fixed
		public string Note { get; set; }
		public FuelTrans Nomefisso { get; set; } // _Nomefisso
		public e_FuelCountry Country { get; set; } // _Country

	}

}
