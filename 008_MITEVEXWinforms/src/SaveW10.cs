using System;
using System.IO;

namespace MITEVEX.Winforms
{
    /// <summary>
    /// ISave for Windows 10 desktops: the project's files live in the user's local application data folder
    /// </summary>
    public class SaveW10 : ISave
    {
        public string ShareablePath()
        {
            return Create(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }

        public string DatabasePath(string projectCode)
        {
            return Create(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), projectCode));
        }

        public string LogDirectory(string projectCode, string logDirName)
        {
            return Create(Path.Combine(DatabasePath(projectCode), logDirName));
        }

        static string Create(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
