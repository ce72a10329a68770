namespace EllaLio.Core.Data.Analyzer
{
	/// <summary>
	/// Analyzer sensor.
	/// </summary>
	public abstract class SensorLib : VComBindable
	{
		/// <summary>
		/// Measure status.
		/// </summary>
		public abstract bool Enabled { get; set; }

		/// <summary>
		/// Sensor position for volatile sensors, 1-based.
		/// </summary>
		public abstract byte PositionVolatile1Based { get; }

		/// <summary>
		/// Gas description (measured).
		/// </summary>
		public abstract string GasDescription { get; }

		/// <summary>
		/// Sensor name, or <see cref="GasDescription"/> as fallback value if unnamed.
		/// </summary>
		public abstract string NameOrDefault { get; }

		/// <summary>
		/// Sensor measuring range description.
		/// </summary>
		public abstract string Range { get; }

		/// <summary>
		/// Sensor manufacturer serial number.
		/// </summary>
		public abstract string SerialNumManufact { get; }

		/// <summary>
		/// Creates new instance as copy of this instance.
		/// </summary>
		public abstract SensorLib Copy();

		/// <summary>
		/// Convert to raw byte array.
		/// </summary>
		public abstract byte[] ToRawByte();

		/// <summary>
		/// Linear analog output.
		/// </summary>
		public abstract bool Linearizable { get; }

		/// <summary>
		/// IR sensor indicator.
		/// </summary>
		public abstract bool IR { get; }

		/// <summary>
		/// <see cref="PositionVolatile1Based"/>, string representation.
		/// </summary>
		public string PositionVolatile
		{
			get
			{
				// The byte can't be negative, so this only catches 0, which is not a valid 1-based
				// position; it shows as "S---".
				if (PositionVolatile1Based <= 0)
					return "S---";

				// A 1-based position is shown as is, so position 3 gives "S3".
				return string.Format("S{0}", PositionVolatile1Based);
			}
		}

		/// <summary>
		/// Returns <see cref="NameOrDefault"/>.
		/// </summary>
		public override string ToString()
		{
			// Lists and bindings that fall back to ToString show the sensor name, or the gas
			// description when the sensor has no name.
			return NameOrDefault;
		}

	}
}
