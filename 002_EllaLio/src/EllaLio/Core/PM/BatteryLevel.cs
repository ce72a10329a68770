namespace EllaLio.Core.PM
{
    public enum e_BATTERY_LEVEL : byte
    {
        /// <summary>
        /// Durations are 3600 s times the percentage. For example, 70% gives 2520 s and 50% gives
        /// 1800 s.
        /// </summary>
        BATTERY_LEVEL_0 = 0,         // 100% - 3600 s di durata
        BATTERY_LEVEL_1 = 1,         // 90%  - 3240 s di durata
        BATTERY_LEVEL_2 = 2,         // 80%  - 2880 s di durata
        BATTERY_LEVEL_3 = 3,         // 70%  - 2520 s di durata 
        BATTERY_LEVEL_4 = 4,         // 50%  - 1800 s di durata
        /// <summary>
        /// BATTERY_LEVEL_MAX is 5. INVALID at 0xFF lies outside the range.
        /// </summary>
        BATTERY_LEVEL_MAX,      // messo per poter controllare batterylevel array
        BATTERY_LEVEL_INVALID = 0xFF
    }
}
