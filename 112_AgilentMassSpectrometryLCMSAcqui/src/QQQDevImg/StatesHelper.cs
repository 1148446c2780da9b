/*
 * Gathers status-bar states from QQQ dashboard plugins: AggregatedStatusInformation passes the
 * plugins to a StatesHelper and then raises StatusChangedEvent, while StatesHelper exposes the
 * state objects it took from the plugins through the provider's basic-states interface.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
  //Object that aggregates information from all sources ie. plugin
  class AggregatedStatusInformation
  {
    StatesHelper _statesHelper = new StatesHelper();
    /// <summary>
    /// Hands out the StatesHelper itself, so callers see whatever objects its latest Update
    /// installed.
    /// </summary>
    public IRCStatusDashboardPlugInProviderBasicStates BasicStates
    {
      get
      {
        return _statesHelper;
      }
    }

    internal void Update(IEnumerable<QQQDashboardPlugin> valueCollection)
    {
      _statesHelper.Update(valueCollection);

      // Raised after the helper is updated, even when no plugin was passed, so handlers read the
      // new states.
      if (StatusChangedEvent != null)
        StatusChangedEvent(this, EventArgs.Empty);
    }

    public event EventHandler<EventArgs> StatusChangedEvent;
  }

  public class StatesHelper : IRCStatusDashboardPlugInProviderBasicStates
  {
    IRCBasicStateInfos _stateInfoHelper = new StateInfoHelper();
    public IRCBasicStateInfos BasicStateInfos
    {
      get
      {
        return _stateInfoHelper;
      }
    }

    IRCBasicStates _stateHelper = new StateHelper();
    public IRCBasicStates BasicStates
    {
      get
      {
        return _stateHelper;
      }
    }

    internal void Update(IEnumerable<QQQDashboardPlugin> valueCollection)
    {
      foreach (var plugin in valueCollection)
      {
        // Each plugin overwrites both references, so after the loop they belong to the last
        // plugin; an empty collection leaves the previous objects, initially fresh StateHelper and
        // StateInfoHelper instances, in place.
        _stateHelper = ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStates;
        _stateInfoHelper = ((IRCStatusDashboardPlugIn)plugin).StatusBarInformation.DeviceStateInfos;
      }
    }
  }
}
