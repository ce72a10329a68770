namespace EllaLio.Core.EVO
{
    public enum e_POFD02Meas
    {
        /// <summary>
        /// Members are offsets three apart, from 0 to 30. Each measure starts a block of three
        /// slots, for example weight at 30.
        /// </summary>
        p1 = 0,
        p2 = 3,         // +3
        tAmb = 6,       // +6
        vSat = 9,       // +9
        lSat = 12,      // +12
        tLow = 15,      // +15
        tHigh = 18,     // +18
        sh = 21,        // +21
        sc = 24,        // +24
        vacuum = 27,    // +27
        weight = 30,    // +30
    }

    /// <summary>
    /// Every status must stay at or below MEASURE_STATUS_MAX, which is 7. Values 5 and 6 are
    /// unnamed.
    /// </summary>
    public enum e_POFD02MeasStatus
    {
        MEASURE_STATUS_OK = 0,
        MEASURE_STATUS_MISSING = 1,         // non ha mai ricevuto dati
        MEASURE_STATUS_FROZEN = 2,  // il dato non si è aggiornato durante l'ultimo intervallo
        MEASURE_STATUS_OUT_OF_RANGE = 3,
        MEASURE_STATUS_NOT_CALIBRATED = 4,
        MEASURE_STATUS_MAX = 7      //  Nel caso di modifiche, aggiornare sempre questo campo e i campi del codice
    }
}
