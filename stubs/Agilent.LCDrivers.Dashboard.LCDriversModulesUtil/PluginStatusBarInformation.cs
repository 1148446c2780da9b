// Stand-in for the LC dashboard's status bar of a plug-in (outside code): the module's basic states from its status.
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.LCDrivers.Dashboard.LCDriversModulesUtil
{
    internal class PluginStatusBarInformation : IRCDeviceStatusBarInformation, IRCBasicStates, IRCBasicStateInfos
    {
        private readonly IGenericLCStatusBO m_statusBO;

        public PluginStatusBarInformation(IGenericLCStatusBO statusBO)
        {
            m_statusBO = statusBO;
        }

        public event EventHandler<EventArgs> StatusChangedEvent;

        internal void RaiseStatusChanged()
        {
            if (StatusChangedEvent != null)
                StatusChangedEvent(this, EventArgs.Empty);
        }

        public IRCBasicStates DeviceStates { get { return this; } }
        public IRCBasicStateInfos DeviceStateInfos { get { return this; } }
        public string AdditionalText { get { return string.Empty; } }
        public string AdditionalTextToolTip { get { return string.Empty; } }
        public IRCEMFInformation EMFInformation { get { return null; } }
        public bool IsAcquisitionJobExecuting { get { return m_statusBO.Status.IsAcquisitionJobExecuting; } }

        public EDeviceConnectionStates ConnectionState
        {
            get
            {
                var state = m_statusBO.Status.ConnectionState;
                return state == DeviceConnectionStates.Connected || state == DeviceConnectionStates.Online
                    ? EDeviceConnectionStates.Online : EDeviceConnectionStates.Disconnected;
            }
        }

        public EDeviceErrorStates ErrorState
        {
            get { return m_statusBO.Status.RunState == DeviceRunStates.Error ? EDeviceErrorStates.Error : EDeviceErrorStates.NoError; }
        }

        public EDeviceReadyStates ReadyState
        {
            get { return m_statusBO.Status.RunState == DeviceRunStates.Ready ? EDeviceReadyStates.Ready : EDeviceReadyStates.NotReady; }
        }

        public EDeviceRunStates RunState
        {
            get
            {
                switch (m_statusBO.Status.RunState)
                {
                    case DeviceRunStates.Ready: return EDeviceRunStates.Idle;
                    case DeviceRunStates.PreRun: return EDeviceRunStates.Ready;
                    case DeviceRunStates.Run: return EDeviceRunStates.Running;
                    case DeviceRunStates.PostRun: return EDeviceRunStates.InFinalize;
                    case DeviceRunStates.Error: return EDeviceRunStates.Error;
                    default: return EDeviceRunStates.DoesNotExist;
                }
            }
        }

        public string[] ErrorInfo { get { return new string[0]; } }
        public string[] NotReadyInfo { get { return new string[0]; } }
        public string[] OfflineInfo { get { return new string[0]; } }
    }
}
