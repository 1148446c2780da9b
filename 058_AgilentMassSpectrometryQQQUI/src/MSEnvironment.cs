/*
 * Reads product installation facts from the local-machine registry and file paths from the
 * instrument device-driver XML. MSEnvironment does the work in static members: each property
 * re-reads the registry on every access through getRegString or getRegInt, which turn failures
 * into an empty string or 0 instead of exceptions. The Quant release and build strings are parsed
 * and packed into comparable integers by VersionLongValue and BuildLongValue, with a fallback when
 * parsing fails. MSEnvironmentObject exposes the same values through IEnvironment by forwarding
 * each member to the matching static property.
 */
using System;
using System.Xml;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// Holds no state; each getter calls the static property, so every access reads the registry
    /// afresh.
    /// </summary>
    class MSEnvironmentObject :IEnvironment
    {
        #region IEnvironment Members

        public bool IsQualInstalled
        {
            get { return MSEnvironment.IsQualInstalled; }
        }

        public string QualHome
        {
            get { return MSEnvironment.QualHome; }
        }

        public bool IsQuantInstalled
        {
            get { return MSEnvironment.IsQuantInstalled; }
        }

        public string QuantHome
        {
            get { return MSEnvironment.QuantHome; }
        }

        public string CustomerHome
        {
            get { return MSEnvironment.CustomerHome; }
        }

        public bool IsAcqInstalled
        {
            get { return MSEnvironment.IsAcqInstalled; }
        }

        public string AcqHome
        {
            get { return MSEnvironment.AcqHome; }
        }

        public string AcqMSDevice
        {
            get { return MSEnvironment.AcqMSDevice; }
        }

        public int QuantVersion
        {
            get { return MSEnvironment.QuantVersion; }
        }

        public int QuantBuild
        {
            get { return MSEnvironment.QuantBuild; }
        }

        public string QuantVersionString
        {
            get { return MSEnvironment.QuantVersionString; }
        }

        public string QuantBuildString
        {
            get { return MSEnvironment.QuantBuildString; }
        }

        #endregion
    }

    /// <summary>
    /// MSEnvironment
    /// contains the definition of the constants
    /// needed to the MRM methods
    /// </summary>

    class MSEnvironment
    {
        /// <summary>
        /// Packs a release into one int: the letter's offset from 'A' in bits 24 and up, version
        /// from bit 10, subVersion in the low 10 bits. Only the first character of c counts,
        /// lowercase is uppercased first, and a non-letter gives 0. Example: ("B", 3, 1) gives (1
        /// &lt;&lt; 24) + (3 &lt;&lt; 10) + 1 = 16780289. Fields stay apart only while subVersion
        /// is below 1024 and version below 16384; an empty c throws IndexOutOfRangeException.
        /// </summary>
        public static int VersionLongValue(string c, int version, int subVersion)
        {
            c = c.ToUpper();
            int ver = 0;
            if (c[0] >= 'A' && c[0] <= 'Z')
            {
                ver = c[0] - 'A';
            }
            return (ver << 24) + (version << 10) + subVersion;
        }

        /// <summary>
        /// Build goes in the high 16 bits and subBuild in the low 16, so (712, 3) gives 712 × 65536
        /// + 3 = 46661635; subBuild must stay below 65536 for values to order correctly.
        /// </summary>
        public static int BuildLongValue(int Build, int subBuild)
        {
            return (Build << 16) + subBuild;
        }

        /// <summary>
        /// QuantBuild trims these from both ends of the build string after uppercasing it, so
        /// lowercase letters are trimmed too.
        /// </summary>
        private const string ALPHABET_UPPER = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string MASSHUNTERREGKEY = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\";
        public const int SCANSEGMENTS_PER_TIMESEGMENT = 200;
        public const int MINIMUM_DWELL_TIME = 2;        /* in milliseconds */
        public const double MASS_RESOLUTION = 0.05;     /* in Daltons */
        public const string TIME_FORMAT = "###0.##0";   /* minute format string */
        /// <summary>
        /// The XML_ names and MSPATH_ACQDATA begin with a backslash, to be appended to a folder
        /// path that lacks one, while the MSPATH_INSTR paths end with one and are appended to
        /// CustomerHome.
        /// </summary>
        public const string MSPATH_ACQDATA = "\\AcqData";
        public const string MSPATH_INSTR = "instr\\";
        public const string MSPATH_INSTR_DEF = "instr\\default\\";
        public const string XML_QQQMETHOD = "\\192_1.xml";
        public const string XML_QUANTREPORT = "\\report.results.xml";
        public const string XML_QUANTMETHOD = "\\updatedmrm.quantmethod.xml";
        /// <summary>
        /// A bare file name; both path lookups below join it to CustomerHome and MSPATH_INSTR_DEF.
        /// </summary>
        public const string QQQ_DEVICEDRIVER_XML = "qqqdevicedriver.xml";
        public const string QQQ_CALIBRATION_XML = "Calibration.xml";
        
		/// <summary>
        /// get a string registry value
        /// </summary>
        private static String getRegString(String productKey,String valueKey)
        {
            // A missing key makes OpenSubKey return null, and calling GetValue on it throws, so
            // the catch returns the empty string; a non-string value also throws on the cast. A
            // missing value under an existing key does not throw: GetValue returns null and null
            // is returned.
            try
            {
                Microsoft.Win32.RegistryKey regKey =
                             Microsoft.Win32.Registry.LocalMachine.OpenSubKey
                             (MASSHUNTERREGKEY + productKey);
                return (String)regKey.GetValue(valueKey);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// get a int registry value
        /// </summary>       
        private static int getRegInt(String productKey,String valueKey)
        {
            // Unboxing a missing value or one not stored as a 32-bit integer throws, so these
            // cases and a missing key all give 0; the Is...Installed properties are therefore true
            // only for a positive integer Setup value.
            try
            {
                Microsoft.Win32.RegistryKey regKey =
                             Microsoft.Win32.Registry.LocalMachine.OpenSubKey
                             (MASSHUNTERREGKEY + productKey);
                return (int)regKey.GetValue(valueKey);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// get Customer Home
        /// </summary>
        public static String CustomerHome
        {
            get
            {
                // Read from the parent key rather than the per-product path the helpers use, with
                // the same empty string on a missing key and null on a missing value. Callers
                // append MSPATH_INSTR_DEF directly, so joined paths are only correct when the
                // stored value ends with a separator.
                try
                {
                    Microsoft.Win32.RegistryKey regKey =
                             Microsoft.Win32.Registry.LocalMachine.OpenSubKey
                             ("SOFTWARE\\Agilent\\MassHunter");
                    return (String)regKey.GetValue("CustomerHome");
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
       
        /// <summary>
        /// IsQualInstalled
        /// </summary>
        public static bool IsQualInstalled
        {
            get
            {
                return (MSEnvironment.getRegInt("Qual","Setup") > 0);
            }
        }

        /// <summary>
        /// QualHome
        /// </summary>
        public static String QualHome
        {
            get
            {
                return MSEnvironment.getRegString("Qual","Home");
            }
        }

       /// <summary>
        /// IsQuantInstalled
        /// </summary>
        public static bool IsQuantInstalled
        {
            get
            {
                return (MSEnvironment.getRegInt("Quant", "Setup") > 0);
            }
        }

        /// <summary>
        /// QuantHome
        /// </summary>
        public static String QuantHome
        {
            get
            {
                return MSEnvironment.getRegString("Quant", "Home");
            }
        }
        
        /// <summary>
        /// get Quant Version String
        /// </summary>
        public static String QuantVersionString
        {
            get
            {
                return getRegString("Quant\\Version", "Release");
            }
        }
         
        /// <summary>
        /// get quant build string
        /// </summary>
        public static string QuantBuildString
        {
            get
            {
                return getRegString("Quant\\Version", "Build");
            }
        }
               
        /// <summary>
        /// Get Quant Version Value
        /// </summary>
        public static int QuantVersion
        {
            get
            {
                // Expects three dot-separated parts: "B.03.01" becomes VersionLongValue("B", 3, 1)
                // = 16780289. An empty value splits into one part, a null one throws on ToUpper,
                // and a non-numeric part throws in Convert; all of these reach the fallback below.
                try
                {
                    String version = getRegString("Quant\\Version", 
                                                    "Release");
                    
                    version = version.ToUpper();
                    String[] versionElements=version.Split(new Char[] { '.' });
                    if (versionElements.Length == 3)
                    {
                        return VersionLongValue(versionElements[0],
                                                System.Convert.ToInt32(versionElements[1]),
                                                System.Convert.ToInt32(versionElements[2]));
                    }
                }
                catch (Exception)
                {
                }
                //return a big value if it is installed
                if (MSEnvironment.IsQuantInstalled == true)
                {
                    // An installed copy whose release cannot be parsed reports Int32.MaxValue,
                    // above every packed version; 0 means not installed.
                    return Int32.MaxValue;
                }
                return 0;
            }
        }

        /// <summary>
        /// get quant build value
        /// </summary>
        public static int QuantBuild
        {
            get
            {
                try
                {
                    String version = getRegString("Quant\\Version", "Build");
                    version = version.ToUpper();
                    version = version.TrimStart(ALPHABET_UPPER.ToCharArray());
                    version = version.TrimEnd(ALPHABET_UPPER.ToCharArray());
                    String[] versionElements = version.Split(new Char[] { '.' });
                    if (versionElements.Length == 1)
                    {
                        return BuildLongValue(System.Convert.ToInt32(versionElements[0]),
                                                0);
                    }
                    else if (versionElements.Length == 2)
                    {
                        return BuildLongValue(System.Convert.ToInt32(versionElements[0]),
                                                System.Convert.ToInt32(versionElements[1]));
                    }
                    else if (versionElements.Length == 4)
                    {
                        return BuildLongValue(System.Convert.ToInt32(versionElements[2]),
                                                System.Convert.ToInt32(versionElements[3]));
                    }

                }
                catch (Exception)
                {
                }
                //return a big value if it is installed
                if (IsQuantInstalled == true)
                {
                    // Same fallback as QuantVersion: Int32.MaxValue when installed, otherwise 0.
                    return Int32.MaxValue;
                }
                return 0;
            }
        }


        /// <summary>
        /// IsAcqInstalled
        /// </summary>
        public static bool IsAcqInstalled
        {
            get
            {
                return (MSEnvironment.getRegInt("Acq","Setup") > 0);
            }
        }

        /// <summary>
        /// AcqHome
        /// </summary>
        public static String AcqHome
        {
            get
            {
                return MSEnvironment.getRegString("Acq","Home");
            }
        }

        /// <summary>
        /// AcqMSDevice
        /// </summary>
        public static String AcqMSDevice
        {
            get
            {
                return getRegString("Acq", "ConfiguredMSDevice");
            }
        }

        /// <summary>
        /// GetDeviceInfoFilePath
        /// </summary>
        /// <returns></returns>
        public static String GetDeviceInfoFilePath()
        {          
            // Loads the device-driver XML from the default instrument folder and joins the
            // deviceInfoFile element's text to that same folder. A missing or malformed file, or a
            // missing element (dNode is then null and reading InnerText throws), ends in the catch
            // and returns the empty string.
            string sDeviceInfo = string.Empty;
            try
            {
                string deviceDriverPath = MSEnvironment.CustomerHome + MSPATH_INSTR_DEF + QQQ_DEVICEDRIVER_XML;

                XmlDocument ddDoc = new XmlDocument();
                ddDoc.Load(deviceDriverPath);

                // find the device info file from the node
                XmlNode dNode = ddDoc.SelectSingleNode("//QQQDeviceDriver/deviceInfoFile");

                sDeviceInfo = MSEnvironment.CustomerHome + MSEnvironment.MSPATH_INSTR_DEF + dNode.InnerText;
            }
            catch (Exception)
            {
            }
            return sDeviceInfo;
        }
        public static String GetHWParamFilePath()
        {
            // Same lookup for hwParamFile, but a missing element is tested explicitly rather than
            // caught; in every failing case the result is the empty string.
            string sHWParam = string.Empty;
            try
            {
                string deviceDriverPath = MSEnvironment.CustomerHome + MSPATH_INSTR_DEF + QQQ_DEVICEDRIVER_XML;

                XmlDocument ddDoc = new XmlDocument();
                ddDoc.Load(deviceDriverPath);

                // find the hardware parameter file from the node
                XmlNode hwNode = ddDoc.SelectSingleNode("//QQQDeviceDriver/hwParamFile");
                if (hwNode != null)
                    sHWParam = MSEnvironment.CustomerHome + MSEnvironment.MSPATH_INSTR_DEF + hwNode.InnerText;
            }
            catch (Exception)
            {
            }
            return sHWParam;
        }

    }
}
