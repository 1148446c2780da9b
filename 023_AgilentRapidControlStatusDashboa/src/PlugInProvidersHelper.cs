/*
 * Keeps track of which plug-in providers are currently running and mirrors the values of one
 * chosen provider into a single shared information object. AddPlugInProvider lets a subclass
 * subscribe to the provider's event. Each event builds a fresh information object and calls
 * Update, which stores or drops the provider by its run state, asks the subclass to pick the
 * active provider, copies that provider's values into ChangedInformation or resets it, and then
 * invokes the callback given to the constructor. RuntimeViewModel owns one helper for runtime
 * events and one for action events; both call back into UpdateRuntimeInformation, which prefers
 * runtime information over action information.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.ComponentProvider;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Generic over the provider interface, which is used as the dictionary key, and over the
    /// information type, whose parameterless constructor creates the shared ChangedInformation
    /// instance.
    /// </summary>
    internal abstract class PlugInProvidersHelper<TIRCChangedType, ChangedType>
        where TIRCChangedType : class, IRCComponentProviderBase
        where ChangedType : RuntimeInformationBase, new()
    {
        /// <summary>
        /// Latest information of every provider whose last event reported the Run state; a provider
        /// leaves this map as soon as it reports any other state.
        /// </summary>
        private readonly Dictionary<TIRCChangedType, ChangedType> m_activeRuntimeInformations = new Dictionary<TIRCChangedType, ChangedType>();
        private readonly List<TIRCChangedType> m_changedPluginProviders = new List<TIRCChangedType>();
        /// <summary>
        /// Created once and never replaced: Update only overwrites its values through CopyFrom or
        /// Reset, so a caller holding this reference always reads the data of the current active
        /// provider.
        /// </summary>
        private readonly ChangedType m_changedType = new ChangedType();
        /// <summary>
        /// Provider whose values are mirrored; it is null whenever no provider is running, and
        /// otherwise it is a key of m_activeRuntimeInformations.
        /// </summary>
        private TIRCChangedType m_activeProvider;
        private readonly UpdateRuntimeViewModelDelegate m_updateRuntimeViewModel;

        public delegate void UpdateRuntimeViewModelDelegate();

        protected PlugInProvidersHelper(UpdateRuntimeViewModelDelegate updateRuntimeViewModel)
        {
            m_updateRuntimeViewModel = updateRuntimeViewModel;
        }

        protected Dictionary<TIRCChangedType, ChangedType> ActiveRuntimeInformations
        {
            get { return m_activeRuntimeInformations; }
        }

        public ChangedType ChangedInformation
        {
            get { return m_changedType; }
        }

        /// <summary>
        /// True from the first Update that finds a running provider until an Update leaves no
        /// provider in the Run state.
        /// </summary>
        internal bool IsRunning
        {
            get { return m_activeProvider != null; }
        }

        public void AddPlugInProvider(TIRCChangedType plugInProvider)
        {
            if(m_changedPluginProviders.Contains(plugInProvider))
                throw new InvalidOperationException("PlugInProvider already added to the RuntimeViewModel. Adding is allowed only once!");

            OnAddPlugInProvider(plugInProvider);
        }
        /// <summary>
        /// Implementations subscribe to the provider's event and route each notification into
        /// Update.
        /// </summary>
        protected abstract void OnAddPlugInProvider(TIRCChangedType plugInProvider);

        /// <summary>
        /// Called for every event, including repeated events with unchanged values, and every call
        /// ends in the callback.
        /// </summary>
        protected void Update(TIRCChangedType provider, ChangedType runtimeInformation)
        {
            if (runtimeInformation.RuntimeState == RuntimeStateEnum.RuntimeStateRun)
            {
                // The Run state stores or replaces the provider's entry, so only the newest event
                // per provider counts.
                ActiveRuntimeInformations[provider] = runtimeInformation;
            }
            else if (ActiveRuntimeInformations.ContainsKey(provider))
            {
                // Any state other than Run removes the provider; a provider that was never running
                // is ignored here.
                ActiveRuntimeInformations.Remove(provider);
                // The selector starts from the current provider and looks it up, so a provider
                // that was just removed must not be passed in as current.
                if (m_activeProvider == provider)
                    m_activeProvider = null;
            }
            
            // Because a removed current provider was cleared above, the result is null or a key of
            // the map, which keeps the lookup below from failing; with an empty map the selector
            // returns null.
            m_activeProvider = GetActivePlugInProvider();

            if (m_activeProvider != null)
            {
                // The values are copied rather than the object being assigned, so
                // ChangedInformation stays the same instance.
                ChangedInformation.CopyFrom(ActiveRuntimeInformations[m_activeProvider]);
            }
            else
            {
                // Reset clears times, state and texts but leaves DeviceName, so the last device
                // name stays visible.
                ChangedInformation.Reset();
            }
            
            // Invoked only after ChangedInformation is current, so the callback reads IsRunning
            // and ChangedInformation consistently.
            m_updateRuntimeViewModel();
        }

        private TIRCChangedType GetActivePlugInProvider()
        {
            return OnGetActivePlugInProvider(ActiveRuntimeInformations, m_activeProvider);
        }

        /// <summary>
        /// Must return null or a key of activeRuntimeInformations; currentActivePlugInProvider is
        /// either null or still in the map when this is called.
        /// </summary>
        protected abstract TIRCChangedType OnGetActivePlugInProvider(Dictionary<TIRCChangedType, ChangedType> activeRuntimeInformations, TIRCChangedType currentActivePlugInProvider);
    }

    /// <summary>
    /// Selects the running action provider with the largest CompleteTime.
    /// </summary>
    internal class ActionChangedPlugInProvidersHelper : PlugInProvidersHelper<IRCStatusDashboardPlugInsActionChanged, ActionInformation>
    {
        public ActionChangedPlugInProvidersHelper(UpdateRuntimeViewModelDelegate updateRuntimeViewModel)
            : base(updateRuntimeViewModel)
        {
        }

        protected override void OnAddPlugInProvider(IRCStatusDashboardPlugInsActionChanged plugInProvider)
        {
            // The sender is cast back to the provider type, so the same handler serves every
            // subscribed provider.
            plugInProvider.ActionChangedEvent +=
                (sender, e) => Update((IRCStatusDashboardPlugInsActionChanged) sender, new ActionInformation(e));
        }

        /// <summary>
        /// The baseline is the current provider, or the first map entry when there is none. It is
        /// replaced only by a strictly larger CompleteTime, so ties keep the current choice.
        /// Example: with current A at 30 and B at 30, A stays; if B then reports 45, B becomes
        /// active.
        /// </summary>
        protected override IRCStatusDashboardPlugInsActionChanged OnGetActivePlugInProvider(Dictionary<IRCStatusDashboardPlugInsActionChanged, ActionInformation> activeRuntimeInformations, IRCStatusDashboardPlugInsActionChanged currentActivePlugInProvider)
        {
            double maxCompleteTime = 0;
            var maxCompleteTimeProvider = currentActivePlugInProvider;
            if (maxCompleteTimeProvider == null)
            {
                // The loop reads only the first entry in enumeration order to seed the comparison;
                // an empty map leaves the provider null.
                foreach (var pair in activeRuntimeInformations)
                {
                    maxCompleteTimeProvider = pair.Key;
                    maxCompleteTime = pair.Value.CompleteTime;
                    break;
                }
            }
            else
            {
                if (activeRuntimeInformations.ContainsKey(maxCompleteTimeProvider))
                    maxCompleteTime = activeRuntimeInformations[maxCompleteTimeProvider].CompleteTime;
            }
            foreach (var pair in activeRuntimeInformations)
            {
                if (pair.Value.CompleteTime > maxCompleteTime)
                {
                    maxCompleteTime = pair.Value.CompleteTime;
                    maxCompleteTimeProvider = pair.Key;
                }
            }
            return maxCompleteTimeProvider;
        }
    }

    /// <summary>
    /// Selects the running runtime provider with the smallest CompleteTime.
    /// </summary>
    internal class RuntimeChangedPlugInProvidersHelper : PlugInProvidersHelper<IRCStatusDashboardPlugInsRuntimeChanged, RuntimeInformation>
    {
        public RuntimeChangedPlugInProvidersHelper(UpdateRuntimeViewModelDelegate updateRuntimeViewModel)
            : base(updateRuntimeViewModel)
        {
        }

        protected override void OnAddPlugInProvider(IRCStatusDashboardPlugInsRuntimeChanged plugInProvider)
        {
            plugInProvider.RuntimeChangedEvent +=
                (sender, e) => Update((IRCStatusDashboardPlugInsRuntimeChanged)sender, new RuntimeInformation(e));
        }

        protected override IRCStatusDashboardPlugInsRuntimeChanged OnGetActivePlugInProvider(Dictionary<IRCStatusDashboardPlugInsRuntimeChanged, RuntimeInformation> currentActivePlugInProvers, IRCStatusDashboardPlugInsRuntimeChanged currentActivePlugInProvider)
        {
            //Runtime provider like ePump do not have eta while flowing (CompleteTime == -1). So we have to find runtime provider with smallest remaining runtime.
            double minCompleteTime = 0;
            // This uses the same seeding and tie rule as the action helper but compares with
            // less-than. Example: current A at 12.5 and B at -1 switches to B, since -1 < 12.5; A
            // at 12.5 and B at 12.5 keeps A.
            var minCompleteTimeProvider = currentActivePlugInProvider;
            if (currentActivePlugInProvider == null)
            {
                foreach (var pair in currentActivePlugInProvers)
                {
                    minCompleteTimeProvider = pair.Key;
                    minCompleteTime = pair.Value.CompleteTime;
                    break;
                }
            }
            else
            {
                if (currentActivePlugInProvers.ContainsKey(currentActivePlugInProvider))
                    minCompleteTime = currentActivePlugInProvers[currentActivePlugInProvider].CompleteTime;
            }
            foreach (var pair in currentActivePlugInProvers)
            {
                if (pair.Value.CompleteTime < minCompleteTime)
                {
                    minCompleteTime = pair.Value.CompleteTime;
                    minCompleteTimeProvider = pair.Key;
                }
            }
            return minCompleteTimeProvider;
        }
    }

    /// <summary>
    /// Exposes one RuntimeInformation property for binding, fed by both helpers; runtime data wins
    /// over action data whenever a runtime provider is running.
    /// </summary>
    public class RuntimeViewModel : ViewModelBase
    {
        private readonly RuntimeChangedPlugInProvidersHelper m_runtimeProvider;
        private readonly ActionChangedPlugInProvidersHelper m_actionProvider;

        public RuntimeViewModel()
        {
            m_runtimeProvider = new RuntimeChangedPlugInProvidersHelper(UpdateRuntimeInformation);
            m_actionProvider = new ActionChangedPlugInProvidersHelper(UpdateRuntimeInformation);
        }

        /// <summary>
        /// Starts as a RuntimeInformation, so the runtime layout is shown before any provider
        /// reports.
        /// </summary>
        private RuntimeInformationBase m_currentRuntimeInformation = new RuntimeInformation();

        public void AddPlugInProvider(IRCStatusDashboardPlugInsRuntimeChanged plugInProvider)
        {
            m_runtimeProvider.AddPlugInProvider(plugInProvider);
        }

        public void AddPlugInProvider(IRCStatusDashboardPlugInsActionChanged plugInProvider)
        {
            m_actionProvider.AddPlugInProvider(plugInProvider);
        }
        
        /// <summary>
        /// A property change is raised only when the object is replaced; updates through CopyFrom
        /// on the same object notify per property instead.
        /// </summary>
        public RuntimeInformationBase RuntimeInformation
        {
            get { return m_currentRuntimeInformation; }
            set
            {
                if (m_currentRuntimeInformation == value)
                    return;

                m_currentRuntimeInformation = value;
                OnPropertyChanged("RuntimeInformation");
            }
        }

        private void UpdateRuntimeInformation()
        {
            if (m_runtimeProvider.IsRunning)
            {
                // An existing RuntimeInformation is reused so bindings keep the same object; it is
                // replaced only when switching away from action information.
                if (!(RuntimeInformation is RuntimeInformation))
                    RuntimeInformation = new RuntimeInformation();
                RuntimeInformation.CopyFrom(m_runtimeProvider.ChangedInformation);
            }
            else if (m_actionProvider.IsRunning)
            {
                // A new ActionInformation is created on every action event, so each such event
                // raises a RuntimeInformation change.
                RuntimeInformation = new ActionInformation();
                RuntimeInformation.CopyFrom(m_actionProvider.ChangedInformation);
            }
            else
            {
                //in this state the user have no idea what the current state of execution is exactly
                //so whether only post run has taken place or run has already completed and no other
                //information is available we decide to show run information. 
                //The xaml ensures that none state information stays hidden!
                if(RuntimeInformation == null || !(RuntimeInformation is RuntimeInformation))
                    RuntimeInformation = new RuntimeInformation();
                // Nothing is running here, so the runtime helper's ChangedInformation holds reset
                // values, or defaults if no runtime event ever arrived. The copy clears the
                // display while keeping the last device name.
                RuntimeInformation.CopyFrom(m_runtimeProvider.ChangedInformation);
            }
        }
    }
}
