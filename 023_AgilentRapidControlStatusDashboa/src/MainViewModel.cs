using System;
using System.Collections.Generic;

using Agilent.RapidControl.UI;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;


namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// This class is a singleton and is used to register the currently active main ViewModel. 
    /// This allows to access plugins by the device number when switching between frontend and backend
    /// </summary>
    public static class MainViewModelCollection
    {
        private static readonly List<StatusDashboardViewModel> m_mainViewModels = new List<StatusDashboardViewModel>();

        /// <summary>
        /// Only one view model is ever held: registering clears any earlier one.
        /// </summary>
        internal static void Register(StatusDashboardViewModel mainViewModel)
        {
            // Clear all - needed for test
            m_mainViewModels.Clear();
            m_mainViewModels.Add(mainViewModel);
        }

        /// <summary>
        /// The argument is ignored; unregistering empties the list whichever view model is passed.
        /// </summary>
        internal static void UnRegister(StatusDashboardViewModel mainViewModel)
        {
            // Clear all - needed for test
            m_mainViewModels.Clear();
        }

        /// <summary>
        /// Returns null when no registered view model knows the plug-in.
        /// </summary>
        internal static IRCStatusDashboardPlugInProviderPlugInAccess GetPlugInProvider(IRCStatusDashboardPlugIn plugin)
        {
            foreach (var mainViewModel in m_mainViewModels)
            {

                var plugInProvider = mainViewModel.GetPlugInProvider(plugin);
                if (plugInProvider != null)
                {
                    return plugInProvider;
                }
            }

            return null;
        }
    }
}

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// This class handles the update and creation of the whole Status Dashboard.
    /// It  serves as Datacontext for the MainWindow and implements the GUI specific 
    /// functionality while using injected plugIn Factorties
    /// </summary>
    public class StatusDashboardViewModel : ViewModelBase
    {
        private InstrumentBarViewModel m_instrumentBarViewModel;

        private readonly DashboardPanelViewModel m_dashboardPanelViewModel = new DashboardPanelViewModel();

        /// <summary>
        /// This dictionary contains all PluginViewModels for each instrument.
        /// </summary>
        private readonly Dictionary<IRCStatusDashboardPlugInProviderPlugInAccess, IList<PluginViewModel>> m_providerToPluginMap = new Dictionary<IRCStatusDashboardPlugInProviderPlugInAccess, IList<PluginViewModel>>();

        public StatusDashboardViewModel()
        {
            // Constructing a second dashboard replaces the first in MainViewModelCollection.
            MainViewModelCollection.Register(this);

            InstrumentBarViewModel = new InstrumentBarViewModel(DashboardPanelViewModel);
        }

        public DashboardPanelViewModel DashboardPanelViewModel
        {
            get
            {
                return m_dashboardPanelViewModel;
            }
        }

        public InstrumentBarViewModel InstrumentBarViewModel
        {
            get
            {
                return m_instrumentBarViewModel;
            }
            private set
            {
                if ((m_instrumentBarViewModel != value))
                {
                    m_instrumentBarViewModel = value;
                    OnPropertyChanged("InstrumentBarViewModel");
                }
            }
        }

        internal void SetPlugInFactories(IList<IRCStatusDashboardPlugInProviderPlugInAccess> plugInFactories)
        {
            foreach (var pluginFactory in plugInFactories)
            {
                // The provider is added to the instrument bar before its plug-ins are asked for,
                // so the bar lists it even when GetPlugIns returns none.
                m_instrumentBarViewModel.AddPlugInProvider(pluginFactory);
                var plugIns = pluginFactory.GetPlugIns();
                var plugInViewModels = new List<PluginViewModel>();
                foreach (var plugInFromFactory in plugIns)
                {
                    var plugInViewModel = new PluginViewModel(plugInFromFactory);
                    // Plug-ins without a preferred position keep their default layout values.
                    var preferredPosition = plugInFromFactory as IRCStatusDashboardPlugInPreferredPosition;

                    if (preferredPosition != null)
                    {
                        plugInViewModel.LayoutInformation.Col = preferredPosition.Column;
                        plugInViewModel.LayoutInformation.Row = preferredPosition.Row;
                    }
                    plugInViewModels.Add(plugInViewModel);
                }

                // Calling this again with the same provider replaces its earlier plug-in view
                // models instead of adding to them.
                m_providerToPluginMap[pluginFactory] = plugInViewModels;

            }

            
        }
        internal void InstantiateControls()
        {
            // Plug-ins are placed in provider order and then in the order each provider returned
            // them; dictionary order is not guaranteed.
            var plugInViewModels = GetAllPlugins(m_providerToPluginMap);

          
            // Positions have to be set before this call, through SetPlugInFactories or
            // SetPlugInPosition, to affect placement.
            m_dashboardPanelViewModel.AddPlugInControls(plugInViewModels);
        }

        /// <summary>
        /// If the respective positions have to be changed use this method to pass the new positions
        /// to the layout information of the respective plugIn view model.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        internal void SetPlugInPosition(int deviceId, int row, int col)
        {
            // SetPlugInFactories must run first; before it the map is empty and every device id
            // throws.
            var plugIn = GetPlugin(deviceId);
            // if the plugIn could not be found at all (this is potentially because the instruments have
            // not been loaded at the point in time when the application was initiated).
            // throw an exception as it is done in the static class where the plugIns are populated.
            if (plugIn == null)
            {
                throw new InvalidOperationException(string.Format("It is not allowed to specify a position for a deviceId / PlugIn that is not yet passed to the dashboard via SetPlugInFactories. DeviceId {0} is unknown", deviceId));
            }
            // An explicit position overrides the preferred position copied during
            // SetPlugInFactories.
            plugIn.LayoutInformation.Row = row;
            plugIn.LayoutInformation.Col = col;
        }

        private PluginViewModel GetPlugin(int deviceId)
        {
            foreach (var plugInFactory in m_providerToPluginMap)
            {

                foreach (var plugIn in plugInFactory.Value)
                {
                    // When several plug-ins share a device number, the first one found wins.
                    if (plugIn.PlugIn.DeviceNumber == deviceId)
                    {
                        return plugIn;
                    }
                }
            }
            return null;
        }

        private static IEnumerable<PluginViewModel> GetAllPlugins(IDictionary<IRCStatusDashboardPlugInProviderPlugInAccess, IList<PluginViewModel>> plugInFactoriesMap)
        {
            var plugInViewModels = new List<PluginViewModel>();
            foreach (var plugIns in plugInFactoriesMap)
            {
                plugInViewModels.AddRange(plugIns.Value);
            }
            return plugInViewModels;
        }

        internal IRCStatusDashboardPlugInProviderPlugInAccess GetPlugInProvider(IRCStatusDashboardPlugIn plugIn)
        {

            foreach (var factoryMapPair in m_providerToPluginMap)
            {
                foreach (var pluginViewModel in factoryMapPair.Value)
                {
                    // Plug-ins are matched by reference, not by device number.
                    if (pluginViewModel.PlugIn == plugIn)
                    {
                        return factoryMapPair.Key;
                    }
                }
            }
            return null;
        }
    }
}
