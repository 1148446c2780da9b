// Stand-in for the host's driver data storage (outside code): one file a key in a folder, with a version counter.
using System;
using System.IO;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class FileDriverStorageService : IDriverStorageService
    {
        private readonly string m_folder;

        public FileDriverStorageService(string folder)
        {
            m_folder = folder;
            Directory.CreateDirectory(folder);
        }

        private string DataFile(string key, DriverDataScope scope)
        {
            return Path.Combine(m_folder, scope + "_" + key + ".xml");
        }

        public void Request(string key, DriverDataMode mode, DriverDataScope scope, out int versionNumber, out string data)
        {
            string file = DataFile(key, scope);
            data = File.Exists(file) ? File.ReadAllText(file) : null;
            string versionFile = file + ".version";
            versionNumber = File.Exists(versionFile) ? int.Parse(File.ReadAllText(versionFile)) : 0;
        }

        public void Store(string key, string data, int versionNumber, DriverDataMode mode, DriverDataScope scope)
        {
            if (mode != DriverDataMode.Store)
                throw new InvalidOperationException("Storing needs the Store mode");
            string file = DataFile(key, scope);
            File.WriteAllText(file, data ?? string.Empty);
            File.WriteAllText(file + ".version", (versionNumber + 1).ToString());
        }

        public void Unlock(string key, int versionNumber, DriverDataMode mode, DriverDataScope scope)
        {
        }
    }
}
