/*
 * Hosts one instrument's configuration editor inside a WinForms user control that is also exposed
 * to COM. Initialize validates the module and its type, loads the driver's configuration assembly
 * from the host application's folder, creates its UI object and places it as the first child of
 * devicePanel. Later members (Module, IsValid, ReadOnly, IsDirty, ShowHelp) work through
 * devicePanel.Controls[0] and fall back to a default or cached result when no editor is there.
 * Driver-data events from the UI object are routed to a private RCDataStore, and requested data is
 * emptied before it goes back. The arrow buttons raise Ordering so a container can reposition this
 * control.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Agilent.RapidControl.UI.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    /// <summary>
    /// Signature of the Ordering event: passes the control whose arrow was clicked and the
    /// direction that was requested.
    /// </summary>
    public delegate void DeviceConfigHandler(DeviceConfigControl devConfigCtrl, DeviceConfigEventArgs args);

    /// <summary>
    /// Exposed to COM only through IVoyDeviceConfigControl; ClassInterfaceType.None stops a class
    /// interface being generated, and the fixed Guid keeps the COM class identity the same across
    /// builds.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IVoyDeviceConfigControl))]
    [Guid("4DF1AA98-D5AB-441a-9C79-DE08451ADB65")]
    public class DeviceConfigControl : UserControl, IVoyDeviceConfigControl
	{
        /// <summary>
        /// Raised by the arrow buttons; having no subscriber is treated as an error, so a container
        /// must attach a handler before either arrow is shown.
        /// </summary>
        public event DeviceConfigHandler Ordering;
        /// <summary>
        /// Null until a caller sets it; this class only stores and returns it and never uses it
        /// itself.
        /// </summary>
        private int? _ordinalNumber;
        private bool _isLeftArrowEnabled;
        private bool _isRightArrowEnabled;
        /// <summary>
        /// Set by Initialize or the Module setter; the Module getter writes the hosted editor's
        /// current XML into it before returning it.
        /// </summary>
        private IVoyModule _module;
        /// <summary>
        /// Created only when the loaded UI object raises driver-data events, and those events are
        /// the only route into the three handlers that use it, so it is not null when they run.
        /// </summary>
        private RCDataStore m_dataStorage = null;
        private IVoyModuleType _moduleType;
        private bool _readonly;
        /// <summary>
        /// Cache returned by IsDirty when no editor is hosted; starts false.
        /// </summary>
        private bool _isDirty;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnRight;
		private System.Windows.Forms.Button btnLeft;
		/// <summary>
		/// Holds the driver's editor as its first child; every member below reads Controls[0], so
		/// that position identifies the hosted editor.
		/// </summary>
		private System.Windows.Forms.Panel devicePanel;

		public int? OrdinalNumber
		{
            get
            {
                return _ordinalNumber;
            }

            set
            {
                _ordinalNumber = value;
            }
		}
		
        public bool IsLeftArrowEnabled
        {
            get
            {
                return _isLeftArrowEnabled;
            }

            // Visibility and enablement follow the same value, so a disabled arrow is also hidden;
            // the designer starts both buttons hidden and disabled.
            set
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsLeftArrowEnabled_set");
                try
                {
                    _isLeftArrowEnabled = value;
                    btnLeft.Visible = value;
                    btnLeft.Enabled = value;
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsLeftArrowEnabled_set", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsLeftArrowEnabled_set");
                }
            }
		}

        public bool IsRightArrowEnabled
        {
            get
            {
                return _isRightArrowEnabled;
            }

            // Same rule as the left arrow: false both hides and disables the button.
            set
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsRightArrowEnabled_set");
                try
                {
                    _isRightArrowEnabled = value;
                    btnRight.Visible = value;
                    btnRight.Enabled = value;
                }
                catch(Exception e)
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsRightArrowEnabled_set", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsRightArrowEnabled_set");
                }
            }
        }

        /// <summary>
        /// The designer layout is built first so btnLeft, btnRight and devicePanel exist before
        /// anything touches them; no editor is hosted until Initialize runs.
        /// </summary>
        public DeviceConfigControl()
		{
            TraceMe.Entry(TraceCategory.UI, "DeviceConfigControl.DeviceConfigControl");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // F1 on this control is routed to ShowHelp, which forwards to the hosted editor.
            this.HelpRequested += new HelpEventHandler(DeviceConfigControl_HelpRequested);
            TraceMe.Exit(TraceCategory.UI, "DeviceConfigControl.DeviceConfigControl");
		}

        /// <summary>
        /// Unlike ShowHelp, this handler traces and swallows any exception, so a help failure does
        /// not propagate out of the UI event.
        /// </summary>
        void DeviceConfigControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            TraceMe.Entry(TraceCategory.UI, "DeviceConfigControl.DeviceConfigControl_HelpRequested");
            try
            {
                ShowHelp();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.DeviceConfigControl_HelpRequested", e);
            }
            finally
            {
                TraceMe.Exit(TraceCategory.UI, "DeviceConfigControl.DeviceConfigControl_HelpRequested");
            }
        }


        /// <summary>
        /// False when no editor is hosted or the first child does not implement IRCUIConfigControl;
        /// otherwise the hosted editor's own validation decides.
        /// </summary>
        public bool IsValid
        {
            get
            {
                string methodSign = "DeviceConfigControl.IsValid_get";
                TraceMe.Entry(TraceCategory.DEVICECONFIG, methodSign);
                try
                {
                    bool isValid = false;
                    if (devicePanel != null && devicePanel.Controls != null && devicePanel.Controls.Count > 0)
                    {
                        IRCUIConfigControl ctrl = devicePanel.Controls[0] as IRCUIConfigControl;
                        string eMsg = string.Empty;
                        if (ctrl != null)
                        {
                            isValid = ctrl.ValidateConfigSettings();
                        }
                    }
                    return isValid;
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, methodSign, e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG, methodSign);
                }
            }
        }

        public IVoyModule Module
        {
            get
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Module_get");
                try
                {
                    // Reading Module has a side effect: the editor's current settings are pulled
                    // as XML and overwrite _module.ConfigXML, so callers get the edited
                    // configuration rather than the one passed to Initialize.
                    if (devicePanel != null && devicePanel.Controls != null
                        && devicePanel.Controls.Count > 0
                        && devicePanel.Controls[0] is IRCUIConfigControl)
                    {
                        string xmlConfig = string.Empty;
                        (devicePanel.Controls[0] as IRCUIConfigControl).GetConfigSettings(out xmlConfig);
                        _module.ConfigXML = xmlConfig;
                    }
                    return _module;
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Module_get", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Module_get");
                }
            }
            // Replaces the module without reloading the editor, so the editor keeps showing the
            // XML it was initialized with, and the next get writes that editor's XML into the new
            // module.
            set
            {
                _module = value;
            }
        }

        /// <summary>
        /// Set only by Initialize; null before it runs.
        /// </summary>
        public IVoyModuleType ModuleType
        {
            get
            {
                return _moduleType;
            }
        }

        /// <summary>
        /// Must run before the other members have an editor to work with; every failure is traced
        /// and rethrown to the caller.
        /// </summary>
        public void Initialize(IVoyModule module, IVoyModuleType moduleType)
        {
            string eMsg = string.Empty;
            TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize");
            try
            {
                if ( module == null )
                {
                    TraceMe.TraceError(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize", "IVoyModule instance cannot be null. It is needed for getting & setting Voyager device config XML.");
                    throw new ArgumentNullException("IVoyModule", Resources.IVoyModuleInstanceIsNull);
                }

                // The cast is taken first, but a null moduleType and one that is not an
                // IVoyRCModuleType are reported apart, as ArgumentNullException and
                // ArgumentException respectively.
                IVoyRCModuleType voyModuleType = moduleType as IVoyRCModuleType;
                if( moduleType == null )
                {
                    TraceMe.TraceError(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize", string.Format("IVoyModuleType instance cannot be null for device # {0} It is required for loading RC.NET driver assembly.", module.DevID));
                    throw new ArgumentNullException("IVoyModuleType", string.Format(Resources.IVoyModuleTypeInstanceIsNull, module.DevID));
                }

                // make sure the section we are looking is supported DeviceConfig
                if (voyModuleType == null)
                {
                    TraceMe.TraceError(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize", 
                        string.Format("IVoyModuleType '{0}' instance is not a RC.NET supported device.", moduleType.DisplayName));
                    throw new ArgumentException(string.Format(Resources.IVoyModuleTypeNotSupported, moduleType.DisplayName), "IVoyModuleType");
                }

                // Assigned only after all argument checks pass; a later failure while loading the
                // editor leaves them set even though no editor is added.
                _module = module;
                _moduleType = moduleType;

        
                // get Assembly of Module
                Assembly controlAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly();
                // GetEntryAssembly is null when the process was started from unmanaged code, as
                // with a COM host, so the calling and then the executing assembly are tried; the
                // assembly named by ConfigIFAsm is expected in that assembly's folder.
                string path = Path.GetDirectoryName(controlAssembly.Location);
                 Assembly driverAssembly = Assembly.LoadFrom(Path.Combine(path, voyModuleType.ConfigIFAsm));

                if ( driverAssembly == null)
                {
                    TraceMe.TraceError(TraceCategory.LOADER, "DeviceConfigControl.Initialize", "Unable to load assembly : " + voyModuleType.ConfigUIAsm);
                     throw new DeviceConfigException(string.Format(Resources.IVoyModuleTypeNotSupported, moduleType.DisplayName));
                }
                // create an instance of the assembly
                object configUI = driverAssembly.CreateInstance(voyModuleType.ConfigUIObj);
                // Assembly.CreateInstance returns null when the named type is not found in the
                // assembly, which is reported here as a DeviceConfigException.
                if (configUI == null )
                {
                    TraceMe.TraceError(TraceCategory.LOADER, "DeviceConfigControl.Initialize", "unable to create instance of  " + voyModuleType.ConfigUIObj);
                    throw new DeviceConfigException(string.Format("unable to create instance of '{0}' for device '{1}'", moduleType.DisplayName, voyModuleType.ConfigUIObj));
                }
                //cast the version String as a type
                IRCDriverDataEventsIF DataEvents = configUI as IRCDriverDataEventsIF;

                // Driver-data support is optional: only UI objects that raise these events get a
                // data store, and the handlers are attached before the settings are applied below,
                // so requests raised from then on are handled.
                if (DataEvents != null)
                {
                    m_dataStorage = new RCDataStore();
                    DataEvents.RequestDriverData += new RequestDriverDataEventHandler(eventControl_RequestDriverData);
                    DataEvents.StoreDriverData += new StoreDriverDataEventHandler(eventControl_StoreDriverData);
                    DataEvents.UnlockDriverData += new UnlockDriverDataEventHandler(eventControl_UnlockDriverData);
                }
                
                //cast the version String as a type
                IRCUIConfigControl ctrl = configUI as IRCUIConfigControl;
                // IRCUIConfigControl is mandatory, since IsValid, Module and ShowHelp all work
                // through it.
                if( ctrl == null )
                {
                    TraceMe.TraceError(TraceCategory.LOADER, "DeviceConfigControl.Initialize", "Unable to cast {0} to IRCUIConfigControl " + voyModuleType.ConfigUIObj);
                    throw new DeviceConfigException(string.Format(Resources.InvalidCastIRCUIConfigControl, voyModuleType.ConfigUIObj));
                }

                IRCUIConfigModifyState modifyState = configUI as IRCUIConfigModifyState;
                // Missing read-only support is only traced; such an editor starts editable, and
                // the ReadOnly setter later keeps it enabled.
                if( modifyState == null )
                {
                    TraceMe.TraceError(TraceCategory.LOADER, "DeviceConfigControl.Initialize", "unable to cast {0} to IRCUIConfigModifyState " + voyModuleType.ConfigUIObj);
                }
                else
                {
                    //by default set the UI to Read only.
                    modifyState.SetReadOnlyMode(true);
                }

                // Loads the module's stored XML into the editor; the Module getter later reads the
                // edited version back through GetConfigSettings.
                ctrl.SetConfigSettings(module.ConfigXML);
                
                UserControl uiCtrl = configUI as System.Windows.Forms.UserControl;
                // The object must also be a WinForms UserControl to be placed on devicePanel.
                if (uiCtrl == null)
                {
                    TraceMe.TraceError(TraceCategory.LOADER, "DeviceConfigControl.Initialize", "{0} is not UI Control  " + voyModuleType.ConfigUIObj);
                    throw new DeviceConfigException(string.Format(Resources.NotAControl, voyModuleType.ConfigUIObj));
                }
                uiCtrl.AutoScroll = true;
                // On the first call this becomes devicePanel.Controls[0], where every other member
                // looks for the editor.
                devicePanel.Controls.Add(uiCtrl);
            }
             catch (Exception e)
              {
                 TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize", e.Message);
                 throw;
             }
            finally
            {
                TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl.Initialize");
            }
        }

        /// <summary>
        /// The getter returns the last value set here, not the read-only mode Initialize applies to
        /// the editor, so it reads false after Initialize even though the editor starts read-only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readonly;
            }
            set
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.ReadOnly");
                try
                {
                    if (devicePanel != null && devicePanel.Controls != null 
                        && devicePanel.Controls.Count > 0 
                        && devicePanel.Controls[0] is IRCUIConfigControl)
                    {
                        // With read-only support, the editor's mode and its Enabled state change
                        // together, so read-only also disables it; without that support the editor
                        // is left enabled whatever value is given.
                        IRCUIConfigModifyState modifyState = devicePanel.Controls[0] as IRCUIConfigModifyState;
                        if (modifyState != null)
                        {
                            modifyState.SetReadOnlyMode( value );
                            devicePanel.Controls[0].Enabled = !value;
                        }
                        else
                        {
                            devicePanel.Controls[0].Enabled = true;
                        }
                    }
                    // Stored even when no editor is hosted, but Initialize does not read it, so it
                    // is not applied to an editor added later.
                    _readonly = value;
                }  
                catch ( Exception e )
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG,"DeviceConfigControl.Readonly", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG,"DeviceConfigControl.Readonly");
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsDirty");
                try
                {
                    // Three outcomes: an editor with modify-state support reports its own flag; an
                    // editor without it is always reported dirty; with no editor the cached value
                    // is returned unchanged, false until an editor has been queried.
                    if (devicePanel != null && devicePanel.Controls != null
                        && devicePanel.Controls.Count > 0
                        && devicePanel.Controls[0] is IRCUIConfigControl)
                    {
                        IRCUIConfigModifyState modifyState = devicePanel.Controls[0] as IRCUIConfigModifyState;
                        
                        if (modifyState != null)
                        {
                            _isDirty = modifyState.IsDirty();
                        }
                        else
                        {
                            _isDirty = true;
                        }
                    }
                    return _isDirty;
                }
                catch (Exception e)
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsDirty", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl.IsDirty");
                }
            }
        }

        /// <summary>
        /// Does nothing when no IRCUIConfigControl editor is hosted; otherwise forwards to the
        /// editor and, unlike the HelpRequested handler, rethrows its failures.
        /// </summary>
        public void ShowHelp()
        {
            TraceMe.Entry(TraceCategory.UI, "DeviceConfigControl.ShowHelp");
            try
            {
                IRCUIConfigBase ctrl = GetRCUIControl();
                if (ctrl == null) return;
                ctrl.ShowHelp();
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.ShowHelp", e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.UI, "DeviceConfigControl.ShowHelp");
            }
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            try
            {
                //Moves devel left reordering it.
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnLeft_Click");
                // Raises Ordering with MoveLeft set; this control does not move itself or change
                // OrdinalNumber, that is left to the handler.
                if (Ordering != null)
                {
                    Ordering(this, new DeviceConfigEventArgs(true, false));
                }
                else
                {
                    TraceMe.TraceError(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnLeft_Click","Event Ordering is not registered");
                    throw new DeviceConfigException(Resources.EventOrderingNotRegistered);  
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.btnLeft_Click", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnLeft_Click");
            }
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnRight_Click");
                //Moves the Device to Right reordering the Device.
                if (Ordering != null)
                {
                    // Same as the left arrow but with only MoveRight set.
                    Ordering(this, new DeviceConfigEventArgs(false, true));
                }
                else
                {
                    TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnRight_Click", "Event Ordering is not registered");
                    throw new DeviceConfigException(Resources.EventOrderingNotRegistered);  
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG,"DeviceConfigControl.btnRight_Click", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.DEVICECONFIG, "DeviceConfigControl:btnRight_Click");
            }
        }

        #region driverDataEvents
        // Handles driver configuration data passed from the driver.
        private void eventControl_RequestDriverData(string ID, IRCDriverDataOptions options, ref IRCDriverData data, ref int cookie)
        {
            TraceMe.Entry(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_RequestDriverData");
            try
            {
                 // The data store fills data and cookie first; every item it returned is then
                 // deleted below, so the driver receives an empty container.
                 m_dataStorage.RequestDriverData( ID, options, ref data, ref cookie);
                
                // make sure we are not persisting anything to the EDS. So removed everything from IRCDriverData
                if (data != null)
                {
                    string request="";
                    IRCDriverDataIndexedProcessing indexedProcessing;
                    indexedProcessing = data as IRCDriverDataIndexedProcessing;
                    if (indexedProcessing != null)
                    {
                        // Walks from the last index down to zero so a deletion never shifts an
                        // index still to be visited; with keys A and B at indexes 0 and 1 this
                        // deletes B, then A, and builds "B, A, ".
                        for (int i = indexedProcessing.NumItems - 1; i >= 0; i--)
                        {
                            request += indexedProcessing.get_ItemKey(i) + ", ";
                            indexedProcessing.DeleteItem(indexedProcessing.get_ItemKey(i));
                        }
                        // The user is warned only when at least one item was removed; an empty
                        // container shows no message.
                        if (request != string.Empty)
                        {
                            MessageBox.Show(
                                string.Format(Resources.DriverDataWarningMessage, request),
                                Resources.DriverDataWarningMessageTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Question);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.m_DashboardControl_RequestDriverData", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_RequestDriverData");
            }
        }


        private void eventControl_StoreDriverData(string ID, IRCDriverDataOptions options, IRCDriverData data, int cookie)
        {
            TraceMe.Entry(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_StoreDriverData");
            try
            {    
                // Stored data goes straight to the data store without the filtering that
                // RequestDriverData applies.
                m_dataStorage.StoreDriverData(ID, options, data, cookie);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.m_DashboardControl_StoreDriverData", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_StoreDriverData");
            }
        }

        //unlock data
        private void eventControl_UnlockDriverData(string ID, IRCDriverDataOptions options, int cookie)
        {
            TraceMe.Entry(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_UnlockDriverData");
            try
            {
                // Forwards the unlock to the data store with the caller's cookie unchanged.
                m_dataStorage.UnlockDriverData(ID, options, cookie);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceCategory.DEVICECONFIG, "DeviceConfigControl.m_DashboardControl_UnlockDriverData", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceCategory.DRIVERDATA, "DeviceConfigControl.m_DashboardControl_UnlockDriverData");
            }
        }
        #endregion

        /// <summary>
        /// Returns null when devicePanel has no children or its first child is not an
        /// IRCUIConfigControl; the result is typed as IRCUIConfigBase, which IRCUIConfigControl
        /// converts to implicitly.
        /// </summary>
        private IRCUIConfigBase GetRCUIControl()
        {
            IRCUIConfigBase ctrl = default(IRCUIConfigBase);
            if (devicePanel != null && devicePanel.Controls != null
                && devicePanel.Controls.Count > 0)
            {
                ctrl = devicePanel.Controls[0] as IRCUIConfigControl;
            }
            return ctrl;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components are disposed here; base.Dispose disposes the child
			// controls, including the editor inside devicePanel.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.devicePanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnRight
            // 
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight.Enabled = false;
            this.btnRight.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties.Resources.rightarrow;
            this.btnRight.Location = new System.Drawing.Point(35, 3);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(29, 23);
            this.btnRight.TabIndex = 7;
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Visible = false;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft.Enabled = false;
            this.btnLeft.Image = global::Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties.Resources.leftarrow;
            this.btnLeft.Location = new System.Drawing.Point(0, 3);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(29, 23);
            this.btnLeft.TabIndex = 6;
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Visible = false;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // devicePanel
            // 
            this.devicePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.devicePanel.AutoScroll = true;
            this.devicePanel.AutoSize = true;
            this.devicePanel.Location = new System.Drawing.Point(3, 30);
            this.devicePanel.Name = "devicePanel";
            this.devicePanel.Size = new System.Drawing.Size(404, 652);
            this.devicePanel.TabIndex = 8;
            // 
            // DeviceConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.devicePanel);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(10);
            this.Name = "DeviceConfigControl";
            this.Size = new System.Drawing.Size(410, 700);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
