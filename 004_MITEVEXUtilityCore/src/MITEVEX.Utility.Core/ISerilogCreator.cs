/*
 * Exposes file size and file count limits alongside a method that produces a Serilog ILogger.
 */
namespace MITEVEX.Utility.Core;
using Serilog;

public interface ISerilogCreator
{
	long FileSizeLimit { get; }
	int FileCountLimit { get; }
	ILogger Create();
}
