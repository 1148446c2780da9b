/*
 * Resolves the folders and file paths of the instrument configuration and the device catalog XML
 * files, and reads a catalog file into an object. Each path starts from one of two registry values
 * under LocalMachine. The path builders join that root with one of the fixed relative folder and
 * file names. InstrConfig.Save reads the same names through the read-only properties, so writing
 * and reading agree on the location. Registry failures are traced and rethrown, while a failed
 * catalog read is traced and becomes null.
 */
using System;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    [ComVisibleAttribute(false)]
    public class ConfigHelper
    {
        /// <summary>
        /// Relative folder under the registry-supplied root; the trailing backslash keeps it a
        /// folder when a file name is combined onto it.
        /// </summary>
        private const string m_sConfigXMLDir = "instr\\default\\";
        private const string m_AllDeviceXMLDir = "Configuration\\System\\";
        private const string m_AutoConfigXML = "InstrConfig.xml";
        private const string m_sRCDeviceXML = "AllRCDeviceModuleTypes.xml";
        private const string m_sSCICDeviceXML = "AllSCICDeviceTypes.xml";
        /// <summary>
        /// Returns the CustomerHome string of the key, or null when the key is missing or the value
        /// is absent; a failed open or a non-string value is traced and rethrown.
        /// </summary>
        public static string GetRootDeviceXMLDir()
        {
            // We need to retrieve this from the registry
            const string FUNC_NAME = "ConfigHelper:GetRootDeviceXMLDir";
            TraceMe.Entry((int)TraceTag.tagConfigAcqInit, FUNC_NAME);

            try
            {

                using (RegistryKey rkey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\MassHunter"))
                {
                    if (rkey1 != null)
                    {
                        string sValue = (string)rkey1.GetValue("CustomerHome");

                        return sValue;
                    }
                    else
                    {
                        TraceMe.TracePrint((int)TraceTag.clientTracing, FUNC_NAME, "can't open customer home registry key");
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TraceTag.clientTracing, FUNC_NAME, ex.Message);
                throw;

            }
            finally
            {
                // Runs on every path, including the return inside the using block, so each Entry
                // trace has a matching Exit.
                TraceMe.Exit((int)TraceTag.tagConfigAcqInit, FUNC_NAME);
            }
                        
            // Reached only when the key could not be opened; Path.Combine in
            // GetDefaultInstrConfigXml then throws ArgumentNullException on this null.
            return null;


        }
        /// <summary>
        /// Same pattern as GetRootDeviceXMLDir, but reads the Home value of the acquisition subkey,
        /// the root for the device catalog files rather than the instrument configuration.
        /// </summary>
        public static string GetAllDeviceXMLDir()
        {
            const string FUNC_NAME = "ConfigHelper:GetAllDeviceXMLDir";
            TraceMe.Entry((int)TraceTag.tagConfigAcqInit, FUNC_NAME);

            try
            {
                using (RegistryKey rkey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\MassHunter\Workstation\Acq"))
                {
                    if (rkey1 != null)
                    {
                        string sValue = (string)rkey1.GetValue("Home");

                        return sValue;
                    }
                    else
                    {
                        TraceMe.TracePrint((int)TraceTag.clientTracing, FUNC_NAME, "can't open Acq registry key");
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TraceTag.clientTracing, FUNC_NAME, ex.Message);
                throw;

            }
            finally
            {
                TraceMe.Exit((int)TraceTag.tagConfigAcqInit, FUNC_NAME);
            }

            return null;
        }

        /// <summary>
        /// The flag picks the target type: true deserializes InstrTypes, false AllSCICDeviceTypes,
        /// so the caller casts the result to the matching type.
        /// </summary>
        public static object xmlToDevieObj(string sXmlPath, bool bIsRCDevice)
        {
            const string FUNC_NAME = "ConfigHelper:xmlToDevieObj";
            TraceMe.Entry((int)TraceTag.tagConfigAcqInit, FUNC_NAME); 
            try
            {
                using (StreamReader reader = new StreamReader(sXmlPath))
                {
                    //create the serializer
                    Type oType = bIsRCDevice ? typeof(InstrTypes) : typeof(AllSCICDeviceTypes);
                    XmlSerializer serializer = new XmlSerializer(oType);
                    return serializer.Deserialize(reader);
                    
                }
            }
            catch (Exception ex)
            {
                // Unlike the registry lookups, a missing file, malformed XML or a type mismatch is
                // only traced, and the method returns null, so callers must check for it.
                TraceMe.TracePrint((int)TraceTag.clientTracing, FUNC_NAME, ex.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceTag.tagConfigAcqInit, FUNC_NAME);
            }
            
            return null;
        }

        public static string GetAllRCDeviceXML()
        {
            // Example: with a Home value of D:\Acq the result is
            // D:\Acq\Configuration\System\AllRCDeviceModuleTypes.xml; a missing key makes
            // Path.Combine throw on the null root.
            return Path.Combine(Path.Combine(ConfigHelper.GetAllDeviceXMLDir(), m_AllDeviceXMLDir), m_sRCDeviceXML);
        }

        public static string GetAllSCICCDeviceXML()
        {
            return Path.Combine(Path.Combine(ConfigHelper.GetAllDeviceXMLDir(), m_AllDeviceXMLDir), m_sSCICDeviceXML);
        }
        
        // Config XML
        public static string GetDefaultInstrConfigXml()
        {
            // Built from the CustomerHome root, so the instrument configuration can live in a
            // different tree from the catalog files.
            return Path.Combine(Path.Combine(ConfigHelper.GetRootDeviceXMLDir(), m_sConfigXMLDir), m_AutoConfigXML);
        }

        #region Properties

        /// <summary>
        /// Returns the InstrConfig directory
        /// </summary>
        public static string ConfigXMLDir
        {
            // These getters expose the constants so InstrConfig.Save builds the same folder and
            // file name that GetDefaultInstrConfigXml returns.
            get
            {
                return m_sConfigXMLDir;
            }
        }
        /// <summary>
        /// Returns this directory of allRCDevice and allSCIC Device xml files.
        /// </summary>
        public static string AllDeviceXMLDir
        {
            get
            {
                return m_AllDeviceXMLDir;
            }
        }
        /// <summary>
        /// Returns the configuration xml.
        /// </summary>
        public static string AutoConfigXML
        {
            get
            {
                return m_AutoConfigXML;
            }
        }
        /// <summary>
        /// Returns Rapid control device xml file.
        /// </summary>
        public static string sRCDeviceXML
        {
            get
            {
                return m_sRCDeviceXML;
            }
        }
        /// <summary>
        /// Returns SCIC device xml file.
        /// </summary>
        public static string sSCICDeviceXML
        {
            get
            {
                return m_sSCICDeviceXML;
            }
        }
        #endregion //Properties

    }
}
