/*
 * Resolves installation paths and settings for a mass-spectrometry acquisition workstation from
 * the HKEY_LOCAL_MACHINE registry and from local XML files. The constructor reads the Acq Home and
 * CustomerHome registry values, using Home when CustomerHome is absent. It then reads the
 * configured MS device from the instrument XML file to choose a schema subfolder, and the path
 * getters all build on these three fields. Application key files under appstore\keys hold flat
 * Application_Keys/Key/Name+Value XML, which is read, updated or extended, and deleted by matching
 * names case-insensitively. Registry reads go either through Microsoft.Win32.RegistryKey or
 * through advapi32-style wrappers that try both the 32-bit and 64-bit views and decode the raw
 * bytes by value type. Most methods wrap their bodies in TraceMe Entry/Exit tracing and log and
 * rethrow exceptions.
 */
using System;
using System.Data;
using System.Configuration;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using TallalorVoyHelpProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaHelpProvider;
using Agilent.MassSpectrometry.Properties;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using System.Text;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{

    /// <summary>
    /// The main PelriBex class.
    /// </summary>
    [Guid("EA1AA8A9-ECC0-470a-8F78-4D6A59FA1BEE")]
    [ComVisible(true)]
    public class PelriBex : IPelriBex
    {
        /// <summary>
        /// Default path for Instrument Config file
        /// </summary>
        private const string DefaultInstrumentConfigFilePath = "Instr\\default\\InstrumentInfo.xml";

        /// <summary>
        /// Path where the acquisition instance is installed.
        /// </summary>
        private readonly String m_AcqHome;
        /// <summary>
        /// Path where the acquisition customer data are resided.
        /// </summary>
        private readonly String m_AcqCustomerHome;

        /// <summary>
        /// Mass spectrometer device folder name used to create UI.
        /// </summary>
        private readonly string m_MSDeviceFoldername;

        /// <summary>
        /// Acquisition application configuration file name.
        /// </summary>
        private string m_ApplicationConfigurationFile;

        /// <summary>
        /// Acquisition core configuration file name.
        /// </summary>
        private string m_CoreConfigurationFile;

        /// <summary>
        /// Acquisition help Utility-Voyager help class object.
        /// </summary>
        private TallalorVoyHelpProvider m_TallalorVoyHelpProvider;

        #region Constants

        //
        // Constants used in Windows API access
        //
        public const int KEY_READ = 0x20019;
        public const int KEY_WRITE = 0x20006;
        public const int KEY_QUERY_VALUE = 0x0001;
        public const int KEY_SET_VALUE = 0x0002;
        /// <summary>
        /// The two WOW64 flags are OR-ed into the access mask to pick the 32-bit or the 64-bit
        /// registry view. OpenRegistryByWindowsAPI and GetQuantHomeValueByWindowsAPI each combine
        /// one of them with KEY_READ and try both views in turn.
        /// </summary>
        public const int KEY_WOW64_64KEY = 0x0100; // Only from Windows XP onwards
        public const int KEY_WOW64_32KEY = 0x0200; // Only from Windows XP onwards
        /// <summary>
        /// These value-type codes are what the query wrapper reports through lpType. RegQueryValue
        /// switches on them to turn the raw byte buffer into an object: a byte array, int, long,
        /// string or string array. Link and resource-list types are not decoded.
        /// </summary>
        public const int REG_NONE = 0; // No value type
        public const int REG_SZ = 1; // Unicode nul terminated string
        public const int REG_EXPAND_SZ = 2; // Unicode nul terminated string
        // (with environment variable references)
        public const int REG_BINARY = 3; // Free form binary
        public const int REG_DWORD = 4; // 32-bit number
        public const int REG_DWORD_BIG_ENDIAN = 5; // 32-bit number
        public const int REG_LINK = 6; // Symbolic Link (unicode)
        public const int REG_MULTI_SZ = 7; // Multiple Unicode strings
        public const int REG_RESOURCE_LIST = 8; // Resource list in the registry
        public const int REG_FULL_RESOURCE_DESCRIPTOR = 9; // Resource list in the registry
        public const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
        public const int REG_QWORD = 11; // 64-bit number
        #endregion

        #region dll Imports

        // advapi32's registry calls go to its stand-in (stubs/Advapi32), which answers from Mono's registry.
        static int RegOpenKeyEx(IntPtr hKey, [In] string lpSubKey, Int32 ulOptions, Int32 samDesired, out IntPtr phkResult)
        { return Advapi32.RegistryMethods.RegOpenKeyEx(hKey, lpSubKey, ulOptions, samDesired, out phkResult); }

        /// <summary>
        /// Each wrapper keeps the advapi32 signature and forwards its arguments unchanged to
        /// Advapi32.RegistryMethods. Callers treat a returned 0 as success, 2 as not found and 234
        /// as a buffer that is too small. lpcbData goes in as the buffer capacity in bytes and
        /// comes back as the number of bytes written.
        /// </summary>
        static int RegQueryValueEx(IntPtr hKey, [In] string lpValueName, IntPtr lpReserved,
            out int lpType, [Out] Byte[] lpData, ref int lpcbData)
        { return Advapi32.RegistryMethods.RegQueryValueEx(hKey, lpValueName, lpReserved, out lpType, lpData, ref lpcbData); }

        /// <summary>
        /// Callers close each handle they opened successfully once the value or names have been
        /// read from it.
        /// </summary>
        static int RegCloseKey(IntPtr hKey) { return Advapi32.RegistryMethods.RegCloseKey(hKey); }

        /// <summary>
        /// lpcValueName is in/out: on entry it holds the capacity of lpValueName in characters, and
        /// on return it holds the length of the name read, which is why GetRegistryKeyValuesEx
        /// resets it before every call. The type, data and size pointers are passed as zero, so
        /// only value names are fetched.
        /// </summary>
        static int RegEnumValue(IntPtr hKey, Int32 dwIndex, StringBuilder lpValueName, ref Int32 lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData)
        { return Advapi32.RegistryMethods.RegEnumValue(hKey, dwIndex, lpValueName, ref lpcValueName, lpReserved, lpType, lpData, lpcbData); }

        #endregion

        /// <summary>
        /// Predefined root key handles, cast through unchecked int so that they become
        /// sign-extended IntPtr values. Within this class only HKEY_LOCAL_MACHINE is ever opened.
        /// </summary>
        public static readonly IntPtr HKEY_CLASSES_ROOT = (IntPtr)unchecked((int)0x80000000);
        public static readonly IntPtr HKEY_CURRENT_USER = (IntPtr)unchecked((int)0x80000001);
        public static readonly IntPtr HKEY_LOCAL_MACHINE = (IntPtr)unchecked((int)0x80000002);
        public static readonly IntPtr HKEY_USERS = (IntPtr)unchecked((int)0x80000003);
        public static readonly IntPtr HKEY_PERFORMANCE_DATA = (IntPtr)unchecked((int)0x80000004);
        public static readonly IntPtr HKEY_CURRENT_CONFIG = (IntPtr)unchecked((int)0x80000005);
        public static readonly IntPtr HKEY_DYN_DATA = (IntPtr)unchecked((int)0x80000006);

        /// <summary>
        /// Selects the registry route. Default goes through Microsoft.Win32 with
        /// Registry.LocalMachine. Both32and64 goes through the RegOpenKeyEx wrappers, which try
        /// both registry views. Any other value falls into the default branches, which return null,
        /// false or an empty result.
        /// </summary>
        public enum RegistryCallOptions
        {
            Default = 1,
            Both32and64 = 2,
        }

        #region IPelriBex Members

        /// <summary>
        /// Constructor to initialize the acquisition member fields.
        /// </summary>
        public PelriBex()
        {
            try
            {
                TraceMe.TR_SET_MODULE("SysHelp");
                TraceMe.Entry(1, "PelriBex.PelriBex");
                // Home is mandatory. For a missing value Convert.ToString(null) yields an empty
                // string, and construction then fails with InvalidOperationException, so no
                // instance ever holds an empty m_AcqHome.
                m_AcqHome = Convert.ToString(GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "Home"));

                if (String.IsNullOrEmpty(m_AcqHome))
                {
                    TraceMe.TraceError(1, "PelriBex.PelriBex", "InstallHome not found.");

                    throw new InvalidOperationException(Resources.IDS_ERR_EMPTY_INSTALLHOME);
                }

                // CustomerHome is optional and falls back to Home. As a result m_AcqCustomerHome
                // is never empty after construction, and every customer-relative getter has a base
                // path.
                m_AcqCustomerHome = Convert.ToString(GetRegistryKeyValueData("Software\\Agilent\\MassHunter\\", "CustomerHome"));

                if (string.IsNullOrEmpty(m_AcqCustomerHome))
                {
                    m_AcqCustomerHome = m_AcqHome;
                }

                // Read Device Configuration 
                String configFile = System.IO.Path.Combine(m_AcqCustomerHome, DefaultInstrumentConfigFilePath);

                // This check must come after m_AcqCustomerHome is assigned, because GetMSTechnique
                // rebuilds the same path through GetCustomerHome, which reads that field.
                if (System.IO.File.Exists(configFile))
                {
                    m_MSDeviceFoldername = GetMSTechnique();
                }
                else
                {
                    m_MSDeviceFoldername = string.Empty;
                }

                TraceMe.TraceInfo(1, "", "Configured MS technique {0}.", m_MSDeviceFoldername);

                // Any technique other than QQQ, QTOF or TOF, compared ignoring case, becomes
                // "Default". That includes the empty string returned for a missing file or key. A
                // match keeps its stored spelling, so "qtof" in the config stays "qtof" and
                // GetSchemasFolder later points at schemas\qtof.
                if ((String.Compare(m_MSDeviceFoldername, "QQQ", true) != 0) &&
                    (String.Compare(m_MSDeviceFoldername, "QTOF", true) != 0) &&
                    (String.Compare(m_MSDeviceFoldername, "TOF", true) != 0))
                {
                    m_MSDeviceFoldername = "Default";
                }

                InitializeConfigurationFiles();
                // CreateHelpXml and AssignHelpIds delegate to this instance.
                m_TallalorVoyHelpProvider = new TallalorVoyHelpProvider();
            }
            catch (Exception ex)
            {
                // Failures are traced and rethrown, so a caller never gets a partly built object.
                // The finally block still writes the exit trace.
                TraceMe.TraceException(1, "PelriBex.PelriBex", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.PelriBex"); }
        }

        /// <summary>
        /// To initialize application and core configuration file path.
        /// </summary>
        private void InitializeConfigurationFiles()
        {
        }

        /// <summary>
        /// Gets acquisition home directory.
        /// </summary>
        /// <returns>Acquisition home directory.</returns>
        public string GetAcqHome()
        {
            TraceMe.Entry(1, "PelriBex.GetAcqHome");

            string acqHome = null;

            try
            {
                // Appends the platform separator only when it is missing: a Home of C:\Acq becomes
                // C:\Acq\, and C:\Acq\ is returned unchanged. Callers can therefore append file
                // names directly.
                if (!m_AcqHome.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    acqHome = m_AcqHome + Path.DirectorySeparatorChar;
                }
                else
                {
                    acqHome = m_AcqHome;
                }

                return acqHome;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetAcqHome", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetAcqHome"); }
        }

        /// <summary>
        /// To get default acquisition data folder.
        /// </summary>
        /// <returns></returns>
        public string GetDefaultAcqDataPath()
        {
            TraceMe.Entry(1, "PelriBex.GetDefaultAcqDataPath");

            string defaultAcqDataPath = null;

            try
            {
                // Path.Combine inserts a separator between customer home and Data when needed, and
                // the check below adds a trailing one. For example, a customer home of D:\MH gives
                // D:\MH\Data\.
                defaultAcqDataPath = System.IO.Path.Combine(m_AcqCustomerHome, "Data");

                if (!defaultAcqDataPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    defaultAcqDataPath = defaultAcqDataPath + Path.DirectorySeparatorChar;
                }

                return defaultAcqDataPath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetDefaultAcqDataPath", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetDefaultAcqDataPath"); }
        }

        /// <summary>
        /// Gets the acquisition help file path.
        /// </summary>
        /// <returns>Help file path, culture specific if available.</returns>
        public string GetAcqHelpFile()
        {
            string helpFile = null;
            string acqHelpFile = null;

            try
            {
                TraceMe.Entry(1, "PelriBex.GetAcqHelpFile");

                // The help file name is requested for the application configuration first and for
                // the core configuration only if that yields an empty name.
                helpFile = GetHelpFile(m_ApplicationConfigurationFile);
                if (string.IsNullOrEmpty(helpFile))
                {
                    helpFile = GetHelpFile(m_CoreConfigurationFile);
                }

                acqHelpFile = System.IO.Path.Combine(m_AcqHome, "help\\");

                // The current culture name, for example de-DE, selects a help\de-DE subfolder of
                // the install home. Only that exact culture folder is tried, not its parent
                // culture. When it is missing, the file is taken from help directly.
                string culture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
                if (System.IO.Directory.Exists(System.IO.Path.Combine(acqHelpFile, culture)))
                {
                    acqHelpFile = System.IO.Path.Combine(System.IO.Path.Combine(acqHelpFile, culture), helpFile);
                    return acqHelpFile;
                }

                acqHelpFile = System.IO.Path.Combine(acqHelpFile, helpFile);
                return acqHelpFile;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetAcqHelpFile", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetAcqHelpFile"); }
        }

        /// <summary>
        /// Gets the customer home directory with a trailing separator.
        /// </summary>
        /// <returns>Customer home directory, null if not set.</returns>
        public string GetCustomerHome()
        {
            TraceMe.Entry(1, "PelriBex.GetCustomerHome");

            string acqCustomerHome = null;

            try
            {
                // Returns null only when the field is empty, which the constructor's fallback to
                // Home rules out. Otherwise the result always ends with a separator.
                if (!string.IsNullOrEmpty(m_AcqCustomerHome))
                {
                    if (m_AcqCustomerHome.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        acqCustomerHome = m_AcqCustomerHome;
                    }
                    else
                    {
                        acqCustomerHome = m_AcqCustomerHome + Path.DirectorySeparatorChar;
                    }
                }
                return acqCustomerHome;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetCustomerHome", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetCustomerHome"); }
        }

        /// <summary>
        /// Get Default Report Output Folder
        /// </summary>
        /// <returns></returns>
        public string GetDefaultReportOutputFolder()
        {
            TraceMe.Entry(1, "PelriBex.GetDefaultReportOutputFolder");

            string defReportOutput = null;

            try
            {
                if (!string.IsNullOrEmpty(m_AcqCustomerHome))
                {
                    // The literal already ends with a backslash, so the result carries a trailing
                    // separator without a separate check.
                    defReportOutput = System.IO.Path.Combine(m_AcqCustomerHome, "ReportOutput\\Acquisition\\");

                }
                return defReportOutput;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetDefaultReportOutputFolder", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetDefaultReportOutputFolder"); }
        }

        /// <summary>
        /// Gets Schemas folder/Acquisition Home\Schemas\specific directory based on device
        /// </summary>
        /// <returns>Schemas folder path.</returns>
        public string GetSchemasFolder()
        {
            TraceMe.Entry(1, "PelriBex.GetSchemasFolder");

            try
            {
                // Passes false so that the device subfolder chosen in the constructor is used.
                return GetSchemasFolder(false);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetSchemasFolder", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetSchemasFolder"); }
        }

        /// <summary>
        /// Gets Default Schemas folder/Acquisition Home\Schemas\default directory
        /// </summary>
        /// <returns>Schemas folder path.</returns>
        public string GetSchemasDefaultFolder()
        {
            TraceMe.Entry(1, "PelriBex.GetSchemasDefaultFolder");

            try
            {
                // Passes true to select the shared Default schema subfolder, whatever device is
                // configured.
                return GetSchemasFolder(true);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetSchemasDefaultFolder", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetSchemasDefaultFolder"); }
        }

        /// <summary>
        /// Gets Core schemas folder i.e. Acquisition\Schemas\core directory.
        /// </summary>
        /// <returns>Schemas folder.</returns>
        public string GetSchemasCoreFolder()
        {
            TraceMe.Entry(1, "PelriBex.GetSchemasCoreFolder");

            string sSchemaFolder = null;

            try
            {
                // Unlike the other folder getters, the result has no trailing separator: schemas\
                // followed by core gives <home>\schemas\core.
                sSchemaFolder = System.IO.Path.Combine(m_AcqHome, "schemas\\");
                sSchemaFolder = System.IO.Path.Combine(sSchemaFolder, "core");
                return sSchemaFolder;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex::GetSchemasCoreFolder", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex::GetSchemasCoreFolder"); }
        }

        /// <summary>
        /// Returns whether compliance on or off.
        /// </summary>
        /// True/False depending on the result.
        public bool IsComplianceOn()
        {
            TraceMe.Entry(1, "PelriBex.IsComplianceOn");

            try
            {
                // Reads the ComplianceOn registry value on every call, so a change in the registry
                // is seen without creating a new object.
                return this.GetComplianceStatus();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.IsComplianceOn", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.IsComplianceOn"); }
        }

        /// <summary>
        /// Reads application keys from the application keys file.
        /// </summary>
        /// <param name="filePath">The path of the application keys file.</param>
        /// <param name="sKeys">An array of key names.</param>
        /// <returns>An array of key values if the key is found, null if no key is found.</returns>
        public string[] ReadApplicationKeys(string filePath, String[] sKeys)
        {
            TraceMe.Entry(1, "PelriBex.ReadApplicationKeys");

            string keysFile;
            XmlDocument xmlDoc;
            XmlNode parentNode;

            try
            {
                // Null and zero-length key arrays are rejected before any file is touched.
                if (sKeys == null)
                {
                    throw new ArgumentNullException("sKeys");
                }
                else if (sKeys.Length < 1)
                {
                    throw new ArgumentException("Keys array cannot be empty and it should not contain null or empty keys.", "sKeys");
                }

                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                // filePath is taken relative to <customer home>\appstore\keys\. Path.Combine
                // returns its second argument unchanged when that argument is rooted, so an
                // absolute path, such as the one GetMSTechnique passes, bypasses this folder.
                keysFile = System.IO.Path.Combine(m_AcqCustomerHome, "appstore\\keys\\");
                keysFile = System.IO.Path.Combine(keysFile, filePath);

                if (!System.IO.File.Exists(keysFile))
                {
                    TraceMe.TraceError(1, "PelriBex.ReadApplicationKeys", "Application keys file '{0}' not found.", keysFile);

                    throw new System.IO.FileNotFoundException(Resources.IDS_ERR_APPKEY_FILE_NOT_FOUND);
                }

                // The file is opened read-only with FileShare.Read so that other readers are not
                // blocked. The stream is disposed before keys are looked up in the in-memory
                // document.
                using (System.IO.FileStream stream = new System.IO.FileStream(keysFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    try
                    {
                        xmlDoc.Load(stream);
                    }

                    catch (XmlException ex)
                    {
                        TraceMe.TraceError(1, "PelriBex.ReadApplicationKeys", "Application keys file '{0}' is corrupt. #Exception: {1}", keysFile, ex);

                        // A malformed file is not reported as an error. The caller gets an array
                        // of nulls as long as sKeys, the same shape as when no key matches.
                        return new string[sKeys.Length];
                    }
                }

                // sValues is index-aligned with sKeys: sValues[i] holds the value for sKeys[i], or
                // null if no Key element has that Name.
                string[] sValues = new string[sKeys.Length];

                parentNode = xmlDoc.SelectSingleNode("Application_Keys");
                XmlNodeList nodeList = parentNode.SelectNodes("Key");

                // For each requested key, the Key elements are scanned in document order, names
                // are compared ignoring case, and the first match wins. For example, keys
                // {"a","B"} against a file holding b=2 and then A=1 give {"1","2"}.
                for (int i = 0; i < sKeys.GetLength(0); i++)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        if (String.Compare(sKeys[i], node.SelectSingleNode("Name").InnerText, true) == 0)
                        {
                            sValues[i] = node.SelectSingleNode("Value").InnerText;
                            break;
                        }
                    }
                }

                return sValues;
            }
            catch (Exception ex)
            {
                // Argument errors, a missing file and other failures are traced and rethrown. Only
                // an XmlException while loading is absorbed above.
                TraceMe.TraceException(1, "PelriBex.ReadApplicationKeys", ex);
                throw;
            }

            finally
            {
                TraceMe.Exit(1, "PelriBex.ReadApplicationKeys");
            }
        }

        /// <summary>
        /// Writes keys into the application keys file.
        /// </summary>
        /// <param name="filePath">Path of the application keys file.</param>
        /// <param name="sKeys">An array of key names.</param>
        /// <param name="sValues">An array of key values.</param>
        public void WriteApplicationKeys(string filePath, string[] sKeys, string[] sValues)
        {
            TraceMe.Entry(1, "PelriBex.WriteApplicationKeys");

            String keysFile = null;
            String keysDir = null;
            XmlDocument xmlDoc = null;
            XmlNode parentNode;

            try
            {
                // Both arrays must be non-null and of equal length, because values are paired with
                // keys by index. Zero-length arrays pass these checks and simply save the file's
                // current content again.
                if (sKeys == null)
                {
                    throw new ArgumentNullException("sKeys");
                }
                else if (sValues == null)
                {
                    throw new ArgumentNullException("sValues");
                }
                else
                    if (sKeys.Length != sValues.Length)
                    {
                        TraceMe.TraceError(1, "PelriBex.WriteApplicationKeys", "");
                        throw new ArgumentException(Resources.IDS_ERR_KEYVALUE_PAIR_MISMATCH);
                    }

                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                keysFile = System.IO.Path.Combine(m_AcqCustomerHome, "appstore\\keys\\");
                keysFile = System.IO.Path.Combine(keysFile, filePath);

                // Missing parent folders are created, nested ones included, so filePath may name
                // subfolders under appstore\keys.
                keysDir = Path.GetDirectoryName(keysFile);

                if (!Directory.Exists(keysDir))
                {
                    Directory.CreateDirectory(keysDir);
                }

                // A missing file is seeded with an empty Application_Keys root, so the load below
                // finds the parent element.
                if (!System.IO.File.Exists(keysFile))
                {
                    // Creates Xml if it does not exist...
                    CreateKeysXml(keysFile);
                }

                // If the existing file cannot be parsed, it is overwritten with an empty root and
                // loaded again. Every key previously stored in that file is then gone, and only
                // the keys passed in this call remain.
                try
                {
                    using (System.IO.FileStream stream = new System.IO.FileStream(keysFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                    {
                        xmlDoc.Load(stream);
                    }
                }
                catch (XmlException ex)
                {
                    // Recreate the XML and try reading it again.
                    TraceMe.TraceError(1, "PelriBex.WriteApplicationKeys", "Corrupt application keys XML '{0}'. #Exception: {1}", keysFile, ex);

                    this.CreateKeysXml(keysFile);

                    using (System.IO.FileStream streamAfterRecreateXml = new System.IO.FileStream(keysFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                    {
                        xmlDoc.Load(streamAfterRecreateXml);
                    }
                }

                parentNode = xmlDoc.SelectSingleNode("Application_Keys");

                // SetNode updates the Key whose Name matches ignoring case, or appends a new one.
                // A key repeated within sKeys therefore ends with the last value given for it.
                for (int i = 0; i < sKeys.Length; i++)
                {
                    this.SetNode(ref xmlDoc, ref parentNode, sKeys[i], sValues[i]);
                }

                // The document stays in memory between load and save, and the file is reopened
                // here for the write.
                using (System.IO.FileStream stream = new System.IO.FileStream(keysFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read))
                {
                    //
                    // Set the length to 0 after we open the
                    // stream with OpenOrCreate (0 length if it doesnt exist). Otherwise, it will 
                    // append the xml contents to the previous content in the file.
                    //

                    stream.SetLength(0);

                    xmlDoc.Save(stream);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.WriteApplicationKeys", ex);

                xmlDoc = null;

                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.WriteApplicationKeys"); }
        }

        /// <summary>
        /// Deletes application keys from the application keys file.
        /// </summary>
        /// <param name="filePath">The file path of the application keys file.</param>
        /// <param name="sKeys">An array of key names.</param>
        public void DeleteApplicationKeys(string filePath, String[] sKeys)
        {
            XmlDocument xmlDoc = null;
            XmlNode parentNode = null;
            String keyFile = null;
            XmlNodeList nodeList = null;

            try
            {
                TraceMe.Entry(1, "PelriBex.DeleteApplicationKeys");

                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                keyFile = System.IO.Path.Combine(m_AcqCustomerHome, "appstore\\keys\\");
                keyFile = System.IO.Path.Combine(keyFile, filePath);

                // Unlike writing, deleting needs an existing file: a missing file raises
                // FileNotFoundException instead of being created.
                if (!File.Exists(keyFile))
                {
                    TraceMe.TraceError(1, "PelriBex.DeleteApplicationKeys", "File '{0}' does not exists.", filePath);

                    throw new System.IO.FileNotFoundException(Resources.IDS_ERR_APPKEY_FILE_NOT_FOUND);
                }

                // XmlDocument.Load(string) reads the file by path. A malformed file throws
                // XmlException, which is traced and rethrown rather than recovered as in the read
                // and write paths.
                xmlDoc.Load(keyFile);

                parentNode = xmlDoc.SelectSingleNode("Application_Keys");
                nodeList = parentNode.SelectNodes("Key");

                // Each requested name removes at most one Key element, the first whose Name
                // matches ignoring case, and the break stops that scan right after the removal.
                // Names that are not present are ignored.
                for (int i = 0; i < sKeys.GetLength(0); i++)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        if (String.Compare(sKeys[i], node.SelectSingleNode("Name").InnerText, true) == 0)
                        {
                            parentNode.RemoveChild(node);
                            break;
                        }
                    }
                }
                // The whole document is saved back even when no name matched.
                xmlDoc.Save(keyFile);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.DeleteApplicationKeys", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.DeleteApplicationKeys"); }
        }

        /// <summary>
        /// Gets the current process id.
        /// </summary>
        /// <returns>PID.</returns>
        public long GetPID()
        {
            TraceMe.Entry(1, "PelriBex.GetPID");
            try
            {
                // The process id is an int and is widened to long for the return type.
                return Process.GetCurrentProcess().Id;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetPID", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetPID"); }
        }

        /// <summary>
        /// Identifies whether the workstation is running in OpenLab integrated mode.
        /// </summary>
        /// <returns>True or False depending on the result.</returns>
        public bool GetOperationMode(string operationMode)
        {
            TraceMe.Entry(1, "PelriBex.GetOperationMode");

            bool returnValue = false;

            int openLabActivatedFlag = 0;

            bool isIntegrationToOpenLabActivated = false;
            bool isComplianceOn = false;

            try
            {
                /// 
                /// Gets "OpenLabActive" flag from registry
                /// "0" means OpenLab is not activated
                /// "1" means OpenLab is activated
                /// 
                openLabActivatedFlag = Convert.ToInt32(GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "OpenLabActive"));
                // Convert.ToInt32 of a missing value (null) yields 0, so an absent OpenLabActive
                // behaves as not activated. Only exactly 1 counts as activated.
                if (1 == openLabActivatedFlag)
                {
                    isIntegrationToOpenLabActivated = true;
                }

                /// 
                /// Gets "ComplianceOn" flag
                /// "0" means Complianced is not turned on, and Voyager runs in the integrated mode
                /// "1" means Complianced is turned on, and Voyager runs in the compliance mode, except dialog mode.
                /// 
                isComplianceOn = GetComplianceStatus();

                // The mode name is matched case-sensitively. ShowOpenLabMenu gives true only when
                // OpenLab is active and compliance is off. MethodDialogUsesOpenLab gives true only
                // when both are on. Any other mode name gives false. For example, OpenLabActive=1
                // with ComplianceOn=1 gives false for ShowOpenLabMenu and true for
                // MethodDialogUsesOpenLab.
                if (string.Compare("ShowOpenLabMenu", operationMode) == 0)
                {
                    if (false == isComplianceOn)
                    {
                        if (isIntegrationToOpenLabActivated)
                        {
                            returnValue = true;
                        }
                    }
                }
                else if (string.Compare("MethodDialogUsesOpenLab", operationMode) == 0)
                {
                    if (isComplianceOn)
                    {
                        if (isIntegrationToOpenLabActivated)
                        {
                            returnValue = true;
                        }
                    }
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetOperationMode", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetOperationMode"); }
        }

        /// <summary>
        /// Looks for the first Name element anywhere in the document whose text equals key,
        /// ignoring case ordinally. It returns the text of a Value child of the same parent through
        /// value. value stays null when nothing matches.
        /// </summary>
        public void GetValueFromXmlString(string xmlString, string key, out string value)
        {
            XmlDocument doc = null; XmlNodeList nodeList = null;

            value = null;

            TraceMe.Entry(1, "PelriBex.GetValueFromXmlString");

            try
            {
                doc = new XmlDocument();
                doc.XmlResolver = null;
                // Both argument checks run before parsing. An empty or null xmlString and an empty
                // or null key each throw ArgumentException naming the parameter.
                if (string.IsNullOrEmpty(xmlString))
                {
                    TraceMe.TraceError(1, "PelriBex.GetValueFromXmlString", "Xml string is null or empty.");
                    throw new ArgumentException(Resources.IDS_ERR_NULL_XMLSTRING, "xmlString");
                }

                if (string.IsNullOrEmpty(key))
                {
                    TraceMe.TraceError(1, "PelriBex.GetValueFromXmlString", "Key string is null or empty.");
                    throw new ArgumentException(Resources.SystemHelper_KeyNullOrEmpty, "key");
                }

                try
                {
                    // Parse errors are traced with a short message and rethrown as the original
                    // XmlException.
                    doc.LoadXml(xmlString);
                }
                catch (XmlException)
                {
                    TraceMe.TraceError(1, "PelriBex.GetValueFromXmlString", "Xml string is corrupt or invalid.");
                    throw;
                }

                // //Name matches at any depth, not only under Application_Keys/Key. The key files
                // written by WriteApplicationKeys can therefore be read here as well.
                nodeList = doc.SelectNodes("//Name");
                foreach (XmlNode node in nodeList)
                {
                    if (string.Equals(key, node.InnerText, StringComparison.OrdinalIgnoreCase))
                    {
                        // The first Value child of the Name's parent is taken. When there is none,
                        // the search stops with value null instead of trying later matches.
                        XmlNode valueNode = node.ParentNode.SelectSingleNode("Value");
                        if (valueNode == null)
                        {
                            TraceMe.TraceError(1, "PelriBex.GetValueFromXmlString", "Value node not present in XML string. Ignoring this issue.");
                            value = null;
                            break;
                        }

                        value = valueNode.InnerText;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetValueFromXmlString", ex);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex.GetValueFromXmlString"); }
        }

        /// <summary>
        /// IPelriBex::GetValueFromXmlFile
        /// </summary>
        /// <param name="XmlFilePath">the xml file path</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">Value</param>
        public void GetValueFromXmlFile(string XmlFilePath, string Key, out string Value)
        {
            XmlDocument doc = null; Value = null;
            try
            {
                TraceMe.Entry(1, "PelriBex::GetValueFromXmlFile");

                // A missing file throws FileNotFoundException, with the path formatted into the
                // resource message.
                if (!File.Exists(XmlFilePath))
                {
                    TraceMe.TracePrint(1, "", "Exception:-" + string.Format(Resources.IDS_ERR_FILE_NOT_FOUND, XmlFilePath));
                    throw new FileNotFoundException(string.Format(Resources.IDS_ERR_FILE_NOT_FOUND, XmlFilePath));
                }

                doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    // Any load failure, not only a parse error, is reported as a new XmlException
                    // carrying the resource message.
                    doc.Load(XmlFilePath);
                }
                catch
                {
                    TraceMe.TracePrint(1, "", "Exception:-" + Resources.IDS_ERR_NOTAVALID_XML);
                    throw new XmlException(Resources.IDS_ERR_NOTAVALID_XML);
                }

                // The loaded document is serialized back to a string through InnerXml and searched
                // by GetValueFromXmlString, so the file and string entry points share one matching
                // rule.
                GetValueFromXmlString(doc.InnerXml, Key, out Value);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + ex.Message);
                throw;
            }
            finally { TraceMe.Exit(1, "PelriBex::GetValueFromXmlFile"); }
        }

        /// <summary>
        /// IPelriBex::CreateHelpXml
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="helpXmlPath">Help Xml Path</param>
        public void CreateHelpXml(Control parentControl, string helpXmlPath)
        {
            TraceMe.Entry(1, "PelriBex.CreateHelpXml");

            try
            {
                // Failures from the help provider are traced and not rethrown. Callers get no
                // signal that the XML was not written.
                m_TallalorVoyHelpProvider.CreateXml(parentControl, helpXmlPath);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.CreateHelpXml", ex);
            }
            finally { TraceMe.Exit(1, "PelriBex.CreateHelpXml"); }
        }

        /// <summary>
        /// IPelriBex:AssignHelpIds
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="parentElement">Parent Element</param>
        /// <param name="helpFunction">Help Function</param>
        /// <returns>Control Collection</returns>
        public Dictionary<Control, string> AssignHelpIds(Control parentControl, XmlElement parentElement, HelpEventHandler helpFunction)
        {
            Dictionary<Control, string> controlsCollection = null;

            try
            {
                TraceMe.Entry(1, "PelriBex::AssignHelpIds");
                // On any exception the message is traced and the method returns null instead of a
                // dictionary, so callers must check for null.
                controlsCollection = m_TallalorVoyHelpProvider.AssignHelpIds(parentControl, parentElement, helpFunction);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + ex.Message);
            }
            finally { TraceMe.Exit(1, "PelriBex::AssignHelpIds"); }

            return controlsCollection;
        }

        /// <summary>
        /// IPelriBex::IsVoyagerMethod
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        /// <returns>True/False</returns>
        public bool IsVoyagerMethod(string methodPath)
        {
            bool retVal = false;

            string infoXmlFilePath = string.Empty;

            // Load whole method info file as an XML document
            XmlDocument methodinfo = null;

            XmlNode nodeVersion = null;

            try
            {
                // A method directory counts only if it holds an info.xml with a Version element
                // that matches the pattern below and sorts at or above B.05.00. A missing file or
                // a missing Version element gives false.
                infoXmlFilePath = Path.Combine(methodPath, "info.xml");
                if (File.Exists(infoXmlFilePath))
                {
                    methodinfo = new XmlDocument();
                    methodinfo.XmlResolver = null;
                    methodinfo.Load(infoXmlFilePath);

                    if (methodinfo != null)
                    {
                        nodeVersion = methodinfo.SelectSingleNode("//Version");
                        if (nodeVersion != null)
                        {
                            string ver = nodeVersion.InnerText.Trim();
                            // The version must be one letter, a dot, and two dot-separated numbers
                            // of two or three digits each, for example B.05.00. B.5.0 fails
                            // because each number needs at least two digits.
                            string regExVersion = @"^([aA-zZ])\.([01]?\d\d|2[0-9]\d|25[0-9])\.([01]?\d\d|2[0-9]\d|25[0-9])$";
                            bool flag = System.Text.RegularExpressions.Regex.IsMatch(ver.Trim(), regExVersion);
                            if (flag)
                            {
                                // This is a string comparison, not a numeric one. B.06.00 and
                                // C.01.00 sort at or above B.05.00 and give true, while B.04.99
                                // gives false.
                                int compared = ver.CompareTo("B.05.00");
                                if (compared >= 0)
                                {
                                    retVal = true;
                                }
                                else
                                {
                                    retVal = false;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Any exception, such as a malformed info.xml or an unreadable path, is swallowed by
            // the empty catch, so the result is false rather than an error.
            return retVal;
        }

        /// <summary>
        /// Gets the current MS device technique folder name.
        /// </summary>
        /// <returns>
        /// MS device technique folder name.
        /// </returns>
        public string GetMSTechnique()
        {
            TraceMe.Entry(3, "PelriBex.GetMSTechnique");

            try
            {
                // Read Device Configuration 
                string customerHome = GetCustomerHome();
                // GetCustomerHome already ends in a separator, and the relative instrument config
                // path is appended beneath it.
                string configFile = System.IO.Path.Combine(customerHome, DefaultInstrumentConfigFilePath);

                if (!System.IO.File.Exists(configFile))
                {
                    TraceMe.TraceInfo(1, "PelriBex.GetMSTechnique", "Returning MS techinique as an empty string, because Instrument config file '{0}' is either does not exists or not accessible programatically.", configFile);

                    return string.Empty;
                }

                // The full path goes to ReadApplicationKeys. Because that path is rooted,
                // Path.Combine there keeps it as is, and the instrument file itself is read. A
                // corrupt file yields a null entry and therefore an empty technique.
                string[] value = ReadApplicationKeys(configFile, new string[] { "ConfiguredMSDevice" });

                // A missing key, a null value and an empty value all map to string.Empty, which
                // the constructor then turns into Default.
                if (value == null || value.Length < 1 || string.IsNullOrEmpty(value[0]))
                {
                    TraceMe.TraceInfo(1, "PelriBex.GetMSTechnique", "Returning MS techinique as an empty string, because ReadApplicationKeys may not contain MSTechnique info. Instrument config file '{0}'.", configFile);

                    return string.Empty;
                }

                return value[0];
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetMSTechnique", ex);

                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetMSTechnique");
            }
        }

        /// <summary>
        /// Gets the default method path.
        /// </summary>
        /// <returns>Default method path</returns>
        public string GetDefaultMethodPath()
        {
            TraceMe.Entry(1, "PelriBex.GetDefaultMethodPath");

            String methodPath = string.Empty;
            try
            {
                // Guards against an empty customer home. The result has no trailing separator and
                // points at methods\default.m under that home.
                if (String.IsNullOrEmpty(m_AcqCustomerHome))
                {
                    TraceMe.TraceError(1, "PelriBex.GetDefaultMethodPath", "Customer home path is empty");

                    throw new InvalidOperationException(Resources.CustometHome_NotFound);
                }

                methodPath = System.IO.Path.Combine(m_AcqCustomerHome, "methods\\default.m");

                return methodPath;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetDefaultMethodPath", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "PelriBex.GetDefaultMethodPath");
            }
        }

        /// <summary>
        /// Gets whether compliancesupport is on or off from registry.
        /// </summary>
        /// <returns>True if successful.</returns>
        public bool IsComplianceSupported()
        {
            TraceMe.Entry(3, "PelriBex.IsComplianceSupported");

            Int32 hardwareComplianceSupportStatus = 0;

            try
            {
                // Checked in two steps: first that the value exists under HKEY_LOCAL_MACHINE, then
                // that it converts to exactly 1. Any other number gives false. A non-numeric
                // string makes Convert.ToInt32 throw, and that exception is traced and rethrown.
                if (!IsRegistryKeyValueExist("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "ComplianceSupported"))
                {
                    return false;
                }

                object obj = GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "ComplianceSupported");

                if (obj == null)
                {
                    return false;
                }

                hardwareComplianceSupportStatus = Convert.ToInt32(obj);

                ///
                /// "0" means Compliance is not supported
                /// "1" means Compliance is supported
                /// 
                if (1 == hardwareComplianceSupportStatus)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.IsComplianceSupported", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.IsComplianceSupported");
            }
        }

        /// <summary>
        /// Gets the value of a specific registry key in its original date type. 
        /// The method cannot read the value of a registry key whose value is an expandable string by default.
        /// </summary>
        /// <param name="keyPath">Path of the registy key.</param>
        /// <param name="value">Name of the registry key.</param>
        /// <returns>Null if failed.</returns>
        public object GetRegistryKeyValueData(string keyPath, string value)
        {
            TraceMe.Entry(3, "PelriBex.GetRegistryKeyValueData");

            try
            {
                // Always takes the Default route, Microsoft.Win32 under HKEY_LOCAL_MACHINE. The Ex
                // variant with Both32and64 searches both registry views.
                return this.GetRegistryKeyValueDataEx(keyPath, value, RegistryCallOptions.Default);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.GetRegistryKeyValueData", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetRegistryKeyValueData");
            }
        }

        /// <summary>
        /// Gets the value of a specific registry key in its original date type. 
        /// The method cannot read the value of a registry key whose value is an expandable string by default.
        /// </summary>
        /// <param name="keyPath">Path of the registy key.</param>
        /// <param name="value">Name of the registry key.</param>
        /// <param name="regCalOpt">Registry Call Options.</param> 
        /// <returns>Null if failed.</returns>
        public object GetRegistryKeyValueDataEx(string keyPath, string value, RegistryCallOptions regCalOpt)
        {
            TraceMe.Entry(3, "PelriBex.GetRegistryKeyValueDataEx");

            object returnValue = null;

            try
            {
                // An empty key path, an empty value name or a value that does not exist yields
                // null rather than an exception. The existence check opens the key a separate
                // time, using the same option.
                if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(value))
                {
                    return returnValue;
                }

                if (false == this.IsRegistryKeyValueExistEx(keyPath, value, regCalOpt))
                {
                    return returnValue;
                }

                switch (regCalOpt)
                {
                    case RegistryCallOptions.Both32and64:
                        {
                            IntPtr HKey = IntPtr.Zero;
                            // OpenRegistryByWindowsAPI tries the 32-bit view and then the 64-bit
                            // one. RegQueryValue decodes the bytes according to their type, and
                            // the handle is closed after the read.
                            int osStatus = OpenRegistryByWindowsAPI(keyPath, out HKey);

                            if (0 == osStatus)
                            {
                                returnValue = this.RegQueryValue(HKey, value);
                                RegCloseKey(HKey);
                            }
                        }
                        break;

                    case RegistryCallOptions.Default:
                        {
                            RegistryKey HKey = null;

                            // On this route the key is opened with
                            // Registry.LocalMachine.OpenSubKey, and the value comes back in
                            // whatever type RegistryKey.GetValue produces for it.
                            this.OpenRegistryByMicrosoftWin32(keyPath, ref HKey);
                            if (HKey != null)
                            {
                                returnValue = HKey.GetValue(value);
                                HKey.Close();
                            }
                        }
                        break;

                    // Any other option value yields null.
                    default:
                        returnValue = null;
                        break;
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.GetRegistryKeyValueDataEx", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetRegistryKeyValueDataEx");
            }
        }

        /// <summary>
        /// Gets Configured MS Model No.
        /// </summary>
        /// <returns>
        /// MS Model No.
        /// </returns>
        public string GetConfiguredMSModelNo()
        {
            TraceMe.Entry(1, "PelriBex.GetConfiguredMSModelNo");

            try
            {
                // Read Device Configuration 
                string customerHome = GetCustomerHome();
                string configFile = System.IO.Path.Combine(customerHome, DefaultInstrumentConfigFilePath);

                if (!System.IO.File.Exists(configFile))
                {
                    TraceMe.TraceInfo(1, "PelriBex.GetConfiguredMSModelNo", "Returning MS model no as an empty string, because Instrument config file '{0}' is either does not exists or not accessible programatically.", configFile);

                    return string.Empty;
                }

                // Same lookup as GetMSTechnique, but for the ConfiguredMSModel key. An absent
                // file, key or value gives an empty string, never null.
                string[] value = ReadApplicationKeys(configFile, new string[] { "ConfiguredMSModel" });

                if (value == null || value.Length < 1 || string.IsNullOrEmpty(value[0]))
                {
                    TraceMe.TraceInfo(1, "PelriBex.GetConfiguredMSModelNo", "Returning MS model no as an empty string, because ReadApplicationKeys may not contain ConfiguredMSModelNo info. Instrument config file '{0}'.", configFile);

                    return string.Empty;
                }

                return value[0];
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "PelriBex.GetConfiguredMSModelNo", ex);

                throw;
            }
            finally
            {
                TraceMe.Exit(1, "PelriBex.GetConfiguredMSModelNo");
            }
        }

        /// <summary>
        /// Gets Image.
        /// </summary>
        /// <param name="fileName">
        /// File Name.
        /// </param>
        /// <returns>
        /// Image.
        /// </returns>
        public System.Drawing.Image GetImage(string fileName)
        {
            string funcName = "PelriBex.GetImage";
            TraceMe.Entry(1, funcName);

            try
            {
                // An empty or null file name is rejected before any lookup.
                if (string.IsNullOrEmpty(fileName))
                {
                    TraceMe.TraceException(1, funcName, "paramater filename should not be empty");

                    throw new ArgumentException(Resources.ImageFileNameEmpty);
                }

                Image bitmapImage = null;

                // A rooted path is loaded directly with no culture fallback, so a missing file
                // there throws from Image.FromFile.
                if (System.IO.Path.IsPathRooted(fileName))
                {
                    bitmapImage = System.Drawing.Image.FromFile(fileName);

                    return bitmapImage;
                }

                string imagePath = Path.Combine(this.GetAcqHome(), "Images");

                // The UI culture is preferred over the formatting culture, and en-US is used only
                // if neither is available.
                CultureInfo culture = Thread.CurrentThread.CurrentUICulture ?? Thread.CurrentThread.CurrentCulture;
                if (culture == null)
                {
                    culture = new CultureInfo("en-US");
                }

                string cultureName = culture.Name;
                string parentCultureName = culture.Parent != null ? culture.Parent.Name : string.Empty;

                // Three candidates are tried in order: Images\<culture>\file, Images\<parent
                // culture>\file and Images\file. For de-DE and logo.png that is
                // Images\de-DE\logo.png, then Images\de\logo.png, then Images\logo.png. For the
                // invariant culture both names are empty, and all three candidates collapse to
                // Images\file.
                string fileWithCulture = Path.Combine(imagePath, Path.Combine(cultureName, fileName));
                string fileWithParentCulture = Path.Combine(imagePath, Path.Combine(parentCultureName, fileName));
                string fileOnly = Path.Combine(imagePath, fileName);

                // Checking fileName with culture...
                if (File.Exists(fileWithCulture))
                {
                    // Image.FromFile keeps the file open until the returned image is disposed, so
                    // the caller owns the image and is responsible for disposing it.
                    bitmapImage = System.Drawing.Image.FromFile(fileWithCulture);
                }
                else if (File.Exists(fileWithParentCulture))
                {
                    bitmapImage = System.Drawing.Image.FromFile(fileWithParentCulture);
                }
                else if (File.Exists(fileOnly))
                {
                    bitmapImage = System.Drawing.Image.FromFile(fileOnly);
                }
                else
                {
                    // When no candidate exists, the method returns null rather than throwing.
                    bitmapImage = null;
                }

                return bitmapImage;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, funcName, ex);

                throw;
            }
            finally
            {
                TraceMe.Exit(1, funcName);
            }
        }

        /// <summary>
        /// Gets the Voyager quant home path without trailing backslash from registry.
        /// </summary>
        /// <returns>Returns the Voyager quant home path if successful or null.</returns>
        public string GetQuantHome()
        {
            int traceMask = 3;
            string funcName = "PelriBex.GetQuantHome";

            TraceMe.Entry(traceMask, funcName);

            string getQuantHome = null;

            try
            {
                // Quant home is read through both registry views, 64-bit first. An empty or
                // missing value is returned as null, not as an empty string.
                getQuantHome = this.GetQuantHomeValueByWindowsAPI(@"SOFTWARE\Agilent\MassHunter\Workstation\Quant", "Home", RegistryCallOptions.Both32and64);

                // To return null if quant home is empty.
                return string.IsNullOrEmpty(getQuantHome) ? null : getQuantHome;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceMask, funcName, ex.ToString());

                throw;
            }
            finally
            {
                TraceMe.Exit(traceMask, funcName);
            }
        }

        #region Private Implementation

        /// <summary>
        /// Gets the value of a specific registry key in its original date type. 
        /// The method cannot read the value of a registry key whose value is an expandable string by default.
        /// </summary>
        /// <param name="key">Reference to the registry key.</param>
        /// <param name="value">Name of the registry key.</param>
        /// <returns>Null if failed.</returns>
        private object RegQueryValue(IntPtr key, string value)
        {
            TraceMe.Entry(3, "PelriBex.RegQueryValue");

            try
            {
                // Passes null as the default, so a value that is not found (status 2) comes back
                // as null.
                return this.RegQueryValue(key, value, null);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.RegQueryValue", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.RegQueryValue");
            }
        }

        /// <summary>
        /// Gets the value of a specific registry key in its original date type. 
        /// The method cannot read the value of a registry key whose value is an expandable string by default.
        /// </summary>
        /// <param name="key">Reference to the registry key.</param>
        /// <param name="value">Name of the registry key.</param>
        /// <param name="defaultValue">Default value to return if registry key not found.</param>
        /// <returns>Default value if failed.</returns>
        private object RegQueryValue(IntPtr key, string value, object defaultValue)
        {
            TraceMe.Entry(3, "PelriBex.RegQueryValue");

            try
            {
                int ret;
                int datatype = 0;
                // Starts with a 65000-byte buffer. While the call reports status 234 (buffer too
                // small), the size doubles to 130000, 260000 and so on, and the query is repeated.
                int MAX_KEY_SIZE = 65000; //bigger is better, to prevent infinite loops I keep it at sane number
                int datasize = MAX_KEY_SIZE;
                byte[] data = new byte[MAX_KEY_SIZE];

                while ((ret = RegQueryValueEx(key, value, IntPtr.Zero, out datatype, data, ref datasize)) == 234)
                {
                    MAX_KEY_SIZE *= 2;
                    datasize = MAX_KEY_SIZE;
                    data = new byte[MAX_KEY_SIZE];
                }
                // Status 0 continues to decoding, 2 returns defaultValue, and any other status is
                // raised as a Win32Exception carrying that code.
                switch (ret)
                {
                    case 0:   //ok
                        break;
                    case 2:   //not found
                        return defaultValue;
                    default:
                        throw new System.ComponentModel.Win32Exception(ret);
                }

                // datasize now holds the number of bytes actually written, so string decoding uses
                // only that prefix of the buffer.
                switch (datatype)
                {
                    case REG_NONE:
                    case REG_BINARY:
                        // Binary and untyped data are returned as the buffer array itself, whose
                        // length is the allocated size rather than datasize.
                        return data;
                    case REG_DWORD:
                        // Little-endian assembly: bytes 01 02 00 00 give 1 + 2*256 = 513. The sum
                        // is an int, so a value whose top bit is set comes back negative.
                        return data[0] +
                            (data[1] << 8) +
                            (data[2] << 16) +
                            (data[3] << 24);
                    case REG_DWORD_BIG_ENDIAN:
                        // Big-endian assembly of the same four bytes: 00 00 02 01 gives 513.
                        return (data[3]) +
                            (data[2] << 8) +
                            (data[1] << 16) +
                            (data[0] << 24);
                    case REG_QWORD:
                        {
                            // Both halves are built as uint before widening, so a low half of
                            // 0xFFFFFFFF adds 4294967295 rather than -1. For example, lo = 1 and
                            // hi = 2 give 2*2^32 + 1 = 8589934593.
                            uint lo = (uint)(data[0] +
                                (data[1] << 8) +
                                (data[2] << 16) +
                                (data[3] << 24));
                            uint hi = (uint)(data[4] +
                                (data[5] << 8) +
                                (data[6] << 16) +
                                (data[7] << 24));
                            return (((long)hi) << 32) + lo;
                        }
                    case REG_SZ:
                        // UTF-16 decode of the written bytes, with NUL characters trimmed from
                        // both ends.
                        return System.Text.Encoding.Unicode.GetString(data, 0, datasize).Trim(new char[] { '\0' });
                    case REG_EXPAND_SZ:
                        // Environment references in the decoded text, such as %SystemRoot%, are
                        // replaced with their current values.
                        return System.Environment.ExpandEnvironmentVariables(System.Text.Encoding.Unicode.GetString(data, 0, datasize));
                    case REG_MULTI_SZ:
                        List<String> values = new List<String>();
                        string multiValue = System.Text.Encoding.Unicode.GetString(data, 0, datasize);
                        int start = 0;
                        int end = multiValue.IndexOf('\0', start);
                        // Splits on NUL and stops at the first empty string, which marks the end
                        // of the list: "a\0bc\0\0" gives ["a","bc"]. A list whose first string is
                        // empty returns an empty array.
                        while (end > start)
                        {
                            values.Add(multiValue.Substring(start, end - start));
                            start = end + 1;
                            end = multiValue.IndexOf('\0', start);
                        }
                        return values.ToArray();
                    default:
                        // Link and resource-list types, and any unlisted code, raise
                        // NotSupportedException.
                        throw new NotSupportedException();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.RegQueryValue", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.RegQueryValue");
            }
        }

        /// <summary>
        /// Get the acquisition help file name.
        /// </summary>
        /// <param name="configFile">The acquisition help file path.</param>
        /// <returns>The acquisition help file under help folder.</returns>
        private string GetHelpFile(string configFile)
        {
            TraceMe.Entry(3, "PelriBex.GetHelpFile");

            try
            {
                // Returns acq.chm for any configFile value.
                return "acq.chm";
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.GetHelpFile", ex);
                throw;
            }
            finally { TraceMe.Exit(3, "PelriBex.GetHelpFile"); }
        }

        /// <summary>
        /// Retrieves the schemas folder path.
        /// </summary>
        /// <param name="isDefault">True or false to get default folder path depending on the value.</param>
        /// <returns>Schemas folder path.</returns>
        private string GetSchemasFolder(bool isDefault)
        {
            TraceMe.Entry(3, "PelriBex.GetSchemasFolder");

            string sSchemaFolder = null;

            try
            {
                // The root is <install home>\schemas\. The subfolder is either Default or the
                // device name set by the constructor: QQQ, QTOF or TOF in their configured
                // spelling, or Default. Both flags can therefore give the same path.
                sSchemaFolder = System.IO.Path.Combine(m_AcqHome, "schemas\\");

                if (isDefault)
                {
                    sSchemaFolder = System.IO.Path.Combine(sSchemaFolder, "Default");
                }
                else
                {
                    sSchemaFolder = System.IO.Path.Combine(sSchemaFolder, m_MSDeviceFoldername);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.GetSchemasFolder", ex);
                throw;
            }
            finally { TraceMe.Exit(3, "PelriBex.GetSchemasFolder"); }

            return sSchemaFolder;
        }

        /// <summary>
        /// Gets compliance status whether compliance is on or off.
        /// </summary>
        /// <returns>True if successful.</returns>
        private bool GetComplianceStatus()
        {
            TraceMe.Entry(3, "PelriBex.GetComplianceStatus");

            Int32 complianceFlag = 0;

            try
            {
                // A missing ComplianceOn value means compliance is off. Only exactly 1 turns it
                // on, and a non-numeric value makes Convert.ToInt32 throw.
                if (!IsRegistryKeyValueExist("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "ComplianceOn"))
                {
                    return false;
                }

                object obj = GetRegistryKeyValueData("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "ComplianceOn");
                complianceFlag = Convert.ToInt32(obj);

                ///
                /// "0" means Compliance is not turned on
                /// "1" means Compliance is turned on
                /// 
                if (1 == complianceFlag)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.GetComplianceStatus", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetComplianceStatus");
            }
        }

        /// <summary>
        /// Determines if a specific registry key value exists or not.
        /// </summary>
        /// <param name="keyPath">Path of the registry key.</param>
        /// <param name="value">Name of the registry key value.</param>
        /// <returns>True if value exists, false otherwise.</returns>
        private bool IsRegistryKeyValueExist(string keyPath, string value)
        {
            TraceMe.Entry(3, "PelriBex.IsRegistryKeyValueExist");

            try
            {
                // Always checks through the Default route, Microsoft.Win32 under
                // HKEY_LOCAL_MACHINE.
                return this.IsRegistryKeyValueExistEx(keyPath, value, RegistryCallOptions.Default);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.IsRegistryKeyValueExist", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.IsRegistryKeyValueExist");
            }
        }

        /// <summary>
        /// Determines if a specific registry key value exists or not.
        /// </summary>
        /// <param name="keyPath">Path of the registry key.</param>
        /// <param name="value">Name of the registry key value.</param>
        /// <param name="regCalOpt">Registry Call Options.</param>
        /// <returns>True if value exists, false otherwise.</returns>
        private bool IsRegistryKeyValueExistEx(string keyPath, string value, RegistryCallOptions regCalOpt)
        {
            TraceMe.Entry(3, "PelriBex.IsRegistryKeyValueExistEx");

            object obj = null;

            try
            {
                if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(value))
                {
                    return false;
                }

                // Key existence is tested first, so a missing key returns false without any read.
                // The value is then read with the string NothingFound as the fallback, and any
                // result other than null or that string counts as present.
                if (false == IsRegistryKeyExistEx(keyPath, regCalOpt))
                {
                    return false;
                }

                switch (regCalOpt)
                {
                    case RegistryCallOptions.Both32and64:
                        {
                            IntPtr HKey = IntPtr.Zero;
                            // The value is read from whichever view opened first, 32-bit before
                            // 64-bit, and only that view is consulted.
                            int osStatus = OpenRegistryByWindowsAPI(keyPath, out HKey);

                            if (0 == osStatus)
                            {
                                obj = this.RegQueryValue(HKey, value, "NothingFound");
                                RegCloseKey(HKey);
                            }
                        }
                        break;

                    case RegistryCallOptions.Default:
                        {
                            RegistryKey HKey = null;

                            this.OpenRegistryByMicrosoftWin32(keyPath, ref HKey);
                            if (HKey != null)
                            {
                                // RegistryKey.GetValue returns the supplied default when the value
                                // name is absent.
                                obj = HKey.GetValue(value, "NothingFound");
                                HKey.Close();
                            }
                        }
                        break;

                    default:
                        break;
                }

                if (obj != null && obj.ToString() != "NothingFound")
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.IsRegistryKeyValueExistEx", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.IsRegistryKeyValueExistEx");
            }
        }

        /// <summary>
        /// Determines if a specific registry key exists or not.
        /// </summary>
        /// <param name="keyPath">Path of the registry key.</param>
        /// <returns>True if Key exists, false otherwise.</returns>
        private bool IsRegistryKeyExist(string keyPath)
        {
            TraceMe.Entry(3, "PelriBex.IsRegistryKeyExist");

            try
            {
                // Always checks through the Default route.
                return this.IsRegistryKeyExistEx(keyPath, RegistryCallOptions.Default);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.IsRegistryKeyExist", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.IsRegistryKeyExist");
            }
        }

        /// <summary>
        /// Determines if a specific registry key exists or not.
        /// </summary>
        /// <param name="keyPath">Path of the registry key.</param>
        /// <param name="regCalOpt">Registry Call Options.</param>
        /// <returns>True if Key exists, false otherwise.</returns>
        private bool IsRegistryKeyExistEx(string keyPath, RegistryCallOptions regCalOpt)
        {
            TraceMe.Entry(3, "PelriBex.IsRegistryKeyExistEx");

            try
            {
                if (string.IsNullOrEmpty(keyPath))
                {
                    return false;
                }

                switch (regCalOpt)
                {
                    case RegistryCallOptions.Both32and64:
                        {
                            IntPtr HKey = IntPtr.Zero;
                            // The key exists if it opens in either view. The handle is closed
                            // immediately, since only the status matters.
                            int osStatus = OpenRegistryByWindowsAPI(keyPath, out HKey);

                            if (0 == osStatus)
                            {
                                RegCloseKey(HKey);
                                return true;
                            }

                            return false;
                        }

                    case RegistryCallOptions.Default:
                        {
                            RegistryKey HKey = null;

                            // Registry.LocalMachine.OpenSubKey returns null for a missing key, so
                            // a non-null result means the key is present.
                            this.OpenRegistryByMicrosoftWin32(keyPath, ref HKey);
                            if (HKey != null)
                            {
                                HKey.Close();
                                return true;
                            }

                            return false;
                        }

                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.IsRegistryKeyExistEx", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.IsRegistryKeyExistEx");
            }
        }

        /// <summary>
        /// Gets a list of values of the specified registry key.
        /// </summary>
        /// <param name="keyPath">Path of the registy key.</param>
        /// <returns>List of values if successful, null otherwise.</returns>
        private string[] GetRegistryKeyValues(string keyPath)
        {
            TraceMe.Entry(3, "PelriBex.GetRegistryKeyValues");

            try
            {
                // Always enumerates through the Default route.
                return this.GetRegistryKeyValuesEx(keyPath, RegistryCallOptions.Default);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.GetRegistryKeyValues", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetRegistryKeyValues");
            }
        }

        /// <summary>
        /// Gets a list of values of the specified registry key.
        /// </summary>
        /// <param name="keyPath">Path of the registy key.</param>
        /// <param name="regCalOpt">Registry Call Options.</param>
        /// <returns>List of values if successful, null otherwise.</returns>
        private string[] GetRegistryKeyValuesEx(string keyPath, RegistryCallOptions regCalOpt)
        {
            TraceMe.Entry(3, "PelriBex.GetRegistryKeyValuesEx");

            string[] returnValue = null;
            Int32 dwValuesLength = 255;
            Int32 dwIndex = 0;
            Int32 retValue = 0;
            StringBuilder sbValue = new StringBuilder(0);
            ArrayList arrayList = new ArrayList();

            try
            {
                // Returns null when the key is missing. Otherwise the result is an array of value
                // names, which may be empty.
                if (false == IsRegistryKeyExistEx(keyPath, regCalOpt))
                {
                    return returnValue;
                }

                switch (regCalOpt)
                {
                    case RegistryCallOptions.Both32and64:
                        {
                            IntPtr HKey;
                            int osStatus = OpenRegistryByWindowsAPI(keyPath, out HKey);

                            if (0 == osStatus)
                            {
                                //Enumerate all the values available under the registry key
                                do
                                {
                                    // The length is reset to 255 before each call because
                                    // RegEnumValue overwrites it with the length of the name it
                                    // just read. Indexes run from 0 upward until the call returns
                                    // a nonzero status, which ends the list; only names read with
                                    // status 0 are kept.
                                    dwValuesLength = 255;
                                    sbValue = new StringBuilder(255);
                                    retValue = RegEnumValue(HKey, dwIndex, sbValue, ref dwValuesLength, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                                    if (0 == retValue)
                                    {
                                        arrayList.Add(sbValue.ToString());
                                    }
                                    dwIndex += 1;
                                }
                                while (0 == retValue);

                                RegCloseKey(HKey);
                                returnValue = arrayList.ToArray(typeof(string)) as string[];
                            }

                            return returnValue;
                        }

                    case RegistryCallOptions.Default:
                        {
                            RegistryKey HKey = null;

                            this.OpenRegistryByMicrosoftWin32(keyPath, ref HKey);
                            if (HKey != null)
                            {
                                // On this route the names come from RegistryKey.GetValueNames on
                                // the HKEY_LOCAL_MACHINE subkey, and the key is closed before
                                // returning.
                                HKey = Registry.LocalMachine.OpenSubKey(keyPath);
                                returnValue = HKey.GetValueNames();
                                HKey.Close();

                                return returnValue;
                            }

                            return null;
                        }

                    default:
                        return returnValue;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.GetRegistryKeyValuesEx", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.GetRegistryKeyValuesEx");
            }
        }

        /// <summary>
        /// Opens an HKEY_LOCAL_MACHINE subkey read-only, trying the 32-bit view first and then the
        /// 64-bit view. It returns 0 with key set on success, or 1 when neither open succeeds. The
        /// caller closes key after a successful open.
        /// </summary>
        private int OpenRegistryByWindowsAPI(string keyPath, out IntPtr key)
        {
            TraceMe.Entry(3, "PelriBex.OpenRegistryByWindowsAPI");

            try
            {
                int osStatus;

                if (0 == (osStatus = RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, (KEY_READ | KEY_WOW64_32KEY), out key)))
                {
                    return osStatus;
                }

                if (0 == (osStatus = RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, (KEY_READ | KEY_WOW64_64KEY), out key)))
                {
                    return osStatus;
                }

                return 1;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.OpenRegistryByWindowsAPI", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.OpenRegistryByWindowsAPI");
            }
        }

        /// <summary>
        /// Reads one value as a string from HKEY_LOCAL_MACHINE, checking the 64-bit view first. It
        /// falls back to the 32-bit view when that key does not open or its value is empty. Empty
        /// arguments, a missing key, or a value absent from both views give string.Empty, because a
        /// not-found read returns null and Convert.ToString turns that into an empty string.
        /// </summary>
        private string GetQuantHomeValueByWindowsAPI(string keyPath, string value, RegistryCallOptions regCalOpt)
        {
            string funcName = "PelriBex.OpenRegistryByWindowsAPI";
            int traceMask = 3;

            TraceMe.Entry(traceMask, funcName);

            try
            {
                string returnValue = string.Empty;

                if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(value))
                {
                    return returnValue;
                }

                // The existence check honours regCalOpt, while the reads below always use the API
                // route with explicit view flags.
                if (false == IsRegistryKeyExistEx(keyPath, regCalOpt))
                {
                    return returnValue;
                }

                IntPtr HKey;
                if (0 == RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, (KEY_READ | KEY_WOW64_64KEY), out HKey))
                {
                    returnValue = Convert.ToString(this.RegQueryValue(HKey, value));
                    RegCloseKey(HKey);

                    if (!string.IsNullOrEmpty(returnValue))
                    {
                        return returnValue;
                    }
                }

                if (0 == RegOpenKeyEx(HKEY_LOCAL_MACHINE, keyPath, 0, (KEY_READ | KEY_WOW64_32KEY), out HKey))
                {
                    returnValue = Convert.ToString(this.RegQueryValue(HKey, value));
                    RegCloseKey(HKey);

                    if (!string.IsNullOrEmpty(returnValue))
                    {
                        return returnValue;
                    }
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceMask, funcName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(traceMask, funcName);
            }
        }

        /// <summary>
        /// Opens an HKEY_LOCAL_MACHINE subkey read-only through Microsoft.Win32 and hands it back
        /// through regKey, which is null when the key does not exist. The caller must close a
        /// non-null key.
        /// </summary>
        private void OpenRegistryByMicrosoftWin32(string keyPath, ref RegistryKey regKey)
        {
            TraceMe.Entry(3, "PelriBex.OpenRegistryByMicrosoftWin32");

            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(keyPath);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "PelriBex.OpenRegistryByMicrosoftWin32", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PelriBex.OpenRegistryByMicrosoftWin32");
            }
        }

        /// <summary>
        /// Creates application keys XML file if it does not exists already.
        /// </summary>
        /// <param name="appKeysFile">The file path of the application keys file to create.</param>
        private void CreateKeysXml(string appKeysFile)
        {
            TraceMe.Entry(3, "PelriBex.CreateKeysXml");

            XmlTextWriter tw = null;

            try
            {
                // Creates the file, or overwrites an existing one, with a UTF-8 document holding
                // only an empty Application_Keys element. It is called both for a new file and to
                // replace one that could not be parsed.
                tw = new XmlTextWriter(appKeysFile, System.Text.Encoding.UTF8);
                tw.WriteStartElement("Application_Keys");
                tw.WriteEndElement();
                tw.Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.CreateKeysXml", ex);
                throw;
            }
            finally { TraceMe.Exit(3, "PelriBex.CreateKeysXml"); }
        }

        /// <summary>
        /// Sets a single node with the Key and Value.
        /// </summary>
        /// <param name="xmlDoc">The XmlDocument instance.</param>
        /// <param name="parentNode">The parent node under which new node should be added.</param>
        /// <param name="sKey">The Key.</param>
        /// <param name="sValue">The Value.</param>
        private void SetNode(ref XmlDocument xmlDoc, ref XmlNode parentNode, String sKey, String sValue)
        {
            TraceMe.Entry(3, "PelriBex.SetNode");
            bool bExist = false;

            try
            {
                // Updates or adds by name. The first Key whose Name matches ignoring case has its
                // Value text replaced, and the stored Name spelling is kept. Otherwise a new Key
                // with Name and Value children is appended after the existing ones.
                XmlNodeList nodeList = parentNode.SelectNodes("Key");

                foreach (XmlNode node in nodeList)
                {
                    if (String.Compare(sKey, node.SelectSingleNode("Name").InnerText, true) == 0)
                    {
                        node.SelectSingleNode("Value").InnerText = sValue;
                        bExist = true;
                        break;
                    }
                }

                if (!bExist)
                {
                    XmlNode nodeKey;

                    // CreateNode with a null namespace makes unqualified elements, matching the
                    // names that the read paths select with Key, Name and Value.
                    nodeKey = parentNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Key", null));
                    nodeKey.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Name", null)).InnerText = sKey;
                    nodeKey.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "Value", null)).InnerText = sValue;
                }
            }

            catch (Exception ex)
            {
                TraceMe.TraceException(3, "PelriBex.SetNode", ex);
                throw;
            }
            finally { TraceMe.Exit(3, "PelriBex.SetNode"); }
        }
        #endregion
        #endregion
    }
}
