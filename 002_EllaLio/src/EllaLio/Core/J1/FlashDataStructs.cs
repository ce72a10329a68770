/*
 * Defines byte-exact images of the J1 flash records (identity, dates, calibration parameters,
 * calibration data, statistics) and builds each one from the matching ModbusDataStructs record.
 * Every struct uses sequential layout with Pack = 1 and a fixed Size, so the interop marshaler
 * maps it onto raw bytes with no padding between fields. IDREV and DATEREV declare the same fields
 * as ID and DATE in exactly reverse order and are filled from the same Modbus source. The UI
 * regions turn raw fields into display strings. DATE.ToDateTime is the shared check that decides
 * whether a stored date is shown or left blank.
 */
using System;
using System.Runtime.InteropServices;

namespace EllaLio.Core.J1
{
    public class FlashDataStructs
	{
		/// <summary>
		/// Total byte length of each flash record, used as the StructLayout Size below. DATE adds
		/// up exactly to 7 (1+1+1+2+2), CALDATA to 140 and DATASTATS to 314.
		/// </summary>
		public const int J1_STRUCT_LEN_ID = 162;
		public const int J1_STRUCT_LEN_DATE = 7;
		public const int J1_STRUCT_LEN_CALPARAM = 268;
		public const int J1_STRUCT_LEN_CALDATA = 140;
		public const int J1_STRUCT_LEN_DATASTATS = 314;
		public const int J1_STRUCT_LEN_CALPROG = 48;
		public const int J1_STRUCT_LEN_MEASURE = 48;
		/// <summary>
		/// Byte counts of the fixed ASCII name fields in ID and IDREV, used as their ByValArray
		/// SizeConst.
		/// </summary>
		public const int J1_STRUCT_ASCII_LENGTH_DEALER = 16;
		public const int J1_STRUCT_ASCII_LENGTH_MODEL = 16;
		public const int J1_STRUCT_ASCII_LENGTH_MANUF = 16;
		public const int J1_STRUCT_ASCII_LENGTH_GALRELIACODE = 16;

		/// <summary>
		/// Lengths of the free arrays in CALDATA and CALPARAM. The constructors copy exactly this
		/// many bytes from the Modbus free array, so Array.Copy throws if that array is null or
		/// shorter.
		/// </summary>
		public const int J1_STRUCT_FREE_CALDATA = 31;
		public const int J1_STRUCT_FREE_CALPARAM = 39;
		
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_ID)]
		public struct ID
		{
			public UInt16 fwVer;
			public byte configVer;
			public byte measureNumMax;
			public byte measureNum;
			public e_GAS gasDetect;
			public e_CODEf codeGalrelia;
			public DATE dateProd;
			public DATE dateWarrantyStart;
			public UInt16 batchManuf;
			public e_DEALERf dealer;
			public e_BRANDf brandManuf;
			public e_MODELf modelManuf;
			public byte hwRev;
			public UInt32 snGalrelia;
			/// <summary>
			/// A ByValArray field is marshaled inline at its declared length, so the managed array
			/// must hold exactly SizeConst elements when the struct is converted to bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_DEALER)]
			public byte[] nameDealer;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MANUF)]
			public byte[] nameBrandManuf;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MODEL)]
			public byte[] nameModelManuf;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_GALRELIACODE)]
			public byte[] nameCodeGalrelia;

			public UInt32 lifeTimeSensorMax;
			public UInt32 lifeTimeFilterMax;
			public byte GasFilter;
			public e_TYPEf type;
			public UInt32 fwProtocol;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
			public byte[] free;
			public byte version;
			public byte initialized;
			public UInt16 crc16;


			/// <summary>
			/// Copies every Modbus field. The byte casts keep only the low 8 bits under default
			/// unchecked arithmetic, and enum fields are narrowed to byte before being cast to the
			/// flash enum. Arrays are assigned, not copied into new arrays.
			/// </summary>
			public ID(ModbusDataStructs.ID mid)
			{
				this.fwVer = mid.fwVer;
				this.configVer = (byte)mid.configVer;
				this.measureNumMax = (byte)mid.measureNumMax;
				this.measureNum = (byte)mid.measureNum;
				this.gasDetect = (e_GAS)mid.gasDetect;
				this.codeGalrelia = (e_CODEf)((byte)mid.codeGalrelia);
				this.dateProd = new DATE(mid.dateProd);
				this.dateWarrantyStart = new DATE(mid.dateWarrantyStart);
				this.batchManuf = mid.batchManuf;
				this.dealer = (e_DEALERf)((byte)mid.dealer);
				this.brandManuf = (e_BRANDf)((byte)mid.brandManuf);
				this.modelManuf = (e_MODELf)((byte)mid.modelManuf);
				this.hwRev = (byte)mid.hwRev;
				this.snGalrelia = mid.snGalrelia;
				this.nameDealer = mid.nameDealer;
				this.nameBrandManuf = mid.nameBrandManuf;
				this.nameModelManuf = mid.nameModelManuf;
				this.nameCodeGalrelia = mid.nameCodeGalrelia;
				this.lifeTimeSensorMax = mid.lifeTimeSensorMax;
				this.lifeTimeFilterMax = mid.lifeTimeFilterMax;
				this.GasFilter = (byte)mid.GasFilter;
				this.type = (e_TYPEf)((byte)mid.type);
				this.fwProtocol = mid.fwProtocol;
				this.free = mid.free;
				this.version = (byte)mid.version;
				this.initialized = (byte)mid.initialized;
				this.crc16 = mid.crc16;
			}

			#region UI
			public string UIGas
			{
				get { return gasDetect.ToString(); }
			}
			public string UIFwVer
			{
				// fwVer holds hundredths, so 123 becomes "1.23". The decimal separator follows the
				// current culture.
				get { return (fwVer / 100.0f).ToString("0.00"); }
			}
			public string UIfwProtocol
			{
				// Pads to at least six digits, so 4512 gives "004512". Longer values are not cut.
				get { return fwProtocol.ToString().PadLeft(6,'0'); }
			}
			public string UIDateProd
			{
				get {
					// An invalid stored date, such as month 0, makes ToDateTime return false, and
					// the property shows an empty string.
					if(dateProd.ToDateTime(out DateTime dt))
					{
						return dt.ToString();
					}
					else { return ""; }
				}
			}
			public UInt32 UISerialGalrelia
			{
				get { return snGalrelia; }
			}
			public string UICodeGalrelia
			{
				get { return codeGalrelia.ToString(); }
			}
			public UInt16 UIBatchManuf
			{
				get { return batchManuf; }
			}
			public string UIManufName
			{
				get {
					// A null name array, as in a default-constructed struct, yields an empty
					// string instead of reaching GetASCIIString.
					if (nameBrandManuf != null)
					{
						return Extensions.ASCIIUtils.GetASCIIString(nameBrandManuf); 
					}
				   return ""; 
				}
			}
			public string UIManufModel
			{
				get{
					if (nameModelManuf != null)
					{
						return Extensions.ASCIIUtils.GetASCIIString(nameModelManuf);
					}
					return ""; 
				}
			}
			public string UILifeTimeSensorMax
			{
				get
				{
					// UInt32.MaxValue is shown as blank. Any other value is read as hours, so 8760
					// becomes a 365-day TimeSpan before formatting.
					if(lifeTimeSensorMax == UInt32.MaxValue)
					{
						return "";
					}
					return MITEVEX.Lang.DateTimeUtils.TimeSpanToString(TimeSpan.FromHours(lifeTimeSensorMax));
				}
			}
			#endregion
		}

		/// <summary>
		/// Holds the same fields and total Size as ID, declared in exactly reverse order (crc16
		/// first, fwVer last), with DATEREV dates. It is filled from the same Modbus record and has
		/// no UI properties.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_ID)]
		public struct IDREV
		{
			public UInt16 crc16;
			public byte initialized;
			public byte version;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
			public byte[] free;
			public UInt32 fwProtocol;
			public e_TYPEf type;
			public byte GasFilter;
			public UInt32 lifeTimeFilterMax;
			public UInt32 lifeTimeSensorMax;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_GALRELIACODE)]
			public byte[] nameCodeGalrelia;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MODEL)]
			public byte[] nameModelManuf;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MANUF)]
			public byte[] nameBrandManuf;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_DEALER)]
			public byte[] nameDealer;
			public UInt32 snGalrelia;
			public byte hwRev;
			public e_MODELf modelManuf;
			public e_BRANDf brandManuf;
			public e_DEALERf dealer;
			public UInt16 batchManuf;
			public DATEREV dateWarrantyStart;
			public DATEREV dateProd;
			public e_CODEf codeGalrelia;
			public e_GAS gasDetect;
			public byte measureNum;
			public byte measureNumMax;
			public byte configVer;
			public UInt16 fwVer;


			public IDREV(ModbusDataStructs.ID mid)
			{
				this.fwVer = mid.fwVer;
				this.configVer = (byte)mid.configVer;
				this.measureNumMax = (byte)mid.measureNumMax;
				this.measureNum = (byte)mid.measureNum;
				this.gasDetect = (e_GAS)mid.gasDetect;
				this.codeGalrelia = (e_CODEf)((byte)mid.codeGalrelia);
				this.dateProd = new DATEREV(mid.dateProd);
				this.dateWarrantyStart = new DATEREV(mid.dateWarrantyStart);
				this.batchManuf = mid.batchManuf;
				this.dealer = (e_DEALERf)((byte)mid.dealer);
				this.brandManuf = (e_BRANDf)((byte)mid.brandManuf);
				this.modelManuf = (e_MODELf)((byte)mid.modelManuf);
				this.hwRev = (byte)mid.hwRev;
				this.snGalrelia = mid.snGalrelia;
				this.nameDealer = mid.nameDealer;
				this.nameBrandManuf = mid.nameBrandManuf;
				this.nameModelManuf = mid.nameModelManuf;
				this.nameCodeGalrelia = mid.nameCodeGalrelia;
				this.lifeTimeSensorMax = mid.lifeTimeSensorMax;
				this.lifeTimeFilterMax = mid.lifeTimeFilterMax;
				this.GasFilter = (byte)mid.GasFilter;
				this.type = (e_TYPEf)((byte)mid.type);
				this.fwProtocol = mid.fwProtocol;
				this.free = mid.free;
				this.version = (byte)mid.version;
				this.initialized = (byte)mid.initialized;
				this.crc16 = mid.crc16;
			}
		}


		/// <summary>
		/// Its five fields take exactly 7 bytes. Only year, month and dayMonth are used when
		/// converting back to DateTime.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_DATE)]
		public struct DATE
		{
			public byte dayMonth;
			public byte dayWeek;
			public byte month;
			public UInt16 dayYear;
			public UInt16 year;

			public DATE(ModbusDataStructs.DATE mdate)
			{
				this.dayMonth = (byte)mdate.dayMonth;
				this.dayWeek = (byte)mdate.dayWeek;
				this.month = (byte)mdate.month;
				this.dayYear = mdate.dayYear;
				this.year = mdate.year;
			}
			/// <summary>
			/// Overwrites this instance with the given DateTime and returns a copy of it. dayWeek
			/// uses DayOfWeek numbering, from Sunday as 0 to Saturday as 6.
			/// </summary>
			public DATE FromDate(DateTime now)
			{
				dayMonth = (byte)now.Day;
				dayWeek = (byte)now.DayOfWeek;
				month = (byte)now.Month;
				dayYear = (UInt16)now.DayOfYear;
				year = (UInt16)now.Year;
				return this;
			}
			/// <summary>
			/// The DateTime constructor throws on any out-of-range combination, such as month 13 or
			/// day 31 in a 30-day month. The exception is caught, and the method then returns false
			/// with DateTime.Now as a placeholder, so callers must test the result before using the
			/// date.
			/// </summary>
			public bool ToDateTime(out DateTime dateTime)
			{
				try
				{
					dateTime = new DateTime(year, month, dayMonth);
					return true;
				}
				catch
				{
					dateTime = DateTime.Now;
					return false;
				}
			}
		}
		/// <summary>
		/// Holds the DATE fields in reverse order within the same 7 bytes, with year first. It has
		/// no conversion methods.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_DATE)]
		public struct DATEREV
		{
			public UInt16 year;
			public UInt16 dayYear;
			public byte month;
			public byte dayWeek;
			public byte dayMonth;
			public DATEREV(ModbusDataStructs.DATE mdate)
			{
				this.dayMonth = (byte)mdate.dayMonth;
				this.dayWeek = (byte)mdate.dayWeek;
				this.month = (byte)mdate.month;
				this.dayYear = mdate.dayYear;
				this.year = mdate.year;
			}
		}

		/// <summary>
		/// The two gas lists marshal eight e_GAS elements each. Their byte size depends on the
		/// enum's underlying type, not on the 8-byte gasName beside them.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_CALPARAM)]
		public struct CALPARAM
		{
			public byte calPntNumPrinc;
			public byte calPntNumInterf;
			public byte resolPntNumMax;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public e_GAS[] calListGas1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public e_GAS[] calListGas2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public byte[] gasName;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] calNameGas1; //64
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
			public byte[] calNameGas2; //64

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public sbyte[] resol;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public float[] resolCnc;
			public float rangeMax;
			public float senseMin;
			public float senseMax;
			public float baselineMin;
			public float baselineMax;
			public float gainHw;
			public byte CalOnSiteEnable;
			public float gasDensityPrinc;
			public float Voffset;
			public byte ConfigCalData;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_FREE_CALPARAM)]
			public byte[] free;
			public byte version;
			public byte initialized;
			public UInt16 crc16;

			/// <summary>
			/// Only free is copied into a new array of fixed length. The other arrays are assigned
			/// as given and must already match their SizeConst before marshaling.
			/// </summary>
			public CALPARAM(ModbusDataStructs.CALPARAM mcp)
			{
				calPntNumPrinc = (byte)mcp.calPntNumPrinc;
				calPntNumInterf = (byte)mcp.calPntNumInter;
				resolPntNumMax = (byte)mcp.resolPntNumMax;
				calListGas1 = mcp.calListGas1;
				calListGas2 = mcp.calListGas2;
				gasName = mcp.gasName;
				calNameGas1 = mcp.calNameGas1;
				calNameGas2 = mcp.calNameGas2;
				resol = mcp.resol;
				resolCnc = mcp.resolCnc;
				rangeMax = mcp.rangeMax;
				senseMin = mcp.senseMin;
				senseMax = mcp.senseMax;
				baselineMin = mcp.baselineMin;
				baselineMax = mcp.baselineMax;
				gainHw = mcp.gainHw;
				CalOnSiteEnable = (byte)mcp.CalOnSiteEnable;
				gasDensityPrinc = mcp.gasDensityPrinc;
				Voffset = mcp.Voffset;
				ConfigCalData = (byte)mcp.ConfigCalData;
				free = new byte[J1_STRUCT_FREE_CALPARAM];
				Array.Copy(mcp.free, free, free.Length);
				version = (byte)mcp.version;
				initialized = (byte)mcp.initialized;
				crc16 = mcp.crc16;
			}

			#region UI
			/// <summary>
			/// The sum is done in int, so two byte counts never wrap. For example, 3 principal and
			/// 2 interfering points give 5.
			/// </summary>
			public int UICalPointsCount
			{
				get { return calPntNumPrinc + calPntNumInterf; }
			}
			public float UIRangeMax
			{
				get { return rangeMax; }
			}
			#endregion
		}


		/// <summary>
		/// The fields add up exactly to the 140-byte Size: a 7-byte date, three 8-float arrays (96
		/// bytes), 31 free bytes, and then status, version, initialized and crc16.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_CALDATA)]
		public struct CALDATA
		{
			public DATE dateCal;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public float[] Sense;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public float[] CalCncGas1;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public float[] CalCncGas2;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_FREE_CALDATA)]
			public byte[] free;
			public UInt16 status;
			public byte version;
			public byte initialized;
			public UInt16 crc16;


			/// <summary>
			/// The date goes through DATE's converting constructor. The free bytes are copied to a
			/// new 31-byte array, and the float arrays are assigned directly.
			/// </summary>
			public CALDATA(ModbusDataStructs.CALDATA mcd)
			{
				dateCal = new DATE(mcd.dateCal);
				Sense = mcd.Sense;
				CalCncGas1 = mcd.CalCncGas1;
				CalCncGas2 = mcd.CalCncGas2;
				free = new byte[J1_STRUCT_FREE_CALDATA];
				Array.Copy(mcd.free, free, free.Length);
				status = mcd.status;
				version = (byte)mcd.version;
				initialized = (byte)mcd.initialized;
				crc16 = mcd.crc16;
			}


			#region UI
			/// <summary>
			/// Shows an empty string when dateCal does not form a valid date.
			/// </summary>
			public string UIDateCalib
			{
				get {
					if (dateCal.ToDateTime(out DateTime dt))
					{
						return dt.ToString();
					}
					else { return ""; }
				}
			}
			#endregion
		}

		/// <summary>
		/// One CALDATA is embedded inline as a one-element ByValArray: 140 bytes plus 20 bytes of
		/// counters, 150 free bytes and 4 trailing bytes, which gives the 314-byte Size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_DATASTATS)]
		public struct DATASTATS
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
			public CALDATA[] CalOnSite;
			public float cncMax;
			public float cncAccTot;
			public float IsAzFail;
			public UInt32 cntLifeSensor;
			public UInt32 cntLifeFilter;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 150)]
			public byte[] free;
			public byte version;
			public byte initialized;
			public UInt16 crc16;

			public DATASTATS(ModbusDataStructs.DATASTATS mds)
			{
				// Only the first Modbus on-site calibration is converted, so an empty source
				// collection fails here.
				CalOnSite = new CALDATA[] { new CALDATA(mds.CalOnSite[0]) };
				cncMax = mds.cncMax;
				cncAccTot = mds.cncAccTot;
				IsAzFail = mds.IsAzFail;
				cntLifeSensor = mds.cntLifeSensor;
				cntLifeFilter = mds.cntLifeFilter;
				// Unlike CALDATA and CALPARAM, free is assigned without copying, so it must
				// already hold 150 bytes when marshaled.
				free = mds.free;
				version = (byte)mds.version;
				initialized = (byte)mds.initialized;
				crc16 = mds.crc16;
			}
		}
	}
}
