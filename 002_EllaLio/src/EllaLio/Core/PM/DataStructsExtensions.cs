/*
 * Extension methods over the instrument data structs. They turn sensor and configuration structs
 * into raw bytes and MD5 fingerprints, and convert RTC_DATETIME to and from .NET date and time
 * types and a packed 16-bit date index. They also edit the installed-sensor bit field and realign
 * sensor ranges with templates from Configuration.LoadTemplate. Defaults flow in two stages: the
 * InitFactoryDefaults methods write into config.defaults, then FillDefaultsForConfig copies those
 * stored defaults into the live fields, or hard-coded values when they are not valid. FactoryReset
 * runs the per-sensor defaults first and the config-wide fill afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using MITEVEX.Lang;
using MITEVEX.Utility.Core;
using MITEVEX.Lang.Core;
using System.Security.Cryptography;
using System.IO;

namespace EllaLio.Core.PM
{
    /// <summary>
    /// Extensions class for types defined in DataStructs.cs
    /// </summary>
    public static class DataStructExtensions
    {
        /// <summary>
        /// Delegates to the two-argument ToRawByte overload with a zero preamble and zero trailing
        /// padding; MD5 and ResynchApply rely on this byte form.
        /// </summary>
        public static byte[] ToRawByte(this DataStructs.SENSOR_DATA sensor)
        {
            var nPaddingAtEnd = 0;
            return sensor.ToRawByte(0/*without preamble*/, nPaddingAtEnd);
        }

        public static byte[] ToRawByte(this DataStructs.SENSOR_CAL sensor)
        {
            var nPaddingAtEnd = 0;
            return sensor.ToRawByte(0/*without preamble*/, nPaddingAtEnd);
        }

        public static byte[] ToRawByte(this DataStructs.MEMORY_INSTRUMENT_CONFIG config)
        {
            var nPaddingAtEnd = 0;
            return config.ToRawByte(0/*without preamble*/, nPaddingAtEnd);
        }

        /// <summary>
        /// Copies the calendar fields exactly as they appear in dt, with no time-zone conversion;
        /// sub-second parts are dropped.
        /// </summary>
        public static DataStructs.RTC_DATETIME DateTimeToRtc(this DateTime dt)
        {
            return new DataStructs.RTC_DATETIME(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Uses the offset's own clock fields; the offset itself is discarded, so two instants in
        /// different zones can map to different RTC values.
        /// </summary>
        public static DataStructs.RTC_DATETIME DateTimeOffsetToRtc(this DateTimeOffset dto)
        {
            return new DataStructs.RTC_DATETIME(dto.Year, dto.Month, dto.Day, dto.Hour, dto.Minute, dto.Second);
        }

        public static bool RtcIsValid(this DataStructs.RTC_DATETIME rtc)
        {
            return RtcIsValidDate(rtc) && RtcIsValidTime(rtc);
        }

        /// <summary>
        /// This is only a range check (year 1–9998, month 1–12, day 1–31), so a date such as 31
        /// February passes; callers that build a DateTime add a DaysInMonth test.
        /// </summary>
        public static bool RtcIsValidDate(this DataStructs.RTC_DATETIME rtc)
        {
            if (
                (rtc.year <= 0 || rtc.year >= 9999) ||
                (rtc.month <= 0 || rtc.month >= 13) ||
                (rtc.day <= 0 || rtc.day >= 32)
               )
            {
                //fast exit
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Only upper bounds are tested: hour at most 23, minute and second at most 59.
        /// </summary>
        public static bool RtcIsValidTime(this DataStructs.RTC_DATETIME rtc)
        {
            if (rtc.hour > 23)
                return false;
            if (rtc.minute > 59)
                return false;
            if (rtc.second > 59)
                return false;

            return true;
        }

        /// <summary>
        /// The DaysInMonth test runs only after RtcIsValid succeeds, so it never sees a month or
        /// year outside its accepted range. For example, 2023-02-30 passes RtcIsValid but fails
        /// DaysInMonth (28), so the result is midnight of Configuration.RtcMinDate.
        /// </summary>
        public static DateTime RtcToDateTime(this DataStructs.RTC_DATETIME rtc)
        {
            if (rtc.RtcIsValid() && rtc.day <= DateTime.DaysInMonth(rtc.year, rtc.month))
                return new DateTime(rtc.year, rtc.month, rtc.day, rtc.hour, rtc.minute, rtc.second);
            //Return the lowest value for DateTime
            else
                return new DateTime(Configuration.RtcMinDate.Year, Configuration.RtcMinDate.Month, Configuration.RtcMinDate.Day, 0, 0, 0);
        }

        /// <summary>
        /// The empty catch absorbs exceptions thrown while building or formatting the DateTime, for
        /// instance 30 February, which RtcIsValid lets through. Both that case and an invalid RTC
        /// fall back to language entry 1000.
        /// </summary>
        public static string RtcToStringUI(this DataStructs.RTC_DATETIME rtc, e_DateFormat dateF, e_TimeFormat timeF)
        {
            try
            {
                if (rtc.RtcIsValid())
                    return new DateTime(rtc.year, rtc.month, rtc.day, rtc.hour, rtc.minute, rtc.second).ToDateTimeString(dateF, timeF);
            }
            catch
            {
            }

            return LanguageManager.Instance[1000];
        }

        public static string RtcToStringUI(this DataStructs.RTC_DATETIME rtc, bool usaDateFormat, bool showTime = false, bool time12h = false)
        {
            var dateF = usaDateFormat ? e_DateFormat.UsaDate : e_DateFormat.EuroDate;
            // When showTime is false the result is NoTime whatever time12h says.
            var timeF = showTime ? (time12h ? e_TimeFormat.Time12 : e_TimeFormat.Time24) : e_TimeFormat.NoTime;
            return rtc.RtcToStringUI(dateF, timeF);
        }

        /// <summary>
        /// Keeps only the date; the time fields must still pass RtcIsValid but do not reach the
        /// result. A DateTime built from parts has Unspecified kind, so the DateTimeOffset
        /// constructor applies the local offset.
        /// </summary>
        public static DateTimeOffset RtcToDate(this DataStructs.RTC_DATETIME rtc)
        {
            if (rtc.RtcIsValid() && rtc.day <= DateTime.DaysInMonth(rtc.year, rtc.month))
                return new DateTimeOffset(new DateTime(rtc.year, rtc.month, rtc.day));
            //Return the lowest value for DateTime
            else
                return Configuration.RtcMinDate;
        }

        public static bool RtcToDateCompare(this DataStructs.RTC_DATETIME rtc, DateTimeOffset dto)
        {
            // Compares date components only; the offset of dto is not normalized first.
            return (dto.Year == rtc.year && dto.Month == rtc.month && dto.Day == rtc.day);
        }

        public static TimeSpan RtcToTime(this DataStructs.RTC_DATETIME rtc)
        {
            // No validation happens here; TimeSpan accepts an hour of 24 or more and rolls it into
            // days.
            return new TimeSpan(rtc.hour, rtc.minute, rtc.second);
        }

        public static bool RtcToTimeCompare(this DataStructs.RTC_DATETIME rtc, TimeSpan ts)
        {
            // ts.Hours is the hours component, so a TimeSpan of 1 day 2 hours matches an RTC hour
            // of 2.
            return (ts.Hours == rtc.hour && ts.Minutes == rtc.minute && ts.Seconds == rtc.second);
        }

        /// <summary>
        /// Packs the date into 16 bits: year minus 2000 in bits 15–9, month in bits 8–5 and day in
        /// bits 4–0, with the time discarded. Example: 2024-03-15 gives (24&lt;&lt;9)=12288,
        /// (3&lt;&lt;5)=96 and 15, so 12399. It round-trips only for years 2000–2127 with month and
        /// day inside their fields.
        /// </summary>
        public static UInt16 RtcToIndexFormat(this DataStructs.RTC_DATETIME rtc)
        {
            UInt16 year = (UInt16)((rtc.year - 2000) << 9);
            UInt16 month = (UInt16)(rtc.month << 5);
            UInt16 day = rtc.day;
            return (UInt16)(year | month | day);
        }

        /// <summary>
        /// Inverse of RtcToIndexFormat with the time set to 00:00:00. Example: 12399&gt;&gt;9=24,
        /// giving year 2024; (12399 &amp; 0x1E0)&gt;&gt;5=3; 12399 &amp; 0x1F=15.
        /// </summary>
        public static DataStructs.RTC_DATETIME RtcFromIndexFormat(this UInt16 index)
        {
            const UInt16 MaskMonth = 0b0000000111100000;
            const UInt16 MaskDay = 0b0000000000011111;

            UInt16 year = (UInt16)((index >> 9) + 2000);
            byte month = (byte)((index & MaskMonth) >> 5);
            byte day = (byte)(index & MaskDay);
            return new DataStructs.RTC_DATETIME(year, month, day, 0, 0, 0);
        }

        /// <summary>
        /// Copy data inside destinationRaw after emptying it with Array.Clear
        /// </summary>
        /// <param name="destinationRaw"></param>
        /// <param name="sourceRaw"></param>
        public static void RawUTF8BytesClearAndCopy(this byte[] destinationRaw, byte[] sourceRaw)
        {
            // A null destination is a no-op; the clear below runs even when the source is empty,
            // so the buffer always ends up zeroed first.
            if (destinationRaw == null)
                return;

            if (destinationRaw.Length > 0)
                Array.Clear(destinationRaw, 0, destinationRaw.Length);

            if (sourceRaw == null || sourceRaw.Length <= 0)
                return;

            // Copies at most the destination length, so a longer source is truncated. A shorter
            // one leaves a zero tail: a 5-byte source in a 22-byte buffer leaves 17 zero bytes.
            Array.Copy(sourceRaw, destinationRaw, Math.Min(sourceRaw.Length, destinationRaw.Length));
        }

        /// <summary>
        /// Only AA-SW08 enable sensors (50ppm, 10000ppm, O3, LEL, RAE COMBO)
        /// </summary>
        /// <param name="enableSensors"></param>
        /// <returns></returns>
        public static e_SENSOR_INSTALLED EnableSensorsToBitField(this List<e_SENSOR> enableSensors)
        {
            e_SENSOR_INSTALLED sensorConfigured = e_SENSOR_INSTALLED.NONE;
            foreach (e_SENSOR sen in enableSensors)
            {
                if ((byte)sen < 5)
                {
                    sensorConfigured = sensorConfigured | sen.ToSensorInstalled();
                }
            }

            return sensorConfigured;
        }

        /// <summary>
        /// Passed by ref, so this test reads the caller's struct without copying it.
        /// </summary>
        public static bool SensorIsEnabled(this ref DataStructs.SENSOR_DATA sensorData, e_SENSOR sensor)
        {
            return (sensorData.config.sensorInstalled & sensor.ToSensorInstalled()) > 0;
        }

        public static void SensorEnable(this ref DataStructs.SENSOR_DATA sensorData, e_SENSOR sensor)
        {
            // The ref receiver makes this flag change land in the caller's struct rather than in a
            // copy.
            sensorData.config.sensorInstalled |= sensor.ToSensorInstalled();
        }

        public static void SensorDisable(this ref DataStructs.SENSOR_DATA sensorData, e_SENSOR sensor)
        {
            // Clears only this sensor's bit by ANDing with the complement of its flag.
            sensorData.config.sensorInstalled &= ~sensor.ToSensorInstalled();
        }

        /// <summary>
        /// A gas counts as valid only if the sensor bit is set and its measure type is neither
        /// TYPE_NONE nor TYPE_INVALID. The sensors array is indexed by the enum's byte value, so
        /// that value must be within the array length.
        /// </summary>
        public static bool GasIsValid(this ref DataStructs.SENSOR_DATA sensorData, e_SENSOR sensor)
        {
            return sensorData.SensorIsEnabled(sensor) &&
                   !((byte)sensorData.sensors[(byte)sensor].gas == (byte)e_MEASURE_TYPE.TYPE_NONE) &&
                   sensorData.sensors[(byte)sensor].gas != e_MEASURE_TYPE.TYPE_INVALID;
        }

        public static void SetConfig(this ref DataStructs.SENSOR_DATA sensorData, DataStructs.SENSOR_DATA_CONFIG cfg)
        {
            // Replaces the whole config block by assignment; no individual fields are merged.
            sensorData.config = cfg;
        }

        /// <summary>
        /// This is a plain static helper, not an extension method; it deserializes through the
        /// generic FromRawByte.
        /// </summary>
        public static DataStructs.SENSOR_DATA FromRawByte(Byte[] raw)
        {
            return raw.FromRawByte<DataStructs.SENSOR_DATA>();
        }

        public static DataStructs.SENSOR_DATA InitFrom(byte ee)
        {
            // Every byte of a 2048-byte buffer is set to ee before deserialization, so each field
            // of the result starts from that repeated byte pattern.
            var rawFF = new byte[2048];
            for (int i = 0; i < rawFF.Length; ++i)
                rawFF[i] = ee;

            var newdata = rawFF.FromRawByte<DataStructs.SENSOR_DATA>();

            // The sensor entries are then rebuilt individually through
            // SensorCalExtensions.BlankFrom with the same byte.
            for (var i = 0; i < newdata.sensors.Length; ++i)
                newdata.sensors[i] = SensorCalExtensions.BlankFrom(ee);

            return newdata;
        }

        /// <summary>
        /// Only slots whose code is below UNKNOWN are checked. For each one the template is loaded
        /// by slot, code and serial number, and the four range bounds are compared; every
        /// difference is logged as a warning. The found flag from LoadTemplate is discarded, so
        /// whatever template it returns is used. Returns true when at least one slot differs.
        /// </summary>
        public static bool ResynchNeeded(this DataStructs.SENSOR_DATA sensorData, out List<string> changings)
        {
            changings = new List<string>();

            //예전 Template의 값을 읽어서 비교
            for (var j = 0; j < sensorData.sensors.Length; ++j)
            {
                // The flag is reset for every slot, so a slot's key is added once even if all four
                // bounds differ.
                bool changed = false;
                var sensId = (e_SENSOR)(byte)j;
                // Keys are 1-based: slot 0 is reported as "S1".
                var sensKey = $"S{j + 1}";

                var sensCal = sensorData.sensors[j];
                if (sensCal.code < e_SENSOR_CODE.UNKNOWN)
                {
                    //last template loaded from json file
                    var last = Configuration.LoadTemplate(sensId, sensCal.code, sensCal.sn.ToString(), false, false, out _/*b_found*/);

                    if (sensCal.rangeSense.minPpm != last.rangeSense.minPpm)
                    {
                        changed = true;
                        Logger.W($"{sensKey}.rangeSense.minPpm:  {sensCal.rangeSense.minPpm} updating to {last.rangeSense.minPpm}",
                                 "ResynchNeeded");
                    }

                    if (sensCal.rangeSense.maxPpm != last.rangeSense.maxPpm)
                    {
                        changed = true;
                        Logger.W($"{sensKey}.rangeSense.maxPpm:  {sensCal.rangeSense.maxPpm} updating to {last.rangeSense.maxPpm}",
                                 "ResynchNeeded");
                    }

                    if (sensCal.rangeOffset.minPpm != last.rangeOffset.minPpm)
                    {
                        changed = true;
                        Logger.W($"{sensKey}.rangeOffset.min:  {sensCal.rangeOffset.minPpm} updating to {last.rangeOffset.minPpm}",
                                 "ResynchNeeded");
                    }

                    if (sensCal.rangeOffset.maxPpm != last.rangeOffset.maxPpm)
                    {
                        changed = true;
                        Logger.W($"{sensKey}.rangeOffset.max:  {sensCal.rangeOffset.maxPpm} updating to {last.rangeOffset.maxPpm}",
                                 "ResynchNeeded");
                    }

                    if (changed)
                        changings.Add(sensKey);
                }
            }

            if (changings.Count > 0)
                return true;
            return false;
        }

        public static DataStructs.SENSOR_DATA ResynchApply(this DataStructs.SENSOR_DATA sensorDataz)
        {
            // Works on a struct rebuilt from the serialized bytes of the input, and that rebuilt
            // value is the one modified and returned.
            var sensorData = FromRawByte(ToRawByte(sensorDataz));

            //예전 Template의 값을 읽어서 업데이트
            for (var j = 0; j < sensorData.sensors.Length; ++j)
            {
                var sensId = (e_SENSOR)(byte)j;

                var sensCal = sensorData.sensors[j];
                // Same slot filter as ResynchNeeded. Here the four range bounds are overwritten
                // from the template whether or not they differ.
                if (sensCal.code < e_SENSOR_CODE.UNKNOWN)
                {
                    //last template loaded from json file
                    var last = Configuration.LoadTemplate(sensId, sensCal.code, sensCal.sn.ToString(), false, false, out _/*b_found*/);

                    sensorData.sensors[j].rangeSense.minPpm = last.rangeSense.minPpm;
                    sensorData.sensors[j].rangeSense.maxPpm = last.rangeSense.maxPpm;

                    sensorData.sensors[j].rangeOffset.minPpm = last.rangeOffset.minPpm;
                    sensorData.sensors[j].rangeOffset.maxPpm = last.rangeOffset.maxPpm;
                }
            }

            return sensorData;
        }

        /// <summary>
        /// Writes only into config.defaults, the stored-defaults area; the live fields are filled
        /// later by FillDefaultsForConfig. Returns at once when the CustomDefaults feature flag is
        /// set; otherwise it uses the CSV defaults if supplied, else the hard-coded set.
        /// </summary>
        public static void InitFactoryDefaultsForConfig(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG config, PM4FactoryDefaults csvDefaults, e_SoftwareMissingFeatures fm)
        {
            if (fm.HasFlag(e_SoftwareMissingFeatures.CustomDefaults))
                return;

            //faz o parsing dos dados do arquivo CSV, se existe. Se não existir usa algum dado hard-coded que eu coloquei no nosso código
            var fixedDef = csvDefaults != null ? csvDefaults : PM4FactoryDefaults.FromHardCodedDefaultsConfig();

            //System
            config.defaults.def_initialized = 0x5A;
            config.defaults.def_language = fixedDef.Lang;
            config.RtcStatusSetDateFormatDefault(fixedDef.DateFormat);
            config.RtcStatusSetTimeFormatDefault(fixedDef.TimeFormat);
            config.defaults.def_password = fixedDef.Password;
            config.StatusSetDefault(e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F, fixedDef.TempUnitF);
        }

        /// <summary>
        /// Fills one sensor's slot in the stored defaults and does nothing when CustomDefaults is
        /// flagged. Without product-code defaults, values come from the template loaded with serial
        /// "0", plus the JSON it returns through the out argument.
        /// </summary>
        public static void InitFactoryDefaultsForSensor(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG config, e_SENSOR sensorId, e_SENSOR_CODE sensorCode, SensorDefaultData productCodeDefaults, e_SoftwareMissingFeatures fm)
        {
            if (fm.HasFlag(e_SoftwareMissingFeatures.CustomDefaults))
                return;

            //faz o parsing dos dados do arquivo CSV, se existe. Se não existir usa algum dado hard-coded que eu coloquei no nosso código
            var fixDef = productCodeDefaults != null ? productCodeDefaults : SensorDefaultData.FromHardCodedDefaults(Configuration.LoadTemplate(sensorId, sensorCode, "0", false, false, out var senJson), senJson);

            config.defaults.def_initialized = 0x5A;
            // The combustible setting is written only for a combustible sensor code whose defaults
            // define a Comb value other than NONE; otherwise def_comb keeps its previous value.
            if (sensorCode.SensorIsComb() && fixDef.Comb != null && fixDef.Comb != e_COMB.NONE)
                config.defaults.def_comb = (e_COMB)fixDef.Comb;
            // Alarm levels and the unit are indexed by the sensor id's byte value, so each sensor
            // owns one slot in these arrays.
            config.defaults.def_alarms[(byte)sensorId].alarmLowPpm = fixDef.LowAlarm;
            config.defaults.def_alarms[(byte)sensorId].alarmHighPpm = fixDef.HighAlarm;
            config.defaults.def_alarms[(byte)sensorId].alarmStel = fixDef.STELAlarm;
            config.defaults.def_alarms[(byte)sensorId].alarmTwa = fixDef.TWAAlarm;
            config.defaults.def_units[(byte)sensorId] = fixDef.Udm;
        }

        /// <summary>
        /// Fill fields which are neccessary for instrument operation with default values when writing to instrument.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="fm"></param>
        public static void FillDefaultsForConfig(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG config, e_SoftwareMissingFeatures fm)
        {
            config.language = config.defaults.IsValid(fm) ? config.defaults.def_language : PM4FactoryDefaults.HardCodedLang;
            config.RtcStatusSetDateFormat(config.defaults.IsValid(fm) ? config.defaults.def_rtcConfig.status.RtcStatusToDateFormat() : PM4FactoryDefaults.HardCodedDateFormat);
            config.RtcStatusSetTimeFormat(config.defaults.IsValid(fm) ? config.defaults.def_rtcConfig.status.RtcStatusToTimeFormat() : PM4FactoryDefaults.HardCodedTimeFormat);
            config.password = config.defaults.IsValid(fm) ? config.defaults.def_password : PM4FactoryDefaults.HardCodedPassword;
            config.StatusSet(e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F, config.defaults.IsValid(fm) ? config.defaults.def_status.StatusGet(e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F) : PM4FactoryDefaults.HardCodedTempUnitF);
        }

        public static string MD5(this DataStructs.MEMORY_INSTRUMENT_CONFIG config)
        {
            // Hashes the ToRawByte bytes. BitConverter gives "AB-CD-…", so dashes are removed and
            // the text lowercased, leaving 32 hex characters.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter
                        .ToString(md5.ComputeHash(config.ToRawByte()))
                        .Replace("-", "")
                        .ToLowerInvariant();
            }
        }

        public static string MD5(this DataStructs.SENSOR_DATA sData)
        {
            // Same fingerprint scheme as the config overload, so structs with identical serialized
            // bytes give identical strings.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter
                        .ToString(md5.ComputeHash(sData.ToRawByte()))
                        .Replace("-", "")
                        .ToLowerInvariant();
            }
        }

        public static UInt16 OffsetHWADC(this DataStructs.MEMORY_INSTRUMENT_CONFIG config, int sensorPos)
        {
            // With a null array the lifted comparison is false, so 0xFFFF comes back just as for a
            // position past the end.
            if (config.OffsetHWADC?.Length > sensorPos)
                return config.OffsetHWADC[sensorPos];
            else
                return 0xFFFF;
        }

        /// <summary>
        /// Parse uint16 firmware version
        /// </summary>
        /// <param name="fw"></param>
        /// <returns></returns>
        public static string ToFirmwareString(this UInt16 fw)
        {
            // The value is in hundredths: 123 becomes 1.23f, which is passed to NumUtils.Stored
            // with 2 as the second argument.
            return MITEVEX.Lang.NumUtils.Stored((float)fw / 100.0f, 2);
        }

        /// <summary>
        /// The order matters: per-sensor defaults are applied first, through the sensors ref so
        /// changes reach the caller, and the config-wide defaults and fixed settings come
        /// afterwards.
        /// </summary>
        public static void FactoryReset(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG config, ref DataStructs.SENSOR_DATA sensors, e_SoftwareMissingFeatures fm)
        {
            for (var j = 0; j < sensors.sensors.Length; ++j)
            {
               // Slots whose code is UNKNOWN or higher are skipped with a warning and keep their
               // settings.
               if ((byte)sensors.sensors[j].code >= (byte)e_SENSOR_CODE.UNKNOWN)
               {
                    Logger.W($"Sensor[{j}] is not valid. Skipping", System.Reflection.MethodInfo.GetCurrentMethod().Name);
                    continue;
               }

               // The low alarm is logged before and after FillDefaultForSensor so the reset's
               // effect on it can be seen in the log.
               Logger.I($"FACTORY RESET FOR Sensor[{j}] {sensors.sensors[j].code} AlarmLow={config.alarm[j].alarmLowPpm}ppm", System.Reflection.MethodInfo.GetCurrentMethod().Name);
               Configuration.FillDefaultForSensor(ref sensors, ref config, (e_SENSOR)(byte)j, sensors.sensors[j].code, sensors.sensors[j].sn.ToString(), false, false, true, fm);
               Logger.I($"FACTORY RESET FOR Sensor[{j}] AlarmLow={config.alarm[j].alarmLowPpm}ppm AFTER", System.Reflection.MethodInfo.GetCurrentMethod().Name);
            }

            config.FillDefaultsForConfig(fm);
            // Beyond the defaults, a reset always sets the autozero time to 10 and turns on
            // SHOW_EOL and the data logger.
            config.autozeroTime = 10;
            config.StatusSet(e_INSTRUMENT_SETTINGS.SHOW_EOL, true);
            config.StatusSet(e_INSTRUMENT_SETTINGS.DATALOGGER_ENABLE, true);
            // Each of the five user-name lines is replaced with the encoding of an empty string.
            config.userName.str0 = TextUtils.ToUTF8Bytes("", 61, 22);
            config.userName.str1 = TextUtils.ToUTF8Bytes("", 61, 22);
            config.userName.str2 = TextUtils.ToUTF8Bytes("", 61, 22);
            config.userName.str3 = TextUtils.ToUTF8Bytes("", 61, 22);
            config.userName.str4 = TextUtils.ToUTF8Bytes("", 61, 22);
        }

        public static ushort NumSectorLastInferred(this DataStructs.EVENTS_INDEX_SHORT index)
        {
            // Integer division truncates: numSampleLast 300 gives 300/127 = 2.
            return (ushort)(index.numSampleLast / 127u);
        }
    }
}
