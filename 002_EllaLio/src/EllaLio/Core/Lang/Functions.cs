namespace EllaLio.Core.Lang
{
    /// <summary>
    /// Language helpers of the analyzer data functions
    /// </summary>
    public static class Functions
    {
    }
}
