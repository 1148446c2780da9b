/*
 * Builds custom menu entries from the XML file named by XMLMenuFile, which must be set before
 * LoadDynamicMenu is called. LoadDynamicMenu first counts DisplayName elements to size
 * subMenuName, then passes each top-level element to GenerateMenusFromXML. That method creates a
 * ToolStripMenuItem for each DisplayName, appends it to the static listMenuItems, and records the
 * program to launch as an InfoStruct in dicCustomMenu, keyed by the element's ID. Relative program
 * paths are resolved against an install folder that GetInstalledLocation reads from the registry.
 * The field count carries the next free slot of subMenuName across GenerateMenusFromXML calls, and
 * the static lists are shared by all instances and are not cleared by this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using AgtVoyAcgEngLib;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    /// <summary>    
    ///  Class for implementing custom menus.
    /// </summary>
    /// 
    class CustomMenu
    {
        #region Private Fields

        /// <summary>
        /// Holds the text of the first top-level element. MainMenu is its private working copy,
        /// which is passed to GenerateMenusFromXML and reset at the end of each load.
        /// </summary>
        public string mainMenu = string.Empty;
        /// <summary>
        /// Launch details per menu ID. An ID is added once, and only when its program location
        /// resolves to a non-empty string.
        /// </summary>
        public Dictionary<string, InfoStruct> dicCustomMenu = new Dictionary<string, InfoStruct>();
        /// <summary>
        /// Names of every DisplayName seen, appended in document order.
        /// </summary>
        public ArrayList subMenu = new ArrayList();
        private string MainMenu = string.Empty;

        #endregion
        /// <summary>
        /// Stores details of custom menu item
        /// </summary>
        internal class InfoStruct
        {
            #region Public Fields

            /// <summary>
            /// Display name of item
            /// </summary>
            public string m_DisplayName = string.Empty;

            /// <summary>
            /// Program path required for Menu items
            /// </summary>
            public string m_Path = string.Empty;

            /// <summary>
            /// Parameters to be passed to Process.Start
            /// </summary>
            public string m_ProgramParameters = string.Empty;

            /// <summary>
            /// To launch process asynchronously
            /// </summary>
            public string m_Asynchronous = string.Empty;

            /// <summary>
            /// To indicate wait time for console to complete
            /// </summary>
            public string m_TimeOut = string.Empty;

            #endregion

            #region Constructors
            /// <summary>
            /// Constructor, initializes all fields of the menu item
            /// </summary>
            /// <param name="DisplayName">Display name of the menu item</param>
            /// <param name="Path">Path to executable </param>
            /// <param name="ProgramParameters">command line parameter</param>
            /// <param name="Asynchronous">1 if process is to run asynchronous, 0 -synchronous</param>
            /// <param name="TimeOut">Time interval to keep the shell running </param>
            public InfoStruct(string DisplayName, string Path, string ProgramParameters, string Asynchronous, string TimeOut)
            {
                try
                {
                    AgtVoyTrace.TraceMe.Entry(AgtVoyTrace.Trace.Scope.CustomMenu, "InfoStruct :: InfoStruct()");

                    // Values are stored as given, including null when the element was absent from
                    // the XML; m_Asynchronous and m_TimeOut stay as text and are not parsed here.
                    m_DisplayName = DisplayName;
                    m_Path = Path;
                    m_ProgramParameters = ProgramParameters;
                    m_Asynchronous = Asynchronous;
                    m_TimeOut = TimeOut;
                }
                catch (Exception ex)
                {
                    AgtVoyTrace.TraceMe.TracePrint(AgtVoyTrace.Trace.Scope.CustomMenu, "", "Exception :- " + ex.Message.ToString());
                }
                finally
                {
                    AgtVoyTrace.TraceMe.Exit(AgtVoyTrace.Trace.Scope.CustomMenu, "InfoStruct :: InfoStruct()");
                }
            }

            #endregion
        }

        public static List<string> mainMenuList = new List<string>();
        public string[] subMenuName;
        public static ToolStripMenuItem[] test;
        /// <summary>
        /// Every menu item created for a DisplayName, across all instances and loads.
        /// </summary>
        public static List<ToolStripMenuItem> listMenuItems = new List<ToolStripMenuItem>();
        public int indexCount;

        public string MainMenuName { get { return mainMenu; } }
        public string[] SubMenuName { get { return subMenuName; } }
        /// <summary>
        /// Path of the XML menu file. LoadDynamicMenu fails, and only traces the failure, if this
        /// is unset or the file cannot be loaded.
        /// </summary>
        public string XMLMenuFile;

        public object objForm;

        /// <summary>
        /// Next write index into subMenuName, reset by each LoadDynamicMenu and advanced by
        /// GenerateMenusFromXML. It stays within the number of DisplayName elements counted in the
        /// first pass, because only those same grandchildren of the root advance it.
        /// </summary>
        int count = 0;

        public bool boolMenuFlow = false;

        public void LoadDynamicMenu()
        {
            ToolStripMenuItem newItem;
            XmlElement root;
            try
            {
                AgtVoyTrace.TraceMe.Entry(AgtVoyTrace.Trace.Scope.MainApp, "CustomMenu :: LoadDynamicMenu()");
                //initialize object that represents menu
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(XMLMenuFile);
                //get root element
                root = xmlDoc.DocumentElement;
                
                count = 0;

                //create submoenu array
                int submenuIndex = 0;
                // First pass: counts DisplayName elements one level below each top-level element;
                // two entries with one DisplayName each give an array of length 2.
                foreach (XmlNode aNode in root.ChildNodes)
                {
                    foreach (XmlNode childInfo in aNode.ChildNodes)
                    {
                        if (childInfo.Name == "DisplayName")
                        {
                            submenuIndex++;
                        }
                    }
                }
            
                //dimension submenu array as per matches
                subMenuName = new string[submenuIndex];

                //get all top level menus from config file

                foreach (XmlNode item in root.ChildNodes)
                {
                    // create a new MenuItem
                    newItem = new ToolStripMenuItem();
                    newItem.Text = item.InnerText;

                    // Only the first top-level element sets MainMenu and mainMenu; InnerText joins
                    // all the text inside that element.
                    if (MainMenu == "")
                    {
                        MainMenu = item.InnerText;
                        mainMenu = item.InnerText;
                    }
               
                    // Only top-level elements whose first child itself has children, such as an
                    // element holding text, are handed to GenerateMenusFromXML.
                    if (item.FirstChild.HasChildNodes)
                    {
                        XmlNode colorNode = item;
                        
                        //recursive method to generate submenus from config XML node
                        GenerateMenusFromXML(colorNode, MainMenu);
                    }
                }
                // Clearing MainMenu lets the next load take its name from that file's first
                // element again.
                MainMenu = "";
                boolMenuFlow = false;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(AgtVoyTrace.Trace.Scope.MainApp, "", "Exception :- " + ex.Message.ToString());

            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(AgtVoyTrace.Trace.Scope.MainApp, "CustomMenu :: LoadDynamicMenu()");
            }

        }

        public void GenerateMenusFromXML(XmlNode objNode,string MainMenu)
        {
            try
            {
                AgtVoyTrace.TraceMe.Entry(AgtVoyTrace.Trace.Scope.CustomMenu, "CustomMenu :: GenerateMenusFromXML()");

                ToolStripMenuItem newItem;
                String strRegKey = null, strBinaryFileLocation = null, strID = null,strProgramPath = null, strProgramParameters= null, strASync= null, strTimeout= null, strDisplayName = null;

                // Reads one entry's child elements by name. If a name repeats, the last one wins,
                // and any element that is absent leaves its variable null.
                foreach (XmlNode item in objNode.ChildNodes)
                {
                    // create a new MenuItem
                    newItem = new ToolStripMenuItem();
                    newItem.Text = item.InnerText;

                    if ((item.Name) == "ID" && item.Name != "")
                    {
                        strID = item.InnerXml;
                    }
                    if ((item.Name) == "DisplayName")
                    {
                        // Only DisplayName children become kept menu items. The display text
                        // becomes both Text and Name and is also recorded in subMenu and
                        // subMenuName.
                        newItem.Name = item.InnerXml;
                        listMenuItems.Add(newItem);
                        subMenu.Add(newItem.Name);
                        subMenuName[count] = newItem.Name;

                        strDisplayName = newItem.Name;
                        count++;
                    }
                    if ((item.Name) == "ProgramRegistryKey")
                    {
                        strRegKey = item.InnerXml;
                    }
                    if ((item.Name) == "ProgramPath")
                    {
                        strBinaryFileLocation = item.InnerXml;
                    }
                    if ((item.Name) == "ProgramParameters")
                    {
                        strProgramParameters = item.InnerXml;
                    }
                    if ((item.Name) == "Asynchronous")
                    {
                        strASync = item.InnerXml;
                    }
                    if ((item.Name) == "TimeOut")
                    {
                        strTimeout = item.InnerXml;
                    }
                }

                //Process Registry
                string m_FileLoc = strBinaryFileLocation;
                {
                    // A path such as "C:\Tools\x.exe" is used as is; anything not rooted is
                    // resolved through the registry.
                    bool absolutePath = Path.IsPathRooted(strBinaryFileLocation);
                    {
                        //If the path is relative then, get the path from the registry
                        if (!absolutePath)
                        {
                            // ProgramRegistryKey is split at its last backslash into key path and
                            // value name: "HKEY_LOCAL_MACHINE\SOFTWARE\Tool\InstallDir" gives key
                            // "HKEY_LOCAL_MACHINE\SOFTWARE\Tool" and value "InstallDir".
                            string m_regKey = strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                            string m_regName = strRegKey.Substring(strRegKey.LastIndexOf("\\") + 1, strRegKey.Length - (strRegKey.LastIndexOf("\\") + 1));
                            m_FileLoc = GetInstalledLocation(m_regKey, m_regName);
                            // A missing registry value leaves m_FileLoc null, and the entry is
                            // then not added.
                            if (m_FileLoc != null)
                            {
                                m_FileLoc = Path.Combine(m_FileLoc, strBinaryFileLocation);   
                            }  
                        }

                        //Add entries to the Dictionary
                        if(dicCustomMenu!=null && !dicCustomMenu.ContainsKey(strID))
                        {
                            if (!string.IsNullOrEmpty(m_FileLoc))
                            {
                                dicCustomMenu.Add(strID, new InfoStruct(strDisplayName, m_FileLoc, strProgramParameters, strASync, strTimeout));
                            }
                        }
                        else
                        {                                                       
                             MessageBox.Show(Resources.IDS_STR_CUSTOM_MENUFILEPATHMISSING,Resources.IDS_STR_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Asterisk); 
                        }
                        
                    }
                }

            }

            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(AgtVoyTrace.Trace.Scope.CustomMenu, "", "Exception :- " + ex.Message.ToString());
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(AgtVoyTrace.Trace.Scope.CustomMenu, "CustomMenu :: GenerateMenusFromXML()");
            }
        }

        private string GetInstalledLocation(string registryKey, string name)
        {
            try
            {
                AgtVoyTrace.TraceMe.Entry(AgtVoyTrace.Trace.Scope.CustomMenu, "CustomMenu :: GetInstalledLocation()");
                
                object InstalledLocation = null;
                string retval = null;
                // Registry.GetValue expects the key to begin with a root name such as
                // HKEY_LOCAL_MACHINE. With a null default it yields null when the key or the value
                // does not exist, and a malformed root throws, which the catch turns into null.
                InstalledLocation = Registry.GetValue(registryKey, name, null);
	
                if (InstalledLocation != null)
                {
                    // Any value type is converted with ToString, so a string value comes back as
                    // stored.
                    retval = InstalledLocation.ToString();
                }

                return retval;
            }
            catch(Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(AgtVoyTrace.Trace.Scope.CustomMenu, "", "Exception :- " + ex.Message.ToString());
                return null;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(AgtVoyTrace.Trace.Scope.CustomMenu, "CustomMenu :: GetInstalledLocation()");
            }
        }
    }
}
