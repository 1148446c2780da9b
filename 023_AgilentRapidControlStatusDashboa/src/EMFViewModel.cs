/*
 * Tracks one plug-in's EMF status for display. It reads the plug-in's status-bar information once
 * at construction and again each time the plug-in raises its change event. Each refresh first
 * decides visibility, then either blanks the state and tooltip or copies across the mapped state
 * and description.
 */
using System;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.StatusDashboard
{
    public class EMFViewModel : ViewModelBase
    {
        private EMFStateEnum m_emfState;
        private string m_emfToolTip;
        private bool m_isEmfVisible;

        public EMFStateEnum EMFState
        {
            get { return m_emfState; }
            private set
            {
                if (m_emfState != value)
                {
                    m_emfState = value;
                    OnPropertyChanged("EMFState");
                }
            }
        }

        public string EMFToolTip
        {
            // An empty tooltip is reported as null, so an unavailable device gets no tooltip
            // rather than an empty one.
            get { return m_emfToolTip == string.Empty ? null : m_emfToolTip; }
            private set { SetProperty(ref m_emfToolTip, value, "EMFToolTip"); }
        }

        public bool IsEMFVisible
        {
            get { return m_isEmfVisible; }
            set { SetProperty(ref m_isEmfVisible, value, "IsEMFVisible"); }
        }

        public EMFViewModel(IRCStatusDashboardPlugIn plugIn)
        {
            // The handler reads the information from the sender, not from the captured plugIn, so
            // the sender must be an IRCStatusDashboardPlugIn or the cast throws.
            plugIn.StatusBarInformationChangedEvent += (s, e) => { Update(((IRCStatusDashboardPlugIn)s).StatusBarInformation); };
            Update(plugIn.StatusBarInformation);
        }

        private void Update(IRCDeviceStatusBarInformation statusBarInformation)
        {
            // Missing information or missing EMF data only hides the indicator and leaves the
            // previous state and tooltip unchanged.
            if (statusBarInformation == null || statusBarInformation.EMFInformation == null)
            {
                IsEMFVisible = false;
                return;
            }

            IsEMFVisible = true;

            // Any connection state other than Available shows Unspecified with an empty tooltip,
            // whatever EMF state is reported.
            if(statusBarInformation.DeviceStates.ConnectionState != EDeviceConnectionStates.Available)
            {
                EMFState = EMFStateEnum.Unspecified;
                EMFToolTip = string.Empty;
            }
            else
            {
                EMFState = MapState(statusBarInformation.EMFInformation.EMFState);
                EMFToolTip = statusBarInformation.EMFInformation.Description;
            }
        }

        /// <summary>
        /// Maps the plug-in interface enum value for value onto this namespace's enum. Any value
        /// other than Ok, Warning or Unspecified throws ArgumentOutOfRangeException, which escapes
        /// Update and the event handler.
        /// </summary>
        private static EMFStateEnum MapState(Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum emfStateEnum)
        {
            switch(emfStateEnum)
            {
                case Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum.Ok:
                    return Agilent.RapidControl.StatusDashboard.EMFStateEnum.Ok;
                case Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum.Warning:
                    return Agilent.RapidControl.StatusDashboard.EMFStateEnum.Warning;
                case Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum.Unspecified:
                    return Agilent.RapidControl.StatusDashboard.EMFStateEnum.Unspecified;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unknown enum {0}", emfStateEnum));
            }
        }
    }
}
