namespace EllaLio.Core.EVO
{
    /// <summary>
    /// Byte mode codes 1 to 4, taking implicit values after NONE at 0. REFRIGERATION_MODE_COUNT is
    /// 5.
    /// </summary>
    public enum e_EvoRefrMode : byte
    {
        REFRIGERATION_MODE_NONE = 0,
        REFRIGERATION_MODE_COLD,
        REFRIGERATION_MODE_HOT,
        REFRIGERATION_MODE_AUTO_HOT_COLD,
        REFRIGERATION_MODE_AUTO_COLD_HOT,
        REFRIGERATION_MODE_COUNT,
    };

}
