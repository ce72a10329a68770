/*
 * Extension helpers for the SENSOR_CAL calibration struct of PM devices. They create it from raw
 * bytes or a single filler byte, copy settings from a template, reset and dump calibration data,
 * and check calibration dates against the local clock. Methods that modify it take the struct by
 * ref so changes land on the caller's variable. FillSensorFromJsonTemplate builds on SetSn and,
 * when asked, ResetCalibration. CalibrationExpiring first calls CalibrationExpired, so the two
 * never both return true.
 */
using System;
using MITEVEX.Utility.Core;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.PM
{
    //extensions written for PM devices are defined as static functions
    public static class SensorCalExtensions
    {
        public static void SetSn(this ref DataStructs.SENSOR_CAL sensorCal, string sn)
        {
            // An empty, non-numeric, negative or out-of-range string, or null, sets sn to 0.
            if (UInt64.TryParse(sn, out UInt64 val))
            {
                sensorCal.sn = val;
            }
            else
            {
                sensorCal.sn = 0;
            }
        }

        public static DataStructs.SENSOR_CAL FromRawByte(byte[] raw)
        {
            return Utility.FromRawByte<DataStructs.SENSOR_CAL>(raw);

        }

        public static DataStructs.SENSOR_CAL BlankFrom(byte ee)
        {
            // A 355-byte buffer of the filler byte is decoded. The serial number is then forced to
            // 0 so it does not come from the filler.
            var rawSensorEE = new byte[355];
            for (int iRS = 0; iRS < rawSensorEE.Length; iRS++)
            {
                rawSensorEE[iRS] = ee;
            }

            var sensor = SensorCalExtensions.FromRawByte(rawSensorEE);
            sensor.sn = 0;
            return sensor;
        }

        public static void FillSensorFromJsonTemplate(this ref DataStructs.SENSOR_CAL sensorFromFF, string sn, DataStructs.SENSOR_CAL templateFromJson, 
                                                      e_SENSOR sensorVirtualPosition0Based, bool resetCalibration, bool fakeCalibration)
        {
            // Each calibration point gets the template's user-configured concentration both as its
            // user value and as its stored value. The template's stored value is not used.
            sensorFromFF.SetSn(sn);
            sensorFromFF.lifeManuf = templateFromJson.lifeManuf;
            sensorFromFF.gas = templateFromJson.gas;
            sensorFromFF.code = templateFromJson.code;
            sensorFromFF.senVirtualPos0Based = sensorVirtualPosition0Based;

            sensorFromFF.algorithm = templateFromJson.algorithm;
            sensorFromFF.rangeCncPpm = templateFromJson.rangeCncPpm;
            sensorFromFF.rangeSense = templateFromJson.rangeSense;
            sensorFromFF.rangeOffset = templateFromJson.rangeOffset;
            sensorFromFF.compSensitivity = templateFromJson.compSensitivity;
            sensorFromFF.compOffset = templateFromJson.compOffset;
            sensorFromFF.gain = templateFromJson.gain;
            sensorFromFF.senCal[(int)e_POINT.ZERO_P].cncCalPoint.cncPpmUsrCfg = templateFromJson.senCal[(int)e_POINT.ZERO_P].cncCalPoint.cncPpmUsrCfg;
            sensorFromFF.senCal[(int)e_POINT.ZERO_P].cncCalPoint.cncPpmStored = templateFromJson.senCal[(int)e_POINT.ZERO_P].cncCalPoint.cncPpmUsrCfg;
            sensorFromFF.senCal[(int)e_POINT.RANGE_P].cncCalPoint.cncPpmUsrCfg = templateFromJson.senCal[(int)e_POINT.RANGE_P].cncCalPoint.cncPpmUsrCfg;
            sensorFromFF.senCal[(int)e_POINT.RANGE_P].cncCalPoint.cncPpmStored = templateFromJson.senCal[(int)e_POINT.RANGE_P].cncCalPoint.cncPpmUsrCfg;
            sensorFromFF.bumpTest.cncCylinderPpm = templateFromJson.bumpTest.cncCylinderPpm;
            sensorFromFF.bumpTest.timeout_s = templateFromJson.bumpTest.timeout_s;

            // The reset runs after the copy, so it clears only calibration parameters and ADC
            // points, not the copied settings.
            if (resetCalibration)
            {
                sensorFromFF.ResetCalibration();
            }
        }
        
        
        public static string DumpCalibrationInfo(this DataStructs.SENSOR_CAL sc)
        {
            string dump = $"{sc.senVirtualPos0Based}: {sc.code.GetCommercialName()} S/N:{sc.sn}\n";
            // The code's enum name is shown without its CODE_ prefix.
            dump += $"Code:{sc.code.ToString().Replace("CODE_","")} Gas:{sc.gas}\n";
            dump += $"Calib: {sc.paramCal.statusFlag} - Sense:{sc.paramCal.paramA:F3} - IZero={sc.paramCal.IZero:F3} - ISpan={sc.paramCal.ISpan:F3}\n";
            // Dumps only the first two entries of senCal and labels them by casting the index to
            // e_POINT.
            for(int i=0; i<2;i++)
            {
                dump += $"\nPoint:{(e_POINT)i}\n{DumpCalibrationPoint(sc.senCal[i])}\n";
            }
            return dump;
        }

        public static string DumpCalibrationPoint(this DataStructs.CALIB_CNC_ADC cncAdc)
        {
            string dump = $"\tCNC: UserConfig={cncAdc.cncCalPoint.cncPpmUsrCfg:F3}ppm - Saved:{cncAdc.cncCalPoint.cncPpmStored:F3}ppm\n"
                    +$"\tADC: Status:{cncAdc.adcCalPoint.statusFlag}, Value={cncAdc.adcCalPoint.adcStored}";
            return dump;
        }

        public static void ResetCalibration(this ref DataStructs.SENSOR_CAL sc)
        {
            sc.paramCal.paramA = 1.0f;
            sc.paramCal.statusFlag = e_CalibStatus.CALIB_STATUS_NOK;


            // Both the last and next calibration dates are decoded from the same eight 0xFF bytes.
            byte[] raw =  {0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF};
            sc.paramCal.rtcLast = Utility.FromRawByte<DataStructs.RTC_DATETIME>(raw);
            sc.paramCal.rtcNext = Utility.FromRawByte<DataStructs.RTC_DATETIME>(raw);
            sc.paramCal.IZero = 0.0f;
            sc.paramCal.ISpan = 0.0f;

            

            // Every point's ADC part is set to 0 with status NOK. The concentration part of each
            // point is kept.
            for (int i = 0; i < sc.senCal.Length; i++)
            {
                sc.senCal[i].adcCalPoint = new DataStructs.SENSOR_ADC(0,e_CalibStatus.CALIB_STATUS_NOK);
            }
        }

        public static bool Calibrated(this ref DataStructs.SENSOR_CAL sc)
        {
            // Only CALIB_STATUS_OK counts as calibrated; any other status returns false.
            if (sc.paramCal.statusFlag != e_CalibStatus.CALIB_STATUS_OK)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        public static bool LastTryCalibrationFailed(this ref DataStructs.SENSOR_CAL sc, out DataStructs.RTC_DATETIME last)
        {
            // last is always set, even when the method returns false.
            last = sc.paramCal.rtcTry;
            if (sc.paramCal.statusTry == e_CalibStatus.CALIB_STATUS_NOK && last.RtcIsValid())
            {

                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool CalibrationExpired(this ref DataStructs.SENSOR_CAL sc)
        {
            var next = sc.paramCal.rtcNext;
            // An invalid next date never counts as expired. A valid one is compared with local
            // DateTime.Now.
            if (next.RtcIsValid())
            {
                DateTime now = DateTime.Now;
                DateTime nextDateTime = next.RtcToDateTime();
                if (nextDateTime < now)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool CalibrationExpiring(this ref DataStructs.SENSOR_CAL sc)
        {
            //Is expired?
            if (sc.CalibrationExpired())
                return false;

            var next = sc.paramCal.rtcNext;
            if (next.RtcIsValid())
            {
                DateTime now = DateTime.Now;
                DateTime nextDateTime = next.RtcToDateTime();
                if (nextDateTime < now)
                {
                    return false;
                }
                // Days truncates to whole days: 6 days 23 hours gives 6. The method warns only
                // when this is below Configuration.CalibExpirationWarningDays.
                int days = (nextDateTime - now).Days;
                if (days < Configuration.CalibExpirationWarningDays)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
