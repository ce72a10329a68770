/*
 * Declares the abstract model of an analyzer configuration: a per-gas O2 reference value and unit,
 * temperature and pressure units, and Pitot settings, which subclasses back with a raw byte image.
 * Serialization stores only that image from ToRawByte, so the byte layout is the whole persisted
 * state. Static helpers map measurement-unit indexes between a type-specific list and the standard
 * concentration list, and supply the temperature unit choices with translated labels.
 */
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using MITEVEX.VCom;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EllaLio.Core.Data.Analyzer
{
	[Serializable]
	public abstract class Configuration5 : VComBindable, ISerializable
	{
		//begin : helper
		public const byte GAS_INVALID_INDEX = 0xFF;
		/// <summary>
		/// Gas slot indexes are zero-based: GAS1_INDEX is 0 through GAS9_INDEX at 8, the three NDIR
		/// slots continue at 9 to 11, and GAS_INVALID_INDEX (0xFF) lies outside that range.
		/// </summary>
		public const byte GAS1_INDEX = 0;
		public const byte GAS2_INDEX = 1;
		public const byte GAS3_INDEX = 2;
		public const byte GAS4_INDEX = 3;
		public const byte GAS5_INDEX = 4;
		public const byte GAS6_INDEX = 5;
		public const byte GAS7_INDEX = 6;
		public const byte GAS8_INDEX = 7;
		public const byte GAS9_INDEX = 8;
		public const byte NDIR_CO2IR_INDEX = 9;
		public const byte NDIR_COIR_INDEX = 10;
		public const byte NDIR_HCIR_INDEX = 11;

		/// <summary>
		/// These are static fields, not const, so any code can reassign them at runtime and every
		/// later reader sees the new bounds.
		/// </summary>
		public static int MIN_C = 90;
		public static int MAX_C = 130;
		public static int MIN_F = 195;
		public static int MAX_F = 270;

		//end : helper


		public abstract byte RefO2CO { get; set; }//DataStructs.ANALYZER_CONFIG5_GAS_REFO2_[CO|NOX|SO2|CXHY|H2S|CO2IR|NH3]
		public abstract byte RefO2NOx { get; set; }
		public abstract byte RefO2SO2 { get; set; }
		public abstract byte RefO2CxHy { get; set; }
		public abstract byte RefO2H2S { get; set; }
		public abstract byte RefO2CO2IR { get; set; }
		public abstract byte RefO2NH3 { get; set; }
		public abstract UNIT_GAS_ENUM UnitCO { get; set; }//DataStructs.ANALYZER_CONFIG5_GAS_UNIT_[CO|NOX|SO2|CXHY|H2S|CO2IR|NH3|H2]
		public abstract UNIT_GAS_ENUM UnitNOx { get; set; }
		public abstract UNIT_GAS_ENUM UnitSO2 { get; set; }
		public abstract UNIT_GAS_ENUM UnitCxHy { get; set; }
		public abstract UNIT_GAS_ENUM UnitH2S { get; set; }
		public abstract UNIT_GAS_ENUM UnitCO2IR { get; set; }
		public abstract UNIT_GAS_ENUM UnitNH3 { get; set; }
		public abstract UNIT_GAS_ENUM UnitH2 { get; set; }
		public abstract UNIT_TEMP_ENUM UnitT { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_TEMP_UNIT
		public abstract UNIT_PRESS_ENUM UnitP { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_PRESSURE_UNIT
		public abstract UNIT_PRESS_ENUM UnitPDraft { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_DPRESSURE_UNIT
		public abstract UInt16 PitotK { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_KPITOT
		public abstract byte PitotGas { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_TYPE
		public abstract byte PitotTcK { get; set; }//DataStructs.ANALYZER_CONFIG5_PIGAS_TYPE_TC
		public abstract byte PitotUnit { get; set; }//DataStructs.ANALYZER_CONFIG5_SPIGAS_UNIT

		public abstract decimal RefO2NOxDec { get; set; }//DataStructs.ANALYZER_CONFIG5_GAS_REFO2_NOX

		public abstract MEAS_TYPE_ENUM GetTypeGas(int gasIndexZeroBased);//[CO|NOX|SO2...
		public abstract bool CheckTypeGas(MEAS_TYPE_ENUM gas);
		public abstract decimal GetRefO2(int gasIndex);
		public abstract void SetRefO2(int gasIndex, decimal value);
		public abstract UNIT_GAS_ENUM GetMUGas(int gasIndexZeroBased);
		public abstract void SetMUGas(int gasIndexZeroBased, UNIT_GAS_ENUM uge);
		public abstract byte[] ToRawByte();
		public abstract Configuration5 Copy();

		protected abstract decimal getRefO2ForGas(MEAS_TYPE_ENUM type);
		protected abstract void setRefO2ForGas(MEAS_TYPE_ENUM type, decimal dValue);

		/// <summary>
		/// Only the raw byte image is written, under the key "rawData", so whatever a subclass's
		/// ToRawByte leaves out is lost when the object is serialized.
		/// </summary>
		public void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			info.AddValue("rawData", ToRawByte());
		}

		/// <summary>
		/// Looks up the name at position index in the standard concentration list, then returns
		/// where that name sits in the list for type. It returns 0 for an empty list and for a name
		/// that is not found, the same value as a real match at position 0. Unlike GetRealIndex, it
		/// does not check index against the list length.
		/// </summary>
		public static byte GetNormalizedIndex(byte type, byte index) //map to our enum/rest of the world       
		{
			var rawList = DataStructsFunctions.GetMULists(type);
			if (rawList.Length == 0)
			{
				return 0;
			}
			var name = DataStructs.MU_STANDARD_CONCENTRATION[index];

			for (byte i = 0; i < rawList.Length; i++)
			{
				if (rawList[i].CompareTo(name) == 0)
				{
					return i;
				}
			}

			return 0;
		}

		/// <summary>
		/// This is the inverse of GetNormalizedIndex. For example, if the list for type is [A, B]
		/// and B sits at position 3 in the standard list, GetRealIndex(type, 1) returns 3 and
		/// GetNormalizedIndex(type, 3) returns 1. An index past the type list or a name that is not
		/// found gives 0.
		/// </summary>
		public static byte GetRealIndex(byte type, byte index) //to contact analyzer
		{
			var rawList = DataStructsFunctions.GetMULists(type);
			if (index >= rawList.Length)
			{
				return 0;
			}
			var name = rawList[index];

			for (byte i = 0; i < DataStructs.MU_STANDARD_CONCENTRATION.Length; i++)
			{
				if (DataStructs.MU_STANDARD_CONCENTRATION[i].CompareTo(name) == 0)
				{
					return i;
				}
			}

			return 0;
		}

		/// <summary>
		/// Each get builds a new list and reads the labels from LanguageManager at that moment, so
		/// the labels follow the current language. Celsius comes first and Fahrenheit second.
		/// </summary>
		public static List<EnumTrans<UNIT_TEMP_ENUM>> TemperatureUnits
		{
			get
			{
				return new List<EnumTrans<UNIT_TEMP_ENUM>>()
				{
					new EnumTrans<UNIT_TEMP_ENUM>() { Enum = UNIT_TEMP_ENUM.CELCIUS, Trans = LanguageManager.Instance[LangResource.DEGREE_CELCIUS_TEMPERATURE] },
					new EnumTrans<UNIT_TEMP_ENUM>() { Enum = UNIT_TEMP_ENUM.FAHRENHEIT, Trans = LanguageManager.Instance[LangResource.DEGREE_FAHRENHEIT_TEMPERATURE] }
				};
			}
		}
	}
}
