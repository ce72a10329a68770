/*
 * Holds a K1 analyzer's state around one stored configuration object and answers the generic
 * analyzer queries from it. K1UpdateConfiguration stores the configuration, K1Configuration
 * exposes it and Reset clears it. Most properties read its fields through Instance without a null
 * check, so a configuration must be stored first; SerialNumber and SensorEnabled check for its
 * absence. GetObjectData writes the two version objects and the configuration under fixed keys,
 * and the serialization constructor reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;

namespace EllaLio.Core.K1.Data.Analyzer
{
	[Serializable]
	public class K1AnalyzerData : AnalyzerData, ISerializable
	{
		/// <summary>
		/// Exposed through SensorsCount; SensorEnabled tests one bit per sensor for indices 0 to 2.
		/// </summary>
		public static int SENSORS_COUNT = 3;

		private EEpConfiguration eeConfiguration = null;

		public K1AnalyzerData() : base(1)
		{
		}

		/// <summary>
		/// Restores an instance written by GetObjectData, so the key strings must match those used
		/// there; the extra flavour data is read last.
		/// </summary>
		public K1AnalyzerData(SerializationInfo info, StreamingContext ctxt) : base(1)
		{
			vComDataVersionT = (K1VComVersionDataT)info.GetValue("VComVersion", typeof(K1VComVersionDataT));
			vComVersionSystemT = (VComVersionSystemT)info.GetValue("VComVersionSystem", typeof(VComVersionSystemT));
			eeConfiguration = (EEpConfiguration)info.GetValue("eeConfiguration", typeof(EEpConfiguration));
			SerializationFlavourAddition(info);
		}

		public override int SensorsCount => SENSORS_COUNT;
		public override e_AnalyzerType Family => e_AnalyzerType.K1;

		public override string Model
		{
			get
			{
				return HexUtils.GetString4Class(K1Configuration?.Instance.dealer.model);
			}
		}

		public override int MaxRecordNumber
		{
			get
			{
				return 5;
			}
		}
		public override ushort? MemoryPosition
		{
			get
			{
				// Yields null instead of throwing when no configuration is stored.
				return (ushort?)(K1Configuration?.Instance.memory.memory_num);
			}
		}
		public override DATA_LOGGER_MODE_ENUM DataLoggerMode
		{
			get
			{
				// Any mode value other than the three known ones maps to DATA_LOGGER_MODE_MAX.
				switch (K1Configuration.Instance.memory.datalogger_mode)
				{
				case DataloggerMode.DATALOGGER_MODE_AUTO:
					return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER;
				case DataloggerMode.DATALOGGER_MODE_MANUAL:
					return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL;
				case DataloggerMode.DATALOGGER_MODE_UNI10389:
					return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389;
				default:
					return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MODE_MAX;
				}
			}
		}
		public override ushort DataLoggerInterval
		{
			get
			{
				// Each logger mode keeps its own period: the mode's numeric value is the index
				// into datalogger_period, so changing the mode changes which period is returned.
				return K1Configuration.Instance.memory.datalogger_period[(byte)K1Configuration.Instance.memory.datalogger_mode];
			}
		}
		public override ushort DataLoggerSamples
		{
			get
			{
				return 3;
			}
		}
		public override FuelLib FuelCurrent
		{
			get
			{
				return FuelByNumber((byte)K1Configuration.Instance.analysisUser.combustible);
			}
		}
		public override bool BluetoothPrinter
		{
			get
			{
				return true;
			}
		}
		public override byte AltitudeUnit
		{
			get
			{
				return (byte)K1Configuration.Instance.analysisUser.unit[(int)ANALYSIS_INDEX.ANA_INDEX_ALTITUDE];
			}
		}

		public override string AltitudeUnitS
		{
			get
			{
				return K1DataStructsFunctions.MU(K1Configuration.Instance.analysisUser.unit[(int)ANALYSIS_INDEX.ANA_INDEX_ALTITUDE]);
			}
		}
		public override List<Alarm> AlarmsToList { get { throw new NotImplementedException(); } }

		public override void Reset()
		{
			base.Reset();
			eeConfiguration = null;
		}


		public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("VComVersion", vComDataVersionT);
			info.AddValue("VComVersionSystem", vComVersionSystemT);
			info.AddValue("eeConfiguration", eeConfiguration);
			SerializationFlavourAddition(info, ctxt);
		}
		/// <summary>
		/// Hashes a fresh instance that carries only a copy of the configuration and no version
		/// data, so the version fields do not enter into the value.
		/// </summary>
		public override int GetSerializationHash()
		{
			return this.GetHashData().GetHashCode();
		}
		private K1AnalyzerData GetHashData()
		{
			return new K1AnalyzerData()
			{
				eeConfiguration = this.eeConfiguration?.Copy()
			};
		}
		public override bool SensorEnabled(int sensorIndexZeroBased)
		{
			// With no configuration every sensor counts as disabled.
			if (eeConfiguration == null)
			{
				return false;
			}
			// Sensor i is enabled when bit i of enSensorPos is set: for enSensorPos = 5 (binary
			// 101) sensors 0 and 2 are enabled and sensor 1 is not; indices beyond 2 return false.
			switch (sensorIndexZeroBased)
			{
			case 0:
				return (eeConfiguration.Instance.dealer.CfgEnable.enSensorPos & 1) == 1;
			case 1:
				return (eeConfiguration.Instance.dealer.CfgEnable.enSensorPos & 2) == 2;
			case 2:
				return (eeConfiguration.Instance.dealer.CfgEnable.enSensorPos & 4) == 4;
			default:
				return false;
			}
		}
		public override void UpdateConfiguration0(Configuration02 newConf) { throw new NotImplementedException(); }
		public override void UpdateConfiguration2(Configuration02 newConf) { throw new NotImplementedException(); }
		public override void UpdateConfiguration4(Configuration4 newConf) { throw new NotImplementedException(); }
		public override void UpdateConfiguration5(Configuration5 newConf) { throw new NotImplementedException(); }
		public override void UpdateConfiguration6(Configuration6 newConf) { throw new NotImplementedException(); }
		public override MemorySlotLib FromEmpty()
		{
			return new K1Memory(0);
		}
		public override FuelLib FuelFromEmpty(byte number)
		{
			return K1Combustible.FromEmpty(number);
		}

		public EEpConfiguration K1Configuration
		{
			get
			{
				return eeConfiguration;
			}
		}

		public override string SerialNumber
		{
			get
			{
				// Returns null rather than throwing when no configuration is stored.
				var conf = K1Configuration;
				if (conf != null)
				{
					var data = conf.Instance;
					return data.dealer.snInstrument.ToString();
				}
				return null;
			}
		}

		#region  VCom Data Types
		public override ushort DataLoggerPeriodMax_s => throw new NotImplementedException();

		public override ushort DataLoggerPeriodMax_m => throw new NotImplementedException();

		public override ushort DataLoggerPeriodMax_h => throw new NotImplementedException();

		public override ushort DataLoggerSamplesMax => throw new NotImplementedException();
		#endregion

		public void K1UpdateConfiguration(EEpConfiguration newConf)
		{
			// A null argument leaves the current configuration in place; otherwise a new instance
			// is rebuilt from newConf's raw bytes, so the stored object is not the caller's
			// reference.
			if (newConf != null)
			{
				eeConfiguration = new EEpConfiguration(newConf.ToRawByte());
			}
		}
		public override byte[] ReportListGet(bool pitot)
		{
			List<byte> ret = new List<byte>();
			foreach (MeasureType mt in K1Configuration.Instance.printerUser.reportList)
			{
				// Measure types whose analysis index is ANA_INDEX_MAX or beyond are dropped, so
				// the result can be shorter than reportList.
				AnalysisIndex index = mt.TypeToAnalysisIndex();
				if (index < AnalysisIndex.ANA_INDEX_MAX)
				{
					ret.Add((byte)index);
				}
			}
			return ret.ToArray();
		}
		public override byte[] AnalysesListAll
		{
			get
			{
				// One byte per entry of analysis_list, in the same order, each value narrowed to a
				// byte.
				byte[] ret = new byte[K1Configuration.Instance.analysisUser.analysis_list.Count()];
				for (int i = 0; i < ret.Length; ++i)
				{
					ret[i] = (byte)K1Configuration.Instance.analysisUser.analysis_list[i];
				}
				return ret;
			}
		}
		public override byte[] AnalysisListGet(out int nonDummyCount)
		{
			return K1DataStructsFunctions.ReportsListGet(AnalysesListAll, out nonDummyCount);
		}
	}
}
