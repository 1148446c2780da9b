/*
 * Implements the status dashboard entry point that a host configures through a bracketed sequence:
 * BeginConfiguration, SetPlugInProviders, any number of SetPlugInPosition calls, then
 * EndConfiguration. Two flags enforce that order, and misuse throws InvalidOperationException.
 * BeginConfiguration discards the current StatusDashboardViewModel and swaps in a fresh one,
 * raising PropertyChanged so bindings pick up the new instance. EndConfiguration asks the view
 * model to instantiate its controls. Dispose unregisters the current view model from
 * MainViewModelCollection only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.UI.StatusDashboardInterfaces;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.RapidControl.StatusDashboard
{
    public class RCStatusDashboard : INotifyPropertyChanged, IRCStatusDashboard
    {
        /// <summary>
        /// The static constructor runs StaticAppLogger.Init once, before the first instance is
        /// created, so it precedes the constructor's first CustomLogger call.
        /// </summary>
        static RCStatusDashboard()
        {
            StaticAppLogger.Init();
        }

        /// <summary>
        /// Replaced, not reused, on every BeginConfiguration; the private setter raises
        /// PropertyChanged only when the reference changes.
        /// </summary>
        private StatusDashboardViewModel m_statusDashboardViewModel = new StatusDashboardViewModel();

        public StatusDashboardViewModel StatusDashboardViewModel
        {
            get { return m_statusDashboardViewModel; }
            private set
            {
                if (m_statusDashboardViewModel == value) return;
                m_statusDashboardViewModel = value;
                OnPropertyChanged("StatusDashboardViewModel");
            }
        }

        /// <summary>
        /// m_insideConfigurationBrace is true between BeginConfiguration and EndConfiguration;
        /// m_setPlugInFactoriesCalled becomes true only after SetPlugInProviders succeeded inside
        /// the current bracket.
        /// </summary>
        private bool m_insideConfigurationBrace;
        private bool m_setPlugInFactoriesCalled;

        private bool m_disposed;

        public RCStatusDashboard()
        {
            CustomLogger.AddDebugLog("RCStatusDashboard ctor", LoggingPriorities.Medium);
        }

        void IRCStatusDashboard.BeginConfiguration()
        {
            CustomLogger.AddDebugLog("IRCStatusDashboard.BeginConfiguration", LoggingPriorities.Medium);

            // Nested brackets are rejected, and the state is left untouched when this throws.
            if (m_insideConfigurationBrace)
                throw new InvalidOperationException("Before calling BeginConfiguration a 2nd time, EndConfiguration must be called.");

            //Reset all data has been entered
            Reset();

            m_setPlugInFactoriesCalled = false;
            // Reset clears this flag, so it is set only after the new view model is in place.
            m_insideConfigurationBrace = true;
        }

        void IRCStatusDashboard.EndConfiguration()
        {
            CustomLogger.AddDebugLog("IRCStatusDashboard.EndConfiguration", LoggingPriorities.Medium);

            if (!m_insideConfigurationBrace)
                throw new InvalidOperationException("Before calling EndConfiguration, BeginConfiguration must be called.");

            m_insideConfigurationBrace = false;
            // EndConfiguration does not require SetPlugInProviders, so an empty configuration
            // still instantiates controls.
            StatusDashboardViewModel.InstantiateControls();
        }

        void IRCStatusDashboard.SetPlugInProviders(IRCStatusDashboardPlugInProviderBase[] pluginProviders)
        {
            CustomLogger.AddDebugLog("IRCStatusDashboard.SetPlugInProviders", LoggingPriorities.Medium);

            if (!m_insideConfigurationBrace)
                throw new InvalidOperationException("SetPlugInFactories is allowed only within the BeginConfiguration, EndConfiguration brace.");
            
            //Safty Net type check since IRCStatusDashboardPlugInProviderBase only derives from IRCComponentProviderBase and do not have any other information abount type
            List<IRCStatusDashboardPlugInProviderPlugInAccess> pluginProvidersAccess = new List<IRCStatusDashboardPlugInProviderPlugInAccess>();
            // A null array makes the foreach throw NullReferenceException, and a provider lacking
            // the access interface makes the cast throw InvalidCastException; both happen before
            // the view model is touched.
            foreach (var pluginProvider in pluginProviders)
            {
                //This cast must succeed since UI is checked before it hands out the plugin provider.
                pluginProvidersAccess.Add((IRCStatusDashboardPlugInProviderPlugInAccess)pluginProvider);
            }

            // Validation runs before the view model receives the providers, so a bad plug-in
            // leaves m_setPlugInFactoriesCalled false and SetPlugInPosition keeps throwing.
            CheckPlugInsResourceDictionaryType(pluginProvidersAccess);

            StatusDashboardViewModel.SetPlugInFactories(pluginProvidersAccess);
            m_setPlugInFactoriesCalled = true;
        }

        void IRCStatusDashboard.SetPlugInPosition(int deviceId, int row, int col)
        {
            var message = string.Format("IRCStatusDashboard.SetPlugInPosition(deviceId {0}, row {1}, col {2})", deviceId, row, col);
            CustomLogger.AddDebugLog(message, LoggingPriorities.Medium);

            if (!m_insideConfigurationBrace)
                throw new InvalidOperationException("SetPlugInPosition is allowed only within the BeginConfiguration, EndConfiguration brace.");

            if (!m_setPlugInFactoriesCalled)
                throw new InvalidOperationException("SetPlugInPosition is not allowed to be called before SetPlugInFactories");

            // deviceId, row and col are forwarded here without any checks.
            StatusDashboardViewModel.SetPlugInPosition(deviceId, row, col);
        }

        /// <summary>
        /// Checks every plug-in of every provider and throws ArgumentException at the first one
        /// whose PluginResourceDictionary is null or not a WPF ResourceDictionary.
        /// </summary>
        private static void CheckPlugInsResourceDictionaryType(IEnumerable<IRCStatusDashboardPlugInProviderPlugInAccess> pluginProvidersAccess)
        {
            foreach (IRCStatusDashboardPlugInProviderPlugInAccess pluginProvider in pluginProvidersAccess)
            {
                foreach (IRCStatusDashboardPlugIn statusDashboardPlugIn in pluginProvider.GetPlugIns())
                {
                    if (statusDashboardPlugIn.PluginResourceDictionary == null)
                    {
                        throw new ArgumentException("The PluginResourceDictionary is not allowed to be null");
                    }
                    if (!(statusDashboardPlugIn.PluginResourceDictionary is System.Windows.ResourceDictionary))
                    {
                        throw new ArgumentException("The PluginResourceDictionary object must be of type " + typeof(System.Windows.ResourceDictionary));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the configuration flags to their initial state and swaps in a fresh view model,
        /// raising the StatusDashboardViewModel change so bound views switch to it.
        /// </summary>
        private void Reset()
        {
            m_setPlugInFactoriesCalled = false;
            m_insideConfigurationBrace = false;

            //Create a new StatusDashboardViewModel instance to have all defaults and remove controls from last host
            this.StatusDashboardViewModel = new StatusDashboardViewModel();
        }

        /// <summary>
        /// Releases the status dashboard view model of this instance.
        /// </summary>
        /// <param name="disposing">
        /// set to true if invoked directly.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Be sure to dispose/finalize this resource ONLY once.
            if (!m_disposed)
            {
                // With disposing false nothing is released; only the flag is set.
                if (disposing)
                {
                    // DISPOSE ALL MANAGED RESOURCES
                    MainViewModelCollection.UnRegister(this.StatusDashboardViewModel);
                }
                // Set in both cases, so later Dispose calls do nothing.
                m_disposed = true;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so Dispose is reachable only through an IDisposable
        /// reference.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true /* disposing */);
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string name)
        {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
