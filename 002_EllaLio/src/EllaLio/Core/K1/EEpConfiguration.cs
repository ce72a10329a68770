/*
 * Holds three marshaled record wrappers and a set of marshaling experiments. EEpConfiguration and
 * EEpLogo each wrap one K1DataStructs struct and convert it to and from bytes through the
 * VComBindable helpers. EEpLogo can also build its record from a text file that holds the logo
 * dimensions and hex pixel data, then seal it with a CRC. EEpConfigurationTests only logs what
 * happens when sample structs are serialized, read back into a different layout, or read from a
 * zeroed unmanaged buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Globalization;
using System.Runtime.InteropServices;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Communication;
using MITEVEX.Lang;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.K1
{
    public class EEpConfiguration : VComBindable
    {
        K1DataStructs.EEPCONFIGURATION _Instance = new K1DataStructs.EEPCONFIGURATION();
        
        /// <summary>
        /// The setter replaces the whole struct, and ToRawByte serializes whatever was last
        /// assigned.
        /// </summary>
        public K1DataStructs.EEPCONFIGURATION Instance { get => _Instance; set => _Instance = value ; }

        

        public EEpConfiguration Copy()
        {
            // Copies by serializing to bytes and parsing them back into a new wrapper.
            return new EEpConfiguration(ToRawByte(_Instance));
        }

        #region Constructors

        public EEpConfiguration(byte[] rawData)
        {
            _Instance = FromRawByte<K1DataStructs.EEPCONFIGURATION>(rawData);
        }

        public byte[] ToRawByte()
        {
            return ToRawByte(_Instance);
        }
        #endregion
    }


    public class EEpConfigurationTests : VComBindable
    {
        K1DataStructs.EEPCONFIGURATION _Instance = new K1DataStructs.EEPCONFIGURATION();

        public K1DataStructs.EEPCONFIGURATION Instance { get => _Instance; set => _Instance = value; }

        /// <summary>
        /// Returns an EEpConfiguration, not an EEpConfigurationTests, built from this instance's
        /// bytes.
        /// </summary>
        public EEpConfiguration Copy()
        {
            return new EEpConfiguration(ToRawByte(_Instance));
        }

        /// <summary>
        /// Copies a zero-filled buffer of T's marshaled size into unmanaged memory, reads a T back
        /// from it, and logs the size, the type and the result. An exception is logged, not thrown,
        /// and the finally block frees the buffer on every path.
        /// </summary>
        public void Tester<T>()
        {
            int j = Marshal.SizeOf<T>();
            int i = j;
            byte[] bytes = new byte[j];

            //Allocate Memory
            IntPtr intptr = Marshal.AllocHGlobal(i);
            try
            {
                Marshal.Copy(bytes, 0, intptr, i);
                Logger.E("i = " + i.ToString() + " typeof(T) = " + typeof(T).ToString() , null, "EEpConfiguration");
                T returnObject = Marshal.PtrToStructure<T>(intptr);
                Logger.E("returnObject = " + returnObject?.ToString(), null, "EEpConfiguration");
            }
            catch (Exception e)
            {
                Logger.E("testing marshal ", e, "EEpConfiguration");
            }
            finally
            {
                Logger.E("end of tester ", null, "EEpConfiguration");
                Marshal.FreeHGlobal(intptr);
            }                
        }
        #region Constructors

        /// <summary>
        /// With Pack = 1 there is no padding, so the struct is 1 + 16×4 + 10×4 = 105 bytes.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack = 1)]
        public struct BUGARRAY
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public float[] refO2;
            public float ratio;
            public float ratio1;
            public float ratio2;
            public float ratio3;
            public float ratio4;
            public float ratio5;
            public float ratio6;
            public float ratio7;
            public float ratio8;
            public float ratio9;

            
            public BUGARRAY(byte i )
            {
                rSet = i;

                refO2 = new float[16];
                refO2[0] = 1.2f;
                refO2[1] = 2.3f;
                refO2[2] = 3.4f;
                refO2[3] = 4f;
                refO2[4] = 5f;
                refO2[5] = 6f;
                refO2[6] = 7f;
                refO2[7] = 8f;
                refO2[8] = 9f;
                refO2[9] = 0f;
                refO2[10] = 1f;
                refO2[11] = 2f;
                refO2[12] = 3f;
                refO2[13] = 4f;
                refO2[14] = 5f;
                refO2[15] = 6f;

                ratio = 2f;
                ratio1 = 2f;
                ratio2 = 2f;
                ratio3 = 2f;
                ratio4 = 2f;
                ratio5 = 2f;
                ratio6 = 2f;
                ratio7 = 2f;
                ratio8 = 2f;
                ratio9 = 33.34567f;
            }
        }

        /// <summary>
        /// Matches BUGARRAY up to ratio8, but ratio9 is a 16-float array, giving 1 + 64 + 36 + 64 =
        /// 165 bytes. BUGARRAY's single ratio9 float lines up with the first element of this array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BUGAFLOAT
        {
            public byte rSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public float[] refO2;
            public float ratio;
            public float ratio1;
            public float ratio2;
            public float ratio3;
            public float ratio4;
            public float ratio5;
            public float ratio6;
            public float ratio7;
            public float ratio8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public float[] ratio9;


            public BUGAFLOAT(byte i)
            {
                rSet = i;

                refO2 = new float[16];
                refO2[0] = 1.2f;
                refO2[1] = 2.3f;
                refO2[2] = 3.4f;
                refO2[3] = 4f;
                refO2[4] = 5f;
                refO2[5] = 6f;
                refO2[6] = 7f;
                refO2[7] = 8f;
                refO2[8] = 9f;
                refO2[9] = 0f;
                refO2[10] = 1f;
                refO2[11] = 2f;
                refO2[12] = 3f;
                refO2[13] = 4f;
                refO2[14] = 5f;
                refO2[15] = 6f;

                ratio = 2f;
                ratio1 = 2f;
                ratio2 = 2f;
                ratio3 = 2f;
                ratio4 = 2f;
                ratio5 = 2f;
                ratio6 = 2f;
                ratio7 = 2f;
                ratio8 = 2f;
                ratio9 = new float[]{ 33.34567f };
            }
        }

        /// <summary>
        /// Packed to 1 + 8 + 2 + 4 + 4 + 3 + 4 = 26 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECORD
        {
            public byte tag_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public float[] refO2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_0;

            public int number_prev;
            public int number_next;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] free_1;
            public int reserved;
        }

        /// <summary>
        /// Same 26-byte size and field offsets as RECORD, but number_prev and number_next are
        /// one-element float arrays instead of ints, so the same 4 bytes are read as a float.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REFORD
        {
            public byte tag_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public float[] refO2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] free_0;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] number_prev;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public float[] number_next;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] free_1;
            public int reserved;
        }

        /// <summary>
        /// rawData is not used. The constructor builds a BUGAFLOAT, serializes and logs it, parses
        /// those 165 bytes as the 105-byte BUGARRAY, and serializes an empty EEPCFGANALYSIS. Every
        /// result is discarded, and any exception is caught and logged.
        /// </summary>
        public EEpConfigurationTests(byte[] rawData)
        {
            try
            {
                BUGAFLOAT bf = new BUGAFLOAT(4);

                byte[] bbf = ToRawByte(bf);
                string i = Utility.Stringify(ToRawByte(bf));
                Logger.E("BUGAFLOAT = " + i, null, "EEpConfiguration");

                BUGARRAY br = FromRawByte<BUGARRAY>(bbf);
                K1DataStructs.EEPCFGANALYSIS cfgAnal = new K1DataStructs.EEPCFGANALYSIS();
                string x = Utility.Stringify(ToRawByte(cfgAnal));

            }catch(Exception e)
            {
                Logger.E("TESTS THAT FAILED " + e, null, "EEpConfiguration");
            }
        }
        #endregion        
    }


    public class EEpLogo : VComBindable
    {
        private K1DataStructs.EEPLOGO d = new K1DataStructs.EEPLOGO();

        public EEpLogo (string pathToSymFile)
        {
            string sourceFile = File.ReadAllText(pathToSymFile);
            // The dimensions come from the text between _eepromLogoDim and _eepromLogoStreamData.
            // Its first brace pair must hold two comma-separated decimal bytes, so { 128, 64 }
            // gives x = 128 and y = 64. If a marker is missing, IndexOf returns -1 and the next
            // Substring or Remove throws.
            int start = sourceFile.IndexOf("_eepromLogoDim");
            sourceFile = sourceFile.Substring(start);
            int end = sourceFile.IndexOf("_eepromLogoStreamData");
            string logGeo = sourceFile.Remove(end);
            logGeo = logGeo.Substring(logGeo.IndexOf('{'), logGeo.IndexOf('}') - logGeo.IndexOf('{')).Trim(new char[] { '{', '}' });
            byte xLogoDim = byte.Parse(logGeo.Split(',')[0].Trim());
            byte yLogoDim = byte.Parse(logGeo.Split(',')[1].Trim());

            sourceFile = sourceFile.Substring(end);
            start = sourceFile.IndexOf("_eepromLogoStreamData");
            // Takes the first brace block after _eepromLogoStreamData, ending at its first closing
            // brace.
            sourceFile = sourceFile.Substring(sourceFile.IndexOf('{', start), sourceFile.IndexOf('}', start) - sourceFile.IndexOf('{', start)).Trim(new char[] { '{', '}',',' });

            // Once newlines, 0x prefixes, commas, braces and spaces are removed, only tabs
            // separate the values, so the data must be tab-delimited. For example, tab 0x1F comma
            // tab 0xA0 yields 1F and A0, while values separated only by spaces would merge into
            // one token that fails to parse as a byte.
            sourceFile = new System.Text.RegularExpressions.Regex("\\n").Replace(sourceFile, "");
            sourceFile = sourceFile.Replace("0x", "");
            sourceFile = sourceFile.Replace(",", "");
            sourceFile = sourceFile.Replace("{", "");
            sourceFile = sourceFile.Replace("}", "");
            sourceFile = sourceFile.Replace(" ", "");

            string[] hexLogData = sourceFile.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // The logo area holds 2048 bytes; shorter data leaves the remaining bytes at 0, not
            // 0xFF.
            if (hexLogData.Length > 2048) throw new Exception ("EEpLogo::Effective logo Data Lenght > 2048 = "+hexLogData.Length.ToString());
            byte[] logoData = new byte[2048];
            for (int i = 0; i < hexLogData.Length; i++)
            {
                logoData[i] = byte.Parse(hexLogData[i], System.Globalization.NumberStyles.HexNumber);
            }
            
            // Starts from an all-0xFF image and then sets each header field explicitly. UpdateCRC
            // comes last so the checksum covers the final values.
            byte[] temp = new byte[Marshal.SizeOf(typeof(K1DataStructs.EEPLOGO))];
            for (int i = 0; i < temp.Length; i++) temp[i] = 0xFF;
            _setInstance(temp);
            d.version = K1Constants.EEPLOGO_VERSION;
            d.initialized = K1Constants.PATTERN;
            d.logoDimX = xLogoDim;
            d.logoDimY = yLogoDim;
            d.logo = logoData;
            d.snFamily = 0;
            d.text = new K1DataStructs.EEPLOGOTEXT();
            d.dealer = DEALER_ENUM.DEALER_GALRELIA;
            d.mode = LogoModeEnum.LOGO_MODE_OFF;
            d.status = 0;
            UpdateCRC();

        }

        private void _setInstance(byte[] gq)
        {
            d = FromRawByte<K1DataStructs.EEPLOGO>(gq);
        }

        public EEpLogo(byte[] rawData)
        {
            // With null, the default struct from the field initializer is kept. Any stored crc16
            // is taken as it is and not rechecked.
            if(rawData != null)_setInstance(rawData);
        }

        public byte[] ToRawByte()
        {
            return ToRawByte(d);
        }

        private void UpdateCRC()
        {
            // Hashes every byte except the last two, seeded with CRC_FLASH_DATA rather than the
            // FLEX_ID_PSW that EEpCalSenCalib uses.
            byte[] b = new byte[Marshal.SizeOf<K1DataStructs.EEPLOGO>(d) - 2];
            Array.Copy(ToRawByte(), 0, b, 0, b.Length);
            d.crc16 = CommunicationUtils.CalcCRC(b, CommunicationUtils.CRC_FLASH_DATA);
        }
    }
}
