namespace EllaLio.Core.Data.Analyzer
{
	/// <summary>
	/// Analyzer operator.
	/// </summary>
	public class Operator
	{
		/// <summary>
		/// Operator ID.
		/// </summary>
		public uint Id { get; set; }

		/// <summary>
		/// Operator name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Operator avatar.
		/// </summary>
		public string Avatar { get; set; }

		/// <summary>
		/// Display order.
		/// </summary>
		public int Order { get; set; }

	}
}
