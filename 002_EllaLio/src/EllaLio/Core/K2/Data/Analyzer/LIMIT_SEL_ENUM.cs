/*
 * Byte selector for limits: 0 means manual, 1 means automatic.
 */
namespace EllaLio.Core.K2.Data.Analyzer
{
    public enum LIMIT_SEL_ENUM : byte
    {
        LIMIT_MANUAL = 0, 
        LIMIT_AUTO = 1 
    }
}
