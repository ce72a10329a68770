/*
 * Holds two m64 values, PlowInt and PlowExt, as a plain mutable pair with no logic of its own.
 */
namespace EllaLio.Core.Data.Analyzer
{
    public class Diagnostic
    {
        private m64 _plowInt;

        private m64 _plowExt;

        public m64 PlowInt { get => _plowInt; set => _plowInt = value; }
        public m64 PlowExt { get => _plowExt; set => _plowExt = value; }
    }
}
