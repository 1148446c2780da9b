/*
 * Keeps per-application console display flags and the last layout chosen for each context, and
 * persists them in an XML file under the customer home. Init seeds every context known to the
 * ContextManager with "Default.lyt". It then reads the file, whose values override those seeds,
 * and finally pushes the current context's layout back into the ContextManager. Reading creates or
 * rebuilds the file through SaveConsoleSettings when it is absent, malformed, or missing its root
 * or Version element. Saving rebuilds the whole file from the in-memory fields, so callers change
 * values through the properties or AddOrUpdateContextLayout and then call SaveConsoleSettings to
 * persist them.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    internal class ConsoleSettingsManager
    {
        #region Member Variables
        private string m_applicationID = string.Empty;
        /// <summary>
        /// Full path of AppSettings.xml. It stays empty until ReadApplicationSettingsFile builds it
        /// during Init, so SaveConsoleSettings depends on Init having run first.
        /// </summary>
        private string m_consoleSettingsFile = string.Empty;
        private AgtVoySystemHelper m_systemHelper;
        private ContextManager m_contextManager;
        private bool m_lockedMode;
        private bool m_lockPanes;
        private bool m_statusBar;
        private bool m_noEventMessages;
        /// <summary>
        /// Maps a context name to its layout file name. Keys come from ContextManager.ContextInfo,
        /// plus any extra context names found in the file's LastLayout entries.
        /// </summary>
        private Dictionary<string, string> m_lastContextLayouts;

        #endregion

        #region Callback Handlers

        #endregion

        #region Properties
        internal bool LockedMode
        {
            get { return m_lockedMode; }
            set { m_lockedMode = value; }
        }

        internal bool NoEventMessages
        {
            get { return m_noEventMessages; }
            set { m_noEventMessages = value; }
        }

        internal bool LockPanes
        {
            get { return m_lockPanes; }
            set { m_lockPanes = value; }
        }

        internal bool StatusBar
        {
            get { return m_statusBar; }
            set { m_statusBar = value; }        
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes made through it are written
        /// by the next SaveConsoleSettings.
        /// </summary>
        internal Dictionary<string, string> LastContextLayouts
        {
            get { return m_lastContextLayouts; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Expects the ContextManager to have ContextInfo and CurrentContext filled already, as
        /// LoadContextInformation does, because both are read here. The order matters: seed
        /// defaults, then read the file, then copy the resolved layout.
        /// </summary>
        internal void Init(string applicationId, ContextManager contextManager)
        {
            string sFcnName = "ConsoleSettingsManager::Init";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                m_applicationID = applicationId;
                m_contextManager = contextManager;

                m_systemHelper = new AgtVoySystemHelper();
                // Flags are reset before the file is read, so a setting missing from the file
                // keeps false. NoEventMessages is not reset here and keeps its current value.
                m_lockedMode = false;
                m_lockPanes = false;
                m_statusBar = false;
                

                // Seeds "Default.lyt" for every context so each name is a key before the file is
                // read. Context names must be unique, because Dictionary.Add throws on a repeated
                // key.
                m_lastContextLayouts = new Dictionary<string, string>();
                foreach (IAgtVoyContextInfo cInfo in m_contextManager.ContextInfo)
                {
                     m_lastContextLayouts.Add(cInfo.Name, "Default.lyt"); 
                }

                // May create, delete or rewrite AppSettings.xml. Values it finds replace the
                // seeded flags and layouts.
                this.ReadApplicationSettingsFile(applicationId);


                // The lookup succeeds whenever the current context's name is among the seeded
                // ContextInfo names. A context with no LastLayout entry in the file resolves to
                // "Default.lyt".
                m_contextManager.CurrentContextLayout = m_lastContextLayouts[m_contextManager.CurrentContext.Name];
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }
      
        /// <summary>
        /// Writes every flag, the current context's name and one "name:layout" pair per context to
        /// AppSettings.xml. The existing file is loaded only to check its shape; its old settings
        /// are always replaced.
        /// </summary>
        internal void SaveConsoleSettings()
        {
            string sFcnName = "ConsoleSettingsManager::SaveConsoleSettings";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                XmlDocument xDoc = new XmlDocument();
                if (File.Exists(m_consoleSettingsFile))
                    xDoc.Load(m_consoleSettingsFile);

                XmlNode appSettingRoot = xDoc.SelectSingleNode("ApplicationSettings");
                // A file without an ApplicationSettings root is deleted and the document is
                // replaced by a minimal skeleton holding only Version 1.0.
                if (appSettingRoot == null)
                {
                    if (File.Exists(m_consoleSettingsFile))
                        File.Delete(m_consoleSettingsFile);

                    xDoc.LoadXml("<ApplicationSettings><Version>1.0</Version></ApplicationSettings>");
                }
                else
                {
                    XmlNode appSettingVersion = appSettingRoot.SelectSingleNode("Version");
                    // A root without a Version child is treated the same way as a missing root.
                    if (appSettingVersion == null)
                    {
                        File.Delete(m_consoleSettingsFile);
                        xDoc.LoadXml("<ApplicationSettings><Version>1.0</Version></ApplicationSettings>");
                        // Resetting the root makes the check below re-select it from the newly
                        // loaded skeleton, instead of keeping a node from the discarded content.
                        appSettingRoot = null;
                    }
                }
                if (appSettingRoot == null)
                {
                    appSettingRoot = xDoc.SelectSingleNode("ApplicationSettings");
                }

                // RemoveAll clears both the children and the attributes of the root, so everything
                // below is rebuilt purely from the fields.
                appSettingRoot.RemoveAll();
                XmlElement versionNode = CreateXmlNode("Version", "1.0", xDoc);
                appSettingRoot.AppendChild(versionNode);

                XmlElement appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute lockPanesKeyAttrib = xDoc.CreateAttribute("Key");
                lockPanesKeyAttrib.Value = "LockPanes";
                appSettingELement.Attributes.Append(lockPanesKeyAttrib);

                // bool.ToString writes "True" or "False", which bool.TryParse in
                // ReadApplicationSettingsFile accepts when reading it back.
                XmlElement AppSettingValueElement = CreateXmlNode("Value", m_lockPanes.ToString(), xDoc);
                appSettingELement.AppendChild(AppSettingValueElement);
                appSettingRoot.AppendChild(appSettingELement);

                appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute statusBarKeyAttrib = xDoc.CreateAttribute("Key");
                statusBarKeyAttrib.Value = "StatusBar";
                appSettingELement.Attributes.Append(statusBarKeyAttrib);
                
                AppSettingValueElement = CreateXmlNode("Value", m_statusBar.ToString(), xDoc);
                appSettingELement.AppendChild(AppSettingValueElement);
                appSettingRoot.AppendChild(appSettingELement);

                appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute LockedModeKeyAttrib = xDoc.CreateAttribute("Key");
                LockedModeKeyAttrib.Value = "LockedMode";
                appSettingELement.Attributes.Append(LockedModeKeyAttrib);

                AppSettingValueElement = CreateXmlNode("Value", m_lockedMode.ToString(), xDoc);
                appSettingELement.AppendChild(AppSettingValueElement);
                appSettingRoot.AppendChild(appSettingELement);

                appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute NoEventMessagesKeyAttrib = xDoc.CreateAttribute("Key");
                NoEventMessagesKeyAttrib.Value = "NoEventMessages";
                appSettingELement.Attributes.Append(NoEventMessagesKeyAttrib);

                AppSettingValueElement = CreateXmlNode("Value", m_noEventMessages.ToString(), xDoc);
                appSettingELement.AppendChild(AppSettingValueElement);
                appSettingRoot.AppendChild(appSettingELement);

                appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute LastContextKeyAttrib = xDoc.CreateAttribute("Key");
                LastContextKeyAttrib.Value = "LastContext";
                appSettingELement.Attributes.Append(LastContextKeyAttrib);

                // Needs a non-null CurrentContext; otherwise a NullReferenceException is traced
                // and rethrown.
                AppSettingValueElement = CreateXmlNode("Value", m_contextManager.CurrentContext.Name, xDoc);
                appSettingELement.AppendChild(AppSettingValueElement);
                appSettingRoot.AppendChild(appSettingELement);

                // LastLayout is one Setting holding a Value child for each context, for example
                // "MyContext:Default.lyt".
                appSettingELement = CreateXmlNode("Setting", string.Empty, xDoc);
                XmlAttribute LastLayoutKeyAttrib = xDoc.CreateAttribute("Key");
                LastLayoutKeyAttrib.Value = "LastLayout";
                appSettingELement.Attributes.Append(LastLayoutKeyAttrib);

                foreach (IAgtVoyContextInfo cInfo in m_contextManager.ContextInfo)
                {
                    // Each ContextInfo name must be a dictionary key, which Init's seeding ensures
                    // for the contexts present at that time. Dictionary entries for names not in
                    // ContextInfo are not written, so they drop out of the file.
                    string layout = cInfo.Name + ":" + m_lastContextLayouts[cInfo.Name];
                    AppSettingValueElement = CreateXmlNode("Value", layout, xDoc);
                    appSettingELement.AppendChild(AppSettingValueElement);
                }
                appSettingRoot.AppendChild(appSettingELement);

                // The target folder exists because ReadApplicationSettingsFile creates it before
                // setting the path.
                xDoc.Save(m_consoleSettingsFile);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }

        /// <summary>
        /// Changes only the in-memory map. The value reaches the file on the next
        /// SaveConsoleSettings.
        /// </summary>
        internal void AddOrUpdateContextLayout(string context, string layout)
        {
            string sFcnName = "ConsoleSettingsManager::AddOrUpdateContextLayout";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                if (!m_lastContextLayouts.ContainsKey(context))
                    m_lastContextLayouts.Add(context, layout);
                else
                    m_lastContextLayouts[context] = layout;

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            { 
                TraceMe.Exit(7, sFcnName);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the settings path, repairs or creates the file as needed, and loads known keys
        /// into the fields and the layout map. Setting keys not handled by the switch are skipped.
        /// </summary>
        private void ReadApplicationSettingsFile(string appID)
        {
            string sFcnName = "ConsoleSettingsManager::ReadConsoleSettingsFile";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                //Get CustomerHome
                string CustomerHome = m_systemHelper.GetCustomerHome();
                // For example, a customer home of C:\Home and the id App1 give
                // C:\Home\appstore\_default\App1\AppSettings.xml.
                string AcqWorkingFolder = Path.Combine(CustomerHome, "appstore\\_default\\");
                AcqWorkingFolder = Path.Combine(AcqWorkingFolder, appID);
                if (!Directory.Exists(AcqWorkingFolder))
                    Directory.CreateDirectory(AcqWorkingFolder);

                m_consoleSettingsFile = Path.Combine(AcqWorkingFolder, "AppSettings.xml");
                // On first run this writes the current in-memory defaults, meaning false flags and
                // "Default.lyt" for each context, so there is always a file to load.
                if (!File.Exists(m_consoleSettingsFile))
                    SaveConsoleSettings();

                XmlDocument xDoc = new XmlDocument();
                try
                {
                    xDoc.Load(m_consoleSettingsFile);
                }
                catch (XmlException)
                {
                    // A malformed file is deleted and rewritten from the in-memory defaults, then
                    // loaded again. Its old values are lost.
                    File.Delete(m_consoleSettingsFile);
                    SaveConsoleSettings();
                    xDoc.Load(m_consoleSettingsFile);
                }
                XmlNode appSettingRoot = xDoc.SelectSingleNode("ApplicationSettings");
                
                // Without a root, the save below rewrites the file as a fresh settings document,
                // which is then reloaded.
                if (appSettingRoot == null)
                {
                    SaveConsoleSettings();
                    xDoc.Load(m_consoleSettingsFile);
                }
                else
                {
                    XmlNode appSettingVersion = appSettingRoot.SelectSingleNode("Version");
                    if (appSettingVersion == null)
                    {
                        SaveConsoleSettings();
                        xDoc.Load(m_consoleSettingsFile);
                    }
                }

                // The root is still null only in the regenerated case, so it is re-selected from
                // the reloaded document.
                if (appSettingRoot == null)
                {
                    appSettingRoot = xDoc.SelectSingleNode("ApplicationSettings");
                }

                // Only children carrying a Key attribute count as settings. The Version element
                // has no attributes and is passed over.
                foreach (XmlNode appSetting in appSettingRoot.ChildNodes)
                {
                    if (appSetting.Attributes != null && appSetting.Attributes.Count > 0)
                    {
                        XmlAttribute settingKeyAttrib = appSetting.Attributes["Key"];
                        if (settingKeyAttrib != null)
                        {
                            switch (settingKeyAttrib.Value)
                            {
                                case "LockPanes":
                                    // The first child of a Setting is expected to be its Value
                                    // element. Text that does not parse as a bool leaves the flag
                                    // false.
                                    bool result = bool.TryParse(appSetting.ChildNodes[0].InnerText, out m_lockPanes);
                                    if (!result)
                                        m_lockPanes = false;
                                    break;
                                    
                                case "StatusBar":
                                    result = bool.TryParse(appSetting.ChildNodes[0].InnerText, out m_statusBar);
                                    if (!result)
                                        m_statusBar = false;
                                    break;

                                case "LockedMode":
                                    result = bool.TryParse(appSetting.ChildNodes[0].InnerText, out m_lockedMode);
                                    if (!result)
                                        m_lockedMode = false;
                                    break;
                                case "LastLayout":
                                    // Every child of a LastLayout Setting is a Value whose text
                                    // has the form "context:layout".
                                    foreach (XmlNode layouttNode in appSetting.ChildNodes)
                                    {
                                        var val = layouttNode.ChildNodes[0].InnerText;
                                        if (!string.IsNullOrEmpty(val))
                                        {
                                            // With RemoveEmptyEntries, "Ctx:Main.lyt" and
                                            // "Ctx::Main.lyt" both give ["Ctx", "Main.lyt"].
                                            // Entries with fewer than two parts are ignored, and
                                            // parts after the second are dropped.
                                            var vals = val.Split(new Char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                            
                                            if (vals != null && vals.Length >= 2)
                                            {
                                                // A file entry overrides the seeded "Default.lyt". A
                                                // context name not in ContextInfo is added as a new
                                                // key.
                                                if (!m_lastContextLayouts.ContainsKey(vals[0]))
                                                    m_lastContextLayouts.Add(vals[0], vals[1]);
                                                else
                                                    m_lastContextLayouts[vals[0]] = vals[1];
                                            }
                                        }
                                    }
                                    break;
                                case "NoEventMessages":
                                    result = bool.TryParse(appSetting.ChildNodes[0].InnerText, out m_noEventMessages);
                                    if (!result)
                                        m_noEventMessages = false;
                                    break;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }

        }

        /// <summary>
        /// Creates an element in the given document with its text set to Value; the caller attaches
        /// it where needed.
        /// </summary>
        private XmlElement CreateXmlNode(string nodeName, string Value, XmlDocument xDoc)
        {
            string sFcnName = "ConsoleSettingsManager::CreateXmlNode";
            TraceMe.Entry(1, sFcnName); 

            try
            {
                XmlElement element = xDoc.CreateElement(nodeName);
                element.InnerText = Value;
                return element;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(7, sFcnName, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(7, sFcnName);
            }
        }

        #endregion
    }
}
