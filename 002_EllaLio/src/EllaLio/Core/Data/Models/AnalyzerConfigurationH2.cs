/*
 * Keeps the H2 analyzer's settings (probe switching, Peltier and heated probe, automatic autozero,
 * Modbus link and four 4–20 mA output assignments) and records whether any of them has been
 * altered since construction. The constructor fills every backing field directly, so building the
 * object never raises the flag. Afterwards each property setter compares the incoming value with
 * the stored one and, only when they differ, sets IsChanged before storing it. Nothing in the
 * class clears the flag after construction, so outside code must assign false itself.
 */
using MITEVEX.VCom;
using EllaLio.Core.K2.Data.Analyzer;

namespace EllaLio.Core.Data.Models
{
    public class AnalyzerConfigurationH2
    {
        private K2.Data.Analyzer.GAS_LINE_ENUM _probeSwitchMode;
        private ushort _probeSwitchTimeMin;
        private byte   _peltierOn;
        private byte   _heatedProbeOn;
        private ushort _heatedProbeT;
        private bool   _autoAutozeroOn;
        private ushort _autoAutozeroCycleMin;
        private K2.Data.Analyzer.MODBUS_BAUD_ENUM _modbusSpeed;
        private byte   _modbusAddress;
        private ushort _modbusDelay;

        private K2.Data.Analyzer.ANALYSIS_LIST_ENUM _out_4_20mA_1;
        private K2.Data.Analyzer.ANALYSIS_LIST_ENUM _out_4_20mA_2;
        private K2.Data.Analyzer.ANALYSIS_LIST_ENUM _out_4_20mA_3;
        private K2.Data.Analyzer.ANALYSIS_LIST_ENUM _out_4_20mA_4;

        private bool _isChanged;

        /// <summary>
        /// out_4_20mA must hold at least four entries: indexes 0 to 3 become outputs 1 to 4 and any
        /// further entries are ignored. A shorter array throws IndexOutOfRangeException and a null
        /// one throws NullReferenceException, both before the flag is reset.
        /// </summary>
        public AnalyzerConfigurationH2(K2.Data.Analyzer.GAS_LINE_ENUM probeSwitchMode, ushort  probeSwitchTimeMin, 
                                       byte   peltierOn, byte heatedProbeOn, ushort heatedProbeT, 
                                       bool   autoAutozeroOn, ushort autoAutozeroCycleMin, 
                                       K2.Data.Analyzer.MODBUS_BAUD_ENUM modbusSpeed, byte modbusAddress, ushort modbusDelay,
                                       K2.Data.Analyzer.ANALYSIS_LIST_ENUM[] out_4_20mA)
        {
            _probeSwitchMode = probeSwitchMode;
            _probeSwitchTimeMin = probeSwitchTimeMin;
            _peltierOn = peltierOn;
            _heatedProbeOn = heatedProbeOn;
            _heatedProbeT = heatedProbeT;
            _autoAutozeroOn = autoAutozeroOn;
            _autoAutozeroCycleMin = autoAutozeroCycleMin;
            _modbusSpeed = modbusSpeed;
            _modbusAddress = modbusAddress;
            _modbusDelay = modbusDelay;

            _out_4_20mA_1 = out_4_20mA[0];
            _out_4_20mA_2 = out_4_20mA[1];
            _out_4_20mA_3 = out_4_20mA[2];
            _out_4_20mA_4 = out_4_20mA[3];

            // The backing fields above are written directly rather than through the setters, so no
            // change is recorded for the initial values; this line states that starting state
            // explicitly.
            IsChanged = false;
        }

        /// <summary>
        /// Inside this class the flag only ever goes from false to true, through the setters below;
        /// once true it stays true until some caller assigns false.
        /// </summary>
        public bool IsChanged { get => _isChanged; set => _isChanged = value; }

        public GAS_LINE_ENUM ProbeSwitchMode
        {
            get => _probeSwitchMode;
            set
            {
                // Every setter follows this pattern: compare, then mark changed and store only on
                // a real difference, so reassigning the current value never raises the flag.
                if (_probeSwitchMode != value)
                {
                    IsChanged = true;
                    _probeSwitchMode = value;
                }
            }
        }

        public ushort ProbeSwitchTimeMin
        {
            get => _probeSwitchTimeMin;
            set
            {
                if (_probeSwitchTimeMin != value)
                {
                    IsChanged = true;
                    _probeSwitchTimeMin = value;
                }
            }
        }

        public byte PeltierOn
        {
            get => _peltierOn;
            set
            {
                // PeltierOn and HeatedProbeOn are stored as bytes rather than bools, so the
                // comparison is on the raw byte: going from 1 to 2 sets IsChanged just as going
                // from 0 to 1 does.
                if (_peltierOn != value)
                {
                    IsChanged = true;
                    _peltierOn = value;
                }
            }
        }

        public byte HeatedProbeOn
        {
            get => _heatedProbeOn;
            set
            {
                if (_heatedProbeOn != value)
                {
                    IsChanged = true;
                    _heatedProbeOn = value;
                }
            }
        }

        public ushort HeatedProbeT
        {
            get => _heatedProbeT;
            set
            {
                if (_heatedProbeT != value)
                {
                    IsChanged = true;
                    _heatedProbeT = value;
                }
            }
        }

        public bool AutoAutozeroOn
        {
            get => _autoAutozeroOn;
            set
            {
                if (_autoAutozeroOn != value)
                {
                    IsChanged = true;
                    _autoAutozeroOn = value;
                }
            }
        }

        public ushort AutoAutozeroCycleMin
        {
            get => _autoAutozeroCycleMin;
            set
            {
                if (_autoAutozeroCycleMin != value)
                {
                    IsChanged = true;
                    _autoAutozeroCycleMin = value;
                }
            }
        }

        public MODBUS_BAUD_ENUM ModbusSpeed
        {
            get => _modbusSpeed;
            set
            {
                if (_modbusSpeed != value)
                {
                    IsChanged = true;
                    _modbusSpeed = value;
                }
            }
        }

        public byte ModbusAddress
        {
            get => _modbusAddress;
            set
            {
                // Example: with the address at 5, assigning 5 leaves IsChanged untouched, while
                // assigning 6 sets IsChanged to true and stores 6.
                if (_modbusAddress != value)
                {
                    IsChanged = true;
                    _modbusAddress = value;
                }
            }
        }

        public ushort ModbusDelay
        {
            get => _modbusDelay;
            set
            {
                if (_modbusDelay != value)
                {
                    IsChanged = true;
                    _modbusDelay = value;
                }
            }
        }

        /// <summary>
        /// The four outputs come from indexes 0 to 3 of the constructor array and are tracked one
        /// by one afterwards; changing any single output marks the whole configuration as changed.
        /// </summary>
        public ANALYSIS_LIST_ENUM Out_4_20mA_1
        {
            get => _out_4_20mA_1;
            set
            {
                if (_out_4_20mA_1 != value)
                {
                    IsChanged = true;
                    _out_4_20mA_1 = value;
                }
            }
        }

        public ANALYSIS_LIST_ENUM Out_4_20mA_2
        {
            get => _out_4_20mA_2;
            set
            {
                if (_out_4_20mA_2 != value)
                {
                    IsChanged = true;
                    _out_4_20mA_2 = value;
                }
            }
        }

        public ANALYSIS_LIST_ENUM Out_4_20mA_3
        {
            get => _out_4_20mA_3;
            set
            {
                if (_out_4_20mA_3 != value)
                {
                    IsChanged = true;
                    _out_4_20mA_3 = value;
                }
            }
        }

        public ANALYSIS_LIST_ENUM Out_4_20mA_4
        {
            get => _out_4_20mA_4;
            set
            {
                if (_out_4_20mA_4 != value)
                {
                    IsChanged = true;
                    _out_4_20mA_4 = value;
                }
            }
        }
    }
}
