using System;
using System.Windows;
using System.Windows.Input;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Iconized Plug-in viewmodel class for UI interfaces.  This class utilizes a common interface
    /// that is supported by both the status bar dashboard and the title bar to perform iconization
    /// methods on the items viewmodels as well as allow plugins to simplify gui code.
    /// </summary>
    public class IconizedPlugInViewModel : ViewModelBase, IComparable<TitleBarViewModel>
    {
        #region Private Members
        /// <summary>
        /// Represents whether a module is visisible or not on a dashboard.
        /// </summary>
        private Visibility m_visibility = Visibility.Collapsed;

        /// <summary>
        /// Plugin viewmodel scobject to use as a parent viewmodel for dependent
        /// objects.
        /// </summary>
        private readonly IPlugInIconizationViewModel m_plugInViewModel;

        /// <summary>
        /// Device icon that is eposed by the computed object model to allow for properly iconizing
        /// the user object on the dashboard.
        /// </summary>
        private object m_deviceIcon;

        /// <summary>
        /// Overall state of the device.
        /// </summary>
        private DeviceOverallState m_deviceOverallState;
        #endregion

        #region Constructor & Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="IconizedPlugInViewModel"/> class.
        /// </summary>
        /// <param name="pluginViewModel">The pluginboard view model object, restricted to a generic
        /// interface precondition object.</param>
        public IconizedPlugInViewModel(IPlugInIconizationViewModel pluginViewModel)
        {
            // A null argument fails at the subscriptions below, so the instance cannot exist
            // without a plug-in view model.
            m_plugInViewModel = pluginViewModel;

            RegisterCommand(RestorePlugInCommand,
                (param) => CanRestorePlugInCommand,
                (param) => RestorePlugIn(param)
                );
            
            // Any property change on either source view model refreshes all three mirrored values.
            // The lambdas cannot be unsubscribed, so this object lives as long as those view
            // models do.
            m_plugInViewModel.TitleBarViewModel.PropertyChanged += (e, s) => Update();
            m_plugInViewModel.StatusBarViewModel.PropertyChanged += (e, s) => Update();

            // Seeds the mirrored values once. The Collapsed default for Visibility is set without
            // notification, so PlugInVisibility is not pushed at construction.
            Update();
        }
        #endregion

        #region UI Interaction

        /// <summary>
        /// Predicate for identifying wether you can utilize the command or not based off of
        /// elements, such as visibility.
        /// </summary>
        protected static bool CanRestorePlugInCommand
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// When the plugin detached from the item control.
        /// </summary>
        /// <param name="param">parameters specific to this command.</param>
        protected void RestorePlugIn(object param)
        {
            OnRestorePlugIn();
        }
        #endregion

        #region Public Interface

        private void OnRestorePlugIn()
        {
            if (m_plugInViewModel == null) return;

            // Hiding the icon raises "Visibility", which the override below turns into making the
            // full plug-in visible again.
            Visibility = Visibility.Collapsed;
        }

        private void Update()
        {
            // Update our related properties
            DeviceIcon = m_plugInViewModel.TitleBarViewModel.DeviceIcon;
            // Each setter compares with the current value, so an update raises notifications only
            // for values that actually changed.
            DeviceOverallState = m_plugInViewModel.StatusBarViewModel.DeviceState;
            ModuleDisplayName = m_plugInViewModel.TitleBarViewModel.ModuleDisplayName;
        }
        #endregion

        #region Data-Bind Properties

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        /// <value>The device icon.</value>
        public object DeviceIcon
        {
            get
            {
                return m_deviceIcon;
            }
            private set
            {
                // Reference comparison. A new icon object with the same content still raises a
                // notification.
                if (m_deviceIcon != value)
                {
                    m_deviceIcon = value;
                    OnPropertyChanged("DeviceIcon");
                }
            }
        }

        /// <summary>
        /// Overall state of the device.
        /// </summary>
        public DeviceOverallState DeviceOverallState
        {
            get
            {
                return m_deviceOverallState;
            }
            set
            {
                if (value != DeviceOverallState)
                {
                    m_deviceOverallState = value;
                    OnPropertyChanged("DeviceOverallState");
                }
            }
        }

        /// <summary>
        /// Gets the resource dictionary.
        /// </summary>
        /// <value>The resource dictionary.</value>
        public ResourceDictionary ResourceDictionary
        {
            get
            {
                return m_plugInViewModel.ResourceDictionary;
            }
        }

        /// <summary>
        /// Gets or sets the visibility indicator.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return m_visibility;
            }
            set
            {
                if (m_visibility != value)
                {
                    m_visibility = value;
                    OnPropertyChanged("Visibility");
                }
            }
        }

        /// <summary>
        /// Gets the module id.
        /// </summary>
        public string ModuleDisplayName
        {
            get
            {
                return m_moduleDisplayName;
            }
            set
            {
                // Uses the IComparable<string> overload, so a change to null or to a
                // culture-different string is handled as described in ViewModelBase.
                SetProperty(ref m_moduleDisplayName, value, "ModuleDisplayName");
            }
        }
        private string m_moduleDisplayName;


        /// <summary>
        /// Base control for Title Bar ~ Status Bar Iconization Viewmodel.  This method allows for binding
        /// global dependent properties of <see cref="IPlugInIconizationViewModel"/> properties to the iconized plug-in in
        /// order to iconize the plugin successfully.
        /// </summary>
        /// <param name="name">Object name that invoked the change.</param>
        protected override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            if (name == "Visibility")
            {
                // The icon and the full plug-in are mutually exclusive. Icon Visible means plug-in
                // Collapsed, and icon Hidden or Collapsed means plug-in Visible.
                m_plugInViewModel.PlugInVisibility = Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// The command to use when the user wants to bring the plug-in back to the Canvas (inside the TitleBar). 
        /// Done when the user clicks on the associated button on the dashboard for this plug-in.
        /// </summary>
        public static readonly RoutedCommand RestorePlugInCommand = new RoutedCommand();

        /// <summary>
        /// Comparable method to allow for proper de-iconized plugins to be re-associated against
        /// the property <see cref="TitleBarViewModel"/>.  For instance, if a de-iconized plugin
        /// is removed, the plug-in map needs to comparatively evaluate the title bar view model
        /// from the property attempted to be removed to the view model stored for the de-iconized
        /// item. 
        /// </summary>
        /// <param name="other">Title Bar View Model Object.</param>
        /// <returns>Int: provides comparison for <see cref="TitleBarViewModel"/> objects for identity.</returns>
        public int CompareTo(TitleBarViewModel other)
        {
            // This is an identity test, not an ordering. It returns 0 only for the same
            // TitleBarViewModel instance and 1 otherwise, so it is unsuitable for sorting.
            if (m_plugInViewModel.TitleBarViewModel == other)
                return 0;

            return 1;
        }
    }
}
