using System;
using System.Runtime.InteropServices;
using EllaLio.Extensions;
using MITEVEX.Lang;

namespace EllaLio.Core.J1
{
    public class ModbusDataStructs
    {
        /// <summary>
        /// Size of structures in artificial Modbus registers - fill all registers to have 16-bit alignment 
        /// so the members of structures here are transcripted directly to baytes
        /// </summary>
        public const int J1_STRUCT_LEN_ID = 180; //in bytes
        public const int J1_STRUCT_LEN_DATE = 10; //in bytes
        public const int J1_STRUCT_LEN_CALPARAM = 276; //in bytes
        public const int J1_STRUCT_LEN_CALDATA = 146; //in bytes
        public const int J1_STRUCT_LEN_DATASTATS = 322; //in bytes
        public const int J1_STRUCT_LEN_CALPROG = 54; //in bytes
        public const int J1_STRUCT_LEN_MEASURE = 66; //in bytes

        public const int J1_STRUCT_ASCII_LENGTH_DEALER = 16; //in chars
        public const int J1_STRUCT_ASCII_LENGTH_MODEL = 16; //in chars
        public const int J1_STRUCT_ASCII_LENGTH_MANUF = 16; //in chars
        public const int J1_STRUCT_ASCII_LENGTH_GALRELIACODE = 16; //in chars
        public const int J1_STRUCT_FREE_CALDATA = 32; //in halfwords
        public const int J1_STRUCT_FREE_CALPARAM = 40; //in halfwords
        /// <summary>
        /// Modbus constants
        /// </summary>
        public const int MODBUS_SLAVE_ADDRESS = 1; // 0 - broadcast
        /// <summary>
        /// Using modbus TCP error messages limited to 127 addresses in one sequence
        /// </summary>
        public const int MODBUS_MAX_REGISTERS = 123; // 125 - standard maximum

        /// <summary>
        /// Modbus addresses in artificial data structure containing all data from Analyzer
        /// </summary>
        public const ushort MODBUS_ADDRESS_ID = 33;
        public static ushort MODBUS_ADDRESS_CALPARAM => MODBUS_MAX_REGISTERS;
        public static ushort MODBUS_ADDRESS_CALDATA => (ushort)(MODBUS_ADDRESS_CALPARAM + J1_STRUCT_LEN_CALPARAM / 2);
        public static ushort MODBUS_ADDRESS_CALDATAONSITE => (ushort)(MODBUS_ADDRESS_CALDATA + J1_STRUCT_LEN_CALDATA / 2);
        public static ushort MODBUS_ADDRESS_DATASTATS => (ushort)(MODBUS_ADDRESS_CALDATAONSITE + J1_STRUCT_LEN_CALDATA / 2);
        public static ushort MODBUS_ADDRESS_CALPROG => (ushort)(MODBUS_ADDRESS_DATASTATS + J1_STRUCT_LEN_DATASTATS / 2);
        public static ushort MODBUS_ADDRESS_MEASURE => (ushort)(MODBUS_ADDRESS_CALPROG + J1_STRUCT_LEN_CALPROG / 2);

        //********************************************************************************************************//
        /// <summary>Visible only when analyzer is Out Of Order Mode or Only in maintainance SW with specific password 
        /// General Identification Data and configuration of Analyzer without calibration and datastats (see IDFLASH)</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_ID)]
        public struct ID
        {
            public ushort crc16; //CRC of exact number of ID structure bytes
            public ushort initialized;
            public ushort version;  //0x10-1.1.0, 0x11-1.1.1, 1.2.0-0x20, 1.2.1-0x21, 1.2.2-0x22, 1.2.3-0x23, 1.2.4-0x24, 1.2.5-0x25, 1.2.6-0x26, 1.2.7-0x27, 1.2.8-0x28, 1.2.9-0x29
                                    //1.3.0-0x30, 1.3.1-0x31, 1.3.2- 0x32, 1.3.3-0x33, 1.3.4-0x34, 1.3.5-0x35, 1.3.6-0x36, 1.3.7-0x37, 1.3.8-0x38, 1.3.9-0x39
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public byte[] free;
            public uint fwProtocol;
            public ushort type;
            public ushort GasFilter; //Filtro a cartucci, filtro buffering
            public uint lifeTimeFilterMax;
            public uint lifeTimeSensorMax;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_GALRELIACODE)]
            public byte[] nameCodeGalrelia;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MODEL)]
            public byte[] nameModelManuf; // v1.0 values 0-29
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_MANUF)]
            public byte[] nameBrandManuf; // v1.0 values 0-26
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_ASCII_LENGTH_DEALER)]
            public byte[] nameDealer;
            public uint snGalrelia;
            public ushort hwRev;
            public ushort modelManuf; // v1.0 values 0-29
            public ushort brandManuf; // v1.0 values 0-26
            public ushort dealer;
            public ushort batchManuf;
            public DATE dateWarrantyStart;
            public DATE dateProd;
            public ushort codeGalrelia;
            public e_GAS gasDetect;
            /// <summary>Start measure process with version 3, resume done after version 3</summary>
            public ushort measureNum;
            /// <summary>Validation process with version 9, done also with version 5-8 and 3-4</summary>
            public ushort measureNumMax;
            /// <summary>Increased when changes done in flash structure</summary>
            public ushort configVer;
            /// <summary>SW rev</summary>
            public ushort fwVer;
            //conversion constructor from flashIDstruint
            public ID(FlashDataStructs.ID fid)
            {
                fwVer = fid.fwVer;
                configVer = fid.configVer;
                measureNumMax = fid.measureNumMax;
                measureNum = fid.measureNum;
                gasDetect = fid.gasDetect;
                codeGalrelia = (ushort)fid.codeGalrelia;
                dateProd = new DATE(fid.dateProd);
                dateWarrantyStart = new DATE(fid.dateWarrantyStart);
                batchManuf = fid.batchManuf;
                dealer = (ushort)fid.dealer;
                brandManuf = (ushort)fid.brandManuf;
                modelManuf = (ushort)fid.modelManuf;
                hwRev = fid.hwRev;
                snGalrelia = fid.snGalrelia;
                nameDealer = fid.nameDealer;
                nameBrandManuf = fid.nameBrandManuf;
                nameModelManuf = fid.nameModelManuf;
                nameCodeGalrelia = fid.nameCodeGalrelia;
                lifeTimeSensorMax = fid.lifeTimeSensorMax;
                lifeTimeFilterMax = fid.lifeTimeFilterMax;
                GasFilter = fid.GasFilter;
                type = (ushort)fid.type;
                fwProtocol = fid.fwProtocol;
                free = fid.free;
                version = fid.version;
                initialized = fid.initialized;
                crc16 = fid.crc16;
            }
            public string UIGas { get { return gasDetect.ToString(); } }
            public string UIFwVer { get { return (fwVer / 100f).ToString("0.00"); } }
            public string UIfwProtocol { get { return fwProtocol.ToString().PadLeft(6, '0'); } }
            public string UIDateProd { get { if (dateProd.ToDateTime(out DateTime date)) return date.ToString(); else return ""; } }
            public uint UISerialGalrelia { get { return snGalrelia; } }
            public string UICodeGalrelia { get { return codeGalrelia.ToString(); } }
            public ushort UIBatchManuf { get { return batchManuf; } }
            public string UIManufName { get { if (nameBrandManuf != null) return ASCIIUtils.GetASCIIString(nameBrandManuf); else return ""; } }
            public string UIManufModel { get { if (nameModelManuf != null) return ASCIIUtils.GetASCIIString(nameModelManuf); else return ""; } }
            public string UILifeTimeSensorMax { get { if (lifeTimeSensorMax == uint.MaxValue) return ""; else return DateTimeUtils.TimeSpanToString(TimeSpan.FromHours(lifeTimeSensorMax)); } }
        }

        //********************************************************************************************************//
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_DATE)]
        public struct DATE
        {
            public ushort year;
            /// <summary> ucheck will be stored even in DVS 1.3 </summary>
            public ushort dayYear; //v1.0 - free space will not be used for ucheck calculation, done before v1.31
            public ushort month;
            public ushort dayWeek;
            public ushort dayMonth;
            //conversion constructors from calibstruct
            public DATE(FlashDataStructs.DATE fdate)
            {
                dayMonth = fdate.dayMonth;
                dayWeek = fdate.dayWeek;
                month = fdate.month;
                dayYear = fdate.dayYear;
                year = fdate.year;
            }
            public DATE FromDate(DateTime now)
            {
                dayMonth = (ushort)now.Day;
                dayWeek = (ushort)now.DayOfWeek;
                month = (ushort)now.Month;
                dayYear = (ushort)now.DayOfYear;
                year = (ushort)now.Year;
                return this;
            }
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

        //********************************************************************************************************//
        /// <summary>Visible only when analyzer is Out Of Order Mode or Only in maintainance SW with specific password!!! Do not set parameters from user interface, thay are set in factory every time analyzer is changed or manufctured !!!
        /// GAS configuration (1,2,3), resolution and reference temperature</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_CALPARAM)]
        public struct CALPARAM //SystemParameters
        {
            public ushort crc16; //CRC of exact number of CALPARAM structure bytes
            public ushort initialized;
            public ushort version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_FREE_CALPARAM)]
            public byte[] free; //zero value to near the mem allocation
            public ushort ConfigCalData;

            public float Voffset;
            public float gasDensityPrinc;

            public ushort CalOnSiteEnable;
            public float gainHw;
            public float baselineMax;
            public float baselineMin;
            public float senseMax;
            public float senseMin;
            public float rangeMax; // O2 20.9, CH4 100
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public float[] resolCnc; //max of 4 configuration values 0=LOW,1=HIGH (O2-LOW, CH4-LEL, O2-HIGH, CH4-HIGH)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public sbyte[] resol; //max of 4 configuration values 0=LOW,1=HIGH;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] calNameGas2; //not implemented
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] calNameGas1; //not implemented
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] gasName; //Gas1-primary gas type, Gas2-secondary gas type, BOTH-Differential mode, GAS_NUM-unknown
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public e_GAS[] calListGas2; //not implemented
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public e_GAS[] calListGas1; //not implemented
            public ushort resolPntNumMax; //Primary + Interf
            public ushort calPntNumInter;
            public ushort calPntNumPrinc;
            //conversion constructor from flashIDstruint
            public CALPARAM(FlashDataStructs.CALPARAM fcp)
            {
                calPntNumPrinc = fcp.calPntNumPrinc;
                calPntNumInter = fcp.calPntNumInterf;
                resolPntNumMax = fcp.resolPntNumMax;
                calListGas1 = fcp.calListGas1;
                calListGas2 = fcp.calListGas2;
                gasName = fcp.gasName;
                calNameGas1 = fcp.calNameGas1;
                calNameGas2 = fcp.calNameGas2;
                resol = fcp.resol;
                resolCnc = fcp.resolCnc;
                rangeMax = fcp.rangeMax;
                senseMin = fcp.senseMin;
                senseMax = fcp.senseMax;
                baselineMin = fcp.baselineMin;
                baselineMax = fcp.baselineMax;
                gainHw = fcp.gainHw;
                CalOnSiteEnable = fcp.CalOnSiteEnable;
                gasDensityPrinc = fcp.gasDensityPrinc;
                Voffset = fcp.Voffset;
                ConfigCalData = fcp.ConfigCalData;
                free = new byte[J1_STRUCT_FREE_CALPARAM];
                Array.Copy(fcp.free, free, fcp.free.Length);
                version = fcp.version;
                initialized = fcp.initialized;
                crc16 = fcp.crc16;
            }
            public int UICalPointsCount { get { return this.calPntNumPrinc + this.calPntNumInter; } }
            public float UIRangeMax { get { return this.rangeMax; } }
        }

        //********************************************************************************************************//
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_CALDATA)]
        public struct CALDATA
        {
            public ushort crc16;
            public ushort initialized;
            public ushort version;  //1.0.0 -> 0x100 (1.0.0), 0x101 (1.0.1), 0x102 (1.0.2) == 256, 257, 258
            public ushort status;   //(0x00-not valid/0x01-on site calibration/0x02-factory/0x03-certification)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_FREE_CALDATA)]
            public byte[] free;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public float[] CalCncGas2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public float[] CalCncGas1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public float[] Sense;
            public DATE dateCal;
            //conversion constructor from flashIDstruint
            public CALDATA(FlashDataStructs.CALDATA mcd)
            {
                dateCal = new DATE(mcd.dateCal);
                Sense = mcd.Sense;
                CalCncGas1 = mcd.CalCncGas1;
                CalCncGas2 = mcd.CalCncGas2;
                free = new byte[J1_STRUCT_FREE_CALDATA];
                Array.Copy(mcd.free, free, mcd.free.Length);
                status = mcd.status;
                version = mcd.version;
                initialized = mcd.initialized;
                crc16 = mcd.crc16;
            }
            public string UIDateCalib { get { if (dateCal.ToDateTime(out DateTime date)) return date.ToString(); else return ""; } }
        }

        //********************************************************************************************************//
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_DATASTATS)]
        public struct DATASTATS
        {
            public ushort crc16;
            public ushort initialized;
            public ushort version; //0x10-1.0.0, 0x11-1.0.1, 1.2.0-0x20, 1.2.1-0x21, 1.2.2-0x22, 1.2.3-0x23, 1.2.4-0x24, 1.2.5-0x25, 1.2.6-0x26, 1.2.7-0x27, 1.2.8-0x28, 1.2.9-0x29
                                   //1.3.0-0x30, 1.3.1-0x31, 1.3.2- 0x32, 1.3.3-0x33, 1.3.4-0x34, 1.3.5-0x35, 1.3.6-0x36, 1.3.7-0x37, 1.3.8-0x38, 1.3.9-0x39
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_LEN_DATASTATS - 2 - 2 - 2 - 4 * 5 - J1_STRUCT_LEN_CALDATA)]
            public byte[] free;
            public uint cntLifeFilter;
            public uint cntLifeSensor;
            public float IsAzFail;
            public float cncAccTot;
            public float cncMax;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1 /*MAX_DATASTATS_ON_SITE_CALIB*/)]
            public CALDATA[] CalOnSite;
            //conversion constructor from flashIDstruint
            public DATASTATS(FlashDataStructs.DATASTATS fds)
            {
                cntLifeSensor = fds.cntLifeSensor;
                cntLifeFilter = fds.cntLifeFilter;
                IsAzFail = fds.IsAzFail;
                cncAccTot = fds.cncAccTot;
                cncMax = fds.cncMax;
                CalOnSite = new CALDATA[] { new CALDATA(fds.CalOnSite[0]) };
                free = fds.free;
                version = fds.version;
                initialized = fds.initialized;
                crc16 = fds.crc16;
            }
        }

        //********************************************************************************************************//
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_CALPROG)]
        public struct CALPROG //outcoming structure
        {
            public ushort version;  //0x10-1.0, 0x11-1.1
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = J1_STRUCT_LEN_CALPROG - 2 - 4 - 4 - J1_STRUCT_LEN_DATE - 2 - 2)]
            public byte[] free;
            public float CalCncGas2;
            public float CalCncGas1;
            public DATE Date;
            public ushort numPnt; //from 1
            public e_CALIBCMD calibCmd; //1-calibration start, 0-no calibration
            public e_CALIBCMD UICalibCommand { get { return this.calibCmd; } }
            public ushort UIPointToCalib { get { return this.numPnt; } }
        }

        //********************************************************************************************************//
        [StructLayout(LayoutKind.Sequential, Pack = 1, Size = J1_STRUCT_LEN_MEASURE)]
        public struct MEASURE
        {
            public ushort version;		// Version 1.0 -> 0x10 (1.0)
            // array (pls see FORM_MODEL in StateMachine.c)
            // form_100%LEL: (Q.CH4 ind, 0 CH4 ind, 19.5 O2 ind, IR dual all ind, UNDEFINED)
            // form_5%vol: (Q.CH4 ind, 0 CH4 ind, 19.5% O2 ind, 19.5 NC,  UNDEFINED)
            // form_O2: (20.9 O2 ind, 19.5 NC, UNDEFINED)
            // form_CH4_only: (0 CH4 ind,  UNDEFINED)
            // form_CO2: (0 CO2 ind, UNDEFINED)
            // form_CO: (0 CO ind, UNDEFINED) 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public float[] SenseTcompInter;
            public ushort SenseIndexGasPrinc;
            public e_UNIT unit;
            public e_ERROR_STATUS StatusError; // Overrange=0, RangeMax=1, Range100=2, Range20=3,  TooLow=5, Zero_error=6, RangeEqualMax=7
            public e_MEASURE_STATUS StatusMeasure;
            public short resol;
            public float Tntc;
            public float Vs;
            public float Ia;
            public float Is;
            public float Cnc;
            public string UISenseIndexGasPrinc => SenseIndexGasPrinc.ToString();
            public string UIUnit => unit.ToString();
            public string UIStatusError => StatusError.ToString();
            public string UIStatusMeasure => StatusMeasure.ToString();
            public string UIResol => resol.ToString();
            public string UITntc => Tntc.ToString();
            public string UIVs => Vs.ToString();
            public string UIIa => Ia.ToString();
            public string UIIs => Is.ToString();
            public string UICnc => Cnc.ToString();
        }
    }
}
