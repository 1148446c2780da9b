/*
 * Presents one tab per instrument module so a user can review each module's configuration and
 * reorder modules that share a device name. Initialize takes parallel arrays of modules and module
 * types. GetOrderedDevices groups them by device name, sorts each group by ordinal number and
 * builds one DeviceConfigControl per module, and each control goes on its own tab. An arrow press
 * on a control raises Ordering, which swaps the selected tab with its neighbour and exchanges
 * their ordinal numbers and arrow states. GetDeviceConfigControls and GetUpdatedModules read the
 * tabs in their current order and copy each control's ordinal back into its module, so they give
 * useful results only after Initialize has filled the tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using FensaVan = Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    // Inside the namespace, so that it is found before the namespace of that name in referenced assemblies.
    using AgtVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    /// <summary>
    /// This User Control will be used to edit the relationship b/w device ordinals and device
    /// </summary>
    [Guid("CC11C4D9-2F2D-4d8c-B82F-DF323E7AC76F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IVoyDeviceConfig))] 
    public class DeviceConfig : UserControl, IVoyDeviceConfig
    {
        /// <summary>
        /// Kept here as well as on the controls so that tabs built by a later Initialize call
        /// receive the current read-only state, not only the tabs present when Readonly was set.
        /// </summary>
        private bool _readonly = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds one TabPage per module; the first child control of each page is the configuration
        /// control that the other members read, so the tab order is the module order they report.
        /// </summary>
        private System.Windows.Forms.TabControl tabDevice;
        private System.Windows.Forms.GroupBox grpBoxDeviceConfigTab;

        public DeviceConfig()
        {
            AgtVoyTrace.TraceMe.Entry(1, "DeviceConfig.DeviceConfig");
            InitializeComponent();
            // Routes F1 help requests on this control to the help of whichever tab is currently
            // selected.
            this.HelpRequested += new HelpEventHandler(DeviceConfig_HelpRequested);
            AgtVoyTrace.TraceMe.Exit(1, "DeviceConfig.DeviceConfig");
        }

        void DeviceConfig_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string fname = "DeviceConfig.DeviceConfig_HelpRequested";
            AgtVoyTrace.TraceMe.Entry(1, fname);
            // Exceptions from help are traced and swallowed here, so a failing help call does not
            // escape the WinForms event handler; calling ShowHelp directly still rethrows.
            try
            {
                ShowHelp();
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, fname, ex);
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, fname);
            }
        }

        #region IVoyDeviceConfig Implementation
        /// <summary>
        /// Reports whether the tabs' configuration controls are valid, checking tabs in display
        /// order; tabs with no child control, or whose first child is not an
        /// IVoyDeviceConfigControl, are skipped, so a control with no tabs reports true.
        /// </summary>
        public bool IsValid
        {
            get
            {
                string methodName = "DeviceConfig.IsValid_get";
                AgtVoyTrace.TraceMe.Entry(1, methodName);
                try
                {
                    bool isValid = true;
                    foreach (TabPage tab in tabDevice.TabPages)
                    {
                        if (tab != null && tab.Controls != null && tab.Controls.Count > 0)
                        {
                            IVoyDeviceConfigControl control = tab.Controls[0] as IVoyDeviceConfigControl;
                            if (control != null)
                            {
                                isValid = isValid && control.IsValid;
                                if (!isValid)
                                {
                                    // Selecting the first invalid tab brings its errors into view,
                                    // and the loop stops there, so later tabs are not checked;
                                    // with tabs A valid, B invalid and C invalid, B is selected
                                    // and false is returned.
                                    tabDevice.SelectedTab = tab;
                                    break;
                                }
                            }
                        }
                    }
                    return isValid;
                }
                catch (Exception ex)
                {
                    AgtVoyTrace.TraceMe.TraceException(1, methodName, ex);
                    throw;
                }
                finally
                {
                    AgtVoyTrace.TraceMe.Exit(1, methodName);
                }
            }
        }


        /// <summary>
        /// Initializes the device configuration UI
        /// </summary>
        public void Initialize(FensaVan.IVoyModule[] modules, FensaVan.IVoyModuleType[] moduleTypes)
        {
            AgtVoyTrace.TraceMe.Entry(1, "DeviceConfig.Initialize");
            try
            {
                // Both arrays are required; a null in either is traced and reported as
                // ArgumentNullException before any existing tab is touched.
                if (modules == null)
                {
                    AgtVoyTrace.TraceMe.TraceError(1, "DeviceConfig.Initialize", "IVoyModule can not be null. It is needed for getting & setting Voyager device config XML. ");
                    throw new ArgumentNullException("IVoyModule", Properties.Resources.IVoyModuleInstanceIsNull);

                }
                // The lengths must match because GetOrderedDevices pairs each module with the
                // module type at the same array index.
                if (moduleTypes == null)
                {
                    AgtVoyTrace.TraceMe.TraceError(1, "DeviceConfig.Initialize", "IVoyModuleType can not be null. It is needed for getting & setting Voyager device config XML. ");
                    throw new ArgumentNullException("IVoyModuleType", Properties.Resources.IVoyModuleTypeInstanceIsNull);

                }
                else if (modules.Length != moduleTypes.Length)
                {
                    AgtVoyTrace.TraceMe.TraceError(1, "DeviceConfig.Initialize", "Array lenght mis-match for IVoyModule and IVoyModuleType");
                    throw new DeviceConfigException(Properties.Resources.ArrayLengthMismatch);

                }

                // Clearing first makes a repeated Initialize replace the tabs instead of appending
                // to them.
                tabDevice.TabPages.Clear();

                // Controls arrive grouped by device name, each group in ordinal order, so the tabs
                // of one device sit next to each other.
                Dictionary<string, List<DeviceConfigControl>> tabPages = GetOrderedDevices(modules, moduleTypes);
                foreach (KeyValuePair<string, List<DeviceConfigControl>> module in tabPages)
                {
                    foreach (var deviceControl in module.Value)
                    {
                        TabPage tabPage = new TabPage();


                        if (deviceControl == null)
                        {
                            AgtVoyTrace.TraceMe.TraceError(1, "DeviceConfig.Initialize", "Instance of configuration UI is not initialized.");
                            throw new DeviceConfigException(Properties.Resources.InvalidInstrumentConfiguration);

                        }

                        // The arrow presses of every control are handled by
                        // deviceControl_Ordering, which acts on the selected tab rather than on
                        // the sender.
                        deviceControl.Ordering +=
                            new DeviceConfigHandler(deviceControl_Ordering);

                        // The tab caption shows the module's display name, and the tooltip shows
                        // its device name, which is the grouping key.
                        tabPage.Text = deviceControl.Module.DisplayName;
                        tabPage.ToolTipText = deviceControl.Module.DevName;
                        tabPage.Controls.Add(deviceControl);
                        // Pages are sized 10 smaller than the tab control, and the configuration
                        // control is made 20 shorter than its page; with the designer height of
                        // 706, that gives a page of 696 and a control of 676.
                        tabPage.Height = tabDevice.Height - 10;
                        tabPage.Width = tabDevice.Width - 10;
                        tabPage.Validating += new System.ComponentModel.CancelEventHandler(tabPage_Validating);
                        deviceControl.Height = tabPage.Height - 20;
                        ((IVoyDeviceConfigControl)deviceControl).ReadOnly = _readonly;
                        // Before it is added, each page carries a Validating handler and the
                        // current read-only state, and pages are appended in grouped order, which
                        // becomes the order GetDeviceConfigControls reports.
                        tabDevice.TabPages.Add(tabPage);
                    }
                }
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, "DeviceConfig.Initialize", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, "DeviceConfig.Initialize");
            }

        }

        /// <summary>
        /// Cancels leaving the selected tab while its configuration control reports invalid, so
        /// focus stays on the page with errors; it inspects the selected tab rather than the
        /// sender.
        /// </summary>
        void tabPage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string methodName = "DeviceConfig.tabPage_Validating";
            AgtVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                if (tabDevice.SelectedTab.Controls != null
                    && tabDevice.SelectedTab.Controls.Count > 0)
                {
                    DeviceConfigControl control = tabDevice.SelectedTab.Controls[0] as DeviceConfigControl;
                    if (!control.IsValid)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, methodName, ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, methodName);
            }

        }

        /// <summary>
        /// sets & gets the readonly value in config Controls
        /// </summary>
        public bool Readonly
        {
            get { return _readonly; }
            set
            {
                // The new value is stored first so that later Initialize calls reuse it. It is
                // then pushed to the first child of every existing tab that implements
                // IVoyDeviceConfigControl.
                _readonly = value;

                foreach (TabPage tab in this.tabDevice.TabPages)
                {
                    if (tab.Controls[0] is IVoyDeviceConfigControl)
                    {
                        (tab.Controls[0] as IVoyDeviceConfigControl).ReadOnly = value;
                    }
                }
            }

        }

        /// <summary>
        /// This property is holding the refenace of help file location.
        /// </summary>
        public string HelpFile
        {
            get;
            set;
        }

        /// <summary>
        /// This method returns the list of configuration controls currently being loaded on screen.
        /// </summary>
        /// <returns>IVoyDeviceConfigControl[]</returns>
        public IVoyDeviceConfigControl[] GetDeviceConfigControls()
        {
            AgtVoyTrace.TraceMe.Entry(2, "DeviceConfig.GetDeviceConfigControls");
            // The result has one slot per tab in the current display order, so after arrow
            // reordering it reflects the new order; a tab whose first child is not a
            // DeviceConfigControl aborts the call with DeviceConfigException.
            IVoyDeviceConfigControl[] deviceCfgCtrls = new IVoyDeviceConfigControl[tabDevice.TabPages.Count];
            int index = 0;
            foreach (TabPage tab in tabDevice.TabPages)
            {
                DeviceConfigControl control = tab.Controls[0] as DeviceConfigControl;
                if (control == null)
                {
                    AgtVoyTrace.TraceMe.TraceError(2, "DeviceConfig.GetDeviceConfigControls", "Config UI is not loaded on tab :" + tab.Text);
                    throw new DeviceConfigException(String.Format(Properties.Resources.ConfigUINotLoaded, tab.Text));

                }
                // Writing a non-null control ordinal into its module is how reordering done on
                // screen reaches the module objects; a null ordinal leaves the module's own value
                // unchanged.
                int? ordinalNumber = control.OrdinalNumber;
                if (ordinalNumber != null)
                {
                    control.Module.OrdinalNumber = (int)control.OrdinalNumber;
                }

                deviceCfgCtrls[index] = control;
                index++;
            }
            AgtVoyTrace.TraceMe.Exit(2, "DeviceConfig.GetDeviceConfigControls");
            return deviceCfgCtrls;
        }

        /// <summary>
        /// Gets the updated IVoyModule instance.
        /// </summary>
        /// <returns>FensaVan.IVoyModule[]</returns>
        public FensaVan.IVoyModule[] GetUpdatedModules()
        {
            AgtVoyTrace.TraceMe.Entry(1, "DeviceConfigUI.GetUpdatedModules");
            try
            {
                // Goes through GetDeviceConfigControls so that module ordinals are synchronised
                // with the controls before the modules are collected.
                IVoyDeviceConfigControl[] deviceCfgControls = GetDeviceConfigControls();
                List<FensaVan.IVoyModule> modules = new List<FensaVan.IVoyModule>();
                if (deviceCfgControls != null)
                {
                    foreach (IVoyDeviceConfigControl ctrl in deviceCfgControls)
                    {
                        FensaVan.IVoyModule module = ctrl.Module;
                        // Controls without a module are skipped, so the returned array can be
                        // shorter than the tab count; otherwise it lists the modules in tab order.
                        if (module != null)
                        {
                            modules.Add(module);
                        }
                    }
                }
                return modules.ToArray();
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, "DeviceConfigUI.GetUpdatedModules", "Exception : " + ex.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, "DeviceConfigUI.GetUpdatedModules");
            }
        }

        /// <summary>
        /// This method calls the help on the selected tab page
        /// </summary>
        public void ShowHelp()
        {
            AgtVoyTrace.TraceMe.Entry(1, "DeviceConfig.ShowHelp");
            try
            {
                // Help is delegated to the selected tab's configuration control; with no selected
                // tab, or no such control on it, the call returns quietly.
                IVoyDeviceConfigControl selectedTabCtrl = GetDeviceConfigControl(tabDevice.SelectedTab);
                if (selectedTabCtrl == null)
                {
                    return;
                }
                selectedTabCtrl.ShowHelp();
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, "DeviceConfig.ShowHelp", ex);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, "DeviceConfig.ShowHelp");
            }

        }

        /// <summary>
        /// Returns the first child of the tab as an IVoyDeviceConfigControl, or null when the tab
        /// is null, has no children, or its first child does not implement the interface.
        /// </summary>
        private IVoyDeviceConfigControl GetDeviceConfigControl(TabPage tab)
        {
            if (tab == null || tab.Controls.Count < 1)
            {
                return null;
            }

            IVoyDeviceConfigControl control = tab.Controls[0] as IVoyDeviceConfigControl;
            if (control == null)
            {
                return null;
            }
            return control;

        }
        #endregion

        #region Ordering

        /// <summary>
        /// Take the collection of Modules and sort them in this order
        /// 1. Device
        /// 2. Ordinal number
        /// It returns the configuration controls grouped by device name.
        /// </summary>       
        private Dictionary<string, List<DeviceConfigControl>> GetOrderedDevices(FensaVan.IVoyModule[] modules, FensaVan.IVoyModuleType[] moduleTypes)
        {
            AgtVoyTrace.TraceMe.Entry(2, "DeviceConfig.GetOrderedDevices");
            try
            {
                // Each module is paired with its original array index; ToList runs the counter
                // once per module, giving 0 to n-1, and that index later selects the matching
                // entry in moduleTypes.
                int order = 0;
                List<KeyValuePair<FensaVan.IVoyModule, int>> sourceModules = modules.Select(x => new KeyValuePair<FensaVan.IVoyModule, int>(x, order++)).ToList();
                List<KeyValuePair<FensaVan.IVoyModule, int>> orderedModules = modules.Select(p => new KeyValuePair<FensaVan.IVoyModule, int>(p, 0)).ToList();
                Dictionary<string, List<DeviceConfigControl>> tabPages = new Dictionary<string, List<DeviceConfigControl>>(StringComparer.Ordinal);
                // Grouping keeps device names in the order they first appear, so device groups
                // follow the input order while the modules within a group follow their ordinal
                // numbers.
                List<KeyValuePair<string, int>> keyValues = (from x in modules group x by x.DevName into t select new KeyValuePair<string, int>(t.Key, t.Count())).ToList();

                orderedModules.Clear();

                foreach (KeyValuePair<string, int> vals in keyValues)
                {
                    // OrderBy is stable, so modules of one device with equal ordinal numbers keep
                    // their input order. Example: modules A (ordinal 2), B (ordinal 1) and A
                    // (ordinal 1) at indexes 0, 1 and 2 give the sequence index 2, index 0, index
                    // 1, so the two A tabs come first in ordinal order, followed by B.
                    List<KeyValuePair<FensaVan.IVoyModule, int>> modsession = sourceModules.Where(t => t.Key.DevName == vals.Key).OrderBy(t => t.Key.OrdinalNumber).ToList();
                    if (modsession != null && modsession.Count > 0)
                    {
                        modsession.ForEach((t) => orderedModules.Add(new KeyValuePair<FensaVan.IVoyModule, int>(t.Key, t.Value)));
                    }
                }

                foreach (KeyValuePair<FensaVan.IVoyModule, int> module in orderedModules)
                {
                    DeviceConfigControl deviceCfgCtrl = new DeviceConfigControl();
                    // The stored original index pairs each module with its own type even though
                    // the sequence has been reordered; in the example above, the first control
                    // gets moduleTypes[2].
                    deviceCfgCtrl.Initialize(module.Key, moduleTypes[module.Value]);
                    // Device names are compared ordinally, which matches the default string
                    // equality used for grouping.
                    if (tabPages.TryGetValue(module.Key.DevName, out List<DeviceConfigControl> existingModules))
                    {
                        existingModules.Add(deviceCfgCtrl);
                        // Each time a device gets another control, the arrows are reset across its
                        // whole list: the first control can only move right, the last only left,
                        // and those between both ways, so three A modules get the flags (off, on),
                        // (on, on) and (on, off).
                        for (int iter = 0; iter < existingModules.Count; iter++)
                        {
                            if (iter == 0)
                            {
                                existingModules[iter].IsLeftArrowEnabled = false;
                                existingModules[iter].IsRightArrowEnabled = true;
                            }
                            else if (iter < existingModules.Count - 1)
                            {
                                existingModules[iter].IsLeftArrowEnabled = true;
                                existingModules[iter].IsRightArrowEnabled = true;
                            }
                            else
                            {
                                existingModules[iter].IsLeftArrowEnabled = true;
                                existingModules[iter].IsRightArrowEnabled = false;
                            }
                        }
                    }
                    else
                    {
                        // A device's first control starts a new list; its arrow flags stay as
                        // DeviceConfigControl initialises them unless a second control of the same
                        // device arrives and the reset loop runs.
                        tabPages[module.Key.DevName] = new List<DeviceConfigControl>() { deviceCfgCtrl };

                    }
                }

                return tabPages;
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(2, "DeviceConfig.GetOrderedDevices", ex.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(2, "DeviceConfig.GetOrderedDevices");
            }
        }

        /// <summary>
        /// Order the collection in the order in which the arrows of respective
        /// UI are pressed.
        /// </summary>

        private void deviceControl_Ordering(object sender, DeviceConfigEventArgs e)
        {
            AgtVoyTrace.TraceMe.Entry(1, "DeviceConfig.deviceControl_Ordering");
            try
            {
                // The move is applied to the selected tab and its neighbour, not to the sender,
                // swapping them one position left or right.
                int selectTabIndex = tabDevice.TabPages.IndexOf(tabDevice.SelectedTab);
                TabPage selectedTab = tabDevice.SelectedTab;
                if (selectedTab.Controls != null && selectedTab.Controls.Count > 0)
                {
                    DeviceConfigControl deviceCongifControl = selectedTab.Controls[0] as DeviceConfigControl;
                    int? ordinalNumber = null;
                    if (e.MoveLeft)
                    {

                        TabPage prevTabPage = tabDevice.TabPages[selectTabIndex - 1];
                        DeviceConfigControl prevDeviceControl = prevTabPage.Controls[0] as DeviceConfigControl;
                        // Arrow flags are exchanged between the two controls rather than moved
                        // with them, so the flags stay with the positions: a control moved into
                        // first place takes over the disabled left arrow.
                        bool cachedIsLeftArrowEnabled = deviceCongifControl.IsLeftArrowEnabled;
                        bool cachedIsRightArrowEnabled = deviceCongifControl.IsRightArrowEnabled;

                        deviceCongifControl.IsLeftArrowEnabled = prevDeviceControl.IsLeftArrowEnabled;
                        deviceCongifControl.IsRightArrowEnabled = prevDeviceControl.IsRightArrowEnabled;

                        prevDeviceControl.IsLeftArrowEnabled = cachedIsLeftArrowEnabled;
                        prevDeviceControl.IsRightArrowEnabled = cachedIsRightArrowEnabled;

                        // Ordinals are swapped using each control's own value, falling back to its
                        // module's value when the control has none. Example: a selected control
                        // with no ordinal over a module ordinal of 2, next to a left neighbour
                        // with ordinal 1, ends up with 1, and the neighbour ends up with 2.
                        ordinalNumber = ((deviceCongifControl.OrdinalNumber == null) ? deviceCongifControl.Module.OrdinalNumber : deviceCongifControl.OrdinalNumber);
                        deviceCongifControl.OrdinalNumber = ((prevDeviceControl.OrdinalNumber != null) ? deviceCongifControl.OrdinalNumber = prevDeviceControl.OrdinalNumber : prevDeviceControl.Module.OrdinalNumber);
                        prevDeviceControl.OrdinalNumber = ordinalNumber;

                        // The pages themselves are exchanged in the collection and the moved page
                        // is reselected, so it keeps the user's focus at its new index; Update
                        // repaints the tab strip at once.
                        TabPage movingTab = tabDevice.TabPages[selectTabIndex];

                        tabDevice.TabPages[selectTabIndex] = tabDevice.TabPages[selectTabIndex - 1];
                        tabDevice.TabPages[selectTabIndex - 1] = movingTab;
                        tabDevice.SelectedTab = movingTab;
                        tabDevice.Update();
                    }
                    else
                    {
                        // The right move mirrors the left one using the following tab: arrow flags
                        // and effective ordinals are exchanged, then the pages swap places and the
                        // moved page stays selected.
                        TabPage nextTabPage = tabDevice.TabPages[selectTabIndex + 1];
                        DeviceConfigControl nextDeviceControl = nextTabPage.Controls[0] as DeviceConfigControl;
                        bool cachedIsLeftArrowEnabled = deviceCongifControl.IsLeftArrowEnabled;
                        bool cachedIsRightArrowEnabled = deviceCongifControl.IsRightArrowEnabled;

                        deviceCongifControl.IsLeftArrowEnabled = nextDeviceControl.IsLeftArrowEnabled;
                        deviceCongifControl.IsRightArrowEnabled = nextDeviceControl.IsRightArrowEnabled;

                        nextDeviceControl.IsLeftArrowEnabled = cachedIsLeftArrowEnabled;
                        nextDeviceControl.IsRightArrowEnabled = cachedIsRightArrowEnabled;

                        ordinalNumber = ((deviceCongifControl.OrdinalNumber == null) ? deviceCongifControl.Module.OrdinalNumber : deviceCongifControl.OrdinalNumber);
                        deviceCongifControl.OrdinalNumber = ((nextDeviceControl.OrdinalNumber != null) ? deviceCongifControl.OrdinalNumber = nextDeviceControl.OrdinalNumber : nextDeviceControl.Module.OrdinalNumber);
                        nextDeviceControl.OrdinalNumber = ordinalNumber;

                        TabPage movingTab = tabDevice.TabPages[selectTabIndex];

                        tabDevice.TabPages[selectTabIndex] = tabDevice.TabPages[selectTabIndex + 1];
                        tabDevice.TabPages[selectTabIndex + 1] = movingTab;
                        tabDevice.SelectedTab = movingTab;
                        tabDevice.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                AgtVoyTrace.TraceMe.TraceException(1, "DeviceConfig.deviceControl_Ordering", ex.Message);
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(1, "DeviceConfig.deviceControl_Ordering");
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components only on explicit disposal; the base class
            // then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabDevice = new System.Windows.Forms.TabControl();
            this.grpBoxDeviceConfigTab = new System.Windows.Forms.GroupBox();
            this.grpBoxDeviceConfigTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDevice
            // 
            this.tabDevice.Location = new System.Drawing.Point(0, 6);
            this.tabDevice.Name = "tabDevice";
            this.tabDevice.SelectedIndex = 0;
            this.tabDevice.Size = new System.Drawing.Size(416, 706);
            this.tabDevice.TabIndex = 2;
            // 
            // grpBoxDeviceConfigTab
            // 
            this.grpBoxDeviceConfigTab.Controls.Add(this.tabDevice);
            this.grpBoxDeviceConfigTab.Location = new System.Drawing.Point(5, -1);
            this.grpBoxDeviceConfigTab.Name = "grpBoxDeviceConfigTab";
            this.grpBoxDeviceConfigTab.Size = new System.Drawing.Size(419, 718);
            this.grpBoxDeviceConfigTab.TabIndex = 3;
            this.grpBoxDeviceConfigTab.TabStop = false;
            // 
            // DeviceConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.grpBoxDeviceConfigTab);
            this.Margin = new System.Windows.Forms.Padding(10);
            this.Name = "DeviceConfig";
            this.Size = new System.Drawing.Size(432, 720);
            this.grpBoxDeviceConfigTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
