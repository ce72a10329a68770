using System;
using System.Linq;

namespace EllaLio.Core.J1
{
    #region enum 

    /// <summary>
    /// enumeration for error status (J1.34)
    /// </summary>
    [Flags]
    public enum e_ERROR_STATUS : uint
    {
        /// <summary>
        /// Values run 0 to 31 in declaration order, so each number equals the bit index its name
        /// suggests. For example, ERR_ADC_LIM_SUP is 22 and ERR_bit23 is 23.
        /// </summary>
        ERR_ADC = 0,
        ERR_NTC_OPEN,
        ERR_NTC_SHORT,
        ERR_FL_SETUP,
        ERR_FL_CACHE,
        ERR_FL_ERASE,
        ERR_FL_WRITE,
        ERR_FL_READ,
        ERR_FL_INI_P1,
        ERR_FL_INI_P2,
        ERR_FL_INI_P3,
        ERR_FL_INI_P4,
        ERR_LIFE,
        ERR_FILTER,
        ERR_CAL,
        ERR_ZERO_SEN,
        ERR_ZERO_AUX,
        ERR_VER_FW,
        ERR_VALIM,
        ERR_PNT_MAX,
        ERR_SENS_UNKNOWN,
        ERR_ADC_LIM_INF,
        ERR_ADC_LIM_SUP,
        ERR_bit23,
        ERR_bit24,
        ERR_bit25,
        ERR_bit26,
        ERR_bit27,
        ERR_bit28,
        ERR_bit29,
        ERR_bit30,
        ERR_bit31
    };

    /// <summary>
    /// enumeration for measure STATUS (J1.35)
    /// </summary>
    public enum e_MEASURE_STATUS : ushort
    {
        /// <summary>
        /// Measurement faults use the low values 0x0001 to 0x0003, and autozero states start at
        /// 0x0010. 0x00FF marks an invalid status.
        /// </summary>
        MEAS_OK	                = 0x0000,  //Last manually deleted error between: MEAS_ERR, MEAS_LIM_INF, MEAS_LIM_SUP
        MEAS_ERR                = 0x0001,  //ERR_ADC NTC or general error of the measurement module
        MEAS_LIM_INF            = 0x0002,  //Lower limit: ADC_LIM_INF
        MEAS_LIM_SUP            = 0x0003,  //Upper limit: ADC_LIM_SUP
        AZ_RUN 				    = 0x0010,	//Autozero in progress
        AZ_ABSENT 				= 0x0011,	//Autozero removed manually by the operator while in progress
        MEAS_STATUS_INVALID     = 0x00FF

    };

    /// <summary>
    /// gas enumerated (J1.13 - J1_39.md - section Details)
    /// </summary>
    public enum e_GAS : ushort
    {
        /// <summary>
        /// Numbering is positional and matches the trailing comments from 0 to 16. MAX is 17 and
        /// INVALID is 18, so INVALID lies past MAX.
        /// </summary>
        AIR = 0,     //0   ARIA
        O2,          //1   O2
        CO,          //2   CO
        NO,          //3   NO
        SO2,         //4   SO2
        NO2,         //5   NO2
        CxHy,        //6   CxHy
        CO2IR,       //7   CO2IR
        H2S,         //8   H2S
        NH3,         //9   NH3
        H2,          //10   H2
        FREE2,       //11   GAS LIBERO 2
        FREE3,       //12   GAS LIBERO 3
        FREE4,       //13   GAS LIBERO 4
        FREE5,       //14   GAS LIBERO 5
        FREE6,       //15   GAS LIBERO 6
        FREE7,       //16   GAS LIBERO 7
        MAX,
        INVALID,
    };

    /// <summary>
    /// measurement units, grouped by quantity
    /// </summary>
    public enum e_UNIT : ushort
    {
        /// <summary>
        /// Each quantity starts its own block: time at 0, gas at 8, pressure at 24, temperature at
        /// 40, altitude at 48. Unused values are left between blocks. For example, UNIT_GAS_MAX is
        /// 16 and UNIT_PRESS_MAX is 31.
        /// </summary>
        UNIT_TIME_s             = 0,
        UNIT_TIME_min,
        UNIT_TIME_h,
        UNIT_TIME_MAX,

        UNIT_GAS_ppm            = 8,
        UNIT_GAS_mg_m3,
        UNIT_GAS_mg_kWh,
        UNIT_GAS_g_GJ,
        UNIT_GAS_g_m3,
        UNIT_GAS_g_kWh,
        UNIT_GAS_pct,
        UNIT_GAS_ng_J,
        UNIT_GAS_MAX,

        UNIT_PRESS_hPa          = 24,
        UNIT_PRESS_Pa,
        UNIT_PRESS_mbar,
        UNIT_PRESS_mmH2O,
        UNIT_PRESS_mmHg,
        UNIT_PRESS_inH2O,
        UNIT_PRESS_psi,
        UNIT_PRESS_MAX,

        UNIT_TEMP_oC            = 40,
        UNIT_TEMP_oF,
        UNIT_TEMP_MAX,

        UNIT_ALTITUDE_m         = 48,
        UNIT_ALTITUDE_ft,
        UNIT_ALTITUDE_MAX,

        /// <summary>
        /// Velocity has no block start of its own and follows altitude directly: UNIT_VELOCITY_m_s
        /// is 51 and UNIT_VELOCITY_MAX is 55.
        /// </summary>
        UNIT_VELOCITY_m_s,
        UNIT_VELOCITY_km_h,
        UNIT_VELOCITY_fpm,
        UNIT_VELOCITY_mph,
        UNIT_VELOCITY_MAX
    }

    #endregion enum

    #region ENUM 

    /// <summary>
    /// enumerator of command to send
    /// </summary>
    public enum e_CALIBCMD : ushort
    {
        CMD_NONE			    = 0,
        CMD_CALDATA,
        CMD_CALDATAONSITE,
        CMD_AUTOZERO,           //onsite automatic and manual autozero
        CMD_OFF,                //switch off
        CMD_DELETE_CAL,
        CMD_DELETE_CALONSITE,
        CMD_STOP_AUTOZERO,      //stop autozero command from the user
        /// <summary>
        /// Boot and reset have fixed values 90 and 91, separate from the sequential commands 0 to
        /// 7.
        /// </summary>
        CMD_BOOT            = 90,
        CMD_RESET           = 91,
    }


    public enum e_DEALERf : byte		//enum type conforming to CPU dimension
    {
        Galrelia = 0,				//GALRELIA
        MAX,
        INVALID             = 255
    }




    /// <summary>
    /// enumeration code code (sent after request time 2ms)
    /// </summary>
    public enum e_CODEf : byte		//enum type conforming to CPU dimension 		 
    {
        /// <summary>
        /// Declaration order, not the digits in each name, sets the value, and the names are not in
        /// ascending order. Moving a line changes its numeric value.
        /// </summary>
        AJS0040001SE = 0,
        AJS0070001SE,
        AJS0060001SE,
        AJS0100001SE,
        AJS0090001SE,
        AJS0010001SE,
        AJS0020001SE,
        AJS0030001SE,
        AJS0150001SE,
        AJS0160001SE,
        AJS0170001SE,
        AJS0180001SE,
        AJS0110001SE,
        AJS0120001SE,
        AJS0130001SE,
        AJS0140001SE,
        AJS0210001SE,
        AJS0190001SE,
        AJS0200001SE,
        AJS0220001SE,
        AJS0230001SE,
        AJS0240001SE,
        AJS0250001SE,
        AJS0050001SE,
        AJS0080001SE,
        AJS0260001SE,
        /// <summary>
        /// MAX is 26, the number of codes; 255 marks an invalid code.
        /// </summary>
        MAX,
        INVALID           = 255
    }

    public enum e_TYPEf : byte		//enum type conforming to CPU dimension 		 
    {
        TYPE_EC = 0,
        TYPE_PELLISTORE,
        TYPE_SINGLE_BAND,
        TYPE_DUAL_BAND,
        TYPE_MAX
    }

    public enum e_BRANDf : byte		//enum type conforming to CPU dimension
    {
        CITY				    = 0,
        ALPHASENSE              = 1,
        DD_SCIENTIFIC           = 2,
        NEMOTO					= 3,
        DYNAMENT				= 4,
        MEMBRAPOR				= 5,
        LUMASENS				= 6,
        FIGARO					= 7,
        WINSEN			        = 8,
        SENSORIC				= 9,
        NET					    = 10,
        MAX,
        INVALID             = 255

    }

    /// <summary>
    /// NEW STATUS DISPLAY CODES
    /// </summary>
    public enum e_MODELf : byte		//enum type conforming to CPU dimension
    {
         /// <summary>
         /// Values are set explicitly. MODEL_MAX follows the last one at 33, and 255 marks an
         /// invalid model.
         /// </summary>
         MODEL_5FO				= 0,   //Dynament 5FO
         MODEL_A5F               = 1,   //City 4MF-A
         MODEL_5NF               = 2,   //Alphasense 5NF
         MODEL_O2C2              = 3,   //City O2C2
         MODEL_O2C3              = 4,   //City O2C3
         MODEL_5SFF              = 5,   //DD Scientific 5SFF-700
         MODEL_5ND               = 6,   //Nemoto 5ND-700
         MODEL_5F                = 7,   //DD Scientific C5F-159-500
         MODEL_5MF               = 8,   //Membrapor 5MF
         MODEL_NP17              = 9,   //Membrapor MW8C/F
         MODEL_COCX              = 10,  //Membrapor COCX
         MODEL_HCO2              = 11,  //Membrapor HCO2
         MODEL_INP20CO2T         = 12,  //Membrapor INP20CO-2/T-2
         MODEL_INP20CO2P         = 13,  //Membrapor INP20CO-2/P-2
         MODEL_INP20CO2V         = 14,  //Membrapor ING20CO-2/V-2
         MODEL_TGS2611           = 15,  //Figaro TGS2611-E00
         MODEL_H2SA1             = 16,  //City H2S1000A1
         MODEL_LUM6511_CO2       = 17,  //Lumasens CO2 6117 Rev12 FW v2.6e/26.06.2014
         MODEL_LUM6511_CO        = 18,  //Lumasens CO 6111 FW v2.18/03.12.2013
         MODEL_LUM6511_CH4       = 19,  //Lumasens CH4 6116 Rev12 FW v2.22P13/01.07.2014
         MODEL_NO_AE             = 20,  //City NOAE
         MODEL_LFO2_A4           = 21,  //City 4O2/A
         MODEL_4OXLL             = 22,  //Membrapore 4OXLL
         MODEL_O2M_100           = 23,  //Membrapor O2M
         MODEL_S_4OX             = 24,  //DD Scientific 4OX-500
         MODEL_COAX              = 25,  //DD Scientific COAX
         MODEL_GS_4NH3_300       = 26,  //DD Scientific NH3/Membrapor LSR4NH3-300
         MODEL_O2A2NI            = 27,  //Alphasense O2-A2 4 wires NI/Membrapor LSR4 O2/D
         MODEL_GS_4COF           = 28,  //Membrapor LSR4CO/D Premium
         MODEL_GS_4NO            = 29,  //Membrapor LSR4NO/D Standard
         MODEL_NE4_NO            = 30,  //Alphasense NE4-NO
         MODEL_NO_A1             = 31,   //City NO A1
         MODEL_4OXV              = 32,   //Membrapor 4OXV
         MODEL_MAX,
         MODEL_INVALID        = 255

    };

    #endregion ENUM
}
