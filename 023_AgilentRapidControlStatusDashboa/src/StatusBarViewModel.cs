/*
 * Wraps one dashboard plugin's status bar for the view. At construction and on each
 * StatusBarInformationChangedEvent, it copies the plugin's additional text, tooltip and overall
 * device state into change-notifying properties. When the plugin also implements the power-control
 * interface, two routed commands switch the device on or to standby. Both commands are enabled
 * only while power control is supported, the state is known and online, and the plugin allows
 * control. An EMF view model is built from the same plugin.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;


namespace Agilent.RapidControl.StatusDashboard

{
    public class StatusBarViewModel : ViewModelBase
    {
        public string AdditionalText
        {
            get
            {
                return m_additionalText;
            }
            private set
            {
                SetProperty(ref m_additionalText, value, "AdditionalText");
                // AdditionalTextAvailable is recomputed after every set, so it is false for both
                // null and empty text.
                UpdateAdditionalTextAvailable();
            }
        }

        private void UpdateAdditionalTextAvailable()
        {
            AdditionalTextAvailable = !string.IsNullOrEmpty(AdditionalText);
        }

        private string m_additionalText;

        private string m_additionalTextToolTip;
       
        public bool AdditionalTextAvailable
        {
            get
            {
                return m_additionTextAvailable;

            }
            private set
            {
                SetProperty(ref m_additionTextAvailable, value, "AdditionalTextAvailable");
            }
        }
        public string AdditionalTextToolTip
        {
            get
            {

                // An empty tooltip is returned as null, so the view treats it the same as no
                // tooltip.
                if (m_additionalTextToolTip == string.Empty)
                    return null;
                return m_additionalTextToolTip;
            }
            private set { SetProperty(ref m_additionalTextToolTip, value, "AdditionalTextToolTip"); }
        }

        private readonly EMFViewModel m_emfViewModel;
      
        /// <summary>
        /// Starts as a default state so DeviceState is not null, because the command checks read
        /// StateEnum without a null test.
        /// </summary>
        private DeviceOverallState m_deviceState = new DeviceOverallState();

        private bool m_powerControlSupported;

        private readonly IRCStatusDashboardPlugInPowerControl m_plugIn;
        private bool m_additionTextAvailable;

        internal StatusBarViewModel(IRCStatusDashboardPlugIn plugIn)
        {

            m_emfViewModel = new EMFViewModel(plugIn);

            // The handler casts the sender back to the plugin, so the event must be raised with
            // the plugin as sender.
            plugIn.StatusBarInformationChangedEvent += (s, e) =>

            {

                Update(((IRCStatusDashboardPlugIn)s).StatusBarInformation);


            };
            // Binds each routed command to its enable check and its handler.
            RegisterCommand(TurnDeviceOnCommand, (param) => CanTurnDevicesOn, TurnDevicesOn);
            RegisterCommand(TurnDeviceOffCommand, (param) => CanTurnDevicesOff, TurnDevicesOff);

            // m_plugIn stays null for plugins without power control.
            m_plugIn = plugIn as IRCStatusDashboardPlugInPowerControl;
            // The command checks test PowerControlSupported first, so the && short-circuits before
            // m_plugIn.IsControlAllowed is read on a null m_plugIn.
            PowerControlSupported = m_plugIn != null;
            if (m_plugIn != null)
            {
                m_plugIn.IsControlAllowedChangedEvent += (s, e) =>
                {

                    // A change in IsControlAllowed raises no property change here, so WPF is told
                    // to re-evaluate every command's CanExecute.
                    CommandManager.InvalidateRequerySuggested();

                };
            }
            // Initial pull, so the state is shown before the plugin raises its first event.
            Update(plugIn.StatusBarInformation);
        }

        private void Update(IRCDeviceStatusBarInformation statusBarInformation)


        {
            AdditionalText = statusBarInformation.AdditionalText;
            AdditionalTextToolTip = statusBarInformation.AdditionalTextToolTip;
            DeviceState = new DeviceOverallState(statusBarInformation.DeviceStates, statusBarInformation.DeviceStateInfos);
        }

        public DeviceOverallState DeviceState
        {
            get { return m_deviceState; }
            private set
            {
                SetProperty(ref m_deviceState, value, "DeviceState");

            }
        }

        public bool PowerControlSupported
        {
            get
            {
                return m_powerControlSupported;
            }
            private set { SetProperty(ref m_powerControlSupported, value, "PowerControlSupported"); }
        }

        public EMFViewModel EMFViewModel
        {
            get
            {
                return m_emfViewModel;
            }
        }

        public static readonly RoutedCommand TurnDeviceOnCommand = new RoutedCommand();

        protected bool CanTurnDevicesOn
        {
            get
            {
                // For example, an Offline device gives false even when IsControlAllowed is true.
                return (PowerControlSupported && DeviceState.StateEnum != DeviceOverallStateEnum.Unknown && DeviceState.StateEnum != DeviceOverallStateEnum.Offline && m_plugIn.IsControlAllowed);
            }
        }

        protected void TurnDevicesOn(object param)
        {

            m_plugIn.TurnOn();
        }

        public static readonly RoutedCommand TurnDeviceOffCommand = new RoutedCommand();

        protected bool CanTurnDevicesOff
        {
            get
            {
                return (PowerControlSupported && DeviceState.StateEnum != DeviceOverallStateEnum.Unknown && DeviceState.StateEnum != DeviceOverallStateEnum.Offline && m_plugIn.IsControlAllowed);
            }
        }

        protected void TurnDevicesOff(object param)
        {
            // The off command puts the device into standby through StandBy.
            m_plugIn.StandBy();
        }
    }
}
