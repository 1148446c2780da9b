/*
 * Loads an application configuration XML file into a typed ApplicationConfig dataset and exposes
 * the settings of one application entry to the rest of the program. Init must run first: it reads
 * the file, merges it into the typed dataset, finds the Application row for the given id, copies
 * its flags, help file path and supported pane, context and menu rows into fields, and only then
 * sets the initialized flag. Ten of the property getters call
 * CheckAndThrowNotInitializedException, so reading them before a successful Init throws instead of
 * returning defaults. AppInfo and GetMenu skip that check. An application name passed on the
 * command line as /Title="..." takes precedence over the name in the file.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Globalization;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.Text.RegularExpressions;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    /// <summary>
    /// AppConfigInfoProvide provide the properties and supporting methods for the application config info
    /// </summary>
    class AppConfigInfoProvider
    {
        /// <summary>
        /// The application config dataset
        /// </summary>
        private ApplicationConfig m_appConfigDS;

        /// <summary>
        /// An array of a safe pane id (Pane is the contents of a layout docking window)
        /// </summary>
        private ApplicationConfig.SupportedPaneRow[] m_supportedPanes;

        /// <summary>
        /// An array which contains the elements for describing the contexts supported by the application.
        /// Context is a predefined Layout of windows.
        /// </summary>
        private ApplicationConfig.SupportedContextRow[] m_supportedContexts;

        /// <summary>
        /// An array which contains the elements for describing the menus supported by the application.
        /// </summary>
        private ApplicationConfig.SupportedMenuRow[] m_supportedMenus;
        /// <summary>
        /// Application Info Row
        /// </summary>
        private ApplicationConfig.ApplicationRow m_appInfoRow;

        /// <summary>
        /// Specifies whether to initialize once
        /// </summary>
        private bool m_intialize = false;

        /// <summary>
        /// Application Name
        /// </summary>
        private string m_appName;

        /// <summary>
        /// Compliance supported
        /// </summary>
        private bool m_complianceSupported;

        /// <summary>
        /// Layout supported
        /// </summary>
        private bool m_layoutSupported;

        /// <summary>
        /// Toolbar supported
        /// </summary>
        private bool m_toolBarSupported;

        /// <summary>
        /// Menu bar supported
        /// </summary>
        private bool m_menuBarSupported;

        /// <summary>
        /// Context supported
        /// </summary>
        private bool m_contextSupported;

        /// <summary>
        /// Help file
        /// </summary>
        private string m_helpFile;
        /// <summary>
        /// System helper
        /// </summary>
        private IAgtVoySystemHelper m_sysHelper;


        #region Properties
        /// <summary>
        /// Property to get the application name
        /// </summary>
        public string AppName
        {
            get
            {
                // The method name tags the entry, exception and exit trace records so they can be
                // matched up in the trace output; every getter below follows the same pattern.
                string methodName = "AppConfigInfoProvider::get_AppName";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Throws unless Init completed successfully, so a caller never receives the
                    // unset null name by mistake.
                    CheckAndThrowNotInitializedException();
                    return m_appName;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    // A bare throw rethrows the original exception with its stack trace intact
                    // after it has been logged.
                    throw;
                }
                finally
                {
                    // Runs on both the return path and the exception path, so every traced entry
                    // gets a matching exit record; entry is logged at Info but exit at Trace.
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }

        /// <summary>
        /// Property to get whether compliance is supported by the application
        /// </summary>
        public bool ComplianceSupported
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_ComplianceSupported";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // After a successful Init, false means the config file either set false or
                    // omitted the attribute, because Init only assigns this field when the
                    // attribute is present.
                    CheckAndThrowNotInitializedException();
                    return m_complianceSupported;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }

        /// <summary>
        /// Property to get whether layout is supported by the application
        /// </summary>
        public bool LayoutSupported
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_LayoutSupported";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Same rule as the other flags: a missing LayoutSupported attribute leaves
                    // this false on a freshly constructed object.
                    CheckAndThrowNotInitializedException();
                    return m_layoutSupported;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get whether toolbar is supported by the application
        /// </summary>
        public bool ToolBarSupported
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_ToolBarSupported";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Comes from the ConsoleToolbarSupported attribute of the application row,
                    // defaulting to false when that attribute is absent.
                    CheckAndThrowNotInitializedException();
                    return m_toolBarSupported;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get whether menu bar is supported by the application
        /// </summary>
        public bool MenuBarSupported
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_MenuBarSupported";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Comes from the ConsoleMenusSupported attribute, so the property name and the
                    // config attribute name differ.
                    CheckAndThrowNotInitializedException();
                    return m_menuBarSupported;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get whether context is supported by the application
        /// </summary>
        public bool ContextSupported
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_ContextSupported";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Guarded like the others; false either from the file or from an absent
                    // ContextSupported attribute.
                    CheckAndThrowNotInitializedException();
                    return m_contextSupported;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get the help file name
        /// </summary>
        public string HelpFile
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_HelpFile";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // Returns the path as resolved in Init: the configured value with a leading
                    // placeholder substituted, or the system helper's default when the file gives
                    // no help file.
                    CheckAndThrowNotInitializedException();
                    return m_helpFile;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get the safe panes
        /// </summary>
        public ApplicationConfig.SupportedPaneRow[] SupportedPanes
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_SupportedPanes";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    // The stored array itself is returned, not a copy, so every caller shares the
                    // same array object and the same row objects.
                    CheckAndThrowNotInitializedException();
                    return m_supportedPanes;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get the safe contexts
        /// </summary>
        public ApplicationConfig.SupportedContextRow[] SupportedContexts
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_SupportedContexts";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    CheckAndThrowNotInitializedException();
                    // Holds the child context rows of the selected application row; the array can
                    // be empty when the file defines none.
                    return m_supportedContexts;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }
        /// <summary>
        /// Property to get the safe menus
        /// </summary>
        public ApplicationConfig.SupportedMenuRow[] SupportedMenus
        {
            get
            {
                string methodName = "AppConfigInfoProvider::get_SupportedMenus";
                TraceMe.Entry(TraceLevel.Info, methodName);

                try
                {
                    CheckAndThrowNotInitializedException();
                    // Holds the child menu rows of the selected application row; use GetMenu to
                    // look up a full menu row by id.
                    return m_supportedMenus;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevel.Trace, methodName, "Exception:- " + ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Trace, methodName);
                }
            }
        }

        /// <summary>
        /// Property to get the application info
        /// </summary>
        public ApplicationConfig.ApplicationRow AppInfo
        {
            get
            {
                // This getter is not guarded: it returns null before Init, and it also returns
                // null after Init failed because no row matched the application id.
                return m_appInfoRow;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the object with the file name
        /// </summary>
        /// <param name="path">Specifies the file path</param>
        /// <param name="appId">Specifies the application identifier</param>
        internal void Init(string path, string appId)
        {
            string methodName = "AppConfigInfoProvider::Init";
            TraceMe.Entry(TraceLevel.Info, methodName);

            try
            {
                // The system helper is created first because help file placeholder substitution
                // and the default help file below depend on it.
                m_sysHelper = new AgtVoySystemHelper();
                DataSet ds = new DataSet();
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With DTD processing prohibited, a file that contains a DOCTYPE makes the reader
                // throw an XmlException instead of processing it.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                // A null resolver stops the reader from fetching any external resource the file
                // refers to.
                readerSettings.XmlResolver = null;
                // The using block disposes the reader and closes the file even when ReadXml
                // throws.
                using (XmlReader reader = XmlReader.Create(path, readerSettings))
                {
                    ds.ReadXml(reader);
                }

                m_appConfigDS = new ApplicationConfig();
                // Merging into the typed dataset with MissingSchemaAction.Ignore keeps only the
                // tables and columns its schema defines; any extra elements in the file are
                // silently dropped.
                m_appConfigDS.Merge(ds, false, System.Data.MissingSchemaAction.Ignore);

                // Primary-key lookup on the Application table; it returns null when no row has
                // this id.
                ApplicationConfig.ApplicationRow appInfo = m_appConfigDS.Application.FindByApplicationId(appId);
                // The field is assigned before the null check, so a failed lookup leaves AppInfo
                // null.
                m_appInfoRow = appInfo;
                if (null == appInfo)
                {
                    // The error message has the requested application id formatted into it, and
                    // the catch block below clears the initialized flag.
                    throw new AgtVoyException(
                            new AgtVoyUserMessage(UserMessageType.Error, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            Resources.IDS_INVALID_APPCONFIG_FILE, appId)));
                }
                // The command-line title is tried first; the config file name is used only when no
                // title is passed.
                m_appName = GetAppNameFromCommandLine();

                //If the app name not pasesd via cmd line, take it from config file.
                if (string.IsNullOrEmpty(m_appName) && !appInfo.IsApplicationNameNull())
                {
                    m_appName = appInfo.ApplicationName;
                }

                // Each IsXxxNull check leaves its field at its current value when the attribute is
                // missing: false on a new object, or the previous value on a repeated Init.
                if (!appInfo.IsComplianceSupportedNull())
                {
                    m_complianceSupported = appInfo.ComplianceSupported;
                }

                if (!appInfo.IsContextSupportedNull())
                {
                    m_contextSupported = appInfo.ContextSupported;
                }
                if (!appInfo.IsHelpFileNull())
                {
                    m_helpFile = appInfo.HelpFile;
                    // Only a leading placeholder is expanded. For example,
                    // "[InstallHome]Help\app.chm" becomes the acquisition home returned by the
                    // helper followed by "Help\app.chm".
                    if (m_helpFile.StartsWith("[InstallHome]"))
                        m_helpFile = m_helpFile.Replace("[InstallHome]", m_sysHelper.GetAcqHome());

                    // The same substitution for the customer home; it is checked after the install
                    // home, using the value that step left.
                    if (m_helpFile.StartsWith("[CustomerHome]"))
                        m_helpFile = m_helpFile.Replace("[CustomerHome]", m_sysHelper.GetCustomerHome());
                }
                else if (string.IsNullOrEmpty(m_helpFile))
                {
                    // Reached only when the file has no HelpFile attribute and no earlier Init set
                    // one, so the helper's default acquisition help file is used.
                    m_helpFile = m_sysHelper.GetAcqHelpFile();
                }

                if (!appInfo.IsLayoutSupportedNull())
                {
                    m_layoutSupported = appInfo.LayoutSupported;
                }

                if (!appInfo.IsConsoleMenusSupportedNull())
                {
                    m_menuBarSupported = appInfo.ConsoleMenusSupported;
                }

                if (!appInfo.IsConsoleToolbarSupportedNull())
                {
                    m_toolBarSupported = appInfo.ConsoleToolbarSupported;
                }

                // The supported pane rows are the child rows of the selected application row,
                // reached through the dataset relation.
                ApplicationConfig.SupportedPaneRow[] rows = appInfo.GetSupportedPaneRows();
                m_supportedPanes = rows;

                ApplicationConfig.SupportedContextRow[] conRows = appInfo.GetSupportedContextRows();
                m_supportedContexts = conRows;

                ApplicationConfig.SupportedMenuRow[] outRows = appInfo.GetSupportedMenuRows();
                m_supportedMenus = outRows;
                // The flag is set last, so the guarded getters work only when every step above has
                // succeeded.
                m_intialize = true;
            }
            catch (Exception ex)
            {
                // Any failure clears the flag, so even an object that was initialized before
                // rejects the guarded getters after a failed re-Init, although fields assigned
                // before the failure keep their new values.
                m_intialize = false;
                TraceMe.TracePrint(TraceLevel.Info, methodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, methodName);
            }
        }
        /// <summary>
        /// Gets the menu by menu id
        /// </summary>
        /// <param name="menuId">Specifies the menu id</param>
        /// <returns>Returns menu object</returns>
        internal ApplicationConfig.MenuRow GetMenu(string menuId)
        {
            // There is no initialization check: before Init m_appConfigDS is null and this call
            // throws NullReferenceException. After Init it returns null for an unknown menu id.
            return m_appConfigDS.Menu.FindByMenuId(menuId);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Method to fetch the application name if it was passed as a command line argument.
        /// </summary>
        private static string GetAppNameFromCommandLine()
        {
            string methodName = "AppConfigInfoProvider.GetAppNameFromCommandLine";
            TraceMe.Entry(TraceLevel.Debug, methodName);
            try
            {
                // An empty or null command line means no title could have been passed.
                if (string.IsNullOrEmpty(Environment.CommandLine))
                {
                    return null; //command line empty
                }
                // The lookbehind requires the literal /Title=" and the lookahead a closing quote,
                // so only the text between the quotes matches, with no quote or line break inside
                // it; for example, app.exe /Title="LC Console" yields "LC Console".
                Regex r = new Regex(@"(?<=/Title=\"")[^\""\r\n]*(?=\"")");
                Match m = r.Match(Environment.CommandLine);
                // A zero-length match, as from /Title="", counts as no name, so the caller falls
                // back to the config file.
                if ((null == m) || (!m.Success) || (m.Length < 1))
                {
                    return null; //No app name passed in command line
                }
                // If the title appears more than once, only the first occurrence is used, because
                // Match returns the first match.
                return m.Value; //Return the app name
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, methodName);
            }
        }
        /// <summary>
        /// Checks the intialize flag and throws Not Initialized exception if the Init method
        /// is not called.
        /// </summary>
        private void CheckAndThrowNotInitializedException()
        {
            string methodName = "AppConfigInfoProvider::CheckAndThrowNotInitializedException";
            TraceMe.Entry(TraceLevel.Debug, methodName);
            try
            {
                // The flag is true only after an Init call that ran to the end without throwing.
                if (!m_intialize)
                {
                    // The exception carries a localized user message plus a numeric code, and the
                    // getters rethrow it unchanged to their callers.
                    throw new AgtVoyException(
                        new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_APPCONFIGINFO_PROVIDE_CLASS_NOT_INITIALIZED), -2147217503);
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, methodName);
            }
        }
        #endregion
    }
}
