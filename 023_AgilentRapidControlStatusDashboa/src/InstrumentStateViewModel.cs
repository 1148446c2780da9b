/*
 * Combines the basic states of all registered plug-in providers into one overall instrument state.
 * Adding a provider subscribes to its change event and recomputes at once. Every later event
 * recomputes from all providers in registration order.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    public class InstrumentStateViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as a default object, so InstrumentState is not null before the first provider is
        /// added.
        /// </summary>
        private DeviceOverallState m_instrumentState = new DeviceOverallState();

        private readonly List<IRCStatusDashboardPlugInProviderPlugInAccess> m_plugInFactories = new List<IRCStatusDashboardPlugInProviderPlugInAccess>();

        internal void AddPlugInProvider(IRCStatusDashboardPlugInProviderPlugInAccess plugInProvider)
        {
            if (m_plugInFactories.Contains(plugInProvider))
            {
                throw new InvalidOperationException("PlugInProvider already added to the InstrumentStateViewModel. Adding is allowed only once!");
            }

            plugInProvider.BasicStatesChangedEvent += PlugInProvider_BasicStatesChangedEvent;
            m_plugInFactories.Add(plugInProvider);

            Update();
        }

        private void PlugInProvider_BasicStatesChangedEvent(object sender, EventArgs e)
        {
            Update();
        }

        public DeviceOverallState InstrumentState
        {
            get { return m_instrumentState; }
            private set { SetProperty(ref m_instrumentState, value, "InstrumentState"); }
        }

        private void Update()
        {
            // The first provider builds the result and each later one is merged into it. For
            // providers A then B, the state is built from A's states and then updated with B's.
            // Update runs only after a provider has been added, so the result is not left null.
            DeviceOverallState result = null;
            foreach (var plugInProvider in m_plugInFactories)
            {
                var basicStates = plugInProvider.BasicStates.BasicStates;
                var basicStateInfos = plugInProvider.BasicStates.BasicStateInfos;

                if (result == null)
                {
                    result = new DeviceOverallState(basicStates, basicStateInfos);
                }
                else
                {
                    result.Update(basicStates, basicStateInfos);
                }
            }

            InstrumentState = result;
        }
    }
}
