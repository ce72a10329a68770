/*
 * Wraps an INFOSERVICE struct of six text rows with the same pattern as Headers: string properties
 * read and write the fixed row fields, and ISerializable keeps the whole struct as one byte array
 * under "value", which the serialization constructor parses back. Copy creates a separate instance
 * from the raw bytes.
 */
using EllaLio.Core.Data.Utils;
using System;
using System.Runtime.Serialization;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core.Data.Analyzer
{
    [Serializable]

    public class InfoService : VComBindable, ISerializable
    {
        private INFOSERVICE _infoService;

        /// <summary>
        /// Public, unlike in Headers; it leaves _infoService at its default value instead of
        /// parsing bytes.
        /// </summary>
        public InfoService() { }
        public InfoService(byte[] rawData) => this._infoService = FromRawByte<INFOSERVICE>(rawData);

        /// <summary>
        /// Must read the same "value" key and layout that GetObjectData writes.
        /// </summary>
        public InfoService(SerializationInfo info, StreamingContext ctxt)
        {
            var bytes = (byte[])info.GetValue("value", typeof(byte[]));
            this._infoService = FromRawByte<INFOSERVICE>(bytes);
        }

        /// <summary>
        /// Setters write through SetString4Class with a 255 limit; no checksum is recomputed.
        /// </summary>
        public string Row0 { get => this._infoService.row_0.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_0, 255); }
        public string Row1 { get => this._infoService.row_1.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_1, 255); }
        public string Row2 { get => this._infoService.row_2.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_2, 255); }
        public string Row3 { get => this._infoService.row_3.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_3, 255); }
        public string Row4 { get => this._infoService.row_4.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_4, 255); }
        public string Row5 { get => this._infoService.row_5.GetString4Class(); set => HexUtils.SetString4Class(value, this._infoService.row_5, 255); }

        /// <summary>
        /// The copy is parsed from this instance's raw bytes, so it holds its own struct field.
        /// </summary>
        public InfoService Copy() => new InfoService(ToRawByte());
        public byte[] ToRawByte() => ToRawByte(_infoService);

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) => info.AddValue("value", ToRawByte());
    }
}
