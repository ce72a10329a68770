/*
 * Wraps a VCOM_VERSION_DATA_T struct and exposes its fields as read-write properties, with
 * serial-number and model byte arrays shown as strings through HexUtils. The struct is built from
 * defaults, from raw bytes through VComBindable, or from serialized data. Serialization stores the
 * whole struct as one byte array, and the deserializing constructor unmarshals it back. Subclasses
 * supply the product family, dealer, validation result and Copy.
 */
using System;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Utils;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core.Data.Analyzer
{
    [Serializable]
    public abstract class VComVersionDataT : VComBindable, ISerializable, IVersionData
    {
        /// <summary>
        /// Every property reads or writes this struct directly, so ToRawByte always reflects the
        /// latest sets.
        /// </summary>
        protected DataStructs.VCOM_VERSION_DATA_T instance;

        public abstract PRODUCT_FAMILY_ENUM FamilyRoot { get; }

        public abstract DEALER_ENUM Dealer { get; }

        /// <summary>
        /// Both serial-number arrays start with eight 255 bytes followed by a 0, and both model
        /// arrays start empty.
        /// </summary>
        public VComVersionDataT()
            => instance = new VCOM_VERSION_DATA_T()
            {
                vcom_protocol_version_major = 0,
                vcom_protocol_version_minor = 0,

                hardware = new VERSION_HW()
                {
                    mother_board = 0,
                    cpu_board = 0
                },

                cfg_manuf_pattern = 0,
                cfg_manuf_sernum = new byte[9] { 255, 255, 255, 255, 255, 255, 255, 255, 0 },
                cfg_manuf_model = new byte[0],

                cfg_deal_pattern = 0,
                cfg_deal_sernum = new byte[9] { 255, 255, 255, 255, 255, 255, 255, 255, 0 },
                cfg_deal_model = new byte[0],

                cfg_user_version = 0,
                alarm_version = 0,
                maintenance_version = 0,
                combustible_version = 0,
                calibration_version = 0,
                plant_version = 0,
                analysis_version = 0,
                calculation_version = 0,
                dataout_version = 0,
                record_version = 0,
                sample_version = 0,
                free = 255
            };

        /// <summary>
        /// Null or empty rawData leaves the struct at its default values, as FromRawByte returns
        /// default(T).
        /// </summary>
        public VComVersionDataT(byte[] rawData)
            => instance = FromRawByte<VCOM_VERSION_DATA_T>(rawData);

        /// <summary>
        /// Reads the byte array that GetObjectData stored under the field's name and unmarshals it.
        /// </summary>
        public VComVersionDataT(SerializationInfo info, StreamingContext ctxt)
            => instance = FromRawByte<VCOM_VERSION_DATA_T>(
                (byte[])info.GetValue(nameof(instance), typeof(byte[])));

        /// <summary>
        /// Joins the two protocol bytes with a dot: major 2 and minor 5 give "2.5".
        /// </summary>
        public string VComProtocolVersion
            => $"{instance.vcom_protocol_version_major}.{instance.vcom_protocol_version_minor}";

        // Hardware Version
        public VERSION_HW Hardware
        {
            get => instance.hardware;
            set => instance.hardware = value;
        }

        // CONFIG MANUF
        public byte CfgProdPattern
        {
            get => instance.cfg_manuf_pattern;
            set => instance.cfg_manuf_pattern = value;
        }

        public CONFIGURATION_TYPE ConfigurationTypeManuf
        {
            get => instance.cfg_type_manuf;
            set => instance.cfg_type_manuf = value;
        }


        /// <summary>
        /// The setter can only change the contents of the existing array, not replace it, so its
        /// length stays as allocated or unmarshalled; 255 is passed as in every other string setter
        /// here.
        /// </summary>
        public string CfgProdSernum
        {
            get => HexUtils.GetString4Class(instance.cfg_manuf_sernum);
            set => HexUtils.SetString4Class(value, instance.cfg_manuf_sernum, 255);
        }

        public string CfgProdModel
        {
            get => HexUtils.GetString4Class(instance.cfg_manuf_model);
            set => HexUtils.SetString4Class(value, instance.cfg_manuf_model, 255);
        }

        // CONFIG DEAL
        public byte CfgDealPattern
        {
            get => instance.cfg_deal_pattern;
            set => instance.cfg_deal_pattern = value;
        }

        public CONFIGURATION_TYPE CfgTypeDeal
        {
            get => instance.cfg_type_deal;
            set => instance.cfg_type_deal = value;
        }

        public string CfgDealSernum
        {
            get => HexUtils.GetString4Class(instance.cfg_deal_sernum);
            set => HexUtils.SetString4Class(value, instance.cfg_deal_sernum, 255);
        }

        public string CfgDealModel
        {
            get => HexUtils.GetString4Class(instance.cfg_deal_model);
            set => HexUtils.SetString4Class(value, instance.cfg_deal_model, 255);
        }

        public byte CfgUserVersion
        {
            get => instance.cfg_user_version;
            set => instance.cfg_user_version = value;
        }

        public byte AlarmVersion
        {
            get => instance.alarm_version;
            set => instance.alarm_version = value;
        }

        public byte MaintenanceVersion
        {
            get => instance.maintenance_version;
            set => instance.maintenance_version = value;
        }

        public byte CombustibleVersion
        {
            get => instance.combustible_version;
            set => instance.combustible_version = value;
        }

        public byte CalibrationVersion
        {
            get => instance.calibration_version;
            set => instance.calibration_version = value;
        }

        public byte PlantVersion
        {
            get => instance.plant_version;
            set => instance.plant_version = value;
        }

        public byte AnalysisVersion
        {
            get => instance.analysis_version;
            set => instance.analysis_version = value;
        }

        public byte CalculationVersion
        {
            get => instance.calculation_version;
            set => instance.calculation_version = value;
        }

        public byte DataoutVersion
        {
            get => instance.dataout_version;
            set => instance.dataout_version = value;
        }

        public byte RecordVersion
        {
            get => instance.record_version;
            set => instance.record_version = value;
        }

        public byte SampleVersion
        {
            get => instance.sample_version;
            set => instance.sample_version = value;
        }

        /// <summary>
        /// Reports ERROR unless a subclass overrides it.
        /// </summary>
        public virtual e_VersionDataValidation Validation => e_VersionDataValidation.ERROR;

        public byte[] ToRawByte()
            => ToRawByte(instance);

        /// <summary>
        /// Subclasses return a new object of their own type.
        /// </summary>
        public abstract VComVersionDataT Copy();

        /// <summary>
        /// The key comes from nameof, matching the deserializing constructor; renaming the field
        /// changes the key, and data stored under the old name is then no longer found.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            => info.AddValue(nameof(instance), ToRawByte());
    }
}
