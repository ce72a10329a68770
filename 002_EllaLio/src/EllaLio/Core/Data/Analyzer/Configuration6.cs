/*
 * Declares the abstract base for a configuration with analysis and report byte lists, serialized
 * by storing the subclass's ToRawByte output under "rawData".
 */
using System;
using System.Runtime.Serialization;

namespace EllaLio.Core.Data.Analyzer
{
	[Serializable]
	public abstract class Configuration6 : VComBindable, ISerializable
	{
		public abstract byte[] AnalysisList { get; set; }
		public abstract byte[] ReportList { get; set; }
		public abstract byte[] ToRawByte();
		public abstract Configuration6 Copy();

		public void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			info.AddValue("rawData", ToRawByte());
		}
	}
}
