/*
 * Collects dashboard states from a set of plugins and announces each refresh. Update hands the
 * plugin collection to a nested StatesHelper, which keeps the state objects of the plugin
 * enumerated last. It then raises StatusChangedEvent so subscribers can read the refreshed
 * BasicStates.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    internal class AggregatedStatusInformation
    {
        public event EventHandler<EventArgs> StatusChangedEvent;

        /// <summary>
        /// Created once and never replaced, so the object returned by BasicStates stays the same
        /// and only its inner references change on Update.
        /// </summary>
        private StatesHelper _statesHelper = new StatesHelper();

        public IRCStatusDashboardPlugInProviderBasicStates BasicStates
        {
            get { return _statesHelper; }
        }

        // These statements deal with the aggregation of status, state, and error massages for when more than one setup plugin is loaded
        internal void Update(IEnumerable<TELBEZODashboardPlugin> valueCollection)
        {
            // States are refreshed before notifying, so handlers that read BasicStates see the new
            // values.
            _statesHelper.Update(valueCollection);

            if (StatusChangedEvent != null)
            {
                StatusChangedEvent(this, EventArgs.Empty);
            }
        }

        public class StatesHelper : IRCStatusDashboardPlugInProviderBasicStates
        {
            private IRCBasicStateInfos _stateInfoHelper = new StateInfoHelper();
            private IRCBasicStates _stateHelper = new StateHelper();

            public IRCBasicStateInfos BasicStateInfos
            {
                get { return _stateInfoHelper; }
            }

            public IRCBasicStates BasicStates
            {
                get { return _stateHelper; }
            }

            internal void Update(IEnumerable<TELBEZODashboardPlugin> valueCollection)
            {
                // Each pass overwrites both references, so the plugin enumerated last wins. An
                // empty collection keeps the previous references, which start as fresh StateHelper
                // and StateInfoHelper objects.
                foreach (TELBEZODashboardPlugin plugin in valueCollection)
                {
                    _stateHelper = plugin.StatusBarInformation.DeviceStates;
                    _stateInfoHelper = plugin.StatusBarInformation.DeviceStateInfos;
                }
            }
        }
    }
}
