using System;
using System.ComponentModel;
using System.Windows;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Base class for RC Control status plug-in definition.
    /// </summary>
    internal class RCUIStatus : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// This field is used to store the data related to this plugin
        /// </summary>
        private PluginViewModel _pluginboardViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="RCUIStatus"/> class for the given status plug-in.
        /// </summary>
        /// <param name="statusPlugin">Status Plug-in Pointer</param>
        public RCUIStatus(IRCStatusDashboardPlugIn statusPlugin)
            : this()
        {
            Init(statusPlugin);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RCUIStatus"/> class.
        /// </summary>
        public RCUIStatus()
        {
            
        }

        #region Public Interface
        /// <summary>
        /// This method initializes the status plug-in
        /// </summary>
        /// <param name="statusPlugin">Status Plug-in Pointer</param>
        public void Init(IRCStatusDashboardPlugIn statusPlugin)
        {
            // Clearing first raises PropertyChanged with a null view model, so bound views drop
            // the old plug-in before the new one is attached.
            ResetInternal();

            // The plug-in is stored before validation. If the check below throws, the instance
            // keeps this plug-in but has no view model. A null plug-in fails there with a
            // NullReferenceException.
            _statusPlugin = statusPlugin;
            CheckPluginResourceDirectory(_statusPlugin);

            PluginViewModel = new PluginViewModel(_statusPlugin, false);

            // Position is optional. Plug-ins that implement the preferred-position interface
            // override the view model's default row and column after it has been built.
            IRCStatusDashboardPlugInPreferredPosition preferredLayout = _statusPlugin as IRCStatusDashboardPlugInPreferredPosition;
            if (preferredLayout != null)
            {
                _pluginboardViewModel.LayoutInformation.Col = preferredLayout.Column;
                _pluginboardViewModel.LayoutInformation.Row = preferredLayout.Row;
            }

        }
        #endregion

        #region Unmanaged Resource Cleanup
        private IRCStatusDashboardPlugIn _statusPlugin;

        private void ResetInternal()
        {
            _statusPlugin = null;
            PluginViewModel = null;
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Used to determine if this object has already been disposed or not.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// De-initializes this instance.
        /// </summary>
        /// <param name="disposing">If true all managed and unmanaged resources will be freed
        /// otherwise just unmanaged resources are freed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Early out if we've already been disposed.
            if (disposed)
                return;

            // Fields are cleared directly, not through the PluginViewModel setter, so disposal
            // raises no PropertyChanged.
            if (disposing)
            {
                if (_pluginboardViewModel != null)
                {
                    // Free Managed Resources
                    // Just recycle the view model.
                    _pluginboardViewModel = null;
                }

                if (_statusPlugin != null)
                {
                    // Free Managed Resources
                    // Just recycle the status plugin.
                    _statusPlugin = null;
                }
            }

            // Free Unmanaged Resources
            // None

            disposed = true;
        }

        /// <summary>
        /// This is an explicit implementation, so callers must cast to IDisposable to reach it. It
        /// never runs the disposing == false path.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Occurs when a property with valid value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Delegates the <see cref="E:PropertyChanged"/> event call to all registered listeners,
        /// if it was not empty
        /// </summary>
        /// <param name="name">The property name that changed.</param>
        protected virtual void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region Utilities

        /// <summary>
        /// The plugin resource directory is absolutely needed or the UI won't function correctly as it
        /// relies on the UI for its visualization.
        /// </summary>
        /// <param name="plugIn">Status plug-in to check.</param>
        private static void CheckPluginResourceDirectory(IRCStatusDashboardPlugIn plugIn)
        {
            // A plug-in without a WPF ResourceDictionary is rejected up front, so a broken plug-in
            // fails at Init rather than later during rendering.
            if (plugIn.PluginResourceDictionary == null)
            {
                throw new ArgumentException("The PluginResourceDictionary is not allowed to be null");
            }
            if (!(plugIn.PluginResourceDictionary is System.Windows.ResourceDictionary))
            {
                throw new ArgumentException("The PluginResourceDictionary object must be of type System.Windows.ResourceDictionary");
            }
        }

        #endregion

        #region Bind Data

        /// <summary>
        /// Binding data for this instance.
        /// </summary>
        public PluginViewModel PluginViewModel
        {
            get
            {
                return _pluginboardViewModel;
            }
            private set
            {
                // Comparison is by reference, so assigning the same instance raises no
                // notification.
                if (_pluginboardViewModel != value)
                {
                    _pluginboardViewModel = value;
                    OnPropertyChanged("PluginViewModel");
                }
            }
        }
        #endregion
    }
}
