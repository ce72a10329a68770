namespace EllaLio.Core.Data.Analyzer
{
    #region Enums

    public enum e_CalibUARTAction : byte
    {
        CALIBRA = 0,
        FORM_DATI,
        CALIBRA_OLD_TAB,
        CALIBRA_NEW_TAB
    }

    /// <summary>
    /// NoData and WrongLength both equal DATA, so they compare equal and cannot be told apart.
    /// </summary>
    public enum e_VersionDataValidation : int
    {
        NO_ERROR = 0,
        DATA,
        PROTOCOL_VERSION,
        SERIAL_NUMBER,		// Not checked
        VERSION,
        MODEL,
        ERROR,
        MANUFACTURER,
        DEALER,
        OK = NO_ERROR,
        NoData = DATA,
        WrongLength = DATA
    };

    /// <summary>
    /// type of analyzer
    /// </summary>
    public enum e_AnalyzerType : byte
    {
        UNKNOWN = 0,
        K8,
        K9,
        K0,
        K2,		// The K2 is a K8 filtered for software purpose. Can be removed to obtain a K8 again
        K6,
        K1
    }

    /// <summary>
    /// SPAN2 and INTERF_1 both equal 4 and compare equal.
    /// </summary>
    public enum e_K0GASCalibrationPoint : int
    {
        ZERO=1,
        SPAN1 = 2,
        SPAN2 = 4,
        INTERF_1=4,
        INTERF_2=8,
        INTERF_3=0x10,
        INVALID = 0xFF
    }
    #endregion Enums
}
