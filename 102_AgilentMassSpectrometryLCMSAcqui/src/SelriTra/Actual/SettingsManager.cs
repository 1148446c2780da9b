using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.IsolatedStorage;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Reflection;
using Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Actual
{
    /// <summary>
    /// Few of the helper methods related to saving settings to setting file.
    /// </summary>
    internal class SettingsManager
    {
        /// <summary>
        /// Isolated storage directory under which every settings file of this instance is written
        /// and read.
        /// </summary>
        string _directoryName;

        /// <summary>
        /// Default ctor that uses class name as directory to store setting.
        /// </summary>
        public SettingsManager() : this(typeof(SettingsManager).Name) { }

        /// <summary>
        /// Specific direction to store settings file.
        /// </summary>
        /// <param name="directoryName"></param>
        public SettingsManager(string directoryName)
        {
            _directoryName = directoryName;
        }

        public string SerializeSetting(object data)
        {
            // Serializes to an in-memory XML string rather than to a file, so nothing in isolated
            // storage is touched.
            return TaskExecutor.TraceExecute<object, string>(SerializeSettingCore, data);
        }


        /// <summary>
        /// Saves the settings object to the user's isolated storage,
        /// using the given prefix for the settings file name.
        /// </summary>
        public void SaveSetting(object data, string fileNamePrefix)
        {
            // The prefix lets several settings objects of the same type live side by side, as
            // prefix_TypeName.setting.
            TaskExecutor.TraceExecute<object, string>(SaveSettingCore, data, fileNamePrefix);
        }

        /// <summary>
        /// Save settings with out file name prefix.
        /// </summary>
        /// <param name="data"></param>
        public void SaveSetting(object data)
        {
            // With an empty prefix the file name is just the full type name, so this shares a file
            // with LoadSetting<T>() for that type.
            TaskExecutor.TraceExecute<object, string>(SaveSettingCore, data, string.Empty);
        }
      


        /// <summary>
        /// Used to load user settings
        /// </summary>
        /// <typeparam name="T">Setting type</typeparam>
        /// <returns></returns>
        public T LoadSetting<T>()
        {
            // Returns default(T) when the directory or file is absent, so callers must handle null
            // for reference types.
            return TaskExecutor.TraceExecute<string, T>(LoadSettingCore<T>, string.Empty);
        }


        /// <summary>
        /// Loads the settings object from the user's isolated storage,
        /// using the given prefix for the settings file name.
        /// Returns the default value if no settings file exists.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T LoadSetting<T>(string fileNamePrefix)
        {
            return TaskExecutor.TraceExecute<string, T>(LoadSettingCore<T>, fileNamePrefix);
        }

        /// <summary>
        /// To serialize using memory stream.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string SerializeSettingCore(object data)
        {
            using (MemoryStream memoryStreamData = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(data.GetType());

                serializer.WriteObject(memoryStreamData, data);

                // The serializer leaves the stream at its end; rewinding is needed or ReadToEnd
                // would return an empty string.
                memoryStreamData.Position = 0;

                StreamReader reader = new StreamReader(memoryStreamData);
                string strSerializedData = reader.ReadToEnd();

                return strSerializedData;
            }
        }


        private void SaveSettingCore(object data, string fileNamePrefix)
        {
            // local
            IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);

            // The match is against the class name, not DirectoryName, so with a custom directory
            // name the check can come out empty on every save.
            var existingDir = from dir in store.GetDirectoryNames(DirectoryName)
                              where string.Equals(dir, typeof(SettingsManager).Name, StringComparison.OrdinalIgnoreCase)
                              select dir;
            if (string.IsNullOrEmpty(existingDir.FirstOrDefault()))
            {
                // CreateDirectory on a directory that already exists does not fail, so a repeated
                // call here is harmless.
                store.CreateDirectory(DirectoryName);
            }


            //save to new location.
            Type type = data.GetType();
            string newFilename = GetFileName(fileNamePrefix, type);

            // FileMode.Create truncates any earlier file, so a shorter new payload leaves no
            // trailing old XML.
            using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(newFilename, FileMode.Create, FileAccess.Write, FileShare.Read, store))
            {
                DataContractSerializer serializer = new DataContractSerializer(type);

                serializer.WriteObject(isoStream, data);
            }


        }

        private T LoadSettingCore<T>(string fileNamePrefix)
        {
            // local
            IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);

            // GetDirectoryNames takes a search pattern, so the loop confirms an exact,
            // case-insensitive name match.
            var existingDir = from dir in store.GetDirectoryNames(DirectoryName)
                              where string.Equals(dir, DirectoryName, StringComparison.OrdinalIgnoreCase)
                              select dir;
            if (string.IsNullOrEmpty(existingDir.FirstOrDefault()))
            {
                return default(T);
            }

            //load new file.

            string fileName = GetFileName(fileNamePrefix, typeof(T));
            // Like the directory lookup, the result is checked against the expected name before
            // the file is opened.
            string[] existingFile = store.GetFileNames(fileName);
            string verifiedFileName = (from file in existingFile
                                       where file != null && fileName.EndsWith(file)
                                       select file).FirstOrDefault();

            if (string.IsNullOrEmpty(verifiedFileName))
            {
                return default(T);
            }
            else
            {
                T deserializedData;
                deserializedData = default(T);

                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, store))
                {
                    // Default quotas cap reader sizes, so a very large settings file can fail to
                    // deserialize here.
                    XmlDictionaryReader r = System.Xml.XmlDictionaryReader.CreateTextReader(isoStream, new XmlDictionaryReaderQuotas());
                    var serializer = new DataContractSerializer(typeof(T));
                    deserializedData = (T)serializer.ReadObject(r, true);
                    r.Close();
                }
                return deserializedData;
            }
        }

        private string GetFileName(string fileNamePrefix, Type t)
        {
            // 70 is far below the 260-character path limit, leaving room for the isolated storage
            // root path in front.
            return GetFileName(fileNamePrefix, t, 70);
        }
        /// <summary>
        /// Returns file name with folder path. 
        /// Length of the file name should not exceed 260 character.
        /// To overcome these limitation, remove character progressively from file name if it exceds maxLength.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private string GetFileName(string fileNamePrefix, Type t, int maxLength)
        {
            string directoryName = DirectoryName;

            // Example: prefix "Pane" with type A.B.C gives "Pane_A.B.C.setting"; an empty prefix
            // gives "A.B.C.setting".
            string fileName = (string.IsNullOrEmpty(fileNamePrefix) ? string.Empty : fileNamePrefix + "_") + t.ToString() + ".setting";

            fileName = Path.Combine(directoryName, fileName);
            string newFileName = fileName;

            //trim setting file name. This is to overcome the limitation of 260 character on windows file system.

            if (fileName.Length > maxLength)
            {
                StringBuilder sb = new StringBuilder(Path.GetFileNameWithoutExtension(fileName));
                string ext = Path.GetExtension(fileName);

                // Only the name part is trimmed and the directory is not counted, so the result is
                // name plus extension of at most maxLength characters.
                while (sb.Length + ext.Length > maxLength)
                {
                    if (sb.Length > 1)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    else
                    {
                        // Reached only if the extension alone is maxLength characters or longer.
                        throw new InvalidOperationException("Failed to trim file name to fit into 260 character range limit for settings file.");
                    }
                }
                sb.Append(ext);
                // Two long type names that share the same leading characters can be trimmed to the
                // same file and overwrite each other.
                newFileName = Path.Combine(directoryName, sb.ToString());
            }

            return newFileName;
        }

        #region private member(s)

        /// <summary>
        /// Directory Name
        /// </summary>
        private string DirectoryName
        {
            get
            {
                return _directoryName;
            }
        }

        private static IsolatedStorageScope AppStoreLocation
        {
            get
            {
                // Application scope is included here, unlike the User | Assembly store that the
                // save and load calls use.
                return IsolatedStorageScope.User | IsolatedStorageScope.Assembly | IsolatedStorageScope.Application;
            }
        }

        #endregion
    }
}
