// Stand-in for the device-control framework's status bar information of a dashboard plug-in: device states, texts, maintenance state (outside code).
using System;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    public interface IRCDeviceStatusBarInformation
    {
        IRCBasicStates DeviceStates { get; }

        IRCBasicStateInfos DeviceStateInfos { get; }

        string AdditionalText { get; }

        string AdditionalTextToolTip { get; }

        IRCEMFInformation EMFInformation { get; }

        bool IsAcquisitionJobExecuting { get; }

        event EventHandler<EventArgs> StatusChangedEvent;
    }
}
