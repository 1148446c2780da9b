/*
 * Keeps a most-recently-used list of methods in an XML file under the customer home directory, in
 * a folder named by the application id. The menu manager given to the constructor owns the
 * MRUMethods list. InitGlobalMethodSettings fills that list from the file, takes the last used
 * method and its folder from the first entry, then asks the manager to refresh its menu.
 * SaveMethodSettings writes one Setting element keyed MRUMethods from the list, replacing any
 * earlier one and keeping the root's other children. Each method traces entry and exit, logs the
 * message of any exception and rethrows it.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    #region Using Directives

    using System;

    using System.IO;
    using System.Xml;

    #endregion

    /// <summary>
    /// A class that handles the persisted list of recently used methods and the last used method.
    /// </summary>
    internal class MethodSettings
    {
        #region MemberVariables

        /// <summary>
        /// Set from the first MRU entry on load and set to null when no settings file exists;
        /// callers can also write it through LastUsedMethod.
        /// </summary>
        private string m_LastUsedMethod;

        /// <summary>
        /// Folder part of m_LastUsedMethod, derived together with it on load.
        /// </summary>
        private string m_LastMethodPath;

        private string m_LoadedMethod;

        /// <summary>
        /// Owner of the MRUMethods list that loading fills and saving reads; the constructor
        /// refuses null, so it is set for every instance.
        /// </summary>
        private MethodMenuManager m_MenuMgr;
        /// <summary>
        /// Last folder segment under appstore\_default; load and save build the same path from it,
        /// so they read and write the same file.
        /// </summary>
        private string m_app_Id;

        #endregion


        #region Properties

        public string LastUsedMethod
        {
            get { return this.m_LastUsedMethod; } 
            set { m_LastUsedMethod = value; } 
        }

        public string LastMethodPath
        {
            get { return this.m_LastMethodPath; } 
            set { m_LastMethodPath = value; } 
        }

        public string LoadedMethod
        {
            get { return this.m_LoadedMethod; } 
            set { m_LoadedMethod = value; } 
        }
 
        #endregion
        #region Construction

        /// <summary>
        /// Constructs a new instance of <see cref="MethodSettings"/>.
        /// </summary>
        /// <param name="menuMgr">An instance of a <see cref="MethodMenuManager"/>.</param>
        /// <param name="app_Id">Application id</param>
        public MethodSettings(MethodMenuManager menuMgr, string app_Id)
        {

            // The module is set before Entry so that this constructor's trace lines are tagged
            // with the method pane.
            TallalorVoyTrace.TraceMe.TR_SET_MODULE(TallalorVoyTrace.ModuleName_e.MethodPane);
            TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.Level_e.TrLevelTrcFlw, "MethodSettings::MethodSettings");

            try
            {
                // Throws before any field is assigned; the catch traces the message and rethrows,
                // and finally still writes the exit trace.
                if (menuMgr == null)
                {
                    throw new ArgumentNullException(Resource1.IDS_MENUMANAGER_NULL);
                }

                this.m_MenuMgr = menuMgr;
                m_app_Id = app_Id;
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.Level_e.TrLevelTrcFlw, "MethodSettings", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.Level_e.TrLevelTrcFlw, "MethodSettings::MethodSettings");
            }
        }

        #endregion

        /// <summary>
        /// Initializes method settings
        /// </summary>
        public void InitGlobalMethodSettings()
        {
            TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.Level_e.TrLevelInfo, "MethodSettings::InitGlobalMethodSettings()");

            XmlDocument doc = null;
            
            try
            {
                PelriBex.IPelriBex helper = new PelriBex.PelriBex();
                String appDir = helper.GetCustomerHome();
                // For example, customer home C:\Home and app id App1 give the folder
                // C:\Home\appstore\_default\App1.
                String dir = Path.Combine(appDir, Path.Combine(@"appstore\_default\", this.m_app_Id));//let us store data at default application location
                String filePath = Path.Combine(dir, "MethodPaneSettings.xml");

                // When the file is absent, the MRU list is left as it is and UpdateMenu is not
                // called.
                if (File.Exists(filePath))
                {
                    doc = new XmlDocument();
                    doc.Load(filePath);

                    // A bare name matches only a document element called ApplicationSettings; with
                    // any other root nothing is read and the menu is not refreshed.
                    XmlNode root = doc.SelectSingleNode("ApplicationSettings");

                    if (root != null)
                    {
                        foreach (XmlNode item in root.ChildNodes)
                        {
                            // Children without attributes, such as the Version element, are
                            // skipped here.
                            if (item.Attributes != null && item.Attributes.Count > 0)
                            {
                                XmlAttribute keyAttribute = item.Attributes["Key"];

                                if (keyAttribute != null && "MRUMethods".Equals(keyAttribute.Value, StringComparison.Ordinal))
                                {
                                    // Values are added to whatever the list already holds; nothing
                                    // here clears it first.
                                    foreach (XmlNode subnode in item)
                                    {
                                        if (!String.IsNullOrEmpty(subnode.InnerText))
                                        {
                                            this.m_MenuMgr.MRUMethods.Add(subnode.InnerText);
                                        }
                                    }

                                    // Only the first entry is used: for a list "D:\M\A.m",
                                    // "D:\M\B.m" the last used method is D:\M\A.m.
                                    if (this.m_MenuMgr.MRUMethods.Count > 0)
                                    {
                                        this.m_LastUsedMethod = this.m_MenuMgr.MRUMethods[0];
                                        // Keeps everything before the last folder separator, e.g.
                                        // "D:\Methods\A.m" gives "D:\Methods".
                                        this.m_LastMethodPath = this.m_LastUsedMethod.Substring(0, this.m_LastUsedMethod.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                                    }
                                }
                            }
                        }
  
                        // Runs once after every child has been scanned, even when no MRUMethods
                        // setting was found.
                        this.m_MenuMgr.UpdateMenu();
                    }
                }
                else
                {
                    // ignores the last opened method if the file with Method location is not present
                    this.m_LastUsedMethod = null;
                }
            }
            catch (Exception e)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.Level_e.TrLevelInfo, "InitGlobalMethodSettings", "Exception:-"+e.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.Level_e.TrLevelInfo, "MethodSettings::InitGlobalMethodSettings()");
            }
        }
    
        /// <summary>
        /// Method that preserves the MethodPane Settings.
        /// It stores the MRUMethods list of the MethodMenuManager.
        /// </summary>
        public void SaveMethodSettings()
        {
            TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.Level_e.TrLevelInfo, "MethodSettings::SaveMethodSettings()");

            try
            {
                PelriBex.IPelriBex helper = new PelriBex.PelriBex();
                String appDir = helper.GetCustomerHome();
                String dir = Path.Combine(appDir, Path.Combine(@"appstore\_default\", this.m_app_Id)); //lets store data at default application location
                // The folder has to exist before doc.Save can write into it; CreateDirectory also
                // creates any missing parent folders.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                String filePath = Path.Combine(dir, "MethodPaneSettings.xml");

                XmlDocument doc = new XmlDocument();

                // A new document starts with a Version child, so the root already has child nodes
                // before the MRU setting is added.
                if (!File.Exists(filePath))
                {
                    doc.LoadXml("<ApplicationSettings><Version>1.0</Version></ApplicationSettings>");
                }
                else
                {
                    doc.Load(filePath);
                }

                XmlElement newElement = doc.CreateElement("Setting");
                XmlAttribute keyAttribute = doc.CreateAttribute("Key");
                keyAttribute.Value = "MRUMethods";
                newElement.Attributes.Append(keyAttribute);

                // Values are written in list order, so the entry read back first on load, which
                // becomes the last used method, is the first one here.
                foreach (String item in this.m_MenuMgr.MRUMethods)
                {
                    XmlElement node = doc.CreateElement("Value");
                    XmlText textNode = doc.CreateTextNode(item);
                    node.AppendChild(textNode);
                    newElement.AppendChild(node);
                }

                XmlNode root = doc.SelectSingleNode("ApplicationSettings");

                // Only the first child keyed MRUMethods is removed; the break stops the
                // enumeration of ChildNodes right after the collection has changed.
                if (root.HasChildNodes)
                {
                    foreach (XmlNode item in root.ChildNodes)
                    {
                        if (item.Attributes != null && item.Attributes.Count > 0)
                        {
                            XmlAttribute keyAttribute1 = item.Attributes["Key"];

                            if ("MRUMethods".Equals(keyAttribute1.Value, StringComparison.Ordinal))
                            {
                                root.RemoveChild(item);
                                break;
                            }
                        }
                    }
      
                }

                // The rebuilt setting goes after every remaining child, so the file ends with the
                // MRU setting.
                root.AppendChild(newElement);
                // Saving overwrites the whole file with the loaded content plus the replaced
                // setting.
                doc.Save(filePath);
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.Level_e.TrLevelTrcFlw, "SaveMethodSettings", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.Level_e.TrLevelInfo, "MethodSettings::SaveMethodSettings()");
            }
        }
    }
}
