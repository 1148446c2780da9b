using System;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Overview - Provides utility methods for accessing the MassHunter Workstation registry entries.
    /// </summary>
    public class MSEnvironment
    {
        private const string ALPHABET_UPPER = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private const string MASSHUNTERREGKEY = @"SOFTWARE\Agilent\MassHunter\Workstation\";

        /// <summary>
        /// Scan segments per time segment.
        /// </summary>
        public const int SCANSEGMENTS_PER_TIMESEGMENT = 200;

        /// <summary>
        /// Minimum dwell time in ms.
        /// </summary>
        public const int MINIMUM_DWELL_TIME = 2;//ms.

        /// <summary>
        /// Mass resolution as time storage.
        /// </summary>
        public const double MASS_RESOLUTION = 0.05;

        /// <summary>
        /// String format for high time resolution.
        /// </summary>
        public const string TIME_FORMAT = "###0.##0";

        /// <summary>
        /// Path of QQQ Acq Data storage.
        /// </summary>
        public const string MSPATH_ACQDATA = "\\AcqData";//If changed, need to change QQQDeviceDriver.xml as well.

        // path of instr folder
        public const string MSPATH_INSTR = @"instr\";

        // path of instr folder
        public const string MSPATH_INSTR_DEF = @"instr\default\";

        public const string XML_QQQMETHOD = @"\192_1.xml";           // Samples\B\DA.b\AcqMethod.xml
        public const string XML_QUANTREPORT = @"\report.results.xml";        // Quant.b\07-Dec-11_15-09-24\report.results.xml
        public const string XML_QUANTMETHOD = @"\updatedmrm.quantmethod.xml";         // Quant.b\Data_Analysis-B.quantmethod\updatedmrm.quantmethod.xml

        public const string QQQ_DEVICEDRIVER_XML = "qqqdevicedriver.xml";
        public const string QQQ_CALIBRATION_XML = "Calibration.xml";

        /// <summary>
        /// Packs a release into one comparable int: letter index in bits 24 and up, version from
        /// bit 10, subVersion in the low bits. "B.3.5" gives (1&lt;&lt;24)+(3&lt;&lt;10)+5 =
        /// 16780293. Only the first character counts, and a non-letter counts as 0.
        /// </summary>
        public static int VersionLongValue( string c, int version, int subVersion )
        {
            c = c.ToUpper();
            int latter = 0;

            if (c[0] >= 'A' && c[0] <= 'Z')
            {
                latter = c[0] - 'A';
            }
            // subVersion must stay below 1024 and version below 16384, or the fields overlap and
            // ordering between releases breaks.
            return (latter << 24) + (version << 10)  + subVersion;
        }

        /// <summary>
        /// Build goes in the high 16 bits and subBuild in the low 16, so 7.2 gives 458754. subBuild
        /// above 65535 spills into the build part.
        /// </summary>
        public static int BuildLongValue( int Build, int subBuild )
        {
            return (Build << 16)  + subBuild;
        }

        /// <summary>
        /// Tries the 64-bit registry view first and falls back to the 32-bit view when the value is
        /// absent there. Any exception gives an empty string.
        /// </summary>
        private static  string getRegString(string productKey, string valueKey)
        {
            try
            {
                string regString = RegistryWOW6432.GetRegKey64   (RegHive.HKEY_LOCAL_MACHINE, MASSHUNTERREGKEY + productKey, valueKey);
                if (regString == null)
                {
                    regString = RegistryWOW6432.GetRegKey32   (RegHive.HKEY_LOCAL_MACHINE, MASSHUNTERREGKEY + productKey, valueKey);
                }

                return regString;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An absent value gives 0 through Convert.ToInt32(null), and unparsable text or an
        /// exception gives 0 as well, so callers treat 0 as not installed.
        /// </summary>
        private static int getRegInt(string productKey, string valueKey)
        {
            try
            {
                string regString = RegistryWOW6432.GetRegKey64   (RegHive.HKEY_LOCAL_MACHINE, MASSHUNTERREGKEY + productKey, valueKey);
                if (regString == null)
                {
                    regString = RegistryWOW6432.GetRegKey32   (RegHive.HKEY_LOCAL_MACHINE, MASSHUNTERREGKEY + productKey, valueKey);
                }

                return  System.Convert.ToInt32 (regString);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Overview - Gets the value of the MassHunter Workstation CustomerHome registry entry.
        /// </summary>
        public static string CustomerHome
        {
            // Read from the parent MassHunter key, not the Workstation key. Callers append
            // "instr\" and "temp\" directly, so the stored path has to end with a separator.
            get
            {
                try
                {
                    string regString = RegistryWOW6432.GetRegKey64  (RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Agilent\MassHunter", "CustomerHome");
                    if (regString == null)
                    {
                        regString = RegistryWOW6432.GetRegKey32 (RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Agilent\MassHunter", "CustomerHome");
                    }

                    return regString;
                }
                catch
                {
                    return "";
                }
            }
        }

        // Qual
        /// <summary>
        /// Overview - Gets whether Qual is installed from the registry.
        /// </summary>
        public static bool IsQualInstalled
        {
            get
            {
                return (getRegInt( "Qual", "Setup") > 0);
            }
        }

        /// <summary>
        /// Overview - Gets the value of the MassHunter Workstation Qual Home registry entry.
        /// </summary>
        public static string QualHome
        {
            get
            {
                return getRegString("Qual", "Home");
            }
        }

        // Quant
        /// <summary>
        /// Overview - Gets whether Quant is installed from the registry.
        /// </summary>
        public static bool IsQuantInstalled
        {
            get
            {
                return (getRegInt( "Quant", "Setup") > 0);
            }
        }

        /// <summary>
        /// Overview - Gets the value of the MassHunter Workstation Quant Home registry entry.
        /// </summary>
        public static string QuantHome
        {
            get
            {           
                return getRegString( "Quant", "Home");
            }
        }

        /// <summary>
        /// Overview - Gets the version of the Quant in string format.
        /// </summary>
        public static string QuantVersionString
        {
            get
            {
                return getRegString( @"Quant\Version", "Release");
            }
        }

        public static string QuantBuildString
        {
            get
            {
                return getRegString( @"Quant\Version", "Build");
            }
        }

        public static int QuantVersion
        {
            get
            {
                try
                {
                    string version = getRegString(@"Quant\Version", "Release");
                    // A missing value makes ToUpper throw here. The catch below then falls through
                    // to the installed check.
                    version = version.ToUpper();
                    string[] elementsRelease = version.Split('.');
                    // Only a three-part "Letter.major.minor" release is parsed. Any other shape
                    // falls through to the fallback below.
                    if (elementsRelease.Length == 3)
                    {
                        return VersionLongValue(elementsRelease[0], Convert.ToInt32(elementsRelease[1]), Convert.ToInt32(elementsRelease[2]));
                    }
                }
                catch
                {
                }
                // An installed Quant with an unreadable version reports int.MaxValue, so any
                // minimum version check passes. 0 means not installed.
                if (IsQuantInstalled)
                {
                    return int.MaxValue;
                }
                return 0;
            }
        }

        public static int QuantBuild
        {
            get
            {
                try
                {
                    string version = getRegString( @"Quant\Version", "Build");
                    version = version.ToUpper();

                    // Strips leading and trailing letters so a build tagged with letters still
                    // parses as numbers.
                    version = version.TrimStart(ALPHABET_UPPER.ToCharArray());
                    version = version.TrimEnd(ALPHABET_UPPER.ToCharArray());

                    string[] elementsBuild = version.Split('.');
                    switch (elementsBuild.Length)
                    {
                        case 1:
                            return BuildLongValue(Convert.ToInt32(elementsBuild[0]), 0);
                        case 2:
                            return BuildLongValue(Convert.ToInt32(elementsBuild[0]), Convert.ToInt32(elementsBuild[1]));
                        // For a four-part build, only the last two parts are used as build and
                        // subBuild. Three parts, or more than four, fall through to the fallback.
                        case 4:
                            return BuildLongValue(Convert.ToInt32(elementsBuild[2]), Convert.ToInt32(elementsBuild[3]));
                    }
                }
                catch
                {
                }
                if (IsQuantInstalled)
                {
                    return int.MaxValue;
                }
                return 0;
            }
        }

        /// <summary>
        /// Overview - Gets if acquisition is installed from the registry.
        /// </summary>
        public static bool IsAcqInstalled
        {
            get
            {
                return (getRegInt( "Acq", "Setup") > 0);
            }
        }

        /// <summary>
        /// Overview - Gets the value of the MassHunter Workstation Acq Home registry entry.
        /// </summary>
        public static string AcqHome
        {
            get
            {
                return getRegString( "Acq", "Home");
            }
        }
        /// <summary>
        /// Overview - Gets the value of the MassHunter Workstation Acq MSDevice registry entry.
        /// </summary>
        public static string AcqMSDevice
        {
            get
            {
                return getRegString( "Acq", "ConfiguredMSDevice");
            }
        }

        // for Instrument Device Information XML Path
        public static string GetDeviceInfoFilePath()
        {
            // Stays empty if CustomerHome, the driver file or the node is missing. An absent
            // deviceInfoFile node throws on InnerText, and that is caught here too.
            string strFilePath = string.Empty;
            try
            {
                string strEnvironmentXML = MSEnvironment.CustomerHome + @"instr\default\" + @"qqqdevicedriver.xml";

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(strEnvironmentXML);
                XmlNode xmlNode = xmldoc.SelectSingleNode(@"//QQQDeviceDriver/deviceInfoFile");
                strFilePath = MSEnvironment.CustomerHome + MSEnvironment.MSPATH_INSTR_DEF + xmlNode.InnerText;
            }
            catch { }
            return strFilePath;
        }

        public static string GetHWParamFilePath()
        {
            string strFilePath = string.Empty;
            try
            {
                string strEnvironmentXML = MSEnvironment.CustomerHome + @"instr\default\" + @"qqqdevicedriver.xml";

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(strEnvironmentXML);
                XmlNode xmlNode = xmldoc.SelectSingleNode(@"//QQQDeviceDriver/hwParamFile");
                // An absent hwParamFile node leaves the result empty.
                if (xmlNode != null)
                {
                    strFilePath = MSEnvironment.CustomerHome + MSEnvironment.MSPATH_INSTR_DEF + xmlNode.InnerText;
                }
            }
            catch { }
            return strFilePath;
        }


    }
}
