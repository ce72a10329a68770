/*
 * Enumerations of the tightness test settings and results: the volume set, the test standard, the
 * plant side, the test gas and the kind of combustible gas, the result shown on the analyzer, and
 * the combustible and gas sensor flags. The values are plain numeric codes with no methods of
 * their own.
 */
namespace EllaLio.Core.Data.Analyzer
{
    #region Enum
    public enum TIGHTNESS_VOLUME_TYPE_ENUM
    {
        UNI7129_SET = 0,
        UNI7129_100L,
        /// <summary>
        /// The values 2 and 3 have no name, so a volume type read as a number can fall between
        /// UNI7129_100L (1) and UNI7129_MAX (4).
        /// </summary>
        UNI7129_MAX = 4,
        /// <summary>
        /// This is an alias of 0, so the manual volume and UNI7129_SET compare equal and print
        /// under the same name.
        /// </summary>
        TIGHTNESS_MANUAL_VOLUME = UNI7129_SET
    }

    public enum TIGHTNESS_TYPE_ENUM
    {
        /// <summary>
        /// Minimum volume     5L      Max pressure       500mbar
        /// </summary>
        TIGHTNESS_UNI11137_2019 = 0,
        /// <summary>
        /// Minimum volume     5L      Max pressure       200mbar
        /// </summary>
        TIGHTNESS_UNI11137_PRELIMINARY,
        /// <summary>
        /// Minimum volume     5L      Max pressure       200mbar
        /// </summary>
        TIGHTNESS_UNI7129,
        TIGHTNESS_TRGI_100L,
        TIGHTNESS_TRGI_100_200L,
        TIGHTNESS_TRGI_200L,
        TIGHTNESS_DTU61_1,
        /// <summary>
        /// This is 7: it counts the seven test types from 0 to 6.
        /// </summary>
        TIGHTNESS_TYPE_MAX,
        /// <summary>
        /// The manual and MSC1155 tests start at 8, one above TIGHTNESS_TYPE_MAX, and run to 13.
        /// Code that bounds a test type by TIGHTNESS_MAX (7) leaves them out.
        /// </summary>
        TIGHTNESS_ACT_TEST_MSC1155 = 8,
        TIGHTNESS_MANUAL_TEST_MSC1155,
        TIGHTNESS_MANUAL_TEST_EN50104,
        TIGHTNESS_MANUAL_TEST_EN50485,
        TIGHTNESS_MANUAL_TEST_ISO2680,
        TIGHTNESS_MANUAL_TEST_GBT12556,
        TIGHTNESS_MAX = TIGHTNESS_TYPE_MAX
    }

    public enum TIGHTNESS_PLANT_ENUM : byte
    {
        TIGHTNESS_PLANT_INT = 0,
        TIGHTNESS_PLANT_EXT,
        TIGHTNESS_PLANT_MAX
    }

    public enum TIGHTNESS_GAS_ENUM
    {
        TIGHTNESS_GAS_AIR = 0,
        TIGHTNESS_GAS_COMB,
        TIGHTNESS_GAS_MAX
    }

    public enum TIGHTNESS_COMB_ENUM
    {
        TIGHTNESS_COMB_TOWN_GAS = 0,
        TIGHTNESS_COMB_METHANE,
        TIGHTNESS_COMB_LPG,
        TIGHTNESS_COMB_MAX
    }

    public enum TIGHTNESS_RESULT_ENUM
    {
        /// <summary>
        ///    *** ERROR ***
        /// </summary>
        TIGHTNESS_ERROR = 0,
        /// <summary>
        ///    LOSS TEST
        /// </summary>
        TIGHTNESS_LOSS,
        /// <summary>
        ///    !! TIGHT !!
        /// </summary>
        TIGHTNESS_TIGHT,
        /// <summary>
        /// ** COMPLIANT **
        /// </summary>
        TIGHTNESS_COMPLIANT,
        /// <summary>
        ///  ** TEST 30'' **
        /// </summary>
        TIGHTNESS_COMPLIANT_30_DD,
        /// <summary>
        ///     ** NOT **
        ///  **COMPLIANT**
        /// </summary>
        TIGHTNESS_NOT_COMPLIANT,
        TIGHTNESS_OPERATOR,
        /// <summary>
        /// This is 7: it counts the results from TIGHTNESS_ERROR (0) to TIGHTNESS_OPERATOR (6).
        /// </summary>
        TIGHTNESS_RESULT_MAX
    }

    #endregion Enum

    public enum TIGHTNESS_GAS_COMBUSTIBLE : byte
    {
        TIGHTNESS_NA = 0,
        TIGHTNESS_NO,
        TIGHTNESS_YES
    }

    public enum TIGHTNESS_GAS_TYPE : byte
    {
        TIGHTNESS_GAS_CO = 0,
        TIGHTNESS_GAS_H2
    }
}
