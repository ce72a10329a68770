namespace EllaLio.Core.PM
{
    public enum e_EVENT_ALARM_CHANGED_TYPE : byte
    {
        /// <summary>
        /// Four groups of five sensors come in the order Low, High, Stel, TWA, the same order as
        /// the e_ALARMENABLE bits. The value is group times 5 plus the sensor minus 1, so STEL_S3
        /// is 2*5+2 = 12.
        /// </summary>
        EVENT_ALARM_CHANGED_LOW_S1 = 0, // Low S1 modificato
        EVENT_ALARM_CHANGED_LOW_S2,     // Low S2 modificato
        EVENT_ALARM_CHANGED_LOW_S3,     // Low S3 modificato
        EVENT_ALARM_CHANGED_LOW_S4,     // Low S4 modificato
        EVENT_ALARM_CHANGED_LOW_S5,     // Low S5 modificato

        EVENT_ALARM_CHANGED_HIGH_S1,    // High S1 modificato
        EVENT_ALARM_CHANGED_HIGH_S2,    // High S2 modificato
        EVENT_ALARM_CHANGED_HIGH_S3,    // High S3 modificato
        EVENT_ALARM_CHANGED_HIGH_S4,    // High S4 modificato
        EVENT_ALARM_CHANGED_HIGH_S5,    // High S5 modificato

        EVENT_ALARM_CHANGED_STEL_S1,    // Stel S1 modificato
        EVENT_ALARM_CHANGED_STEL_S2,    // Stel S2 modificato
        EVENT_ALARM_CHANGED_STEL_S3,    // Stel S3 modificato
        EVENT_ALARM_CHANGED_STEL_S4,    // Stel S4 modificato
        EVENT_ALARM_CHANGED_STEL_S5,    // Stel S5 modificato

        EVENT_ALARM_CHANGED_TWA_S1,     // TWA S1 modificato
        EVENT_ALARM_CHANGED_TWA_S2,     // TWA S2 modificato
        EVENT_ALARM_CHANGED_TWA_S3,     // TWA S3 modificato
        EVENT_ALARM_CHANGED_TWA_S4,     // TWA S4 modificato
        EVENT_ALARM_CHANGED_TWA_S5,     // TWA S5 modificato
        /// <summary>
        /// This is 20, four kinds times five sensors. Adding a sensor shifts every later group.
        /// </summary>
        EVENT_ALARM_CHANGED_MAX,

    }
}
