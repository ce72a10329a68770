/*
 * Converts between the instrument's enums, their display labels and the numeric ids of
 * LanguageManager strings, and reads or writes flag bits in the instrument configuration structs.
 * Model and sensor-code labels round-trip through paired to-string and from-string methods.
 * Sensor-position helpers decide which positions are virtual or can host a dual sensor, and
 * SensorMeasuredGas uses that decision to split a dual code into two gases. Many label methods
 * build a string id by adding an enum's byte value to a base number, with entry 1000 as the usual
 * fallback. The text-to-enum methods compare against the current language's strings, and the
 * configuration setters take the struct by ref and change either the live settings or their stored
 * defaults in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.Core.Communication.PM;
using EllaLio.Core.Dispatcher.PM;
using EllaLio.Core.Exceptions;
using Newtonsoft.Json.Serialization;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.PM {
    /// <summary>
    /// The collection of extension methods interested to various enum and the data structures of this library.
    /// </summary>
    public static class DataEnumExtensions {

        /// <summary>
        /// Converts a device model to the corresponding label.
        /// </summary>
        /// Example: EllaLio.Core.PM.e_MODEL.MODEL_PM201 returns PM201
        /// <param name="model">Model to convert.</param>
        /// <returns>Model label.</returns>
        public static string DeviceModelToString(this e_MODEL model) {
            // MODEL_INVALID is caught before the prefix trimming, so it gets a localized text
            // (entry 1000, the id most fallbacks in this class use) instead of the bare word
            // "INVALID".
            if (model == e_MODEL.MODEL_INVALID) {
                return LanguageManager.Instance[1000];
            }

            // Every other value uses its enum member name; a value with no named member gives its
            // number as text and passes through unchanged.
            string modelLabel = model.ToString();
            // Trims the "MODEL_" prefix so MODEL_PM201 becomes "PM201"; StringToDeviceModel adds
            // the same prefix back, so the two methods round-trip for every model listed there.
            if (modelLabel.StartsWith("MODEL_")) {
                modelLabel = modelLabel.Substring("MODEL_".Length);
            }

            return modelLabel;
        }

        /// <summary>
        /// Converts the text to the corresponding device model.
        /// </summary>
        /// Example: PM201 returns EllaLio.Core.PM.e_MODEL.MODEL_PM201
        /// <param name="text">Label of the model to convert.</param>
        /// <returns>Enum value.</returns>
        public static e_MODEL StringToDeviceModel(this string text) {
            // Null and empty text both give MODEL_INVALID rather than throwing.
            if (string.IsNullOrEmpty(text)) {
                return e_MODEL.MODEL_INVALID;
            }

            // The prefix is prepended before matching, so only the bare label is accepted: "PM201"
            // matches, while "MODEL_PM201" becomes "MODEL_MODEL_PM201" and falls to the default;
            // matching is case-sensitive, so "pm201" is invalid too.
            switch ("MODEL_" + text) {
                case "MODEL_PM201":
                    return e_MODEL.MODEL_PM201;
                case "MODEL_PM202":
                    return e_MODEL.MODEL_PM202;
                case "MODEL_PM203":
                    return e_MODEL.MODEL_PM203;
                case "MODEL_PM204":
                    return e_MODEL.MODEL_PM204;
                case "MODEL_PM205":
                    return e_MODEL.MODEL_PM205;
                case "MODEL_PM206":
                    return e_MODEL.MODEL_PM206;
                case "MODEL_PM207":
                    return e_MODEL.MODEL_PM207;
                case "MODEL_PM208":
                    return e_MODEL.MODEL_PM208;
                case "MODEL_PM401":
                    return e_MODEL.MODEL_PM401;
                case "MODEL_PM402":
                    return e_MODEL.MODEL_PM402;
                case "MODEL_PM403":
                    return e_MODEL.MODEL_PM403;
                case "MODEL_PM404":
                    return e_MODEL.MODEL_PM404;
                case "MODEL_PM405":
                    return e_MODEL.MODEL_PM405;
                case "MODEL_PM406":
                    return e_MODEL.MODEL_PM406;
                case "MODEL_PM407":
                    return e_MODEL.MODEL_PM407;
                case "MODEL_PM408":
                    return e_MODEL.MODEL_PM408;
                // Any unknown label, including the localized text DeviceModelToString gives for
                // MODEL_INVALID, maps back to MODEL_INVALID.
                default:
                    return e_MODEL.MODEL_INVALID;
            }
        }

        /// <summary>
        /// Converts a sensor ID to the corresponding label.
        /// </summary>
        /// <param name="sensor">Sensor to convert.</param>
        /// <param name="fallback">
        /// Alternate value to returns if the sensor is invalid.
        /// </param>
        /// <returns>Sensor label.</returns>
        public static string SensorIdToString(this e_SENSOR sensor, string fallback = null) {

            // The fallback is returned only when the position's byte value is 5 or more and a
            // fallback was supplied; with no fallback a high value still gets a numbered label, so
            // byte value 7 is shown as number 8.
            if (((byte) sensor >= 5) && (fallback != null)) {
                return fallback;
            }

            // Positions are shown one-based: byte value 0 gives entry 5045 followed by " 1", and
            // byte value 4 gives entry 5045 followed by " 5".
            return $"{LanguageManager.Instance[5045]} {(byte) sensor + 1}";
        }

        /// <summary>
        /// Converts a sensor to the corresponding label.
        /// </summary>
        /// <param name="code">Sensor to convert.</param>
        /// <returns>Sensor label.</returns>
        public static string SensorCodeToString(this e_SENSOR_CODE code) {

            // Labels are spelled out case by case because several contain '+' or '-', which enum
            // member names cannot hold; the '_' in a member name stands for '+' in CODE_WSGSGS_4CO
            // but for '-' in CODE_WSGSCO_AF, so the label cannot be derived from the name
            // mechanically.
            switch (code) {
                case e_SENSOR_CODE.CODE_AACSE44SS:
                    return "AACSE44SS";
                case e_SENSOR_CODE.CODE_AACSE43SS:
                    return "AACSE43SS";
                case e_SENSOR_CODE.CODE_AACSE68SS:
                    return "AACSE68SS";
                case e_SENSOR_CODE.CODE_AACSE50SS:
                    return "AACSE50SS";
                case e_SENSOR_CODE.CODE_AACSE67SS:
                    return "AACSE67SS";
                case e_SENSOR_CODE.CODE_AACSE70SS:
                    return "AACSE70SS";
                case e_SENSOR_CODE.CODE_WSGSGS_4CO:
                    return "WSGSGS+4CO";
                case e_SENSOR_CODE.CODE_WSGSCO_AF:
                    return "WSGSCO-AF";
                case e_SENSOR_CODE.CODE_WSGS2112B20:
                    return "WSGS2112B20";
                case e_SENSOR_CODE.CODE_WSGS2112B201:
                    return "WSGS2112B201";
                case e_SENSOR_CODE.CODE_WSGSGS_4H2S:
                    return "WSGSGS+4H2S";
                case e_SENSOR_CODE.CODE_WSGS2112B202:
                    return "WSGS2112B202";
                case e_SENSOR_CODE.CODE_WSGSGS_4SO2:
                    return "WSGSGS+4SO2";
                case e_SENSOR_CODE.CODE_WSGSSO2_AF:
                    return "WSGSSO2-AF";
                case e_SENSOR_CODE.CODE_WSGSAF4NT_8:
                    return "WSGSAF4NT-8";
                case e_SENSOR_CODE.CODE_WSGSGS_4NO:
                    return "WSGSGS+4NO";
                case e_SENSOR_CODE.CODE_WSGSNO_A1:
                    return "WSGSNO-A1";
                case e_SENSOR_CODE.CODE_WSGSGS_4NO2:
                    return "WSGSGS+4NO2";
                case e_SENSOR_CODE.CODE_WSGSNO2_A1:
                    return "WSGSNO2-A1";
                case e_SENSOR_CODE.CODE_WSGSAG200_8:
                    return "WSGSAG200-8";
                case e_SENSOR_CODE.CODE_WSGSCTL4:
                    return "WSGSCTL4";
                case e_SENSOR_CODE.CODE_WSGSGS_4NH3:
                    return "WSGSGS+4NH3";
                case e_SENSOR_CODE.CODE_AACSE57SS:
                    return "AACSE57SS";
                case e_SENSOR_CODE.CODE_WSGSGS_4H2:
                    return "WSGSGS+4H2";
                case e_SENSOR_CODE.CODE_WSGSCL2_A1:
                    return "WSGSCL2-A1";
                case e_SENSOR_CODE.CODE_WSGSGS_4CL2:
                    return "WSGSGS+4CL2";
                case e_SENSOR_CODE.CODE_WSGSAH200_8:
                    return "WSGSAH200-8";
                case e_SENSOR_CODE.CODE_WSGSGS_4DT:
                    return "WSGSGS+4DT";
                case e_SENSOR_CODE.CODE_WSGSABC05_8:
                    return "WSGSABC05-8";
                case e_SENSOR_CODE.CODE_WSGS4P75:
                    return "WSGS4P75";
                case e_SENSOR_CODE.CODE_WSGSVQ548MP:
                    return "WSGSVQ548MP";
                // CODE_INVALID gives the fixed text "INVALID", which StringToSensorCode maps back
                // to CODE_INVALID through its default branch.
                case e_SENSOR_CODE.CODE_INVALID:
                    return "INVALID";
                // Codes with no case here fall back to the enum's own ToString, so the result is
                // never null.
                default:
                    return code.ToString();
            }
        }

        /// <summary>
        /// Converts each code with SensorCodeToString, keeping input order and any duplicates; an
        /// empty list gives an empty result, and a null list throws as soon as the loop starts.
        /// </summary>
        public static List<string> SensorCodeListToString(this List<e_SENSOR_CODE> codes) {
            var retVal = new List<string>();
            
            foreach (e_SENSOR_CODE code in codes) {
                retVal.Add(code.SensorCodeToString());
            }

            return retVal;
        }
        
        /// <summary>
        /// Converts a text to correspondent sensor type.
        /// </summary>
        /// Example: AACSE43SS returns EllaLio.Core.PM.e_SENSOR_CODE.CODE_AACSE43SS
        /// <param name="text">Text to convert.</param>
        /// <returns>Enum value.</returns>
        public static e_SENSOR_CODE StringToSensorCode(this string text) {
            // Null and empty text give CODE_INVALID instead of throwing.
            if (string.IsNullOrEmpty(text)) {
                return e_SENSOR_CODE.CODE_INVALID;
            }

            // Exact, case-sensitive match on the label spelling; each case inverts one case of
            // SensorCodeToString, so a new code has to be added to both switches and to the other
            // e_SENSOR_CODE switches in this class.
            switch (text) {
                case "AACSE44SS":
                    return e_SENSOR_CODE.CODE_AACSE44SS;
                case "AACSE43SS":
                    return e_SENSOR_CODE.CODE_AACSE43SS;
                case "AACSE68SS":
                    return e_SENSOR_CODE.CODE_AACSE68SS;
                case "AACSE50SS":
                    return e_SENSOR_CODE.CODE_AACSE50SS;
                case "AACSE67SS":
                    return e_SENSOR_CODE.CODE_AACSE67SS;
                case "AACSE70SS":
                    return e_SENSOR_CODE.CODE_AACSE70SS;
                case "WSGSGS+4CO":
                    return e_SENSOR_CODE.CODE_WSGSGS_4CO;
                case "WSGSCO-AF":
                    return e_SENSOR_CODE.CODE_WSGSCO_AF;
                case "WSGS2112B20":
                    return e_SENSOR_CODE.CODE_WSGS2112B20;
                case "WSGS2112B201":
                    return e_SENSOR_CODE.CODE_WSGS2112B201;
                case "WSGSGS+4H2S":
                    return e_SENSOR_CODE.CODE_WSGSGS_4H2S;
                case "WSGS2112B202":
                    return e_SENSOR_CODE.CODE_WSGS2112B202;
                case "WSGSGS+4SO2":
                    return e_SENSOR_CODE.CODE_WSGSGS_4SO2;
                case "WSGSSO2-AF":
                    return e_SENSOR_CODE.CODE_WSGSSO2_AF;
                case "WSGSAF4NT-8":
                    return e_SENSOR_CODE.CODE_WSGSAF4NT_8;
                case "WSGSGS+4NO":
                    return e_SENSOR_CODE.CODE_WSGSGS_4NO;
                case "WSGSNO-A1":
                    return e_SENSOR_CODE.CODE_WSGSNO_A1;
                case "WSGSGS+4NO2":
                    return e_SENSOR_CODE.CODE_WSGSGS_4NO2;
                case "WSGSNO2-A1":
                    return e_SENSOR_CODE.CODE_WSGSNO2_A1;
                case "WSGSAG200-8":
                    return e_SENSOR_CODE.CODE_WSGSAG200_8;
                case "WSGSCTL4":
                    return e_SENSOR_CODE.CODE_WSGSCTL4;
                case "WSGSGS+4NH3":
                    return e_SENSOR_CODE.CODE_WSGSGS_4NH3;
                case "AACSE57SS":
                    return e_SENSOR_CODE.CODE_AACSE57SS;
                case "WSGSGS+4H2":
                    return e_SENSOR_CODE.CODE_WSGSGS_4H2;
                case "WSGSCL2-A1":
                    return e_SENSOR_CODE.CODE_WSGSCL2_A1;
                case "WSGSGS+4CL2":
                    return e_SENSOR_CODE.CODE_WSGSGS_4CL2;
                case "WSGSAH200-8":
                    return e_SENSOR_CODE.CODE_WSGSAH200_8;
                case "WSGSGS+4DT":
                    return e_SENSOR_CODE.CODE_WSGSGS_4DT;
                case "WSGSABC05-8":
                    return e_SENSOR_CODE.CODE_WSGSABC05_8;
                case "WSGS4P75":
                    return e_SENSOR_CODE.CODE_WSGS4P75;
                case "WSGSVQ548MP":
                    return e_SENSOR_CODE.CODE_WSGSVQ548MP;
                // Unknown labels, including "INVALID" and lower-case spellings, give CODE_INVALID.
                default:
                    return e_SENSOR_CODE.CODE_INVALID;
            }
        }

        /// <summary>
        /// Returns the commercial name of the sensor.
        /// </summary>
        public static string GetCommercialName(this e_SENSOR_CODE code) {
            // Several codes share one commercial name, e.g. CODE_AACSE44SS, CODE_AACSE43SS and
            // CODE_AACSE68SS all give PMCommercialNames.PM_O2LF; CharToSensorCodes goes the other
            // way, from a name to its list of codes via Configuration.
            switch (code) {
                case e_SENSOR_CODE.CODE_AACSE44SS:
                    return PMCommercialNames.PM_O2LF;
                case e_SENSOR_CODE.CODE_AACSE43SS:
                    return PMCommercialNames.PM_O2LF;
                case e_SENSOR_CODE.CODE_AACSE68SS:
                    return PMCommercialNames.PM_O2LF;
                case e_SENSOR_CODE.CODE_AACSE50SS:
                    return PMCommercialNames.PM_O2Pb;
                case e_SENSOR_CODE.CODE_AACSE67SS:
                    return PMCommercialNames.PM_O2Pb;
                case e_SENSOR_CODE.CODE_AACSE70SS:
                    return PMCommercialNames.PM_O2Pb;
                case e_SENSOR_CODE.CODE_WSGSGS_4CO:
                    return PMCommercialNames.PM_CO;
                case e_SENSOR_CODE.CODE_WSGSCO_AF:
                    return PMCommercialNames.PM_CO;
                case e_SENSOR_CODE.CODE_WSGS2112B20:
                    return PMCommercialNames.PM_CO;
                case e_SENSOR_CODE.CODE_WSGS2112B201:
                    return PMCommercialNames.PM_H2S;
                case e_SENSOR_CODE.CODE_WSGSGS_4H2S:
                    return PMCommercialNames.PM_H2S;
                case e_SENSOR_CODE.CODE_WSGS2112B202:
                    return PMCommercialNames.PM_SO2;
                case e_SENSOR_CODE.CODE_WSGSGS_4SO2:
                    return PMCommercialNames.PM_SO2;
                case e_SENSOR_CODE.CODE_WSGSSO2_AF:
                    return PMCommercialNames.PM_SO2;
                case e_SENSOR_CODE.CODE_WSGSAF4NT_8:
                    return PMCommercialNames.PM_NO;
                case e_SENSOR_CODE.CODE_WSGSGS_4NO:
                    return PMCommercialNames.PM_NO;
                case e_SENSOR_CODE.CODE_WSGSNO_A1:
                    return PMCommercialNames.PM_NO;
                case e_SENSOR_CODE.CODE_WSGSGS_4NO2:
                    return PMCommercialNames.PM_NO2;
                case e_SENSOR_CODE.CODE_WSGSNO2_A1:
                    return PMCommercialNames.PM_NO2;
                case e_SENSOR_CODE.CODE_WSGSAG200_8:
                    return PMCommercialNames.PM_NO2;
                case e_SENSOR_CODE.CODE_WSGSCTL4:
                    return PMCommercialNames.PM_NH3;
                case e_SENSOR_CODE.CODE_WSGSGS_4NH3:
                    return PMCommercialNames.PM_NH3;
                case e_SENSOR_CODE.CODE_AACSE57SS:
                    return PMCommercialNames.PM_H2;
                case e_SENSOR_CODE.CODE_WSGSGS_4H2:
                    return PMCommercialNames.PM_H2;
                case e_SENSOR_CODE.CODE_WSGSCL2_A1:
                    return PMCommercialNames.PM_CL2;
                case e_SENSOR_CODE.CODE_WSGSGS_4CL2:
                    return PMCommercialNames.PM_CL2;
                case e_SENSOR_CODE.CODE_WSGSAH200_8:
                    return PMCommercialNames.PM_CL2;
                case e_SENSOR_CODE.CODE_WSGSGS_4DT:
                    return PMCommercialNames.PM_DUAL;
                case e_SENSOR_CODE.CODE_WSGSABC05_8:
                    return PMCommercialNames.PM_DUAL;
                case e_SENSOR_CODE.CODE_WSGS4P75:
                    return PMCommercialNames.PM_FLAME1;
                case e_SENSOR_CODE.CODE_WSGSVQ548MP:
                    return PMCommercialNames.PM_FLAME0;
                // CODE_INVALID gives an empty string rather than a label, whereas codes with no
                // case give their enum name.
                case e_SENSOR_CODE.CODE_INVALID:
                    return "";
                default:
                    return code.ToString();
            }
        }

        /// <summary>
        /// The position parameter only matters for the two dual codes; its default
        /// SENSOR_INVALID_OBSOLETE is never virtual in PositionIsVirtual, so a caller that omits it
        /// always gets the H2S side of a dual sensor.
        /// </summary>
        public static e_MEASURE_TYPE SensorMeasuredGas(this e_SENSOR_CODE sensorCode, e_SENSOR position = e_SENSOR.SENSOR_INVALID_OBSOLETE) {
            switch (sensorCode) {
                case e_SENSOR_CODE.CODE_AACSE44SS:
                case e_SENSOR_CODE.CODE_AACSE43SS:
                case e_SENSOR_CODE.CODE_AACSE68SS:
                case e_SENSOR_CODE.CODE_AACSE50SS:
                case e_SENSOR_CODE.CODE_AACSE67SS:
                case e_SENSOR_CODE.CODE_AACSE70SS:
                    return e_MEASURE_TYPE.TYPE_GAS_O2;

                case e_SENSOR_CODE.CODE_WSGSGS_4CO:
                case e_SENSOR_CODE.CODE_WSGSCO_AF:
                case e_SENSOR_CODE.CODE_WSGS2112B20:
                    return e_MEASURE_TYPE.TYPE_GAS_CO;

                case e_SENSOR_CODE.CODE_WSGS2112B201:
                case e_SENSOR_CODE.CODE_WSGSGS_4H2S:
                    return e_MEASURE_TYPE.TYPE_GAS_H2S;

                case e_SENSOR_CODE.CODE_WSGS2112B202:
                case e_SENSOR_CODE.CODE_WSGSGS_4SO2:
                case e_SENSOR_CODE.CODE_WSGSSO2_AF:
                    return e_MEASURE_TYPE.TYPE_GAS_SO2;

                case e_SENSOR_CODE.CODE_WSGSAF4NT_8:
                case e_SENSOR_CODE.CODE_WSGSGS_4NO:
                case e_SENSOR_CODE.CODE_WSGSNO_A1:
                    return e_MEASURE_TYPE.TYPE_GAS_NO;

                case e_SENSOR_CODE.CODE_WSGSGS_4NO2:
                case e_SENSOR_CODE.CODE_WSGSNO2_A1:
                case e_SENSOR_CODE.CODE_WSGSAG200_8:
                    return e_MEASURE_TYPE.TYPE_GAS_NO2;

                case e_SENSOR_CODE.CODE_WSGSCTL4:
                case e_SENSOR_CODE.CODE_WSGSGS_4NH3:
                    return e_MEASURE_TYPE.TYPE_GAS_NH3;

                case e_SENSOR_CODE.CODE_AACSE57SS:
                case e_SENSOR_CODE.CODE_WSGSGS_4H2:
                    return e_MEASURE_TYPE.TYPE_GAS_H2;

                case e_SENSOR_CODE.CODE_WSGSCL2_A1:
                case e_SENSOR_CODE.CODE_WSGSGS_4CL2:
                case e_SENSOR_CODE.CODE_WSGSAH200_8:
                    return e_MEASURE_TYPE.TYPE_GAS_CL2;

                // A dual sensor reports two gases: on a virtual position it is read as CO,
                // anywhere else as H2S. Example: CODE_WSGSGS_4DT at SENSOR_2_VIRTUABLE makes
                // PositionIsVirtual return SensorCodeIsDual, which is true, so the result is
                // TYPE_GAS_CO_DS; at SENSOR_1 the result is TYPE_GAS_H2S_DS.
                case e_SENSOR_CODE.CODE_WSGSGS_4DT:
                case e_SENSOR_CODE.CODE_WSGSABC05_8:
                    if (position.PositionIsVirtual(sensorCode))
                        return e_MEASURE_TYPE.TYPE_GAS_CO_DS;
                    else
                        return e_MEASURE_TYPE.TYPE_GAS_H2S_DS;


                // These are exactly the two codes SensorIsComb accepts; both map to TYPE_GAS_MIN,
                // the type the ADC label, ADC unit and default-unit helpers below treat
                // separately.
                case e_SENSOR_CODE.CODE_WSGS4P75:
                case e_SENSOR_CODE.CODE_WSGSVQ548MP:
                    return e_MEASURE_TYPE.TYPE_GAS_MIN;

                // CODE_INVALID and any code without a case give TYPE_INVALID.
                default:
                    return e_MEASURE_TYPE.TYPE_INVALID;
            }
        }

        /// <summary>
        /// Same two codes that SensorMeasuredGas splits by position; keep both lists in step when
        /// adding a dual sensor.
        /// </summary>
        public static bool SensorCodeIsDual(this e_SENSOR_CODE sensor) {
            return ((sensor == e_SENSOR_CODE.CODE_WSGSGS_4DT) || (sensor == e_SENSOR_CODE.CODE_WSGSABC05_8));
        }

        /// <summary>
        /// A position counts as virtual either always (SENSOR_4_VIRTUAL) or only when the code
        /// placed on it is dual (SENSOR_2_VIRTUABLE); every other position, including invalid ones,
        /// is treated as physical.
        /// </summary>
        public static bool PositionIsVirtual(this e_SENSOR positionToCheck, e_SENSOR_CODE code) {
            
            switch(positionToCheck) {
                case e_SENSOR.SENSOR_2_VIRTUABLE:
                    return code.SensorCodeIsDual();
                
                case e_SENSOR.SENSOR_4_VIRTUAL:
                    return true;
                
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tells whether a position of the given model can host a dual sensor: SENSOR_1 on PM202
        /// and PM205, SENSOR_3 on PM401 to PM405 and PM407; PM406, PM408, the other PM20x models
        /// and MODEL_INVALID give false for every position.
        /// </summary>
        public static bool PositionPhysicalIsDuable(this e_SENSOR sensorVirtualId, e_MODEL pmModel) {
            switch(pmModel) {
                case e_MODEL.MODEL_PM202:
                case e_MODEL.MODEL_PM205:
                    return sensorVirtualId == e_SENSOR.SENSOR_1;
                
                case e_MODEL.MODEL_PM401:
                case e_MODEL.MODEL_PM402:
                case e_MODEL.MODEL_PM403:
                case e_MODEL.MODEL_PM404:
                case e_MODEL.MODEL_PM405:
                case e_MODEL.MODEL_PM407:
                    return sensorVirtualId == e_SENSOR.SENSOR_3;
                
                default:
                    return false;
            }
        }

        /// <summary>
        /// The same two codes that GetCommercialName maps to the flame names and SensorMeasuredGas
        /// maps to TYPE_GAS_MIN.
        /// </summary>
        public static bool SensorIsComb(this e_SENSOR_CODE sensor) {
            return ((sensor == e_SENSOR_CODE.CODE_WSGS4P75) || (sensor == e_SENSOR_CODE.CODE_WSGSVQ548MP));
        }

        /*!
         * \brief	Converts a type of sensor into his manufacturer life. This could be used when we have to reset the
         ///         Sensor life counter, to force the life counter to the Manufauctur life value.
         /// This method is here due to the location point of view...
         /// \param	sensor	The tipe of sensor.
         /// \return	The manufacturer life in seconds; 0 if the SensorCode is invalid
         */
        public static UInt32 SensorManufacturerLife(this e_SENSOR_CODE sensor) {
            // Every code except CODE_INVALID gets the same life; case order does not matter in a
            // C# switch, so CODE_INVALID still reaches its own case and gets 0 even though default
            // is written first.
            switch (sensor) {
                default:
                    // The value is well inside UInt32, whose maximum is 4294967295, so no overflow
                    // is possible.
                    return 157680000u; // 5 anni in secondi: 5 * 365 * 24 * 3600

                case e_SENSOR_CODE.CODE_INVALID:
                    return 0u;
            }
        }


        /// <summary>
        /// Effettua una conversione dell'e_SENSOR in uno opportuno per il settaggio di _status.FlagSensorInstalled
        /// </summary>
        public static e_SENSOR_INSTALLED ToSensorInstalled(this e_SENSOR s) {
            // One-to-one mapping onto the same-named members of e_SENSOR_INSTALLED; SENSOR_MAX,
            // SENSOR_INVALID_OBSOLETE and any other value throw, so callers must pass a real
            // position.
            switch (s) {
                case e_SENSOR.SENSOR_0:
                    return e_SENSOR_INSTALLED.SENSOR_0;
                case e_SENSOR.SENSOR_1:
                    return e_SENSOR_INSTALLED.SENSOR_1;
                case e_SENSOR.SENSOR_2_VIRTUABLE:
                    return e_SENSOR_INSTALLED.SENSOR_2_VIRTUABLE;
                case e_SENSOR.SENSOR_3:
                    return e_SENSOR_INSTALLED.SENSOR_3;
                case e_SENSOR.SENSOR_4_VIRTUAL:
                    return e_SENSOR_INSTALLED.SENSOR_4_VIRTUAL;
                default:
                    throw new Exception(string.Format("Can't convert {0} to a bit of SensorInstalled", s));
            }
        }

        /// <summary>
        /// Effettua una conversione da FlagSensorInstalled al corrispettivo e_SENSOR
        /// </summary>
        public static e_SENSOR FromSensorInstalled(this e_SENSOR_INSTALLED single) {
            // NONE maps to SENSOR_MAX as the "no position" value; any value other than the six
            // listed members throws, so callers must pass one member at a time rather than a
            // combination.
            switch (single) {
                case e_SENSOR_INSTALLED.NONE:
                    return e_SENSOR.SENSOR_MAX;
                case e_SENSOR_INSTALLED.SENSOR_0:
                    return e_SENSOR.SENSOR_0;
                case e_SENSOR_INSTALLED.SENSOR_1:
                    return e_SENSOR.SENSOR_1;
                case e_SENSOR_INSTALLED.SENSOR_2_VIRTUABLE:
                    return e_SENSOR.SENSOR_2_VIRTUABLE;
                case e_SENSOR_INSTALLED.SENSOR_3:
                    return e_SENSOR.SENSOR_3;
                case e_SENSOR_INSTALLED.SENSOR_4_VIRTUAL:
                    return e_SENSOR.SENSOR_4_VIRTUAL;
                default:
                    throw new Exception(string.Format("Can't convert {0} bit to Sensor", single));
            }
        }

        /// <summary>
        /// Each alarm event names a slot S1 to S5; the alarm kind (HIGH, LOW, STEL or TWA) is
        /// ignored and only the slot picks the position, from S1 as SENSOR_0 up to S5 as
        /// SENSOR_4_VIRTUAL.
        /// </summary>
        public static string SensorIdToString(this e_EVENT_ALARM_CHANGED_TYPE a, string fallback = null) {
            e_SENSOR sensor;

            switch (a) {
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_HIGH_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_HIGH_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_HIGH_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_HIGH_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_HIGH_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_LOW_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_LOW_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_LOW_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_LOW_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_LOW_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_STEL_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_STEL_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_STEL_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_STEL_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_STEL_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_TWA_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_TWA_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_TWA_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_TWA_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_ALARM_CHANGED_TYPE.EVENT_ALARM_CHANGED_TWA_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                // Events outside the twenty listed map to SENSOR_MAX; whether the caller's
                // fallback is then returned depends on that member's byte value reaching 5 in the
                // position overload.
                default:
                    sensor = e_SENSOR.SENSOR_MAX;
                    break;
            }

            // Delegates to the e_SENSOR overload, so the numbered label format and the fallback
            // rule are shared with it.
            return SensorIdToString(sensor, fallback);
        }

        /// <summary>
        /// Same slot mapping as the alarm overload, for measure-unit change events: the unit part
        /// (PPM, PVOL, PLEL or MGM3) is ignored and S1 to S5 pick SENSOR_0 to SENSOR_4_VIRTUAL.
        /// </summary>
        public static string SensorIdToString(this e_EVENT_MU_CHANGED_TYPE m, string fallback = null) {
            e_SENSOR sensor;

            switch (m) {
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PPM_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PPM_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PPM_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PPM_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PPM_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PVOL_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PVOL_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PVOL_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PVOL_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PVOL_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PLEL_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PLEL_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PLEL_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PLEL_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_PLEL_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_MGM3_S1:
                    sensor = e_SENSOR.SENSOR_0;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_MGM3_S2:
                    sensor = e_SENSOR.SENSOR_1;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_MGM3_S3:
                    sensor = e_SENSOR.SENSOR_2_VIRTUABLE;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_MGM3_S4:
                    sensor = e_SENSOR.SENSOR_3;
                    break;
                case e_EVENT_MU_CHANGED_TYPE.EVENT_MU_CHANGED_MGM3_S5:
                    sensor = e_SENSOR.SENSOR_4_VIRTUAL;
                    break;
                // Unlisted events map to SENSOR_MAX, with the same fallback behaviour as in the
                // alarm overload.
                default:
                    sensor = e_SENSOR.SENSOR_MAX;
                    break;
            }

            return SensorIdToString(sensor, fallback);
        }

        /// <summary>
        /// Returns the character of the product code associated to the given sensor position.
        /// </summary>
        public static char GetCharAt(this string productCode, e_SENSOR senPos) {
            // Sensor letters start at index 3 of the product code, one character per position:
            // byte value 2 reads productCode[5]. A code shorter than 4 + the byte value throws
            // IndexOutOfRangeException, and a null code throws NullReferenceException.
            return productCode[(3 + (byte) senPos)];
        }

        /// <summary>
        /// Convert a character of the PmProductCode to the corresponding list of SensorCode. 
        /// 
        /// Returns an empty list in case of invalid character
        /// </summary>
        public static List<e_SENSOR_CODE> CharToSensorCodes(this char x) {
            // The character is upper-cased with the invariant culture, so 'c' and 'C' both give
            // the CO codes; each known letter is resolved by commercial name through
            // Configuration, and any other letter gives a new empty list rather than null.
            switch (x.ToString().ToUpperInvariant()) {
                case "Z":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_O2LF);
                case "G":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_O2Pb);
                case "L":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_FLAME0);
                case "R":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_FLAME1);
                case "C":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_CO);
                case "H":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_H2S);
                case "S":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_SO2);
                case "N":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_NO);
                case "B":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_NO2);
                case "Y":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_H2);
                case "K":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_CL2);
                case "A":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_NH3);
                case "D":  return Configuration.CommercialNameToSensorList(PMCommercialNames.PM_DUAL);
                default:  return new List<e_SENSOR_CODE>();
            }
        }

        /// <summary>
        /// Two checks because both the named TYPE_INVALID member and a raw zero count as "no
        /// measure type".
        /// </summary>
        public static bool MeasureTypeIsValid(this e_MEASURE_TYPE type) {
            return ((type != e_MEASURE_TYPE.TYPE_INVALID) && ((byte) type != 0));
        }

        public static string MeasureTypeToString(this e_MEASURE_TYPE type) {
            int stringId = 1000;

            // Measure type names sit at consecutive ids from 6700: a type with byte value 3 uses
            // entry 6703; only byte value 255 is excluded and keeps the entry-1000 fallback.
            if ((byte) type < 255)
                stringId = (6700 + (byte) type);

            return LanguageManager.Instance[stringId];
        }

        public static string CombTypeToString(this e_COMB comb) {
            int stringId = 1000;

            // The bound 6900 - 6800 = 100 keeps the id inside the block 6800 to 6899: a fuel with
            // byte value 5 uses entry 6805, and byte values of 100 or more use entry 1000.
            if ((byte) comb < (6900 - 6800))
                stringId = (6800 + (byte) comb);

            return LanguageManager.Instance[stringId];
        }

        /// <summary>
        /// Translates the measure type into the list of the corresponding gas names.
        /// </summary>
        public static List<string> MeasureTypeToBombsType(this e_MEASURE_TYPE type) {
            // Every call builds a new list, so callers may change it freely; some types list more
            // than one name, and callers get all of them as aliases.
            switch (type) {
                case e_MEASURE_TYPE.TYPE_GAS_MIN:
                    // TYPE_GAS_MIN is the only type with three names: CH4 plus two butane names.
                    return new List<string>(3) {"CH4", "BUTANO-N", "ISOBUTANO"};

                case e_MEASURE_TYPE.TYPE_GAS_CH4:
                    return new List<string>(1) {"CH4"};


                // "O2" is listed both with the letter O and with the digit zero, so both spellings
                // appear in the result.
                case e_MEASURE_TYPE.TYPE_GAS_O2:
                    return new List<string>(2) {"O2", "02"};

                case e_MEASURE_TYPE.TYPE_GAS_CO:
                    return new List<string>(1) {"CO"};

                case e_MEASURE_TYPE.TYPE_GAS_NO:
                    return new List<string>(1) {"NO"};

                case e_MEASURE_TYPE.TYPE_GAS_SO2:
                    return new List<string>(1) {"SO2"};

                case e_MEASURE_TYPE.TYPE_GAS_NO2:
                    return new List<string>(2) {"NO2", "NOx totali"};

                case e_MEASURE_TYPE.TYPE_GAS_H2S:
                    return new List<string>(1) {"H2S"};

                case e_MEASURE_TYPE.TYPE_GAS_NH3:
                    return new List<string>(1) {"NH3"};

                case e_MEASURE_TYPE.TYPE_GAS_H2:
                    return new List<string>(1) {"H2"};

                case e_MEASURE_TYPE.TYPE_GAS_CL2:
                    return new List<string>(1) {"CL2"};

                // The dual-sensor types give the same name as their single-gas counterpart, so
                // CO_DS is named like CO and H2S_DS like H2S.
                case e_MEASURE_TYPE.TYPE_GAS_CO_DS:
                    return new List<string>(1) {"CO"};

                case e_MEASURE_TYPE.TYPE_GAS_H2S_DS:
                    return new List<string>(1) {"H2S"};

                // Types with no case, TYPE_INVALID included, give an empty list.
                default:
                    return new List<string>();
            }
        }

        public static string FuelNameToFormulas(this e_COMB fuel) {
            // Formulas use Unicode subscript digits, so they do not compare equal to plain ASCII
            // formulas such as "CH4".
            switch (fuel) {
                case e_COMB.TYPE_COMB_ACETONE:
                    return "C₃H₆O";
                case e_COMB.TYPE_COMB_ACETILENE:
                    return "C₂H₂";
                case e_COMB.TYPE_COMB_N_BUTANO:
                    return "C₄H₁₀";
                case e_COMB.TYPE_COMB_CICLOESANO:
                    return "C₆H₁₂";
                case e_COMB.TYPE_COMB_N_EPTANO:
                    return "C₇H₁₆";
                case e_COMB.TYPE_COMB_ETANOLO:
                    return "C₂H₅OH";
                case e_COMB.TYPE_COMB_BENZINA:
                    return "C₈H₁₈";
                case e_COMB.TYPE_COMB_N_ESANO:
                    return "C₆H₁₄";
                case e_COMB.TYPE_COMB_IDROGENO:
                    return "H₂";
                case e_COMB.TYPE_COMB_ISOPR_ALCOL:
                    return "C₃H₈O";
                case e_COMB.TYPE_COMB_METANO:
                    return "CH₄";
                case e_COMB.TYPE_COMB_METANOLO:
                    return "CH₃OH";
                case e_COMB.TYPE_COMB_MEK:
                    return "C₄H₈O";
                case e_COMB.TYPE_COMB_N_PENTANO:
                    return "C₅H₁₂";
                // Propane and R290 share one formula through a fall-through; other pairs, such as
                // N_BUTANO with ISOBUTANO or METANO with METANO5, also return equal strings from
                // separate cases, so a formula does not identify a fuel uniquely.
                case e_COMB.TYPE_COMB_PROPANO:
                case e_COMB.TYPE_COMB_R290:
                    return "C₃H₈";
                case e_COMB.TYPE_COMB_TOLUENE:
                    return "C₇H₈";
                case e_COMB.TYPE_COMB_N_OTTANO:
                    return "C₈H₁₈";
                case e_COMB.TYPE_COMB_OSSIDO_CARBONIO:
                    return "CO";
                case e_COMB.TYPE_COMB_ETILE_ACETATO:
                    return "C₄H₈O₂";
                case e_COMB.TYPE_COMB_XILENE:
                    return "C₈H₁₀";
                case e_COMB.TYPE_COMB_ETERE:
                    return "C₄H₁₀O";
                case e_COMB.TYPE_COMB_ETILENE:
                    return "C₂H₄";
                case e_COMB.TYPE_COMB_ISOBUTANO:
                    return "C₄H₁₀";
                case e_COMB.TYPE_COMB_NONANO:
                    return "C₉H₂₀";
                case e_COMB.TYPE_COMB_METANO5:
                    return "CH₄";
                // Fuels without a case give an empty string, not null.
                default:
                    return "";
            }
        }

        public static string MeasureTypeToADCLabel(this e_MEASURE_TYPE type) {
            string label;

            // TYPE_GAS_MIN gets its own ADC label, entry 6315; every other type, TYPE_INVALID
            // included, uses entry 6304.
            if (type == e_MEASURE_TYPE.TYPE_GAS_MIN) {
                label = LanguageManager.Instance[6315];
            } else {
                label = LanguageManager.Instance[6304];
            }

            return label;
        }

        public static string MeasureTypeToADCUnit(this e_MEASURE_TYPE type) {
            string label;

            // Same split as MeasureTypeToADCLabel, with entries 6318 and 6319; keep both methods
            // in step.
            if (type == e_MEASURE_TYPE.TYPE_GAS_MIN) {
                label = LanguageManager.Instance[6318];
            } else {
                label = LanguageManager.Instance[6319];

            }

            return label;
        }

        public static int MeasureUnitToStringId(this e_MEASURE_UNIT unit) {
            // StringToMeasureUnit tests these same ids in the opposite direction, so a new unit
            // has to be added to both.
            switch (unit) {
                case e_MEASURE_UNIT.UNIT_ppm:
                    return 3452;
                case e_MEASURE_UNIT.UNIT_perc:
                    return 3453;
                case e_MEASURE_UNIT.UNIT_percLel:
                    return 6034;
                case e_MEASURE_UNIT.UNIT_percVol:
                    return 6035;
                case e_MEASURE_UNIT.UNIT_mg_m3:
                    return 3454;
                case e_MEASURE_UNIT.UNIT_umol:
                    return 6207;
                case e_MEASURE_UNIT.UNIT_mol:
                    return 6205;
                case e_MEASURE_UNIT.UNIT_mV:
                    return 3477;
                case e_MEASURE_UNIT.UNIT_uA:
                    return 3479;
                case e_MEASURE_UNIT.UNIT_mA:
                    return 3484;
                case e_MEASURE_UNIT.UNIT_oF:
                    return 3460;
                case e_MEASURE_UNIT.UNIT_oC:
                    return 3459;
                // UNIT_INVALID and any unit without a case give id 1000.
                default:
                    return 1000;
            }
        }

        public static string MeasureUnitToString(this e_MEASURE_UNIT unit) {
            // Looks the id up in the current language, so the text changes with the loaded
            // language.
            return LanguageManager.Instance[unit.MeasureUnitToStringId()];
        }

        public static string MeasureUnitToString(this e_TemperatureUnit tempUnit) {
            // Any value other than Fahrenheit, Celsius included, gives entry 4079.
            switch (tempUnit) {
                case e_TemperatureUnit.Fahrenheit:
                    return LanguageManager.Instance[4080];
                default:
                    return LanguageManager.Instance[4079];
            }
        }

        public static e_MEASURE_UNIT StringToMeasureUnit(this string text) {
            // Compares with the current language's texts, so text produced under another language
            // gives UNIT_INVALID; the checks run in order, so if two entries translate to the same
            // text the earlier unit wins.
            if (!string.IsNullOrEmpty(text)) {
                if (text == LanguageManager.Instance[3452]) return e_MEASURE_UNIT.UNIT_ppm;
                if (text == LanguageManager.Instance[3453]) return e_MEASURE_UNIT.UNIT_perc;
                if (text == LanguageManager.Instance[6034]) return e_MEASURE_UNIT.UNIT_percLel;
                if (text == LanguageManager.Instance[6035]) return e_MEASURE_UNIT.UNIT_percVol;
                if (text == LanguageManager.Instance[3454]) return e_MEASURE_UNIT.UNIT_mg_m3;
                if (text == LanguageManager.Instance[6207]) return e_MEASURE_UNIT.UNIT_umol;
                if (text == LanguageManager.Instance[6205]) return e_MEASURE_UNIT.UNIT_mol;
                if (text == LanguageManager.Instance[3477]) return e_MEASURE_UNIT.UNIT_mV;
                if (text == LanguageManager.Instance[3479]) return e_MEASURE_UNIT.UNIT_uA;
                if (text == LanguageManager.Instance[3484]) return e_MEASURE_UNIT.UNIT_mA;
                if (text == LanguageManager.Instance[3460]) return e_MEASURE_UNIT.UNIT_oF;
                if (text == LanguageManager.Instance[3459]) return e_MEASURE_UNIT.UNIT_oC;
            }

            // Null, empty and unmatched text all give UNIT_INVALID.
            return e_MEASURE_UNIT.UNIT_INVALID;
        }

        public static int MeasureStatusToString(this e_MEASURE_STATUS status) {
            // Returns a string id, not text; the invalid member and a raw zero both give id 1000.
            if ((status == e_MEASURE_STATUS.MEASURE_STATUS_INVALID) || ((byte) status == 0)) {
                return 1000;
            }

            // Status names sit at 6600 plus the byte value: a status with byte value 7 gives id
            // 6607.
            return 6600 + (byte) status;
        }

        public static int MeasureStatusToMaintenanceOperationsString(this PmCommands.e_WriteEventType writeEventType) {
            // Adds 6655 to the event's byte value without any range check: an event type with byte
            // value 2 gives id 6657.
            return 6600 + 55 + (byte) writeEventType;
        }

        public static int MeasureStatusShortToString(this e_MEASURE_STATUS status) {
            // Invalid or zero status gives id 1000, as in MeasureStatusToString.
            if ((status == e_MEASURE_STATUS.MEASURE_STATUS_INVALID) || ((byte) status == 0)) {
                return 1000;
            }
            
            // Short names sit at 6401 plus the byte value, so byte value 1 gives id 6402.
            return 6401 + (byte) status;

        }

        public static bool MeasureStatusIsValid(this e_MEASURE_STATUS status) {
            // Only MEASURE_STATUS_OK counts as valid; the alarm statuses that still carry a number
            // do not.
            return (status == (e_MEASURE_STATUS.MEASURE_STATUS_OK));
        }

        public static bool MeasureStatusIsNumeric(this e_MEASURE_STATUS status) {
            // Numeric means OK or a byte value from 6 to 10 inclusive, the same range
            // MeasureStatusIsAlarm tests, so every alarm status also counts as numeric.
            if (status == e_MEASURE_STATUS.MEASURE_STATUS_OK ||
                ((byte) status >= 6 && (byte) status <= 10)) {
                return true;
            }
            else {
                return false;
            }
        }

        public static bool MeasureStatusIsAlarm(this e_MEASURE_STATUS status) {
            // Byte values 6, 7, 8, 9 and 10 count as alarms; 5 and 11 do not.
            if ((byte) status >= 6 && (byte) status <= 10) {
                return true;
            }

            return false;
        }

        public static bool MeasureStatusIsError(this e_MEASURE_STATUS status) {
            // Any status without a case here, MEASURE_STATUS_OK included, returns false.
            switch (status) {
                case e_MEASURE_STATUS.MEASURE_STATUS_NOK:
                case e_MEASURE_STATUS.MEASURE_STATUS_LIM_SUP:
                case e_MEASURE_STATUS.MEASURE_STATUS_LIM_INF:
                case e_MEASURE_STATUS.MEASURE_STATUS_OVF:
                case e_MEASURE_STATUS.ERROR_SENSOR_CALIB_ZERO:
                case e_MEASURE_STATUS.ERROR_SENSOR_CALIB_SPAN:
                case e_MEASURE_STATUS.ERROR_ADC:
                case e_MEASURE_STATUS.ERROR_SENSOR_AZ:
                case e_MEASURE_STATUS.ERROR_SENSOR_END_LIFE:
                case e_MEASURE_STATUS.ERROR_SENSOR_BUMP_TEST:
                case e_MEASURE_STATUS.ERROR_SENSOR_CALIB:
                case e_MEASURE_STATUS.ERROR_WDT_EXPIRED:
                case e_MEASURE_STATUS.ERROR_CONFIG:
                case e_MEASURE_STATUS.ERROR_DATE_LOST:
                    return true;
                default:
                    return false;
            }
        }
        
        public static e_MEASURE_UNIT DefaultMeasureUnit(this e_MEASURE_TYPE type) {
            // TYPE_GAS_MIN defaults to UNIT_percLel and O2 to UNIT_percVol; every other type,
            // TYPE_INVALID included, defaults to ppm.
            if (type == e_MEASURE_TYPE.TYPE_GAS_MIN) {
                return e_MEASURE_UNIT.UNIT_percLel;
            } else if (type == e_MEASURE_TYPE.TYPE_GAS_O2) {
                return e_MEASURE_UNIT.UNIT_percVol;
            } else {
                return e_MEASURE_UNIT.UNIT_ppm;
            }
        }

        public static e_MEASURE_UNIT ToDefaultCalibMU(this e_MEASURE_TYPE gas) {
            // Differs from DefaultMeasureUnit only for TYPE_GAS_MIN, which gets UNIT_percVol here
            // but UNIT_percLel there.
            if ((gas == e_MEASURE_TYPE.TYPE_GAS_MIN) || (gas == e_MEASURE_TYPE.TYPE_GAS_O2)) {
                return e_MEASURE_UNIT.UNIT_percVol;
            } else {
                return e_MEASURE_UNIT.UNIT_ppm;
            }
        }

        public static string EventTypeToString(this e_EVENT_TYPE type) {
            // No default case: unlisted event types leave the switch and reach the entry-1000
            // return below.
            switch (type) {
                case e_EVENT_TYPE.EVENT_TYPE_MEASURE:
                    return LanguageManager.Instance[6004];
                case e_EVENT_TYPE.EVENT_TYPE_ALARM:
                    return LanguageManager.Instance[4285];
                case e_EVENT_TYPE.EVENT_TYPE_ERROR:
                    return LanguageManager.Instance[5051];
                case e_EVENT_TYPE.EVENT_TYPE_NOTIFY:
                    return LanguageManager.Instance[6076];
            }

            return LanguageManager.Instance[1000];
        }

        public static string LanguageToString(this e_LANGUAGE language) {
            // LANGUAGE_ITALIAN has no case and so takes the default entry 4122, as does any other
            // unlisted value.
            switch (language) {
                case e_LANGUAGE.LANGUAGE_ENGLISH:
                    return LanguageManager.Instance[4123];
                case e_LANGUAGE.LANGUAGE_FRENCH:
                    return LanguageManager.Instance[4088];
                case e_LANGUAGE.LANGUAGE_SPANISH:
                    return LanguageManager.Instance[4171];
                case e_LANGUAGE.LANGUAGE_GERMAN:
                    return LanguageManager.Instance[4234];
                case e_LANGUAGE.LANGUAGE_RUSSIAN:
                    return LanguageManager.Instance[6016];
                case e_LANGUAGE.LANGUAGE_PORTUGUESE:
                    return LanguageManager.Instance[6017];
                default:
                    return LanguageManager.Instance[4122];
            }
        }

        public static e_LANGUAGE StringToLanguage(this string text) {
            // Inverse of LanguageToString against the current language's texts; null, empty or
            // unmatched text gives LANGUAGE_ITALIAN, which is how entry 4122's text round-trips to
            // Italian.
            if (!string.IsNullOrEmpty(text)) {
                if (text == LanguageManager.Instance[4123]) return e_LANGUAGE.LANGUAGE_ENGLISH;
                if (text == LanguageManager.Instance[4088]) return e_LANGUAGE.LANGUAGE_FRENCH;
                if (text == LanguageManager.Instance[4171]) return e_LANGUAGE.LANGUAGE_SPANISH;
                if (text == LanguageManager.Instance[4234]) return e_LANGUAGE.LANGUAGE_GERMAN;
                if (text == LanguageManager.Instance[6016]) return e_LANGUAGE.LANGUAGE_RUSSIAN;
                if (text == LanguageManager.Instance[6017]) return e_LANGUAGE.LANGUAGE_PORTUGUESE;
            }

            return e_LANGUAGE.LANGUAGE_ITALIAN;
        }

        public static MITEVEX.Lang.e_DateFormat RtcStatusToDateFormat(this f_RTC_STATUS status) {
            // Only the DATE_USA bit decides: set gives month-first MMDDYY, clear gives day-first
            // DDMMYY.
            if ((status & f_RTC_STATUS.DATE_USA) == f_RTC_STATUS.DATE_USA)
                return MITEVEX.Lang.e_DateFormat.MMDDYY;
            else
                return MITEVEX.Lang.e_DateFormat.DDMMYY;
        }

        /// <summary>
        /// The configuration is taken by ref, so the change lands in the caller's struct variable;
        /// it has to be called on a variable, not on a value such as a property result.
        /// </summary>
        public static void RtcStatusSetDateFormat(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status,
            MITEVEX.Lang.e_DateFormat dateFmt) {
            if (dateFmt == MITEVEX.Lang.e_DateFormat.DDMMYY) {
                // DATE_USA is cleared by keeping only H12, DAY, CFG_DONE and FREE, so any other
                // bit in the status is cleared as well; any format other than DDMMYY sets
                // DATE_USA.
                status.rtcConfig.status &= (f_RTC_STATUS.H12 | f_RTC_STATUS.DAY |
                                            f_RTC_STATUS.CFG_DONE |
                                            f_RTC_STATUS.FREE);
            } else {
                status.rtcConfig.status |= f_RTC_STATUS.DATE_USA;
            }
        }

        /// <summary>
        /// Same rule as RtcStatusSetDateFormat, but it writes the stored defaults in
        /// defaults.def_rtcConfig and leaves the live rtcConfig untouched.
        /// </summary>
        public static void RtcStatusSetDateFormatDefault(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status,
            MITEVEX.Lang.e_DateFormat dateFmt) {
            if (dateFmt == MITEVEX.Lang.e_DateFormat.DDMMYY) {
                status.defaults.def_rtcConfig.status &= (f_RTC_STATUS.H12 | f_RTC_STATUS.DAY |
                                            f_RTC_STATUS.CFG_DONE |
                                            f_RTC_STATUS.FREE);
            } else {
                status.defaults.def_rtcConfig.status |= f_RTC_STATUS.DATE_USA;
            }
        }

        /// <summary>
        /// Returns from configuration settings which time format have to be used.
        /// </summary>
        /// <param name="status">Reference Link to Configuration settings.</param>
        /// <returns>Time format.</returns>
        public static MITEVEX.Lang.e_TimeFormat RtcStatusToTimeFormat(this f_RTC_STATUS status) {
            // Only the H12 bit decides: set gives 12-hour time, clear gives 24-hour time.
            if ((status & f_RTC_STATUS.H12) == f_RTC_STATUS.H12)
                return MITEVEX.Lang.e_TimeFormat.H12;
            else
                return MITEVEX.Lang.e_TimeFormat.H24;
        }

        /// <summary>
        /// Takes the configuration by ref and writes the live rtcConfig, like
        /// RtcStatusSetDateFormat.
        /// </summary>
        public static void RtcStatusSetTimeFormat(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status, MITEVEX.Lang.e_TimeFormat timeFmt) {
            if (timeFmt == MITEVEX.Lang.e_TimeFormat.H24) {
                // H12 is cleared by keeping only DATE_USA, DAY, CFG_DONE and FREE, which also
                // clears any bit outside that mask; any format other than H24 sets H12.
                status.rtcConfig.status &= (f_RTC_STATUS.DATE_USA | f_RTC_STATUS.DAY |
                                            f_RTC_STATUS.CFG_DONE |
                                            f_RTC_STATUS.FREE);
            } else {
                status.rtcConfig.status |= f_RTC_STATUS.H12;
            }
        }

        /// <summary>
        /// Same rule as RtcStatusSetTimeFormat, applied to defaults.def_rtcConfig instead of the
        /// live rtcConfig.
        /// </summary>
        public static void RtcStatusSetTimeFormatDefault(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status,
            MITEVEX.Lang.e_TimeFormat timeFmt) {
            if (timeFmt == MITEVEX.Lang.e_TimeFormat.H24) {
                status.defaults.def_rtcConfig.status &= (f_RTC_STATUS.DATE_USA | f_RTC_STATUS.DAY |
                                            f_RTC_STATUS.CFG_DONE |
                                            f_RTC_STATUS.FREE);
            } else {
                status.defaults.def_rtcConfig.status |= f_RTC_STATUS.H12;
            }
        }


        /// <summary>
        /// Converts an e_INSTRUMENT_SETTINGS in e_TemperatureUnit
        /// </summary>
        /// <param name="status">Instrument settings.</param>
        public static e_TemperatureUnit StatusToTemperatureUnit(this e_INSTRUMENT_SETTINGS status) {
            // Fahrenheit only when the TEMPERATURE_UNIT_F bit is set; otherwise Celsius.
            if ((status & e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F) ==
                e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F)
                return e_TemperatureUnit.Fahrenheit;
            else
                return e_TemperatureUnit.Celsius;
        }

        /// <summary>
        /// Writes the live status of the caller's configuration through the ref receiver.
        /// </summary>
        public static void
            StatusSetTemperatureUnit(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status, e_TemperatureUnit unit) {
            if (unit == e_TemperatureUnit.Celsius) {
                // Celsius clears TEMPERATURE_UNIT_F by keeping only the listed flags, so any bit
                // outside them is cleared as well; any unit other than Celsius sets
                // TEMPERATURE_UNIT_F.
                status.status &= (e_INSTRUMENT_SETTINGS.LCD_FLIP |
                                  e_INSTRUMENT_SETTINGS.ANALYSIS_REVERSE_OBSOLETE |
                                  e_INSTRUMENT_SETTINGS.ALARM_TOGGLE |
                                  e_INSTRUMENT_SETTINGS.DATALOGGER_ENABLE |
                                  e_INSTRUMENT_SETTINGS.SHOW_EOL |
                                  e_INSTRUMENT_SETTINGS.FREE);
            } else {
                status.status |= e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F;
            }
        }

        public static bool StatusToDatalogger(this e_INSTRUMENT_SETTINGS status) {
            // True when any bit of DATALOGGER_ENABLE is set.
            return ((status & e_INSTRUMENT_SETTINGS.DATALOGGER_ENABLE) != 0x00);
        }

        public static void StatusSetDatalogger(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG status, Boolean dlMeasures) {
            if (dlMeasures) {
                status.status |= e_INSTRUMENT_SETTINGS.DATALOGGER_ENABLE;
            } else {
                // Clearing works by keeping every listed flag except DATALOGGER_ENABLE; bits
                // outside the mask are cleared as well.
                status.status &= (e_INSTRUMENT_SETTINGS.LCD_FLIP |
                                  e_INSTRUMENT_SETTINGS.ANALYSIS_REVERSE_OBSOLETE |
                                  e_INSTRUMENT_SETTINGS.ALARM_TOGGLE |
                                  e_INSTRUMENT_SETTINGS.TEMPERATURE_UNIT_F |
                                  e_INSTRUMENT_SETTINGS.SHOW_EOL |
                                  e_INSTRUMENT_SETTINGS.FREE);
            }
        }

        public static bool StatusGet(this e_INSTRUMENT_SETTINGS status,
            e_INSTRUMENT_SETTINGS flagToGet) {
            // True when any bit of flagToGet is set, not all of them, so a mask of several flags
            // returns true if one of them is on.
            return ((status & flagToGet) != 0x00);
        }

        public static void StatusSet(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG cfg,
            e_INSTRUMENT_SETTINGS flagToset, Boolean value) {
            if (value) {
                cfg.status |= flagToset;
            } else {
                // Unlike the mask-based setters above, ~flagToset clears only the given bits and
                // keeps every other bit as it was.
                cfg.status &= (~flagToset);
            }
        }

        /// <summary>
        /// Same as StatusSet but applied to defaults.def_status, leaving the live cfg.status
        /// unchanged.
        /// </summary>
        public static void StatusSetDefault(this ref DataStructs.MEMORY_INSTRUMENT_CONFIG cfg,
            e_INSTRUMENT_SETTINGS flagToset, Boolean value) {
            if (value) {
                cfg.defaults.def_status |= flagToset;
            } else {
                cfg.defaults.def_status &= (~flagToset);
            }
        }
    }
}
