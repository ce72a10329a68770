using EllaLio.Core.Data.Analyzer;
using System;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /**
     * @brief Analyzer calculation data, valid only if the device is during the measurement of gases
     */
    public class K6Calculation : Calculation
    {

        /**
         * @brief Analyzer calculation data
         */
        internal K6DataStructs.CALCULATION calculations;

        /** 
         * @brief Constructor with pointer to parsed telegram data
         * @param rawData Analyzer calculation data which are stored as bytes
         */
        public K6Calculation(byte[] rawData)
        {
            this.calculations = this.FromRawByte<K6DataStructs.CALCULATION>(rawData);
        }


        /**
     * @brief Constructor for readability, assign value
     * @param i Pointer to analyzer calculation data like protocol data
     */
        public K6Calculation(ref K6DataStructs.CALCULATION i)
        {
            this.calculations = i;
        }

        /**
         * @brief bublish protocol type
         */
        public override byte TagID
        {
            set
            {
                calculations.tag_id = value;
            }

            get
            {
                return calculations.tag_id;
            }
        }

        /**
         * @brief bublish protocol version
         */
        public override byte Version
        {
            set
            {
                calculations.version = value;
            }

            get
            {
                return calculations.version;
            }
        }


        /** 
         * @brief Concentration O2
         * @return M64 value with factor 100  e.g.: Vol/100
         */
        public override string GasO2
        {
            get
            {
                return new m64(calculations.gasO2).ToString();
            }
        }

        /** 
        * @brief Concentration NOx
        * @return M64 value with factor 100  e.g.: ppm
        */
        public override string GasNOx
        {
            get
            {
                return new m64(calculations.gasNOx).ToString();
            }
        }

        /** 
        * @brief Concentration NOx with ref0
        * @return M64 value with factor 100  e.g.: ppm
        */
        public override string GasNOxRef0
        {
            get
            {
                return new m64(calculations.gasNOx_ref0).ToString();
            }
        }

        /** 
        * @brief Concentration NOx with refO2
        * @return M64 value with factor 100  e.g.: ppm
        */
        public override string GasNOxRefO2
        {
            get
            {
                return new m64(calculations.gasNOx_refO2).ToString();
            }
        }

        /** 
        * @brief Concentration CO2
        * @return M64 value with factor 100  e.g.: Vol/100
        */
        public override string GasCO2
        {
            get
            {
                return new m64(calculations.gasCO2).ToString();
            }
        }

        /** 
        * @brief Coefficient of air to fuel
        * @return M64 value with factor 100  Siciture./100
        */
        public override string Lambda
        {
            get
            {
                return new m64(calculations.lambda).ToString();
            }
        }

        /** 
        * @brief Excess of air coefficient (5.5.3)
        * @return M64 value with factor 100  Siciture./100
        */
        public override string ExcAir
        {
            get
            {
                return new m64(calculations.exc_air).ToString();
            }
        }

        /** 
        * @brief Temperature difference
        * @return M64 value with factor 10  K
        */
        public override string DT
        {
            get
            {
                return new m64(calculations.dT).ToString();
            }
        }

        /**
     * @brief hose loss multiplikant of performance
     * @return M64 value with factor 100
     */
        public override string Qs
        {
            get
            {
                return new m64(calculations.Qs).ToString();
            }
        }

        /**
     * @brief hose loss multiplikant of efficiency
     * @return M64 value with factor 100
     */
        public override string Es
        {
            get
            {
                return new m64(calculations.Es).ToString();
            }
        }

        /**
     * @brief Amospheric pressure in kPa
     * @return M64 value with factor 10  kPa
     */
        public override string PAtm
        {
            get
            {
                return new m64(calculations.Patm).ToString();
            }
        }

        /**
     * @brief Mass of air as part of the waste
     * @return M64 value with factor 10000kPa
     */
        public override string MAir
        {
            get
            {
                return new m64(calculations.m_air).ToString();
            }
        }

        /**
     * @brief Mass of smoke gas
     * @return M64 value with factor 10000
     */
        public override string MGas
        {
            get
            {
                return new m64(calculations.m_gas).ToString();
            }
        }

        /**
     * @brief Proportions of air in wet air
     * @return M64 value with factor 100 Vol/100
     */
        public override string XAir
        {
            get
            {
                return new m64(calculations.x_air).ToString();
            }
        }

        /**
     * @brief Proportions of smoke gas in wet smoke gas
     * @return M64 value with factor 100  Vol/100
     */
        public override string XGas
        {
            get
            {
                return new m64(calculations.x_gas).ToString();
            }
        }

        /**
     * @brief Proportion of remaining gasses in wa air
     * @return M64 value with factor 100 Vol/100
     */
        public override string XRes
        {
            get
            {
                return new m64(calculations.x_res).ToString();
            }
        }

        /**
     * @brief dew point temperature
     * @return M64 value with factor 100  °C
     */
        public override string Tdew
        {
            get
            {
                return new m64(calculations.Tdew).ToString();
            }
        }


        /**
     * @brief Relative humidity of smoke gas in air/100
     * @return M64 value with factor 100 Vol/100 (air)
     */
        public override string RHGas
        {
            get
            {
                return new m64(calculations.rh_gas).ToString();
            }
        }

        /**
     * @brief Calculated proportion of condensed water vapour in material flow
     * @return M64 value with factor 100
     */
        public override string QLat
        {
            get
            {
                return new m64(calculations.q_lat).ToString();
            }
        }

        /**
     * @brief Useful heat
     * @return M64 value with factor 100  kW
     */
        public override string Qc
        {
            get
            {
                return new m64(calculations.Qc).ToString();
            }
        }

        /**
     * @brief Sensor efficiency
     * @return M64 value with factor 100  %
     */
        public override string Ec
        {
            get
            {
                return new m64(calculations.Ec).ToString();
            }
        }

        /**
     * @brief Total (efficiency)
     * @return M64 value with factor 100  %
     */
        public override string Et
        {
            get
            {
                return new m64(calculations.Et).ToString();
            }
        }

        /**
     * @brief Performance by HHV
     * @return M64 value with factor 100  kW
     */
        public override string QsHHV
        {
            get
            {
                return new m64(calculations.Qs_HHV).ToString();
            }
        }

        /**
     * @brief Performance with condensalted water by HHV
     * @return M64 value with factor 100  kW
     */
        public override string QtHHV
        {
            get
            {
                return new m64(calculations.Qt_HHV).ToString();
            }
        }

        /**
     * @brief Efficiency by HHV
     * @return M64 value with factor 100  %
     */
        public override string EsHHV
        {
            get
            {
                return new m64(calculations.Es_HHV).ToString();
            }
        }

        /**
     * @brief Sensor efficiency by HHV
     * @return M64 value with factor 100  %
     */
        public override string EcHHV
        {
            get
            {
                return new m64(calculations.Ec_HHV).ToString();
            }
        }

        /**
     * @brief Total effuciency by HHV
     * @return M64 value with factor 100  %
     */
        public override string EtHHV
        {
            get
            {
                return new m64(calculations.Et_HHV).ToString();
            }
        }

        /**
     * @brief Density of the current smoke gas
     * @return M64 value with factor 1000  kg/m³
     */
        public override string RhoGas
        {
            get
            {
                return new m64(calculations.Rho_gas).ToString();
            }
        }

        /*! \brief auto quasi low CO
         *  \return m64 value with factor 10  ppm
         */
        public string GasCOAuto_ref0
        {
            get
            {
                return new m64(calculations.gasCOAuto_ref0).ToString();
            }
        }

        /*! \brief auto quasi low CO
         *  \return m64 value with factor 10  ppm
         */
        public string GasCOAuto_refO2
        {
            get
            {
                return new m64(calculations.gasCOAuto_refO2).ToString();
            }
        }

        /**
         * @brief gas losses in %, used for heat loss balance calc. in GUI
         * @return M64 value with factor 10000
         */
        public override string PI
        {
            get
            {
                return new m64(calculations.PI).ToString();
            }
        }


        /*! \brief M64 value of temperature difference
         *  \return m64 value with factor 10  K
         */
        public override m64 M64DT
        {
            get
            {
                return new m64(calculations.dT);
            }
        }

        /*! \brief M64 value of GasNOx
         *  \return m64 value with factor 100  in ppm
         */
        public override m64 M64GasNOx
        {
            get
            {
                return new m64(calculations.gasNOx);
            }
        }

        /*! \brief M64 value of reference O2 
         *  \return m64 value with factor 100  in ppm
         */
        public override m64 M64GasNOxRef0
        {
            get
            {
                return new m64(calculations.gasNOx_ref0);
            }
        }

        /*! \brief M64 value of reference O2 
         *  \return m64 value with factor 100  in ppm
         */
        public override m64 M64GasNOxRefO2
        {
            get
            {
                return new m64(calculations.gasNOx_refO2);
            }
        }

        /*! \brief M64 value of auto quasi low CO 
         *  \return m64 value with factor 10  in ppm
         */
        public m64 M64GasCOAutoRef0
        {
            get
            {
                return new m64(calculations.gasCOAuto_ref0);
            }
        }

        /*! \brief M64 value of auto quasi low CO 
         *  \return m64 value with factor 10  in ppm
         */
        public m64 M64GasCOAutoRefO2
        {
            get
            {
                return new m64(calculations.gasCOAuto_refO2);
            }
        }

        /*! \brief M64 value of PI
         *  \return m64 value with factor 10000  in %
         */
        public override m64 M64PI
        {
            get
            {
                return new m64(calculations.PI);
            }
        }

        /*! \brief M64 gas value with at 20,9% reference of O2
    *  \param gasIndex ist the index within the measurement type array
    *  \return m64 value with factor 100 in ppm
    */
        public override m64 GetM64GasRef0(int gasIndex)
        {
            m64 gas = new m64(false);

            if (calculations.gas_ref0 != null)
                if (gasIndex >= 0 && gasIndex < calculations.gas_ref0.Length)
                    if (gasIndex < K6AnalyzerData.SENSORS_COUNT)
                        gas = new m64(calculations.gas_ref0[gasIndex]);

            return gas;
        }

        /*! \brief M64 gas value with on Analyzer configured reference of O2
    *  \param gasIndex ist the index within the measurement type array
    *  \return m64 value with factor 100  in specified O2
    */
        public override m64 GetM64GasRefO2(int gasIndex)
        {
            m64 gas = new m64(false);

            if (calculations.gas_refO2 != null)
                if (gasIndex >= 0 && gasIndex < calculations.gas_refO2.Length)
                    if (gasIndex < K6AnalyzerData.SENSORS_COUNT)
                        gas = new m64(calculations.gas_refO2[gasIndex]);

            return gas;
        }

        /**
         * @brief Entire data set of calculation is pushed to the byte array for checksum
         */
        public override byte[] ToRawByte()
        {
            return this.ToRawByte<K6DataStructs.CALCULATION>(this.calculations);
        }

        /*! \copydoc EllaLio.Core.Data.Analyzer.Calculation.Copy()
         */
        public override Calculation Copy()
        {
            return new K6Calculation(ToRawByte());
        }
    }
}
