/*
 * Runs a WPF control that picks up its plugin object from the data context, fills a context menu
 * with localized headers, and turns the plugin's instrument, run, valve and gas states into menu
 * enable and check marks. Nothing can act until a plugin data context arrives: that step stores
 * the plugin and its command-string parser, subscribes to its GUI notifications, and marks the
 * menu dirty. A mouse-down on the header panel rebuilds the menu, but only while the plugin's
 * IsDirty flag is set, and then disables everything during listed busy run states. Menu clicks
 * either call the plugin directly (on, standby) or build a one-entry command list that the parser
 * turns into a string, which is sent with the plugin's device number.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Agilent.Voyager.DashboardPluginSupport;
    using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
    using Agilent.RapidControl.ConfigInterfaces;
    using IRCConfigModuleDescription = Agilent.RapidControl.ConfigInterfaces.IRCConfigModuleDescriptionDriverVersion;
    using AGTQQQSHAREDTYPESLib;
    using INSTIFACETYPELIBLib;
    using TallalorVoyTrace;

    /// <summary>
    /// Interaction logic for QQQDashboardPlugin.xaml
    /// </summary>
    public partial class QQQGUI : UserControl
    {
        #region Constructor
        /// <summary>
        /// Default constructor for QQQGUI class.
        /// </summary>
        public QQQGUI()
        {
            // Every method in this class builds a name string for the Entry, Exit and exception
            // traces and uses trace level 3.
            string methodName = "QQQGUI" + ".QQQGUI";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            // The outer try/finally writes the Exit trace even when the inner catch rethrows, so
            // each Entry trace has a matching Exit.
            try
            {
                try
                {
                    // Loads the XAML-defined elements, such as the mnu* items and the test*Ctrl
                    // child controls; this must run before any code touches them.
                    this.InitializeComponent();

                    // The plugin is not passed to the constructor. It arrives later through
                    // DataContext, so _plugin stays null until this handler has run with a plugin
                    // context.
                    this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.QQQGUI_DataContextChanged);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    // Unlike most handlers below, the constructor rethrows, so a failure to build
                    // the control reaches whoever created it.
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        #endregion

        #region Private Methods

        #region Private Utility Methods

        /// <summary>
        /// Method to initialize all member variable to their default value.
        /// </summary>
        private void InitMemberValues()
        {
            // Called from the data-context handler after InitializeContextMenu, so the IsDirty
            // flag is already set when these states are reset.
            string methodName = "QQQGUI" + ".InitMemberValues";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // Without a plugin there is nothing to reset, and the method does nothing.
                    if (null != this._plugin)
                    {
                        //set APPI to not installed
                        this._plugin.IsAPPIInstalled = false;
                        // With InstState set to NotAvailable, the next menu rebuild takes the
                        // branch that disables every cached item, until the plugin reports a real
                        // state.
                        this._plugin.APPIState = ControlState.NotAvailable;
                        this._plugin.InstState = InstrumentState.NotAvailable;
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Method to initialize the context menu items and tag for all menu states.
        /// </summary>
        private void InitializeContextMenu()
        {
            // Runs each time a new plugin data context arrives. It recreates the cache list, so
            // the same menu items are never added twice.
            string methodName = "QQQGUI" + ".InitializeContextMenu";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    //initialize with all menu items that can be active.
                    this._cachedMenuStates = new List<MenuItem>();

                    // Menu data taken from Localized string table
                    this.mnuOn.Header = Properties.Resources.Menu_On;
                    // The headers come from the resource table, so the menu text follows the
                    // current UI culture.
                    this.mnuStandby.Header = Properties.Resources.Menu_StandBy;
                    this.mnuCalibrant.Header = Properties.Resources.Menu_Calibrant;
                    this.mnuCollisionGas.Header = Properties.Resources.Menu_CollisionGas;
                    this.mnuLC.Header = Properties.Resources.Menu_LC;
                    this.mnuLCMS.Header = Properties.Resources.Menu_LCMS;
                    this.mnuLCWaste.Header = Properties.Resources.Menu_LCWaste;
                    this.mnuVent.Header = Properties.Resources.Menu_Vent;
                    this.mnuPumpDown.Header = Properties.Resources.Menu_PumpDown;
                    this.mnuAPPIUV.Header = Properties.Resources.Menu_APPIUV;

                    // mnuLC gets a header but is not added to the cache. The loops that enable or
                    // disable every cached item never touch it; it is handled on its own in
                    // UpdateControlStateMenu.
                    this._cachedMenuStates.Add(this.mnuOn);
                    this._cachedMenuStates.Add(this.mnuStandby);
                    this._cachedMenuStates.Add(this.mnuCalibrant);
                    this._cachedMenuStates.Add(this.mnuCollisionGas);
                    this._cachedMenuStates.Add(this.mnuLCMS);
                    this._cachedMenuStates.Add(this.mnuLCWaste);
                    this._cachedMenuStates.Add(this.mnuVent);
                    this._cachedMenuStates.Add(this.mnuPumpDown);
                    this._cachedMenuStates.Add(this.mnuAPPIUV);

                    if (null != this._plugin)
                    {
                        // Setting IsDirty makes the next UpdateControlStateMenu call rebuild the
                        // menu instead of skipping it.
                        this._plugin.IsDirty = true;    //IsDirty propery needs to update the menu
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// updates the Menu Items based on Control State and disables them while the instrument is busy
        /// </summary>
        private void UpdateAndShowMenuUI()
        {
            // Called on every header mouse-down, so the menu reflects the plugin's state at the
            // moment the user opens it.
            string methodName = "QQQGUI" + ".UpdateAndShowMenuUI";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // The state rebuild must run first. If the busy check ran before it, a rebuild
                    // on the same call would re-enable the items the busy check disables.
                    this.UpdateControlStateMenu();

                    if (null != this._plugin)
                    {
                        // In any of these run states, every cached item is disabled, including
                        // ones the rebuild just enabled or checked. mnuLC is not cached and keeps
                        // whatever state the rebuild gave it.
                        if (this._plugin.CurrentRunState == ACQ_ResourceState.ACQRS_ABORTED ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQ_MODULE_AUTO_ZEROING ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQRS_INITIALIZING ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQ_MODULE_POST_INJECTION_HOLD ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQ_MODULE_PREPARE_PENDING ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQ_MODULE_READY ||
                            this._plugin.CurrentRunState == ACQ_ResourceState.ACQ_MODULE_SYSTEM_READY)
                        {
                            // Items disabled here become enabled again only through a later
                            // rebuild, and that happens only after something sets IsDirty again.
                            foreach (MenuItem menuitem in this._cachedMenuStates)
                            {
                                menuitem.IsEnabled = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Checks for IsDirty flag to change state of the menu items and updates the menu header accordingly
        /// </summary>
        private void UpdateControlStateMenu()
        {
            // Rebuilds the enable and check state of every menu item from the plugin's InstState,
            // APPI, calibrant, collision-gas and LC-stream properties. It runs only while IsDirty
            // is set.
            string methodName = "QQQGUI" + ".UpdateControlStateMenu";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // With no plugin, or with IsDirty clear, the menu keeps exactly what the last
                    // rebuild left.
                    if (null != this._plugin && this._plugin.IsDirty)
                    {
                        // Baseline before the per-state switch: every cached item is enabled and
                        // unchecked, and each case below only turns items off or sets check marks.
                        foreach (MenuItem menuitem in this._cachedMenuStates)
                        {
                            menuitem.IsEnabled = true;
                            menuitem.IsChecked = false;
                        }

                        // mnuLC is outside the cache, so it gets its own baseline. It is never
                        // checked here, only enabled or disabled.
                        this.mnuLC.IsEnabled = true;
                        // APPI starts disabled in every state. Only the operating and analyzing
                        // branch can enable it, and only when APPI is installed.
                        mnuAPPIUV.IsEnabled = false;
                        // Cleared before the switch, so later calls skip the rebuild until
                        // something sets IsDirty again.
                        this._plugin.IsDirty = false;

                        // Example: for ACQ_INSTR_STANDBY, every cached item stays enabled except
                        // PumpDown and APPIUV, Standby is checked, and mnuLC is enabled.
                        switch (this._plugin.InstState)
                        {
                            // Every cached item is disabled, but mnuLC keeps the enabled state set
                            // above.
                            case InstrumentState.NotAvailable:
                                foreach (MenuItem menuContextSubItem in this._cachedMenuStates)
                                {
                                    menuContextSubItem.IsEnabled = false;
                                }
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Undetermined");    //Needs to be here! Otherwise Case INSTR_NOT_AVAILABLE duplicated under default with samve result
                                break;

                            // In the Off state, the cached items left enabled are Standby and
                            // Vent; APPIUV is already disabled, and mnuLC stays enabled.
                            case InstrumentState.ACQ_INSTR_OFF:
                                this.mnuPumpDown.IsEnabled = false;
                                this.mnuOn.IsEnabled = false;
                                this.mnuLCMS.IsEnabled = false;
                                this.mnuLCWaste.IsEnabled = false;
                                this.mnuCalibrant.IsEnabled = false;
                                this.mnuCollisionGas.IsEnabled = false;
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Off ");
                                break;

                            // Only PumpDown is disabled beyond the baseline, and the Standby item
                            // carries the check mark.
                            case InstrumentState.ACQ_INSTR_STANDBY:
                                this.mnuPumpDown.IsEnabled = false;
                                this.mnuStandby.IsChecked = true;
                                break;

                            // Operating and analyzing share one branch. On is checked, PumpDown is
                            // disabled, and the APPI item depends on installation and lamp state.
                            case InstrumentState.ACQ_INSTR_OPERATING:
                            case InstrumentState.ACQ_INSTR_ANALYZING:
                                this.mnuPumpDown.IsEnabled = false;
                                this.mnuOn.IsChecked = true;
                                TraceMe.TraceInfo(traceLevel, methodName, " Control State operating/On ");

                                // Check to see if APPI was installed
                                if (this._plugin.IsAPPIInstalled)
                                {
                                    // The APPI item is enabled only here, and its check mark
                                    // follows APPIState: On checks it, and any other value
                                    // unchecks it.
                                    TraceMe.TraceInfo(traceLevel, methodName, " mnuAPPIUVLamp = Installed");
                                    this.mnuAPPIUV.IsEnabled = true;

                                    if (this._plugin.APPIState == ControlState.On)
                                    {
                                        this.mnuAPPIUV.IsChecked = true;
                                    }
                                    else //UVAPPI lamp state = off
                                    {
                                        this.mnuAPPIUV.IsChecked = false;
                                    }
                                }
                                break;

                            // Venting disables every cached item, the same as NotAvailable; mnuLC
                            // stays enabled.
                            case InstrumentState.ACQ_INSTR_VENTING:
                                foreach (MenuItem menuContextSubItem in this._cachedMenuStates)
                                {
                                    menuContextSubItem.IsEnabled = false;
                                }
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Venting");
                                break;

                            // After these lines, with APPIUV already off, the only cached items
                            // still enabled are CollisionGas and PumpDown; mnuLC is also disabled.
                            case InstrumentState.ACQ_INSTR_VENTED:
                                this.mnuStandby.IsEnabled = false;
                                this.mnuVent.IsEnabled = false;
                                this.mnuOn.IsEnabled = false;
                                this.mnuLC.IsEnabled = false;
                                this.mnuLCMS.IsEnabled = false;
                                this.mnuLCWaste.IsEnabled = false;
                                this.mnuCalibrant.IsEnabled = false;
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Vented");
                                break;

                            // After these lines, the cached items still enabled are On, Standby,
                            // CollisionGas and Vent.
                            case InstrumentState.ACQ_INSTR_PUMPING_DOWN:
                                this.mnuPumpDown.IsEnabled = false;
                                this.mnuLC.IsEnabled = false;
                                this.mnuLCMS.IsEnabled = false;
                                this.mnuLCWaste.IsEnabled = false;
                                this.mnuCalibrant.IsEnabled = false;
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Pump Down ");
                                break;

                            // During a run, Calibrant, CollisionGas, LCMS, LCWaste, Vent and mnuLC
                            // remain enabled, while On, Standby and PumpDown are blocked.
                            case InstrumentState.ACQ_INSTR_RUNNING:
                                this.mnuStandby.IsEnabled = false;
                                this.mnuPumpDown.IsEnabled = false;
                                this.mnuOn.IsEnabled = false;
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State Run ");
                                break;

                            // An unrecognized state keeps the baseline: every cached item except
                            // APPIUV is enabled, and the value is written to the trace.
                            default:
                                TraceMe.TraceInfo(traceLevel, methodName, "Control State is Unknown. Value - " + this._plugin.InstState.ToString());
                                break;
                        }

                        // The calibrant check mark is tied to CDS_VALVE_STATUS_ON.
                        // Calibrant_Clicked uses the same test to decide between off and on, so
                        // the check mark and the click action always agree.
                        if (this._plugin.CalibrantState == CDSValveState.CDS_VALVE_STATUS_ON)
                        {
                            // These check marks are set after the switch, so they are applied even
                            // to items a case has just disabled.
                            this.mnuCalibrant.IsChecked = true;
                        }
                        else
                        {
                            this.mnuCalibrant.IsChecked = false;
                        }

                        // Only ControlState.On checks the item. Every other value, including
                        // NotAvailable, leaves it unchecked.
                        if (this._plugin.CollisionGasState == ControlState.On)
                        {
                            this.mnuCollisionGas.IsChecked = true;
                        }
                        else
                        {
                            this.mnuCollisionGas.IsChecked = false;
                        }

                        // Exactly one of the two diverter items ends up checked. Any value other
                        // than Waste counts as MS.
                        if (this._plugin.LCStream == DiverterValveState.Waste) //DIVERTER_VALVE_WASTE; // enum in SharedTypesforQQQ.idl
                        {
                            this.mnuLCWaste.IsChecked = true;
                            this.mnuLCMS.IsChecked = false;
                        }
                        else //MS or unknown
                        {
                            this.mnuLCWaste.IsChecked = false;
                            this.mnuLCMS.IsChecked = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        #endregion //Methods

        #region Event Handlers

        /// <summary>
        /// Binds the control to a new plugin: it stores the plugin, subscribes to its
        /// notifications, takes its parser, and resets the menu.
        /// </summary>
        private void QQQGUI_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            string methodName = "QQQGUI" + ".QQQGUI_DataContextChanged";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // Check to ensure we have a valid context
                    if (e.NewValue == e.OldValue)
                    {
                        // Comparing the two objects with == is a reference comparison, so
                        // re-setting the same object does nothing.
                        return;
                    }

                    if (null == e.NewValue)
                    {
                        // When the context is cleared to null, _plugin and the parser keep their
                        // earlier values.
                        return;
                    }

                    // The field is assigned before the type check, so a data context of any other
                    // type leaves _plugin null and disables every click handler's plugin branch.
                    this._plugin = e.NewValue as QQQDashboardPlugin;

                    if (null == this._plugin)
                    {
                        return;
                    }

                    // After this subscription, Plugin_NotifyGUI receives the plugin's parameter
                    // updates.
                    this._plugin.NotifyGUI += this.Plugin_NotifyGUI;

                    // Every click handler that sends a command needs this parser. It is null until
                    // a plugin data context has been handled.
                    this._deviceImageConfigXMLParser = _plugin.DeviceImageConfigXMLParser;
                    // The order matters: InitializeContextMenu sets IsDirty, and InitMemberValues
                    // then resets the states, so the first rebuild sees NotAvailable.
                    this.InitializeContextMenu();
                    this.InitMemberValues();
                }
                catch (Exception ex)
                {
                    // Not rethrown, unlike the constructor, so a failure during binding is only
                    // traced and the control may stay partly set up.
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// This event is triggered by the plugin to notify the GUI that one of the parameters has changed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void Plugin_NotifyGUI(object sender, NotifyGUIEventArgs e)
        {
            // Routes a named parameter update from the plugin to the matching child control. The
            // menu is not touched here; it picks up state on the next rebuild.
            string methodName = "QQQGUI" + ".Plugin_NotifyGUI";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // CommandData is unboxed with a direct cast, so data of the wrong type throws
                    // InvalidCastException, which is traced and rethrown. Command names not listed
                    // here are ignored.
                    switch (e.CommandName)
                    {
                        case "CalibrantState":
                            this.testCalibCtrl.CalibrantState = (CDSValveState)e.CommandData;
                            break;

                        case "CollisionGasState":
                            this.testCollisionGasCtrl.CollisionGasState = (ControlState)e.CommandData;
                            break;

                        case "IonPolarity":
                            this.testIonPolCtrl.IonPolarityState = (MSPolarityFlags)e.CommandData;
                            break;

                        case "LCStream":
                            this.testLCStreamCtrl.LCStreamState = (DiverterValveState)e.CommandData;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                    throw;
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Header Panel MouseDown event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void _graphicsAreaHeaderPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Both left and right mouse buttons reach this handler, so the menu is refreshed
            // before it is shown.
            string methodName = "QQQGUI" + "_graphicsAreaHeaderPanel_MouseDown";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // When left/right mouse-down event occurs, update the contextmenu UI and act accordingly.
                    this.UpdateAndShowMenuUI();
                }
                catch (Exception ex)
                {
                    // The exception is swallowed, so a failed refresh is traced but does not leave
                    // the input event.
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// On Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void On_Clicked(object sender, RoutedEventArgs e)
        {
            // Turns the instrument on through a direct plugin call rather than a command string.
            string methodName = "QQQGUI" + ".On_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // The check mark reflects the state at the last rebuild, not a live query, so
                    // a stale mark can suppress the command.
                    if (this.mnuOn.IsChecked)
                    {
                        TraceMe.TracePrint(traceLevel, methodName, "TurnOn already checked. Ignoring this command!");
                    }
                    else
                    {
                        if (null != this._plugin)
                        {
                            // Unlike most handlers here, this one calls a plugin method directly
                            // instead of going through the parser and
                            // OnNotifyProvider_UnifiedDirectControl.
                            _plugin.TurnOn();
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Standby Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void Standby_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".Standby_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // The same guard as On_Clicked: a checked Standby item means the command is
                    // skipped and only traced.
                    if (this.mnuStandby.IsChecked)
                    {
                        TraceMe.TracePrint(traceLevel, methodName, "StandBy already checked. Ignoring this command!");
                    }
                    else
                    {
                        if (null != this._plugin)
                        {
                            // A direct plugin call, like TurnOn, with no command string.
                            this._plugin.StandBy();
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Calibrant Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void Calibrant_Clicked(object sender, RoutedEventArgs e)
        {
            // Toggles the calibrant valve. The direction comes from the plugin's live
            // CalibrantState, not from the menu check mark.
            string methodName = "QQQGUI" + ".Calibrant_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // Each command is a SortedList holding one entry whose key names the action.
                    // The parser turns that list into the string that is sent.
                    SortedList command = new SortedList();

                    if (null != this._plugin)
                    {
                        // Only CDS_VALVE_STATUS_ON leads to the off command. Any other valve state
                        // sends the on command.
                        if (this._plugin.CalibrantState == CDSValveState.CDS_VALVE_STATUS_ON)
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "Turning Off Calibrant");
                            command.Add("MSCalibValveOff", "DUMMY");
                        }
                        else
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "Turning On Calibrant");
                            command.Add("MSCalibValveOn", "DUMMY");
                        }

                        string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);
                        // The command is addressed with the plugin's DeviceNumber, and the plugin
                        // passes it on through its unified direct-control path.
                        this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Collision Gas Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void CollisionGas_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".CollisionGas_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    SortedList command = new SortedList();

                    if (null != this._plugin)
                    {
                        // Only ControlState.On sends the off command. NotAvailable or any other
                        // value sends CollisionGasState_On.
                        if (this._plugin.CollisionGasState == ControlState.On)
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "Turning Off Collision Gas");
                            command.Add("CollisionGasState_Off", "DUMMY");
                        }
                        else
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "Turning On Collision Gas");
                            command.Add("CollisionGasState_On", "DUMMY");
                        }

                        string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);
                        this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// LCMS Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void LCMS_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".LCMS_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // If the MS item is already checked, the click is ignored, so a click only
                    // ever switches the diverter toward MS.
                    if (this.mnuLCMS.IsChecked)
                    {
                        TraceMe.TraceInfo(traceLevel, methodName, "LC->MS already checked. Ignoring this command!");
                    }
                    else
                    {
                        SortedList command = new SortedList();
                        command.Add("DiverterValveState_MS", "DUMMY");   // diverter valve is shared with jupiter. can be used with mini12 and capsenp.
                        // The string is built before the plugin check. If no plugin context has
                        // arrived yet, the parser field is still null, and the exception lands in
                        // the catch below, where it is only traced.
                        string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);

                        if (null != this._plugin)
                        {
                            this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// LC Waste Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void LCWaste_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".LCWaste_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // The mirror of LCMS_Clicked: this click only ever switches the diverter
                    // toward waste.
                    if (this.mnuLCWaste.IsChecked)
                    {
                        TraceMe.TraceInfo(traceLevel, methodName, "LC->Waste already checked. Ignoring this command!");
                    }
                    else
                    {
                        SortedList command = new SortedList();
                        command.Add("DiverterValveState_Waste", "DUMMY");    // diverter valve is shared with jupiter. can be used with mini12 and capsenp.
                        // Built before the plugin check, so the same null-parser case as in
                        // LCMS_Clicked applies.
                        string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);

                        if (null != this._plugin)
                        {
                            this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Vent Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void Vent_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".Vent_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // The plugin check comes first here, so the dialog needs
                    // DeviceHeaderInformation.ModuleDescription to be non-null in order to build
                    // its title.
                    if (null != this._plugin)
                    {
                        // The vent command is sent only after the user explicitly chooses Yes. The
                        // dialog title includes the module's display name, taken from the
                        // header's module description.
                        MessageBoxResult result = MessageBox.Show(Properties.Resources.VentWarning1 + Environment.NewLine + Properties.Resources.VentWarning2 + Environment.NewLine + Properties.Resources.VentWarning3,
                            string.Format(Properties.Resources.MessageTitle, this._plugin.DeviceHeaderInformation.ModuleDescription.ModuleDisplayName), MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation);

                        // Only Yes sends the Vent command. A No answer is traced and nothing is
                        // sent.
                        if (MessageBoxResult.Yes == result)
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "Vent started!");
                            SortedList command = new SortedList();
                            // A single entry keyed "Vent", built and sent the same way as the
                            // other direct-control commands.
                            command.Add("Vent", "DUMMY");
                            string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);
                            this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                        }
                        else
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "User selected not to Vent");
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// Pump Down Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void PumpDown_Clicked(object sender, RoutedEventArgs e)
        {
            string methodName = "QQQGUI" + ".PumpDown_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    // Unlike Vent, pump down has no confirmation dialog and no check-mark guard.
                    // The menu's enable state is the only gate.
                    SortedList command = new SortedList();
                    command.Add("PumpDown", "DUMMY");
                    string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);

                    if (null != this._plugin)
                    {
                        this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }

        /// <summary>
        /// APPI UV Menu Item Clicked event handler.
        /// </summary>
        /// <param name="sender">Event source object.</param>
        /// <param name="e">Event data.</param>
        private void APPIUV_Clicked(object sender, RoutedEventArgs e)
        {
            // Toggles the UV lamp from the plugin's live APPIState. The handler itself does not
            // check whether APPI is installed; the rebuild leaves this item disabled unless APPI
            // is installed.
            string methodName = "QQQGUI" + ".APPIUV_Clicked";
            int traceLevel = 3;

            TraceMe.Entry(traceLevel, methodName);
            try
            {
                try
                {
                    SortedList command = new SortedList();

                    if (null != this._plugin)
                    {
                        // Only ControlState.On sends UVLampOff. NotAvailable or any other value
                        // sends UVLampOn.
                        if (this._plugin.APPIState == ControlState.On)
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "APPI is ON - turning it off");
                            // The entry value here is string.Empty, where the other commands use
                            // "DUMMY"; the parser receives whichever value is given.
                            command.Add("UVLampOff", string.Empty);
                        }
                        else
                        {
                            TraceMe.TraceInfo(traceLevel, methodName, "APPI is OFF - turning it on");
                            command.Add("UVLampOn", string.Empty);
                        }

                        string commandString = this._deviceImageConfigXMLParser.BuildControlActionString(command);
                        this._plugin.OnNotifyProvider_UnifiedDirectControl(this._plugin.DeviceNumber, commandString);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                }
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
        #endregion //Event Handlers

        #endregion //Methods

        #region private attributes
        /// <summary>
        /// Taken from the plugin when the data context changes, and used by every handler that
        /// builds a command string.
        /// </summary>
        private SCICDeviceImageConfig.DeviceImageConfigXMLParser _deviceImageConfigXMLParser;
        /// <summary>
        /// The menu items that the bulk enable, disable and reset loops act on. mnuLC is not in
        /// this list.
        /// </summary>
        private List<MenuItem> _cachedMenuStates;
        /// <summary>
        /// Set from the DataContext. It is null before a plugin arrives, and reset to null when the
        /// context is set to an object of another type.
        /// </summary>
        private QQQDashboardPlugin _plugin;
        #endregion
    }
}
