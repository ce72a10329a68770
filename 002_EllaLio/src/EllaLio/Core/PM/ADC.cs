/*
 * Byte channel codes 0 to 9, with ADC_MAX = 10 as the count. ADC_INVALID, 0xFF, lies outside that
 * range.
 */
namespace EllaLio.Core.PM
{
    public enum e_ADC : byte
    {
        ADC_SEN_1 = 0,
        ADC_SEN_2,
        ADC_SEN_3,
        ADC_SEN_4,
        ADC_SEN_5,
        ADC_VBAT,
        ADC_FREE_1,
        ADC_FREE_2,
        ADC_NTC,
        ADC_HW_CFG,
        ADC_MAX,    
        ADC_INVALID = 0xFF
    }
}
