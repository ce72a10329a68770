/*
 * Turns device data structs for POVG02, POFD02 and SBT001, plus beacon frames, into readable
 * output: either one multi-line text dump per struct, or a list of PrintMeasure rows built through
 * PrintMeasure.FromEVODebug. Both forms share the same field helpers. FromStructToTemp formats
 * tenth-degree values, FromEpoch turns Unix seconds into UTC times, and a ToErr overload per
 * family turns error flags or packed 3-bit statuses into short suffixes such as "-CAL" or "-OVR".
 * For POFD02 those statuses are unpacked from a byte array by GetMeasStatus. Randomize overloads
 * fill config structs in place with random values inside fixed ranges, optionally taking a given
 * name and serial, and settings bits are read and written with Pofd02SettingsIsOn and
 * Pofd02SettingsSet.
 */
using EllaLio.Core.Data.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace EllaLio.Core.EVO
{
    /// <summary>
    /// Only static extension and helper methods; nothing is kept between calls, and every Random
    /// used here is created inside the method that needs it.
    /// </summary>
    public static class DataStructsExtensions
    {
        /// <summary>
        /// One line per field, with the label left-aligned in a 15-character column, so "Version"
        /// becomes "Version        : ". Temperatures and pressure get the ToErr suffix for their
        /// own slot in measErrors and then the unit text ToGUI gives for the unit the ping itself
        /// reports. For example, tAmb 235 with measErrors equal to tAmbCalError and udmT centigrade
        /// gives "23.5-CAL°C".
        /// </summary>
        static public string ToDump(this POVG02_MEASURES ping)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {ping.version}");
            dump.AppendLine($"{"State",-15}: {ping.state}");
            dump.AppendLine($"{"tAmb",-15}: {ping.tAmb.FromStructToTemp()}{ToErr(ping.measErrors, e_POVG02Meas.tAmb)}{ToGUI(ping.udmT)}");
            dump.AppendLine($"{"tEva",-15}: {ping.tEva.FromStructToTemp()}{ToErr(ping.measErrors, e_POVG02Meas.tEva)}{ToGUI(ping.udmT)}");
            dump.AppendLine($"{"Pressure",-15}: {ping.p}{ToErr(ping.measErrors, e_POVG02Meas.p)}{ToGUI(ping.udmP)}");
            dump.AppendLine($"{"MeasErrors",-15}: 0x{ping.measErrors:X2}");
            dump.AppendLine($"{"Battery %",-15}: {ping.batteryPct}%");
            dump.AppendLine($"{"Storage Busy %",-15}: {ping.storageBusyPct}%");
            dump.AppendLine($"{"Rec Interval",-15}: {ping.recInterval}");
            return dump.ToString();
        }


        /// <summary>
        /// Same fields in the same order as the matching ToDump, but one PrintMeasure per field.
        /// Error suffixes stay inside the value text, while the unit goes to FromEVODebug as a
        /// separate argument instead of being appended. Rows with no unit use the two-argument
        /// call, so a field added here should be added to ToDump too to keep both views in step.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POVG02_MEASURES ping)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{ping.version}"),
                 PrintMeasure.FromEVODebug("State", $"{ping.state}"),
                 PrintMeasure.FromEVODebug("tAmb", $"{ping.tAmb.FromStructToTemp()}{ToErr(ping.measErrors, e_POVG02Meas.tAmb)}", ping.udmT),
                 PrintMeasure.FromEVODebug("tEva", $"{ping.tEva.FromStructToTemp()}{ToErr(ping.measErrors, e_POVG02Meas.tEva)}", ping.udmT),
                 PrintMeasure.FromEVODebug("Pressure", $"{ping.p}{ToErr(ping.measErrors, e_POVG02Meas.p)}", ping.udmP),
                 PrintMeasure.FromEVODebug("MeasErrors", $"0x{ping.measErrors:X2}"),
                 PrintMeasure.FromEVODebug("Battery %", $"{ping.batteryPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
                 PrintMeasure.FromEVODebug("Storage Busy %", $"{ping.storageBusyPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
                 PrintMeasure.FromEVODebug("Rec Interval", $"{ping.recInterval}"),
             };
        }

        /// <summary>
        /// Record dump with fixed units: centigrade for both temperatures and TORR for pressure,
        /// not unit fields read from the record. The epoch is shown as a UTC DateTime through
        /// FromEpoch.
        /// </summary>
        public static string ToDump(this POVG02_FLASH_EVENT rec)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {rec.version}");
            dump.AppendLine($"{"Session",-15}: {rec.session}");
            dump.AppendLine($"{"Epoch",-15}: {rec.epoch.FromEpoch()}");
            dump.AppendLine($"{"tAmb",-15}: {rec.tAmb.FromStructToTemp()}{ToErr(rec.measErrors, e_POVG02Meas.tAmb)}{ToGUI(e_EvoUdm.MEASURE_UNIT_CENTIGRADE)}");
            dump.AppendLine($"{"tEva",-15}: {rec.tEva.FromStructToTemp()}{ToErr(rec.measErrors, e_POVG02Meas.tEva)}{ToGUI(e_EvoUdm.MEASURE_UNIT_CENTIGRADE)}");
            dump.AppendLine($"{"Pressure",-15}: {rec.p}{ToErr(rec.measErrors, e_POVG02Meas.p)}{ToGUI(e_EvoUdm.MEASURE_UNIT_TORR)}");
            dump.AppendLine($"{"MeasErrors",-15}: 0x{rec.measErrors:X2}");
            return dump.ToString();
        }


        /// <summary>
        /// index is only prefixed to each label, so index 3 gives "[3] tAmb", letting rows from
        /// several records share one list and still be told apart.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POVG02_FLASH_EVENT rec, int index)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug($"[{index}] Version", $"{rec.version}"),
                 PrintMeasure.FromEVODebug($"[{index}] Session", $"{rec.session}"),
                 PrintMeasure.FromEVODebug($"[{index}] Epoch", $"{rec.epoch.FromEpoch()}"),
                 PrintMeasure.FromEVODebug($"[{index}] tAmb", $"{rec.tAmb.FromStructToTemp()}{ToErr(rec.measErrors, e_POVG02Meas.tAmb)}", e_EvoUdm.MEASURE_UNIT_CENTIGRADE),
                 PrintMeasure.FromEVODebug($"[{index}] tEva", $"{rec.tEva.FromStructToTemp()}{ToErr(rec.measErrors, e_POVG02Meas.tEva)}", e_EvoUdm.MEASURE_UNIT_CENTIGRADE),
                 PrintMeasure.FromEVODebug($"[{index}] Pressure", $"{rec.p}{ToErr(rec.measErrors, e_POVG02Meas.p)}", e_EvoUdm.MEASURE_UNIT_TORR),
                 PrintMeasure.FromEVODebug($"[{index}] MeasErrors", $"0x{rec.measErrors:X2}"),
             };
        }

        /// <summary>
        /// Both ASCII byte arrays are decoded with Encoding.ASCII and wrapped in quotes, so
        /// trailing padding stays visible; a name "Lab" padded by Randomize shows as 'Lab       '.
        /// GetString throws ArgumentNullException if either array is null, so both must be set
        /// before dumping.
        /// </summary>
        public static string ToDump(this POVG02_CONFIG cfg)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {cfg.version}");
            dump.AppendLine($"{"UdmT",-15}: {cfg.udmT}");
            dump.AppendLine($"{"UdmP",-15}: {cfg.udmP}");
            dump.AppendLine($"{"RecInterval",-15}: {cfg.recInterval}");
            dump.AppendLine($"{"S/N ASCII",-15}: '{Encoding.ASCII.GetString(cfg.snASCIIReadOnly)}'");
            dump.AppendLine($"{"Name",-15}: '{Encoding.ASCII.GetString(cfg.nameASCII)}'");
            dump.AppendLine($"{"S/N",-15}: {cfg.serialNumber}");
            dump.AppendLine($"{"FW ",-15}: {cfg.fwv}");
            return dump.ToString();
        }

        /// <summary>
        /// The S/N ASCII label here goes through the same 15-character alignment as the dump, so it
        /// carries trailing spaces that the other labels in this list do not.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POVG02_CONFIG cfg)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{cfg.version}"),
                 PrintMeasure.FromEVODebug("UdmT", $"{cfg.udmT}"),
                 PrintMeasure.FromEVODebug("UdmP", $"{cfg.udmP}"),
                 PrintMeasure.FromEVODebug("RecInterval", $"{cfg.recInterval}"),
                 PrintMeasure.FromEVODebug($"{"S/N ASCII",-15}", "'" + Encoding.ASCII.GetString(cfg.snASCIIReadOnly) + "'"),
                 PrintMeasure.FromEVODebug("Name", "'" + Encoding.ASCII.GetString(cfg.nameASCII) + "'"),
                 PrintMeasure.FromEVODebug("S/N", $"{cfg.serialNumber}"),
                 PrintMeasure.FromEVODebug("FW ", $"{cfg.fwv}"),
             };
        }

        /// <summary>
        /// Writes straight into the caller's struct through the ref receiver, so it has to be
        /// called on a variable, not on a temporary value. Units and interval are coin flips
        /// between two members each.
        /// </summary>
        public static void Randomize(this ref POVG02_CONFIG cfg, string asciiName, string sn)
        {
            Random random = new Random();
            // Random.Next excludes its upper bound, so version falls in 1 to 254 and is never 0 or
            // 255; fwv below follows the same range.
            cfg.version = (byte)random.Next(1, 255);
            cfg.udmT = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_CENTIGRADE : e_EvoUdm.MEASURE_UNIT_FAHRENHEIT;
            cfg.udmP = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_MILLITOR : e_EvoUdm.MEASURE_UNIT_PASCAL;
            cfg.recInterval = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_1_SECOND : e_RecPeriod.TIMING_DURATION_5_SECONDS;
            // A given name is padded with spaces to at least 10 characters but never cut, so a
            // 12-character name yields 12 bytes. Any non-ASCII character becomes '?' under
            // Encoding.ASCII. With a null or empty name, 10 random letters and digits are used
            // instead.
            if (!string.IsNullOrEmpty(asciiName))
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(asciiName.PadRight(10,' '));
            }
            else
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            }
            // A serial that parses as a uint is kept as is, so "1234" gives 1234. Text such as
            // "12A" or "-5" fails TryParse and falls back to a random value from 1 to 999999998,
            // the same as a null or empty sn.
            if (!string.IsNullOrEmpty(sn))
            {
                uint asUint = 0;
                if (uint.TryParse(sn, out asUint)) cfg.serialNumber = asUint;
                else cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            else
            {
                cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            // The read-only serial text is always random and is not tied to the numeric
            // serialNumber set above.
            cfg.snASCIIReadOnly = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            cfg.fwv = (byte)random.Next(1, 255);
        }
        /// <summary>
        /// Status suffixes come from the packed measStatuses bytes: each value is followed by the
        /// 3-bit status that GetMeasStatus reads at that field's e_POFD02Meas slot. Units are fixed
        /// in the labels, not read from any unit field. Left and right readings map to the p1/p2,
        /// vSat/lSat, tLow/tHigh and sh/sc slots in that order, the same slots the flash record
        /// uses for its low/high and named fields.
        /// </summary>
        static public string ToDump(this POFD02_MEASURES ping)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {ping.version}");
            dump.AppendLine($"{"P left (mBar)",-15}: {ping.p_left_mbar}{ping.measStatuses.ToErr(e_POFD02Meas.p1)}");
            dump.AppendLine($"{"P right (mBar)",-15}: {ping.p_right_mbar}{ping.measStatuses.ToErr(e_POFD02Meas.p2)}");
            dump.AppendLine($"{"tAmb (°C)",-15}: {ping.tAmb_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tAmb)}");
            dump.AppendLine($"{"Sat left (°C)",-15}: {ping.sat_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.vSat)}");
            dump.AppendLine($"{"Sat right (°C)",-15}: {ping.sat_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.lSat)}");
            dump.AppendLine($"{"t left (°C)",-15}: {ping.t_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tLow)}");
            dump.AppendLine($"{"t right (°C)",-15}: {ping.t_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tHigh)}");
            dump.AppendLine($"{"S left (°C)",-15}: {ping.s_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.sh)}");
            dump.AppendLine($"{"S right (°C)",-15}: {ping.s_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.sc)}");
            dump.AppendLine($"{"Refrigerant ID",-15}: {ping.refrigerantId}");
            dump.AppendLine($"{"Mode",-15}: {ping.mode}");
            dump.AppendLine($"{"Vacuum (mTorr)",-15}: {ping.vaacum}{ping.measStatuses.ToErr(e_POFD02Meas.vacuum)}");
            dump.AppendLine($"{"State",-15}: {ping.state}");
            dump.AppendLine($"{"Weight (dag)",-15}: {ping.weight_dag}{ping.measStatuses.ToErr(e_POFD02Meas.weight)}");
            dump.AppendLine($"{"Rec Interval",-15}: {ping.recInterval}");
            dump.AppendLine($"{"Battery %",-15}: {ping.batteryPct}%");
            dump.AppendLine($"{"Storage Busy %",-15}: {ping.storageBusyPct}%");
            return dump.ToString();
        }

        /// <summary>
        /// Same rows and order as the POFD02 ping dump. No measurement passes a unit argument,
        /// since the units are only written in the labels; only the two percentage rows pass
        /// MEASURE_UNIT_PERCENTAGE.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POFD02_MEASURES ping)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{ping.version}"),
                 PrintMeasure.FromEVODebug("P left (mBar)", $"{ping.p_left_mbar}{ping.measStatuses.ToErr(e_POFD02Meas.p1)}"),
                 PrintMeasure.FromEVODebug("P right (mBar)", $"{ping.p_right_mbar}{ping.measStatuses.ToErr(e_POFD02Meas.p2)}"),
                 PrintMeasure.FromEVODebug("tAmb (°C)", $"{ping.tAmb_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tAmb)}"),
                 PrintMeasure.FromEVODebug("Sat left (°C)", $"{ping.sat_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.vSat)}"),
                 PrintMeasure.FromEVODebug("Sat right (°C)", $"{ping.sat_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.lSat)}"),
                 PrintMeasure.FromEVODebug("t left (°C)", $"{ping.t_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tLow)}"),
                 PrintMeasure.FromEVODebug("t right (°C)", $"{ping.t_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.tHigh)}"),
                 PrintMeasure.FromEVODebug("S left (°C)", $"{ping.s_left_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.sh)}"),
                 PrintMeasure.FromEVODebug("S right (°C)", $"{ping.s_right_C_tenth.FromStructToTemp()}{ping.measStatuses.ToErr(e_POFD02Meas.sc)}"),
                 PrintMeasure.FromEVODebug("Refrigerant ID", $"{ping.refrigerantId}"),
                 PrintMeasure.FromEVODebug("Mode", $"{ping.mode}"),
                 PrintMeasure.FromEVODebug("Vacuum (mTorr)", $"{ping.vaacum}{ping.measStatuses.ToErr(e_POFD02Meas.vacuum)}"),
                 PrintMeasure.FromEVODebug("State", $"{ping.state}"),
                 PrintMeasure.FromEVODebug("Weight (dag)", $"{ping.weight_dag}{ping.measStatuses.ToErr(e_POFD02Meas.weight)}"),
                 PrintMeasure.FromEVODebug("Rec Interval", $"{ping.recInterval}"),
                 PrintMeasure.FromEVODebug("Battery %", $"{ping.batteryPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
                 PrintMeasure.FromEVODebug("Storage Busy %", $"{ping.storageBusyPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
             };
        }

        /// <summary>
        /// Same status-slot mapping as the live ping but with low/high field names; Session and
        /// Epoch come first, and the record has no battery, storage or interval rows.
        /// </summary>
        public static string ToDump(this POFD02_FLASH_EVENT rec)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {rec.version}");
            dump.AppendLine($"{"Session",-15}: {rec.session}");
            dump.AppendLine($"{"Epoch",-15}: {rec.epoch.FromEpoch()}");
            dump.AppendLine($"{"pLow (mBar)",-15}: {rec.pLow_mbar}{rec.measStatuses.ToErr(e_POFD02Meas.p1)}");
            dump.AppendLine($"{"pHigh (mBar)",-15}: {rec.pHigh_mbar}{rec.measStatuses.ToErr(e_POFD02Meas.p2)}");
            dump.AppendLine($"{"tAmb (°C)",-15}: {rec.tAmb_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tAmb)}");
            dump.AppendLine($"{"vSat (°C)",-15}: {rec.vSat_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.vSat)}");
            dump.AppendLine($"{"lSat (°C)",-15}: {rec.lSat_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.lSat)}");
            dump.AppendLine($"{"tLow (°C)",-15}: {rec.tLow_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tLow)}");
            dump.AppendLine($"{"tHigh (°C)",-15}: {rec.tHigh_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tHigh)}");
            dump.AppendLine($"{"SH (°C)",-15}: {rec.sh_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.sh)}");
            dump.AppendLine($"{"SC (°C)",-15}: {rec.sc_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.sc)}");
            dump.AppendLine($"{"Refrigerant ID",-15}: {rec.refrigerantId}");
            dump.AppendLine($"{"Mode",-15}: {rec.mode}");
            dump.AppendLine($"{"Vacuum (mTorr)",-15}: {rec.vaacum}{rec.measStatuses.ToErr(e_POFD02Meas.vacuum)}");
            dump.AppendLine($"{"State",-15}: {rec.state}");
            dump.AppendLine($"{"Weight (dag)",-15}: {rec.weight_dag}{rec.measStatuses.ToErr(e_POFD02Meas.weight)}");
            return dump.ToString();
        }


        /// <summary>
        /// Same rows as the record dump, each label prefixed with the bracketed index so several
        /// records can be listed together.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POFD02_FLASH_EVENT rec, int index)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug($"[{index}] Version", $"{rec.version}"),
                 PrintMeasure.FromEVODebug($"[{index}] Session", $"{rec.session}"),
                 PrintMeasure.FromEVODebug($"[{index}] Epoch", $"{rec.epoch.FromEpoch()}"),
                 PrintMeasure.FromEVODebug($"[{index}] pLow (mBar)", $"{rec.pLow_mbar}{rec.measStatuses.ToErr(e_POFD02Meas.p1)}"),
                 PrintMeasure.FromEVODebug($"[{index}] pHigh (mBar)", $"{rec.pHigh_mbar}{rec.measStatuses.ToErr(e_POFD02Meas.p2)}"),
                 PrintMeasure.FromEVODebug($"[{index}] tAmb (°C)", $"{rec.tAmb_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tAmb)}"),
                 PrintMeasure.FromEVODebug($"[{index}] vSat (°C)", $"{rec.vSat_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.vSat)}"),
                 PrintMeasure.FromEVODebug($"[{index}] lSat (°C)", $"{rec.lSat_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.lSat)}"),
                 PrintMeasure.FromEVODebug($"[{index}] tLow (°C)", $"{rec.tLow_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tLow)}"),
                 PrintMeasure.FromEVODebug($"[{index}] tHigh (°C)", $"{rec.tHigh_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.tHigh)}"),
                 PrintMeasure.FromEVODebug($"[{index}] SH (°C)", $"{rec.sh_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.sh)}"),
                 PrintMeasure.FromEVODebug($"[{index}] SC (°C)", $"{rec.sc_C_tenth.FromStructToTemp()}{rec.measStatuses.ToErr(e_POFD02Meas.sc)}"),
                 PrintMeasure.FromEVODebug($"[{index}] Refrigerant ID", $"{rec.refrigerantId}"),
                 PrintMeasure.FromEVODebug($"[{index}] Mode", $"{rec.mode}"),
                 PrintMeasure.FromEVODebug($"[{index}] Vacuum (mTorr)", $"{rec.vaacum}{rec.measStatuses.ToErr(e_POFD02Meas.vacuum)}"),
                 PrintMeasure.FromEVODebug($"[{index}] State", $"{rec.state}"),
                 PrintMeasure.FromEVODebug($"[{index}] Weight (dag)", $"{rec.weight_dag}{rec.measStatuses.ToErr(e_POFD02Meas.weight)}"),
             };
        }

        /// <summary>
        /// The two flag rows test one bit each of settings through Pofd02SettingsIsOn and print
        /// True or False. Labels longer than 15 characters, such as the tightness and vacuum ones,
        /// are not cut by the -15 alignment, so their colons sit further right than the rest.
        /// </summary>
        public static string ToDump(this POFD02_CONFIG cfg)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {cfg.version}");
            dump.AppendLine($"{"UdmT",-15}: {cfg.udmT}");
            dump.AppendLine($"{"UdmP",-15}: {cfg.udmP}");
            dump.AppendLine($"{"UdmVacuum",-15}: {cfg.udmVacuum}");
            dump.AppendLine($"{"UdmWeight",-15}: {cfg.udmWeight}");
            dump.AppendLine($"{"Refrigerant ID",-15}: {cfg.refrigerantId}");
            dump.AppendLine($"{"Mode",-15}: {cfg.mode}");
            dump.AppendLine($"{"RecInterval",-15}: {cfg.recInterval}");
            dump.AppendLine($"{"Brightness",-15}: {cfg.brightness}");
            dump.AppendLine($"{"auto off",-15}: {cfg.auto_off}");
            dump.AppendLine($"{"Energy save",-15}: {cfg.auto_energy_save}");
            dump.AppendLine($"{"Language",-15}: {cfg.language}");
            dump.AppendLine($"{"Dark Mode",-15}: {cfg.settings.Pofd02SettingsIsOn(e_EvoPofd02Settings.darkMode)}");
            dump.AppendLine($"{"Tightness Temp Compensation Active",-15}: {cfg.settings.Pofd02SettingsIsOn(e_EvoPofd02Settings.tightnessTempComp)}");
            dump.AppendLine($"{"Tightness leak",-15}: {cfg.tighness_acceptable_leak_percentage}");
            dump.AppendLine($"{"Tightness Test Duration",-15}: {cfg.tighness_test_duration}");
            dump.AppendLine($"{"Vacuum target",-15}: {cfg.vacuum_target_value}");
            dump.AppendLine($"{"Vacuum alarm threshold",-15}: {cfg.vacuum_test_alarm_threshold}");
            dump.AppendLine($"{"Vacuum target time",-15}: {cfg.vacuum_target_time}");
            dump.AppendLine($"{"Vaccum test duration",-15}: {cfg.vacuum_test_duration}");
            dump.AppendLine($"{"S/N ASCII",-15}: '{Encoding.ASCII.GetString(cfg.snASCIIReadOnly)}'");
            dump.AppendLine($"{"Name",-15}: '{Encoding.ASCII.GetString(cfg.nameASCII)}'");
            dump.AppendLine($"{"S/N",-15}: {cfg.serialNumber}");
            dump.AppendLine($"{"FW ",-15}: {cfg.fwv}");
            return dump.ToString();
        }

        /// <summary>
        /// Rows follow the config dump's order with slightly different label casing; a config field
        /// added to one view should be added to the other as well.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POFD02_CONFIG cfg)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{cfg.version}"),
                 PrintMeasure.FromEVODebug("UdmT", $"{cfg.udmT}"),
                 PrintMeasure.FromEVODebug("UdmP", $"{cfg.udmP}"),
                 PrintMeasure.FromEVODebug("UdmVacuum", $"{cfg.udmVacuum}"),
                 PrintMeasure.FromEVODebug("UdmWeight", $"{cfg.udmWeight}"),
                 PrintMeasure.FromEVODebug("Refrigerant ID", $"{cfg.refrigerantId}"),
                 PrintMeasure.FromEVODebug("Mode", $"{cfg.mode}"),
                 PrintMeasure.FromEVODebug("RecInterval", $"{cfg.recInterval}"),
                 PrintMeasure.FromEVODebug("Brightness", $"{cfg.brightness}"),
                 PrintMeasure.FromEVODebug("Auto Off", $"{cfg.auto_off}"),
                 PrintMeasure.FromEVODebug("Energy Save", $"{cfg.auto_energy_save}"),
                 PrintMeasure.FromEVODebug("Language", $"{cfg.language}"),
                 PrintMeasure.FromEVODebug("Dark Mode", $"{cfg.settings.Pofd02SettingsIsOn(e_EvoPofd02Settings.darkMode)}"),
                 PrintMeasure.FromEVODebug("Tightness Temp Compensation Active", $"{cfg.settings.Pofd02SettingsIsOn(e_EvoPofd02Settings.tightnessTempComp)}"),
                 PrintMeasure.FromEVODebug("Tightness Leak", $"{cfg.tighness_acceptable_leak_percentage}"),
                 PrintMeasure.FromEVODebug("Tightness Test Duration", $"{cfg.tighness_test_duration}"),
                 PrintMeasure.FromEVODebug("Vacuum target", $"{cfg.vacuum_target_value}"),
                 PrintMeasure.FromEVODebug("Vacuum alarm threshold", $"{cfg.vacuum_test_alarm_threshold}"),
                 PrintMeasure.FromEVODebug("Vacuum target time", $"{cfg.vacuum_target_time}"),
                 PrintMeasure.FromEVODebug("Vaccum test duration", $"{cfg.vacuum_test_duration}"),
                 PrintMeasure.FromEVODebug("S/N ASCII", "'" + Encoding.ASCII.GetString(cfg.snASCIIReadOnly) + "'"),
                 PrintMeasure.FromEVODebug("Name", "'" + Encoding.ASCII.GetString(cfg.nameASCII) + "'"),
                 PrintMeasure.FromEVODebug("S/N", $"{cfg.serialNumber}"),
                 PrintMeasure.FromEVODebug("FW", $"{cfg.fwv}"),
             };
        }

        /// <summary>
        /// Fills every config field in place through the ref receiver. Each upper bound given to
        /// Random.Next is exclusive, so the ranges below stop one short of the second number.
        /// </summary>
        public static void Randomize(this ref POFD02_CONFIG cfg, string asciiName, string sn)
        {
            Random random = new Random();
            cfg.version = (byte)random.Next(1, 255);
            cfg.udmT = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_CENTIGRADE : e_EvoUdm.MEASURE_UNIT_FAHRENHEIT;
            cfg.udmP = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_MILLITOR : e_EvoUdm.MEASURE_UNIT_PASCAL;
            cfg.udmVacuum = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_MILLITOR : e_EvoUdm.MEASURE_UNIT_PASCAL;
            cfg.udmWeight = random.NextDouble() < 0.5 ? e_EvoUdm.MEASURE_UNIT_KILOGRAM : e_EvoUdm.MEASURE_UNIT_POUND;
            // refrigerantId is drawn from 0 to 146 and mode from 0 to 4, then cast straight to the
            // enums, so the result is whichever member has that number, if any.
            cfg.refrigerantId = (e_EvoGas)random.Next(0, 147);
            cfg.mode = (e_EvoRefrMode)random.Next(0, 5);
            cfg.recInterval = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_5_SECONDS : e_RecPeriod.TIMING_DURATION_1_SECOND;
            // Brightness ends up in 50 to 99, while the auto-off and energy-save timers are always
            // given the same fixed values rather than drawn.
            cfg.brightness = (byte)random.Next(50, 100);
            cfg.auto_off = e_RecPeriod.TIMING_DURATION_1_MINUTE;
            cfg.auto_energy_save = e_RecPeriod.TIMING_DURATION_5_MINUTES;
            // Language is 1 to 4 and the acceptable leak percentage 1 to 99.
            cfg.language = (e_EvoLanguages)random.Next(1, 5);
            cfg.tighness_acceptable_leak_percentage = (byte)random.Next(1, 100);
            // Each flag is set or cleared on the settings field of the caller's struct through the
            // ref extension, so bits other than the one named are left as they were.
            cfg.settings.Pofd02SettingsSet(e_EvoPofd02Settings.darkMode, random.NextDouble() >= 0.5);
            cfg.settings.Pofd02SettingsSet(e_EvoPofd02Settings.tightnessTempComp, random.NextDouble() >= 0.5);
            cfg.tighness_test_duration = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_1_MINUTE : e_RecPeriod.TIMING_DURATION_5_MINUTES;
            // Vacuum target falls in 1 to 999 and the alarm threshold in 1 to 99.
            cfg.vacuum_target_value = (ushort)random.Next(1, 1000);
            cfg.vacuum_test_alarm_threshold = (ushort)random.Next(1, 100);
            cfg.vacuum_target_time = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_15_SECONDS : e_RecPeriod.TIMING_DURATION_30_SECONDS;
            cfg.vacuum_test_duration = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_1_MINUTE : e_RecPeriod.TIMING_DURATION_5_MINUTES;
            // Name and serial follow the same rules as the POVG02 overload: pad but not cut a
            // given name, and keep a serial only when it parses as a uint.
            if (!string.IsNullOrEmpty(asciiName))
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(asciiName.PadRight(10, ' '));
            }
            else
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            }
            if (!string.IsNullOrEmpty(sn))
            {
                uint asUint = 0;
                if (uint.TryParse(sn, out asUint)) cfg.serialNumber = asUint;
                else cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            else
            {
                cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            cfg.snASCIIReadOnly = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            cfg.fwv = (byte)random.Next(1, 255);
        }

        /// <summary>
        /// The SBT001 ping has a single measurement, so its ToErr overload takes the whole
        /// measErrors value with no slot argument. The unit is always centigrade, as no unit field
        /// is read.
        /// </summary>
        static public string ToDump(this SBT001_MEASURES ping)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {ping.version}");
            dump.AppendLine($"{"Temperature",-15}: {ping.t.FromStructToTemp()}{ping.measErrors.ToErr()}{e_EvoUdm.MEASURE_UNIT_CENTIGRADE.ToGUI()}");
            dump.AppendLine($"{"Battery %",-15}: {ping.batteryPct}%");
            dump.AppendLine($"{"Status",-15}: {ping.state}");
            dump.AppendLine($"{"MeasErrors",-15}: 0x{ping.measErrors:X2}");
            dump.AppendLine($"{"StorageBusy %",-15}: {ping.storageBusyPct}%");

            return dump.ToString();
        }

        /// <summary>
        /// One row per dump line in the same order; temperature and the two percentages pass their
        /// unit separately.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this SBT001_MEASURES ping)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{ping.version}"),
                 PrintMeasure.FromEVODebug("Temperature", $"{ping.t.FromStructToTemp()}{ping.measErrors.ToErr()}", e_EvoUdm.MEASURE_UNIT_CENTIGRADE),
                 PrintMeasure.FromEVODebug("Battery %", $"{ping.batteryPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
                 PrintMeasure.FromEVODebug("Status", $"{ping.state}"),
                 PrintMeasure.FromEVODebug("MeasErrors", $"0x{ping.measErrors:X2}"),
                 PrintMeasure.FromEVODebug("StorageBusy %", $"{ping.storageBusyPct}", e_EvoUdm.MEASURE_UNIT_PERCENTAGE),
             };
        }

        /// <summary>
        /// Record dump with the bracket-free labels; the single temperature uses the same
        /// whole-value error check as the ping.
        /// </summary>
        public static string ToDump(this SBT001_FLASH_EVENT rec)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {rec.version}");
            dump.AppendLine($"{"Session",-15}: {rec.session}");
            dump.AppendLine($"{"Epoch",-15}: {rec.epoch.FromEpoch()}");
            dump.AppendLine($"{"t",-15}: {rec.t.FromStructToTemp()}{rec.measErrors.ToErr()}{e_EvoUdm.MEASURE_UNIT_CENTIGRADE.ToGUI()}");
            dump.AppendLine($"{"MeasErrors",-15}: 0x{rec.measErrors:X2}");
            return dump.ToString();
        }


        /// <summary>
        /// The index prefix keeps rows from several records distinct in one list.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this SBT001_FLASH_EVENT rec, int index)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug($"[{index}] Version", $"{rec.version}"),
                 PrintMeasure.FromEVODebug($"[{index}] Session", $"{rec.session}"),
                 PrintMeasure.FromEVODebug($"[{index}] Epoch", $"{rec.epoch.FromEpoch()}"),
                 PrintMeasure.FromEVODebug($"[{index}] t", $"{rec.t.FromStructToTemp()}{rec.measErrors.ToErr()}", e_EvoUdm.MEASURE_UNIT_CENTIGRADE),
                 PrintMeasure.FromEVODebug($"[{index}] MeasErrors", $"0x{rec.measErrors:X2}")
             };
        }

        /// <summary>
        /// Config dump with names shown in quotes; as elsewhere, both ASCII arrays must be non-null
        /// for GetString.
        /// </summary>
        public static string ToDump(this SBT001_CONFIG cfg)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"Version",-15}: {cfg.version}");
            dump.AppendLine($"{"S/N ASCII",-15}: '{Encoding.ASCII.GetString(cfg.snASCIIReadOnly)}'");
            dump.AppendLine($"{"Name",-15}: '{Encoding.ASCII.GetString(cfg.nameASCII)}'");
            dump.AppendLine($"{"S/N",-15}: {cfg.serialNumber}");
            dump.AppendLine($"{"FW ",-15}: {cfg.fwv}");
            dump.AppendLine($"{"Branch",-15}: {cfg.branch}");
            dump.AppendLine($"{"Rec.Int.",-15}: {cfg.recInterval}%");
            return dump.ToString();
        }

        /// <summary>
        /// Same seven fields as the SBT001 config dump, in the same order.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this SBT001_CONFIG cfg)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("Version", $"{cfg.version}"),
                 PrintMeasure.FromEVODebug("S/N ASCII", "'"+Encoding.ASCII.GetString(cfg.snASCIIReadOnly)+"'"),
                 PrintMeasure.FromEVODebug("Name", "'"+Encoding.ASCII.GetString(cfg.nameASCII)+"'"),
                 PrintMeasure.FromEVODebug("S/N", $"{cfg.serialNumber}"),
                 PrintMeasure.FromEVODebug("FW ", $"{cfg.fwv}"),
                 PrintMeasure.FromEVODebug("Branch ", $"{cfg.branch}"),
                 PrintMeasure.FromEVODebug("Rec.Int.", $"{cfg.recInterval}"),
             };
        }

        /// <summary>
        /// Same version, name, serial, read-only serial and firmware rules as the other Randomize
        /// overloads. Branch and record interval are then coin flips between two members each.
        /// </summary>
        public static void Randomize(this ref SBT001_CONFIG cfg, string asciiName, string sn)
        {
            Random random = new Random();
            cfg.version = (byte)random.Next(1, 255);
            if (!string.IsNullOrEmpty(asciiName))
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(asciiName.PadRight(10, ' '));
            }
            else
            {
                cfg.nameASCII = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            }
            if (!string.IsNullOrEmpty(sn))
            {
                uint asUint = 0;
                if (uint.TryParse(sn, out asUint)) cfg.serialNumber = asUint;
                else cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            else
            {
                cfg.serialNumber = (uint)random.Next(1, 999999999);
            }
            cfg.snASCIIReadOnly = Encoding.ASCII.GetBytes(GenerateRandomAsciiString(10));
            cfg.fwv = (byte)random.Next(1, 255);
            cfg.branch = random.NextDouble() < 0.5 ? e_SBT001Branch.Cold : e_SBT001Branch.Hot;
            cfg.recInterval = random.NextDouble() < 0.5 ? e_RecPeriod.TIMING_DURATION_5_SECONDS : e_RecPeriod.TIMING_DURATION_1_SECOND;
        }

        /// <summary>
        /// Header block that every beacon dump starts with.
        /// </summary>
        public static string ToDump(this BEACON_HEADER header)
        {
            StringBuilder dump = new StringBuilder();
            dump.AppendLine($"{"DeviceId",-15}: {header.DeviceId}");
            dump.AppendLine($"{"Version",-15}: {header.version}");
            return dump.ToString();
        }

        public static List<PrintMeasure> ToDebugMeasures(this BEACON_HEADER header)
        {
            return new List<PrintMeasure>
            {
                 PrintMeasure.FromEVODebug("DeviceId", $"{header.DeviceId}"),
                 PrintMeasure.FromEVODebug("Version", $"{header.version}"),
             };
        }

        /// <summary>
        /// Header lines come first, then the beacon fields. Units here are literal text after the
        /// value and suffix rather than ToGUI output. Errors are flag tests on errs, so vacuum 500
        /// with the pressure bit set prints "500-ERRmTorr".
        /// </summary>
        public static string ToDump(this POVG02_BEACON beacon)
        {
            StringBuilder dump = new StringBuilder();
            dump.Append(beacon.header.ToDump());
            dump.AppendLine($"{"Vacuum",-15}: {beacon.vacuum_mtorr}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_PRESSURE_ERROR)}mTorr");
            dump.AppendLine($"{"tAmb",-15}: {beacon.tAmb_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_T_AMB_ERROR)}°C");
            dump.AppendLine($"{"tEva",-15}: {beacon.tEva_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_T_EVA_ERROR)}°C");
            dump.AppendLine($"{"Battery %",-15}: {beacon.battery_pct}%");
            return dump.ToString();
        }


        /// <summary>
        /// Starts with the two header rows from BEACON_HEADER.ToDebugMeasures, so the list holds
        /// two more entries than the beacon's own fields. Units stay inside the value text and no
        /// unit argument is passed.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POVG02_BEACON beacon)
        {
            List<PrintMeasure> measures = new List<PrintMeasure>();
            measures.AddRange(beacon.header.ToDebugMeasures());
            measures.Add(PrintMeasure.FromEVODebug("Vacuum", $"{beacon.vacuum_mtorr}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_PRESSURE_ERROR)}mTorr"));
            measures.Add(PrintMeasure.FromEVODebug("tAmb", $"{beacon.tAmb_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_T_AMB_ERROR)}°C"));
            measures.Add(PrintMeasure.FromEVODebug("tEva", $"{beacon.tEva_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POVG02_T_EVA_ERROR)}°C"));
            measures.Add(PrintMeasure.FromEVODebug("Battery", $"{beacon.battery_pct}%"));

            return measures;
        }

        /// <summary>
        /// Same layout as the POVG02 beacon dump: header first, then pressures in mBar and
        /// temperatures in tenths shown as °C, each followed by its "-ERR" flag suffix.
        /// </summary>
        public static string ToDump(this POFD02_BEACON beacon)
        {
            StringBuilder dump = new StringBuilder();
            dump.Append(beacon.header.ToDump());
            dump.AppendLine($"{"P-l",-15}: {beacon.pLow_mBar}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_P_LOW_ERROR)}mBar");
            dump.AppendLine($"{"P-h",-15}: {beacon.pHigh_mBar}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_P_HIGH_ERROR)}mBar");
            dump.AppendLine($"{"tAmb",-15}: {beacon.tAmb_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_AMB_ERROR)}°C");
            dump.AppendLine($"{"t-l",-15}: {beacon.tLow_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_LOW_ERROR)}°C");
            dump.AppendLine($"{"t-h",-15}: {beacon.tHigh_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_HIGH_ERROR)}°C");
            dump.AppendLine($"{"Gas",-15}: {beacon.refrigerantId}");
            dump.AppendLine($"{"Battery",-15}: {beacon.battery_pct}%");
            return dump.ToString();
        }


        /// <summary>
        /// Header rows, then one row per beacon field, in the same order as the POFD02 beacon dump.
        /// </summary>
        public static List<PrintMeasure> ToDebugMeasures(this POFD02_BEACON beacon)
        {
            List<PrintMeasure> measures = new List<PrintMeasure>();
            measures.AddRange(beacon.header.ToDebugMeasures());
            measures.Add(PrintMeasure.FromEVODebug("P-l", $"{beacon.pLow_mBar}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_P_LOW_ERROR)}mBar"));
            measures.Add(PrintMeasure.FromEVODebug("P-h", $"{beacon.pHigh_mBar}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_P_HIGH_ERROR)}mBar"));
            measures.Add(PrintMeasure.FromEVODebug("tAmb", $"{beacon.tAmb_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_AMB_ERROR)}°C"));
            measures.Add(PrintMeasure.FromEVODebug("t-l", $"{beacon.tLow_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_LOW_ERROR)}°C"));
            measures.Add(PrintMeasure.FromEVODebug("t-h", $"{beacon.tHigh_C_tenth.FromStructToTemp()}{beacon.errs.ToErr(e_BeaconMeasErrors.POFD02_T_HIGH_ERROR)}°C"));
            measures.Add(PrintMeasure.FromEVODebug("Gas", $"{beacon.refrigerantId}"));
            measures.Add(PrintMeasure.FromEVODebug("Battery", $"{beacon.battery_pct}%"));

            return measures;
        }

        /// <summary>
        /// Returns the e_EvoLanguages member whose name equals lang exactly, with case counting. A
        /// null, empty, differently cased or unknown string gives LANGUAGE_NONE. Every member is
        /// scanned on each call.
        /// </summary>
        public static e_EvoLanguages FromLanguagePCom(this string lang)
        {
            foreach (e_EvoLanguages e in Enum.GetValues(typeof(e_EvoLanguages)))
            {
                if (e.ToString() == lang)
                {
                    return e;
                }
            }
            return e_EvoLanguages.LANGUAGE_NONE;
        }

        /// <summary>
        /// Maps a unit to the short text shown after a value. Only the five listed units have
        /// hand-written symbols.
        /// </summary>
        public static string ToGUI(this e_EvoUdm udm)
        {
            switch (udm)
            {
                case e_EvoUdm.MEASURE_UNIT_CENTIGRADE:
                    return "°C";

                case e_EvoUdm.MEASURE_UNIT_FAHRENHEIT:
                    return "°F";

                case e_EvoUdm.MEASURE_UNIT_TORR:
                    return "mTor";

                case e_EvoUdm.MEASURE_UNIT_PASCAL:
                    return "Pa";

                case e_EvoUdm.MEASURE_UNIT_PERCENTAGE:
                    return "%";

                default:
                    // Any other unit falls back to its enum name without the prefix, so
                    // MEASURE_UNIT_KILOGRAM becomes "KILOGRAM".
                    return udm.ToString().Replace("MEASURE_UNIT_", "");
            }

        }


        /// <summary>
        /// Reads epoch as whole seconds since the Unix epoch and returns a DateTime of kind Utc.
        /// Every uint value lies inside the range DateTimeOffset accepts, so no input throws. Zero
        /// gives the start of the Unix epoch.
        /// </summary>
        public static DateTime FromEpoch(this uint epoch)
        {
            return DateTimeOffset.FromUnixTimeSeconds(epoch).UtcDateTime;
        }

        /// <summary>
        /// Stored temperatures are tenths of a degree: 235 gives "23.5", -47 gives "-4.7", and the
        /// largest short, 32767, gives "3276.7". F1 uses the current culture, so the decimal mark
        /// can be a comma.
        /// </summary>
        public static string FromStructToTemp(this short temp)
        {
            return (temp / 10.0f).ToString("F1");
        }

        /// <summary>
        /// Picks each character uniformly from 62 upper- and lower-case letters and digits. A
        /// length of 0 returns an empty string, and a negative length throws from the StringBuilder
        /// constructor.
        /// </summary>
        public static string GenerateRandomAsciiString(int length)
        {

            Random random = new Random();

            StringBuilder result = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                result.Append("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789"[random.Next("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".Length)]);
            }
            return result.ToString();
        }
        /// <summary>
        /// Bit test rather than equality: if any bit of meas is also set in value, the reading is
        /// marked. With value holding two error bits, asking for either one still gives "-ERR".
        /// </summary>
        public static string ToErr(this e_BeaconMeasErrors value, e_BeaconMeasErrors meas)
        {
            if ((value & meas) == 0)
            {
                return "";
            }
            else
            {
                return "-ERR";
            }
        }
        /// <summary>
        /// The whole value is compared against each error code, so it has to equal that code
        /// exactly to produce a suffix. Only p, tAmb and tEva have cases; any other measure, or a
        /// value matching no code, returns an empty string.
        /// </summary>
        public static string ToErr(this e_POVG02MeasErrors value, e_POVG02Meas meas)
        {
            switch (meas)
            {
                case e_POVG02Meas.p:
                    switch (value)
                    {
                        case e_POVG02MeasErrors.pCalError:
                            return "-CAL";

                        case e_POVG02MeasErrors.pOutOfRangeError:
                            return "-OVR";

                        default:
                            return "";
                    }
                case e_POVG02Meas.tAmb:
                    switch (value)
                    {
                        case e_POVG02MeasErrors.tAmbCalError:
                            return "-CAL";

                        case e_POVG02MeasErrors.tAmbOutOfRangeError:
                            return "-OVR";

                        default:
                            return "";
                    }
                case e_POVG02Meas.tEva:
                    switch (value)
                    {
                        case e_POVG02MeasErrors.tEvaCalError:
                            return "-CAL";

                        case e_POVG02MeasErrors.tEvaOutOfRangeError:
                            return "-OVR";

                        default:
                            return "";
                    }

            }
            return "";
        }

        /// <summary>
        /// Decodes the 3-bit status at the slot for meas through GetMeasStatus and maps four
        /// problem statuses to suffixes. Any other status leaves the reading unmarked with an empty
        /// string.
        /// </summary>
        public static string ToErr(this byte[] value, e_POFD02Meas meas)
        {
            e_POFD02MeasStatus measErr = value.GetMeasStatus(meas);
            switch(measErr)
            {
                case e_POFD02MeasStatus.MEASURE_STATUS_MISSING:
                    return "-MIS";
                case e_POFD02MeasStatus.MEASURE_STATUS_OUT_OF_RANGE:
                    return "-OVR";
                case e_POFD02MeasStatus.MEASURE_STATUS_NOT_CALIBRATED:
                    return "-CAL";
                case e_POFD02MeasStatus.MEASURE_STATUS_FROZEN:
                    return "-FRZ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Single-measurement form of the error suffix: an exact match on the calibration or
        /// out-of-range code, otherwise an empty string.
        /// </summary>
        public static string ToErr(this e_SBT001MeasErrors value)
        {
            switch (value)
            {
                case e_SBT001MeasErrors.tCalError:
                    return "-CAL";

                case e_SBT001MeasErrors.tOutOfRangeError:
                    return "-OVR";

                default:
                    return "";
            }
        }

        /// <summary>
        /// True when any bit of meas is set in value, so value 0b0101 with meas 0b0100 gives true.
        /// </summary>
        public static bool Pofd02SettingsIsOn(this e_EvoPofd02Settings value, e_EvoPofd02Settings meas)
        {
            return (value & meas) != 0;
        }

        /// <summary>
        /// Changes the caller's variable through the ref receiver. Turning a flag on ORs in the
        /// meas bits and keeps every other bit.
        /// </summary>
        public static void Pofd02SettingsSet(this ref e_EvoPofd02Settings value, e_EvoPofd02Settings meas, bool isOn)
        {
            if (isOn)
            {
                value = value | meas;
            }
            else
            {
                // Clearing works on the byte form: ANDing with the complement of meas keeps the
                // other bits, so value 0b0111 with meas 0b0010 gives 0b0101. The byte casts drop
                // anything above the low eight bits.
                value = (e_EvoPofd02Settings)((byte)value & ~(byte)meas);
            }
        }
        /// <summary>
        /// Status fields are 3 bits wide, packed back to back in s, and the e_POFD02Meas value is
        /// used as the bit offset where a field starts, counting from the low bit of byte 0.
        /// </summary>
        public static e_POFD02MeasStatus GetMeasStatus(this byte[] s, e_POFD02Meas m)
        {
            e_POFD02Meas startBit = m;
            // Offset / 8 picks the byte and offset % 8 the first bit inside it, so offset 11 gives
            // byte 1, bit 3.
            int byteIndex = (int)startBit / 8;
            int bitIndex = (int)startBit % 8;

            // A field starting at bit 0 to 5 ends by bit 7 and fits in one byte; one starting at
            // bit 5 uses bits 5, 6 and 7.
            if (bitIndex <= 5)
            {
                return (e_POFD02MeasStatus)((s[byteIndex] >> bitIndex) & 0b111);
            }

            // Offsets ending in bit 6 or 7 run into the next byte, so s must also hold index
            // byteIndex + 1 or the read throws IndexOutOfRangeException.
            byte b1 = s[byteIndex];
            byte b2 = s[byteIndex + 1];

            // The top 8 - bitIndex bits of b1 form the low part of the status, and extraBitsCount
            // low bits of b2 form the rest. For bitIndex 6: b1 >> 6 gives 2 bits, extraBitsCount
            // is 1, and b2 & 1 is shifted left by 2, so b1 0b11000000 with b2 0b00000001 yields
            // 0b111.
            int bitsFromB1 = b1 >> bitIndex;
            int extraBitsCount = 3 - (8 - bitIndex);
            int bitsFromB2 = b2 & ((1 << extraBitsCount) - 1);
            return (e_POFD02MeasStatus)((bitsFromB1 | (bitsFromB2 << (8 - bitIndex))) & 0b111);

        }

        /// <summary>
        /// Feeds four hand-built two-byte status arrays to GetMeasStatus, each paired with a
        /// measure slot and the status listed for it.
        /// </summary>
        public static void TestGetMeasStatus()
        {
            TestGetMeasStatus(new byte[] { 0b00000010, 0x00000000 }, e_POFD02Meas.p1, e_POFD02MeasStatus.MEASURE_STATUS_FROZEN);
            TestGetMeasStatus(new byte[] { 0b00011000, 0x00000000 }, e_POFD02Meas.p2, e_POFD02MeasStatus.MEASURE_STATUS_OUT_OF_RANGE);
            TestGetMeasStatus(new byte[] { 0b00000000, 0x00000001 }, e_POFD02Meas.tAmb, e_POFD02MeasStatus.MEASURE_STATUS_NOT_CALIBRATED);
            TestGetMeasStatus(new byte[] { 0b00011000, 0b00000011 }, e_POFD02Meas.vSat, e_POFD02MeasStatus.MEASURE_STATUS_MISSING);
        }
        /// <summary>
        /// Decodes val at the slot for meas through the same GetMeasStatus path that the POFD02
        /// ToErr overload uses.
        /// </summary>
        private static void TestGetMeasStatus(byte[] val, e_POFD02Meas meas, e_POFD02MeasStatus expected)
        {
            var res = val.GetMeasStatus(meas);
        }
    }
}
