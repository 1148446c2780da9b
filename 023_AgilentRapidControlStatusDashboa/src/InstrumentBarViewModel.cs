/*
 * Backs the instrument bar. It mirrors the dashboard's plug-in containers as iconized entries for
 * the minimized-plug-ins menu and keeps a list of the plug-ins that support power control. It also
 * forwards plug-in providers to the overall-state and runtime view models it owns. The constructor
 * seeds the iconized list from the containers already present and then follows CollectionChanged,
 * and every change also rebuilds the power-control list. Permission for power control is true if
 * any listed plug-in allows it, and it drives the on/off command through a CommandManager requery.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.RapidControl.StatusDashboard
{
    public class InstrumentBarViewModel : ViewModelBase
    {
        /// <summary>
        /// These command objects are static and shared by every instance; the on/off and
        /// module-list commands get their handlers per instance through RegisterCommand in the
        /// constructor.
        /// </summary>
        public static readonly RoutedCommand SetErrorMethodCommand = new RoutedCommand();
        public static readonly RoutedCommand TurnDevicesOnOffCommand = new RoutedCommand();
        public static readonly RoutedCommand ShowModuleListDialogCommand = new RoutedCommand();

        private readonly InstrumentStateViewModel m_instrumentOverallState = new InstrumentStateViewModel();
        private readonly RuntimeViewModel m_runtimeViewModel = new RuntimeViewModel();
        private readonly List<IRCStatusDashboardPlugInProviderPlugInAccess> m_plugInFactories = new List<IRCStatusDashboardPlugInProviderPlugInAccess>();

        /// <summary>
        /// Must not be null, since the constructor subscribes to its PluginContainers; that
        /// collection feeds both the iconized list and the power-control list.
        /// </summary>
        private readonly DashboardPanelViewModel m_dashboardPanelViewModel;

        private string m_instrumentName = String.Empty;
        private readonly ObservableCollection<IconizedPlugInViewModel> m_minimizedPlugIns = new ObservableCollection<IconizedPlugInViewModel>();

        private readonly List<IRCStatusDashboardPlugInPowerControl> m_powerControlPlugIns = new List<IRCStatusDashboardPlugInPowerControl>();
        private bool m_isPowerControlSupported;

        private bool m_isPowerControlAllowed;

        public InstrumentBarViewModel(DashboardPanelViewModel dashboardPanelViewModel)
        {
            m_dashboardPanelViewModel = dashboardPanelViewModel;
            m_dashboardPanelViewModel.PluginContainers.CollectionChanged += PluginContainers_CollectionChanged;
            // Containers that exist before construction get an entry and a minimize handler here;
            // later ones are handled in PluginContainers_CollectionChanged.
            foreach (PluginViewModel pluginViewModel in m_dashboardPanelViewModel.PluginContainers)
            {
                IconizedPlugInViewModel iconizedPlugIn = new IconizedPlugInViewModel(pluginViewModel);
                MinimizedPlugIns.Add(iconizedPlugIn);
                pluginViewModel.TitleBarViewModel.MinimizePlugInContainerEvent += TitleBarViewModel_MinimizePlugInContainerEvent;
            }

            // Sets PowerControlSupported and IsPowerControlAllowed from the starting containers,
            // so the on/off command's enabled state is correct from the start.
            UpdatePowerControlCollection();

            RegisterCommand(TurnDevicesOnOffCommand, param => CanTurnDevicesOnOff, TurnDevicesOnOff);
            RegisterCommand(ShowModuleListDialogCommand, param => CanShowModuleListDialogCommand, ShowModuleListDialog);
        }

        private void PluginContainers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled; on Remove the iconized entry is taken out of
            // MinimizedPlugIns and the minimize handler is detached.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // The foreach casts each new item to PluginViewModel, so an item of another type
                // throws InvalidCastException; null items are skipped.
                foreach (PluginViewModel pluginContainer in e.NewItems)
                {
                    if (pluginContainer != null)
                    {
                        MinimizedPlugIns.Add(new IconizedPlugInViewModel(pluginContainer));
                        ((PluginViewModel)pluginContainer).TitleBarViewModel.MinimizePlugInContainerEvent += TitleBarViewModel_MinimizePlugInContainerEvent;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in e.OldItems)
                {
                    // Items that are not PluginViewModel are ignored; a container with no matching
                    // iconized entry is only detached.
                    if (oldItem is PluginViewModel)
                    {
                        ((PluginViewModel)oldItem).TitleBarViewModel.MinimizePlugInContainerEvent -= TitleBarViewModel_MinimizePlugInContainerEvent;
                        IconizedPlugInViewModel iconizedPlugIn = GetIconizedViewModel(((PluginViewModel)oldItem).TitleBarViewModel);
                        if (iconizedPlugIn != null)
                        {
                            MinimizedPlugIns.Remove(iconizedPlugIn);
                        }
                    }
                }
            }

            // Runs for every action, including Replace, Move and Reset, which leave
            // MinimizedPlugIns unchanged.
            UpdatePowerControlCollection();
        }

        internal void AddPlugInProvider(IRCStatusDashboardPlugInProviderPlugInAccess plugInProvider)
        {
            // Duplicates are found with List.Contains, i.e. Equals, and are rejected before
            // anything is registered.
            if (m_plugInFactories.Contains(plugInProvider))
            {
                throw new InvalidOperationException("PlugInProvider already added to the InstrumentBarViewModel. Adding is allowed only once!");
            }

            // The state view model is always registered, and RuntimeViewModel only for the
            // optional runtime and action interfaces. A provider implementing both is passed
            // twice, once per overload. The provider is recorded only after all of these calls
            // return.
            InstrumentStateViewModel.AddPlugInProvider(plugInProvider);
            var runtimeEventProvider = plugInProvider as IRCStatusDashboardPlugInsRuntimeChanged;
            if (runtimeEventProvider != null)
            {
                RuntimeViewModel.AddPlugInProvider(runtimeEventProvider);
            }
            var actionEventProvider = plugInProvider as IRCStatusDashboardPlugInsActionChanged;
            if(actionEventProvider != null)
            {
                RuntimeViewModel.AddPlugInProvider(actionEventProvider);
            }

            m_plugInFactories.Add(plugInProvider);
        }

        public InstrumentStateViewModel InstrumentStateViewModel
        {
            get { return m_instrumentOverallState; }
        }

        public RuntimeViewModel RuntimeViewModel
        {
            get { return m_runtimeViewModel; }
        }

        public string InstrumentName
        {
            get { return m_instrumentName; }
            set
            {
                if (m_instrumentName != value)
                {
                    m_instrumentName = value;
                    OnPropertyChanged("InstrumentName");
                }
            }
        }
        #region Minimized plugIn view models list.

        /// <summary>
        /// Gets the collection of PlugIn iconizations that are minimized.
        /// This is for the intent of dynamically binding separate entries in the drop-down button menu.
        /// </summary>
        public ObservableCollection<IconizedPlugInViewModel> MinimizedPlugIns
        {
            get { return m_minimizedPlugIns; }
        }
        #endregion

        private void TitleBarViewModel_MinimizePlugInContainerEvent(object sender, EventArgs e)
        {
            // The cast throws if the sender is not a TitleBarViewModel; the null check only covers
            // a null sender.
            TitleBarViewModel titleBarViewModel = (TitleBarViewModel)sender;
            if (titleBarViewModel == null)
            {
                return;
            }
            // Making the iconized entry visible is what lists the minimized container in the
            // drop-down menu.
            IconizedPlugInViewModel iconizedPlugInViewModel = GetIconizedViewModel(titleBarViewModel);
            iconizedPlugInViewModel.Visibility = System.Windows.Visibility.Visible;
        }

        private IconizedPlugInViewModel GetIconizedViewModel(TitleBarViewModel titleBarViewModel)
        {
            foreach (IconizedPlugInViewModel iconizedPlugIn in MinimizedPlugIns)
            {
                // Returns the first entry whose CompareTo with the title bar gives zero, or null
                // when none matches.
                if (iconizedPlugIn.CompareTo(titleBarViewModel) == 0)
                {
                    return iconizedPlugIn;
                }
            }
            return null;
        }


        public bool PowerControlSupported
        {
            get { return m_isPowerControlSupported; }
            private set { SetProperty(ref m_isPowerControlSupported, value, "PowerControlSupported"); }
        }

        public bool IsPowerControlAllowed
        {
            get { return m_isPowerControlAllowed; }
            private set { SetProperty(ref m_isPowerControlAllowed, value, "IsPowerControlAllowed"); }
        }

        /// <summary>
        /// A change of IsPowerControlAllowed makes WPF requery commands, so bound controls
        /// re-evaluate CanTurnDevicesOnOff at once instead of waiting for the next input event.
        /// </summary>
        protected override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            if(name == "IsPowerControlAllowed")
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }

        protected bool CanTurnDevicesOnOff
        {
            get { return m_dashboardPanelViewModel != null && IsPowerControlAllowed; }
        }

        protected void TurnDevicesOnOff(object param)
        {
            // "On" turns devices on, any other string puts them in standby, and a null or
            // non-string parameter does nothing.
            string mode = param as string;
            if (mode != null)
            {
                if (mode == "On")
                {
                    TurnDevicesOn();
                }
                else
                {
                    TurnDevicesOff();
                }
            }
        }

        internal void TurnDevicesOff()
        {
            // Permission is checked per plug-in, so only the plug-ins that allow control at this
            // moment receive StandBy.
            foreach (IRCStatusDashboardPlugInPowerControl plugInPowerControl in m_powerControlPlugIns)
            {
                if (plugInPowerControl.IsControlAllowed)
                {
                    plugInPowerControl.StandBy();
                }
            }
        }

        internal void TurnDevicesOn()
        {
            foreach (IRCStatusDashboardPlugInPowerControl plugInPowerControl in m_powerControlPlugIns)
            {
                if (plugInPowerControl.IsControlAllowed)
                {
                    plugInPowerControl.TurnOn();
                }
            }
        }

        internal bool CanShowModuleListDialogCommand
        {
            // The module list can open only while at least one plug-in container exists.
            get { return m_dashboardPanelViewModel != null && m_dashboardPanelViewModel.PluginContainers.Count > 0; }
        }

        internal void ShowModuleListDialog(object param)
        {
            // The dialog view model's constructor shows the window modally, so this call returns
            // only after the dialog closes.
            ModulesListDialogViewModel.Create(m_dashboardPanelViewModel.PluginContainers,InstrumentStateViewModel.InstrumentState.StateEnum, InstrumentName);
        }

        /// <summary>
        /// Returns true as soon as one plug-in allows control, and false for an empty list.
        /// Example: three plug-ins where only the second allows control gives true.
        /// </summary>
        private static bool GetIsPowerControlAllowed(IEnumerable<IRCStatusDashboardPlugInPowerControl> powerControlPlugIns)
        {
            foreach (IRCStatusDashboardPlugInPowerControl powerControlPlugIn in powerControlPlugIns)
            {
                if (powerControlPlugIn.IsControlAllowed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handlers are detached before the list is cleared, so a plug-in that is found again in
        /// the rescan is not subscribed twice.
        /// </summary>
        private void UpdatePowerControlCollection()
        {
            foreach (IRCStatusDashboardPlugInPowerControl plugInPowerControl in m_powerControlPlugIns)
            {
                plugInPowerControl.IsControlAllowedChangedEvent -= plugInPowerControl_IsControlAllowedChangedEvent;
            }
            m_powerControlPlugIns.Clear();

            foreach (PluginViewModel pluginContainer in m_dashboardPanelViewModel.PluginContainers)
            {
                // Only containers whose PlugIn implements the power-control interface are kept;
                // PowerControlSupported becomes true once at least one is found.
                if (pluginContainer.PlugIn is IRCStatusDashboardPlugInPowerControl)
                {
                    IRCStatusDashboardPlugInPowerControl powerControl = (IRCStatusDashboardPlugInPowerControl)pluginContainer.PlugIn;
                    powerControl.IsControlAllowedChangedEvent += plugInPowerControl_IsControlAllowedChangedEvent;
                    m_powerControlPlugIns.Add(powerControl);
                }
            }

            IsPowerControlAllowed = GetIsPowerControlAllowed(m_powerControlPlugIns);
            PowerControlSupported = m_powerControlPlugIns.Count > 0;
        }

        /// <summary>
        /// A change by any single plug-in recomputes the combined flag from the whole list, not
        /// from the sender alone.
        /// </summary>
        private void plugInPowerControl_IsControlAllowedChangedEvent(object sender, EventArgs e)
        {
            IsPowerControlAllowed = GetIsPowerControlAllowed(m_powerControlPlugIns);
        }
    }
}
