/*
 * Holds a set of read-only static strings and one flag. All are assigned once in the static
 * constructor: the strings come from StringDecoder lookups, and BETA_VERSION is fixed to false.
 */
using SW;

namespace AASW14
{
    /// <summary>
    /// Constants employed in the tool
    /// </summary>
    public class AASW14Constants
    {
        public static readonly string SVN_BUILD;

        public static readonly string PRJ;

        public static readonly bool BETA_VERSION;

        public static readonly string PROTOCOL;

        static AASW14Constants()
        {
            PRJ = StringDecoder.GetString("", 63487);
            BETA_VERSION = false;
            SVN_BUILD = StringDecoder.GetString("", 57928);
            PROTOCOL = StringDecoder.GetString("", 61877);
        }
    }
}
