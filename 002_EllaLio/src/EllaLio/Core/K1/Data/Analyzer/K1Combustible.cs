/*
 * Wraps a K1 combustible record decoded from raw bytes and presents it as a fuel; Name and Phase
 * write straight into the wrapped record, and ToRawByte encodes it back to bytes.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;
using System;

namespace EllaLio.Core.K1.Data.Analyzer
{
	public class K1Combustible : FuelLib
	{
		private K1DataStructs.COMBUSTIBLE instance;
		public K1DataStructs.COMBUSTIBLE Instance { get { return this.instance; } }
		public override string Name
		{
			get
			{
				return HexUtils.GetString4Class(this.instance.name);
			}
			set
			{
				HexUtils.SetString4Class(value, this.instance.name, 255);
			}
		}

		public override byte Number
		{
			get
			{
				return (byte)this.instance.number;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public override COMB_PHASE_ENUM Phase
		{
			get
			{
				return this.instance.phase;
			}
			set
			{
				this.instance.phase = value;
			}
		}

		public K1Combustible(byte[] rawData)
		{
			this.instance = FromRawByte<K1DataStructs.COMBUSTIBLE>(rawData);
		}

		public static K1Combustible FromEmpty(byte number)
		{
			return new K1Combustible(new byte[128])
			{
				Number = number
			};
		}
		public override byte[] ToRawByte()
		{
			return ToRawByte(this.instance);
		}

		/// <summary>
		/// Copies by encoding the record to bytes and decoding them into a new instance, so the
		/// copy holds its own decoded record.
		/// </summary>
		public override FuelLib Copy()
		{
			return new K1Combustible(ToRawByte());
		}
	}
}
