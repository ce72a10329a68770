/*
 * Holds one stored K0 analysis record and exposes its fields through the members that the base
 * Analysis class requires. Each property reads or writes a field of the single private record, so
 * every change goes into the data that ToRawByte serializes. The record can come from the default
 * constructor, from an existing record, or from raw bytes. Gas readings for the four sensor slots
 * are reached by slot index. Copy serializes the record and parses the bytes into a new instance.
 */
using System;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.K0.Data.Analyzer
{
    /// <summary>
    /// K0-specific analysis that also carries CO external and ventilation blocks beyond the base
    /// members.
    /// </summary>
    public class K0Analysis : Analysis
    {
        /// <summary>
        /// Backing record for every property; FromRawByte and ToRawByte convert it to and from
        /// bytes.
        /// </summary>
        private K0DataStructs.ANALYSIS data;

        public K0Analysis()
        {
            data = new K0DataStructs.ANALYSIS();
        }

        public K0Analysis(ref K0DataStructs.ANALYSIS data)
        {
            this.data = data;
        }

        /// <summary>
        /// Parses a byte image such as the one ToRawByte produces, so the two round-trip.
        /// </summary>
        public K0Analysis(byte[] rawData)
        {
            data = FromRawByte<K0DataStructs.ANALYSIS>(rawData);
        }

        public override ushort Number
        {
            get { return data.number; }
            set { data.number = value; }
        }

        public override byte Version
        {
            get { return data.version; }
            set { data.version = value; }
        }

        public override DataStructs.DATE Date
        {
            get { return data.date; }
            set { data.date = value; }
        }

        public override DATA_LOGGER_MODE_ENUM Mode
        {
            get { return data.mode; }
            set { data.mode = value; }
        }

        public override byte AnalysisStatus
        {
            get { return data.analysisStatus; }
            set { data.analysisStatus = value; }
        }

        public override DataStructs.M64RAW Tair
        {
            get { return data.Tair; }
            set { data.Tair = value; }
        }

        public override DataStructs.M64RAW Tflue
        {
            get { return data.Tflue; }
            set { data.Tflue = value; }
        }

        public override DataStructs.M64RAW Pdraft
        {
            get { return data.Pdraft; }
            set { data.Pdraft = value; }
        }

        public override DataStructs.M64RAW Pgas
        {
            get { return data.Pgas; }
            set { data.Pgas = value; }
        }

        public override DataStructs.M64RAW GasCOAuto
        {
            get { return data.gasCOAuto; }
            set { data.gasCOAuto = value; }
        }

        public override DataStructs.DRAFT Draft
        {
            get { return data.draft; }
            set { data.draft = value; }
        }

        public override DataStructs.SMOKE Smoke
        {
            get { return data.smoke; }
            set { data.smoke = value; }
        }

        public override string SmokeToString
        {
            get
            {
                // Zero and 255 both mean no smoke average was recorded, so those values show the
                // default placeholder; an average of 3 shows "3".
                if (data.smoke.smokeAVG != 0 && data.smoke.smokeAVG != Byte.MaxValue)
                    return data.smoke.smokeAVG.ToString();
                else
                    return MITEVEX.Lang.Core.LangConsts.DEFAULT_VALUE;
            }
        }

        public override DataStructs.AMBIENT_GAS AmbientGas
        {
            get { return data.ambient_gas; }
            set { data.ambient_gas = value; }
        }

        public override DataStructs.TEMPERATURE Temperature
        {
            get { return data.temperature; }
            set { data.temperature = value; }
        }

        public override DataStructs.PRESSURE Pressure
        {
            get { return data.pressure; }
            set { data.pressure = value; }
        }

        public override DataStructs.IONIZATION Ionization
        {
            get { return data.ionization; }
            set { data.ionization = value; }
        }

        public override DataStructs.PITOT Pitot
        {
            get { return data.pitot; }
            set { data.pitot = value; }
        }

        public override DataStructs.TIGHTNESS Tightness
        {
            get { return data.tightness; }
            set { data.tightness = value; }
        }

        public override DataStructs.THERMAL_POWER ThermalPower
        {
            get { return data.thermal_power; }
            set { data.thermal_power = value; }
        }

        /// <summary>
        /// Not part of the base contract, so callers reach this only through a K0Analysis
        /// reference.
        /// </summary>
        public DataStructs.M64RAW GasCOExt
        {
            get { return data.gasCOExt; }
            set { data.gasCOExt = value; }
        }

        public DataStructs.VENTILATION Ventilation
        {
            get { return data.ventilation; }
            set { data.ventilation = value; }
        }

        /// <summary>
        /// Returns the reading for a gas slot, or a default M64RAW when the index does not match
        /// one of the slot constants.
        /// </summary>
        public override DataStructs.M64RAW GetGasValue(int gasIndex)
        {
            DataStructs.M64RAW result = new DataStructs.M64RAW();

            for (int i = 0; i < K0AnalyzerData.SENSORS_COUNT; ++i)
            {
                // The loop only reaches the switch for the matching index; indexes that are
                // negative or at least SENSORS_COUNT never get there.
                if (gasIndex != i) continue;

                switch (i)
                {
                    case Configuration5.GAS1_INDEX:
                        result = data.gas1;
                        break;
                    case Configuration5.GAS2_INDEX:
                        result = data.gas2;
                        break;
                    case Configuration5.GAS3_INDEX:
                        result = data.gas3;
                        break;
                    case Configuration5.GAS4_INDEX:
                        result = data.gas4;
                        break;
                    // A matched index that is not one of the four slot constants leaves the
                    // default result.
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the reading into the matching slot; an index that matches no slot is silently
        /// ignored.
        /// </summary>
        public override void SetGasValue(int gasIndex, DataStructs.M64RAW value)
        {
            for (int i = 0; i < K0AnalyzerData.SENSORS_COUNT; ++i)
            {
                if (gasIndex != i) continue;

                switch (i)
                {
                    case Configuration5.GAS1_INDEX:
                        data.gas1 = value;
                        break;
                    case Configuration5.GAS2_INDEX:
                        data.gas2 = value;
                        break;
                    case Configuration5.GAS3_INDEX:
                        data.gas3 = value;
                        break;
                    case Configuration5.GAS4_INDEX:
                        data.gas4 = value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Same slot lookup as GetGasValue, but wraps the raw reading in an m64.
        /// </summary>
        public override m64 GetM64Gas(int gasIndex)
        {
            // Unmatched indexes return this m64 built from false rather than null.
            m64 result = new m64(false);

            for (int i = 0; i < K0AnalyzerData.SENSORS_COUNT; ++i)
            {
                if (gasIndex != i) continue;

                switch (i)
                {
                    case Configuration5.GAS1_INDEX:
                        result = new m64(data.gas1);
                        break;
                    case Configuration5.GAS2_INDEX:
                        result = new m64(data.gas2);
                        break;
                    case Configuration5.GAS3_INDEX:
                        result = new m64(data.gas3);
                        break;
                    case Configuration5.GAS4_INDEX:
                        result = new m64(data.gas4);
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        public override byte[] ToRawByte()
        {
            return ToRawByte<K0DataStructs.ANALYSIS>(data);
        }

        /// <summary>
        /// Builds the copy by serializing this record and parsing the bytes into a new K0Analysis.
        /// </summary>
        public override Analysis Copy()
        {
            return new K0Analysis(this.ToRawByte());
        }

        /// <summary>
        /// Copies only the auxiliary measurement blocks from another K0 analysis; gas readings,
        /// header fields, GasCOExt and Ventilation are left unchanged.
        /// </summary>
        public override void CopyAuxiliaryMeasures(Analysis analysis)
        {
            K0Analysis arg = analysis as K0Analysis;
            // A null argument or one of another Analysis type changes nothing.
            if (arg != null)
            {
                Draft = arg.Draft;
                Smoke = arg.Smoke;
                AmbientGas = arg.AmbientGas;
                Temperature = arg.Temperature;
                Pressure = arg.Pressure;
                Ionization = arg.Ionization;
                Pitot = arg.Pitot;
                Tightness = arg.Tightness;
                ThermalPower = arg.ThermalPower;
            }
        }
    }
}
