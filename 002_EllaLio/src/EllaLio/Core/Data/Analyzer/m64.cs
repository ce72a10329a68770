using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using MITEVEX.VCom;
using EllaLio.Core.Data.Utils;
using System;
using System.Linq;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// This class represents an m64 measure
    /// </summary>
    public class m64 : VComBindable
    {
        private int value;
        private int resol;
        private bool alarm;
        private MEAS_STATUS_ENUM status;
        private MEAS_TYPE_ENUM type;

        /// <summary>
        /// Create an m64 representing a decimal. ex m64FromDecimal(10.84, 2)
        /// </summary>
        /// <param name="decimalValue">representing 10.84</param>
        /// <param name="decimalPlaces">representing 2</param>
        /// <returns>An m64 from a decimal value and the precision</returns>
        public static m64 m64FromDecimal(decimal decimalValue, int decimalPlaces)
        {
            try
            {
                return new m64((int)(decimalValue * (decimal)Math.Pow(10, decimalPlaces)), -1 * decimalPlaces, false, MEAS_STATUS_ENUM.MEAS_OK, MEAS_TYPE_ENUM.TYPE_DUMMY);
            }
            catch
            {
            }

            return new m64(true);
        }

        /// <summary>
        /// Create an invalid m64
        /// </summary>
        /// <param name="error"></param>
        public m64(bool error = false)
        {
            value = 0;
            resol = 0;
            alarm = false;
            status = error ? MEAS_STATUS_ENUM.MEAS_ERR_CALC : MEAS_STATUS_ENUM.MEAS_OK;
            type = MEAS_TYPE_ENUM.TYPE_DUMMY;
        }

        /// <summary>
        /// New m64
        /// </summary>
        /// <param name="value">internal value </param>
        /// <param name="resol">power of ten for resolution (i.e.: if value=1001, resol=-3 then the value represents 1.001)</param>
        /// <param name="alarm">A status that signals a error that does not represent errors in MEAS_STATUS_ENUM</param>
        /// <param name="status">MEAS_OK to indicate it was produce by a measure. Any other value indicates a specific error with a measure</param>
        /// <param name="type">A type for the m64 to distinguish between diffrent measures</param>
        public m64(int value, int resol, bool alarm, MEAS_STATUS_ENUM status, MEAS_TYPE_ENUM type)
        {
            this.value = value;
            this.resol = resol;
            this.alarm = alarm;
            this.status = status;
            this.type = type;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="m64Value"></param>
        public m64(DataStructs.M64RAW m64Value)
        {
            value = m64Value.value;

            // the value is stored as a 29 bit signed value, so propagate the sign (bit 28)
            if ((value & 0x10000000) != 0)
            {
                value = (int)(0xE0000000 | value);
            }

            resol = (int)(m64Value.flags & 0x1F);
            // for a 5 bit signed value negative values are converted to, so propagate the sign (bit 5)
            if ((resol & 0x10) != 0) // (0001 0000)
            {
                resol = (int)(0xFFFFFFE0 | resol);
            }

            alarm = m64Value.Alarmed;
            status = (MEAS_STATUS_ENUM)(((m64Value.flags & 0xFFFC0000) >> 18) & 0x3F);
            type = (MEAS_TYPE_ENUM)((m64Value.flags & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="val"></param>
        public m64(m64 val)
        {
            if (val != null)
            {
                DataStructs.M64RAW temp = val.ToM64RAW();

                value = temp.value;

                // the value is stored as a 29 bit signed value, so propagate the sign (bit 28)
                if ((value & 0x10000000) != 0)
                {
                    value = (int)(0xE0000000 | value);
                }

                resol = (int)(temp.flags & 0x1F);
                // for a 5 bit signed value negative values are converted to, so propagate the sign (bit 5)
                if ((resol & 0x10) != 0) // (0001 0000)
                {
                    resol = (int)(0xFFFFFFE0 | resol);
                }

                alarm = ((temp.flags & 0x020) >> 5) == 1;
                status = (MEAS_STATUS_ENUM)(((temp.flags & 0xFFFC0000) >> 18) & 0x3F);
                type = (MEAS_TYPE_ENUM)((temp.flags & 0xFF000000) >> 24);
            }
        }

        /// <summary>
        /// Parse a byte array into an m64 value
        /// </summary>
        /// <param name="rawData"></param>
        public m64(byte[] rawData)
        {
            DataStructs.M64RAW temp = this.FromRawByte<DataStructs.M64RAW>(rawData);

            value = temp.value;

            // the value is stored as a 29 bit signed value, so propagate the sign (bit 28)
            if ((value & 0x10000000) != 0)
            {
                value = (int)(0xE0000000 | value);
            }

            resol = (int)(temp.flags & 0x1F);
            // for a 5 bit signed value negative values are converted to, so propagate the sign (bit 5)
            if ((resol & 0x10) != 0) // (0001 0000)
            {
                resol = (int)(0xFFFFFFE0 | resol);
            }

            alarm = ((temp.flags & 0x020) >> 5) == 1;
            status = (MEAS_STATUS_ENUM)(((temp.flags & 0xFFFC0000) >> 18) & 0x3F);
            type = (MEAS_TYPE_ENUM)((temp.flags & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Мake of the filling m64.
        /// </summary>
        /// <param name="dValue"></param>
        /// <param name="reference">Used to initialize alarm, status, type</param>
        public m64(decimal dValue, m64 reference)
            : this(reference)
        {
            SetDecimal(dValue);
        }

        /// <summary>
        /// Status of the measurement
        /// </summary>
        public MEAS_STATUS_ENUM Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Internal value
        /// </summary>
        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
        /// <summary>
        /// Resolution (i.e. value = 1001, resol = -3 represents 1.001)
        /// </summary>
        public int Resol
        {
            get
            {
                return resol;
            }
            set
            {
                resol = value;
            }
        }

        /// <summary>
        /// Device identifier
        /// </summary>
        public MEAS_TYPE_ENUM Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// General alarm (if a measure is in MEAS_LIM_SUP or MEAS_LIM_INF must be true even if status does not reports any error/limits)
        /// </summary>
        public bool Alarm
        {
            get
            {
                switch (Status)
                {
                    case MEAS_STATUS_ENUM.MEAS_NO_MEAS:
                        return false;
                }

                switch (Type)
                {
                    case MEAS_TYPE_ENUM.TYPE_DUMMY:
                        return false;
                }

                return alarm;
            }
            set
            {
                alarm = value;
            }
        }

        /// <summary>
        /// Returns the decimal representation of the m64 class
        /// </summary>
        /// <returns></returns>
        public decimal ToDecimal()
        {
            return value * (decimal)Math.Pow(10, resol);
        }

        /// <summary>
        /// Returns the decimal representation of the m64 class
        /// </summary>
        /// <returns></returns>
        public decimal ToDecimal(int res)
        {
            return value * (decimal)Math.Pow(10, res);
        }

        /// <summary>
        /// Sets the m64 value from a decimal value
        /// </summary>
        /// <param name="dec"></param>
        public void SetDecimal(decimal dec)
        {
            switch (Status)
            {
                case MEAS_STATUS_ENUM.MEAS_OK:
                    if (dec > int.MaxValue)
                    {
                        Status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        Value = 0;
                    }
                    else
                    {
                        try
                        {
                            dec = RoundDecimal(dec, -resol);

                            Value = (int)Math.Round(dec * (decimal)Math.Pow(10, -resol));
                        }
                        catch (Exception)
                        {
                            Status = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                            Value = 0;
                        }
                    }
                    break;

                default:
                    Value = 0;
                    break;
            }
        }


        /// <summary>
        /// Mainly used for debugging purposes
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string val = "";

            switch (status)
            {
                case MEAS_STATUS_ENUM.MEAS_OK:
                    if (ToDecimal() < -10000)
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.m64_ERROR);
                    }
                    else
                    {
                        val = ((decimal)ToDecimal()).Stored(resol * (-1), LanguageManager.Instance.Culture.Name);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_ERR_CALC:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.m64_ERROR);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_ERR_SENS:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.ERROR_SENSOR);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_LIM_INF:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.UL_M64_LIMIT_INF);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_LIM_SUP:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.UL_M64_LIMIT_SUP);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_ABSENT:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.m64_ERROR);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_AZ_RUN:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.STRING_AUTOZERO);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_AZ_ERR:
                    {
                        val = LanguageManager.Instance.GetTranslation(SA.ERROR_AZ);
                    }
                    break;

                case MEAS_STATUS_ENUM.MEAS_NO_MEAS:
                    {
                        val = LanguageManager.Instance[(int)SV.NO_VALUE_SEVAL_LONG, false];
                    }
                    break;
            }

            return val;
        }

        /// <summary>
        /// Returns the raw representation of an m64 value
        /// </summary>
        /// <returns></returns>
        public DataStructs.M64RAW ToM64RAW()
        {
            DataStructs.M64RAW res;
            res.value = value;

            res.flags = 0;
            res.flags = (uint)(res.flags | (resol & 0x1F)); // masked for save only 5 bits of information (the resol could be negative)

            res.flags |= (uint)(((alarm ? 1 : 0) & 0x01) << 5);
            res.flags |= (((uint)status) & 0x3F) << 18;
            res.flags |= (((byte)type) & 0xFFu) << 24;

            return res;
        }


        /// <summary>
        /// Gets the status of an m64 raw value
        /// </summary>
        /// <param name="m64Value"></param>
        /// <returns>Status code</returns>
        public static MEAS_STATUS_ENUM GetM64RAWStatus(DataStructs.M64RAW m64Value)
        {
            return (MEAS_STATUS_ENUM)(((m64Value.flags & 0xFFFC0000) >> 18) & 0x3F);
        }

        /// <summary>
        /// Sets the status of an m64 raw value
        /// </summary>
        /// <param name="m64Value"></param>
        /// <returns></returns>
        public static DataStructs.M64RAW SetM64RAWStatus(DataStructs.M64RAW m64Value, MEAS_STATUS_ENUM newStatus)
        {
            m64Value.flags = (m64Value.flags & ~(0x3Fu << 18)) | ((((uint)newStatus) & 0x3F) << 18);

            return m64Value;
        }

        /// <summary>
        /// Gets the type of an m64 raw value
        /// </summary>
        /// <param name="m64Value"></param>
        /// <returns>Type code</returns>
        public static MEAS_TYPE_ENUM GetM64RAWType(DataStructs.M64RAW m64Value)
        {
            return (MEAS_TYPE_ENUM)((m64Value.flags & 0xFF000000) >> 24);
        }

        private decimal RoundDecimal(decimal val, int prec)
        {
            decimal roundValue = val * Convert.ToDecimal(Math.Pow(10, prec + 1));
            val = roundValue;

            int lastDigit = Convert.ToInt32(decimal.Floor(val) - decimal.Floor(val / 10) * 10);
            val = decimal.Floor(val / 10);

            if (lastDigit >= 5)
            {
                val = val + 1;
            }

            val = val / Convert.ToDecimal(Math.Pow(10, prec));
            return val;
        }
    }

}
