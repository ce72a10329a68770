/*
 * Byte language codes 1 to 4, with 0 as none and LANGUAGE_COUNT as 5.
 */
namespace EllaLio.Core.EVO
{
    public enum e_EvoLanguages : byte
    {
        LANGUAGE_NONE = 0,
        LANGUAGE_ENGLISH,
        LANGUAGE_ITALIAN,
        LANGUAGE_FRENCH,
        LANGUAGE_SPANISH,
        LANGUAGE_COUNT,
    };
}
