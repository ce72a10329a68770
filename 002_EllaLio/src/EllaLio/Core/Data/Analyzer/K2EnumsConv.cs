using EllaLio.Core.K2.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Data.Analyzer
{
}
