/*
 * Builds the browser form's menus, toolbar and grid styling from XML text resources, and applies
 * saved filter settings to the form's controls. CreateMainMenuItems, CreateContextMenuItems and
 * CreateToolBarItems each parse one XML resource in two parts. A MenuItems section defines items
 * by Name and goes into a name-keyed dictionary, and a Mapping section, where there is one,
 * arranges those items into menus or toolbars. CreateChildMenuItmes recurses through nested nodes
 * and shares that dictionary. Click handlers are found by reflection from method names in the XML.
 * ReadConfiguration reads the HIGH_RESOLUTION_IONS entries from both menu dictionaries, so both
 * menus must be built before it runs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

// using AgtOptDataSourceManager; (no type of it is used here, and no part or registry holds it)
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;
using System.Drawing.Text;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser;
using System.Collections;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {
        #region grid manipulations

        /// <summary>
        /// Shows exactly the columns whose Key appears in columnsTobeShown and hides every other
        /// column in every band of the chosen grid. The match is List.Contains, so it is
        /// case-sensitive. A few fixed columns are then forced to one state whatever the list says.
        /// Any exception is swallowed, which can leave visibility partly applied.
        /// </summary>
        private void SetGridColumnVisible(GRIDTABLE gridTable, List<string> columnsTobeShown)
        {
            try
            {
                List <UltraGridColumn> listOfColumns = new List<UltraGridColumn>();
                // A GRIDTABLE value with no case leaves the list empty, so the loop below changes
                // nothing and only the fixed overrides can apply.
                switch (gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        listOfColumns = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGrid, false);
                        break;
                    case GRIDTABLE.SUMMARY_TABLE:
                        listOfColumns = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGridSummaryView, false);
                        break;
                    case GRIDTABLE.IMPORTLIST_TABLE:
                      listOfColumns = SharedGlobals.GetAllCoulumnsInAllBand(ref ultraGridImportList, false);
                        break;
                }

                string sColumnName = "";
                for (int i = listOfColumns.Count - 1; i >= 0; i--)
                {
                    sColumnName = listOfColumns[i].Key;
                    if (columnsTobeShown.Contains(sColumnName))
                    {
                        listOfColumns[i].Hidden = false;
                    }
                    else
                    {
                        listOfColumns[i].Hidden = true;
                    }
                }

                // These overrides run after the general pass, so they win over columnsTobeShown.
                // For example, a compound-table list that names the precursor-ion column still
                // leaves band 3's copy of it hidden. The import list has no override. A grid with
                // fewer than four bands makes Bands[3] throw, and the catch below absorbs it.
                switch (gridTable)
                {
                    case GRIDTABLE.COMPOUND_TABLE:
                        ultraGrid.DisplayLayout.Bands[3].Columns[OPTCMPINFO_PRECURSORION].Hidden = true;
                        break;
                    case GRIDTABLE.SUMMARY_TABLE:
                        ultraGridSummaryView.DisplayLayout.Bands[0].Columns["MethodRowSelector"].Hidden = true;
                        ultraGridSummaryView.DisplayLayout.Bands[0].Columns["ProdIonRowSelector"].Hidden = false;
                        break;     
                }
             }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Paints the background of each visible cell in the row and leaves hidden cells as they
        /// were. The row's own Appearance is not touched. A null row returns at once.
        /// </summary>
        private static void ChangeGridRowColor(ref UltraGridRow gridRow, Color color)
        {
            if (gridRow == null) return;
            ColumnsCollection columnsInBand = gridRow.Band.Columns;
            string sKeyName = "";
            for (int i = columnsInBand.Count - 1; i >= 0; i--)
            {
                sKeyName = columnsInBand[i].Key;
                if (!columnsInBand[i].Hidden)
                {
                    gridRow.Cells[sKeyName].Appearance.BackColor = color;
                }
            }
        }

        /// <summary>
        /// Colours a row's visible cells from a validation result. A duplicate record gets the
        /// error colour on every visible cell. Any other result reaches the else branch, where only
        /// cells whose column Key is in invalidFields get the error colour and the rest turn white.
        /// Hidden cells are skipped throughout. Exceptions are swallowed.
        /// </summary>
        private static void ChangeGridRowColor(Globals.RECORD_VALIDATION validation,
            System.Collections.ArrayList invalidFields, ref UltraGridRow gridRow)
        {
            try
            {
                ColumnsCollection columnsInBand = gridRow.Band.Columns;
                string sKeyName = "";
                if (validation == Globals.RECORD_VALIDATION.VALID_RECORD)
                {
                    gridRow.Appearance.BackColor = Color.White;
                    for (int i = columnsInBand.Count - 1; i >= 0; i--)
                    {
                        sKeyName = columnsInBand[i].Key;
                        if (!columnsInBand[i].Hidden)
                        {
                            gridRow.Cells[sKeyName].Appearance.BackColor = Color.White;
                        }
                    }
                }

                // This test is not chained to the VALID_RECORD one above, so a valid record also
                // falls into the else branch below. That branch repaints each visible cell from
                // invalidFields.
                if (validation == Globals.RECORD_VALIDATION.DUPLICATE_RECORD)
                {
                    gridRow.Appearance.BackColor = Color.White;
                    for (int i = columnsInBand.Count - 1; i >= 0; i--)
                    {
                        sKeyName = columnsInBand[i].Key;
                        if (!columnsInBand[i].Hidden)
                        {
                            gridRow.Cells[sKeyName].Appearance.BackColor = Globals.COLOR_ERROR;
                        }
                    }
                }
                else
                {
                    gridRow.Appearance.BackColor = Color.White;
                    for (int i = columnsInBand.Count - 1; i >= 0; i--)
                    {
                        sKeyName = columnsInBand[i].Key;
                        if (!columnsInBand[i].Hidden)
                        {
                            if (invalidFields.Contains(sKeyName))
                            {
                                gridRow.Cells[sKeyName].Appearance.BackColor = Globals.COLOR_ERROR;
                            }
                            else
                            {
                                gridRow.Cells[sKeyName].Appearance.BackColor = Color.White;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region Menu and Tool buttons

        #region Create MenuItem Items

        /// <summary>
        /// Maps a menu item name to the CONTEXT_MENU_ITEMS value with the same spelling, ignoring
        /// case, and returns that value's icon. For example, "copy" parses to COPY and yields the
        /// Copy image. A name matching no enum member leaves NONE, so the result is null and the
        /// item gets no image.
        /// </summary>
        private Image GetImageFromResource(string menuItemName)
        {
            CONTEXT_MENU_ITEMS menuItem = CONTEXT_MENU_ITEMS.NONE;
            try
            {
                menuItem = (CONTEXT_MENU_ITEMS)Enum.Parse(typeof(CONTEXT_MENU_ITEMS), menuItemName, true);
            }
            catch (Exception) { }
            return GetImageFromResource(menuItem);
        }

        /// <summary>
        /// Only the listed commands have icons. DELETE and DELETE_ROW share one image, and every
        /// other value returns null.
        /// </summary>
        private Image GetImageFromResource(CONTEXT_MENU_ITEMS menuItem)
        {
            switch (menuItem)
            {  
                case CONTEXT_MENU_ITEMS.OPEN_DATABASE:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.LoadDatabase;
                case CONTEXT_MENU_ITEMS.SAVE_DATABASE:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.SaveDatabase;
                case CONTEXT_MENU_ITEMS.SAVEAS_DATABASE:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.SaveAsDatabase;
                case CONTEXT_MENU_ITEMS.COPY:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.Copy;
                case CONTEXT_MENU_ITEMS.CUT:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.Cut;
                case CONTEXT_MENU_ITEMS.DELETE:
                case CONTEXT_MENU_ITEMS.DELETE_ROW:
                    return Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resources.Delete;                      
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the form's main menu strip from the MainMenuItems resource. Any failure, such
        /// as malformed XML or a MenuItem without a Name, is swallowed and leaves the menu partly
        /// built.
        /// </summary>
        private void CreateMainMenuItems()
        {
            try
            {
                string sMenuItems = Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.MainMenuItems;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sMenuItems);
                // Clearing the map makes a repeat call rebuild every item instead of reusing ones
                // attached to the old strip.
                m_mapMainMenuItems.Clear();

                string eventName = "";
                MethodInfo mi;
                string sKeyValue = string.Empty;

                // "//MenuItem" selects MenuItem elements at any depth, so nested definitions are
                // registered too. When a Name repeats, only the first node creates an item and
                // later ones are ignored.
                foreach (XmlNode node in doc.SelectNodes("//MenuItems//MenuItem"))
                {
                    sKeyValue = node.Attributes["Name"].Value;
                    if (!m_mapMainMenuItems.ContainsKey(sKeyValue))
                    {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem();
                        Type menuItemType = menuItem.GetType();
                        menuItem.Name = sKeyValue;
                        if (node.Attributes["Text"] != null && !string.IsNullOrEmpty(node.Attributes["Text"].Value))
                        {
                            menuItem.Text = node.Attributes["Text"].Value;
                        }
                        if (node.Attributes["ShortcutKey"] != null && !string.IsNullOrEmpty(node.Attributes["ShortcutKey"].Value))
                        {
                            menuItem.ShowShortcutKeys = true;
                            menuItem.ShortcutKeys = SharedGlobals.GetShortcutKey(node.Attributes["ShortcutKey"].Value);
                        }

                        // The item goes into the map before its handlers are bound. An item whose
                        // handler method cannot be found therefore stays in the map and can still
                        // be placed by the Mapping section.
                        m_mapMainMenuItems.Add(sKeyValue, menuItem);

                        // Images are keyed by the item's Name attribute, not its Text, using the
                        // enum name lookup above.
                        menuItem.Image = GetImageFromResource(sKeyValue);
                        menuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
                        if (node.Attributes["Type"] != null && !string.IsNullOrEmpty(node.Attributes["Type"].Value))
                        {
                            string sType = node.Attributes["Type"].Value;
                            switch (sType)
                            {
                                case "CheckBox":
                                    menuItem.CheckOnClick = true;
                                    break;
                            }
                        }

                        try
                        {


                            // The OnClick attribute names a non-public instance method of this
                            // form. Without it, every item shares menuItem_Click, which then has
                            // to tell items apart itself, for example by Name.
                            if (node.Attributes["OnClick"] == null ||
                                string.IsNullOrEmpty(node.Attributes["OnClick"].Value))
                            {
                                eventName = "menuItem_Click";
                            }
                            else
                            {
                                eventName = node.Attributes["OnClick"].Value;
                            }

                            mi = null;

                            mi = this.GetType().GetMethod(eventName,
                                                BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
                            // When no such method exists, continue moves on to the next node, so
                            // the item gets neither a Click nor a DropDownOpening handler.
                            if (mi == null) continue;
                            foreach (EventInfo ei in menuItemType.GetEvents())
                            {
                                if (ei.Name == "Click")
                                {
                                    Delegate del = Delegate.CreateDelegate(ei.EventHandlerType, this,
                                                                           eventName);
                                    ei.AddEventHandler(menuItem, del);
                                }
                            }

                            // This repeats the same lookup for the same eventName. The handler
                            // attached here is always menuItem_DropDownOpening, whatever OnClick
                            // says. It is attached only when the OnClick method was found.
                            mi = null;
                            mi = this.GetType().GetMethod(eventName,
                                                BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
                            if (mi == null) continue;
                            foreach (EventInfo ei in menuItemType.GetEvents())
                            {
                                if (ei.Name == "DropDownOpening")
                                {
                                    Delegate del = Delegate.CreateDelegate(ei.EventHandlerType, this,
                                                                           "menuItem_DropDownOpening");
                                    ei.AddEventHandler(menuItem, del);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failed delegate binding only affects this item and is written to
                            // the console; the loop continues.
                            Console.Write(ex.Message);
                        }
                    }
                }

                // The strip is cleared and, on the first call only, added to the form's controls.
                // This lets the method be called again without adding a second strip.
                m_mainMenu.Items.Clear();
                if (!Controls.Contains(m_mainMenu))
                {

                    Controls.Add(m_mainMenu);

                    // Registering the strip as MainMenuStrip makes WinForms treat it as the form's
                    // main menu.
                    MainMenuStrip = m_mainMenu;


                }

                string mainMenuName = "";
                // Each child of Mapping becomes one top-level menu. A name not defined under
                // MenuItems gets a new item whose text is that name, and a Text attribute here
                // overrides the item's text in both cases. A document with no Mapping element
                // makes SelectSingleNode return null and ends the build in the catch.
                foreach (XmlNode parentNode in doc.SelectSingleNode("//Mapping").ChildNodes)
                {
                    mainMenuName = parentNode.Attributes["Name"].Value;
                    ToolStripMenuItem parentMenuItem = null;
                    if (m_mapMainMenuItems.ContainsKey(mainMenuName))
                    {
                        parentMenuItem = m_mapMainMenuItems[mainMenuName];
                    }
                    else
                    {
                        parentMenuItem = new ToolStripMenuItem(mainMenuName);
                    }

                    if (parentNode.Attributes["Text"] != null)
                    {
                        parentMenuItem.Text = parentNode.Attributes["Text"].Value;
                    }
                    
                    m_mainMenu.Items.Add(parentMenuItem);
                    if (parentNode.HasChildNodes)
                    {
                        // Child menus draw on the same map, so items defined in MenuItems are
                        // reused rather than duplicated. Because a WinForms ToolStripItem has a
                        // single owner, placing the same name in two menus leaves it only in the
                        // last one.
                        parentMenuItem.DropDownItems.AddRange(CreateChildMenuItmes(parentNode, ref m_mapMainMenuItems).ToArray());
                    }
                    
                }
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Rebuilds the Infragistics toolbars from the ToolbarButtons resource. One ButtonTool is
        /// created per distinct MenuItem name, and one toolbar per Mapping child. Exceptions are
        /// written to the console and end the build early.
        /// </summary>
        private void CreateToolBarItems()
        {
            try
            {
                string sMenuItems = Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.ToolbarButtons;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sMenuItems);

                string sKeyValue = string.Empty;
                m_mapToolbarItems.Clear();

                // Tools and toolbars are cleared before rebuilding, and customizing and moving are
                // turned off. That keeps the layout exactly as the XML defines it.
                ultraToolbarsManager.Tools.Clear();
                ultraToolbarsManager.ToolbarSettings.ToolSpacing = 6;
                ultraToolbarsManager.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
                ultraToolbarsManager.LockToolbars = true;
                ultraToolbarsManager.ImageTransparentColor = System.Drawing.Color.Magenta;
                ultraToolbarsManager.UseLargeImagesOnToolbar = true;

                foreach (XmlNode node in doc.SelectNodes("//MenuItems//MenuItem"))
                {
                    sKeyValue = node.Attributes["Name"].Value;
                    if (!m_mapToolbarItems.ContainsKey(sKeyValue))
                    {
                       ButtonTool menuItem = new ButtonTool(sKeyValue);
                       // The same resource image serves both small and large appearances. Since
                       // large images are used on the toolbar, that is the one displayed.
                       menuItem.SharedProps.AppearancesSmall.Appearance.Image = GetImageFromResource(menuItem.Key);
                       menuItem.SharedProps.AppearancesLarge.Appearance.Image = GetImageFromResource(menuItem.Key);
                        if (node.Attributes["Text"] != null && !string.IsNullOrEmpty(node.Attributes["Text"].Value))
                        {
                            menuItem.SharedProps.Caption = node.Attributes["Text"].Value;
                        }

                        m_mapToolbarItems.Add(sKeyValue, menuItem);
                        // The tool must be in the manager's root collection before a toolbar can
                        // add it by key further down.
                        ultraToolbarsManager.Tools.Add(menuItem); 
                    }
                }

                ultraToolbarsManager.Toolbars.Clear();
                string strMenuName = "";
                int iColumnCount = 0;
                foreach (XmlNode parentNode in doc.SelectSingleNode("//Mapping").ChildNodes)
                {
                    strMenuName = parentNode.Attributes["Name"].Value;
                    UltraToolbar ultraToolbar = ultraToolbarsManager.Toolbars.AddToolbar(strMenuName);

                    ultraToolbar.DockedRow = 0;
                    // The post-increment and the extra increment below advance the column by two
                    // per toolbar. The first three toolbars therefore dock in row 0 at columns 0,
                    // 2 and 4.
                    ultraToolbar.DockedColumn = iColumnCount++;

                    iColumnCount++;
                    if (parentNode.Attributes["Text"] != null && !string.IsNullOrEmpty(parentNode.Attributes["Text"].Value))
                    {
                        ultraToolbar.Text = parentNode.Attributes["Text"].Value;      
                    }

                    if (parentNode.HasChildNodes)
                    {
                        foreach (XmlNode childNode in parentNode.ChildNodes)
                        {
                            // Children with no Name, or with a name not registered above, are
                            // skipped silently, so a toolbar can end up empty.
                            if (childNode.Attributes["Name"] != null && !string.IsNullOrEmpty(childNode.Attributes["Name"].Value))
                            {
                                sKeyValue = childNode.Attributes["Name"].Value;
                                if (m_mapToolbarItems.ContainsKey(sKeyValue))
                                {
                                    // AddTool by key places an instance of the root tool defined
                                    // above on this toolbar.
                                    ultraToolbar.Tools.AddTool(sKeyValue);     
                                }
                            }
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }
        }

        /// <summary>
        /// Builds the context menu items from the ContextMenuItems resource into
        /// m_mapContextMenuItems. Only direct children of MenuItems become top-level entries, and
        /// nested nodes become their submenus. This method stores the items in the map only; it
        /// attaches them to no strip.
        /// </summary>
        private void CreateContextMenuItems()
        {
            try
            {
                string sMenuItems = Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties.Resource.ContextMenuItems;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sMenuItems);

                XmlNode menuItems = doc.SelectSingleNode("//MenuItems");
                XmlNodeList childNodeList = menuItems.ChildNodes;

                m_mapContextMenuItems.Clear();

                string eventName = "";
                MethodInfo mi;

                foreach (XmlNode node in childNodeList)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    Type menuItemType = menuItem.GetType();

                    // Text and Name attributes are required here. A missing one, or a repeated
                    // Name that makes Dictionary.Add throw, is caught by the outer catch and stops
                    // the build at that node.
                    menuItem.Text = node.Attributes["Text"].Value;
                    menuItem.Name = node.Attributes["Name"].Value;
                    m_mapContextMenuItems.Add(node.Attributes["Name"].Value, menuItem);

                    // Submenus are built before this item's handler is bound, so a later failure
                    // in binding does not drop its children.
                    if (node.HasChildNodes)
                    {
                        menuItem.DropDownItems.AddRange(CreateChildMenuItmes(node, ref m_mapContextMenuItems).ToArray());
                    }

                    try
                    {
                    

                    if (node.Attributes["OnClick"] == null || string.IsNullOrEmpty(node.Attributes["OnClick"].Value))
                    {
                        eventName = "menuItem_Click";
                    }
                    else
                    {
                        eventName = node.Attributes["OnClick"].Value;
                    }

                    if (node.Attributes["Type"] != null && !string.IsNullOrEmpty(node.Attributes["Type"].Value))
                    {
                        string sType = node.Attributes["Type"].Value;
                        switch (sType)
                        {
                            case "CheckBox":
                                menuItem.CheckOnClick = true;
                                break;
                        }
                    }

                    mi = null;

                    mi = this.GetType().GetMethod(eventName,
                                        BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
                    // The continue here skips only the Click binding, because the item and its
                    // submenu are already registered.
                    if (mi == null) continue;
                    foreach (EventInfo ei in menuItemType.GetEvents())
                    {
                        if (ei.Name == "Click")
                        {
                            Delegate del = Delegate.CreateDelegate(ei.EventHandlerType, this, eventName);
                            ei.AddEventHandler(menuItem, del);
                        }
                    }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the items for xmlNode's children, in document order, recursing into
        /// grandchildren. New items are recorded in mapMenuItems, which the caller shares. A child
        /// with an empty Name becomes a separator. A Name already in the map reuses the existing
        /// item, so definitions from the MenuItems section keep their text, shortcut and handler. A
        /// child with no Name attribute throws a NullReferenceException, which reaches the caller's
        /// catch.
        /// </summary>
        private List<ToolStripItem> CreateChildMenuItmes(XmlNode xmlNode, ref Dictionary<string, ToolStripMenuItem> mapMenuItems)
        {
            List<ToolStripItem> subMenuItem = new List<ToolStripItem>();
            string eventName = "";
            MethodInfo mi;
            
            string sKeyValue = string.Empty;
            ToolStripMenuItem tmpMenuItem = null;

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                sKeyValue = childNode.Attributes["Name"].Value;
                if (!mapMenuItems.ContainsKey(sKeyValue))
                {
                    // An empty name is never added to the map, so every empty-named child yields a
                    // fresh separator.
                    if (string.IsNullOrEmpty(sKeyValue))
                    {
                        subMenuItem.Add(new ToolStripSeparator());
                        continue;
                    }

                    tmpMenuItem = new ToolStripMenuItem();
                    Type menuItemType = tmpMenuItem.GetType();
                    tmpMenuItem.Name = childNode.Attributes["Name"].Value;
                    tmpMenuItem.Image = GetImageFromResource(tmpMenuItem.Name);
                    tmpMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
                    mapMenuItems.Add(childNode.Attributes["Name"].Value, tmpMenuItem);
                    if (childNode.Attributes["Text"] != null && !string.IsNullOrEmpty(childNode.Attributes["Text"].Value))
                    {
                        tmpMenuItem.Text = childNode.Attributes["Text"].Value;
                    }
                    if (childNode.Attributes["ShortcutKey"] != null && !string.IsNullOrEmpty(childNode.Attributes["ShortcutKey"].Value))
                    {
                        tmpMenuItem.ShowShortcutKeys = true;
                        // SharedGlobals.GetShortcutKey converts the attribute text into the Keys
                        // value for the shortcut.
                        tmpMenuItem.ShortcutKeys = SharedGlobals.GetShortcutKey(childNode.Attributes["ShortcutKey"].Value);
                    }

                    try
                    {

                        // Handler binding follows the same rule as the top-level items. OnClick
                        // names a non-public instance method, and menuItem_Click is the default.
                        if (childNode.Attributes["OnClick"] == null || string.IsNullOrEmpty(childNode.Attributes["OnClick"].Value))
                        {
                            eventName = "menuItem_Click";
                        }
                        else
                        {
                            eventName = childNode.Attributes["OnClick"].Value;
                        }


                        mi = null;
                        mi = this.GetType().GetMethod(eventName, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
                        if (mi == null) continue;
                        foreach (EventInfo ei in menuItemType.GetEvents())
                        {
                            if (ei.Name == "Click")
                            {
                                Delegate del = Delegate.CreateDelegate(ei.EventHandlerType, this, eventName);
                                ei.AddEventHandler(tmpMenuItem, del);
                            }
                        }



                    }
                    catch (Exception) { }
                }

                // Both new and existing items are taken from the map here. For example, a Mapping
                // child "COPY" already defined under MenuItems returns that earlier item, and any
                // nested nodes add further entries to its drop-down.
                tmpMenuItem = mapMenuItems[sKeyValue];
                subMenuItem.Add(tmpMenuItem);
                if (childNode.HasChildNodes)
                {
                    tmpMenuItem.DropDownItems.AddRange(CreateChildMenuItmes(childNode, ref mapMenuItems).ToArray());
                }

            }
            return subMenuItem;
        }

        #endregion

        #endregion

        #region Read configuration settings

        /// <summary>
        /// Writes a default settings file and returns true, or logs the exception to the console
        /// and returns false. The three column lists start with every column name in the same
        /// order. The summary fill list holds the five ion and instrument values. Every other
        /// setting is written as an empty element. Save replaces any existing file at fileName.
        /// </summary>
        private static bool CreateConfigurationFile(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                 doc = new XmlDocument();
                 XmlElement rootNode = doc.CreateElement("configuration");

                 // One comma-separated string feeds the shown columns, the column order and the
                 // fill-menu list, so all three start identical.
                 String sAllColumnHeaders = "CompoundName,VialNumber,Formula,NominalMass,GroupName,PrecursorIon,ProductIon,Fragmentor,CollisionEnergy,Abundance,CellAcceleratorVoltage,IsPrimaryMRM,IsTriggerMRM,TriggerEntranceDelayTime,TriggerDelayTime,TriggerWindow,TriggerMRMThreshold,Flagged,FlagID";
                 XmlElement tempElement = doc.CreateElement("ShowGridColumns");
                 tempElement.InnerText = sAllColumnHeaders;
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("ColumnSequence");
                 tempElement.InnerText = sAllColumnHeaders;
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("ColumnsForFillMenuCompoundTable");
                 tempElement.InnerText = sAllColumnHeaders;
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("SummaryTableColumnsForFillMenu");
                 tempElement.InnerText = "PrecursorIon,ProductIon,Fragmentor,CollisionEnergy,Abundance";
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("CompsWithPrecProdIons");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("DateFrom");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("DateTo");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("FilterOff");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("SearchText");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("MatchEntireWord");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("SelectedSearchColumns");
                 rootNode.AppendChild(tempElement);

                 // The formula and compound-name elements are named by class constants rather than
                 // literals. Readers must look up those elements by the same constants.
                 tempElement = doc.CreateElement(CompoundsBrowserUI.OPTCMPINFO_FORMULA);
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("GroupName");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("InstrumentModel");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("Polarity");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("ProjectName");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("MethodName");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement(CompoundsBrowserUI.OPTCMPINFO_COMPOUND_NAME);
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("ShowAllRecords");
                 rootNode.AppendChild(tempElement);

                 tempElement = doc.CreateElement("ShowResult");
                 rootNode.AppendChild(tempElement);


                 // The root is attached to the document only after all of its children are
                 // appended. Saving then writes the whole tree at once.
                 doc.AppendChild(rootNode);
                 doc.Save(fileName);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in OptimatorUI.CreateConfigurationFile(): " + ex.Message);
             }
            return false;
        }


        /// <summary>
        /// Loads saved settings into the filter and search controls, the menu check marks and the
        /// application mode. Each value is read by name with GetConfigDefaultSettingValue. Any
        /// exception ends the method silently, so controls after the failing step keep whatever
        /// state they had.
        /// </summary>
        private void ReadConfiguration()
        {
            try
            {
                string settingValue;

                // This is an exact, case-sensitive comparison with "True". The other boolean
                // settings below use a case-insensitive Compare, so "true" checks the match-word
                // box but leaves this one unchecked.
                if("True" == GetConfigDefaultSettingValue("CompsWithPrecProdIons"))
                {
                    ckKnownPrecursorProductIons.Checked = true;
                }
                else
                {
                    ckKnownPrecursorProductIons.Checked = false;
                }

                // Only DateFrom decides whether the date filter is on. DateTo is then copied even
                // if it is empty.
                if (string.IsNullOrEmpty(GetConfigDefaultSettingValue("DateFrom")))
                {
                    ckDate.Checked = false;
                }
                else
                {
                    ckDate.Checked = true;
                    dtpFromDate.Text = GetConfigDefaultSettingValue("DateFrom");
                    dtpToDate.Text = GetConfigDefaultSettingValue("DateTo");
                }

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("GroupName");
                // Each optional filter follows the same pattern: an empty value unchecks its box
                // and leaves the combo text unchanged, and a non-empty value checks the box and
                // fills the combo.
                if (string.IsNullOrEmpty(settingValue))
                {
                    ckGroupName.Checked = false;
                }
                else
                {
                    ckGroupName.Checked = true;
                    ultraComboGroupName.Text = settingValue;
                }

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("InstrumentModel");
                if (string.IsNullOrEmpty(settingValue))
                {
                    ckModel.Checked = false;
                }
                else
                {
                    ckModel.Checked = true;
                    ultraComboModel.Text = settingValue;
                }
                
                settingValue = "";    
                settingValue = GetConfigDefaultSettingValue("ProjectName");
                if (string.IsNullOrEmpty(settingValue))
                {
                    ckProjectName.Checked = false;
                }
                else
                {
                    ckProjectName.Checked = true;
                    this.ultraComboProjectName.Text = settingValue;
                }

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("MethodName");
                if (string.IsNullOrEmpty(settingValue))
                {
                    ckMethod.Checked = false;
                }
                else
                {
                    ckMethod.Checked = true;
                    ultraComboMethod.Text = settingValue;
                }

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("Polarity");

                if (string.IsNullOrEmpty(settingValue))
                {
                    ckPolarity.Checked = false;
                }
                else
                {
                    ckPolarity.Checked = true;
                    cmbPolarity.Text = settingValue;
                }

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("SearchText");
                txtSearchText.Text = settingValue;

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("MatchEntireWord");
                if (string.Compare(bool.TrueString, settingValue, true) == 0)
                {
                    ckMatchExactWord.Checked = true;
                }
                else
                {
                    ckMatchExactWord.Checked = false;
                }

                settingValue = "";
                // The stored flag is the inverse of the checkbox: "True" for FilterOff unchecks
                // ckEnableFilter. The handler is detached while the value is set so that
                // ckEnableFilters_CheckedChanged does not run during loading. The panel's Enabled
                // state is therefore set by hand before the handler is attached again.
                settingValue = GetConfigDefaultSettingValue("FilterOff");
                this.ckEnableFilter.CheckedChanged -= new EventHandler(ckEnableFilters_CheckedChanged);
                if (string.Compare(bool.TrueString, settingValue, true) == 0)
                {
                    ckEnableFilter.Checked = false;
                }
                else
                {
                    ckEnableFilter.Checked = true;
                }
                panelFilters.Enabled = ckEnableFilter.Checked;
                this.ckEnableFilter.CheckedChanged += new EventHandler(ckEnableFilters_CheckedChanged);
                                

                settingValue = "";
                
                settingValue = GetConfigDefaultSettingValue("ShowAllRecords");
                // As with the filter box, the handler is detached while loading.
                // SetVisibilityOnShowAllRecordsChange is called directly so its effect still
                // applies once.
                ckShowAllRecords.CheckedChanged -= new EventHandler(ckShowAllRecords_CheckedChanged);
                if (string.Compare(bool.TrueString, settingValue, true) == 0)
                {
                    this.ckShowAllRecords.Checked = true;
                }
                else
                {
                    this.ckShowAllRecords.Checked = false;
                }
                SetVisibilityOnShowAllRecordsChange();
                ckShowAllRecords.CheckedChanged += new EventHandler(ckShowAllRecords_CheckedChanged);

                // The summary view is checked on every load regardless of stored settings.
                ckSummaryView.Checked = true;

                settingValue = "";
                settingValue = GetConfigDefaultSettingValue("ProjectType");
                // Only "PEPTIDE", in any letter case, selects peptide mode. Any other value,
                // including an empty one, resets the mode to NONE.
                if (string.Compare(OPTIMIZER_APPMODE.PEPTIDE.ToString(), settingValue, true) == 0)
                {
                    m_OptimizerAppMode = OPTIMIZER_APPMODE.PEPTIDE;
                }
                else
                {
                    m_OptimizerAppMode = OPTIMIZER_APPMODE.NONE;
                }

                settingValue = "";

                // The same check state is written to the main-menu and context-menu copies of the
                // item so that they agree. Both dictionaries must already hold this key, or the
                // lookup throws and the catch skips PerformAction.
                settingValue = GetConfigDefaultSettingValue("IsHighResolutionIonOn");
                if (string.Compare(bool.TrueString, settingValue, true) == 0)
                {
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = true;
                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = true;
                }
                else
                {
                    m_mapMainMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = false;
                    m_mapContextMenuItems[CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS.ToString()].Checked = false;
                }
                // PerformAction runs after both check marks are set, so the high-resolution action
                // sees the loaded state.
                PerformAction(CONTEXT_MENU_ITEMS.HIGH_RESOLUTION_IONS);
            }
            catch (Exception)
            {
            }
        }

        


        #endregion
    }
}
