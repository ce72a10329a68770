/*
 * Holds one analyzer configuration record of type K0DataStructs.CONFIGURATION_4 and exposes its
 * fields through the Configuration4 property surface. A record comes from one of three places: the
 * parameterless constructor's defaults, a raw byte array parsed by the inherited FromRawByte, or
 * .NET serialization data stored as bytes under one key. Every property reads or writes the same
 * data field, and ToRawByte turns that field back into bytes. Copy and the data-logger getters
 * work on top of this shared field, so a change made through any setter is visible to all of them.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

#nullable disable
namespace EllaLio.Core.K0.Data.Analyzer
{
  [Serializable]
  public class K0Configuration4 : Configuration4, ISerializable
  {
    /// <summary>
    /// The single backing record for the whole class. It is replaced wholesale by the byte-based
    /// constructors, and it is the only input ToRawByte, Copy and the three data-logger getters
    /// use.
    /// </summary>
    private K0DataStructs.CONFIGURATION_4 data;

    /// <summary>
    /// Builds a default record without any byte input. The listed fields are zeroed, with these
    /// exceptions: Plow_negative starts at P_PLUS, the data-logger mode starts at manual and
    /// thermal_pwr_time starts at 120. The array fields are allocated instead of being left null.
    /// </summary>
    public K0Configuration4()
    {
      this.data.version = (byte) 0;
      // Chained assignment evaluates right to left, so the single zero flows into every field
      // named on the line.
      this.data.combustible = this.data.operator_ = this.data.language_all = this.data.brightness = this.data.clock_24h = this.data.date_dmy = (byte) 0;
      this.data.buzzer = this.data.bluetooth_on = this.data.dilutor_mode = this.data.record_auto = (byte) 0;
      this.data.autozero_mode = (byte) 0;
      this.data.dilutor_thres = this.data.autozero_time = this.data.autozero_period = this.data.autoclean_time = (ushort) 0;
      this.data.altitude = (ushort) 0;
      this.data.altitude_unit = this.data.RHair = (byte) 0;
      this.data.record = (ushort) 0;
      this.data.NOx_ratio = (ushort) 0;
      // With this default, PlowNegative reads P_PLUS on a fresh instance rather than the enum's
      // zero value, unless P_PLUS happens to be zero.
      this.data.Plow_negative = DraftInletPlowNegativeEnum.P_PLUS;
      this.data.report_type = this.data.report_number = this.data.printer_type = this.data.printer_model = (byte) 0;
      // Manual mode is not matched by any case in the data-logger getters below. A fresh instance
      // therefore reports interval 0, samples 0 and unit seconds until the mode is changed.
      this.data.datalogger_mode = DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MANUAL;
      this.data.datalogger_period_DataLogger = this.data.datalogger_period_UNI10389 = this.data.datalogger_period_BImSchV = (ushort) 0;
      // The period, sample and unit arrays for the free mode each start with 16 zeroed entries.
      // The setters below can later replace them with arrays of any other length.
      this.data.datalogger_period_free = new ushort[16];
      this.data.datalogger_sample_DataLogger = this.data.datalogger_sample_UNI10389 = this.data.datalogger_sample_BImSchV = (ushort) 0;
      this.data.datalogger_sample_free = new ushort[16];
      this.data.datalogger_unit_DataLogger = this.data.datalogger_unit_UNI10389 = this.data.datalogger_unit_BImSchV = default (UNIT_TIME_ENUM);
      this.data.datalogger_unit_free = new byte[16];
      this.data.datalogger_auto_memory = this.data.datalogger_auto_print = this.data.vcom_slave_address = (byte) 0;
      this.data.vcom_protocol_version = (ushort) 0;
      this.data.tightness_type = this.data.tightness_comb = this.data.tightness_gas = (byte) 0;
      this.data.tightness_volume = (ushort) 0;
      this.data.tightness_auto_print = (byte) 0;
      this.data.tightness_stab_UNI11137 = this.data.tightness_stab_UNI7129 = this.data.tightness_stab_TRGI_100L = this.data.tightness_stab_TRGI_100_200L = (byte) 0;
      this.data.tightness_test_TRGI_200L = this.data.tightness_stab_TRGI_200L = this.data.tightness_test_TRGI_100L = this.data.tightness_test_TRGI_100_200L = (byte) 0;
      this.data.thermal_pwr_mode = this.data.thermal_pwr_type = (byte) 0;
      // This is the only numeric field with a nonzero default. A fresh ThermalPwrTime reads 120,
      // not 0.
      this.data.thermal_pwr_time = (ushort) 120;
      this.data.report_datetime = (byte) 0;
      this.data.tightness_test_NFDTU = this.data.tightness_stab_NFDTU = (byte) 0;
      // The 96-byte free_4 array is created zero-filled and has no property here, so nothing in
      // this class changes its contents after construction.
      this.data.free_4 = new byte[96];
    }

    /// <summary>
    /// Takes the whole record from rawData in one step through the inherited generic FromRawByte.
    /// This is the same path the deserialization constructor and Copy use.
    /// </summary>
    public K0Configuration4(byte[] rawData)
    {
      this.data = this.FromRawByte<K0DataStructs.CONFIGURATION_4>(rawData);
    }

    /// <summary>
    /// The deserialization constructor fetches the byte array stored under
    /// "AnalyzerData.Configuration4" and casts it to byte[]. It then parses it exactly like the
    /// raw-byte constructor. If the entry is absent, SerializationInfo.GetValue throws before any
    /// parsing happens.
    /// </summary>
    public K0Configuration4(SerializationInfo info, StreamingContext ctxt) => this.data = this.FromRawByte<K0DataStructs.CONFIGURATION_4>((byte[]) info.GetValue("AnalyzerData.Configuration4", typeof (byte[])));

    public override byte Version
    {
      get => this.data.version;
      set => this.data.version = value;
    }

    public override byte Combustible
    {
      get => this.data.combustible;
      set => this.data.combustible = value;
    }

    public override byte Operator
    {
      get => this.data.operator_;
      set => this.data.operator_ = value;
    }

    public override byte Language
    {
      get => this.data.language_all;
      set => this.data.language_all = value;
    }

    public override byte Brightness
    {
      get => this.data.brightness;
      set => this.data.brightness = value;
    }

    public override byte Clock24h
    {
      get => this.data.clock_24h;
      set => this.data.clock_24h = value;
    }

    public override byte DateDmy
    {
      get => this.data.date_dmy;
      set => this.data.date_dmy = value;
    }

    public override byte BuzzerCfg
    {
      get => this.data.buzzer;
      set => this.data.buzzer = value;
    }

    public override byte BluetoothOn
    {
      get => this.data.bluetooth_on;
      set => this.data.bluetooth_on = value;
    }

    public override byte DilutorMode
    {
      get => this.data.dilutor_mode;
      set => this.data.dilutor_mode = value;
    }

    public override ushort DilutorThres
    {
      get => this.data.dilutor_thres;
      set => this.data.dilutor_thres = value;
    }

    public override ushort Record
    {
      get => this.data.record;
      set => this.data.record = value;
    }

    public override byte RecordAuto
    {
      get => this.data.record_auto;
      set => this.data.record_auto = value;
    }

    public override byte AutozeroMode
    {
      get => this.data.autozero_mode;
      set => this.data.autozero_mode = value;
    }

    public override ushort AutozeroTimeSec
    {
      get => this.data.autozero_time;
      set => this.data.autozero_time = value;
    }

    public override ushort AutozeroPeriod
    {
      get => this.data.autozero_period;
      set => this.data.autozero_period = value;
    }

    public override ushort AutocleanTime
    {
      get => this.data.autoclean_time;
      set => this.data.autoclean_time = value;
    }

    public override ushort Altitude
    {
      get => this.data.altitude;
      set => this.data.altitude = value;
    }

    public override byte AltitudeUnit
    {
      get => this.data.altitude_unit;
      set => this.data.altitude_unit = value;
    }

    public override byte RHAir
    {
      get => this.data.RHair;
      set => this.data.RHair = value;
    }

    public override ushort NOxRatio
    {
      get => this.data.NOx_ratio;
      set => this.data.NOx_ratio = value;
    }

    public override DraftInletPlowNegativeEnum PlowNegative
    {
      get => this.data.Plow_negative;
      set => this.data.Plow_negative = value;
    }

    public override byte ReportType
    {
      get => this.data.report_type;
      set => this.data.report_type = value;
    }

    public override byte ReportNumber
    {
      get => this.data.report_number;
      set => this.data.report_number = value;
    }

    public override byte PrinterType
    {
      get => this.data.printer_type;
      set => this.data.printer_type = value;
    }

    public override byte PrinterModel
    {
      get => this.data.printer_model;
      set => this.data.printer_model = value;
    }

    public override DATA_LOGGER_MODE_ENUM DataloggerMode
    {
      get => this.data.datalogger_mode;
      set => this.data.datalogger_mode = value;
    }

    public override ushort DataloggerPeriodDataLogger
    {
      get => this.data.datalogger_period_DataLogger;
      set => this.data.datalogger_period_DataLogger = value;
    }

    public override ushort DataloggerPeriodUNI10389
    {
      get => this.data.datalogger_period_UNI10389;
      set => this.data.datalogger_period_UNI10389 = value;
    }

    public override ushort DataloggerPeriodBImSchV
    {
      get => this.data.datalogger_period_BImSchV;
      set => this.data.datalogger_period_BImSchV = value;
    }

    /// <summary>
    /// The getter hands out the stored array itself, so writing into the returned array changes
    /// this configuration directly. The setter ignores null and keeps the previous array. For any
    /// other value it allocates a new array of the value's length and copies the elements in. Later
    /// edits to the caller's array therefore do not reach this record. The length follows the
    /// input: setting a 3-element array leaves a 3-element field in place of the default 16.
    /// </summary>
    public override ushort[] DataloggerPeriodFree
    {
      get => this.data.datalogger_period_free;
      set
      {
        if (value == null)
          return;
        ushort[] numArray = value;
        // Count on an array gives its Length. The same count sizes the new array and bounds the
        // Array.Copy, so the copy always fills the new array exactly.
        this.data.datalogger_period_free = new ushort[((IEnumerable<ushort>) numArray).Count<ushort>()];
        Array.Copy((Array) numArray, (Array) this.data.datalogger_period_free, ((IEnumerable<ushort>) numArray).Count<ushort>());
      }
    }

    public override ushort DataloggerSampleDataLogger
    {
      get => this.data.datalogger_sample_DataLogger;
      set => this.data.datalogger_sample_DataLogger = value;
    }

    public override ushort DataloggerSampleUNI10389
    {
      get => this.data.datalogger_sample_UNI10389;
      set => this.data.datalogger_sample_UNI10389 = value;
    }

    public override ushort DataloggerSampleBImSchV
    {
      get => this.data.datalogger_sample_BImSchV;
      set => this.data.datalogger_sample_BImSchV = value;
    }

    /// <summary>
    /// Follows the same rules as DataloggerPeriodFree. The getter exposes the live array, a null
    /// assignment is ignored, and any other value is copied into a fresh array whose length matches
    /// the input.
    /// </summary>
    public override ushort[] DataloggerSampleFree
    {
      get => this.data.datalogger_sample_free;
      set
      {
        if (value == null)
          return;
        ushort[] numArray = value;
        this.data.datalogger_sample_free = new ushort[((IEnumerable<ushort>) numArray).Count<ushort>()];
        Array.Copy((Array) numArray, (Array) this.data.datalogger_sample_free, ((IEnumerable<ushort>) numArray).Count<ushort>());
      }
    }

    public override UNIT_TIME_ENUM DataloggerUnitDataLogger
    {
      get => this.data.datalogger_unit_DataLogger;
      set => this.data.datalogger_unit_DataLogger = value;
    }

    public override UNIT_TIME_ENUM DataloggerUnitUNI10389
    {
      get => this.data.datalogger_unit_UNI10389;
      set => this.data.datalogger_unit_UNI10389 = value;
    }

    public override UNIT_TIME_ENUM DataloggerUnitBImSchV
    {
      get => this.data.datalogger_unit_BImSchV;
      set => this.data.datalogger_unit_BImSchV = value;
    }

    /// <summary>
    /// Works like the two ushort array properties above, but on bytes. A null value leaves the
    /// existing unit array untouched, and a non-null value is copied, not stored by reference.
    /// </summary>
    public override byte[] DataloggerUnitFree
    {
      get => this.data.datalogger_unit_free;
      set
      {
        if (value == null)
          return;
        byte[] numArray = value;
        this.data.datalogger_unit_free = new byte[((IEnumerable<byte>) numArray).Count<byte>()];
        Array.Copy((Array) numArray, (Array) this.data.datalogger_unit_free, ((IEnumerable<byte>) numArray).Count<byte>());
      }
    }

    public override byte DataloggerAutoMemory
    {
      get => this.data.datalogger_auto_memory;
      set => this.data.datalogger_auto_memory = value;
    }

    public override byte DataloggerAutoPrint
    {
      get => this.data.datalogger_auto_print;
      set => this.data.datalogger_auto_print = value;
    }

    public override byte VComSlaveAddress
    {
      get => this.data.vcom_slave_address;
      set => this.data.vcom_slave_address = value;
    }

    public override ushort ComProtocolVersion
    {
      get => this.data.vcom_protocol_version;
      set => this.data.vcom_protocol_version = value;
    }

    public override ushort TightnessVolume
    {
      get => this.data.tightness_volume;
      set => this.data.tightness_volume = value;
    }

    public override byte TightnessAutoPrint
    {
      get => this.data.tightness_auto_print;
      set => this.data.tightness_auto_print = value;
    }

    public override byte TightnessType
    {
      get => this.data.tightness_type;
      set => this.data.tightness_type = value;
    }

    public override byte TightnessComb
    {
      get => this.data.tightness_comb;
      set => this.data.tightness_comb = value;
    }

    public override byte TightnessGas
    {
      get => this.data.tightness_gas;
      set => this.data.tightness_gas = value;
    }

    public override byte TightnessStabUNI11137
    {
      get => this.data.tightness_stab_UNI11137;
      set => this.data.tightness_stab_UNI11137 = value;
    }

    public override byte TightnessStabUNI7129
    {
      get => this.data.tightness_stab_UNI7129;
      set => this.data.tightness_stab_UNI7129 = value;
    }

    public override byte TightnessStabTRGI100L
    {
      get => this.data.tightness_stab_TRGI_100L;
      set => this.data.tightness_stab_TRGI_100L = value;
    }

    public override byte TightnessStabTRGI100200L
    {
      get => this.data.tightness_stab_TRGI_100_200L;
      set => this.data.tightness_stab_TRGI_100_200L = value;
    }

    public override byte TightnessStabTRGI200L
    {
      get => this.data.tightness_stab_TRGI_200L;
      set => this.data.tightness_stab_TRGI_200L = value;
    }

    public override byte TightnessTestTRGI100L
    {
      get => this.data.tightness_test_TRGI_100L;
      set => this.data.tightness_test_TRGI_100L = value;
    }

    public override byte TightnessTestTRGI100200L
    {
      get => this.data.tightness_test_TRGI_100_200L;
      set => this.data.tightness_test_TRGI_100_200L = value;
    }

    public override byte TightnessTestTRGI200L
    {
      get => this.data.tightness_test_TRGI_200L;
      set => this.data.tightness_test_TRGI_200L = value;
    }

    public override byte ThermalPwrMode
    {
      get => this.data.thermal_pwr_mode;
      set => this.data.thermal_pwr_mode = value;
    }

    public override byte ThermalPwrType
    {
      get => this.data.thermal_pwr_type;
      set => this.data.thermal_pwr_type = value;
    }

    public override ushort ThermalPwrTime
    {
      get => this.data.thermal_pwr_time;
      set => this.data.thermal_pwr_time = value;
    }

    public override byte ReportDateTime
    {
      get => this.data.report_datetime;
      set => this.data.report_datetime = value;
    }

    /// <summary>
    /// Unlike the properties above, this one and TightnessTestNFDTU are not overrides. They are
    /// plain accessors for the NFDTU fields that the default constructor zeroes.
    /// </summary>
    public byte TightnessStabNFDTU
    {
      get => this.data.tightness_stab_NFDTU;
      set => this.data.tightness_stab_NFDTU = value;
    }

    public byte TightnessTestNFDTU
    {
      get => this.data.tightness_test_NFDTU;
      set => this.data.tightness_test_NFDTU = value;
    }

    /// <summary>
    /// Copies the record by serializing it with ToRawByte and parsing the bytes into a new
    /// instance. The clone therefore holds exactly what the byte form carries, built through the
    /// same parsing path as the raw-byte constructor.
    /// </summary>
    public override Configuration4 Copy() => (Configuration4) new K0Configuration4(this.ToRawByte());

    /// <summary>
    /// Passes the current record to the inherited generic ToRawByte. The result is the byte form
    /// accepted by the raw-byte constructor.
    /// </summary>
    public override byte[] ToRawByte() => this.ToRawByte<K0DataStructs.CONFIGURATION_4>(this.data);

    /// <summary>
    /// Picks the period that belongs to the current data-logger mode. For example, with
    /// datalogger_mode set to DATA_LOGGER_BImSchV the result is DataloggerPeriodBImSchV, whatever
    /// the UNI10389 and DataLogger periods hold. Any mode not listed, including the manual default,
    /// returns 0, and the free-mode period array is never consulted.
    /// </summary>
    public override ushort GetDataLoggerInterval()
    {
      switch (this.data.datalogger_mode)
      {
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
          return this.DataloggerPeriodUNI10389;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
          return this.DataloggerPeriodBImSchV;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
          return this.DataloggerPeriodDataLogger;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Uses the same mode dispatch as GetDataLoggerInterval, but returns the matching unit field.
    /// For unlisted modes it falls back to TIME_UNIT_SEC rather than the enum's default value. A
    /// caller pairing this with GetDataLoggerInterval in manual mode gets 0 seconds.
    /// </summary>
    public override UNIT_TIME_ENUM GetDataLoggerUnit()
    {
      switch (this.data.datalogger_mode)
      {
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
          return this.DataloggerUnitUNI10389;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
          return this.DataloggerUnitBImSchV;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
          return this.DataloggerUnitDataLogger;
        default:
          return UNIT_TIME_ENUM.TIME_UNIT_SEC;
      }
    }

    /// <summary>
    /// Returns the sample count for the current mode, with the same three cases as the interval and
    /// unit getters. Any other mode returns 0, so in manual mode the interval and the sample count
    /// are both 0.
    /// </summary>
    public override ushort GetDataLoggerSamples()
    {
      switch (this.data.datalogger_mode)
      {
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_UNI10389:
          return this.DataloggerSampleUNI10389;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_BImSchV:
          return this.DataloggerSampleBImSchV;
        case DATA_LOGGER_MODE_ENUM.DATA_LOGGER_DATALOGGER:
          return this.DataloggerSampleDataLogger;
        default:
          return 0;
      }
    }
  }
}
