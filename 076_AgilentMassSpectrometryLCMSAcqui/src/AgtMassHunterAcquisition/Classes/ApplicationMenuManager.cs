/*
 * Builds and maintains the menu bar and toolbar of a console form, and routes clicks on them to
 * the form or to other menu handlers. Init registers built-in menu definitions that this class
 * serves through GetMenuInfo. InitializeAppMenu then creates one ToolStripItem per configured menu
 * row, keeps every item in a dictionary keyed by menu id, and nests the items by ParentMenuId and
 * MenuOrder. Panes add their own menus, toolbar buttons and View entries later, and
 * ApplyContextOnMenusAndTools enables or hides items according to a context object. Custom menus
 * read from schema-checked XML files start external programs, either behind a modal dialog polled
 * by a timer or on a worker thread. The constructor and Init must run before the other members,
 * which CheckAndThrowNotInitializedException enforces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using static Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.DataSets.ApplicationConfig;
using Infragistics.Win.UltraWinDock;
using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using AgtVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    internal class ApplicationMenuManager : IVoyMenuInvoker, IVoyMenuInfoProvider
    {
        #region "Member variables"
        /// <summary>
        /// Created in the constructor and used only by LoadCustomMenu to get the customer home
        /// folder, under which the custom menu files and their schema are looked up.
        /// </summary>
        private IAgtVoySystemHelper m_sysHelper;
        /// <summary>
        /// Built-in menu definitions keyed by menu id, filled once by Init. GetMenuInfo answers
        /// from this dictionary whenever the configuration names this class as a menu's provider,
        /// so a configured id missing here fails menu creation.
        /// </summary>
        private Dictionary<string, IMenuInfo> m_consoleMenus = new Dictionary<string, IMenuInfo>();

        /// <summary>
        /// Supplied by the form. The toolbar must contain an item named "tsBtnLockedMode", because
        /// the constructor indexes it directly and AddPaneMenu uses its position to place new
        /// buttons.
        /// </summary>
        private MenuStrip m_menuStrip;
        private ToolStrip m_toolStrip;

        /// <summary>
        /// Every menu item this class creates, keyed by menu id or menu name. CreateMenu and
        /// AddPaneMenu use Add, so a repeated key throws, while RefreshMenuItems removes an old
        /// entry before it adds the new one. EnableMenuItem, InvokeMenuAction and the compliance
        /// and context methods all look items up here.
        /// </summary>
        private Dictionary<string, ToolStripItem> m_toolStripItems = new Dictionary<string, ToolStripItem>();
        /// <summary>
        /// Top-level menus whose MenuOrder is above 1000. AddTopMenus holds them here and only
        /// AddEndToolStripMenuItems puts them on the menu strip.
        /// </summary>
        private Dictionary<string, ToolStripItem> m_endToolStripMenuItems = new Dictionary<string, ToolStripItem>();

        private AppConfigInfoProvider m_appConfigInfoProvider;
        /// <summary>
        /// Action ids of the form "Group.Name". ApplyContextOnMenusAndTools asks the context about
        /// the whole id and uses the part after the dot as the item name to find in the menu strip,
        /// the toolbar and m_toolStripItems.
        /// </summary>
        private List<string> m_consoleActions = new List<string>();
        /// <summary>
        /// One CustomMenu object reused for every custom menu file. Its dicCustomMenu is what the
        /// custom click handler and EnableMenu search by display name.
        /// </summary>
        private CustomMenu m_objCreateMenu = new CustomMenu();
        /// <summary>
        /// Names of toolbar buttons created by AddPaneMenu. ApplyContextOnMenusAndTools only ever
        /// disables these, so they are enabled again only through RefreshMenuItems or by being
        /// created enabled.
        /// </summary>
        private List<string> m_publishedToolbarActions = new List<string>(); 
        private string m_applicationId;
        /// <summary>
        /// The form that carries out menu actions, set by Init. It also parents the message boxes
        /// shown by the custom program launchers.
        /// </summary>
        private AppConsoleForm m_menuInvoker;
        private LayoutManager m_layoutManager;
        /// <summary>
        /// Set only by InitializeAppMenu when layouts are supported. The View methods first check
        /// LayoutSupported and then use this field directly.
        /// </summary>
        private ToolStripMenuItem m_viewMenuItem;

        /// <summary>
        /// Held for callers through the MRUMethods and MRUWorklists properties.
        /// </summary>
        private List<string> m_listMRUMethods = new List<string>();
        private List<string> m_listMRUWorklists = new List<string>();

        /// <summary>
        /// Both flags are stored by the StatusBar and LockPanes setters and shown as check marks
        /// when the View menu opens.
        /// </summary>
        private bool m_bStatusBar;
        private bool m_bLockPanes;

        /// <summary>
        /// Set to true only at the end of a successful Init. CheckAndThrowNotInitializedException
        /// reads it.
        /// </summary>
        bool m_intialize;

        /// <summary>
        /// The top-level menu made for the most recent valid custom menu file. Each file gets its
        /// own menu, and this field is replaced each time.
        /// </summary>
        private ToolStripMenuItem m_customMenu;
        /// <summary>
        /// State for a synchronous custom program run: the started process, the timer callback and
        /// timer that poll it, and the dialog shown while it runs. There is a single set of fields,
        /// so they describe the most recent run started by StartProccess.
        /// </summary>
        private System.Diagnostics.Process m_proccessSyncronus;
        private TimerCallback m_tc;
        private RunCommand m_runProcess;
        private System.Threading.Timer m_timerCheckSyncronus;

        /// <summary>
        /// When true, ApplyContextOnMenusAndTools does not turn on the toolbar buttons of allowed
        /// console actions, though it still turns off the buttons of disallowed ones.
        /// </summary>
        public bool IsWklsEngRunning{get;set;}
        #endregion "Member variables"

        #region "Constructor"
        /// <summary>
        /// Stores the collaborators, hides the bars that the configuration does not support, wires
        /// the lock button and lists the context-driven actions. Init must be called afterwards
        /// before any guarded method is used.
        /// </summary>
        internal ApplicationMenuManager(MenuStrip menuStrip, ToolStrip toolStrip, AppConfigInfoProvider appConfigInfoProvider, LayoutManager layoutManager)
        {
            string className = "ApplicationMenuManager::ApplicationMenuManager";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                m_menuStrip = menuStrip;
                m_toolStrip = toolStrip;

                m_appConfigInfoProvider = appConfigInfoProvider;
                m_layoutManager = layoutManager;
                m_sysHelper = new AgtVoySystemHelper();

                //Hide menubar and toolbar if it is not supported.
                if (!appConfigInfoProvider.MenuBarSupported)
                    m_menuStrip.Visible = false;

                // Hidden bars still receive items later. Only their visibility is changed here.
                if (!appConfigInfoProvider.ToolBarSupported)
                    m_toolStrip.Visible = false;

                //Initialize tool strip items.
                m_toolStrip.Items["tsBtnLockedMode"].Click += toolItem_Click;

                //Initialize actions that need to enabled/disabled based on context
                //preceded by Console means action SampleRunPane is from IConsoleMenuActions and contains menu as well as tool
                m_consoleActions.Add("Console.SampleRunPane");
                m_consoleActions.Add("Console.MethodPane");
                m_consoleActions.Add("Console.WorklistPane");
                m_consoleActions.Add("Console.ChromatogramPane");
                m_consoleActions.Add("Console.SpectrumPane");
                m_consoleActions.Add("Console.InstrStatusPane");
                m_consoleActions.Add("Console.ActualsPane");
                m_consoleActions.Add("Console.tsBtnSaveLayout");
                m_consoleActions.Add("Console.comboContext");
                m_consoleActions.Add("Console.comboLayout");
                m_consoleActions.Add("Console.ddlMethod");
                m_consoleActions.Add("Console.ddlWorklist");
                m_consoleActions.Add("Console.MethodReport");
                m_consoleActions.Add("Console.WorklistReport");
                m_consoleActions.Add("Console.RTPReport");
                // These ids use a "Tools" prefix, but only the part after the dot is used as the
                // item name. ColumnSetup and SoftConfigUI are therefore looked up the same way as
                // the console panes.
                m_consoleActions.Add("Tools.ColumnSetup");
                m_consoleActions.Add("Tools.SoftConfigUI");
            }
            catch (Exception ex)
            {
                // Each method traces the exception and rethrows it with a bare throw, which keeps
                // the original stack trace for the caller.
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                // The exit trace is written in finally, so it appears for both success and
                // failure.
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that initialize app menu manager object.
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="menuInvokder"></param>
        internal void Init(string appId, AppConsoleForm menuInvokder)
        {
            string className = "ApplicationMenuManager::ApplicationMenuManager";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                // The application id picks the About caption below and is passed with every menu
                // action that this class invokes.
                m_applicationId = appId;
                m_menuInvoker = menuInvokder;
                
                //Create menu items & sub-menu items.
                //We do not take sub items from configuration file, since we can create sub-menus dynamically based on ParentMenuId property.

                IMenuInfo menuInfo = new MenuInfo("File", Resources.IDS_FILE);
                // Each id here must be unique, because Dictionary.Add throws on a repeat. Calling
                // Init a second time therefore fails here and leaves the manager marked as not
                // initialized.
                m_consoleMenus.Add("File", menuInfo);
                menuInfo = new MenuInfo("SaveLayout", Resources.IDS_SAVE_LAYOUT);
                m_consoleMenus.Add("SaveLayout", menuInfo);
                menuInfo = new MenuInfo("SaveAsLayout", Resources.LayoutSaveAs);
                m_consoleMenus.Add("SaveAsLayout", menuInfo);
                menuInfo = new MenuInfo("LoadLayout", Resources.IDS_LOAD_LAYOUT);
                m_consoleMenus.Add("LoadLayout", menuInfo);
                menuInfo = new MenuInfo("FileSeparator1", Resources.IDS_SEPARATOR);
                // The Separator flag makes CreateToolStripMenuItem return a ToolStripSeparator
                // instead of a clickable item. The separator has no name, handler or tag.
                menuInfo.Separator = true;
                m_consoleMenus.Add("FileSeparator1", menuInfo);
                menuInfo = new MenuInfo("Print", Resources.IDS_PRINT);
                menuInfo.ToolTip = Resources.Console_RTP_PrintMenu_Tooltip;
                m_consoleMenus.Add("Print", menuInfo);
                menuInfo = new MenuInfo("FileSeparator2", Resources.IDS_SEPARATOR);
                menuInfo.Separator = true;
                m_consoleMenus.Add("FileSeparator2", menuInfo);
                menuInfo = new MenuInfo("RTPReport", Resources.IDS_RTP_REPORT);
                menuInfo.ToolTip = Resources.Console_RTP_ReportMenu_Tooltip;
                m_consoleMenus.Add("RTPReport", menuInfo);
                menuInfo = new MenuInfo("FileSeparator3", Resources.IDS_SEPARATOR);
                menuInfo.Separator = true;
                m_consoleMenus.Add("FileSeparator3", menuInfo);
                // LockSession, AuditTrail and ToolSeparator1 are the three ids that
                // HandleComplianceMenuItems shows or hides. They appear only if the configuration
                // lists them.
                menuInfo = new MenuInfo("LockSession", Resources.IDS_LOCK_SESSION);
                menuInfo.ToolTip = Resources.Console_LockSessionMenu_Tooltip;
                m_consoleMenus.Add("LockSession", menuInfo);
                menuInfo = new MenuInfo("Exit", Resources.IDS_EXIT);
                m_consoleMenus.Add("Exit", menuInfo);
                menuInfo = new MenuInfo("Tool", Resources.IDS_TOOLS);
                m_consoleMenus.Add("Tool", menuInfo);
                menuInfo = new MenuInfo("SystemLogbook", Resources.IDS_SYSTEM_LOGBOOK_VIEWER);
                m_consoleMenus.Add("SystemLogbook", menuInfo);
                menuInfo = new MenuInfo("AuditTrail", Resources.IDS_AUDIT_TRAIL);
                m_consoleMenus.Add("AuditTrail", menuInfo);
                menuInfo = new MenuInfo("ToolSeparator1", Resources.IDS_SEPARATOR);
                menuInfo.Separator = true;
                m_consoleMenus.Add("ToolSeparator1", menuInfo);

                menuInfo = new MenuInfo("View", Resources.IDS_VIEW);
                m_consoleMenus.Add("View", menuInfo);
                menuInfo = new MenuInfo("LockPane", Resources.IDS_LOCK_PANES);
                m_consoleMenus.Add("LockPane", menuInfo);
                menuInfo = new MenuInfo("StatusBar", Resources.IDS_STATUS_BAR);
                m_consoleMenus.Add("StatusBar", menuInfo);
                // The id is matched exactly as spelled, so configuration rows must use
                // "ViewSeprator1".
                menuInfo = new MenuInfo("ViewSeprator1", Resources.IDS_SEPARATOR);
                menuInfo.Separator = true;
                m_consoleMenus.Add("ViewSeprator1", menuInfo);

                menuInfo = new MenuInfo("Help", Resources.IDS_HELP);
                m_consoleMenus.Add("Help", menuInfo);
                menuInfo = new MenuInfo("Contents", Resources.IDS_CONTENTS);
                menuInfo.ToolTip = Resources.Console_ContentsMenu_ToolTip;
                m_consoleMenus.Add("Contents", menuInfo);

                menuInfo = new MenuInfo("Index", Resources.IDS_INDEX);
                menuInfo.ToolTip = Resources.Console_IndexMenu_ToolTip;
                m_consoleMenus.Add("Index", menuInfo);
                menuInfo = new MenuInfo("Search", Resources.IDS_SEARCH);
                m_consoleMenus.Add("Search", menuInfo);
                menuInfo = new MenuInfo("HelpSeparator1", Resources.IDS_SEPARATOR);
                menuInfo.Separator = true;
                m_consoleMenus.Add("HelpSeparator1", menuInfo);

                // SetCheckedStatusForNoEventMessages keeps this definition's Checked value and the
                // matching menu item's check mark in step.
                menuInfo = new MenuInfo("NoEventMessages", Resources.MENU_NO_EVENT_MESSAGES);
                m_consoleMenus.Add("NoEventMessages", menuInfo);
                
                // "Console" and "OfflineMethodEditor" are matched case-sensitively, and
                // "WklstEditor" ignores case. For example, "wklsteditor" gets the worklist editor
                // caption, while "console" falls through to the generic About caption.
                if(string.Equals(appId,"Console"))
                    menuInfo = new MenuInfo("About", Resources.IDS_ABOUT_MASSHUNTER_DATA_ACQ);
                else if (string.Equals(appId, "OfflineMethodEditor"))
                    menuInfo = new MenuInfo("About",Resources.IDS_ABOUT_OFFLINE_METHOD_EDITOR);
                else if (string.Equals(appId, "WklstEditor", StringComparison.OrdinalIgnoreCase))
                    menuInfo = new MenuInfo("About", Resources.IDS_ABOUT_WKLST_EDITOR);                
                else
                    menuInfo = new MenuInfo("About", Resources.IDS_ABOUT);
                m_consoleMenus.Add("About", menuInfo);


                // Lets the layout manager show or hide the top-level menu named after a pane when
                // the pane appears or disappears.
                m_layoutManager.ShowMenu += m_layoutManager_ShowMenu;
                // Set last, so the flag is true only when every built-in definition was added.
                m_intialize = true;
            }
            catch (Exception ex)
            {
                // A failed Init leaves the manager unusable, and every guarded method then throws.
                m_intialize = false;
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }
        #endregion "Constructor"
        
        #region "Public methods"        

        /// <summary>
        /// Method that initializes initial menu structure.
        /// </summary>
        internal void InitializeAppMenu()
        {
            string className = "ApplicationMenuManager::InitializeAppMenu";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                // Requires Init, because CreateMenu may call GetMenuInfo, which reads
                // m_consoleMenus.
                CheckAndThrowNotInitializedException();
                SupportedMenuRow[] supportedMenu = m_appConfigInfoProvider.SupportedMenus;

                //Create menu items first
                foreach(SupportedMenuRow supportedMenuRow in supportedMenu)
                {
                    // Every item is created first, because AddTopMenus and AddChildMenus fetch
                    // items from m_toolStripItems by MenuId. A parent linked to a child before the
                    // child existed would raise KeyNotFoundException.
                    CreateMenu(supportedMenuRow);
                }
                
                // AddTopMenus puts root menus on the strip, holds back menus ordered above 1000,
                // and nests the remaining rows under their parents.
                AddTopMenus(supportedMenu);

                if(m_appConfigInfoProvider.LayoutSupported)
                {
                    // A "View" menu from the configuration is reused if one exists. Find with
                    // false searches only top-level items, so a nested View item is not found.
                    ToolStripItem[] toolStripItems = m_menuStrip.Items.Find("View", false);

                    if(toolStripItems != null && toolStripItems.Count() > 0 )
                        m_viewMenuItem = (ToolStripMenuItem)toolStripItems[0];
                    else
                    {
                        //Create View menu.
                        m_viewMenuItem = new ToolStripMenuItem(Resources.IDS_VIEW);
                        m_viewMenuItem.Name = "View";
                        // Index 1 places the new View menu second on the strip, right after the
                        // first top-level menu.
                        m_menuStrip.Items.Insert(1, m_viewMenuItem); //Place after File menu.
                    }

                    // The check marks of the pane entries are refreshed each time the View menu
                    // opens, not when a pane changes.
                    m_viewMenuItem.DropDownOpened += ViewMenuItem_DropDownOpened;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }
        
        /// <summary>
        /// Method that adds pane menu to View menu.
        /// </summary>
        /// <param name="paneId"></param>
        /// <param name="paneCaption"></param>
        internal void AddPaneMenuItemInViewMenu(string paneId, string paneCaption)
        {
            string className = "ApplicationMenuManager::AddPaneMenuItemInViewMenu(string paneId, string paneCaption)";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                // Uses the caption as the tooltip.
                AddPaneMenuItemInViewMenu(paneId, paneCaption, paneCaption);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that adds pane menu to View menu, includes tooltip as argument.
        /// </summary>
        /// <param name="paneId"></param>
        /// <param name="paneCaption"></param>
        /// <param name="tooltip"></param>
        internal void AddPaneMenuItemInViewMenu(string paneId, string paneCaption, string tooltip)
        {
            string className = "ApplicationMenuManager::AddPaneMenuItemInViewMenu(string paneId, string paneCaption, string tooltip)";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();
                // Without layout support there is no View menu to extend, so the call does
                // nothing.
                if (m_appConfigInfoProvider.LayoutSupported == false)
                    return;

                ToolStripMenuItem paneMenu = new ToolStripMenuItem();
                paneMenu.Text = paneCaption;
                paneMenu.ToolTipText = tooltip;
                // Name and Tag both hold the pane id. viewPaneMenuItem_Click,
                // ViewMenuItem_DropDownOpened and ApplyContextOnMenusAndTools use the Name to find
                // the dock pane and the context's supported panes.
                paneMenu.Tag = paneId;
                paneMenu.Name = paneId;
                paneMenu.Click += viewPaneMenuItem_Click;

                // When no View menu exists, the item is built but never attached.
                if (m_viewMenuItem != null)
                    m_viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { paneMenu });

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }  
        
        /// <summary>
        /// Method That Loads CustomMenu
        /// </summary>
        internal void LoadCustomMenu()
        {
            string className = "ApplicationMenuManager::LoadCustomMenu";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();
                
                bool isValidXMLFile = false;
                // The schema and the XML files live in the same CustomMenus folder under the
                // customer home.
                string xsdFilePath = Path.Combine(m_sysHelper.GetCustomerHome(),
                    Path.Combine("Configuration\\System\\Console\\CustomMenus", "CustomMenu.xsd"));
                string xmlFile = Path.Combine(m_sysHelper.GetCustomerHome(), "Configuration\\System\\Console\\CustomMenus");

                // Without the schema, nothing is loaded and a user-facing error is thrown instead.
                if (File.Exists(xsdFilePath))
                {
                    // Every file with an .xml extension, in any letter case, is checked against
                    // the schema. Each file that passes adds one top-level menu at the end of the
                    // strip, in the order GetFiles returns the files.
                    foreach (string fileName in Directory.GetFiles(xmlFile))
                    {
                        string extension = Path.GetExtension(fileName);
                        if (string.Equals(extension, ".xml", StringComparison.OrdinalIgnoreCase))
                        {
                            // A file that fails schema validation is skipped after a trace. A file
                            // that cannot be loaded at all makes IsValidXML throw, which ends the
                            // loop and skips any later files.
                            isValidXMLFile = IsValidXML(fileName, xsdFilePath);
                            if (isValidXMLFile)
                            {

                                int i = 0;
                                // The shared CustomMenu is given the file and the form before
                                // LoadDynamicMenu, and then its MainMenuName and SubMenuName are
                                // read.
                                m_objCreateMenu.XMLMenuFile = fileName;
                                m_objCreateMenu.objForm = m_menuInvoker;
                                m_objCreateMenu.LoadDynamicMenu();
                                m_customMenu = new ToolStripMenuItem(m_objCreateMenu.MainMenuName);
                                m_menuStrip.Items.Add(m_customMenu);
                                // Clicks are matched later by item text against dicCustomMenu, not
                                // by name or tag.
                                m_customMenu.DropDownItemClicked += new ToolStripItemClickedEventHandler(m_CustomMenu_DropDownItemClicked);
                                foreach (string subMenu in m_objCreateMenu.SubMenuName)
                                {
                                    if (m_customMenu != null)
                                        m_customMenu.DropDownItems.Add(subMenu);
                                    i++;
                                }
                                // Clears the CustomMenu's subMenu collection before the next file
                                // is processed.
                                m_objCreateMenu.subMenu.Clear();
                            }
                        }
                    }
                }
                else
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_STR_CUSTOM_MENUFILEMISSINGXSD));
                }
            }
            catch (Exception ex)
            {
                // Unlike most methods here, this one traces at Debug level.
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        
        /// <summary>
        /// Adding endmenu in the proper seq
        /// </summary>
        internal void AddEndToolStripMenuItems()
        {
            string className = "ApplicationMenuManager::AddEndToolStripMenuItems";
            TraceMe.Entry(TraceLevel.Error, className);

            try
            {
                CheckAndThrowNotInitializedException();                
                // Adds the held-back menus in the order AddTopMenus collected them, which is
                // ascending MenuOrder. Calling this after every other top-level menu, custom menus
                // included, keeps them at the right end of the strip.
                foreach(ToolStripItem toolStripMenuItem in m_endToolStripMenuItems.Values)
                {
                    TraceMe.TracePrint(TraceLevel.Error, className, "End menu added :" +  toolStripMenuItem.Name);
                    m_menuStrip.Items.Add(toolStripMenuItem);
                }               
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that adds pane specific menu.
        /// </summary>
        /// <param name="paneId"></param>
        /// <param name="menuName"></param>
        /// <param name="menuItems"></param>
        internal ToolStripMenuItem AddPaneMenu(string paneId, string menuName, IMenuInfo[] menuItems)
        {
            string className = "ApplicationMenuManager::AddPaneMenu";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();
                
                // Add(string) appends a new top-level ToolStripMenuItem. Naming it after the pane
                // lets RefreshMenuItems, ShowHideMenusOfPanes and m_layoutManager_ShowMenu find it
                // by pane id.
                ToolStripMenuItem paneMenu = m_menuStrip.Items.Add(menuName) as ToolStripMenuItem;
                paneMenu.Name = paneId;

                foreach (IMenuInfo menuInfo in menuItems)
                {
                    //Create Menu first.
                    ToolStripItem toolMenuItem = CreateToolStripMenuItem(paneId, menuInfo);
                    // Item names share the m_toolStripItems key space with configured menu ids, so
                    // adding the same pane menu twice, or reusing a configured id, throws
                    // ArgumentException.
                    m_toolStripItems.Add(menuInfo.Name, toolMenuItem); 
                    paneMenu.DropDownItems.Add(toolMenuItem);

                    // A tool entry also gets a toolbar button with the same name. A click on the
                    // button therefore reaches the same action through InvokeMenuAction.
                    if (menuInfo.SupportTool)
                    {
                        //Add tool
                        ToolStripButton toolBtn = new ToolStripButton();
                        toolBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        toolBtn.Tag = paneId;
                        toolBtn.Image = System.Drawing.Image.FromStream((Stream)menuInfo.ImagePane);
                        toolBtn.ImageScaling = ToolStripItemImageScaling.None;
                        toolBtn.Name = menuInfo.Name;
                        // Tooltip priority: the fixed text for "Console.Stop", then the entry's
                        // own tooltip, then its display name.
                        if (menuInfo.Name == "Console.Stop") {
                            toolBtn.ToolTipText = Resources.Console_Stop_ToolBarBtn;
                        }
                        else if (!String.IsNullOrEmpty(menuInfo.ToolTip))
                        {
                            toolBtn.ToolTipText = menuInfo.ToolTip;
                        }
                        else
                        {
                            toolBtn.ToolTipText = menuInfo.DisplayName;
                        }
                        // Magenta pixels in the image are drawn transparent, as they are for menu
                        // items.
                        toolBtn.ImageTransparentColor = Color.Magenta;
                        toolBtn.Enabled = menuInfo.Enabled;
                        // Buttons go after the lock button at an offset from the static counter,
                        // which starts at 1. With the lock button at index 4, the first button
                        // goes to 5 and the next to 6. The counter is shared by every instance and
                        // never reset.
                        m_toolStrip.Items.Insert(m_toolStrip.Items.IndexOf(m_toolStrip.Items["tsBtnLockedMode"]) + m_toolCount++, toolBtn);
                        toolBtn.Click += toolItem_Click;

                        // Recorded so that ApplyContextOnMenusAndTools can turn the button off
                        // when the context forbids it.
                        m_publishedToolbarActions.Add(menuInfo.Name);
                    }
                }
                // The caller gets the pane menu and can change it further.
                return paneMenu;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// method or updating the toolstripitems from the Visiblity:False to True
        /// </summary>
        internal void ShowHideMenusOfPanes()
        {
            string className = "ApplicationMenuManager::HideMenusOfInvisiblePanes";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();

                DockableControlPane cpane;
                ToolStripItem[] toolStripItems;
                // Each dock pane's key is matched against top-level menu names. A pane menu
                // therefore follows its pane's visibility, and panes without a menu have no
                // effect.
                foreach (var controlPane in m_layoutManager.DockManager.ControlPanes)
                {
                    cpane = controlPane;
                    // The false argument limits the search to top-level items, which is where
                    // AddPaneMenu puts pane menus.
                    toolStripItems = m_menuStrip.Items.Find(cpane.Key, false);
                    if (cpane.IsVisible == false)
                    {
                        foreach (ToolStripItem item in toolStripItems)
                        {
                            item.Visible = false;
                        }
                    }
                    else
                    {
                        foreach (ToolStripItem toolStripItem in toolStripItems)
                        {
                            toolStripItem.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }        

        /// <summary>
        /// Method that takes context info into account and enable/disable menus and pane menus.
        /// </summary>
        /// <param name="contextInfo"></param>
        internal void ApplyContextOnMenusAndTools(IAgtVoyContextInfo contextInfo)
        {
            string className = "ApplicationMenuManager::ApplyContextOnMenusAndTools";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();

                //Set Locked mode button state based on context.
                if (contextInfo.IsAllowedAction("Console.LockedMode"))
                {
                    // The lock button is enabled or disabled together with the form's
                    // LockedModeAllowed flag. A missing button is skipped, but the flag is still
                    // set.
                    if (m_toolStrip.Items["tsBtnLockedMode"] != null) m_toolStrip.Items["tsBtnLockedMode"].Enabled = true;
                    m_menuInvoker.LockedModeAllowed = true;
                }
                else
                {
                    if (m_toolStrip.Items["tsBtnLockedMode"] != null) m_toolStrip.Items["tsBtnLockedMode"].Enabled = false;
                    m_menuInvoker.LockedModeAllowed = false;
                }
                
                //Enable/Disable menus as per context.
                foreach(string strAction in m_consoleActions)
                {
                    // For example, "Console.MethodPane" splits into "Console" and "MethodPane".
                    // The context is asked about the full id, while "MethodPane" is the item
                    // looked up.
                    string[] arrActionSplit = strAction.Split(new char[] {'.'});
                    if (arrActionSplit != null && arrActionSplit.Length >= 2 && arrActionSplit[1] != null)
                    {
                        // The collection indexers return null for unknown names and search only
                        // top-level items, so nested menu items are reached through
                        // m_toolStripItems below.
                        ToolStripItem menu = m_menuStrip.Items[arrActionSplit[1]];
                        ToolStripItem toolButton = m_toolStrip.Items[arrActionSplit[1]];
                        if (contextInfo.IsAllowedAction(strAction)) {
                            if (menu != null) menu.Enabled = true;
                            // Allowed actions always enable their menu, but their toolbar button
                            // only when IsWklsEngRunning is false. Disallowed actions disable both
                            // regardless of that flag.
                            if ((toolButton != null) && (!IsWklsEngRunning)) toolButton.Enabled = true;
                        }
                        else
                        {
                            if (menu != null) menu.Enabled = false;
                            if (toolButton != null) toolButton.Enabled = false;
                        }

                        ToolStripItem toolStripItem;
                        // Also covers items nested in drop-downs, which were created by CreateMenu
                        // or AddPaneMenu under the same name.
                        m_toolStripItems.TryGetValue(arrActionSplit[1], out toolStripItem);

                        if(toolStripItem != null)
                        {
                            if (contextInfo.IsAllowedAction(strAction)) {
                                toolStripItem.Enabled = true;
                            }
                            else {
                                toolStripItem.Enabled = false;
                            }
                        }
                    }
                }

                //Enable/Disable tools part of toolbar, those are not part menu but published directly.
                foreach (string strToolAction in m_publishedToolbarActions)
                {
                    // These buttons are only disabled here. An allowed action leaves its button in
                    // whatever state it already has.
                    ToolStripItem toolButton = m_toolStrip.Items[strToolAction];

                    if (contextInfo.IsAllowedAction(strToolAction) == false && toolButton != null)
                        toolButton.Enabled = false;
                }

                //Enable/Disable View submenu's as per the context.
                if (m_appConfigInfoProvider.LayoutSupported)
                {
                    // Pane entries in View stay visible only if the context lists their name among
                    // its supported panes. LockPane and StatusBar are never hidden here.
                    string[] supportePanes = contextInfo.SupportedPanes;
                    foreach(ToolStripItem paneMenu in m_viewMenuItem.DropDownItems)
                    {
                        if(paneMenu as ToolStripSeparator == null)
                        {
                            string paneMenuName = paneMenu.Name;

                            if (string.Equals(paneMenuName, "LockPane", StringComparison.OrdinalIgnoreCase) == false && string.Equals(paneMenuName, "StatusBar", StringComparison.OrdinalIgnoreCase)==false)
                            {
                                // The match is exact and case-sensitive. An entry named
                                // "MethodPane" is hidden if the context only lists "methodpane".
                                string[] items = supportePanes.Where(s => s == paneMenuName).ToArray();
                                if (items == null || items.Length <= 0)
                                    ((ToolStripMenuItem)paneMenu).Visible = false;
                                else
                                    ((ToolStripMenuItem)paneMenu).Visible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that sets the viewer status.
        /// </summary>
        internal bool StatusBar
        {
            set
            {
                string className = "ApplicationMenuManager::set_StatusBar";
                TraceMe.Entry(TraceLevel.Error, className);
                try
                {
                    CheckAndThrowNotInitializedException();
                    // Only stored. The StatusBar check mark picks it up the next time the View
                    // menu opens.
                    m_bStatusBar = value;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Debug, className);
                }
            }
        }

        /// <summary>
        /// Method that sets the viewer status.
        /// </summary>
        internal bool LockPanes
        {
            set
            {
                string className = "ApplicationMenuManager::set_LockPanes";
                TraceMe.Entry(TraceLevel.Error, className);
                try
                {
                    CheckAndThrowNotInitializedException();
                    // Only stored. The LockPane check mark picks it up the next time the View menu
                    // opens.
                    m_bLockPanes = value;

                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.Debug, className);
                }
            }
        }
        
        /// <summary>
        /// Disables view menu.
        /// </summary>
        /// <param name="bFlag"></param>
        internal void DisableViewMenu(bool bFlag)
        {
            string className = "ApplicationMenuManager::DisableViewMenu";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();

                if (m_appConfigInfoProvider.LayoutSupported == false)
                    return;

                // True disables every non-separator View entry except LockPane, StatusBar
                // included. False enables them all again.
                foreach (ToolStripItem paneMenu in m_viewMenuItem.DropDownItems)
                {
                    if (paneMenu as ToolStripSeparator == null)
                    {
                        string paneMenuName = paneMenu.Name;
                        if (string.Equals(paneMenuName, "LockPane", StringComparison.OrdinalIgnoreCase) == false)
                            ((ToolStripMenuItem)paneMenu).Enabled = !bFlag;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that enable/disable given menu item.
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="bFlag"></param>
        internal void EnableMenuItem(string menuId, bool bFlag)
        {
            string className = "ApplicationMenuManager::EnableMenuItem";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();

                ToolStripItem foundMenu;
                // Only items known to m_toolStripItems can be changed. An unknown id is ignored
                // without an error.
                if(m_toolStripItems.TryGetValue(menuId, out foundMenu))
                {
                    foundMenu.Enabled = bFlag;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that fanout compliance based state change.
        /// </summary>
        /// <param name="complianceOn"></param>
        internal void HandleComplianceMenuItems(bool complianceOn)
        {
            string className = "ApplicationMenuManager::HandleComplianceMenuItems";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                CheckAndThrowNotInitializedException();

                ToolStripItem toolStripItem = null;
                // LockSession and AuditTrail are enabled and shown only while compliance is on. A
                // missing item is traced, because it exists only when the configuration lists it.
                m_toolStripItems.TryGetValue("LockSession", out toolStripItem);

                ToolStripMenuItem lockSessionMenu = toolStripItem as ToolStripMenuItem;

                if(lockSessionMenu != null)
                {
                    lockSessionMenu.Enabled = complianceOn;
                    lockSessionMenu.Visible = complianceOn;
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevel.Error, className, "Lock Session menu is not available for '" + m_applicationId + "' application");
                }

                m_toolStripItems.TryGetValue("AuditTrail", out toolStripItem);
                ToolStripMenuItem auditTrailMenu = toolStripItem as ToolStripMenuItem;
                if(auditTrailMenu != null)
                {
                    auditTrailMenu.Enabled = complianceOn;
                    auditTrailMenu.Visible = complianceOn;
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevel.Error, className, "Audit Trail menu is not available for '" + m_applicationId + "' application");
                }

                m_toolStripItems.TryGetValue("ToolSeparator1", out toolStripItem);
                // The separator's visibility follows the same flag, which keeps it from standing
                // alone in the menu. It has no Enabled change.
                ToolStripSeparator separatorMenu = toolStripItem as ToolStripSeparator;
                if(separatorMenu != null)
                    separatorMenu.Visible = complianceOn;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }

        /// <summary>
        /// Method that refreshes menu items of Pane menu.
        /// </summary>
        /// <param name="paneId"></param>
        /// <param name="menuItems"></param>
        internal void RefreshMenuItems(string paneId, IMenuInfo[] menuItems)
        {
            string className = "ApplicationMenuManager::RefreshMenuItems";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                // The pane menu is found by the pane id that AddPaneMenu gave it as a name. An
                // unknown pane is ignored, and this method does not check initialization.
                ToolStripMenuItem menu = m_menuStrip.Items[paneId] as ToolStripMenuItem;
                if(menu != null)
                {
                    // The drop-down is rebuilt from the new list. Dictionary entries for names
                    // that are no longer listed stay in m_toolStripItems.
                    menu.DropDownItems.Clear();

                    foreach(IMenuInfo menuInfo in menuItems)
                    {
                        ToolStripItem toolMenuItem = CreateToolStripMenuItem(paneId, menuInfo);
                        menu.DropDownItems.Add(toolMenuItem);

                        // Replacing the entry keeps the dictionary pointing at the new item and
                        // avoids the duplicate-key error that Add would raise.
                        if (m_toolStripItems.ContainsKey(menuInfo.Name))
                            m_toolStripItems.Remove(menuInfo.Name);

                        m_toolStripItems.Add(menuInfo.Name, toolMenuItem);

                        //refresh the tools as well.
                        ToolStripItem toolButton = m_toolStrip.Items[menuInfo.Name];
                        if(toolButton != null)
                            toolButton.Enabled = menuInfo.Enabled;           

                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        #endregion "Public methods"
        
        #region "Private methods"
        /// <summary>
        /// Adds top menus.
        /// </summary>
        /// <param name="supportedMenu"></param>
        private void AddTopMenus(SupportedMenuRow[] supportedMenu)
        {
            string className = "ApplicationMenuManager::AddTopMenus";
            TraceMe.Entry(TraceLevel.Warning, className);
            try
            {
                // Root rows carry the literal ParentMenuId "NoParent" and are taken in ascending
                // MenuOrder.
                SupportedMenuRow[] topmenus = supportedMenu.Where(s => s.ParentMenuId.Equals("NoParent")).OrderBy(s => s.MenuOrder).Select(s => s).ToArray();
                foreach(SupportedMenuRow supportedMenuRow in topmenus)
                {
                    //Menus ordered by menuorder greater than 1000 will be placed at right most position of menu 'helpMenu'.
                    if(supportedMenuRow.MenuOrder > 1000)
                    {
                        m_endToolStripMenuItems.Add(supportedMenuRow.MenuId, m_toolStripItems[supportedMenuRow.MenuId]);
                    }
                    else
                    {
                        m_menuStrip.Items.Add(m_toolStripItems[supportedMenuRow.MenuId]);
                    }
                    
                    // Children are attached even to held-back menus, so those menus are complete
                    // when they are added later.
                    AddChildMenus(supportedMenu, supportedMenuRow, m_toolStripItems[supportedMenuRow.MenuId]);

                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }

        /// <summary>
        /// Method that adds child menus recursively.
        /// </summary>
        /// <param name="supportedMenu"></param>
        /// <param name="supportedRow"></param>
        /// <param name="toolStripItem"></param>
        private void AddChildMenus(SupportedMenuRow[] supportedMenu, SupportedMenuRow supportedRow, ToolStripItem toolStripItem)
        {
            string className = "ApplicationMenuManager::AddChildMenus";
            TraceMe.Entry(TraceLevel.Info, className);
            try
            {
                // Children are the rows whose ParentMenuId equals this row's MenuId, in ascending
                // MenuOrder. Recursing on each child builds the tree depth-first.
                SupportedMenuRow[] subMenus = supportedMenu.Where(s => s.ParentMenuId.Equals(supportedRow.MenuId)).OrderBy(s => s.MenuOrder).Select(s => s).ToArray();

                if(subMenus.Count() > 0)
                {
                    foreach (SupportedMenuRow subMenu in subMenus)
                    {
                        ((ToolStripMenuItem)toolStripItem).DropDownItems.Add(m_toolStripItems[subMenu.MenuId]);
                        AddChildMenus(supportedMenu, subMenu, m_toolStripItems[subMenu.MenuId]);
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, className);
            }
        }

        /// <summary>
        /// Method that creates given menu.
        /// </summary>
        /// <param name="supportedMenuRow"></param>
        private void CreateMenu(SupportedMenuRow supportedMenuRow)
        {
            string className = "ApplicationMenuManager::CreateMenu";
            TraceMe.Entry(TraceLevel.Warning, className);
            try
            {
                //Get menu detail from application config file.
                MenuRow menu = m_appConfigInfoProvider.GetMenu(supportedMenuRow.MenuId);

                //Menu details are fetched from 'menu' element
                //Sub-details are filtered by 'SupportedMenu' element.
                //AssemblyName and ClassName are mandatory property of menu. (Since they are not available, user need to provide their own implementation)
                if (menu.IsAssemblyNameNull() || menu.IsClassNameNull())
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                        string.Format(CultureInfo.InvariantCulture, Resources.IDS_NULL_ASSEMBLY_OR_CLASS_NAME, menu.MenuId)));
                }

                IVoyMenuInfoProvider voyMenuInfoProvider = null;
                // A row naming this very class in this executable uses the current instance, which
                // serves m_consoleMenus. Any other row loads its class through
                // Globals.CreateInstanceFrom and must implement IVoyMenuInfoProvider.
                if (menu.AssemblyName.Equals("AgtMassHunterAcquisition.exe") && menu.ClassName.Equals("Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes.ApplicationMenuManager"))
                    voyMenuInfoProvider = this;
                else
                    voyMenuInfoProvider = (IVoyMenuInfoProvider)Globals.CreateInstanceFrom(menu.AssemblyName, menu.ClassName);

                // The provider is asked for the menu with the current application id, and a null
                // answer is reported as a user error.
                IMenuInfo menuInfo = voyMenuInfoProvider.GetMenuInfo(menu.MenuId, m_applicationId);
               
                if (menuInfo == null)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error,
                        string.Format(CultureInfo.InvariantCulture, Resources.IDS_COULD_NOT_RETRIEVE_MENU_INFO, menu.MenuId)));
                }

                ToolStripItem toolStripItem = CreateToolStripMenuItem(menuInfo, menu);

                //Mark Tag property with SuppportedMenu of App Config if it is top level menu.
                if (!String.IsNullOrEmpty(supportedMenuRow.PaneID))
                {
                    toolStripItem.Tag = supportedMenuRow;
                }

                // The item is keyed by MenuId, so a MenuId listed twice among the supported menus
                // throws here.
                m_toolStripItems.Add(menu.MenuId, toolStripItem);

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }

        /// <summary>
        /// Method that creates ToolStripMenuItem based on menuInfo and  Menu configuration.
        /// </summary>
        /// <param name="menuInfo"></param>
        /// <param name="menuRow"></param>
        /// <returns></returns>
        private ToolStripItem CreateToolStripMenuItem(IMenuInfo menuInfo, MenuRow menuRow)
        {
            string className = "ApplicationMenuManager::CreateToolStripMenuItem";
            TraceMe.Entry(TraceLevel.Info, className);
            try
            {
                ToolStripItem retToolStripItem = null;
                // A separator gets none of the properties below and no click handler.
                if(menuInfo.Separator == false)
                {
                    ToolStripMenuItem toolMenuItem = new ToolStripMenuItem(menuInfo.DisplayName);
                    toolMenuItem.Name = menuInfo.Name;
                    // menuItem_Click reads this MenuRow to find the class that handles the click.
                    toolMenuItem.Tag = menuRow; //Mark tag property with Menu data.
                    toolMenuItem.Enabled = menuInfo.Enabled;
                    toolMenuItem.Checked = menuInfo.Checked;
                    toolMenuItem.ToolTipText = menuInfo.ToolTip;
                    toolMenuItem.ImageTransparentColor = Color.Magenta;

                    //Add image, if available.
                    if (menuInfo.ImagePane != null)
                    {
                        // The image is decoded from the stream that the menu info supplies.
                        toolMenuItem.Image = System.Drawing.Image.FromStream((Stream)menuInfo.ImagePane);
                    }


                    //Create shortcut
                    if (!menuRow.IsShortcutKeyNull() && String.IsNullOrEmpty(menuRow.ShortcutKey) == false)
                    {
                        Keys shortcut = CreateShortCutKey(menuRow.ShortcutKey);
                        // -999 is CreateShortCutKey's marker for text it could not parse, and such
                        // a shortcut is traced and dropped.
                        if (shortcut != (Keys)(-999))
                        {
                            toolMenuItem.ShortcutKeys = shortcut;
                        }
                        else
                        {
                            TraceMe.TraceError(TraceLevel.Info, className, "Shortcut for menu '" + toolMenuItem.Name + "' is invalid.");
                        }
                    }
                    retToolStripItem = toolMenuItem;
                    // All configuration-built items share this handler, which routes by the item's
                    // Tag.
                    toolMenuItem.Click += menuItem_Click;
                }
                else
                {
                    retToolStripItem = new ToolStripSeparator();
                }

                return retToolStripItem;

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, className);
            }
        }

        /// <summary>
        /// Method that creates ToolStripMenuItem based on MenuInfo.
        /// </summary>
        /// <param name="paneId"></param>
        /// <param name="menuInfo"></param>
        /// <returns></returns>
        private ToolStripItem CreateToolStripMenuItem(string paneId, IMenuInfo menuInfo)
        {
            string className = "ApplicationMenuManager::CreateToolStripMenuItem";
            TraceMe.Entry(TraceLevel.Info, className);
            try
            {
                ToolStripItem retToolStripItem = null;
                if (menuInfo.Separator == false)
                {
                    ToolStripMenuItem toolMenuItem = new ToolStripMenuItem(menuInfo.DisplayName);
                    toolMenuItem.Name = menuInfo.Name;
                    // The tag holds the pane id, but clicks are routed by the item's Name through
                    // paneMenuItem_Click.
                    toolMenuItem.Tag = paneId; //Mark tag property with pane id.
                    toolMenuItem.Enabled = menuInfo.Enabled;
                    toolMenuItem.Checked = menuInfo.Checked;
                    toolMenuItem.ToolTipText = menuInfo.ToolTip;
                    toolMenuItem.ImageTransparentColor = Color.Magenta;

                    //Add image, if available.
                    if (menuInfo.ImagePane != null)
                    {
                        toolMenuItem.Image = System.Drawing.Image.FromStream((Stream)menuInfo.ImagePane);
                    }


                    //Create shortcut
                    if (!String.IsNullOrEmpty(menuInfo.Shortcut))
                    {
                        Keys shortcut = CreateShortCutKey(menuInfo.Shortcut);
                        if (shortcut != (Keys)(-999))
                        {
                            toolMenuItem.ShortcutKeys = shortcut;
                        }
                        else
                        {
                            TraceMe.TraceError(TraceLevel.Info, className, "Shortcut for menu '" + toolMenuItem.Name + "' is invalid.");
                        }
                    }
                    retToolStripItem = toolMenuItem;
                    // The handler calls InvokeMenuAction with the item's Name, which is also its
                    // key in m_toolStripItems.
                    toolMenuItem.Click += paneMenuItem_Click;
                }
                else
                {
                    retToolStripItem = new ToolStripSeparator();
                }

                return retToolStripItem;

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, className);
            }
        }

        /// <summary>
        /// Method that checks if it is initialized, if not throws exception.
        /// </summary>
        private void CheckAndThrowNotInitializedException()
        {
            string className = "ApplicationMenuManager::CheckAndThrowNotInitializedException";
            TraceMe.Entry(TraceLevel.Verbose, className);
            try
            {
                // Throws with the same error code that InvokeMenuAction and GetMenuInfo use. There
                // is no catch here, so the caller's catch traces the exception.
                if (m_intialize == false)
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_APP_MENU_MANAGER_CLASS_NOT_INITIALIZED), -2147217503);
                }
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, className);
            }
        }
        
        private bool IsValidXML(string xmlFile, String schemaFilePath)
        {
            string className = "ApplicationMenuManager::IsValidXML";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {

                bool isVaildXML = false;
                // With the resolver set to null, the document does not fetch external resources
                // while loading.
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Schemas.ValidationEventHandler += Schemas_ValidationEventHandler;
                // Errors from loading, such as a missing or malformed file, are not caught by the
                // inner try. They reach the outer catch and are rethrown to LoadCustomMenu.
                doc.Load(xmlFile);
                // The schema is added after the document is loaded, so it is used only by the
                // Validate call below.
                doc.Schemas.Add(null, schemaFilePath);
                try
                {
                    // The handler throws on any validation event, whatever its severity. Any event
                    // therefore lands in the inner catch and gives false.
                    doc.Validate(Schemas_ValidationEventHandler);
                    isVaildXML = true;
                }
                catch (Exception validationEx)
                {
                    TraceMe.TraceException(TraceLevel.Error, className, validationEx.ToString());
                }
                return isVaildXML;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }        
        }
  
        /// <summary>
        /// Method that creates Short cut keys based on given shortcutString
        /// </summary>
        /// <param name="shortcutString"></param>
        /// <returns></returns>
        private Keys CreateShortCutKey(string shortcutString)
        {
            // -999 marks "no valid shortcut" and is returned for empty text or any unrecognised
            // part.
            Keys shortCutKey = (Keys)(-999);
            string className = "ApplicationMenuManager.CreateShortCutKey";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {
                if (String.IsNullOrEmpty(shortcutString))
                    return shortCutKey;
                // Parts are separated by '+' and trimmed, so "Ctrl + S" and "Ctrl+S" give the same
                // parts.
                string[] keys = shortcutString.Split(new char[] { '+' });
                foreach (var k in keys)
                {
                    string key = k.Trim();
                    Keys keyToAdd = (Keys)(-999);
                    char character;
                    // A single character is cast by its character code, so "S" (83) becomes
                    // Keys.S.
                    if (char.TryParse(key, out character))
                    {
                        keyToAdd = (Keys)character;
                    }
                    else if (String.Equals(key, "CTRL", StringComparison.OrdinalIgnoreCase))
                    {
                        keyToAdd = Keys.Control;
                    }
                    else if (String.Equals(key, "ALT", StringComparison.OrdinalIgnoreCase))
                    {
                        keyToAdd = Keys.Alt;
                    }
                    else if (String.Equals(key, "SHIFT", StringComparison.OrdinalIgnoreCase))
                    {
                        keyToAdd = Keys.Shift;
                    }
                    else
                    {
                        //Handle F1 to F12 keys.
                        switch (key)
                        {
                            case "F1":
                                keyToAdd = Keys.F1;
                                break;
                            case "F2":
                                keyToAdd = Keys.F2;
                                break;
                            case "F3":
                                keyToAdd = Keys.F3;
                                break;
                            case "F4":
                                keyToAdd = Keys.F4;
                                break;
                            case "F5":
                                keyToAdd = Keys.F5;
                                break;
                            case "F6":
                                keyToAdd = Keys.F6;
                                break;
                            case "F7":
                                keyToAdd = Keys.F7;
                                break;
                            case "F8":
                                keyToAdd = Keys.F8;
                                break;
                            case "F9":
                                keyToAdd = Keys.F9;
                                break;
                            case "F10":
                                keyToAdd = Keys.F10;
                                break;
                            case "F11":
                                keyToAdd = Keys.F11;
                                break;
                            case "F12":
                                keyToAdd = Keys.F12;
                                break;
                            default:
                                TraceMe.TraceError(TraceLevel.Debug, className, "Invalid shortcut string.");
                                break;
                        }
                    }

                    // The first recognised part replaces the -999 sentinel and later parts are
                    // OR-ed in. For "CTRL+S", Keys.Control is stored first, then (Keys)'S' is
                    // OR-ed in to give Ctrl+S. An unrecognised part makes the whole shortcut
                    // invalid, and the sentinel is returned.
                    if ((Keys)(-999) == keyToAdd)
                    {
                        return keyToAdd;
                    }
                    if ((Keys)(-999) != shortCutKey)
                    {
                        //Multiple keys, using bitwise or.
                        shortCutKey |= keyToAdd;
                    }
                    else
                    {
                        shortCutKey = keyToAdd;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
            // Reached only when every part was recognised, for example "ALT+F4" gives Keys.Alt |
            // Keys.F4.
            return shortCutKey;
        }
        
        /// <summary>
        /// Method That Starts the Proccess
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <param name="path"></param>
        /// <param name="timeOut"></param>
        /// <param name="args"></param>
        public void StartProccess(string menuId, string menuName, string path, string timeOut, string args)
        {
            string className = "AppConsoleForm :: StartProccess()";
            try
            {
                TraceMe.Entry(TraceLevel.Warning, className);

                // The result is discarded. A non-numeric timeout still throws FormatException
                // here, which is traced, and the program does not start.
                Convert.ToInt32(timeOut);
                // RunCommand receives this zero value, not the timeOut argument.
                int lTimeoutPeriod = 0;

                // A missing program file shows an information box instead of starting anything.
                if (File.Exists(path))
                {
                    System.Diagnostics.ProcessStartInfo procesInfo = new System.Diagnostics.ProcessStartInfo(path);
                    // Shell execution lets the path be any file the shell can open, with args
                    // passed as arguments.
                    procesInfo.UseShellExecute = true;
                    procesInfo.CreateNoWindow = true;
                    procesInfo.Arguments = args;
                    m_proccessSyncronus = System.Diagnostics.Process.Start(procesInfo);
                    m_tc = new TimerCallback(TraceSyncronus);
                    // Polling starts after 10 ms and repeats every 100 ms. The menu name is passed
                    // as timer state, which TraceSyncronus does not read.
                    m_timerCheckSyncronus = new System.Threading.Timer(m_tc, menuName, 10, 100);
                    m_runProcess = new RunCommand(lTimeoutPeriod, m_proccessSyncronus);
                    // ShowDialog blocks the calling UI code until TraceSyncronus closes the dialog
                    // after the process exits.
                    m_runProcess.ShowDialog();
                    
                }
                else
                {
                    MessageBox.Show(m_menuInvoker, Resources.IDS_STR_CUSTOM_MENUFILEMISSING, m_menuInvoker.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {

                // Errors are traced and not rethrown, so the click handler that called this sees
                // no failure.
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }

        /// <summary>
        ///  Method That checks whether Process Is Running
        /// </summary>
        private void TraceSyncronus(object menu)
        {
            string className = "AppConsoleForm :: TraceSyncronus()";
            try
            {
                TraceMe.Entry(TraceLevel.Warning, className);
                // Runs on a timer thread, not the UI thread, so the dialog is closed on the UI
                // thread. The timer is disposed once the process has exited.
                if (m_proccessSyncronus.HasExited)
                {
                    // BeginInvoke queues Close without waiting, so the timer thread does not block
                    // on the UI thread.
                    m_runProcess.BeginInvoke(new MethodInvoker(m_runProcess.Close));
                    if (m_timerCheckSyncronus != null)
                        m_timerCheckSyncronus.Dispose();
                    m_timerCheckSyncronus = null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed, because an unhandled exception on a timer thread would
                // end the application.
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }
        
        /// <summary>
        /// Method that Starts threads for the asynchronous process
        /// </summary>
        public void StartThread(string ID, string nameMenu, string path, string timeOut, string args)
        {
            string className = "AppConsoleForm.StartThread";
            try
            {
                TraceMe.Entry(TraceLevel.Warning, className);
                string menuName = nameMenu;
                string proccessTimeOut = timeOut;
                // The file check runs on the UI thread, so the error box can use the form as its
                // owner.
                if (File.Exists(path))
                {
                    // A new Thread is a foreground thread by default, so a program still running
                    // can keep the application alive after the form closes.
                    Thread executethread = new Thread(ExecuteThread);
                    // ThreadParams takes the arguments before the timeout, which is a different
                    // order from this method's parameters.
                    executethread.Start(new ThreadParams(ID, menuName ,path, args, proccessTimeOut));
                }
                else
                {
                    MessageBox.Show(m_menuInvoker, Resources.IDS_STR_CUSTOM_MENUFILEMISSING, m_menuInvoker.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex) {
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }
        
        /// <summary>
        /// Method That Enables the Menu
        /// </summary>
        /// <param name="ID"></param>
        private void EnableMenu(string ID)
        {
            string className = "AppConsoleForm.EnableMenu";
            try
            {
                TraceMe.Entry(TraceLevel.Info, className);
                string MenuName = null;
                int i = 0;
                // Looks up the display name stored for this custom menu id. If the id is missing,
                // MenuName stays null.
                foreach (string key in m_objCreateMenu.dicCustomMenu.Keys)
                {
                    if (key == ID)
                    {
                        MenuName = m_objCreateMenu.dicCustomMenu[key].m_DisplayName;
                    }
                    i++;
                }
                // Every drop-down item under every top-level menu whose text matches is enabled
                // again. This undoes the disabling done by the click handler before the worker
                // thread started.
                foreach (ToolStripMenuItem item in m_menuStrip.Items)
                {
                    foreach (ToolStripItem readyItem in item.DropDownItems)
                    {
                        if (readyItem.Text == MenuName)
                        {
                            readyItem.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Info, className);
            }
        }

        /// <summary>
        /// Method that Sets Thread
        /// </summary>
        /// <param name="threadParams"></param>
        public void ExecuteThread(object threadParams)
        {
            ThreadParams objThreadParams = threadParams as ThreadParams;
            int proccessTimeOut = 0;
            string className = "AppConsoleForm.ExecuteThread";
            try
            {
                TraceMe.Entry(TraceLevel.Warning, className);
                if (objThreadParams != null)
                {
                    // The timeout is in milliseconds. "30000" waits 30 seconds before the kill
                    // check, "0" waits none, and "-1" waits without a limit.
                    proccessTimeOut = Convert.ToInt32(objThreadParams.proccessTimeOuts);
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(objThreadParams.processPath);
                    info.Arguments = objThreadParams.proccessCommandArgs;
                    info.UseShellExecute = true;
                    System.Diagnostics.Process run = new System.Diagnostics.Process();
                    run.StartInfo = info;
                    run.Start();
                    run.WaitForExit(proccessTimeOut);
                    // A program still running when the wait ends is killed, so the menu is
                    // re-enabled after at most the timeout.
                    if (!run.HasExited)
                    {
                        run.Kill();
                    }
                    // Runs on the worker thread, so EnableMenu is passed to the UI thread to
                    // change the menu items.
                    m_menuStrip.BeginInvoke(new MethodInvoker(delegate { EnableMenu(objThreadParams.proccessID); }));
                    run = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Warning, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Warning, className);
            }
        }

        /// <summary>
        /// Method that sets checked status for "No Event Messages" menu.
        /// </summary>
        /// <param name="checkedStatus"></param>
        public void SetCheckedStatusForNoEventMessages(Boolean checkedStatus)
        {
            string className = "ApplicationMenuManager.SetCheckedStatusForNoEventMessages";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                if (m_consoleMenus != null && m_consoleMenus.Count > 0)
                {
                    IMenuInfo consoleMenuInfo = null;
                    // The definition exists after Init. A menu item exists only if the
                    // configuration listed NoEventMessages, and it is stored under the same name
                    // in m_toolStripItems.
                    m_consoleMenus.TryGetValue("NoEventMessages", out consoleMenuInfo);
                    if (consoleMenuInfo != null)
                    {
                        consoleMenuInfo.Checked = checkedStatus;
                        // While re-loading layout, any updates to the 'Checked' status is not applied to the ToolStrip Menu item - handle this
                        ToolStripItem toolstripMenuItem = null;
                        m_toolStripItems.TryGetValue(consoleMenuInfo.Name, out toolstripMenuItem);
                        if (toolstripMenuItem != null && toolstripMenuItem is ToolStripMenuItem)
                        {
                            ToolStripMenuItem eventMessagesToolstripMenuItem = toolstripMenuItem as ToolStripMenuItem;
                            if (eventMessagesToolstripMenuItem != null)
                            {
                                eventMessagesToolstripMenuItem.Checked = checkedStatus;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the exception message is traced here, not the full exception text.
                TraceMe.TraceException(TraceLevel.Error, className, exception.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }         

        #endregion "Privated methods"

        #region "Implementation of IVoyMenuInvoker"
        /// <summary>
        /// Method that handles invocation of menu action on Shel UI.
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="applicationId"></param>
        public void InvokeMenuAction(string menuId, string applicationId)
        {
            string className = "ApplicationMenuManager::InvokeMenuAction";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                ToolStripItem menu;
                // Configured and pane menu items are found in m_toolStripItems first. Toolbar-only
                // buttons such as tsBtnLockedMode are then looked up by name on the toolbar's top
                // level. Anything else is reported as not found.
                if(m_toolStripItems.TryGetValue(menuId, out menu))
                {
                    m_menuInvoker.InvokeMenuAction(menuId, applicationId, m_toolStripItems[menuId]);
                }
                else
                {
                    //It can be a 'Tool' menu, so find it in ToolStrip.
                    menu  = m_toolStrip.Items[menuId];
                    if(menu != null)
                    {
                        m_menuInvoker.InvokeMenuAction(menuId, applicationId, menu);
                    }
                    else
                    {
                        throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_MENU_ITEM_NOT_FOUND), -2147217503);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }
        #endregion "Implementation of IVoyMenuInvoker"

        #region "Implmentation of IVoyMenuInfoProvider"
        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            string className = "ApplicationMenuManager::GetMenuInfo";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {
                IMenuInfo menu = null;
                // The application id does not affect the answer. An id that Init did not register
                // is a user error.
                if (!m_consoleMenus.TryGetValue(menuId, out menu))
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, Resources.IDS_MENU_ITEM_NOT_FOUND), -2147217503);
                }

                return menu;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Error, className, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Error, className);
            }
        }
        #endregion "Implmentation of IVoyMenuInfoProvider"

        #region "Properties"
        internal List<string> MRUMethods
        {
            // The setter replaces the list reference, so callers share the list object with this
            // class.
            get { return m_listMRUMethods; }
            set { m_listMRUMethods = value; }
        }

        internal List<string> MRUWorklists
        {
            get { return m_listMRUWorklists; }
            set { m_listMRUWorklists = value; }
        }
        #endregion "Properties"
    
        #region "Event Handlers"
        private void ViewMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            string className = "ApplicationMenuManager::ViewMenuItem_DropDownOpened";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {
                //Set checked value for supported menus.
                if (m_appConfigInfoProvider.LayoutSupported == false)
                    return;

                // Check marks are recomputed on every open. LockPane and StatusBar come from the
                // stored flags, and pane entries come from the visibility of the dock pane with
                // the same key.
                foreach (ToolStripItem paneMenu in m_viewMenuItem.DropDownItems)
                {
                    if (paneMenu as ToolStripSeparator == null)
                    {
                        string paneMenuName = paneMenu.Name;
                        if (string.Equals(paneMenuName, "LockPane", StringComparison.OrdinalIgnoreCase))
                            ((ToolStripMenuItem)paneMenu).Checked = m_bLockPanes;
                        else if (string.Equals(paneMenuName, "StatusBar", StringComparison.OrdinalIgnoreCase))
                            ((ToolStripMenuItem)paneMenu).Checked = m_bStatusBar;
                        else
                        {
                            // The entry's Name must match a dock pane key. Any exception is only
                            // traced here, with no message box.
                            DockableControlPane pane = m_layoutManager.DockManager.ControlPanes[paneMenuName];
                            ((ToolStripMenuItem)paneMenu).Checked = pane.IsVisible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        
        private void m_layoutManager_ShowMenu(string paneId, bool bShow)
        {
            string className = "ApplicationMenuManager.m_layoutManager_ShowMenu";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {
                // The false argument limits the search to top-level items, where pane menus are
                // placed.
                ToolStripItem[] items = m_menuStrip.Items.Find(paneId, false);
                foreach (ToolStripItem item in items)
                    item.Visible = bShow;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                // Unlike the View handler, a failure here is shown to the user as well as traced.
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        
        /// <summary>
        /// Handler for when any menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Click(object sender, EventArgs e)
        {
            string className = "ApplicationMenuManager.menuItem_Click";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {                          
                ToolStripMenuItem item = (ToolStripMenuItem)sender;

                MenuRow menudataRow = item.Tag as MenuRow;
                // Configuration items tagged with a MenuRow go to the class that row names, using
                // the same rule as CreateMenu, and external classes are created again on every
                // click. Items tagged with a SupportedMenuRow, meaning pane-bound top-level menus,
                // go to the form's pane handler.
                if (menudataRow != null)
                {
                    IVoyMenuInvoker voyMenuInvoker = null;
                    if (menudataRow.AssemblyName.Equals("AgtMassHunterAcquisition.exe")
                        && menudataRow.ClassName.Equals("Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes.ApplicationMenuManager"))
                        voyMenuInvoker = this;
                    else
                        voyMenuInvoker = (IVoyMenuInvoker)Globals.CreateInstanceFrom(menudataRow.AssemblyName, menudataRow.ClassName);
                    voyMenuInvoker.InvokeMenuAction(menudataRow.MenuId, m_applicationId);
                }
                else
                {
                    //Reached here because only menu SupportedMenu has Tag property set.
                    SupportedMenuRow supportedMenudataRow = (SupportedMenuRow)item.Tag;
                    //It can handle both regular menu or tool strip (toolbar).
                    m_menuInvoker.InvokeMenuActionOnPane(supportedMenudataRow.MenuId, m_applicationId, item);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        
        /// <summary>
        /// Handler for every pane menu click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void paneMenuItem_Click(object sender, EventArgs e)
        {
            string className = "ApplicationMenuManager.paneMenuItem_Click";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {               
                // The sender's Name is its key in m_toolStripItems, so InvokeMenuAction forwards
                // it together with the stored item.
                InvokeMenuAction(((ToolStripItem)sender).Name, m_applicationId);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        
        /// <summary>
        /// Handler for when any tool menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolItem_Click(object sender, EventArgs e)
        {
            string className = "ApplicationMenuManager.toolItem_Click";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {               
                // Toolbar buttons share names with their menu entries. The lock button is not in
                // m_toolStripItems and is found through the toolbar fallback in InvokeMenuAction.
                InvokeMenuAction(((ToolStripItem)sender).Name, m_applicationId);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }

        /// <summary>
        /// Handler for when any pane specific menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewPaneMenuItem_Click(object sender, EventArgs e)
        {
            string className = "ApplicationMenuManager::viewPaneMenuItem_Click";
            TraceMe.Entry(TraceLevel.Error, className);
            try
            {

                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                // The check mark is toggled first, and its new value is passed on as the pane's
                // desired visibility.
                item.Checked = !item.Checked;

                string strPaneCaption = item.Name;
                m_layoutManager.UpdatePaneViewState(strPaneCaption, item.Checked);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }
        private void Schemas_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Any validation event, warning or error, becomes an exception. IsValidXML catches it
            // and reports the file as invalid.
            throw new Exception("Invalid XML file.");
        }
        private void m_CustomMenu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string className = "ApplicationMenuManager::m_CustomMenu_DropDownItemClicked";
            TraceMe.Entry(TraceLevel.Debug, className);
            try
            {

                string ID = null;
                string path = null;
                string nameProgram = null;
                string time = null;
                string menuName = null;

                // Entries are matched by display name, so every entry sharing the clicked text is
                // started.
                foreach (String key in m_objCreateMenu.dicCustomMenu.Keys)
                {
                    if (m_objCreateMenu.dicCustomMenu[key].m_DisplayName == e.ClickedItem.Text.ToString())
                    {
                        // Only the exact string "true" selects the asynchronous path. Any other
                        // value, including "True", runs the program synchronously.
                        if (m_objCreateMenu.dicCustomMenu[key].m_Asynchronous == "true")
                        {
                            // Items with the clicked text are disabled in every menu before the
                            // worker starts, and EnableMenu enables them again when the program
                            // ends.
                            foreach (ToolStripMenuItem item in m_menuStrip.Items)
                            {
                                foreach (ToolStripItem readyItem in item.DropDownItems)
                                {
                                    if (readyItem.Text == e.ClickedItem.Text.ToString())
                                    {
                                        readyItem.Enabled = false;
                                    }
                                }
                            }
                            nameProgram = m_objCreateMenu.dicCustomMenu[key].m_ProgramParameters.ToString();
                            time = m_objCreateMenu.dicCustomMenu[key].m_TimeOut.ToString();
                            menuName = m_objCreateMenu.dicCustomMenu[key].m_DisplayName.ToString();
                            path = m_objCreateMenu.dicCustomMenu[key].m_Path.ToString();
                            string button = e.ClickedItem.Text.ToString();
                            ID = key.ToString();
                            StartThread(ID, menuName, path, time, nameProgram);
                        }
                        else
                        {
                            // Any exception on the synchronous path is discarded here without a
                            // trace.
                            try
                            {
                                nameProgram = m_objCreateMenu.dicCustomMenu[key].m_ProgramParameters.ToString();
                                time = m_objCreateMenu.dicCustomMenu[key].m_TimeOut.ToString();
                                menuName = m_objCreateMenu.dicCustomMenu[key].m_DisplayName.ToString();
                                path = m_objCreateMenu.dicCustomMenu[key].m_Path.ToString();
                                string button = e.ClickedItem.Text.ToString();
                                ID = key.ToString();
                                // The clicked item's text is passed as the menu name, which
                                // StartProccess hands to the polling timer as its state.
                                StartProccess(ID, button, path, time, nameProgram);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Debug, className, ex.ToString());
                AgtVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Debug, className);
            }
        }

        #endregion "Event handlers"

        #region member variables
        /// <summary>
        /// Static, so the toolbar insertion offset used by AddPaneMenu is shared by every instance
        /// and only grows.
        /// </summary>
        static int m_toolCount = 1;
        #endregion
    }
}
