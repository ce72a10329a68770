using System.Text;
using MITEVEX.Utility.Core;
using Xunit;

namespace AASW14.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void LogInvertsKeyBytesIntoTheCrcAddon()
        {
            // frmStart's keys are 0: every byte becomes 0xFF, which is no UTF-8 text and goes out as '?'
            string addon = Utility.Log(0UL, 0UL);
            // Round-tripping through ASCII turns every non-ASCII character into '?'; two 8-byte
            // keys give 16 characters.
            Assert.Equal("????????????????", Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(addon)));
            // bytes are little endian, inverted, and trailing '^' are cut
            Assert.Equal("AB", Utility.Log(~0x5E5E5E5E5E5E4241UL));
        }

        [Fact]
        public void StringifyFormatsCutsAndSeparates()
        {
            byte[] data = { 1, 2, 255 };
            Assert.Equal("Array length: 3-> 001.002.255", Utility.Stringify(data));
            // With a limit of 2, only two bytes are shown and "..." marks the cut.
            Assert.Equal("Array length: 3-> 001.002...", Utility.Stringify(data, 2));
            Assert.Equal("001.002.255.", Utility.Stringify(data, null, true));
            Assert.Equal("01 02 FF", Utility.Stringify(data, " "));
            Assert.Equal("", Utility.Stringify((byte[])null));
        }
    }
}
