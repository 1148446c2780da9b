using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Provides functionality to manage internal application settings of Rdl Reporting application.
    /// All application settings are stored in user scope.
    /// The settings are used throughout the assembly. 
    /// Since the class is internal, it cannot be used by clients outside this assembly.
    /// </summary>
    internal class SettingsManager
    {
        /// <summary>
        /// Gets the name of the Rdl Reporting application data storage directory.
        /// </summary>
        private static string DirectoryName
        {
            // The type name doubles as the settings folder name, so renaming the class moves every
            // stored setting to a new folder.
            get { return typeof(SettingsManager).Name; }
        }

        /// <summary>
        /// Gets the location of application storage.
        /// The application storage is localted in the user and assembly and application domain 
        /// specific directory.
        /// </summary>
        private static Object AppStoreLocation
        {
            // This scope includes Application, while the load and save paths build their own User
            // plus Assembly scope and do not read this property.
            get { return IsolatedStorageScope.User | IsolatedStorageScope.Assembly | IsolatedStorageScope.Application; }
        }

        /// <summary>
        /// Deserializes the serialized object.
        /// </summary>
        ///
        /// <typeparam name="T">
        /// The type of object to deserialize. It must be a valid reference type.
        /// </typeparam>
        /// 
        /// <param name="serializedData">
        /// The string containing serialized data which composed of a root node and possibly a set of child nodes. 
        /// This parameter is required.
        /// </param>
        ///
        /// <returns>
        /// If it succeeds, the method returns the deserialized object. 
        /// If the supplied string is null or empty, the method returns the default instance on type T.
        /// </returns>
        ///
        /// <exception cref="System.ArgumentException">
        /// This exception is thrown in the following condition:
        /// Specified serializedData contains invalid XML.
        /// </exception>        
        public T DeserializeObject<T>(string serializedData) where T : class
        {
            // Tracing wraps the core call, so any exception is logged with the method name and
            // then rethrown unchanged to the caller.
            return TaskExecutor.TraceExecute<string, T>(this.DeserializeObjectCore<T>, serializedData); 
        }

        /// <summary>
        /// Serializes the specified object into string representation.
        /// </summary>
        /// <param name="data">
        /// The object to be serialized. This parameter is required.
        /// </param>
        ///
        /// <returns>
        /// The string that can later be used to re-construct the object. 
        /// If data is null, the method returns null.
        /// </returns>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown in the following condition:
        /// data could not be serialized as_is.
        /// </exception>
        public string SerializeObject(Object data)
        {
            // A null argument passes through the tracer and comes back as null rather than
            // throwing.
            return TaskExecutor.TraceExecute<Object, string>(SerializeObjectCore, data);
        }

        /// <summary>
        /// Saves the application setting specified by data type name in isolated storage.
        /// The data type name is used as the file name for the file that stores the data. 
        /// Data is serialized using XML serialization.
        /// </summary>
        /// <param name="data">
        /// The setting data to be stored. This parameter is required.
        /// </param>
        /// <param name="fileNamePrefix">
        /// Specifies the file name prefix used when writing file in settings directory. 
        /// Is this parameter contains any invalid characters, these characters are removed.
        /// </param>
        public void SaveSetting(Object data, string fileNamePrefix)
        {
            TaskExecutor.TraceExecute(SaveSettingCore, data, fileNamePrefix);
        }

        /// <summary>
        /// Saves the application setting specified by data type name in isolated storage.
        /// The data type name is used as the file name for the file that stores the data. 
        /// Data is serialized using XML serialization.
        /// </summary>
        /// <param name="data">
        /// The setting data to be stored. This parameter is required.
        /// </param>
        public void SaveSetting(Object data)
        {
            // An empty prefix makes the file name just the full type name plus the setting
            // extension.
            TaskExecutor.TraceExecute(SaveSettingCore, data, String.Empty);
        }

        /// <summary>
        /// Loads the specified setting type from isolated storage using the type name as the storage file name.
        /// </summary>
        /// <returns>
        /// The deserialized application setting. If the file was not found,
        /// the default instance of the data type is returned.
        /// </returns>
        public T LoadSetting<T>()
        {
            // Passing an empty prefix here must match SaveSetting(data) so both resolve to the
            // same file name.
            return TaskExecutor.TraceExecute<string, T>(this.LoadSettingCore<T>, string.Empty);
        }

        /// <summary>
        /// Loads the specified setting type from isolated storage using the type name as the storage file name.
        /// </summary>
        /// <param name = "fileNamePrefix">
        /// Specifies the file name prefix used when writing file in settings directory. 
        /// Is this parameter contains any invalid characters, these characters are removed.
        /// </param>
        /// <returns>
        /// The deserialized application setting. If the file was not found,
        /// the default instance of the data type is returned.
        /// </returns>
        public T LoadSetting<T>(string fileNamePrefix)
        {
            return TaskExecutor.TraceExecute<string, T>(this.LoadSettingCore<T>, fileNamePrefix);
        }

        /// <summary>
        /// Deserializes the serialized object.
        /// </summary>
        ///
        /// <typeparam name="T">
        /// The type of object to deserialize. It must be a valid reference type.
        /// </typeparam>
        /// 
        /// <param name="serializedData">
        /// The string containing serialized data which composed of a root node and possibly a set of child nodes. 
        /// This parameter is required.
        /// </param>
        ///
        /// <returns>
        /// If it succeeds, the method returns the deserialized object. 
        /// If the supplied string is null or empty, the method returns the default instance on type T.
        /// </returns>
        ///
        /// <exception cref="System.ArgumentException">
        /// This exception is thrown in the following condition:
        /// Specified serializedData contains invalid XML.
        /// </exception>
        private T DeserializeObjectCore<T>(string serializedData) where T : class
        {
            // Null and empty input both yield null without touching the serializer.
            if (String.IsNullOrEmpty(serializedData))
            {
                return null;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                // Load the serialized data into the stream.
                StreamWriter writer = new StreamWriter(stream);
                // The writer is never disposed, because disposing it would also close the stream
                // before the serializer reads it.
                writer.Write(serializedData);
                writer.Flush();
                // Rewinding is required; without it ReadObject starts at the end of the written
                // text and fails.
                stream.Position = 0;

                // Deserialize the object from the stream.
                DataContractSerializer formatter = new DataContractSerializer(typeof(T));
                object serializedObject = formatter.ReadObject(stream);
                // The as cast returns null instead of throwing when the stored root is a different
                // type than T.
                T deserializedObject = serializedObject as T;

                // No longer need the stream.
                return deserializedObject;
            } // using (MemoryStream stream = new MemoryStream())
        }

        /// <summary>
        /// Serializes the specified object into string representation.
        /// </summary>
        /// <param name="data">
        /// The object to be serialized. This parameter is required.
        /// </param>
        ///
        /// <returns>
        /// The string that can later be used to re-construct the object. 
        /// If data is null, the method returns null.
        /// </returns>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// This exception is thrown in the following condition:
        /// data could not be serialized as_is.
        /// </exception>
        private string SerializeObjectCore(Object data)
        {
            // Null data returns null because GetType below needs a live instance.
            if (data == null)
            {
                return null;
            }

            // Create memory stream, not in disk
            using (MemoryStream stream = new MemoryStream())
            {
                // Write the object to the stream
                DataContractSerializer formatter = new DataContractSerializer(data.GetType());
                // The serializer is built from the runtime type, so a derived instance serializes
                // under its own contract, not the declared one.
                formatter.WriteObject(stream, data);
                // The stream must be rewound after writing or ReadToEnd returns an empty string.
                stream.Position = 0;

                // Load memory stream contents into string
                StreamReader ss = new StreamReader(stream);
                String content = ss.ReadToEnd();
                return content;
            } // using (MemoryStream stream = new MemoryStream())
        }

        /// <summary>
        /// Saves the application setting specified by data type name in isolated storage.
        /// The data type name is used as the file name for the file that stores the data. 
        /// Data is serialized using XML serialization.
        /// </summary>
        /// <param name="data">
        /// The setting data to be stored. This parameter is required.
        /// </param>
        /// <param name="fileNamePrefix">
        /// Specifies the file name prefix used when writing file in settings directory. 
        /// Is this parameter contains any invalid characters, these characters are removed.
        /// </param>
        private void SaveSettingCore(Object data, string fileNamePrefix)
        {
            // Check if there's a directory matching a DirectoryName in the isolated storage.
            // Do not open directory, because it will render directory file-locked.
            IsolatedStorageFile isoStoreFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // GetDirectoryNames takes a search pattern, so the extra case-insensitive match only
            // confirms the exact folder name.
            var storeDir = isoStoreFile.GetDirectoryNames(DirectoryName).Where(
                d => String.Equals(d, typeof(SettingsManager).Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            // The directory cannot be found. Create one.               
            if (String.IsNullOrEmpty(storeDir))
            {
                // Creating the folder first is needed because the file stream below opens a path
                // inside it.
                isoStoreFile.CreateDirectory(typeof(SettingsManager).Name);
            }

            // Get the file to use...
            // Even if the creation is failed, there's possibility
            // that the corresponding file already exists. 
            Type type = data.GetType();
            // The runtime type of data picks the file name, so saving a derived instance writes a
            // file that LoadSetting of the base type will not find.
            string fileToUse = GetFileName(fileNamePrefix, type);

            // Save the data in the file
            using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(fileToUse, FileMode.Create, FileAccess.Write, FileShare.Read, isoStoreFile))
            {
                // FileMode.Create truncates any earlier file, so a save always replaces the whole
                // setting.
                DataContractSerializer dataSerializer = new DataContractSerializer(type);
                dataSerializer.WriteObject(file, data);
            }
        }

        /// <summary>
        /// Loads the specified setting type from isolated storage using the type name as the storage file name.
        /// </summary>
        /// <param name = "fileNamePrefix">
        /// Specifies the file name prefix used when writing file in settings directory. 
        /// Is this parameter contains any invalid characters, these characters are removed.
        /// </param>
        /// <returns>
        /// The deserialized application setting. If the file was not found,
        /// the default instance of the data type is returned.
        /// </returns>
        private T LoadSettingCore<T>(string fileNamePrefix)
        {
            // Check if there's a directory matching a DirectoryName in the isolated storage.
            // Do not open directory, because it will render directory file-locked.
            IsolatedStorageFile isoStoreFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // A missing settings folder means nothing was ever saved, so the default of T is
            // returned instead of throwing.
            var storeDir = isoStoreFile.GetDirectoryNames(typeof(SettingsManager).Name).
                Where(d => String.Equals(d, DirectoryName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            // The directory cannot be found...
            if (String.IsNullOrEmpty(storeDir))
            {
                return default(T);
            }

            // Get the possible file name...
            string fileName = GetFileName(fileNamePrefix, typeof(T));
            // The file name passed in holds the folder part, and the returned names do not, so the
            // match below compares by suffix.
            var matchedFileNames = isoStoreFile.GetFileNames(fileName);
            // EndsWith is required because the returned names lack the folder prefix that fileName
            // carries.
            string fileToUse = matchedFileNames.Where(f => { return (null != f) && fileName.EndsWith(f); }).FirstOrDefault();

            // No file by the same name...
            if (String.IsNullOrEmpty(fileToUse))
            {
                return default(T);
            }

            // Deserialize the object
            using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, isoStoreFile))
            {
                // Default quotas are passed explicitly, which limits how large a stored document
                // the reader accepts.
                System.Xml.XmlDictionaryReader reader = System.Xml.XmlDictionaryReader.CreateTextReader(file, new System.Xml.XmlDictionaryReaderQuotas());
                DataContractSerializer dataSerializer = new DataContractSerializer(typeof(T));
                // The direct cast throws when the stored root does not match T, unlike
                // DeserializeObjectCore which returns null.
                T data = (T)dataSerializer.ReadObject(reader, true);
                reader.Close();
                return data;
            }
        }

        /// <summary>
        /// Gets the file name to be used to store the setting or manipulate.
        /// Note! The file name (not the path) length should not exceed 70 and path length should
        /// not exceed 100, otherwise throws an exception.
        /// 
        /// The assumption is the settings folder name is 15 chars (approx) and GUID is 38 chars (approx).
        /// 100 - (15 + 38 + 1 line break) = 46, rounded to 50 to take care of underestimations such as nested folders.
        /// </summary>
        /// <param name = "t">
        /// The setting data type, which becomes the file name.
        /// </param>
        private static string GetFileName(string fileNamePrefix, Type t)
        {
            // The limit of 70 applies to the combined folder and file name, not just the file
            // part.
            return SettingsManager.GetFileName(fileNamePrefix, t, 70);
        }

        /// <summary>
        /// Gets the file name from specified Type. Verifies that the file name does not exceed
        /// maximum length.
        /// </summary>
        /// <param name = "fileNamePrefix">
        /// Specifies the file name prefix used when writing file in settings directory. 
        /// Is this parameter contains any invalid characters, these characters are removed.
        /// </param>
        /// <param name = "t">
        /// The setting data type.
        /// </param>
        /// <param name = "maxLength">
        /// Maximum length of the file name to be produced. File names by the default implementation 
        /// should not exceed 70 characters.
        /// </param>
        /// <returns>
        /// Full path name appended with file name for specified type. 
        /// The resulting string's length is guaranteed to be less than maxLength parameter, 
        /// otherwise, an exception will throw.
        /// </returns>
        private static string GetFileName(string fileNamePrefix, Type t, int maxLength)
        {
            string directory = SettingsManager.DirectoryName;
            // Example: prefix "A" with type N.Opts gives "A_N.Opts.setting"; with no prefix it is
            // "N.Opts.setting".
            string fileName = (!String.IsNullOrEmpty(fileNamePrefix) ? fileNamePrefix + "_" : String.Empty) + t.ToString() + ".setting";
            // The length check below measures this combined string, folder included.
            fileName = Path.Combine(directory, fileName);

            string filePath = fileName;
            if (fileName.Length > maxLength)
            {
                // Trimming works on the name without its extension, so the extension always
                // survives.
                System.Text.StringBuilder builder = new System.Text.StringBuilder(Path.GetFileNameWithoutExtension(fileName));
                string extension = Path.GetExtension(fileName);

                // Characters come off the end one at a time until name plus extension fit within
                // maxLength.
                while (builder.Length + extension.Length > maxLength)
                {
                    // At least one character of the name is kept; if even that cannot fit, the
                    // loop throws instead.
                    if (builder.Length > 1)
                    {
                        builder.Remove(builder.Length - 1, 1);
                    }
                    else
                    {
                        throw new ReportException("Failed to trim file name to fit into 260 character range limit for settings file.");
                    }
                }

                builder.Append(extension);
                // The folder is added back after trimming, so the returned path can be longer than
                // maxLength by the folder name.
                filePath = Path.Combine(directory, builder.ToString());
            }

            return filePath;
        }
    } // class SettingsManager
}
