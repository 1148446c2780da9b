/*
 * Reads a device's configuration XML by building the path to a device image config file under the
 * acquisition home directory and asking a parser for that device's "ConfigXML" value. Each call is
 * traced on entry and exit, and any failure is traced and then rethrown.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// Reads driver configuration from file.
    /// </summary>
    public class RCControlGetConfig : IRCControlGetConfig
    {
        /// <summary>
        /// Replaced on every call, so it holds only the parser from the latest lookup.
        /// </summary>
        private DeviceImageConfigXMLParser m_DeviceImageConfigXMLParser;

        #region Constructor
        public RCControlGetConfig()
        {

        }
        #endregion

        #region IRCControlGetConfig Members

        public void GetConfigSettings(string deviceName, out string configXML)
        {
            try
            {
                TraceMe.Entry(5, "IRCControlGetConfig::GetConfigSettings");

                PelriBex.PelriBex systemHelperObj = new PelriBex.PelriBex();
                string acqHome = systemHelperObj.GetAcqHome();
                // The acquisition home is joined with no separator added, so it must end with one:
                // "C:\Acq\" gives "C:\Acq\Configuration\system\SCICDeviceImageConfig.xml".
                string deviceImageConfigXMLPath = String.Format(@"{0}Configuration\system\SCICDeviceImageConfig.xml", acqHome);
                m_DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(deviceImageConfigXMLPath, deviceName);
                configXML = m_DeviceImageConfigXMLParser.GetValue("ConfigXML");
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "IRCControlGetConfig::GetConfigSettings", e.Message);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so every entry trace gets a matching exit
                // trace.
                TraceMe.Exit(5, "IRCControlGetConfig::GetConfigSettings");
            }
        }

        #endregion
    }
}
