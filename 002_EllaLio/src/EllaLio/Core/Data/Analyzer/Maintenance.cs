using MITEVEX.VCom;
using EllaLio.Core.Data.Utils;
using System;

namespace EllaLio.Core.Data.Analyzer
{
    /// <summary>
    /// This class represents the information regarding the maintenance(last checked date, last worked hours, number of printed rows)
    /// </summary>
    public class Maintenance : VComBindable
    {
        private DataStructs.MAINTENANCE attributes;

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="rawData"></param>
        public Maintenance(byte[] rawData)
        {
            attributes = this.FromRawByte<DataStructs.MAINTENANCE>(rawData);
        }

        /// <summary>
        /// Soft version
        /// </summary>
        public byte Pattern { get => attributes.pattern; set => attributes.pattern = value; }

        /// <summary>
        /// Hardware version
        /// </summary>
        public byte Version { get => attributes.version; set => attributes.version = value; }

        /// <summary>
        /// Raw memory value returned by WDT_GetMemoryOk
        /// </summary>
        public UInt16 MemoryOK { get => attributes.memory_ok; set => attributes.memory_ok = value; }

        /// <summary>
        /// Full hours of work
        /// </summary>
        public int WorkTime { get => attributes.work_time; set => attributes.work_time = value; }

        /// <summary>
        /// Number of printed rows
        /// </summary>
        public int PrinterRows { get => attributes.printer_step; set => attributes.printer_step = value; }

        /// <summary>
        /// Form WatchDog is enabled : 0xFFFF else 0x0000
        /// </summary>
        public UInt16 WdtForm { get => attributes.wdt_form; set => attributes.wdt_form = value; }

        /// <summary>
        /// Command WatchDog is enabled : 0xFFFF else 0x0000
        /// </summary>
        public UInt16 WdtCmd { get => attributes.wdt_cmd; set => attributes.wdt_cmd = value; }

        /// <summary>
        /// State of WatchDog (see WDT_state_t enumerate )
        /// </summary>
        public byte WdtState { get => attributes.wdt_state; set => attributes.wdt_state = value; }

        /// <summary>
        /// Last service date
        /// </summary>
        public DataStructs.DATE Date { get => attributes.date; set => attributes.date = value; }

        /// <summary>
        /// If appears a new maintenance service need, is REMINDER_EVAL else FAST word
        /// </summary>
        public byte Reminder { get => attributes.reminder; set => attributes.reminder = value; }

        /// <summary>
        /// Not used
        /// </summary>
        public byte Notice { get => attributes.notice; set => attributes.notice = value; }

        /// <summary>
        /// Day for last service date
        /// </summary>
        public byte Day { get => attributes.date.day; set => attributes.date.day = value; }

        /// <summary>
        /// Monthe for last service date
        /// </summary>
        public byte Month { get => attributes.date.mth; set => attributes.date.mth = value; }

        /// <summary>
        /// Year for last service date
        /// </summary>
        public byte Year { get => attributes.date.yer; set => attributes.date.yer = value; }

        /// <summary>
        /// Information for identify the device
        /// </summary>
        public DataStructs.IDN_ZIV_CODE ZIV { get => attributes.ziv_code; set => attributes.ziv_code = value; }

        /// <summary>
        /// Id of the device manufacturer
        /// </summary>
        public string IDNumberManufacturer
        {
            get => HexUtils.GetString4Class(attributes.ziv_code.idn_manuf); set => HexUtils.SetString4Class(value, attributes.ziv_code.idn_manuf, 255); }

        /// <summary>
        /// Product code of the device
        /// </summary>
        public string IDNumberProdCode
        {
            get => HexUtils.GetString4Class(attributes.ziv_code.idn_prod_code); set => HexUtils.SetString4Class(value, attributes.ziv_code.idn_prod_code, 255); }

        /// <summary>
        /// Serial number of the device
        /// </summary>
        public string IDNumberSerial
        {
            get => HexUtils.GetString4Class(attributes.ziv_code.idn_sernum); set => HexUtils.SetString4Class(value, attributes.ziv_code.idn_sernum, 255); }

        /// <summary>
        /// Used for TIEMPO_ES_WIDGET for TIEMPO_ES_PROXIMO_SERVICIO
        /// </summary>
        public int WorkTimePartial { get => attributes.work_time_partial; set => attributes.work_time_partial = value; }

        public byte[] ToRawByte()
        {
            return this.ToRawByte<DataStructs.MAINTENANCE>(attributes);
        }

        public Maintenance Copy()
        {
            return new Maintenance(ToRawByte());
        }
    }
}
