/*
 * Wraps one dashboard plug-in for the panel. The constructor takes the plug-in's resource
 * dictionary as its view and builds a title-bar view model around this wrapper and a status-bar
 * view model around the plug-in. The class also exposes layout information, visibility and an
 * iconizing flag for binding. Its show-status action works only for plug-ins that implement the
 * show-status interface. A separate static class points the shared logger at a config file beside
 * the executing assembly the first time it is touched.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
    public class PluginViewModel : ViewModelBase, IPlugInIconizationViewModel, INotifyPropertyChanged
    {

        // Define 'ShowStatusCommand' command
        public static readonly RoutedCommand ShowStatusCommand = new RoutedCommand();

        private const bool DEFAULT_IS_ICONIZING_SUPPORTED = true;

        private IRCStatusDashboardPlugIn m_plugIn;
        private ResourceDictionary m_plugInView;

        private readonly TitleBarViewModel m_titleBarViewModel;
        private readonly StatusBarViewModel m_statusBarViewModel;
        private readonly PluginContainerViewModel m_layoutInformation = new PluginContainerViewModel();
        private bool m_isIconizingSupported = DEFAULT_IS_ICONIZING_SUPPORTED;
        private Visibility m_plugInVisibility;

        /// <summary>
        /// ShowStatus repeats the same type test and does nothing when it fails.
        /// </summary>
        internal bool CanShowStatusCommand
        {
            get { return PlugIn is IRCStatusDashboardPlugInShowStatus; }
        }

        internal void ShowStatus(object param)
        {
            var iPlugInWithStatus = PlugIn as IRCStatusDashboardPlugInShowStatus;
            if (iPlugInWithStatus != null)
            {
                DeviceStatusXmlViewModel.Create( iPlugInWithStatus);
            }
        }

        /// <summary>
        /// Gets/Sets the plugIn.
        /// </summary>
        public IRCStatusDashboardPlugIn PlugIn
        {
            get { return m_plugIn; }
            private set
            {
                // Compares by reference, so assigning the same instance raises no notification.
                if (ReferenceEquals(m_plugIn, value) == false)
                {
                    m_plugIn = value;
                    OnPropertyChanged("PlugIn");
                }
            }
        }

        public PluginViewModel(IRCStatusDashboardPlugIn plugIn)
            :this(plugIn, DEFAULT_IS_ICONIZING_SUPPORTED)
        {
        }

        public PluginViewModel(IRCStatusDashboardPlugIn plugIn, bool isIconizingSupported)
        {
            // The field is set directly, and PlugIn is raised only at the end, once both child
            // view models exist.
            m_plugIn = plugIn;
            m_isIconizingSupported = isIconizingSupported;

            // Explicit cast: if PluginResourceDictionary is not a ResourceDictionary, it throws
            // InvalidCastException here.
            ResourceDictionary = (ResourceDictionary)plugIn.PluginResourceDictionary;

            // The title bar receives this wrapper, while the status bar receives only the bare
            // plug-in.
            m_titleBarViewModel = new TitleBarViewModel(this);
            m_statusBarViewModel = new StatusBarViewModel(plugIn);
            OnPropertyChanged("PlugIn");
        }

        /// <summary>
        /// Gets/Sets the plugInView. Is a ResourceDictionary as container for the UserControl to display.
        /// </summary>
        public ResourceDictionary ResourceDictionary
        {
            get { return m_plugInView; }
            private set
            {
                if (ReferenceEquals(m_plugInView, value) == false)
                {
                    m_plugInView = value;
                    OnPropertyChanged("ResourceDictionary");
                }
            }
        }

        /// <summary>
        /// The explicit interface member returns the same instance as the public TitleBarViewModel
        /// property.
        /// </summary>
        ITitleBarIconizationViewModel IPlugInIconizationViewModel.TitleBarViewModel
        {
            get { return TitleBarViewModel; }
        }

        public TitleBarViewModel TitleBarViewModel
        {
            get { return m_titleBarViewModel; }
        }

        public StatusBarViewModel StatusBarViewModel
        {
            get { return m_statusBarViewModel; }
        }

        internal IModuleLayout LayoutInformation
        {
            get { return m_layoutInformation; }
        }

        /// <summary>
        /// Gets/Sets the visibility. And informs about visibility change without iconizing.
        /// </summary>
        public System.Windows.Visibility PlugInVisibility
        {
            // Starts at Visible, the default value of the Visibility enum.
            get { return m_plugInVisibility; }
            set
            {
                if (m_plugInVisibility != value)
                {
                    m_plugInVisibility = value;
                    OnPropertyChanged("PlugInVisibility");
                }
            }
        }

        public bool IsIconizingSupported
        {
            get { return m_isIconizingSupported; }
            set
            {
                if (m_isIconizingSupported != value)
                {
                    m_isIconizingSupported = value;
                    OnPropertyChanged("IsIconizingSupported");
                }
            }
        }
    }

    public static class StaticAppLogger
    {
        static StaticAppLogger()
        {
            // Uses the executing assembly's directory plus a trailing backslash, so the config
            // file is found next to the assembly and not in the working directory.
            String appPath =  System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";
            Agilent.Shared.CustomEnterpriseLogging.CustomLogger.ChangeConfigFile(appPath + "RCDriver.config");
        }

        /// <summary>
        /// Makes sure the static constructor of this class is called. This should be called very early by the program
        /// creating a "Logger"
        /// </summary>
        public static void Init()
        {
        }
    }
}
