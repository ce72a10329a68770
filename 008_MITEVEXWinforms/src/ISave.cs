/*
 * Contract for methods returning path strings; two of its three methods take a project code.
 */
namespace MITEVEX.Winforms
{
    public interface ISave
    {
        string ShareablePath();
        string DatabasePath(string projectCode);
        string LogDirectory(string projectCode, string logDirName);
    }
}
