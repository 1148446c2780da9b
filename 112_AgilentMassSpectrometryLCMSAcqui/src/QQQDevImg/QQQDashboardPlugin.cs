/*
 * Dashboard plugin for the device MSQQQ_1 that turns status XML from the provider into typed
 * states and sends On and Standby actions back. UpdateActual walks a fixed set of status keys; for
 * each, UpdateActualState parses the value, compares it case-insensitively with the string cached
 * in _cachedSystemStates, stores it and reports whether it changed. Only changed values are
 * converted to enums: some go straight into fields, others go through property setters that raise
 * PropertyChanged and, for four of them, the NotifyGUI event. After the keys, the run state drives
 * the status bar, and the worklist handlers keep a flag telling worklist runs from interactive
 * ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Windows;
using System.Windows.Controls;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.Voyager.DashboardPluginSupport;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using AgtVoyWklsEngLib;
using INSTIFACETYPELIBLib;
using AGTQQQSHAREDTYPESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
  /// <summary>
  /// QQQ Dashboard Plugin Class, implementing the abstract DashboardPluginBase class from 
  /// DashboardPluginSupport
  /// </summary>
  public partial class QQQDashboardPlugin : DashboardPluginBase, INotifyGUI, IRCStatusDashboardPlugInHelp, IRCStatusDashboardPlugIn
  {
    #region -- Member variables --
    string _configFilePath;
    bool _isAPPIInstalled;
    /// <summary>
    /// Set by WorklistEng_OnRunStart for any batch ID other than -1 and cleared by
    /// WorklistEng_OnExecutionComplete.
    /// </summary>
    bool _isWorklistRun;
    /// <summary>
    /// Set by UpdateActualState whenever a status value is new or differs from its cached string;
    /// exposed through IsDirty.
    /// </summary>
    bool _isDirty;

    PelriBex.PelriBex _systemHelper;
    AgtVoyWklsEng _worklistEng;

    ACQ_ResourceState _currentRunState;
    InstrumentState _instState;
    ControlState _appiState;
    CDSValveState _calibrantState;
    ControlState _collisionGas;
    MSSourceType _ionSource;
    MSPolarityFlags _ionPolarity;
    DiverterValveState _streamLCWaste;
    /// <summary>
    /// Last parsed string per status key, such as "actual.ndr[RunState]"; UpdateActualState reads
    /// and writes it, so it must exist before the first UpdateActual call.
    /// </summary>
    private Dictionary<string, string> _cachedSystemStates = null;

    #endregion

    #region -- Constructor --
    /// <summary>
    /// Constructor
    /// </summary>
    public QQQDashboardPlugin()
      : base()
    {
      string methodName = "QQQDashboardPlugin.QQQDashboardPlugin";
      int l = 3;

      AgtVoyTrace.TraceMe.Entry(l, methodName);

      try
      {
        DeviceResourceDictionary = new QQQResources();
        AgtVoyTrace.TraceMe.TR_SET_MODULE("QQQDeviceImage");
        // DeviceId is assigned before SetDeviceInformation is called with it, and the header icon
        // is attached after the device information is in place.
        DeviceId = "MSQQQ_1";
        SetDeviceInformation(DeviceId);
        this.SetDeviceHeaderInformation.DeviceIcon = new QQQDeviceIcon();
        InitMemberValues();
      }
      catch (System.Exception ex)
      {
        // Failures are traced and rethrown, so a plugin that cannot initialize is never
        // constructed.
        AgtVoyTrace.TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        AgtVoyTrace.TraceMe.Exit(l, methodName);
      }
    }

    #endregion

    #region -- Properties --
    public bool IsAPPIInstalled
    {
      get
      {
        return _isAPPIInstalled;
      }
      set
      {
        _isAPPIInstalled = value;
      }
    }

    public bool IsDirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        _isDirty = value;
      }
    }

    public AgtVoyWklsEng WorklistEng
    {
      get
      {
        return _worklistEng;
      }
      set
      {
        _worklistEng = value;
      }
    }

    public ACQ_ResourceState CurrentRunState
    {
      get
      {
        return _currentRunState;
      }
      set
      {
        _currentRunState = value;
      }
    }

    public InstrumentState InstState
    {
      get
      {
        return _instState;
      }
      set
      {
        _instState = value;
      }
    }

    public ControlState APPIState
    {
      get
      {
        return _appiState;
      }
      set
      {
        _appiState = value;
      }
    }

    public CDSValveState CalibrantState
    {
      get
      {
        return _calibrantState;
      }
      set
      {
        _calibrantState = value;
        // PropertyChanged goes out first for bound views, then NotifyGUI for direct subscribers,
        // both after the field already holds the new value.
        base.OnPropertyChanged("CalibrantState");
        NotifyGUIEventArgs arg = new NotifyGUIEventArgs("CalibrantState", value);
        OnNotifyGUI(arg);
      }
    }

    public ControlState CollisionGasState
    {
      get
      {
        return _collisionGas;
      }
      set
      {
        _collisionGas = value;
        base.OnPropertyChanged("CollisionGasState");

        NotifyGUIEventArgs arg = new NotifyGUIEventArgs("CollisionGasState", value);
        OnNotifyGUI(arg);
      }
    }

    public MSSourceType IonSource
    {
      get
      {
        return _ionSource;
      }
      set
      {
        _ionSource = value;
        // Seeing an APPI source marks APPI as installed; this setter only ever sets the flag to
        // true, so a later change of source does not clear it.
        if (_ionSource == MSSourceType.MSSourceType_APPI)
        {
          _isAPPIInstalled = true;
        }
        // Unlike the other state setters, IonSource raises only PropertyChanged and no NotifyGUI
        // event.
        base.OnPropertyChanged("IonSource");
      }
    }

    public MSPolarityFlags IonPolarity
    {
      get
      {
        return _ionPolarity;
      }
      set
      {
        _ionPolarity = value;
        base.OnPropertyChanged("IonPolarity");

        NotifyGUIEventArgs arg = new NotifyGUIEventArgs("IonPolarity", value);
        OnNotifyGUI(arg);
      }
    }

    public DiverterValveState LCStream
    {
      get
      {
        return _streamLCWaste;
      }
      set
      {
        _streamLCWaste = value;
        base.OnPropertyChanged("LCStream");

        NotifyGUIEventArgs arg = new NotifyGUIEventArgs("LCStream", value);
        OnNotifyGUI(arg);

      }
    }

    #endregion

    #region -- Functions --
    /// <summary>
    /// Clears the worklist flag for every result state, including failures, and ignores the error
    /// arguments.
    /// </summary>
    void WorklistEng_OnExecutionComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
    {
      string methodName = "QQQDashboardPlugin.WorklistEng_OnExecutionComplete";
      int l = 3;
      TraceMe.Entry(l, methodName);
      try
      {
        _isWorklistRun = false;
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    void WorklistEng_OnRunStart(object lWklBatchID)
    {
      string methodName = "QQQDashboardPlugin.WorklistEng_OnRunStart";
      int l = 3;

      TraceMe.Entry(l, methodName);
      // The batch ID arrives as an object and is parsed from its text; a non-numeric ID throws
      // FormatException, which is traced and rethrown.
      try
      {
        //-1 will signify interactive sample and not worklist run
        if (-1 == int.Parse(lWklBatchID.ToString()))
        {
          TraceMe.TraceInfo(3, methodName, "Interactive Sample");
        }
        else
        {
          TraceMe.TraceInfo(3, methodName, "Worklist Sample");
          // An interactive run leaves the flag unchanged, so a flag set by an earlier worklist run
          // stays set until execution completes.
          _isWorklistRun = true;
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    /// <summary>
    /// Returns true when the key's parsed value is new or differs from the cache ignoring case, and
    /// stores the parsed value whenever parsing succeeds. Example: with "1" cached for
    /// actual.ndr[CDS], a status giving "1" returns false, one giving "2" returns true and caches
    /// "2"; the first sighting of a key returns true.
    /// </summary>
    private bool UpdateActualState(string actual, string statusXml)
    {
      string oldState = string.Empty;
      string parsedState = string.Empty;
      bool hasStateChanged = false;
      string methodName = "QQQDashboardPlugin.UpdateActualState";
      int l = 3;

      TraceMe.Entry(l, methodName);
      try
      {
        parsedState = base.ParseStatusXMLString(actual, statusXml);

        if (_cachedSystemStates.TryGetValue(actual, out oldState))
        {
          if (String.Compare(oldState, parsedState, true) != 0)
          {
            _isDirty = true;
            hasStateChanged = true;
          }
        }
        else
        {
          _isDirty = true;
          hasStateChanged = true;
        }
        // The indexer adds or overwrites, so a repeated key never throws here.
        _cachedSystemStates[actual] = parsedState;

        return hasStateChanged;
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    private void OnNotifyGUI(NotifyGUIEventArgs arguments)
    {
      string methodName = "QQQDashboardPlugin.OnNotifyGUI";
      int l = 3;

      TraceMe.Entry(l, methodName);
      try
      {
        // The null check lets the property setters run with no subscribers; handlers run
        // synchronously on the caller's thread, and a handler's exception is traced and rethrown
        // into the setter.
        if (this.NotifyGUI != null)
        {
          this.NotifyGUI(this, arguments);
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    /// <summary>
    /// Turns on the instrument
    /// </summary>
    public override void TurnOn()
    {
      string methodName = "QQQDashboardPlugin.TurnOn";
      int l = 3;

      TraceMe.Entry(l, methodName);
      try
      {
        // During a re-start with no reload, plugin assumes that the instrument is in powered on
        // state because it should be in powered on state, if the user prompt confirmation will be
        // ignored. So to test if this assumption is true we determine the instrument state and if 
        // the instrument is in power off state initially in STAND BY first before turning it on. 
        if (InstrumentState.INSTRUMENT_POWERED_OFF == InstState)
        {
          // InstState holds the last InstrumentState seen by UpdateActual; StandBy sends its own
          // action first, so the provider receives Standby and then On.
          TraceMe.TraceInfo(3, methodName, "Instrument was powered off. So turning it to standby before turning it on");
          StandBy();
        }
        //create action string for "on"
        SortedList unified_action = new SortedList();
        // The list holds one key naming the action; BuildControlActionString turns it into the XML
        // sent to the provider with this plugin's DeviceNumber.
        unified_action.Add("On", "DUMMY");
        string actionXml = base.DeviceImageConfigXMLParser.BuildControlActionString(unified_action);
        //notify the provider of the new status
        base.OnNotifyProvider_UnifiedDirectControl(base.DeviceNumber, actionXml);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    /// <summary>
    /// Executes the standby state
    /// </summary>
    public override void StandBy()
    {
      string methodName = "QQQDashboardPlugin.StandBy";
      int l = 3;

      TraceMe.Entry(l, methodName);
      try
      {
        SortedList unified_action = new SortedList();
        // Same pattern as TurnOn with the key "Standby"; TurnOn calls this method when the
        // instrument is powered off.
        unified_action.Add("Standby", "DUMMY");
        string actionXml = base.DeviceImageConfigXMLParser.BuildControlActionString(unified_action);
        //notify the provider of the new status
        base.OnNotifyProvider_UnifiedDirectControl(base.DeviceNumber, actionXml);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }
    #endregion

    #region -- Overridden functions
    public override void UpdateActual(string statusXml)
    {
      string methodName = "QQQDashboardPlugin.UpdateActual";
      int l = 3;

      TraceMe.Entry(l, methodName);

      try
      {
        TraceMe.TraceInfo(l, methodName, "StatusXml - " + statusXml);

        // Every key is checked on each call so the cache stays current, and a key whose value is
        // unchanged skips its conversion. Cached strings must be integer text: "2" becomes 2 via
        // Convert.ToInt32 and then the enum member with that value; non-numeric text throws
        // FormatException after the new string is already cached, so the same string sent again
        // reports no change.
        if (UpdateActualState("actual.ndr[RunState]", statusXml))
        {
          // Run state goes straight into the field, so it raises neither PropertyChanged nor
          // NotifyGUI.
          _currentRunState = (ACQ_ResourceState)Convert.ToInt32(_cachedSystemStates["actual.ndr[RunState]"]);
        }
        // IonSource is handled before APPILamp so that an APPI source seen in this same status
        // marks APPI installed in time for the lamp check below.
        if (UpdateActualState("actual.ndr[IonSource]", statusXml))
        {
          IonSource = (MSSourceType)Convert.ToInt32(_cachedSystemStates["actual.ndr[IonSource]"]);
        }
        if (UpdateActualState("actual.ndr[IonPolarity]", statusXml))
        {
          IonPolarity = (MSPolarityFlags)Convert.ToInt32(_cachedSystemStates["actual.ndr[IonPolarity]"]);
        }
        if (UpdateActualState("actual.ndr[Diverter]", statusXml))
        {
          LCStream = (DiverterValveState)Convert.ToInt32(_cachedSystemStates["actual.ndr[Diverter]"]);
        }
        if (UpdateActualState("actual.ndr[CDS]", statusXml))
        {
          CalibrantState = (CDSValveState)Convert.ToInt32(_cachedSystemStates["actual.ndr[CDS]"]);
        }
        if (UpdateActualState("actual.ndr[CollisionGas]", statusXml))
        {
          CollisionGasState = (ControlState)Convert.ToInt32(_cachedSystemStates["actual.ndr[CollisionGas]"]);
        }
        if (UpdateActualState("actual.ndr[InstrumentState]", statusXml))
        {
          _instState = (InstrumentState)Convert.ToInt32(_cachedSystemStates["actual.ndr[InstrumentState]"]);
        }
        // UpdateActualState runs first, so the lamp value is cached even without APPI; a change
        // that arrived while APPI was not installed is only applied after the lamp value changes
        // again.
        if (UpdateActualState("actual.ndr[APPILamp]", statusXml) && _isAPPIInstalled)
        {
          TraceMe.TraceInfo(l, methodName, "mnuAPPIUVLamp = Installed");
          _appiState = (ControlState)Convert.ToInt32(_cachedSystemStates["actual.ndr[APPILamp]"]);
        }

        // The status bar is set from the run state on every call, changed or not: Running locks
        // the ready state and shows Running, ERRORSTOP or STOPPED marks the connection as Error,
        // and any other run state leaves the status bar as it was.
        if (_currentRunState == ACQ_ResourceState.ACQ_RESOURCE_STATE_RUNNING)
        {
          SetStatusBarInformation.StatesHelper.StateHelper.ReadyState = Agilent.RapidControl.Types.EDeviceReadyStates.Locked;
          SetStatusBarInformation.StatesHelper.StateHelper.RunState = Agilent.RapidControl.Types.EDeviceRunStates.Running;
        }
        else if (_currentRunState == ACQ_ResourceState.ACQ_RESOURCE_STATE_ERRORSTOP || _currentRunState == ACQ_ResourceState.ACQ_RESOURCE_STATE_STOPPED)
        {
          SetStatusBarInformation.StatesHelper.StateHelper.ConnectionState = Agilent.RapidControl.Types.EDeviceConnectionStates.Error;
        }

      }
      catch (System.Exception ex)
      {
        TraceMe.TraceException(l, methodName, ex.ToString());
        throw ex;
      }
      finally
      {
        TraceMe.Exit(l, methodName);
      }
    }

    /// <summary>
    /// Raised through OnNotifyGUI by the CalibrantState, CollisionGasState, IonPolarity and
    /// LCStream setters, carrying the property name and the new value.
    /// </summary>
    public event System.EventHandler<NotifyGUIEventArgs> NotifyGUI;
    #endregion

    #region ----- IRCStatusDashboardPlugInHelp Members -----
    public void ShowHelp()
    {
      string methodName = "QQQDashboardPlugin.ShowHelp";
      TraceMe.Entry(1, methodName);
      try
      {
        string topic = "56750";
        // A new local helper is created on each call and hides the field of the same name; it
        // supplies the acquisition help file path that is opened at the topic ID above.
        IAgtVoySystemHelper _systemHelper = new PelriBex.PelriBex();
        System.Windows.Forms.Help.ShowHelp(null, _systemHelper.GetAcqHelpFile(), System.Windows.Forms.HelpNavigator.TopicId, topic);
      }
      catch (Exception ex)
      {
        TraceMe.TraceException(1, methodName, ex.ToString());
        // Rethrows with the original stack trace after tracing.
        throw;
      }
      finally
      {
        TraceMe.Exit(1, methodName);
      }
    }
    #endregion

  }
}
