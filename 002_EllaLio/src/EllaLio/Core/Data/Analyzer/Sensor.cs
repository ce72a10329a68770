/*
 * Wraps one analyzer sensor record, a DataStructs.SENSOR_DATA value parsed from a byte buffer, and
 * exposes its calibration, measurement settings and identity fields as display-ready properties.
 * Identity fields are read through a SensorID built from the record's id member, so both
 * constructors parse the bytes first and wrap the id second. Serialization, deserialization and
 * Copy all pass through ToRawByte, which turns the record back into bytes. Position and statistics
 * set at run time live in separate fields, so they are not part of those bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EllaLio.Core.Data.Utils;
using System.Runtime.Serialization;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// Serializable sensor whose whole persistent state is the parsed record; the identity wrapper
    /// is rebuilt from that record in each constructor.
    /// </summary>
    [Serializable]
    public class Sensor : VComBindable, ISerializable
    {
        // ==========================================================================
        // Internal
        #region Internal 

        private DataStructs.SENSOR_DATA rawData;
        /// <summary>
        /// Wrapper over the id member of rawData; the name, serial number, date, revision and firm
        /// accessors below read through it.
        /// </summary>
        protected SensorID sensorID;

        #endregion
        // ================

        /// <summary>
        /// 
        /// </summary>
        /// <param name="rawData"></param>
        public Sensor(byte[] rawData)
        {
            // Parses the byte buffer into the record layout, and only then wraps its id, because
            // SensorID needs the parsed id member.
            this.rawData = this.FromRawByte<DataStructs.SENSOR_DATA>(rawData);
            sensorID = new SensorID(ref this.rawData.id);
        }

        /// <summary>
        /// Constructor for Deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public Sensor(SerializationInfo info, StreamingContext ctxt)
        {
            // The key "rawData" must match the one written in GetObjectData, or the bytes from
            // serialization are not found here.
            byte[] a_ = (byte[])info.GetValue("rawData", typeof(byte[]));
            this.rawData = this.FromRawByte<DataStructs.SENSOR_DATA>(a_);
            sensorID = new SensorID(ref this.rawData.id);
        }

        /// <summary>
        /// Returns the list index of the first sensor for which IsCOAmbientForAdE is true. For
        /// example, if only the third sensor matches, the result is 2.
        /// </summary>
        public static byte COAmbientSensorIndexForAde(List<Sensor> sensors) {
            // Configuration5.GAS_INVALID_INDEX is the result for a null list, an empty list or a
            // list with no match.
            byte inc = Configuration5.GAS_INVALID_INDEX;
            if (sensors != null)
            {
                for (byte i = 0; i < sensors.Count; i++) 
                {
                    if (sensors[i].IsCOAmbientForAdE) 
                    { 
                        // The method returns on the first match, so later sensors that also match
                        // are never reported.
                        return i; 
                    }
                }
            }
            return inc;
        }

        // ==========================================================================
        // Public
        #region Public

        // **********************************************
        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public DataStructs.SENSOR_CALIB SensorCalib
        {
            get
            {
                return rawData.calib_table_x_gas;
            }
            set
            {
                rawData.calib_table_x_gas = value;
            }
        }

        /// <summary>
        /// Gives a second view of the same calibration bytes: the getter reads the SENSOR_CALIB
        /// bytes as the 4-gas table layout.
        /// </summary>
        public DataStructs.SENSOR_CALIB_tab_4_gas SensorCalib4
        {
            get
            {
                return Utility.FromRawByte<DataStructs.SENSOR_CALIB_tab_4_gas>(Utility.ToRawByte(SensorCalib));
            }
            set
            {
                // The setter goes the other way: it converts the 4-gas table to bytes and lets
                // CalcCRC work on that buffer by reference before the bytes are read back as
                // SENSOR_CALIB and stored.
                byte[] tmp = Utility.ToRawByte(value);
                Communication.CommunicationUtils.CalcCRC(Communication.CommunicationUtils.FLEX_CAL_PSW, ref tmp, false);
                SensorCalib = Utility.FromRawByte<DataStructs.SENSOR_CALIB>(tmp);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DataStructs.SENSITIVITY Param
        {
            get
            {
                return rawData.param;
            }
            set
            {
                rawData.param = value;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public SENS_STATUS_ENUM Status
        {
            get
            {
                return rawData.status;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public MEAS_TYPE_ENUM Type
        {
            get
            {
                return rawData.type;
            }
            set
            {
                rawData.type = value;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public SENS_OUTPUT_ENUM Output
        {
            get
            {
                return rawData.output;
            }
            set
            {
                rawData.output = value;
            }
        }
        #endregion
        // ================

        // **********************************************
        #region Sensor ID Accessors
        //
        // All members are HEX encoded 
        //

        /// <summary>
        /// 
        /// </summary>
        public string Name
        {
            get
            {
                return DataStructsFunctions.GetSensorName(sensorID.SensorName);
            }
        }

        /// <summary>
        /// Same as Name, except that the LangConsts.NA_VALUE placeholder is replaced by
        /// LangConsts.DEFAULT_VALUE.
        /// </summary>
        public string NameOrDefault
        {
            get
            {
                return Name == LangConsts.NA_VALUE
                    ? LangConsts.DEFAULT_VALUE
                    : Name;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public SENS_NAME_ENUM NameEnum
        {
            get
            {
                return sensorID.SensorName;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 Crc16
        {
            get
            {
                return sensorID.Crc16;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string SerialNumGalrelia
        {
            get
            {
                // Zero and any value from Int32.MaxValue (2147483647) upward show as
                // LangConsts.DEFAULT_VALUE. For example, 0xFFFFFFFF shows the default, and 12345
                // shows "12345".
                return sensorID.SernumGalrelia == 0 || sensorID.SernumGalrelia >= (UInt32)Int32.MaxValue
                    ? LangConsts.DEFAULT_VALUE
                    : sensorID.SernumGalrelia.ToString();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string SerialNumManufact
        {
            get
            {
                // Same rule as the other serial number: 0 or at least 2147483647 gives the default
                // text, and anything else gives the decimal number.
                return sensorID.SernumManufact == 0 || sensorID.SernumManufact >= (UInt32)Int32.MaxValue
                    ? LangConsts.DEFAULT_VALUE
                    : sensorID.SernumManufact.ToString();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 SerialNumManufUint
        {
            get
            {
                return sensorID.SernumManufact;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte ManufDay
        {
            get
            {
                return sensorID.Day;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte ManufMonth
        {
            get
            {
                return sensorID.Month;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public byte ManufYear
        {
            get
            {
                return sensorID.Year;
            }
        }

        public string ManufacturingDate
        {
            get
            {
                try
                {
                    // The stored year byte is years after 2000, so a record with year 23, month 5,
                    // day 14 becomes 14 May 2023 in the current culture's short date format.
                    DateTime d = new DateTime(sensorID.Year + 2000, sensorID.Month, sensorID.Day);
                    return d.ToShortDateString();
                }
                catch (Exception) { }
                // An impossible date, such as month 0 or day 30 in month 2, makes the DateTime
                // constructor throw, and the exception leads here.
                return LangConsts.DEFAULT_VALUE;
            }
        }

        public string CalibrationDate
        {
            get
            {
                try
                {
                    // Same year-plus-2000 rule, but the day, month and year come from the
                    // calibration table instead of the id.
                    DateTime d = new DateTime(SensorCalib.year + 2000, SensorCalib.month, SensorCalib.day);
                    return d.ToShortDateString();
                }
                catch (Exception) { }
                return LangConsts.DEFAULT_VALUE;
            }
        }
        public DateTime CalibrationDateTime
        {
            get
            {
                try
                {
                    // Unlike CalibrationDate, an invalid calibration date returns the current time
                    // instead of a default text, so callers cannot tell a bad date from a real one
                    // by the value alone.
                    return new DateTime(SensorCalib.year + 2000, SensorCalib.month, SensorCalib.day);
                }
                catch { return DateTime.Now; }
            }
        }


        public byte CalibrationStatusPositive
        {
            get
            {
                // Inverts every bit of the calibration status and keeps the low byte, so a status
                // of 0xFE gives 0x01.
                return (byte)(~SensorCalib.status);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UInt16 Batch
        {
            get
            {
                return sensorID.DateCode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Revision
        {
            get
            {
                // A revision byte of 255 shows the short default text; HWRevision below uses the
                // full-length default for the same value.
                return sensorID.SensorRevision == 255
                    ? LangConsts.DEFAULT_VALUE_SMALL
                    : sensorID.SensorRevision.ToString();
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string HWRevision
        {
            get
            {
                return sensorID.HWRevision == 255
                    ? LangConsts.DEFAULT_VALUE
                    : sensorID.HWRevision.ToString();
            }
        }


        /// <summary>
        /// Get string?
        /// </summary>
        public string Firm
        {
            get
            {
                // The bytes are turned into text by HexUtils.GetString4Class.
                return HexUtils.GetString4Class(sensorID.Firm);
            }
            set
            {
                // Stores the ASCII bytes of the string at the string's own length; a null value
                // makes Encoding.GetBytes throw.
                sensorID.Firm = Encoding.ASCII.GetBytes(value);
            }
        }


        public bool IsCOAmbientForAdE
        {
            get
            {
                // True only for five sensor names: SENS_AACSE12, 20, 24, 25 and 26.
                // COAmbientSensorIndexForAde uses this to pick one sensor from a list.
                switch (sensorID.SensorName) {
                    case SENS_NAME_ENUM.SENS_AACSE12:
                        return true;
                    case SENS_NAME_ENUM.SENS_AACSE20:
                        return true;
                    case SENS_NAME_ENUM.SENS_AACSE24:
                        return true;
                    case SENS_NAME_ENUM.SENS_AACSE25:
                        return true;
                    case SENS_NAME_ENUM.SENS_AACSE26:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Range
        {
            get
            {
                // Stays empty if a lookup below fails.
                string text = "";
                try
                {
                    // The numeric value of the sensor name indexes two parallel static arrays of
                    // 44 entries each, ranges and units, so a name with value 1 gives "8000 ppm".
                    // The two arrays must stay aligned and in the enum's order. An index past
                    // their end throws, and the catch leaves the text empty.
                    text = Name == LangConsts.NA_VALUE
                        ? LangConsts.DEFAULT_VALUE
                        : Sensor.ranges[(byte)sensorID.SensorName] + " " + Sensor.units[(byte)sensorID.SensorName];
                }
                catch
                {
                }
                return text;
            }
        }

        public SENS_GAS_TYPE_ENUM Gas
        {
            get
            {
                return sensorID.Gas;
            }
        }
        #endregion
        // ================

        // **********************************************
        #region Analzyer Access
        //
        // From this point forward the class has no knowledge
        // of the structure of the sensor class, all list members
        // or arrays are part of DataStructs.SENSOR_DATA object.
        // This explains why there are so many accesors in Analyzer class.
        // All other methods are no more than helping them.
        // Not nice, not funny; however, this proved to find the easiest way to
        // take care of sensors in lists.
        //


        /// <summary>
        /// Same as Sensor ID most of the time
        /// </summary>
        public SENS_TABLE_TYPE_ENUM TableType
        {
            // Read and written through sensorID.
            get
            {
                return sensorID.TableType;
            }
            set
            {
                sensorID.TableType = value;
            }
        }
        #endregion
        // ================


        /// <summary>
        /// Must be used whenever we want to create a copy of this class
        /// </summary>
        /// <returns></returns>
        public byte[] ToRawByte()
        {
            // Turns the in-memory record, with any changes made through the setters, back into
            // bytes. Copy and GetObjectData both rely on this.
            return this.ToRawByte<DataStructs.SENSOR_DATA>(this.rawData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Sensor Copy()
        {
            // The new Sensor parses its own buffer, so later changes to the copy's record do not
            // reach this instance. Position and statistics are not copied.
            Sensor tmp = new Sensor(this.ToRawByte());
            return tmp;
        }

        /// <summary>
        /// Required to implement ISerializable
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Only the raw bytes are stored; the deserializing constructor rebuilds everything
            // else from them.
            info.AddValue("rawData", this.ToRawByte());
        }

        #endregion
        // ================





        // ========================

        #region Static arrays

        /// <summary>
        /// 
        /// </summary>
        static readonly int[] ranges = new int[]
        {
            25,
            8000,
            5000,
            25,
            25,
            5000,
            1000,
            20000,
            100000,
            50000,
            8000,
            200000,
            200000,
            0,
            50000,
            500,
            500000,
            250000,
            1000000,
            1000,
            500,
            500,
            500,
            50000,
            200000,
            200000,
            5000,
            25,
            25,
            25,
            500000,
            25,
            500,
            2000,
            25,
            1100000,
            5000,
            1100000,
            8000,
            1000,
            500000,
            250000,
            100000,
            5000
        };

        /// <summary>
        /// 
        /// </summary>
        static readonly string[] units = new string[]
        {
            "%",
            "ppm",
            "ppm",
            "%",
            "%",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "%",
            "%",
            "%",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "%",
            "%",
            "ppm",
            "%",
            "%",
            "%",
            "%",
            "%",
            "ppm",
            "ppm",
            "%",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm",
            "ppm"
        };

        #endregion

        #region Data Access - XCom
        
        /// <summary>
        /// Type access, might be range
        /// </summary>
        public string GasDescription
        {
            get
            {
                // The measurement type is turned into text by
                // DataStructsFunctions.MeasTypeToString, called with true.
                return DataStructsFunctions.MeasTypeToString(Type, true);
            }
        }
        #endregion

        #region Volatile data

        /// <summary>
        /// Run-time position text kept outside the record, so serialization and Copy leave it out.
        /// It starts empty.
        /// </summary>
        string position = "";
        public string PositionVolatile
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Latest statistics attached at run time; null until set, and kept outside the record like
        /// the position.
        /// </summary>
        DataStructs.STATISTIC_MEASURE? volatileStat;
        public System.Nullable<DataStructs.STATISTIC_MEASURE> StatististicsVolatile
        {
            get { return volatileStat; }
            set { volatileStat = value; }
        }

        public string PpmAcc
        {
            get
            {
                DataStructs.STATISTIC_MEASURE? mstats = StatististicsVolatile;
                // float.Equals is used because NaN.Equals(NaN) is true, whereas a == comparison
                // with NaN is always false; a NaN first accumulation value therefore gives an
                // empty string.
                if (mstats.HasValue && !mstats.Value.CncAccumulation[0].Equals(float.NaN))
                {
                    mstats = StatististicsVolatile;
                    // The first accumulation value is formatted with NumUtils.Stored, using
                    // argument 1 and the current language culture name.
                    return NumUtils.Stored(mstats.Value.CncAccumulation[0], 1, LanguageManager.Instance.Culture.Name);
                }
                return "";
            }
        }

        public string SensorLifeSeconds
        {
            get
            {
                DataStructs.STATISTIC_MEASURE? mstats = StatististicsVolatile;
                // A working time of UInt32.MaxValue counts as no value and gives an empty string,
                // as does missing statistics.
                if (mstats.HasValue && mstats.Value.working_sec != UInt32.MaxValue)
                {
                    mstats = StatististicsVolatile;
                    return mstats.Value.working_sec.ToString();
                }
                return "";
            }
        }

        public string SensorLifeFormatted
        {
            get
            {
                DataStructs.STATISTIC_MEASURE? mstats = StatististicsVolatile;
                if (mstats.HasValue && mstats.Value.working_sec != UInt32.MaxValue)
                {
                    mstats = StatististicsVolatile;
                    // Same checks as SensorLifeSeconds, but the seconds are turned into a TimeSpan
                    // first; for example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second
                    // before DateTimeUtils formats it.
                    return DateTimeUtils.TimeSpanToString(TimeSpan.FromSeconds(mstats.Value.working_sec));
                }
                return "";
            }
        }

        #endregion
    }
}
