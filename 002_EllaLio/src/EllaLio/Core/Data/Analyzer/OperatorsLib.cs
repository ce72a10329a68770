using System.Collections.Generic;

namespace EllaLio.Core.Data.Analyzer
{
	/// <summary>
	/// Analyzer operators library.
	/// </summary>
	public abstract class OperatorsLib : VComBindable
	{
		/// <summary>
		/// List of operators.
		/// </summary>
		public abstract List<Operator> List { get; }

	}
}
