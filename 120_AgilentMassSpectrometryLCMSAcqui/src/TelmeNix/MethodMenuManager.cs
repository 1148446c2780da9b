using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition;
using TR = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    /// <summary>
    /// Keeps the method pane's menu entries and the recent-methods list together, so the menu, the
    /// MRU combo box and the "LoadAcquisitionMethod" entries stay in step.
    /// </summary>
    class MethodMenuManager
    {
        private List<IMenuInfo> m_MethodPaneMenu = new List<IMenuInfo>();

        /// <summary>
        /// Most recent method first, at most six entries, with no two paths differing only in case.
        /// </summary>
        private List<string> m_MRUMethods = new List<string>();
        /// <summary>
        /// Returns the Most Recent Used Methods (MRU) List.
        /// </summary>
        public List<string> MRUMethods
        {
            get { return m_MRUMethods; }
        }
        // Current instrument operation modes.
        private InstrumentMode m_instrMode;

        /// <summary>
        /// Set whenever the menu list is edited in place, so the owner knows the menu needs
        /// rebuilding.
        /// </summary>
        private bool m_IsMenuChanged = false;

        public bool IsMenuChanged
        {
            get { return m_IsMenuChanged; }
            set { m_IsMenuChanged = value; }
        } //IsMenuChanged

        // Reference to MRU method combo box in the task pane.
        private CustomComboBox m_MruMethodsTSComboBox;

        // Read Only Property to return the menu items for this method pane.
        public List<IMenuInfo> MethodPaneMenu
        {
            get { return m_MethodPaneMenu; }
        }

        /// <summary>
        /// Write-only property to set the MRU Method Combobox
        /// </summary>
        public CustomComboBox MruMethodsTSComboBox
        {
            set { m_MruMethodsTSComboBox = value; }
        }

        /// <summary>
        /// Cleared around every SelectedIndex change made from code, so the combo box handler can
        /// tell those apart from a user pick. Each clear is paired with a finally that sets it back
        /// to true.
        /// </summary>
        private bool m_mruPerformSelectIndexChange = true;
        internal bool MruPerformSelectIndexChange
        {
            get { return m_mruPerformSelectIndexChange; }
            set { m_mruPerformSelectIndexChange = value; }
        } //MruPerformSelectIndexChange


        // CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instrMode">Instrument Mode</param>
        public MethodMenuManager( InstrumentMode instrMode )
        {
            //Debug: Assume that the module manager will create this instance so instantiate trace.
            TR.TR_SET_MODULE("MethodPane");

            try
            {
                TR.Entry(1, "MethodMenuManager::MethodMenuManager");
                m_instrMode = instrMode;
            }
            finally
            {
                TR.Exit(1, "MethodMenuManager::MethodMenuManager");
            }
        }

        #region Menu

        /// <summary>
        /// Clears the menu items of this pane.
        /// </summary>
        public void ClearMethodPaneMenu()
        {
            TR.Entry(3, "MethodMenuManager.ClearMethodPaneMenu");

            try
            {
                if (null != m_MethodPaneMenu)
                {
                    m_MethodPaneMenu.Clear();
                }
            }
            catch (Exception e)
            {
                TR.TraceException(1, "MethodMenuManager.ClearMethodPaneMenu", e);
                throw;
            }
            finally
            {
                TR.Exit(3, "MethodMenuManager.ClearMethodPaneMenu");
            }
        }

        /// <summary>
        /// Dynamically builds the application menu for this pane's menu.
        /// </summary>
        public void InitializeMethodPaneMenu()
        {
            TR.Entry(3, "MethodMenuManager.InitializeMethodPaneMenu");

            try
            {
                // Menu order is fixed: New, separator, Load, Save, Save As, separator, Apply in
                // online mode only, Reset, then the MRU block.
                IMenuInfo newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "MethodPane.NewMethod";
                newMenuInfo.DisplayName = Resource1.IDS_NEWMETHOD_MENU_NAME;
                newMenuInfo.ToolTip = Resource1.NewMethodTooltip;
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = false;

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "Separator1";
                newMenuInfo.DisplayName = "-";
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = true;

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "MethodPane.LoadMethod";
                newMenuInfo.DisplayName = Resource1.IDS_OPENMETHOD_MENU_NAME;
                newMenuInfo.ToolTip = Resource1.OpenMethodTooltip;
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = false;
                newMenuInfo.Shortcut = "Ctrl+O";

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "MethodPane.SaveMethod";
                newMenuInfo.DisplayName = Resource1.IDS_SAVE_METHOD_MENU_NAME;
                newMenuInfo.ToolTip = Resource1.SaveMethodTooltip;
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = false;
                newMenuInfo.Shortcut = "Ctrl+S";

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "MethodPane.SaveAsMethod";
                newMenuInfo.DisplayName = Resource1.IDS_SAVEAS_METHOD_MENU_NAME;
                newMenuInfo.ToolTip = Resource1.SaveAsMethodTooltip;
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = false;

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "Separator2";
                newMenuInfo.DisplayName = "-";
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = true;

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                if (InstrumentMode.Online == m_instrMode)
                {
                    newMenuInfo = new MenuInfo();
                    newMenuInfo.Name = "MethodPane.ApplyMethod";
                    newMenuInfo.DisplayName = Resource1.IDS_APPLYMETHOD_MENU_NAME;
                    newMenuInfo.ToolTip = Resource1.ApplyMethodTooltip;
                    newMenuInfo.Checked = false;
                    newMenuInfo.Enabled = true;
                    newMenuInfo.Separator = false;

                    // Add the MenuInfo to the MethodPaneMenu collection.
                    m_MethodPaneMenu.Add(newMenuInfo);
                }
              
                //add Menu of Reest method
                newMenuInfo = new MenuInfo();
                newMenuInfo.Name = "MethodPane.ResetMethod";
                newMenuInfo.DisplayName = Resource1.IDS_RESETMETHOD_MENU_NAME;
                newMenuInfo.ToolTip = Resource1.ResetMethodToolTip;
                newMenuInfo.Checked = false;
                newMenuInfo.Enabled = true;
                newMenuInfo.Separator = false;

                // Add the MenuInfo to the MethodPaneMenu collection.
                m_MethodPaneMenu.Add(newMenuInfo);

                // The MRU block starts with a separator named "MethodPane.menuSeparator".
                // UpdateMenu searches for that name, so it must not change.
                if ( 0 < m_MRUMethods.Count )
                {
                    newMenuInfo = new MenuInfo();
                    newMenuInfo.Name = "MethodPane.menuSeparator";
                    newMenuInfo.DisplayName = "-";
                    newMenuInfo.Checked = false;
                    newMenuInfo.Enabled = true;
                    newMenuInfo.Separator = true;

                    // Add the MenuInfo to the MethodPaneMenu collection.
                    m_MethodPaneMenu.Add(newMenuInfo);

                    int mruIndex = 0;
                    foreach (string method in m_MRUMethods)
                    {
                        newMenuInfo = new MenuInfo();

                        // The number in the name is the entry's position in m_MRUMethods, so
                        // "LoadAcquisitionMethod0" is always the most recent method.
                        newMenuInfo.Name = "LoadAcquisitionMethod" + mruIndex.ToString(CultureInfo.InvariantCulture);
                        string menuDisplayName = GetMethodDisplayName(method);

                        newMenuInfo.DisplayName = menuDisplayName;
                        // Only the most recent method is shown checked.
                        if (mruIndex == 0)
                        {
                            newMenuInfo.Checked = true;
                        }
                        else
                        {
                            newMenuInfo.Checked = false;
                        }
                        newMenuInfo.Enabled = true;
                        newMenuInfo.Separator = false;

                        // Add the MenuInfo to the MethodPaneMenu collection.
                        m_MethodPaneMenu.Add(newMenuInfo);

                        mruIndex++;
                    }
                }
            }
            catch (Exception e)
            {
                TR.TraceException(1, "MethodMenuManager.InitializeMethodPaneMenu", e);
                throw;
            }
            finally
            {
                TR.Exit(3, "MethodMenuManager.InitializeMethodPaneMenu");
            }
        }

        /// <summary>
        /// Sets the top method in MRU based on the passed in method, and shifts everything else down.
        /// If a method is already there in MRU, it will get removed from its old position and shifted to the top, with
        /// everything else moved down.
        /// </summary>
        /// <param name="method">Method</param>
        public void UpdateMRUMethods(string method)
        {
            try
            {
                TR.Entry(7, "MethodMenuManager.UpdateMRUMethods");

                // A null or empty method clears the combo box selection and unchecks the top MRU
                // entry, and leaves the list as it is.
                if (!string.IsNullOrEmpty(method))
                {
                    // Paths match without regard to case, so the same file opened with different
                    // casing keeps a single entry.
                    int index = m_MRUMethods.FindIndex(
                              delegate(string mruMethodPath)
                              {
                                  return string.Equals(method, mruMethodPath, StringComparison.OrdinalIgnoreCase);
                              }
                              );

                    // A method already in the list is moved to the top, so the list does not grow.
                    // A new method drops the sixth entry when the list is full, so the count never
                    // goes above six.
                    if (-1 != index)
                    {
                        m_MRUMethods.RemoveAt(index);
                    }
                    else if (m_MRUMethods.Count >= Globals.MRUMETHODSLIMIT)
                    {
                        // Remove the last item to make room for the new one.
                        m_MRUMethods.RemoveAt(5);
                    }

                    // Set the method as the first item in MRU
                    m_MRUMethods.Insert(0, method);

                    // The combo box items are rebuilt before SelectedIndex is set to 0, so index 0
                    // is the method just inserted.
                    UpdateMRUMethodsCombobox();
                    m_mruPerformSelectIndexChange = false;

                    try
                    {
                        // Throws if the combo box has not been set through MruMethodsTSComboBox.
                        m_MruMethodsTSComboBox.SelectedIndex = 0;
                    }
                    finally
                    {
                        m_mruPerformSelectIndexChange = true;
                    }

                    UpdateMenu();
                }//since our method is null
                else
                {
                    m_mruPerformSelectIndexChange = false;

                    try
                    {
                        m_MruMethodsTSComboBox.SelectedIndex = -1;
                        m_MruMethodsTSComboBox.Text = "";
                    }
                    finally
                    {
                        m_mruPerformSelectIndexChange = true;
                    }

                    //We need to uncheck the most recently used item
                    const string LOAD_METHOD_0 = "LoadAcquisitionMethod0";

                    // Only the first entry with this name is unchecked. The MRU list itself is not
                    // changed.
                    foreach (IMenuInfo imi in m_MethodPaneMenu)
                    {
                        if (string.Equals(imi.Name, LOAD_METHOD_0, StringComparison.Ordinal))
                        {
                            imi.Checked = false;
                            m_IsMenuChanged = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TR.TraceException(7, "MethodMenuManager.UpdateMRUMethods", e);
                throw;
            }
            finally
            {
                TR.Exit(7, "MethodMenuManager.UpdateMRUMethods");
            }

        }

        public void UpdateMRUMethodsCombobox()
        {
            try
            {
                TR.Entry(5, "MethodMenuManager::UpdateMRUMethodsCombobox()");

                // Update MRU methods dropdown control with the latest mru methods.
                m_MruMethodsTSComboBox.Items.Clear();
                // Items are cleared before MRUList is assigned.
                m_MruMethodsTSComboBox.ShowOnlyFileName = true;
                m_MruMethodsTSComboBox.MRUList = m_MRUMethods.ToArray();
            }
            finally
            {
                TR.Exit(5, "MethodMenuManager::UpdateMRUMethodsCombobox()");
            }
        }

        // Enable/Disable based on run started and show blank rules.
        internal void UpdateMRUMethodsComboboxState( bool runStarted,
                                                     bool showBlankMethod,
                                                     string method )
        {
            const string methodName = "MethodMenuManager.UpdateMRUMethodsComboboxState";

            TR.Entry(7, methodName);

            try
            {
                m_MruMethodsTSComboBox.ShowOnlyFileName = true;

                // if the run has started disable the mru and update the display text
                if (runStarted)
                {
                    // DropDown style is needed so that DisplayText can show a method that may not
                    // be in the MRU list while the control is disabled.
                    m_MruMethodsTSComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    m_MruMethodsTSComboBox.Enabled = false;

                    m_mruPerformSelectIndexChange = false;

                    try
                    {
                        m_MruMethodsTSComboBox.DisplayText = method;
                    }
                    finally
                    {
                        m_mruPerformSelectIndexChange = true;
                    }
                }
                else
                {
                    // if show blank is true then reset the combobox and display text to blank, ohterwise don't do anything.
                    if (showBlankMethod)
                    {
                        // When no run is active the style goes back to DropDownList, so the user
                        // can only pick from the list.
                        m_MruMethodsTSComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        m_MruMethodsTSComboBox.DisplayText = string.Empty;
                        m_mruPerformSelectIndexChange = false;

                        try
                        {
                            m_MruMethodsTSComboBox.SelectedIndex = -1;
                        }
                        finally
                        {
                            m_mruPerformSelectIndexChange = true;
                        }
                    } //if
                    else
                    {
                        m_MruMethodsTSComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                }//else
            }
            catch (Exception e)
            {
                TR.TraceException(7, methodName, e);
                // Restores the list-only style even when an update fails, so the control is not
                // left editable.
                m_MruMethodsTSComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                throw;
            }
            finally
            {
                TR.Exit(7, methodName);
            }

        }//UpdateMRUMethodsComboboxState

        /// <summary>
        /// Rebuilds only the part after "MethodPane.menuSeparator" and keeps the fixed entries
        /// before it.
        /// </summary>
        internal void UpdateMenu()
        {
            try
            {
                TR.Entry(9, "MethodMenuManager::UpdateMenu()");

                // Find the point where the menu separator was inserted.
                // or if there never was a separator, where to put it.

                int index = -1;
                bool sepIsInMenu = false;
                // If the separator is never found, index ends at Count - 1, the last fixed entry.
                // The removal below then keeps that entry and the separator is appended after it.
                foreach (IMenuInfo defMenuInfo in m_MethodPaneMenu)
                {
                    ++index;
                    if (string.Equals(defMenuInfo.Name, "MethodPane.menuSeparator", StringComparison.Ordinal))
                    {
                        sepIsInMenu = true;
                        break;
                    }
                }
                
                // if the separator is not found then we need to add itUpdate the method list.
                if (-1 < index)
                {
                    if (0 < m_MRUMethods.Count)
                    {
                        // remove methods after the separator from list
                        int i = index + 1;
                        // Removing at the same position shifts the next item down, so this loop
                        // deletes every entry after index.
                        while (i < m_MethodPaneMenu.Count)
                        {
                            m_MethodPaneMenu.RemoveAt(i);
                        }

                        int mruIndex = 0;
                        IMenuInfo newMenuInfo = null;
                        if (!sepIsInMenu)
                        {
                            newMenuInfo = new MenuInfo();
                            newMenuInfo.Name = "MethodPane.menuSeparator";
                            newMenuInfo.DisplayName = "-";
                            newMenuInfo.Checked = false;
                            newMenuInfo.Enabled = true;
                            newMenuInfo.Separator = true;

                            // Add the separator to the MethodPaneMenu collection.
                            m_MethodPaneMenu.Add(newMenuInfo);
                        }
                        foreach (string method in m_MRUMethods)
                        {
                            newMenuInfo = new MenuInfo();

                            newMenuInfo.Name = "LoadAcquisitionMethod" + mruIndex.ToString(CultureInfo.InvariantCulture);
                            string menuDisplayName = GetMethodDisplayName(method);

                            newMenuInfo.DisplayName = menuDisplayName;
                            if (mruIndex == 0)
                            {
                                newMenuInfo.Checked = true;
                            }
                            else
                            {
                                newMenuInfo.Checked = false;
                            }
                            newMenuInfo.Enabled = true;
                            newMenuInfo.Separator = false;

                            // Add the method to the MethodPaneMenu collection.
                            m_MethodPaneMenu.Add(newMenuInfo);

                            mruIndex++;
                        }
                    }
                    else //there are no menu items
                    {
                        // With an empty MRU list this also removes the entry at index. That is the
                        // separator when it is present, or the last entry otherwise.
                        for (int i = m_MethodPaneMenu.Count - 1; i >= index; --i)
                        {
                            m_MethodPaneMenu.RemoveAt(i);
                        }
                    }

                    m_IsMenuChanged = true;
                }
            }
            finally
            {
                TR.Exit(9, "MethodMenuManager::UpdateMenu()");
            }
        }

        #endregion Update Menus
        /// <summary>
        /// Paths under the customer methods folder are shown whole. Other paths are shortened to
        /// the first two segments, "...", and the file name, for example "T:\LCMS\...\run.m".
        /// </summary>
        private static string GetMethodDisplayName(string method)
        {
            TR.Entry(9, "MethodMenuManager::GetMethodDisplayName()");
            string menuDisplayName;
            try
            {
                PelriBex.IPelriBex helper = new PelriBex.PelriBex();

                menuDisplayName = null;
                char separator = System.IO.Path.DirectorySeparatorChar;
                string methodHome = System.IO.Path.Combine(helper.GetCustomerHome(), "methods" + separator);
                bool isDefaultDirectory = false;
                // Ordinal comparison is case-sensitive, so a path with different casing than the
                // methods folder gets the shortened form.
                isDefaultDirectory = method.StartsWith(methodHome, StringComparison.Ordinal);
                if (!isDefaultDirectory)
                {
                    string[] tokens = null;
                    tokens = method.Split(new char[] { separator });
                    // Expects at least two separated segments; a path with no separator
                    // throws IndexOutOfRangeException.
                    menuDisplayName += tokens[0] + separator + tokens[1] + separator + "...";   // for ex. T: \LCMS\..
                    // The substring keeps the leading separator before the file name.
                    menuDisplayName += method.Substring(method.LastIndexOf(separator));
                }
                else
                {
                    menuDisplayName = method;
                }
                return menuDisplayName;
            }
            finally
            {
                TR.Exit(9, "MethodMenuManager::GetMethodDisplayName()");
            }
        }
    }
}
