/*
 * Converts a sensor calibration record between three forms: the struct held in d, its raw byte
 * image, and a 26-character label made of an 8-digit serial number followed by 5-bit symbols from
 * K1_LABEL_MAP. The label constructor turns the symbols back into bytes, places them in a
 * 0xFF-filled 42-byte image, and compares the CRC carried in the label with one recomputed by
 * UpdateCRC. GetEncodedLabel uses the same byte order in reverse. After any field change,
 * UpdateCRC must run before ToRawByte, as MarkForRemoval does, or the checksum no longer matches
 * the bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Communication;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.K1
{
    public class EEpCalSenCalib : VComBindable
    {
        private K1DataStructs.EEPCALSENCALIB d = new K1DataStructs.EEPCALSENCALIB();
        public uint SerialNumber { get => d.sn; set => d.sn = value; }
        public float ParA { get => d.parA; set => d.parA = value; } //slope rough correction
        public float ParB { get => d.parB; set => d.parB = value; } //slope fine correction
        public float ParC { get => d.parC; set => d.parC = value; } //offset rough correction
        public float ParD { get => d.parD; set => d.parD = value; } //offset fine correction
        public SensorCode Code { get => d.code; set => d.code = value; }
        public SensorModel Model { get => d.model; set => d.model = value; }
        public byte Status { get => d.status; set => d.status = value; }
        public byte Version { get => d.version; set => d.version = value; }
        public byte Initialized { get => d.initialized; set => d.initialized = value; }
        public UInt16 CRC { get => d.crc; set => d.crc = value; }

        #region Constructor

        public EEpCalSenCalib()
        {
            // Every field not set below keeps the 0xFF value, and the CRC stays 0xFF bytes until
            // UpdateCRC is called.
            byte[] temp = new byte[Marshal.SizeOf(typeof(K1DataStructs.EEPCALSENCALIB))];
            for (int i = 0; i < temp.Length; i++) temp[i] = 0xFF;
            _setInstance(temp);
            d.version = K1Constants.EEPCALSENCALIB_VERSION;
            d.initialized = K1Constants.PATTERN;
        }

        public EEpCalSenCalib(byte[] rawData)
        {
            _setInstance(rawData);
        }

        public EEpCalSenCalib(string tag)
        {
            // The first 8 characters are the decimal serial number; uint.Parse throws on
            // non-digits.
            uint sn = uint.Parse(tag.Remove(8)); //sn
            tag = tag.Substring(8);
            string bin_sn = "";
            for (int i = 0; i < tag.Length; i++)
            {
                // Each character becomes its index in K1_LABEL_MAP written as 5 bits, so the 18
                // symbols after the serial number give 90 bits.
                bin_sn += Convert.ToString(K1DataStructs.K1_LABEL_MAP.IndexOf(tag[i]), 2).PadLeft(5, '0');
            }
            byte[] rawData = new byte[42];
            for (int i = 0; i < rawData.Length; i++) rawData[i] = 0xFF;
            List<byte> brawData = new List<byte>();
            string buffer = "";
            for (int i = 0; i < bin_sn.Length; i++)
            {
                buffer = buffer + bin_sn[i];
                // A byte is cut every 8 bits: 90 bits give 11 bytes and the last 2 bits are
                // dropped.
                if (i > 0 && (i + 1) % 8 == 0)
                {
                    byte bufbyte = Convert.ToByte(buffer, 2);
                    brawData.Add(bufbyte);
                    buffer = "";
                }
            }
            // The first byte is discarded; GetEncodedLabel writes the constant 0x1A there. The
            // next 10 bytes go to offsets 40–41, 20–23 and 4–7 in that order. A tag that yields
            // fewer than 11 bytes throws ArgumentOutOfRangeException at one of these reads.
            brawData.RemoveAt(0);
            rawData[40] = brawData[0];
            brawData.RemoveAt(0);
            rawData[41] = brawData[0];
            brawData.RemoveAt(0); 
            rawData[20] = brawData[0];
            brawData.RemoveAt(0);
            rawData[21] = brawData[0];
            brawData.RemoveAt(0);
            rawData[22] = brawData[0];
            brawData.RemoveAt(0);
            rawData[23] = brawData[0];
            brawData.RemoveAt(0);
            for (int i = 4; i < 8; i++) rawData[i] = brawData[i - 4];
            // The serial number goes to offsets 0–3 in the byte order BitConverter uses on the
            // host.
            byte[] ssn = BitConverter.GetBytes(sn);
            rawData[0] = ssn[0];
            rawData[1] = ssn[1];
            rawData[2] = ssn[2];
            rawData[3] = ssn[3];
            rawData[24] = K1Constants.PATTERN;
            Logger.DS("EEpCalSenCalib::EEpCalSenCalib tag rawData result: ", rawData);
            _setInstance(rawData);
            // bsCRC is the CRC that came from the label bytes. UpdateCRC overwrites it with a
            // value computed from the image, so if any symbol is altered the two differ and the
            // constructor throws.
            UInt16 bsCRC = CRC;
            UpdateCRC(CommunicationUtils.FLEX_ID_PSW);
            Logger.DS("bsCRC = " + bsCRC.ToString() + " CRC = " + CRC.ToString() + " ToRawByet() ", ToRawByte());
            if (bsCRC != CRC) throw new Exception("EEpCalSenCalib::EEpCalSenCalib rawData CRC " + bsCRC.ToString() + "!= CRC VALUE " + CRC.ToString() + " instance = " + Utility.Stringify(ToRawByte()));
        }

        private void _setInstance(byte[] gp)
        {
            d = FromRawByte<K1DataStructs.EEPCALSENCALIB>(gp);
        }

        public byte[] ToRawByte()
        {
            return ToRawByte<K1DataStructs.EEPCALSENCALIB>(d);
        }

        /// <summary>
        /// CRC creator
        /// </summary>
        /// <param name="pwd">CRC initialization</param>       
        public void UpdateCRC(string pwd)
        {
            // Hashes every byte of the image except the last two, seeded with pwd; a later check
            // must use the same pwd.
            byte[] b = new byte[Marshal.SizeOf (d) - 2];
            Array.Copy(ToRawByte(), 0, b, 0, b.Length);
            d.crc = CommunicationUtils.CalcCRC(b, pwd);
        }

        public string GetEncodedLabel()
        {
            uint temp = this.SerialNumber;
            string sn = temp.ToString().PadLeft(8, '0');
            // The serial number is zero-padded to 8 digits. A longer one keeps only its first 8:
            // 123456789 becomes 12345678, which the label constructor reads back as a different
            // number.
            if (sn.Length > 8) sn = sn.Remove(8);
            string bin_data = "";
            byte[] data = this.ToRawByte();
            Logger.DS("EEpCalSenCalib::GetEncodedLabel data = ", data);
            if (data.Length != 42)
            {
                throw new Exception("EEpCalSenCalib::GetEncodedLabel rawData lenght " + data.Length.ToString() + " != 42");
            }
            // Mirrors the label constructor: a fixed lead byte, then offsets 40–41, 20–23 and
            // 4–19, giving 23 bytes or 184 bits.
            List<byte> ordering = new List<byte>();
            ordering.Add(0x1A);
            ordering.Add(data[40]);
            ordering.Add(data[41]);
            ordering.Add(data[20]);
            ordering.Add(data[21]);
            ordering.Add(data[22]);
            ordering.Add(data[23]);
            for (int i = 4; i < 20; i++)
            {
                ordering.Add(data[i]);
            }
            for (int i = 0; i < ordering.Count; i++)
            {
                bin_data += Convert.ToString(ordering[i], 2).PadLeft(8, '0');
            }
            string buffer = "";
            string buffer2 = "";
            for (int i = 0; i < bin_data.Length; i++)
            {
                buffer2 += bin_data[i];
                // One symbol is written per 5 bits. 184 bits give 36 full groups plus a final
                // 4-bit group padded with a 1, so 37 symbols.
                if (i > 0 && ((i + 1) % 5 == 0 || i == bin_data.Length - 1))
                {
                    if (buffer2.Length != 5) buffer2 = buffer2.PadRight(5, '1');
                    byte bufbyte = Convert.ToByte(buffer2, 2);
                    buffer += K1DataStructs.K1_LABEL_MAP[bufbyte];
                    buffer2 = "";
                }
            }
            // 8 digits plus 37 symbols is 45 characters, and only the first 26 are kept. The 18
            // symbols left carry 90 bits: the lead byte, offsets 40–41, 20–23 and 4–7, and 2 spare
            // bits. Offsets 8–19 therefore do not reach the label.
            return (sn + buffer).Remove(26); //in K1 labels are 26 characters alaphanumeric
        }

        public override string ToString()
        {
            return "sn: " + SerialNumber.ToString() + " Sensor Code: " + Code.ToString() + " Sensor Code: " + Model.ToString() + " Status: " + Status.ToString("X") + " Flag: " + CRC.ToString("X");
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            return d.Equals(((EEpCalSenCalib)obj).d);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion //constructors

        #region Static Methods
        /// <summary>
        /// Decodes the tag like the string constructor but returns only the first decoded byte, the
        /// one that constructor discards. It returns 0 on any exception or when the tag is too
        /// short to fill 8 bits.
        /// </summary>
        public static int PreparseLength(string tag)
        {
            try
            {
                tag = tag.Substring(8);
                string bin_sn = "";
                for (int i = 0; i < tag.Length; i++)
                {
                    bin_sn += Convert.ToString(K1DataStructs.K1_LABEL_MAP.IndexOf(tag[i]), 2).PadLeft(5, '0');
                }
                List<byte> brawData = new List<byte>();
                string buffer = "";
                for (int i = 0; i < bin_sn.Length; i++)
                {
                    buffer = buffer + bin_sn[i];
                    if (i > 0 && (i + 1) % 8 == 0)
                    {
                        return Convert.ToByte(buffer, 2);
                    }
                }
            }catch{}
            return 0;
        }

        #endregion

        public void MarkForRemoval()
        {
            Code = SensorCode.CODE_INVALID;
            // The CRC is recomputed right after the code changes, so the record's checksum still
            // matches its bytes.
            UpdateCRC(CommunicationUtils.FLEX_ID_PSW);
        }
    }
}
