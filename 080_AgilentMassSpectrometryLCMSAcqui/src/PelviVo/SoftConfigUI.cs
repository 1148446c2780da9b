/*
 * Shows a modal dialog with one tab per configured device that ships its own online configuration
 * control. The tabs are built at load time by loading each control from an assembly named in the
 * instrument configuration. InvokeMenuAction checks through the worklist engine whether a run is
 * active, which decides read-only mode, then repeats the load-time device checks and opens the
 * dialog. While the dialog is open, a DirtyEvent from any control sets _isDirty. On OK,
 * btnOk_Click collects the dirty device IDs, validates each device and reads its XML, then sends
 * the ID and XML lists to the acquisition engine. Engine COM references are released after each
 * use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Linq;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using AgtVoyAcgEngLib;
using AgtVoyWklsEngLib;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AgtVoyEngLauncherLib;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelviVo
{
	/// <summary>
	/// Serves as both the menu item provider and the menu action for device configuration. The only
	/// state shared between the load, OK and dirty-tracking paths is held in the fields below.
	/// </summary>
	public class SoftConfigUI : Form, IVoyMenuInfoProvider, IVoyMenuInvoker
	{
		#region Private Data Members
		/// <summary>
		/// Set by InvokeMenuAction when a run is active. SoftConfigUI_Load reads it to put each
		/// device control in read-only mode, and btnOk_Click reads it to close without saving.
		/// Nothing in this class sets it back to false.
		/// </summary>
		private bool _isReadOnly = false;
        /// <summary>
        /// Set by any device control's DirtyEvent. When it is true, btnOk_Click skips its early
        /// "nothing to save" exit and asks GetDirtyDevices which devices to save.
        /// </summary>
        private bool _isDirty = false;   
        /// <summary>
        /// Device IDs whose settings passed validation during an earlier OK attempt on this form.
        /// They are merged into later attempts even if the control no longer reports itself dirty.
        /// </summary>
        private List<string> _dirtyDevices = new List<string>();
        /// <summary>
        /// Keys are the devices whose control loaded and was placed on a tab. GetDirtyDevices walks
        /// these keys. Each value is added as false.
        /// </summary>
        private Dictionary<SoftConfigUI.DeviceInfo, bool> _deviceInfo = null;
		#endregion
        /// <summary>
        /// Links a configured module, its module type, and the control created from that type's
        /// OnlineConfigUIAsm/OnlineConfigUIObj. It is stored as each tab page's Tag.
        /// </summary>
        private class DeviceInfo
        {
            public IVoyModule Module { get; set; }
            public IVoyRCModuleType ModuleType { get; set; }
            public IRCUIConfigBase SoftConfigUI { get; set; }
        }

		/// <summary>
		/// The form, each device panel and each device control all hook the same HelpRequested
		/// handler, so F1 reaches the selected device's help wherever focus is.
		/// </summary>
		public SoftConfigUI()
		{
			TraceMe.TR_SET_MODULE("SoftConfigUI");
			InitializeComponent();
            //custom code to enabled F1 on form level
            this.HelpRequested += new HelpEventHandler(SoftConfigUI_HelpRequested);
		}

	    #region UI Event handlers
        /// <summary>
        /// Records only that some device changed, not which one. GetDirtyDevices finds out which
        /// later.
        /// </summary>
        private void uiEvents_DirtyEvent()
        {
            _isDirty = true;
        }

        /// <summary>
        /// Runs when ShowDialog first shows the form. Each early exit shows a message and closes
        /// the dialog. A device that fails at any stage is skipped so the remaining devices can
        /// still load.
        /// </summary>
        private void SoftConfigUI_Load(object sender, EventArgs e)
		{
            TraceMe.Entry(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load");
			try
            {
                IVoyModule[] modules = null;
                IFensaVanRW rw;
                // The instrument configuration file path. Null, empty or a missing file all mean
                // nothing is configured.
                string instrConfig = ConfigHelper.GetDefaultInstrConfigXml();

                if (String.IsNullOrEmpty(instrConfig))
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "No device is configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

                if (File.Exists(instrConfig))
                {
                    rw = new FensaVanRW(instrConfig);
                    modules = rw.GetConfiguredModule();
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "Instrument is not configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

                if (modules == null || modules.Length < 1)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "Instrument is not configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

                // Keeps modules that are non-null and flagged isRCDevice, and whose type is an
                // IVoyRCModuleType naming both an assembly and a class. For example, if A
                // qualifies, B has isRCDevice false and C has an empty OnlineConfigUIObj, the
                // result is [A].
                DeviceInfo[] devices = modules.Where(m => m != null && m.isRCDevice == true).Select(m => new { m = m, t = rw.GetModuleType(m.DevID) as IVoyRCModuleType }).Where(pair => pair.t != null && string.IsNullOrEmpty(pair.t.OnlineConfigUIAsm) == false && string.IsNullOrEmpty(pair.t.OnlineConfigUIObj) == false).Select(pair => new DeviceInfo() { Module = pair.m, ModuleType = pair.t }).ToArray();

                if (devices.Length < 1)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "Devices with online configuration support are not detected.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_WITH_ONLINE_CONFIGURATION, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
                // Collects user-facing warnings for creation and cast failures and shows them in
                // one message after the loop. Assembly-load and missing-type failures are only
                // traced.
                string warning = String.Empty;
                _deviceInfo = new Dictionary<DeviceInfo, bool>();

                foreach (var d in devices)
                {
                    // The assembly name is resolved against the directory of this executing
                    // assembly. Path.Combine returns OnlineConfigUIAsm unchanged if it is already
                    // an absolute path.
                    string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    assemblyPath = Path.Combine(assemblyPath, d.ModuleType.OnlineConfigUIAsm);
                    System.Reflection.Assembly loadedAsm;
                    try
                    {
                        loadedAsm = Assembly.LoadFrom(assemblyPath);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", ex.Message);
                        //Continue to load other device UIs
                        continue;
                    }

                    // Passing false, false returns null instead of throwing when the type is not
                    // found, and the name match is case-sensitive.
                    Type t = loadedAsm.GetType(d.ModuleType.OnlineConfigUIObj, false, false);
                    if (t == null)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", String.Format("DeviceID: {0}\u00A0 ModuleType is null", d.Module.DevID));
                        continue;
                    }

                    object objSoftConfigUI;

                    try
                    {
                        // No arguments plus the NonPublic flag selects a parameterless
                        // constructor, whether public or not.
                        objSoftConfigUI = Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", ex.Message);
                        warning += String.Format(Properties.Resources.WARNING, ex.Message);
                        continue;
                    }

                    IRCUIConfigBase configUI = objSoftConfigUI as IRCUIConfigBase;
                    if (configUI == null)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", String.Format("DeviceID: {0}\u00A0 Soft config UI does not implement interface IRCUIConfigBase", d.Module.DevID));
                        warning += String.Format(Properties.Resources.FAIL_TO_TYPECASTE, "IRCUIConfigBase", d.Module.DisplayName);
                        continue;
                    }

                    // The control must also be a WinForms Control so it can be placed in the tab's
                    // panel. Implementing the interface alone is not enough.
                    System.Windows.Forms.Control c = configUI as System.Windows.Forms.Control;
                    if (c == null)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "Unable to typecast as Control Interface for Device ID = " + d.Module.DevID);
                        warning += String.Format(Properties.Resources.FAIL_TO_TYPECASTE, "Control", d.Module.DisplayName);
                        continue;
                    }

                    // Optional interface. Without it, a device's edits never set _isDirty,
                    // although GetDirtyDevices can still report the device as dirty.
                    IRCUIConfigModifyStateEvents iEvents = configUI as IRCUIConfigModifyStateEvents;
                    if (iEvents != null)
                    {
                        iEvents.DirtyEvent += new Agilent.RapidControl.Types.DirtyEventHandler(uiEvents_DirtyEvent);
                        TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "DirtyEvent is attached for Device ID = " + d.Module.DevID);
                    }

                    // IRCUIConfigControl is only checked here for tracing. The help and
                    // tab-validation handlers look it up again on the selected tab and do nothing
                    // when it is missing.
                    IRCUIConfigControl iControl = configUI as IRCUIConfigControl;
                    if (iControl == null)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", String.Format("DeviceID: {0}\u00A0 Soft config UI does not implement interface IRCUIConfigControl", d.Module.DevID));
                    }

                    // In read-only mode, a control without IRCUIConfigModifyState stays editable.
                    // btnOk_Click still refuses to save anything.
                    if (_isReadOnly)
                    {
                        var iModifyState = configUI as IRCUIConfigModifyState;
                        if (iModifyState == null)
                        {
                            TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", String.Format("DeviceID: {0}\u00A0 Soft config UI does not implement interface IRCUIConfigModifyState", d.Module.DevID));
                        }
                        else
                        {
                            iModifyState.SetReadOnlyMode(true);
                        }
                    }

                    // Anchored top-left so the control keeps its own size. The panel's AutoScroll
                    // supplies scroll bars when the control is larger than the page.
                    c.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    //custom code to enabled F1 on User UI level
                    c.HelpRequested += new HelpEventHandler(SoftConfigUI_HelpRequested);

                    d.SoftConfigUI = configUI;
                    Panel pnl = new Panel();
                    pnl.HelpRequested += new HelpEventHandler(SoftConfigUI_HelpRequested);
                    pnl.Name = "pnl" + d.Module.DevID;

                    // The device is recorded before its settings are applied. A device whose
                    // SetConfigSettings fails therefore still gets a tab, shown disabled, and
                    // still takes part in dirty checks.
                    _deviceInfo.Add(d, false);

                    pnl.Dock = DockStyle.Fill;
                    pnl.AutoScroll = true;
                    // The tab page Name is the device ID and its Tag is the DeviceInfo.
                    // btnOk_Click maps dirty IDs to devices through these, and
                    // tabDevices.SelectTab(DevID) finds the page by this name.
                    TabPage devPage = new TabPage(d.Module.DisplayName);
                    devPage.Tag = d;
                    devPage.Name = d.Module.DevID;
                    devPage.BackColor = this.BackColor;
                    devPage.Validating += new CancelEventHandler(tab_Validating);
                    tabDevices.TabPages.Add(devPage);
                    // The nesting is tab page → panel → device control, each as the first child.
                    // The help and validation handlers reach the control through Controls[0]
                    // twice.
                    devPage.Controls.Add(pnl);
                    pnl.Controls.Add(c);

                    // Uses the panel's size at the moment the control is added as the control's
                    // starting size.
                    c.Size = pnl.Size;

                    try
                    {
                        // Loads the module's current configuration XML into its control. On
                        // failure the control is disabled but the tab remains.
                        configUI.SetConfigSettings(d.Module.ConfigXML);
                    }
                    catch (Exception ex)
                    {
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", String.Format("DeviceID: {0}\u00A0 Soft config UI failed to set the ConfigSettings, {1}.", d.Module.DevID, ex.Message));
                        c.Enabled = false;
                    }
                } //End of foreach

                if (!String.IsNullOrEmpty(warning))
                {
                    MessageBox.Show(warning, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Reached when every candidate device failed to load, for example because of
                // missing assemblies or types that fail the casts.
                if (_deviceInfo.Count < 1)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", "Devices with online configuration support are not detected.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_WITH_ONLINE_CONFIGURATION, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }

            }
            catch (Exception ex)
            {
                // Any unexpected error is reported but does not close the form, so tabs already
                // added stay usable.
                TraceMe.TraceException(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load", ex.Message);
                MessageBox.Show(String.Format(Properties.Resources.SHOW_EXCEPTION, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, "SoftConfigUI.SoftConfigUI_Load");
            }
		}

        /// <summary>
        /// Forwards F1 to the selected tab's device control through the tab → panel → control
        /// nesting built in SoftConfigUI_Load. Nothing happens if the page has no panel or the
        /// control lacks IRCUIConfigControl.
        /// </summary>
        void SoftConfigUI_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string methodName = "FunctionName";
            TraceMe.Entry(TraceLevels.Level1, methodName);
            try
            {
                if (this.tabDevices.SelectedTab != null && this.tabDevices.SelectedTab.Controls != null &&
                                                            this.tabDevices.SelectedTab.Controls.Count > 0)
                {
                    Panel pnl = this.tabDevices.SelectedTab.Controls[0] as Panel;
                    if (pnl == null)
                    {
                        return;
                    }

                    IRCUIConfigControl configControl = pnl.Controls[0] as IRCUIConfigControl;
                    if (configControl != null)
                    {
                        configControl.ShowHelp();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevels.Level1, methodName, ex);
                MessageBox.Show(String.Format(Properties.Resources.SHOW_EXCEPTION, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, methodName);
            }
        }

        /// <summary>
        /// Hooked on every device tab page. It validates the currently selected tab's control. When
        /// validation fails, e.Cancel is set, which keeps focus on that page.
        /// </summary>
        private void tab_Validating(object sender, CancelEventArgs e)
        {
            string methodName = "SoftConfigUI.tab_Validating";
            TraceMe.Entry(TraceLevels.Level1, methodName);

            try
            {
                // Uses SelectedTab rather than the sender, so the check runs against whichever
                // page is selected when the event fires.
                if (this.tabDevices.SelectedTab != null && this.tabDevices.SelectedTab.Controls != null &&
                                                            this.tabDevices.SelectedTab.Controls.Count > 0)
                {
                    Panel pnl = this.tabDevices.SelectedTab.Controls[0] as Panel;
                    if (pnl == null)
                    {
                        return;
                    }

                    IRCUIConfigControl configControl = pnl.Controls[0] as IRCUIConfigControl;
                    if (configControl != null && configControl.ValidateConfigSettings() == false)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevels.Level1, methodName, ex);
                MessageBox.Show(String.Format(Properties.Resources.SHOW_EXCEPTION, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, methodName);
            }
        }

        /// <summary>
        /// Closes without saving. Pending edits and _dirtyDevices are simply discarded with the
        /// form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
		{
            TraceMe.Entry(TraceLevels.Level1, "SoftConfigUI.btnCancel_Click");
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.btnCancel_Click", "Ignoring Exception: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, "SoftConfigUI.btnCancel_Click");
            }
		}

        /// <summary>
        /// Saves in this order: read-only check, active run check, dirty set, per-device
        /// validation, then one engine update. A run in progress or a failed validation returns
        /// with the form still open, so the user can retry.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevels.Level1, "SoftConfigUI.btnOk_Click");
            try
            {
                // The wait cursor is reset in the finally block on every path, including early
                // returns.
                Cursor = Cursors.WaitCursor;

                if (this._isReadOnly)
                {
                    this.Close();
                    return;
                }

                // Re-checked at save time because a run may have started after the dialog opened.
                // An exception here is handled by the outer catch.
                if (IsAcqRunOn() == true)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", "Acquisition run is in progress. Soft configuration cannot be done while run is going on. Please wait till acquisition run completes.");
                    MessageBox.Show(Properties.Resources.MSG_RUN_IN_PROGRESS, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }


                List<string> dirtyDeviceIds = null;

                // Short-circuit evaluation means GetDirtyDevices is called here only when _isDirty
                // is false. With _isDirty false and no control reporting dirty, there is nothing
                // to save and the dialog just closes.
                if (_deviceInfo == null || _deviceInfo.Count < 1 || (_isDirty == false && ((dirtyDeviceIds = GetDirtyDevices()) == null || dirtyDeviceIds.Count < 1)))
                {
                    _isDirty = false;
                    this.Close();
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", "No dirty device UI found");
                    return;
                }

                // Reached with null when _isDirty was true, because the condition above never
                // called GetDirtyDevices.
                if (dirtyDeviceIds == null)
                {
                    dirtyDeviceIds = GetDirtyDevices();
                }

                // Re-adds devices saved in an earlier attempt. For example, if A validated and
                // then B failed, the next OK click includes A again even if A's control now
                // reports clean.
                if (_dirtyDevices.Count > 0)
                {
                    foreach (var d in _dirtyDevices)
                    {
                        if (dirtyDeviceIds.Contains(d) == false)
                        {
                            dirtyDeviceIds.Add(d);
                        }
                    }
                }

                if (dirtyDeviceIds.Count < 1)
                {
                    _isDirty = false;
                    this.Close();
                    TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", "No dirty device UI found");
                    return;
                }

                // Maps each dirty ID to the tab page whose Name matches exactly, then takes the
                // page's Tag. The result follows tab order, not ID order: tabs A, B, C with dirty
                // IDs [C, A] give [A, C]. IDs without a tab are dropped.
                DeviceInfo[] dirtyDevices = tabDevices.TabPages.OfType<TabPage>().SelectMany(t => dirtyDeviceIds, (t, dirtyDevId) => new { t = t, dirtyDevId = dirtyDevId }).Where(pair => string.Equals(pair.dirtyDevId, pair.t.Name, StringComparison.Ordinal)).Select(pair => pair.t.Tag as DeviceInfo).ToArray();

                // These two lists are parallel. Entry i of configList is the XML for the device at
                // entry i of deviceIdList.
                List<string> configList = new List<string>(dirtyDevices.Length);
                List<string> deviceIdList = new List<string>(dirtyDevices.Length);
                string failureMessage = String.Empty;

                foreach (var d in dirtyDevices)
                {
                    try
                    {
                        // One failed validation aborts the whole save. XML already collected from
                        // earlier devices is not sent to the engine.
                        if (d.SoftConfigUI.ValidateConfigSettings())
                        {
                            string xml;
                            d.SoftConfigUI.GetConfigSettings(out xml);

                            configList.Add(xml);
                            deviceIdList.Add(d.Module.DevID);

                            // Remembers the device as validated so a later retry includes it. This
                            // list only ever grows during the form's lifetime.
                            if (!_dirtyDevices.Contains(d.Module.DevID))
                            {
                                _dirtyDevices.Add(d.Module.DevID);
                            }
                        }
                        else
                        {
                            tabDevices.SelectTab(d.Module.DevID);
                            //Proper message is expected to be shown by the soft Config UI.
                            MessageBox.Show(Properties.Resources.ConfigUI_ValidationFailed, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from a device's validate or get call drops only that device
                        // from the lists. The others continue, and the failures are reported
                        // together afterwards.
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", "Unable to configure " + d.Module.DevID + " Exception: " + ex.Message);
                        failureMessage += string.Format(Properties.Resources.FAILED_TO_CONFIGURE, d.Module.DisplayName, d.Module.DevID) + Environment.NewLine;
                    }
                }

                if (!String.IsNullOrEmpty(failureMessage))
                {
                    MessageBox.Show(failureMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


                IAgtVoyAcqEng acqEng = null;
                try
                {
                    acqEng = GetAcqEngine();
                    // Sends all collected settings in one call. If every device threw above, the
                    // arrays are empty and still sent.
                    acqEng.SetConfigSettings(deviceIdList.ToArray(), configList.ToArray());
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", "Failed to update the ConfigSettings on AcqEngine, " + ex.Message);
                    MessageBox.Show(String.Format(Properties.Resources.FAIL_TO_UPDATE_ENGINE, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The caller owns the engine reference returned by GetAcqEngine, so it is
                    // released here whether or not the update succeeded.
                    if (acqEng != null && Marshal.IsComObject(acqEng))
                    {
                        Marshal.ReleaseComObject(acqEng);
                    }
                }
                // The dialog closes even after a failed engine update, once the error message has
                // been shown.
                _isDirty = false;
                this.Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevels.Level1, "SoftConfigUI.btnOk_Click", ex.Message);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor = Cursors.Default;
                TraceMe.Exit(TraceLevels.Level1, "SoftConfigUI.btnOk_Click");
            }
        }

        /// <summary>
        /// Cancels a close whose CloseReason is None, so only closes with a known reason proceed.
        /// btnOk_Click and btnCancel_Click end the dialog with their own Close() calls.
        /// </summary>
        private void SoftConfigUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            string methodName = "SoftConfigUI.SoftConfigUI_FormClosing";
            TraceMe.Entry(TraceLevels.Level1, methodName);

            try
            {
                if (e.CloseReason == CloseReason.None)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevels.Level1, methodName, ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, methodName);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Asks the engine launcher for the state of "AcqEng" and refuses to continue when it is
        /// NOT_RUNNING. Missing or unreadable state information only produces a warning. It then
        /// obtains the engine itself. The launcher is always released, and the returned engine must
        /// be released by the caller.
        /// </summary>
        private IAgtVoyAcqEng GetAcqEngine()
        {
            IAgtVoyAcqEng eng = null;
            IAgtVoyEngLauncher engLauncher = null;

            try
            {
                engLauncher = new AgtVoyEngLauncherClass();
                Array engineNames, engineStates;
                // The state call returns two untyped arrays whose entries line up by index:
                // names[i] has state states[i].
                engLauncher.GetEngineStates(out engineNames, out engineStates);
                if (engineNames != null && engineStates != null && engineNames.Length > 0 && engineStates.Length > 0)
                {
                    EngineState[] states = engineStates as EngineState[];
                    string[] names = engineNames as string[];

                    if (names != null && states != null)
                    {
                        // Finds the engine by a case-insensitive name match. The same index is
                        // then used in the states array.
                        int indexOf = new List<string>(names).FindIndex(n => string.Equals(n, "AcqEng", StringComparison.OrdinalIgnoreCase));
                        if (indexOf > -1)
                        {
                            // NOT_RUNNING throws and stops the save. NOT_RESPONDING is traced and
                            // the call still goes ahead. Any other state proceeds without comment.
                            switch (states[indexOf])
                            {
                                case EngineState.NOT_RUNNING:
                                    TraceMe.TraceError(TraceLevels.Level5, "SoftConfigUI.AcqEngine", "Acquisition engine must be in running state in order to obtain actual values.");
                                    throw new InvalidOperationException("Acquisition engine must be in running state in order to obtain actual values.");
                                case EngineState.NOT_RESPONDING:
                                    TraceMe.TraceWarning(TraceLevels.Level5, "SoftConfigUI.AcqEngine", "Acquisition engine is in 'NOT_RESPONDING'. Actual values may not be obtained or there will be delay.");
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            TraceMe.TraceWarning(TraceLevels.Level5, "SoftConfigUI.AcqEngine", "Failed to obtain acquisition engine state from launcher. Attemting to continue...");
                        }
                    }
                    else
                    {
                        TraceMe.TraceWarning(TraceLevels.Level5, "SoftConfigUI.AcqEngine", "Failed to obtain valid engine states from launcher. Attemting to continue...");
                    }
                }
                else
                {
                    TraceMe.TraceWarning(TraceLevels.Level5, "SoftConfigUI.AcqEngine", "Failed to obtain engine states from launcher. Attemting to continue...");
                }

                object waitingForEng = null;
                // The engine comes back through a ref object and is cast to the expected interface
                // afterwards.
                engLauncher.GetEngine("AcqEng", ref waitingForEng);
                eng = waitingForEng as IAgtVoyAcqEng;

                if (eng == null)
                {
                    // An object of the wrong type is released before throwing, so it is not left
                    // referenced.
                    if (waitingForEng != null && Marshal.IsComObject(waitingForEng))
                    {
                        Marshal.ReleaseComObject(waitingForEng);
                    }

                    throw new InvalidOperationException("Failed to obtain Acquisition Engine from launcher.");
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level5, "SoftConfigUI.AcqEngine", e.Message);
                throw;
            }
            finally
            {
                if (engLauncher != null && Marshal.IsComObject(engLauncher))
                {
                    Marshal.ReleaseComObject(engLauncher);
                }
            }
            return eng;
        }

        /// <summary>
        /// Obtains the worklist engine by name from a short-lived launcher. Throws when the
        /// returned object is not an AgtVoyWklsEng. The caller owns and releases the returned
        /// reference.
        /// </summary>
        private AgtVoyWklsEng GetWklEngine()
        {
            string methodName = "SoftConfigUI.GetWklEngine";
            TraceMe.Entry(TraceLevels.Level2, methodName);

            AgtVoyWklsEng eng = null;
            AgtVoyEngLauncherLib.IAgtVoyEngLauncher engLauncher = null;
            try
            {
                engLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                object tempEng = null;
                engLauncher.GetEngine("WklsEng", ref tempEng);

                eng = tempEng as AgtVoyWklsEng;
                if (eng == null)
                {
                    throw new Exception("Received null engine pointer.");
                }

                // The finally block still runs after this return, releasing the launcher but not
                // the engine.
                return eng;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level2, methodName, e.ToString());
                throw;
            }
            finally
            {
                if (engLauncher != null && Marshal.IsComObject(engLauncher))
                {
                    Marshal.ReleaseComObject(engLauncher);
                }

                TraceMe.Exit(TraceLevels.Level2, methodName);
            }
        }

        /// <summary>
        /// Reports whether the worklist engine says a run is in progress. Errors are traced and
        /// rethrown, so each caller decides how to report them.
        /// </summary>
        private bool IsAcqRunOn()
        {
            string methodName = "SoftConfigUI.IsAcqRunOn";
            TraceMe.Entry(TraceLevels.Level3, methodName);
            AgtVoyWklsEng voyWklsEng = null;
            try
            {
                voyWklsEng = GetWklEngine();
                if (voyWklsEng.IsRunning())
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "Soft Configuration disallowed because acquisition run is in progress");
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level3, methodName, e.ToString());
                throw;
            }
            finally
            {
                // Releases the engine obtained for this single query on every exit path.
                if (voyWklsEng != null && Marshal.IsComObject(voyWklsEng))
                {
                    Marshal.ReleaseComObject(voyWklsEng);
                }

                TraceMe.Exit(TraceLevels.Level3, methodName);
            }
        }

        /// <summary>
        /// Returns the IDs of loaded devices whose control reports dirty. A control without
        /// IRCUIConfigModifyState is always counted as dirty. An empty list is returned when no
        /// devices are loaded.
        /// </summary>
        public List<string> GetDirtyDevices()
        {
            TraceMe.Entry(TraceLevels.Level1, "SoftConfigUI.GetDirtyDevices");

            try
            {
                List<string> dirtyDevices = new List<string>();
                if (_deviceInfo == null || _deviceInfo.Count < 1)
                    return dirtyDevices;

                foreach (var dd in _deviceInfo.Keys)
                {
                    IRCUIConfigModifyState iState = dd.SoftConfigUI as IRCUIConfigModifyState;
                    if (iState != null)
                    {
                        if (iState.IsDirty() == true)
                        {
                            dirtyDevices.Add(dd.Module.DevID);
                            TraceMe.TraceInfo(TraceLevels.Level1, "SoftConfigUI.GetDirtyDevices",
                                                                    "DeviceID:" + dd.Module.DevID + " was found dirty.");
                        }
                    }
                    else
                    {
                        //Assume it to be dirty
                        dirtyDevices.Add(dd.Module.DevID);
                        TraceMe.TraceWarning(TraceLevels.Level1, "SoftConfigUI.GetDirtyDevices",
                                                                "DeviceID:" + dd.Module.DevID + " SoftConfigUI does not implement IRCUIConfigModifyState interface, considering this device UI as dirty.");
                    }
                }

                return dirtyDevices;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level1, "SoftConfigUI.GetDirtyDevices", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, "SoftConfigUI.GetDirtyDevices");
            }
        }

        /// <summary>
        /// Repeats the configuration checks and device filter from SoftConfigUI_Load without
        /// loading any assemblies. InvokeMenuAction uses it to avoid opening an empty dialog, and
        /// the messages shown here match the ones shown at load time.
        /// </summary>
        private bool VaidateModules()
        {
            string methodName = "SoftConfigUI.VaidateModules";
            TraceMe.Entry(TraceLevels.Level3, methodName);

            try
            {
                IVoyModule[] modules = null;
                IFensaVanRW rw;
                string instrConfig = ConfigHelper.GetDefaultInstrConfigXml();

                if (String.IsNullOrEmpty(instrConfig))
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "No device is configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (File.Exists(instrConfig))
                {
                    rw = new FensaVanRW(instrConfig);
                    modules = rw.GetConfiguredModule();
                }
                else
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "Instrument is not configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (modules == null || modules.Length < 1)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "Instrument is not configured.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_CONFIGURED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // The same filter as in SoftConfigUI_Load: modules that are isRCDevice with a
                // module type naming both an online config assembly and a class.
                DeviceInfo[] devices = modules.Where(m => m != null && m.isRCDevice == true).Select(m => new { m = m, t = rw.GetModuleType(m.DevID) as IVoyRCModuleType }).Where(e => e.t != null && string.IsNullOrEmpty(e.t.OnlineConfigUIAsm) == false && string.IsNullOrEmpty(e.t.OnlineConfigUIObj) == false).Select(e => new DeviceInfo() { Module = e.m, ModuleType = e.t }).ToArray();

                if (devices.Length < 1)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "Devices with online configuration support are not detected.");
                    MessageBox.Show(Properties.Resources.NO_DEVICE_WITH_ONLINE_CONFIGURATION, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level3, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level3, methodName);
            }
        }
        #endregion

        #region IVoyMenuInfoProvider Members

        /// <summary>
        /// Supplies the menu entry only for menuId "SoftConfigUI" in applicationId "Console",
        /// compared case-insensitively. Any other pair throws a user-message exception naming the
        /// menu ID.
        /// </summary>
        public IMenuInfo GetMenuInfo(string menuId, string applicationId)
        {
            string methodName = "SoftConfigUI.GetMenuInfo";
            TraceMe.Entry(TraceLevels.Level1, methodName);
            try
            {
                if (String.Equals(menuId, "SoftConfigUI", StringComparison.OrdinalIgnoreCase) && String.Equals(applicationId, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    IMenuInfo menuInfo = new MenuInfo("SoftConfigUI", Properties.Resources.DEVICE_CONFIGURATION_MENU);
                    menuInfo.Enabled = true;
                    menuInfo.Separator = false;
                    return menuInfo;
                }
                else
                {
                    throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, String.Format(CultureInfo.InvariantCulture, Properties.Resources.MENU_NOT_SUPPORTED, menuId)));
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level1, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, methodName);
            }
        }

        #endregion

        #region IVoyMenuInvoker Members

        /// <summary>
        /// Entry point from the menu. A run in progress does not block opening the dialog; it
        /// switches the dialog to read-only. Exceptions from the run check or module check are
        /// traced and passed on to the caller.
        /// </summary>
        public void InvokeMenuAction(string menuId, string applicationId)
        {
            string methodName = "SoftConfigUI.InvokeMenuAction";
            TraceMe.Entry(TraceLevels.Level1, methodName);

            try
            {
                if (IsAcqRunOn() == true)
                {
                    TraceMe.TraceInfo(TraceLevels.Level1, methodName, "Soft Configuration can not be done while Run is ON");
                    _isReadOnly = true;
                }

                // When the configuration has no qualifying device, a message is shown and the
                // dialog is not opened.
                if (VaidateModules())
                {
                    // Modal. The Load event then runs SoftConfigUI_Load, and this call returns
                    // only when the form closes.
                    ShowDialog();
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceLevels.Level1, methodName, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Level1, methodName);
            }

        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Its DialogResult is Cancel, and it is the form's CancelButton, so Esc triggers it.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Its DialogResult is OK, and it is the form's AcceptButton, so Enter triggers
        /// btnOk_Click.
        /// </summary>
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Receives one tab page per loaded device in SoftConfigUI_Load. The help, validation and
        /// OK handlers all read the device pages from it.
        /// </summary>
        private System.Windows.Forms.TabControl tabDevices;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container here. The device tab pages belong to the form's
            // control tree and are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoftConfigUI));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabDevices = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabDevices
            // 
            resources.ApplyResources(this.tabDevices, "tabDevices");
            this.tabDevices.Name = "tabDevices";
            this.tabDevices.SelectedIndex = 0;
            // 
            // SoftConfigUI
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabDevices);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoftConfigUI";
            this.Load += new System.EventHandler(this.SoftConfigUI_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SoftConfigUI_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
