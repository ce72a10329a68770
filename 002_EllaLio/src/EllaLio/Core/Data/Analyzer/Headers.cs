/*
 * Wraps a HEADERS struct holding six text rows, turning each row field into a string on read and
 * writing strings back into it on set. ISerializable stores the whole struct as one byte array
 * under "value", and the serialization constructor parses that array back. Copy and ToRawByte both
 * go through this raw byte form; no setter here computes a checksum.
 */
using EllaLio.Core.Data.Utils;
using System;
using System.Runtime.Serialization;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core.Data.Analyzer
{
    [Serializable]
    public class Headers : VComBindable, ISerializable
    {
        private HEADERS _headers;

        private Headers() { }
        public Headers(byte[] rawData) => this._headers = FromRawByte<HEADERS>(rawData);

        /// <summary>
        /// Must read the same "value" key and byte layout that GetObjectData writes.
        /// </summary>
        public Headers(SerializationInfo info, StreamingContext ctxt)
        {
            var bytes = (byte[])info.GetValue("value", typeof(byte[]));
            this._headers = FromRawByte<HEADERS>(bytes);
        }


        /// <summary>
        /// Each setter writes into its fixed row field through SetString4Class with a 255 limit and
        /// touches nothing else.
        /// </summary>
        public string Row0 { get => this._headers.row_0.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_0, 255); }
        public string Row1 { get => this._headers.row_1.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_1, 255); }
        public string Row2 { get => this._headers.row_2.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_2, 255); }
        public string Row3 { get => this._headers.row_3.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_3, 255); }
        public string Row4 { get => this._headers.row_4.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_4, 255); }
        public string Row5 { get => this._headers.row_5.GetString4Class(); set => HexUtils.SetString4Class(value, this._headers.row_5, 255); }


        /// <summary>
        /// Builds a separate instance by parsing this one's raw bytes.
        /// </summary>
        public Headers Copy() => new Headers(ToRawByte());
        public byte[] ToRawByte() => ToRawByte(_headers);

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) => info.AddValue("value", ToRawByte());
    }  
}
