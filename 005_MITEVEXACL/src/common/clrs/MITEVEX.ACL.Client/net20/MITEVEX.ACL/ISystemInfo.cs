/*
 * Supplies the system identifier that goes into the app code, plus memory usage.
 */
namespace MITEVEX.ACL
{
	public interface ISystemInfo
	{
		string GetSystemId();

		string GetMemoryUsage();
	}
}
