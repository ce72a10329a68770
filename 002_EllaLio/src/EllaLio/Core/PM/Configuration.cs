/*
 * Supplies default data and fixed lists for the instrument configuration: sensor templates and
 * fuel LEL values are parsed from embedded text, and FillDefaultForSensor uses LoadTemplate to
 * write one sensor slot's calibration, combustible fuel, alarm thresholds and unit into
 * caller-owned structures. Each threshold and the fuel type come from the instrument's stored
 * defaults when those are valid and set, else from the sensor template, else they are left as they
 * were. SensorsInstallable gives the commercial names allowed for a model and physical position,
 * and CommercialNameToSensorList turns one such name into its sensor codes. The remaining members
 * build blank measurement and flash images and return the supported models, sensor codes, units,
 * languages and clock date bounds. The class keeps no state, and the hard-coded list properties
 * build a new list on each read.
 */
using MITEVEX.Utility.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.PM
{
    public static class Configuration
    {
        /// <summary>
        /// Both calibration periods are constants returned by the getters, with no backing field,
        /// so changing them means editing these getters.
        /// </summary>
        public static int CalibExpirationWarningDays { get { return 30; } }
        public static int CalibExpirationDays { get { return 180; } }

        /// <summary>
        /// Parses the sensors_config text into the list of sensor templates on each access.
        /// LoadTemplate, GetAlarmDefaultPercentageForLELSensors and ExcelVersion all read it, and
        /// LoadTemplate picks entries by sensor code.
        /// </summary>
        private static List<DataStructs.senJson> SensorTemplates
        {
            get
            {
                return MITEVEX.Utility.Core.Utility.DeserializeObject<List<DataStructs.senJson>>(json.sensors_config);
            }
        }
        /// <summary>
        /// Parses the senseLELs text into per-fuel entries. FillDefaultForSensor looks up the LEL
        /// of the fuel that matches the sensor's combustible type, so it can convert %LEL alarm
        /// thresholds to ppm.
        /// </summary>
        public static List<DataStructs.SenseLELs> SenseLELs
        {
            get
            {
                return Utility.DeserializeObject<List<DataStructs.SenseLELs>>(json.senseLELs);
            }
        }
        /// <summary>
        /// Takes VersionExcel from the first template only. First throws InvalidOperationException
        /// if the parsed template list is empty.
        /// </summary>
        public static string ExcelVersion { get { return SensorTemplates.First().VersionExcel; } }

        /// <summary>
        /// Writes the defaults for the slot indexed by sensorId into sensor and config, which are
        /// passed by ref so changes land in the caller's structures. LoadTemplate runs first and
        /// throws for an out-of-range or unknown code before anything is written. The fuel type,
        /// four alarm thresholds and the measure unit are set afterwards. fm is only handed to
        /// config.defaults.IsValid, to decide whether the stored defaults may be used.
        /// </summary>
        public static void FillDefaultForSensor(ref DataStructs.SENSOR_DATA sensor, ref DataStructs.MEMORY_INSTRUMENT_CONFIG config, e_SENSOR sensorId, e_SENSOR_CODE sensorCode, string serialNumber, bool resetCalibration, bool fakeCalibration, bool factoryReset, e_SoftwareMissingFeatures fm)
        {
            // templateJson is the raw template entry. Its DefaultAlarm values are the second
            // choice for each threshold below, and it also feeds the hard-coded combustible
            // defaults.
            DataStructs.SENSOR_CAL senCalTemplate = LoadTemplate(sensorId, sensorCode, serialNumber, resetCalibration, fakeCalibration, out var templateJson);

            // A factory reset keeps the slot's other existing fields. It overwrites only the
            // calibration concentrations, bump-test settings, range, manufacturing life and
            // compensation values from the template. Without a factory reset, the whole slot is
            // replaced.
            if (factoryReset)
            {
                sensor.sensors[(byte)sensorId].senCal[0].cncCalPoint.cncPpmUsrCfg = senCalTemplate.senCal[0].cncCalPoint.cncPpmUsrCfg;
                // For each of the two calibration points, the stored concentration is seeded from
                // the template's user value only when it is NaN, so a stored value that is already
                // set survives the reset.
                if (float.IsNaN(sensor.sensors[(byte)sensorId].senCal[0].cncCalPoint.cncPpmStored))
                {
                    sensor.sensors[(byte)sensorId].senCal[0].cncCalPoint.cncPpmStored = senCalTemplate.senCal[0].cncCalPoint.cncPpmUsrCfg;
                }
                sensor.sensors[(byte)sensorId].senCal[1].cncCalPoint.cncPpmUsrCfg = senCalTemplate.senCal[1].cncCalPoint.cncPpmUsrCfg;
                if (float.IsNaN(sensor.sensors[(byte)sensorId].senCal[1].cncCalPoint.cncPpmStored))
                {
                    sensor.sensors[(byte)sensorId].senCal[1].cncCalPoint.cncPpmStored = senCalTemplate.senCal[1].cncCalPoint.cncPpmUsrCfg;
                }
                sensor.sensors[(byte)sensorId].bumpTest.cncCylinderPpm = senCalTemplate.bumpTest.cncCylinderPpm;
                sensor.sensors[(byte)sensorId].bumpTest.timeout_s = senCalTemplate.bumpTest.timeout_s;
                sensor.sensors[(byte)sensorId].rangeOffset = senCalTemplate.rangeOffset;
                sensor.sensors[(byte)sensorId].rangeSense = senCalTemplate.rangeSense;
                sensor.sensors[(byte)sensorId].lifeManuf = senCalTemplate.lifeManuf;
                sensor.sensors[(byte)sensorId].compOffset = senCalTemplate.compOffset;
                sensor.sensors[(byte)sensorId].compSensitivity = senCalTemplate.compSensitivity;
            }
            else
            {
                // Full replacement: the slot takes the freshly built template as a whole,
                // including the calibration built from serialNumber and the reset and fake flags.
                sensor.sensors[(byte)sensorId] = senCalTemplate;
            }

            // Combustible sensors get a fuel type. The stored default is used if the defaults are
            // valid and it is not TYPE_COMB_INVALID; otherwise the hard-coded default built from
            // the template is used. sensor.config.comb is written only when one of these yields a
            // fuel, so with neither source the earlier value stays.
            if (sensorCode.SensorIsComb())
            {
                e_COMB comb = e_COMB.TYPE_COMB_INVALID;
                // IsValid(fm) is checked again before every use of the stored defaults in this
                // method, because each setting falls back on its own.
                if (config.defaults.IsValid(fm))
                {
                    if (config.defaults.def_comb != e_COMB.TYPE_COMB_INVALID)
                        comb = config.defaults.def_comb;
                }

                if (comb == e_COMB.TYPE_COMB_INVALID)
                {
                    var def = SensorDefaultData.FromHardCodedDefaults(senCalTemplate, templateJson);
                    // def.Comb is nullable here, and both null and TYPE_COMB_INVALID count as no
                    // default.
                    if (def.Comb != null && def.Comb != e_COMB.TYPE_COMB_INVALID)
                        comb = (e_COMB)def.Comb;
                }
                if (comb != e_COMB.TYPE_COMB_INVALID)
                    sensor.config.comb = comb;
            }

            // The slot's alarm is switched OFF every time, even when thresholds are written below.
            config.alarm[(byte)sensorId].alarmEnable = e_ALARMENABLE.OFF;
            //twa
            float twa = float.NaN;
            // Every threshold follows the same order: first the stored default for this slot when
            // the defaults are valid and the value is not NaN, then the template default when not
            // NaN. Example: with valid defaults, alarmTwa NaN and DefaultAlarmTWA 25, the result
            // is 25.
            if (config.defaults.IsValid(fm))
                if (!float.IsNaN(config.defaults.def_alarms[(byte)sensorId].alarmTwa)) twa = config.defaults.def_alarms[(byte)sensorId].alarmTwa;
            if (float.IsNaN(twa))
                if (!float.IsNaN(templateJson.DefaultAlarmTWA)) twa = templateJson.DefaultAlarmTWA;
            // When both sources are NaN, the current alarmTwa is left untouched rather than
            // overwritten with NaN.
            if (!float.IsNaN(twa))
                config.alarm[(byte)sensorId].alarmTwa = twa;

            //stel
            float stel = float.NaN;
            // STEL uses the same fallback order, and alarmStel is written only when a non-NaN
            // value is found.
            if (config.defaults.IsValid(fm))
                if (!float.IsNaN(config.defaults.def_alarms[(byte)sensorId].alarmStel)) stel = config.defaults.def_alarms[(byte)sensorId].alarmStel;
            if (float.IsNaN(stel))
                if (!float.IsNaN(templateJson.DefaultAlarmSTEL)) stel = templateJson.DefaultAlarmSTEL;
            if (!float.IsNaN(stel))
                config.alarm[(byte)sensorId].alarmStel = stel;

            //high
            float high = float.NaN;
            if (config.defaults.IsValid(fm))
                if (!float.IsNaN(config.defaults.def_alarms[(byte)sensorId].alarmHighPpm)) high = config.defaults.def_alarms[(byte)sensorId].alarmHighPpm;
            if (float.IsNaN(high))
                if (!float.IsNaN(templateJson.DefaultAlarmHigh)) high = templateJson.DefaultAlarmHigh;
            // For combustible sensors the high threshold is read as %LEL and converted to ppm. The
            // conversion uses the LEL of the fuel now in sensor.config.comb, which is either the
            // one chosen above or a value kept from before. First throws if SenseLELs has no entry
            // for that fuel.
            if (!float.IsNaN(high))
            {
                if (sensorCode.SensorIsComb())
                {
                    var comb = sensor.config.comb;
                    // MUToPpm's result is cast to float because alarmHighPpm stores a float.
                    high = (float)MeasureToUIExtension.MUToPpm(high, e_MEASURE_UNIT.UNIT_percLel, SenseLELs.Where(f => f.Fuel == comb).First().LEL, e_MEASURE_TYPE.TYPE_GAS_MIN);
                }
                config.alarm[(byte)sensorId].alarmHighPpm = high;
            }
            //low
            float low = float.NaN;
            // The low threshold uses the same fallback and, for combustible sensors, the same
            // %LEL-to-ppm conversion as the high threshold.
            if (config.defaults.IsValid(fm))
                if (!float.IsNaN(config.defaults.def_alarms[(byte)sensorId].alarmLowPpm)) low = config.defaults.def_alarms[(byte)sensorId].alarmLowPpm;
            if (float.IsNaN(low))
                if (!float.IsNaN(templateJson.DefaultAlarmLow)) low = templateJson.DefaultAlarmLow;

            if (!float.IsNaN(low))
            {
                if (sensorCode.SensorIsComb())
                {
                    var comb = sensor.config.comb;
                    low = (float)MeasureToUIExtension.MUToPpm(low, e_MEASURE_UNIT.UNIT_percLel, SenseLELs.Where(f => f.Fuel == comb).First().LEL, e_MEASURE_TYPE.TYPE_GAS_MIN);
                }
                config.alarm[(byte)sensorId].alarmLowPpm = low;
            }
            // The unit is copied straight from the stored defaults; no IsValid check or template
            // fallback applies to it.
            config.units[(byte)sensorId] = config.defaults.def_units[(byte)sensorId];
        }

        /// <summary>
        /// Builds the calibration block for one slot from the template that matches sensorCode, and
        /// returns that template entry through templateJson. It throws a plain Exception when the
        /// code is at or beyond TYPE_SEN_CODE_LAST_POS_INVALID, or when no template carries the
        /// code.
        /// </summary>
        public static DataStructs.SENSOR_CAL LoadTemplate(e_SENSOR sensorId, e_SENSOR_CODE sensorCode, string serialNumber, bool resetCalibration, bool fakeCalibration, out DataStructs.senJson templateJson)
        {
            // The codes are compared as bytes, so any code whose byte value is at or above
            // LAST_POS_INVALID is rejected before the templates are searched.
            if ((byte)sensorCode >= (byte)e_SENSOR_CODE.TYPE_SEN_CODE_LAST_POS_INVALID)
            {
                throw new Exception($"Cannot fill sensor {sensorId} with code {sensorCode}");
            }
            if (SensorTemplates.Any(s => s.sensor.code == sensorCode) == false)
            {
                throw new Exception($"Cannot find sensor {sensorId} with code {sensorCode}");
            }
            // When several templates share a code, a virtual position takes the last match and any
            // other position takes the first. With a single match, both give the same entry. The
            // Any check above ensures a match exists here.
            if (sensorId.PositionIsVirtual(sensorCode))
            {
                templateJson = SensorTemplates.LastOrDefault(s => s.sensor.code == sensorCode);
            }
            else
                templateJson = SensorTemplates.FirstOrDefault(s => s.sensor.code == sensorCode);

            // The result starts from BlankFrom(0xFF). It is then filled from the template's sensor
            // section for this slot and serial number, with the reset and fake calibration flags
            // passed through.
            DataStructs.SENSOR_CAL securesCal = SensorCalExtensions.BlankFrom(0xFF);
            SensorCalExtensions.FillSensorFromJsonTemplate(ref securesCal, serialNumber, templateJson.sensor, sensorId, resetCalibration, fakeCalibration);
            return securesCal;
        }

        /// <summary>
        /// Returns the template's default high or low alarm as a fraction. An alarm equal to
        /// e_ALARMENABLE.Max selects DefaultAlarmHigh, and any other value selects DefaultAlarmLow.
        /// Example: DefaultAlarmHigh 20 gives 0.2. It expects a code that has a template, and takes
        /// the first match without the virtual-position choice LoadTemplate makes.
        /// </summary>
        public static float GetAlarmDefaultPercentageForLELSensors(e_SENSOR_CODE sensorCode, e_ALARMENABLE alarm)
        {
            var templateJson = SensorTemplates.FirstOrDefault(s => s.sensor.code == sensorCode);
            float percentage;
            if (alarm == e_ALARMENABLE.Max)
                percentage = templateJson.DefaultAlarmHigh / 100f;
            else
                percentage = templateJson.DefaultAlarmLow / 100f;
            return percentage;
        }

        /// <summary>
        /// Returns five MEASURE entries, each with invalid status, type and unit.
        /// </summary>
        public static DataStructs.MEASURE[] BuildMeasureStructs()
        {
            var marrayTest = new DataStructs.MEASURE[5];
            {
                for (int i = 0; i < marrayTest.Length; i++)
                {
                    marrayTest[i] = new DataStructs.MEASURE(e_MEASURE_STATUS.MEASURE_STATUS_INVALID, e_MEASURE_TYPE.TYPE_INVALID, e_MEASURE_UNIT.UNIT_INVALID);
                }
            }
            return marrayTest;
        }

        /// <summary>
        /// Fills 0x400000 bytes (4,194,304, that is 4 MiB) with ee and converts the buffer to
        /// EVENTS_FLASH_4MiB with FromRawByte. The extra braces only scope the loop.
        /// </summary>
        public static DataStructs.EVENTS_FLASH_4MiB InitEmptyEventsFlash4MiB(byte ee)
        {
            var eventstest = new byte[0x400000];
            {
                for (int i = 0; i < eventstest.Length; i++)
                {
                    eventstest[i] = ee;
                }
            }
            DataStructs.EVENTS_FLASH_4MiB eventsFlashBuf = MITEVEX.Utility.Core.Utility.FromRawByte<DataStructs.EVENTS_FLASH_4MiB>(eventstest);
            return eventsFlashBuf;
        }
        /// <summary>
        /// Works like InitEmptyEventsFlash4MiB, but produces a datalogger flash image from a 4 MiB
        /// buffer filled with ee.
        /// </summary>
        public static DataStructs.DATALOGGER_FLASH_4MiB InitEmptyDataloggerFlash4MiB(byte ee)
        {
            var dataloggertest = new byte[0x400000];
            {
                for (int i = 0; i < dataloggertest.Length; i++)
                {
                    dataloggertest[i] = ee;
                }
            }
            DataStructs.DATALOGGER_FLASH_4MiB dataloggerFlashBuf = MITEVEX.Utility.Core.Utility.FromRawByte<DataStructs.DATALOGGER_FLASH_4MiB>(dataloggertest);
            return dataloggerFlashBuf;
        }
        /// <summary>
        /// Sixteen models, PM201 to PM208 followed by PM401 to PM408, returned in a new list on
        /// each read.
        /// </summary>
        public static List<e_MODEL> ModelList
        {
            get
            {
                return new List<e_MODEL>
                {
                    e_MODEL.MODEL_PM201,
                    e_MODEL.MODEL_PM202,
                    e_MODEL.MODEL_PM203,
                    e_MODEL.MODEL_PM204,
                    e_MODEL.MODEL_PM205,
                    e_MODEL.MODEL_PM206,
                    e_MODEL.MODEL_PM207,
                    e_MODEL.MODEL_PM208,
                    e_MODEL.MODEL_PM401,
                    e_MODEL.MODEL_PM402,
                    e_MODEL.MODEL_PM403,
                    e_MODEL.MODEL_PM404,
                    e_MODEL.MODEL_PM405,
                    e_MODEL.MODEL_PM406,
                    e_MODEL.MODEL_PM407,
                    e_MODEL.MODEL_PM408
                };
            }
        }
        /// <summary>
        /// Display strings for ModelList in the same order, made by DeviceModelToString.
        /// </summary>
        public static List<string> ModelListToString
        {
            get
            {
                var res = new List<string>();
                foreach (var item in ModelList)
                    res.Add(item.DeviceModelToString());
                return res;
            }
        }

        /// <summary>
        /// All 32 offered sensor codes, grouped by gas with first, middle and last position
        /// variants where a gas has them, followed by the two LEL ranges and then
        /// TYPE_SEN_CODE_NULL.
        /// </summary>
        public static List<e_SENSOR_CODE> SensorList
        {
            get
            {
                return new List<e_SENSOR_CODE>
                {
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CO_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CO_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CO_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_H2S_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_H2S_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_SO2_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_SO2_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_SO2_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO2_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO2_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NO2_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NH3_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NH3_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_H2_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_H2_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CL2_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CL2_MIDDLE_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_CL2_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_PPB_DUAL_FIRST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_PPB_DUAL_LAST_POS,
                    e_SENSOR_CODE.TYPE_SEN_CODE_0_30_PERC_LEL,
                    e_SENSOR_CODE.TYPE_SEN_CODE_0_100_PERC_LEL,
                    e_SENSOR_CODE.TYPE_SEN_CODE_NULL
                };
            }
        }

        /// <summary>
        /// Builds a SENSOR_COMP from the status value 0xFFFF alone, whatever code is passed.
        /// </summary>
        [Obsolete]
        public static DataStructs.SENSOR_COMP SensorSensitivityTempCompensation(e_SENSOR_CODE sensor)
        {
            return new DataStructs.SENSOR_COMP((f_SENSOR_STATUS)0xFFFF);
        }

        /// <summary>
        /// Only a code whose measured gas is TYPE_GAS_O2 gets the table of sixteen values with its
        /// own status value. Any other code gets the same status-only result as
        /// SensorSensitivityTempCompensation. The gas is resolved with SENSOR_INVALID_OBSOLETE as
        /// the position.
        /// </summary>
        [Obsolete]
        public static DataStructs.SENSOR_COMP SensorOffsetTempCompensation(e_SENSOR_CODE sensor)
        {
            if (sensor.SensorMeasuredGas(e_SENSOR.SENSOR_INVALID_OBSOLETE) == e_MEASURE_TYPE.TYPE_GAS_O2)
                return new DataStructs.SENSOR_COMP(480f, 640f, 960f, 1840f, 3520f, 4560f, 0f, 0f, -20f, -10f, 0f, 20f, 40f, 50f, 0f, 0f, (f_SENSOR_STATUS)0xFFC0);
            else
                return new DataStructs.SENSOR_COMP((f_SENSOR_STATUS)0xFFFF);
        }

        /// <summary>
        /// Lists the commercial sensor names that may be fitted at one 0-based physical position of
        /// a model. Models or positions the switch does not cover, such as any position above
        /// SENSOR_1 on PM201 to PM208, return an empty list. CommercialNameToSensorList turns the
        /// names into sensor codes.
        /// </summary>
        public static List<string> SensorsInstallable(e_MODEL pmModel, e_SENSOR positionPhysical0Based)
        {
            var installables = new List<string>();
            switch (pmModel)
            {
                // PM201 to PM208 have two positions. Position 0 takes PM_O2LF on PM201, PM202,
                // PM203 and PM208, and PM_O2Pb on PM204 to PM207. Position 1 takes the flame pair
                // or a toxic-gas set, depending on the model.
                case e_MODEL.MODEL_PM201:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2LF);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_FLAME0);
                            installables.Add(PMCommercialNames.PM_FLAME1);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM202:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2LF);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_CO);
                            installables.Add(PMCommercialNames.PM_NO2);
                            installables.Add(PMCommercialNames.PM_SO2);
                            installables.Add(PMCommercialNames.PM_H2S);
                            installables.Add(PMCommercialNames.PM_DUAL);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM203:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2LF);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_NO);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM204:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_FLAME0);
                            installables.Add(PMCommercialNames.PM_FLAME1);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM205:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_CO);
                            installables.Add(PMCommercialNames.PM_NO2);
                            installables.Add(PMCommercialNames.PM_SO2);
                            installables.Add(PMCommercialNames.PM_H2S);
                            installables.Add(PMCommercialNames.PM_DUAL);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM206:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_NO);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM207:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_NH3);
                            installables.Add(PMCommercialNames.PM_CL2);
                            installables.Add(PMCommercialNames.PM_H2);
                            break;
                    }
                    break;
                case e_MODEL.MODEL_PM208:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            installables.Add(PMCommercialNames.PM_O2LF);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_NH3);
                            installables.Add(PMCommercialNames.PM_CL2);
                            installables.Add(PMCommercialNames.PM_H2);
                            break;
                    }
                    break;
                // PM401, 403, 405 and 407 share one table with four positions, and position 0
                // holds PM_O2Pb only for PM403 and PM407. Example: PM405 at SENSOR_2_VIRTUABLE
                // gives PM_NH3, PM_CL2 and PM_H2, while PM401 there gives PM_NO2, PM_SO2, PM_CO
                // and PM_H2S.
                case e_MODEL.MODEL_PM401:
                case e_MODEL.MODEL_PM403:
                case e_MODEL.MODEL_PM405:
                case e_MODEL.MODEL_PM407:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            if (pmModel != e_MODEL.MODEL_PM403 && pmModel != e_MODEL.MODEL_PM407)
                                installables.Add(PMCommercialNames.PM_O2LF);
                            else
                                installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_FLAME0);
                            installables.Add(PMCommercialNames.PM_FLAME1);
                            break;
                        case e_SENSOR.SENSOR_2_VIRTUABLE:
                            if (pmModel == e_MODEL.MODEL_PM405 || pmModel == e_MODEL.MODEL_PM407)
                            {
                                installables.Add(PMCommercialNames.PM_NH3);
                                installables.Add(PMCommercialNames.PM_CL2);
                                installables.Add(PMCommercialNames.PM_H2);
                            }
                            else
                            {
                                installables.Add(PMCommercialNames.PM_NO2);
                                installables.Add(PMCommercialNames.PM_SO2);
                                installables.Add(PMCommercialNames.PM_CO);
                                installables.Add(PMCommercialNames.PM_H2S);
                            }
                            break;
                        case e_SENSOR.SENSOR_3:
                            if (pmModel == e_MODEL.MODEL_PM405 || pmModel == e_MODEL.MODEL_PM407)
                            {
                                installables.Add(PMCommercialNames.PM_NO2);
                                installables.Add(PMCommercialNames.PM_SO2);
                                installables.Add(PMCommercialNames.PM_CO);
                                installables.Add(PMCommercialNames.PM_H2S);
                                installables.Add(PMCommercialNames.PM_DUAL);
                            }
                            else
                            {
                                installables.Add(PMCommercialNames.PM_NO2);
                                installables.Add(PMCommercialNames.PM_SO2);
                                installables.Add(PMCommercialNames.PM_CO);
                                installables.Add(PMCommercialNames.PM_H2S);
                                installables.Add(PMCommercialNames.PM_DUAL);
                            }
                            break;
                    }
                    break;
                // PM402, 404, 406 and 408 share one table. SENSOR_2_VIRTUABLE always takes PM_NO.
                // Position 3 takes PM_NH3, PM_CL2 and PM_H2 on PM406 and PM408, and the five-name
                // toxic set on PM402 and PM404.
                case e_MODEL.MODEL_PM402:
                case e_MODEL.MODEL_PM404:
                case e_MODEL.MODEL_PM406:
                case e_MODEL.MODEL_PM408:
                    switch (positionPhysical0Based)
                    {
                        case e_SENSOR.SENSOR_0:
                            if (pmModel != e_MODEL.MODEL_PM404 && pmModel != e_MODEL.MODEL_PM408)
                                installables.Add(PMCommercialNames.PM_O2LF);
                            else
                                installables.Add(PMCommercialNames.PM_O2Pb);
                            break;
                        case e_SENSOR.SENSOR_1:
                            installables.Add(PMCommercialNames.PM_FLAME0);
                            installables.Add(PMCommercialNames.PM_FLAME1);
                            break;
                        case e_SENSOR.SENSOR_2_VIRTUABLE:
                            installables.Add(PMCommercialNames.PM_NO);
                            break;
                        case e_SENSOR.SENSOR_3:
                            if (pmModel == e_MODEL.MODEL_PM406 || pmModel == e_MODEL.MODEL_PM408)
                            {
                                installables.Add(PMCommercialNames.PM_NH3);
                                installables.Add(PMCommercialNames.PM_CL2);
                                installables.Add(PMCommercialNames.PM_H2);
                            }
                            else
                            {
                                installables.Add(PMCommercialNames.PM_NO2);
                                installables.Add(PMCommercialNames.PM_SO2);
                                installables.Add(PMCommercialNames.PM_CO);
                                installables.Add(PMCommercialNames.PM_H2S);
                                installables.Add(PMCommercialNames.PM_DUAL);
                            }
                            break;
                    }
                    break;
            }
            return installables;
        }

        /// <summary>
        /// Maps one commercial name to every sensor code that stands for it, one per position
        /// variant. That is three codes for gases with a middle position, two for H2S, NH3, H2 and
        /// the dual sensor, and one for each flame name. Null, empty or unknown names give an empty
        /// list, and names are compared with the case-sensitive string ==.
        /// </summary>
        public static List<e_SENSOR_CODE> CommercialNameToSensorList(string commercialName)
        {
            var list = new List<e_SENSOR_CODE>();
            if (!String.IsNullOrEmpty(commercialName))
            {
                if (commercialName == PMCommercialNames.PM_O2LF)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_LOW_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_O2Pb)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_O2_HIGH_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_CO)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CO_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CO_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CO_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_H2S)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_H2S_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_H2S_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_SO2)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_SO2_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_SO2_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_SO2_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_NO)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_NO2)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO2_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO2_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NO2_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_NH3)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NH3_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_NH3_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_H2)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_H2_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_H2_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_CL2)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CL2_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CL2_MIDDLE_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_CL2_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_DUAL)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_PPB_DUAL_FIRST_POS);
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_PPB_DUAL_LAST_POS);
                }
                else if (commercialName == PMCommercialNames.PM_FLAME1)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_0_30_PERC_LEL);
                }
                else if (commercialName == PMCommercialNames.PM_FLAME0)
                {
                    list.Add(e_SENSOR_CODE.TYPE_SEN_CODE_0_100_PERC_LEL);
                }

            }
            return list;
        }

        /// <summary>
        /// Returns the display strings of the units offered for a measured gas. That is %vol for
        /// TYPE_GAS_O2, %LEL then %vol for TYPE_GAS_MIN (the type FillDefaultForSensor uses for
        /// combustible conversion), ppm then ppb for the listed toxic gases, and an empty list for
        /// any other type.
        /// </summary>
        public static List<string> MeasureUnitSupportedListToString(e_MEASURE_TYPE gas)
        {
            var list = new List<e_MEASURE_UNIT>();

            switch (gas)
            {
                case e_MEASURE_TYPE.TYPE_GAS_O2:
                    list.Add(e_MEASURE_UNIT.UNIT_percVol);
                    break;
                case e_MEASURE_TYPE.TYPE_GAS_MIN:
                    list.Add(e_MEASURE_UNIT.UNIT_percLel);
                    list.Add(e_MEASURE_UNIT.UNIT_percVol);
                    break;
                case e_MEASURE_TYPE.TYPE_GAS_CO:
                case e_MEASURE_TYPE.TYPE_GAS_NO:
                case e_MEASURE_TYPE.TYPE_GAS_SO2:
                case e_MEASURE_TYPE.TYPE_GAS_NO2:
                case e_MEASURE_TYPE.TYPE_GAS_H2S:
                case e_MEASURE_TYPE.TYPE_GAS_NH3:
                case e_MEASURE_TYPE.TYPE_GAS_H2:
                case e_MEASURE_TYPE.TYPE_GAS_CL2:
                case e_MEASURE_TYPE.TYPE_GAS_CO_DS:
                case e_MEASURE_TYPE.TYPE_GAS_H2S_DS:
                    list.Add(e_MEASURE_UNIT.UNIT_ppm);
                    list.Add(e_MEASURE_UNIT.UNIT_ppb);
                    break;
                default:
                    break;
            }

            List<string> res = new List<string>();
            foreach (var it in list)
            {
                // Units are converted in the order they were added, so the first string is the
                // first unit listed for the gas.
                res.Add(it.MeasureUnitToString());
            }
            return res;
        }
        /// <summary>
        /// Five languages with LANGUAGE_ENG first, returned in a new list on each read.
        /// LanguageSupportedListToString keeps this order.
        /// </summary>
        public static List<e_LANGUAGE> LanguageSupportedList
        {
            get
            {
                return new List<e_LANGUAGE>(new[] { e_LANGUAGE.LANGUAGE_ENG, e_LANGUAGE.LANGUAGE_ITA, e_LANGUAGE.LANGUAGE_DEU, e_LANGUAGE.LANGUAGE_FRA, e_LANGUAGE.LANGUAGE_CZE });
            }
        }

        public static List<string> LanguageSupportedListToString
        {
            get
            {
                var res = new List<string>();
                foreach (var item in LanguageSupportedList)
                    res.Add(item.LanguageToString());
                return res;
            }
        }

        /// <summary>
        /// Lower bound for the real-time clock date. The DateTime has unspecified kind, so
        /// DateTimeOffset applies the local time zone offset of the machine running the code.
        /// </summary>
        public static DateTimeOffset RtcMinDate
        {
            get
            {
                return new DateTimeOffset(new DateTime(2000, 1, 1));
            }
        }

        /// <summary>
        /// Upper bound, built the same way, so it falls at midnight at the start of that day rather
        /// than at its end.
        /// </summary>
        public static DateTimeOffset RtcMaxDate
        {
            get
            {
                return new DateTimeOffset(new DateTime(2099, 12, 31));
            }
        }
    }
}
