/*
 * Extends byte arrays with Clona, which returns a new array copied through Array.Clone.
 */
namespace EllaLio.Core.Communication
{
    public static class CommandExtension
    {
        public static byte[] Clona(this byte[] original)
            => original.Clone() as byte[];
    }
}
