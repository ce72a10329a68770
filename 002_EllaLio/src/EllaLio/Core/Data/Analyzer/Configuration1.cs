/*
 * Holds a CONFIGURATION_1 struct that the inherited FromRawByte helper fills from a byte array and
 * ToRawByte turns back into bytes. Construction, Copy and serialization all pass through that byte
 * form, and the bytes are stored under the key "data". Logo and the splash screen row accessors
 * edit the struct held in the field. The static helpers pack and unpack the alignment bits kept in
 * each row's pos.
 */
namespace EllaLio.Core.Data.Analyzer
{
    using System;
    using static EllaLio.Core.Data.Analyzer.DataStructs;
    using System.Runtime.Serialization;

    /// <summary>
    /// Configuration1.
    /// </summary>
    [Serializable]
    public class Configuration1 : VComBindable, ISerializable
    {
        /// <summary>
        /// Attr1.
        /// </summary>
        private CONFIGURATION_1 attr1;

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration1"/> class.
        /// </summary>
        /// <param name="rawData">rawData.</param>
        public Configuration1(Byte[] rawData)
        {
            this.attr1 = this.FromRawByte<CONFIGURATION_1>(rawData);
        }

        /// <summary>
        /// Reads the "data" entry that GetObjectData writes, so the two keys must stay identical.
        /// </summary>
        public Configuration1(SerializationInfo info, StreamingContext ctxt)
        {
            var raw = (byte[])info.GetValue("data", typeof(byte[]));
            this.attr1 = this.FromRawByte<CONFIGURATION_1>(raw);
        }

        public byte Logo
        {
            get
            {
                return this.attr1.logo;
            }

            set
            {
                this.attr1.logo = value;
            }
        }

        public Byte[] ToRawByte()
        {
            return this.ToRawByte(this.attr1);
        }

        public Configuration1 Copy()
        {
            // Builds the new instance from the current byte form, the same path that
            // deserialization takes.
            return new Configuration1(this.ToRawByte());
        }

        public SPLASHSCREEN_ROW_T GetSplashScreenRowT(int index)
        {
            // A null row array, or an index at or beyond its length, returns a default row; the
            // setter below ignores the same cases.
            return (this.attr1.splashscreen_r != null && index < this.attr1.splashscreen_r.Length) ? this.attr1.splashscreen_r[index] : default(SPLASHSCREEN_ROW_T);
        }

        public void SetSplashScreenRowT(int index, SPLASHSCREEN_ROW_T row)
        {
            if (this.attr1.splashscreen_r != null && index < this.attr1.splashscreen_r.Length)
                this.attr1.splashscreen_r[index] = row;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("data", this.ToRawByte());
        }

        public static int GetHorizontalAlignment(SPLASHSCREEN_ROW_T row)
        {
            // Horizontal alignment is the two low bits of pos, and the pattern 3 falls back to 0.
            // For example, pos 0x06 gives 0x06 & 0x03 = 2.
            switch (row.pos & 0x03)
            {
                case 0:
                    return 0;

                case 1:
                    return 1;

                case 2:
                    return 2;

                default:
                    return 0;
            }
        }

        public static int GetVerticalAlignment(SPLASHSCREEN_ROW_T row)
        {
            // Vertical alignment is bits 2 and 3. Only 0, 4 and 0x0c are recognised, so 0x08 falls
            // back to 0, while pos 0x06 gives 4, which is read as 1.
            switch (row.pos & 0x0c)
            {
                case 0:
                    return 0;

                case 4:
                    return 1;

                case 0x0c:
                    return 2;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of the two readers, except that an h or v outside 0 to 2 becomes 2 rather than
        /// 0. GetPos(1, 2) = 1 | 0x0c = 0x0d, which decodes back to 1 and 2.
        /// </summary>
        public static int GetPos(int h, int v)
        {
            int horizontal;
            int vertical;

            switch (h)
            {
                case 0:
                    horizontal = 0;
                    break;

                case 1:
                    horizontal = 1;
                    break;

                case 2:
                    horizontal = 2;
                    break;

                default:
                    horizontal = 2;
                    break;
            }

            switch (v)
            {
                case 0:
                    vertical = 0;
                    break;

                case 1:
                    vertical = 4;
                    break;

                case 2:
                    vertical = 0x0c;
                    break;

                default:
                    vertical = 0x0c;
                    break;
            }

            return horizontal | vertical;
        }
    }
}
