/*
 * Looks up a plug-in ID in XML configuration files under the customer home folder and returns its
 * ProgID, license key and assembly name through ref arguments. The first GetPlugInInfo call runs
 * Initialize, which asks a PelriBex helper for the customer home and MS technique.
 * GetPluginFolderName turns the technique into a folder name and sets m_bISMSConfigured. For QQQ,
 * QTOF or TOF, that technique's app_config.xml is searched first, and Default\core_config.xml is
 * read when it has no matching entry; for any other technique only the Default file is read.
 * Read_Plugin_Info scans the AppPlugIns children for the first PlugInName that matches, and every
 * failure is traced and rethrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using SyvaTiaTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using ISyvaTiaAppConfigMgr = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyAppConfigMgr;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.Properties;
using System.Security;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    /// <summary>
    /// 
    /// </summary>
    public class SyvaTiaAppConfigMgr : ISyvaTiaAppConfigMgr
    {
        #region Fields
        /// <summary>
        /// Full path of the file searched first. Initialize builds it from the customer home, the
        /// technique folder and a file name chosen by m_bISMSConfigured.
        /// </summary>
        private string m_AppConfigurationFile = string.Empty;
        private string m_CoreConfigurationFile = string.Empty;
        /// <summary>
        /// Set by GetPluginFolderName. Initialize reads it right after that call, so the two must
        /// stay in that order.
        /// </summary>
        private bool m_bISMSConfigured = false;
        /// <summary>
        /// Set only after both paths are built. If Initialize throws, it stays false and the next
        /// GetPlugInInfo call retries initialization.
        /// </summary>
        private bool m_bInitialized = false;
        #endregion Fields

        #region Constructor
        /// <summary/>
        public SyvaTiaAppConfigMgr()
        {
            SyvaTiaTrace.TraceMe.TR_SET_MODULE( "SysHelp" );
            string strFunctionName = "SyvaTiaAppConfigMgr..ctor";
            SyvaTiaTrace.TraceMe.Entry( TraceMe.Level1, strFunctionName );
            SyvaTiaTrace.TraceMe.Exit( TraceMe.Level1, strFunctionName );
        }

        #endregion Constructor

        #region Implements ISyvaTiaAppConfigMgr
        /// <summary>
        /// This function retrieves the plugin information from the configuration files
        /// </summary>
                
        public void GetPlugInInfo( string plugInID, ref string progID, ref string licenseKey, ref string assemblyName )
        {
            // Stays false unless the app config file has a matching entry. A false value sends the
            // lookup on to the core file.
            bool bSuccess = false;
            string strFunctionName = "SyvaTiaAppConfigMgr.GetPlugInInfo";
            SyvaTiaTrace.TraceMe.Entry( TraceMe.Level1, strFunctionName );

            try
            {
                // An empty ID is rejected before Initialize runs, so no configuration file is read
                // for it.
                if( string.IsNullOrEmpty( plugInID ) )
                {
                    throw new ArgumentException( Resources.AppConfigMgr_PluginIdNullOrEmpty, "PlugInID" );
                }
                
                // Initialization happens lazily. The helper is queried and the paths are built on
                // the first call only, and later calls reuse the cached paths.
                if( !m_bInitialized )
                {
                    Initialize();
                }

                // if it is MS application try to read the information from 
                // application config file
                if( m_bISMSConfigured )
                {
                    // A missing or malformed app_config.xml throws from here. That exception skips
                    // the core-file fallback below and reaches the catch block.
                    bSuccess = Read_Plugin_Info( m_AppConfigurationFile, plugInID, ref progID, ref licenseKey, ref assemblyName );
                }

                // if read too was unsuccessful then read from core_config file
                if( !bSuccess )
                {
                    // The return value is ignored. If the core file has no matching entry either,
                    // the ref arguments keep whatever values the caller passed in.
                    Read_Plugin_Info( m_CoreConfigurationFile, plugInID, ref progID, ref licenseKey, ref assemblyName );
                }

            }
            catch( Exception Ex )
            {
                SyvaTiaTrace.TraceMe.TraceException( TraceMe.Level1, strFunctionName, Ex );
                // The exception is rethrown after tracing, so callers see the original exception,
                // including SyvaTiaAppConfigMgrException and ArgumentException.
                throw;
            }
            finally
            {
                SyvaTiaTrace.TraceMe.Exit( TraceMe.Level1, strFunctionName );
            }
        }
        #endregion Implements ISyvaTiaAppConfigMgr

        #region Private functions
        /// <summary>
        /// Initialize the configuration manager
        /// </summary>
        private void Initialize()
        {
            string strFunctionName = "SyvaTiaAppConfigMgr.Initialize";
            SyvaTiaTrace.TraceMe.Entry( TraceMe.Level2, strFunctionName );

            try
            {
                // A new helper is created on each Initialize run. Its customer home and technique
                // results are used only to build the two paths.
                IPelriBex helper = new PelriBex();

                string strCustomerHome = helper.GetCustomerHome();

                // first try to read the app config file. If the app is an MS App and if the
                // application config file contains the plugin then we use the ProgId
                string strTechnique = GetPluginFolderName( helper );

                // Example: for customer home <home> and technique QTOF, this path becomes
                // <home>\Configuration\system\QTOF, and app_config.xml is added below.
                m_AppConfigurationFile = Path.Combine( strCustomerHome, @"Configuration\system\" );
                m_AppConfigurationFile = Path.Combine( m_AppConfigurationFile, strTechnique );
                
                // check whether the app is MS configured
                if( m_bISMSConfigured )
                {
                    m_AppConfigurationFile = Path.Combine( m_AppConfigurationFile, "app_config.xml" );
                }
                else
                {
                    // Reached only when the technique folder is "Default", so this path is the
                    // same file as m_CoreConfigurationFile. GetPlugInInfo then never reads it
                    // through this field.
                    m_AppConfigurationFile = Path.Combine( m_AppConfigurationFile, "core_config.xml" );
                }

                // build the core configuration file
                m_CoreConfigurationFile = Path.Combine( strCustomerHome, @"Configuration\system\" );
                // The core file always sits in the Default folder, whatever technique the helper
                // reports.
                m_CoreConfigurationFile = Path.Combine( m_CoreConfigurationFile, @"Default" );
                m_CoreConfigurationFile = Path.Combine( m_CoreConfigurationFile, "core_config.xml" );

                m_bInitialized = true;
            }
            catch( Exception Ex )
            {
                SyvaTiaTrace.TraceMe.TraceException( TraceMe.Level1, strFunctionName, Ex );
                throw;
            }
            finally
            {
                SyvaTiaTrace.TraceMe.Exit( TraceMe.Level1, strFunctionName );
            }
        }

        /// <summary>
        /// Get the plugin folder name based on the technique type
        /// </summary>
        /// <param name="helper"></param>
        /// <returns></returns>
        private string GetPluginFolderName( IPelriBex helper )
        {
            string strTechnique = string.Empty;
            string strFunctionName = "SyvaTiaAppConfigMgr.GetPluginFolderName";
            SyvaTiaTrace.TraceMe.Entry( TraceMe.Level3 , strFunctionName );

            try
            {
                // The helper's value is used as the folder name only when it is one of the three
                // MS techniques below.
                strTechnique = helper.GetMSTechnique();

                // the below is to handle xxTOF and XXX, where TOF (or) XXX is hardcoded
                if( ( string.Compare( strTechnique, "QQQ", true ) != 0 )
                    && ( string.Compare( strTechnique, "QTOF", true ) != 0 )
                    && ( string.Compare( strTechnique, "TOF", true ) != 0 ) )
                {
                    // Any other value falls back to "Default", including null, since
                    // string.Compare with null returns nonzero.
                    m_bISMSConfigured = false;
                    strTechnique = "Default";
                }
                else
                {
                    // The comparison ignores case, so "qtof" also lands here and keeps its own
                    // casing as the folder name.
                    m_bISMSConfigured = true;
                }
            }
            catch( Exception Ex )
            {
                SyvaTiaTrace.TraceMe.TraceException( TraceMe.Level1 , strFunctionName , Ex );
                throw;
            }
            finally
            {
                SyvaTiaTrace.TraceMe.Exit( TraceMe.Level1 , strFunctionName );
            }

            return strTechnique;
        }

        /// <summary>
        /// Returns true only when an entry matches and ends with a ProgID or AssemblyName, and
        /// false when no AppPlugIns child matches. It throws for a missing file, unparsable XML, a
        /// missing AppPlugIns node, or a match that lacks both values.
        /// </summary>
        private bool Read_Plugin_Info( string configurationFile, string plugInID,  ref string progID, ref string licenseKey, ref string assemblyName )
        {
            bool bSuccess = false;
            string strFunctionName = "SyvaTiaAppConfigMgr.Read_Plugin_Info";
            SyvaTiaTrace.TraceMe.Entry( TraceMe.Level2, strFunctionName );

            try
            {
                string strMessage;

                // Check for file availability
                if( !File.Exists( configurationFile ) )
                {
                    // A missing file is an error, not a false result.
                    strMessage = string.Format(  Resources.CONFIG_FILE_NOT_EXIST, configurationFile );
                    throw new SyvaTiaAppConfigMgrException( strMessage );
                }

                // Create the document object
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched while loading.
                doc.XmlResolver = null;

                try
                {
                    doc.Load( configurationFile );
                }
                catch( XmlException xmlEx )
                {
                    TraceMe.TraceError( TraceMe.Level1, strFunctionName, "App config file '{0}' is either corrupt or is not a valid application configuration XML.", configurationFile );
                    // The parse failure is wrapped, with the XmlException kept as the inner
                    // exception.
                    throw new SyvaTiaAppConfigMgrException( String.Format( Resources.AppConfigMgr_ConfigFileCorrupt, configurationFile ), xmlEx );
                }

                // "//" finds the first AppPlugIns element anywhere in the document, not only under
                // the root.
                XmlNode appPluginsNode = doc.SelectSingleNode( "//AppPlugIns" );

                // Check for existance
                if( appPluginsNode == null )
                {
                    TraceMe.TraceError( TraceMe.Level1, strFunctionName, "Requested plugin ID '{0}' could not be found as app config file '{1}' does not contain 'AppPlugIns' node.", plugInID, configurationFile );

                    strMessage = string.Format( Resources.AppConfigMgr_AppPluginsNodeNotFound, plugInID, configurationFile );
                    throw new SyvaTiaAppConfigMgrException( strMessage );
                }

                // Get all the child nodes
                XmlNodeList childNodes = appPluginsNode.ChildNodes;

                // ChildNodes also includes comment and text nodes. These have no PlugInName child,
                // so they are traced and skipped.
                foreach( XmlNode node in childNodes )
                {
                    XmlNode plugInNameNode = node.SelectSingleNode( "PlugInName" );
                    if( ( plugInNameNode == null ) || string.IsNullOrEmpty( plugInNameNode.InnerText ) )
                    {
                        TraceMe.TraceError( TraceMe.Level1, strFunctionName, "App config file '{0}' contains invalid plugin node which has either missing 'PlugInName' node or it does not have inner text. Ignoring this node.", configurationFile );
                        continue;
                    }

                    // Matching is ordinal and ignores case. The break below means only the first
                    // matching entry is used, and later duplicates are ignored.
                    if( string.Equals( plugInID, plugInNameNode.InnerText, StringComparison.OrdinalIgnoreCase ) )
                    {
                        // Get the child nodes and value
                        XmlNode childNode1 = node.SelectSingleNode( "ProgID" );
                        // A missing child node leaves that ref argument unchanged, while a present
                        // but empty node sets it to an empty string. The same holds for the two
                        // nodes below.
                        if( childNode1 != null )
                        {
                            progID = childNode1.InnerText;
                        }
                        else
                        {
                            TraceMe.TraceInfo( TraceMe.Level1, strFunctionName, "Plugin ID '{0}'; App config file '{1}' does not have 'ProgID' node.", plugInID, configurationFile );
                        }

                        XmlNode childNode2 = node.SelectSingleNode( "LicenseKey" );
                        if( childNode2 != null )
                        {
                            licenseKey = childNode2.InnerText;
                        }
                        else
                        {
                            TraceMe.TraceInfo( TraceMe.Level1, strFunctionName, "Plugin ID '{0}'; App config file '{1}' does not have 'LicenseKey' node.", plugInID, configurationFile );
                        }

                        XmlNode childNode3 = node.SelectSingleNode( "AssemblyName" );
                        if( childNode3 != null )
                        {
                            assemblyName = childNode3.InnerText;
                        }
                        else
                        {
                            TraceMe.TraceInfo( TraceMe.Level1, strFunctionName, "Plugin ID '{0}'; App config file '{1}' does not have 'AssemblyName' node.", plugInID, configurationFile );
                        }

                        // Validate if either ProgID or AssemblyName is available
                        if( string.IsNullOrEmpty( progID ) && string.IsNullOrEmpty( assemblyName ) )
                        {
                            // The check reads the ref values, so a value passed in by the caller
                            // can satisfy it when the node itself is missing.
                            TraceMe.TraceError( TraceMe.Level1, strFunctionName, "Plugin ID '{0}', App config file '{1}' does not have both 'AssemblyName' node and 'ProgID' node. It must contain one of these node.", plugInID, configurationFile );

                            strMessage = string.Format( Resources.AppConfigMgr_PluginNodeChildsMissing, plugInID, configurationFile );
                            throw new SyvaTiaAppConfigMgrException( strMessage );
                        }

                        bSuccess = true;
                        break;
                    }
                }

                // Still false here when no child's PlugInName matched plugInID.
                return bSuccess;
            }
            catch( Exception Ex )
            {
                SyvaTiaTrace.TraceMe.TraceException( TraceMe.Level1, strFunctionName, Ex );
                throw;
            }
            finally
            {
                SyvaTiaTrace.TraceMe.Exit( TraceMe.Level2, strFunctionName );
            }
        }
        #endregion private functions
    }
}
