/*
 * Gives named get and set access to the fields of a DataStructs.SENSOR_ID record held in one
 * private field. The constructor takes the record by reference and assigns it to that field. Each
 * property then reads or writes one field of the stored record directly, with no checks or
 * conversions. Sensor builds one of these from its parsed record and turns the raw values into
 * display text, so defaults, date offsets and invalid-value rules belong there, not here.
 */
using System;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Thin accessor layer over one sensor identity record; the class holds no state besides that
    /// record.
    /// </summary>
    public class SensorID
    {
        #region Members

        /// <summary>
        /// Every property below reads or writes a field of this record and of no other storage.
        /// </summary>
        DataStructs.SENSOR_ID rawData;

        /// <summary>
        /// 
        /// </summary>
        public SensorID(ref DataStructs.SENSOR_ID i)
        {
            // Assigns the record passed by reference to the field; the properties use that stored
            // record from then on.
            rawData = i;
        }
        #endregion



        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public byte[] Firm
        {
            get
            {
                // Returns the stored byte array itself, so a caller that changes its elements
                // changes the record's firm bytes.
                return rawData.firm;
            }
            set
            {
                rawData.firm = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public SENS_NAME_ENUM SensorName
        {
            get
            {
                // Sensor turns this value into the display name, checks it for the CO ambient
                // sensor types and uses its numeric value as an index into its range and unit
                // tables.
                return rawData.sensor_name;
            }
            set
            {
                rawData.sensor_name = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte SensorRevision
        {
            get
            {
                return rawData.sensor_revision;
            }
            set
            {
                rawData.sensor_revision = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 DateCode
        {
            get
            {
                return rawData.date_code;
            }
            set
            {
                rawData.date_code = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte HWRevision
        {
            get
            {
                return rawData.hw_revision;
            }
            set
            {
                rawData.hw_revision = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public SENS_TABLE_TYPE_ENUM TableType
        {
            get
            {
                return rawData.table_type;
            }
            set
            {
                rawData.table_type = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 SernumManufact
        {
            get
            {
                return rawData.serNumManuf;
            }
            set
            {
                rawData.serNumManuf = value;
            }
        }

        /// <summary>
        /// Day of manufacturing
        /// </summary>
        public byte Day
        {
            get
            {
                // Raw day byte; a bad value is kept here as is, and only Sensor's date text
                // replaces it with a default.
                return rawData.day;
            }
            set
            {
                rawData.day = value;
            }
        }

        /// <summary>
        /// Month of manufacturing
        /// </summary>
        public byte Month
        {
            get
            {
                return rawData.month;
            }
            set
            {
                rawData.month = value;
            }
        }


        /// <summary>
        /// Year of manufacturing
        /// </summary>
        public byte Year
        {
            get
            {
                // Years after 2000; Sensor adds 2000 before building a date.
                return rawData.year;
            }
            set
            {
                rawData.year = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public SENS_GAS_TYPE_ENUM Gas
        {
            get
            {
                return rawData.gas;
            }
            set
            {
                rawData.gas = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 AdcSenZero
        {
            get
            {
                return rawData.AdcSenZero;
            }
            set
            {
                rawData.AdcSenZero = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 AdcSenSpan
        {
            get
            {
                return rawData.AdcSenSpan;
            }
            set
            {
                rawData.AdcSenSpan = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 AdcAuxZero
        {
            get
            {
                return rawData.AdcAuxZero;
            }
            set
            {
                rawData.AdcAuxZero = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 AdcAuxSpan
        {
            get
            {
                return rawData.AdcAuxSpan;
            }
            set
            {
                rawData.AdcAuxSpan = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte[] NdirSernum
        {
            get
            {
                // The NDIR arrays, like Firm, are returned and set as array references, not copies
                // of the elements.
                return rawData.ndir_sernum;
            }
            set
            {
                rawData.ndir_sernum = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte[] NdirHWRev
        {
            get
            {
                return rawData.ndir_hw_rev;
            }
            set
            {
                rawData.ndir_hw_rev = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 SernumGalrelia
        {
            get
            {
                // Stored as is; Sensor shows 0 and values of at least Int32.MaxValue as the
                // default text.
                return rawData.serNumGalrelia;
            }
            set
            {
                rawData.serNumGalrelia = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public SENS_TABLE_ENUM TableIndex
        {
            get
            {
                return rawData.table;
            }
            set
            {
                rawData.table = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 Crc16
        {
            get
            {
                return rawData.crc16;
            }
            set
            {
                // The setter only stores the given value; nothing here computes a checksum from
                // the other fields.
                rawData.crc16 = value;
            }
        }
        #endregion
    }
}
