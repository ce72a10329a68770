/*
 * Interface language codes 0 to 8 in declaration order; MAX is 9, the number of languages.
 */
namespace EllaLio.Core.K1
{
    public enum Language : byte
    {
        ITALIAN = 0,
        ENGLISH,
        RUSSIAN,
        SPANISH,
        FRENCH,
        CROATIAN,
        DEUTSCH,
        POLSKI,
        SLOVAK,
        MAX
    }
}
