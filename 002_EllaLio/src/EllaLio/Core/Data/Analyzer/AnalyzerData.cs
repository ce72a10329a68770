/*
 * Holds the in-memory state of one analyzer: configuration blocks, alarms, headers, operators,
 * fuels, sensors, languages, memory slots, calibration, diagnostics and statistics. Members that
 * differ per analyzer family are abstract and supplied by derived types. Most properties pass
 * straight through to a field. Derived values such as model, serial number, current fuel and the
 * data-logger settings read Configuration2 or Configuration4 and fall back to a default while that
 * block is null. Reset drops only part of this state, and the serialization helpers write or
 * restore fuels and sensors depending on the streaming context.
 */
using EllaLio.Core.K2.Data.Analyzer;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace EllaLio.Core.Data.Analyzer
{
    public abstract class AnalyzerData
   {
		protected IVersionData vComDataVersionT = null;

		protected VComVersionSystemT vComVersionSystemT = null;

        /// <summary>
        /// Blocks 0 and 2 share the Configuration02 type; Configuration2K2 narrows block 2 to its
        /// K2 subtype.
        /// </summary>
        protected Configuration02 configuration0;
        protected Configuration1 configuration1;
        protected Configuration02 configuration2;
        protected Configuration3 configuration3;
        protected Configuration4 configuration4;
        protected Configuration5 configuration5;
        protected Configuration6 configuration6;
        protected Configuration7 configuration7;
        protected Alarms _Alarms = null;
        protected Headers headers = null;
        protected Operators operators = null;
        protected InfoService infoService = null;
        protected Maintenance maintenance = null;
        protected List<FuelLib> _Fuels = null;
        protected Calibration calibration = null;
        protected List<Sensor> sensors = null;
        protected List<AnalyzerLanguage> languages = null;
        protected RTC rtc = null;
        private List<MemorySlotLib> memorySlots = null;
        protected Diagnostic diagnostic = null;
        private MemorySlotLib memorySlotCurrent = null;
		private MemorySlotLib memorySlotForImport = null;
        private Statistics statistics = null;

		/// <summary>
		/// Family-specific limits and counts; each derived analyzer type supplies its own values.
		/// </summary>
		public abstract int SensorsCount{get;}
		public abstract e_AnalyzerType Family { get; }
		public abstract List<Alarm> AlarmsToList { get; }
		public abstract int MaxRecordNumber{get;}
        public abstract ushort DataLoggerPeriodMax_s{get;}
		public abstract ushort DataLoggerPeriodMax_m{get;}
		public abstract ushort DataLoggerPeriodMax_h{get;}
		public abstract ushort DataLoggerSamplesMax{get;}

        /// <summary>
        /// Serialization, the report and analysis lists, and the updates for blocks 0, 2, 4, 5 and
        /// 6 are family-specific; blocks 1 and 3, headers, operators, alarms and info service have
        /// shared update methods further down.
        /// </summary>
        public abstract bool SensorEnabled(int id);
		public abstract void GetObjectData(SerializationInfo info, StreamingContext ctxt);
		public abstract int GetSerializationHash();
        public abstract void UpdateConfiguration0(Configuration02 newConf);
        public abstract void UpdateConfiguration2(Configuration02 newConf);
        public abstract void UpdateConfiguration4(Configuration4 newConf);
		public abstract void UpdateConfiguration5(Configuration5 newConf);
        public abstract void UpdateConfiguration6(Configuration6 newConf);
		public abstract MemorySlotLib FromEmpty();
        public abstract byte[] ReportListGet(bool pitot);
        public abstract byte[] AnalysesListAll { get; }
        public abstract byte[] AnalysisListGet(out int nonDummyCount);

        /// <summary>
        /// Returns the statistics entry whose SerialNumber equals the sensor's SerialNumManufUint.
        /// It returns false with a default struct when there are no sensors, when Statistics or its
        /// Measures is missing or empty, when no entry matches, or when anything throws, since the
        /// catch swallows every exception.
        /// </summary>
        public bool SensorStatistics(Sensor sensor, out DataStructs.STATISTIC_MEASURE measStat)
        {
            try
            {
				List<Sensor> sensorList = Sensors;
				if ((sensorList != null) && (sensorList.Count > 0))
				{
					// The null-conditional chain turns a missing Statistics object or a null
					// Measures array into length 0, so both skip the scan.
					if ((Statistics?.Measures?.Length ?? 0) > 0)
					{
						DataStructs.STATISTIC_MEASURE[] measures = Statistics.Measures;
						foreach (DataStructs.STATISTIC_MEASURE result2 in measures)
						{
							// The first matching entry wins; later entries with the same serial
							// number are never reached.
							if (result2.SerialNumber == sensor.SerialNumManufUint)
							{
								measStat = result2;
								return true;
							}
						}
					}
				}
			}
			catch
			{
			}
            measStat = default(DataStructs.STATISTIC_MEASURE);
            return false;
        }

        /// <summary>
        /// Null until Configuration2 has been set.
        /// </summary>
        public virtual string Model
        {
            get 
            {
                if (Configuration2 != null)
                {
                    return Configuration2.Model;
                }
                return null;
            }
        }

		public virtual bool BeGreenEdition => false;

		/// <summary>
		/// False before version data is assigned; otherwise true only when its FamilyRoot is the H2
		/// root value.
		/// </summary>
		public bool H2
		{
			get
			{
				IVersionData vComVersionDataT = VComVersionDataT;
                if (vComVersionDataT != null)
                {
                   return vComVersionDataT.FamilyRoot == PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_H2;
                }
                return false;
			}
		}

		public IVersionData VComVersionDataT
		{
			get
			{
				return vComDataVersionT;
			}
			set
			{
				vComDataVersionT = value;
			}
		}

		public VComVersionSystemT VComVersionSystemT
		{
			get
			{
				return vComVersionSystemT;
			}
			set
			{
				vComVersionSystemT = value;
			}
		}


        public Configuration02 Configuration0
        {
            get
            {
                return configuration0;
            }
            set
            {
                configuration0 = value;
            }
        }

        public Configuration1 Configuration1
        {
            get
            {
                return configuration1;
            }
            set
            {
                configuration1 = value;
            }
        }

        public Configuration02 Configuration2
        {
            get
            {
                return configuration2;
            }
            set
            {
                configuration2 = value;
            }
        }

        /// <summary>
        /// The `as` cast yields null instead of throwing when block 2 is null or is not the K2
        /// subtype; Configuration4K2 and Configuration6K2 behave the same way.
        /// </summary>
        public K2Configuration2 Configuration2K2
        {
            get
            {
                return Configuration2 as K2Configuration2;
            }
        }

        public Configuration3 Configuration3
        {
            get
            {
                return configuration3;
            }
            set
            {
                configuration3 = value;
            }
        }

        public Configuration4 Configuration4
        {
            get
            {
                return configuration4;
            }
            set
            {
                configuration4 = value;
            }
        }

        public K2Configuration4 Configuration4K2
        {
            get
            {
                return Configuration4 as K2Configuration4;
            }
        }

        public Configuration5 Configuration5
        {
            get
            {
                return configuration5;
            }
            set
            {
                configuration5 = value;
            }
            
        }

        public Configuration6 Configuration6
        {
            get
            {
                return configuration6;
            }
            set
            {
                configuration6 = value;
            }

        }

        public K2Configuration6 Configuration6K2
        {
            get
            {
                return Configuration6 as K2Configuration6;
            }
        }

        public Configuration7 Configuration7
        {
            get { return configuration7; }
            set { configuration7 = value; }
        }

        public Alarms Alarms { get { return _Alarms; } }

        public Headers Headers { 
            get 
            {
                return headers;
            }
            set{
                headers = value;
            }
        }

        public Operators Operators { 
            get
            { 
                return operators; 
            }
            set 
            { 
                operators = value; 
            }
        }

        public InfoService InfoService
        {
            get { return infoService; }
            set { infoService = value; }
        }

        public Maintenance Maintenance
        {
            get { return maintenance; }
            set { maintenance = value; }
        }

        /// <summary>
        /// Replaces the entry with the same Number in place, and null entries are skipped by the
        /// `?.` test. The fuel must already be present: FindIndex returns -1 on no match, and
        /// indexing with -1 throws ArgumentOutOfRangeException.
        /// </summary>
        public void FuelUpdateUser(FuelLib userFuel)
        {
            this._Fuels[_Fuels.FindIndex(f => f?.Number == userFuel.Number)] = userFuel;
        }

        public virtual FuelLib FuelFromEmpty(byte number)
        {
            return Fuel.FromEmpty(number);
        }

        public FuelLib FuelByNumber(byte number0based)
        {
            return FuelLib.FuelByNumber(number0based, _Fuels);
        }

        /// <summary>
        /// Looks the fuel up by Configuration4.Combustible; null while Configuration4 is missing.
        /// </summary>
        public virtual FuelLib FuelCurrent
        {
            get 
            {
                if (Configuration4 != null)
                {
                    return FuelByNumber(Configuration4.Combustible);
                }
                return null;
            }
        }

        /// <summary>
        /// The list is replaced before the loop, so the FuelByNumber check runs against the items
        /// added so far from fuelsTemp, not against the previous fuels.
        /// </summary>
        public void FuelsAdd(List<FuelLib> fuelsTemp)
        {
            _Fuels = new List<FuelLib>();
            foreach (FuelLib item in fuelsTemp)
            {
                if (FuelByNumber(item.Number) == null)
                {
                    _Fuels.Add(item);
                }
            }
        }

        /// <summary>
        /// Discards every previous fuel and leaves just this one.
        /// </summary>
        public void FuelsAddCurrent(FuelLib fuel)
        {
            _Fuels = new List<FuelLib>();
            _Fuels.Add(fuel);
        }

        public IEnumerable<FuelLib> FuelsAll
        {
            get
            {
               // Null when the list is null; otherwise a lazy sequence that skips null entries.
               return _Fuels?.Where(f => f != null);
            }
        }

        public List<FuelLib> FuelsValidOnly
        {
            get
            {
                return _Fuels?.Where(f => !string.IsNullOrEmpty(f.Name)).ToList();
            }
        }

        public List<FuelLib> FuelsUserOnly
        {
            get
            {
                // Numbers 32 and up count as user fuels here: Number 31 is excluded and 32 is
                // included. Serialization uses this subset when a context string is given.
                return _Fuels?.Where(f => f.Number >= 32).ToList();
            }
        }

        public Calibration Calibration
        {
            get
            {
                return calibration;
            }
            set
            {
                calibration = value;
            }
        }

        /// <summary>
        /// Created on first read, so callers never see null. Reset nulls the field, and the next
        /// read creates a new empty list.
        /// </summary>
        public List<Sensor> Sensors
        {
            get
            {
                if (sensors == null)
                {
                    sensors = new List<Sensor>();
                }
                return sensors; 
            }
            set
            {
                sensors = value; 
            }
        }


        public List<AnalyzerLanguage> Languages
        {
            get
            {
                if (languages == null)
                {
                    languages = new List<AnalyzerLanguage>();
                }
                return languages;
            }
            set
            {
                languages = value;
            }
        }

        public RTC RTC
        {
            get
            {
                return rtc;
            }
            set
            {
                rtc = value;
            }
        }

        /// <summary>
        /// There is no setter; slots are added or removed only through the returned list.
        /// </summary>
        public List<MemorySlotLib> MemorySlots
        {
            get
            {
                if (memorySlots == null)
                {
                    memorySlots = new List<MemorySlotLib>();
                }
                return memorySlots;
            }
        }

        public MemorySlotLib MemorySlotCurrent
        {
            get
            {
                return memorySlotCurrent;
            }
            set
            {
                memorySlotCurrent = value;
            }
        }

        public MemorySlotLib MemorySlotForImport
        {
            get { return memorySlotForImport; }
            set { memorySlotForImport = value; }
        }

        /// <summary>
        /// Created lazily like Sensors, so the getter never returns null.
        /// </summary>
        public Diagnostic Diagnostic
        {
            get
            {
                if (diagnostic == null)
                {
                    diagnostic = new Diagnostic();
                }
                return diagnostic;
            }
            set { diagnostic = value; }
        }

        public virtual ushort? MemoryPosition
        {
            get
            {
                if (Configuration4 != null)
                {
                    return Configuration4.Record;
                }
                
                return null;
            }
        }

        /// <summary>
        /// Returns DATA_LOGGER_MODE_MAX while Configuration4 is missing, so that value is what
        /// callers see before block 4 is loaded.
        /// </summary>
        public virtual DATA_LOGGER_MODE_ENUM DataLoggerMode
        {
            get
            {
                if (Configuration4 != null)
                {
                    return Configuration4.DataloggerMode;
                }
                return DATA_LOGGER_MODE_ENUM.DATA_LOGGER_MODE_MAX;
            }
        }

        /// <summary>
        /// Defaults to 1 without Configuration4; DataLoggerSamples uses the same fallback.
        /// </summary>
        public virtual ushort DataLoggerInterval
        {
            get
            {
                if (Configuration4 != null)
                {
                    return Configuration4.GetDataLoggerInterval();
                }
                return 1;
            }
        }


        public virtual UNIT_TIME_ENUM DataLoggerIntervalUnit
        {
            get
            {
                if (Configuration4 != null)
                {
                    return Configuration4.GetDataLoggerUnit();
                }
                return UNIT_TIME_ENUM.UNIT_TIME_MAX;
            }
        }

        public virtual ushort DataLoggerSamples
        {
            get
            {
                if (Configuration4 != null)
                {
                    return Configuration4.GetDataLoggerSamples();
                }
                return 1;
            }
        }

        /// <summary>
        /// Casting to byte? makes a missing Configuration4 give null, and null == 1 is false. The
        /// result is true only for printer type 1.
        /// </summary>
        public virtual bool BluetoothPrinter
        {
            get
            {
                return (byte?)Configuration4?.PrinterType == 1;
            }
        }

        /// <summary>
        /// Unlike the neighbouring properties, this has no null check, so Configuration4 must be
        /// set before reading it or AltitudeUnitS.
        /// </summary>
        public virtual byte AltitudeUnit => Configuration4.AltitudeUnit;

        public virtual string AltitudeUnitS => DataStructsFunctions.AltitudeUnitS(AltitudeUnit);

        /// <summary>
        /// Starts with an empty fuel list rather than null, so fuel lookups and updates have a list
        /// to work on.
        /// </summary>
        public AnalyzerData(int mandatory)
        {
            _Fuels = new List<FuelLib>();
        }

        /// <summary>
        /// Nulls the version data, blocks 1, 3 and 7, alarms, headers, operators, info service and
        /// calibration, and empties fuels, sensors, languages and memory slots. Blocks 0, 2, 4, 5
        /// and 6, maintenance, diagnostic, statistics and the current and import slots keep their
        /// values, so Model, SerialNumber and the Configuration4-based properties still answer
        /// after a reset.
        /// </summary>
        public virtual void Reset()
        {
            vComDataVersionT = null;
            vComVersionSystemT = null;
            configuration1 = null;
            configuration3 = null;
            configuration7 = null;
            _Alarms = null;
            headers = null;
            operators = null;
            infoService = null;
            // Fuels are emptied but stay non-null, while sensors and languages become null and are
            // recreated by their getters on the next read.
            _Fuels?.Clear();
            calibration = null;
            sensors?.Clear();
            sensors = null;
            languages?.Clear();
            languages = null;
            // Goes through the property, so a null slot list is first created and then cleared.
            MemorySlots.Clear();
        }

        public bool SensorGasMultiple(byte gasIndex0based)
        {
            return DataStructsFunctions.SensorGasMultiple(gasIndex0based, Sensors, Configuration5);
        }

        /// <summary>
        /// A null, non-string or empty-string context gives text "", and the full fuel list plus
        /// sensors are written. Any other string context writes only the user fuels (Number &gt;=
        /// 32) and omits sensors.
        /// </summary>
        protected void SerializationFlavourAddition(SerializationInfo info, StreamingContext ctxt)
        {
            string text = "";
            if (ctxt.Context is string)
            {
                text = ctxt.Context.ToString();
            }
            if (text == "")
            {
				info.AddValue("_Fuels", _Fuels);
                info.AddValue("sensors", sensors);
            }
            else
            {
                info.AddValue("_Fuels", FuelsUserOnly);
            }
        }

        /// <summary>
        /// Restores only the sensors entry; fuels are not read back here. If no entry is named
        /// sensors, the field keeps its value. If the value is not a List&lt;Sensor&gt;, `as`
        /// leaves null, and the Sensors getter then yields an empty list.
        /// </summary>
        protected void SerializationFlavourAddition(SerializationInfo info)
        {
            foreach (SerializationEntry item in info)
            {
                if (item.Name == "sensors")
                {
                    sensors = item.Value as List<Sensor>;
                }
            }
        }

        /// <summary>
        /// Slot numbers are 1-based: 0 or a negative number returns null without scanning.
        /// Otherwise the first slot with that Number is returned, or null if there is none.
        /// </summary>
        public MemorySlotLib GetRecord(int number1based)
        {
            if (number1based > 0)
            {
                foreach (MemorySlotLib memorySlot in MemorySlots)
                {
                    if (memorySlot.Number == number1based)
                    {
                        return memorySlot;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Counts how many of the five CO gas types Configuration5 reports and returns true at two
        /// or more. For example, TYPE_CO plus TYPE_COIR gives 2, which is true, while TYPE_CO alone
        /// gives 1, which is false. It tests the sensors field directly, not the lazy getter, so
        /// after Reset it stays false until Sensors is read or set.
        /// </summary>
        public bool CheckCOAuto()
        {
            bool result = false;
            if (sensors != null && configuration5 != null && (this.Configuration5.CheckTypeGas(MEAS_TYPE_ENUM.TYPE_CO) ? 1 : 0) + (this.Configuration5.CheckTypeGas(MEAS_TYPE_ENUM.TYPE_CO_LOW) ? 1 : 0) + (this.Configuration5.CheckTypeGas(MEAS_TYPE_ENUM.TYPE_CO_20000) ? 1 : 0) + (this.Configuration5.CheckTypeGas(MEAS_TYPE_ENUM.TYPE_CO_100000) ? 1 : 0) + (this.Configuration5.CheckTypeGas(MEAS_TYPE_ENUM.TYPE_COIR) ? 1 : 0) >= 2)
            {
                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// A null argument keeps the current block. Otherwise the block is rebuilt from the
        /// argument's raw bytes instead of keeping the passed object; blocks 3, headers, operators
        /// and info service follow the same pattern.
        /// </summary>
        public void UpdateConfiguration1(Configuration1 newConf)
        {
            if (newConf != null)
            {
                configuration1 = new Configuration1(newConf.ToRawByte());
            }
        }


        public void UpdateConfiguration3(Configuration3 newConf)
        {
            if (newConf != null)
            {
                configuration3 = new Configuration3(newConf.ToRawByte());
            }
        }

        /// <summary>
        /// Takes raw bytes directly; a null array leaves the current alarms in place.
        /// </summary>
        public void UpdateAlarms(byte[] alarm)
        {
            if (alarm != null)
            {
                _Alarms = new Alarms(alarm);
            }
        }

        public void UpdateHeaders(Headers newConf)
        {
            if (newConf != null)
            {
                headers = new Headers(newConf.ToRawByte());
            }
        }

        public void UpdateOperators(Operators newConf)
        {
            if (newConf != null)
            {
                operators = new Operators(newConf.ToRawByte());
            }
        }

        public void UpdateInfoservices(InfoService newConf)
        {
            if (newConf != null)
            {
                infoService = new InfoService(newConf.ToRawByte());
            }
        }
        
        /// <summary>
        /// Null until Configuration2 has been set.
        /// </summary>
        public virtual string SerialNumber 
        {
            get
            {
                if (Configuration2 != null)
                {
                    return Configuration2.Sernum;
                }
                return null;
            }
        }

        public Statistics Statistics
        {
            get
            {
                return statistics;
            }
            set
            {
                statistics = value;
            }
        }

        /// <summary>
        /// True when the gas at gasIndex has a raw type value from 19 to 22 or from 25 to 28 and
        /// the offset bits overlap Configuration2.GasPosition. For example, type 20 with offset
        /// 0x04 and GasPosition 0x06 gives 0x04 &amp; 0x06 = 4, which is true; type 23 is false
        /// whatever the bits. Both configuration5 and Configuration2 must be set.
        /// </summary>
        protected bool checkNO(int gasIndex, ushort offset)
        {
            if (this.configuration5.GetTypeGas(gasIndex) >= (MEAS_TYPE_ENUM)19 && this.configuration5.GetTypeGas(gasIndex) <= (MEAS_TYPE_ENUM)22 || this.configuration5.GetTypeGas(gasIndex) >= (MEAS_TYPE_ENUM)25 && this.configuration5.GetTypeGas(gasIndex) <= (MEAS_TYPE_ENUM)28)
            {
                return (Configuration2.GasPosition & offset) != 0;
            }
            return false;
        }
    }
}
