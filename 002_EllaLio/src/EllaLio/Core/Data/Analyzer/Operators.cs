/*
 * Holds eight operator name rows in one DataStructs.OPERATOR struct that is built from raw bytes
 * and written back to them. Each Row property reads and writes its row through HexUtils, the
 * indexer maps positions 0 to 7 onto those properties, and List gathers the filled rows in order.
 * Copy and binary serialization both go through ToRawByte and FromRawByte, so a copy or a
 * deserialized object is rebuilt from the same byte image as its source.
 */
using MITEVEX.VCom;
using EllaLio.Core.Data.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// List of backdoor operators
    /// </summary>
    [Serializable]
    public class Operators : VComBindable, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// The only state of the class. Every row property reads and writes this struct, so
        /// ToRawByte captures the whole object.
        /// </summary>
        private DataStructs.OPERATOR attributes;

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="rawData"></param>
        public Operators(byte[] rawData)
        {
            attributes = this.FromRawByte<DataStructs.OPERATOR>(rawData);
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public Operators(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            // Reads the same key that GetObjectData writes. Both sides must keep using L.n_RAW, or
            // stored data will no longer round-trip.
            var raw = (byte[])info.GetValue(L.n_RAW, typeof(byte[]));
            attributes = this.FromRawByte<DataStructs.OPERATOR>(raw);
        }

        /// <summary>
        /// Iterator for each operator
        /// </summary>
        /// <param name="index">Range is from 0 to 7</param>
        /// <returns>Returns the operator for the given index</returns>
        public string this[int index]
        {
            get
            {
                // An index outside 0..7 falls to the default case and returns an empty string, so
                // it reads the same as an empty row.
                switch (index)
                {
                    case 0:
                        return Row0;

                    case 1:
                        return Row1;

                    case 2:
                        return Row2;

                    case 3:
                        return Row3;

                    case 4:
                        return Row4;

                    case 5:
                        return Row5;

                    case 6:
                        return Row6;

                    case 7:
                        return Row7;

                    default:
                        return "";
                }
            }
            set
            {
                // Setting an index outside 0..7 returns without effect and leaves every row
                // unchanged.
                switch (index)
                {
                    case 0:
                        Row0 = value;
                        break;

                    case 1:
                        Row1 = value;
                        break;

                    case 2:
                        Row2 = value;
                        break;

                    case 3:
                        Row3 = value;
                        break;

                    case 4:
                        Row4 = value;
                        break;

                    case 5:
                        Row5 = value;
                        break;

                    case 6:
                        Row6 = value;
                        break;

                    case 7:
                        Row7 = value;
                        break;

                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// The getter turns the struct's row field into a string with HexUtils.GetString4Class. The
        /// setter hands the value, that same field and 255 to HexUtils.SetString4Class.
        /// </summary>
        public string Row0 { get => HexUtils.GetString4Class(attributes.row_0); set => HexUtils.SetString4Class(value, attributes.row_0, 255); }

        public string Row1 { get => HexUtils.GetString4Class(attributes.row_1); set => HexUtils.SetString4Class(value, attributes.row_1, 255); }

        public string Row2 { get => HexUtils.GetString4Class(attributes.row_2); set => HexUtils.SetString4Class(value, attributes.row_2, 255); }

        public string Row3 { get => HexUtils.GetString4Class(attributes.row_3); set => HexUtils.SetString4Class(value, attributes.row_3, 255); }

        public string Row4 { get => HexUtils.GetString4Class(attributes.row_4); set => HexUtils.SetString4Class(value, attributes.row_4, 255); }

        public string Row5 { get => HexUtils.GetString4Class(attributes.row_5); set => HexUtils.SetString4Class(value, attributes.row_5, 255); }

        public string Row6 { get => HexUtils.GetString4Class(attributes.row_6); set => HexUtils.SetString4Class(value, attributes.row_6, 255); }

        public string Row7 { get => HexUtils.GetString4Class(attributes.row_7); set => HexUtils.SetString4Class(value, attributes.row_7, 255); }

        public List<string> List
        {
            get
            {
                // Rows are checked from 0 to 7, and only those that are not null or empty are
                // added, so list positions shift past blank rows. For example, if only rows 0 and
                // 2 are filled, the result has two items, and item 1 is Row2, not the indexer's
                // position 1.
                List<string> res = new List<string>();

                if (!String.IsNullOrEmpty(Row0))
                    res.Add(Row0);

                if (!String.IsNullOrEmpty(Row1))
                    res.Add(Row1);

                if (!String.IsNullOrEmpty(Row2))
                    res.Add(Row2);

                if (!String.IsNullOrEmpty(Row3))
                    res.Add(Row3);

                if (!String.IsNullOrEmpty(Row4))
                    res.Add(Row4);

                if (!String.IsNullOrEmpty(Row5))
                    res.Add(Row5);

                if (!String.IsNullOrEmpty(Row6))
                    res.Add(Row6);

                if (!String.IsNullOrEmpty(Row7))
                    res.Add(Row7);

                return res;
            }
        }

        public Operators Copy()
        {
            // Copies by serializing the struct to bytes and parsing them back, so the copy starts
            // from the current row values.
            return new Operators(ToRawByte());
        }

        public byte[] ToRawByte()
        {
            return this.ToRawByte<DataStructs.OPERATOR>(attributes);
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            // Stores the whole struct as one byte array, which the deserialization constructor
            // parses back with FromRawByte.
            info.AddValue(L.n_RAW, ToRawByte());
        }
    }
}
