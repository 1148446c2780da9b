// Stand-in for the device-control framework's run control interface of a module driver (outside code).
namespace Agilent.RapidControl.ControlInterfaces
{
    public interface IRCControlRun
    {
        /// <summary>Whether the module has finished its part of the run.</summary>
        bool IsDeviceRunComplete();

        /// <summary>Ends the driver's work with the module.</summary>
        void TerminateDevice();

        event RunStateEventHandler SetDeviceRunState;
        event ReadyStateEventHandler SetDeviceReadyState;
        event ErrorStateEventHandler SetDeviceErrorState;
        event ConnectionStateEventHandler SetDeviceConnectionState;
        event DeviceNotificationEventHandler DeviceNotification;
        event LogErrorEventHandler LogError;

        void InitializeDevice();

        void InitializeDeviceForRun(Agilent.RapidControl.DataInterfaces.IRCInitializeDeviceFlags flags);

        bool IsDeviceInitializedForRun();

        Agilent.RapidControl.Types.EDeviceReadyForInjection IsDeviceReadyForInjection();

        void SystemIsReadyForRun();

        void StartRun();

        void AbortRun();

        void DownloadSettings(string method, Agilent.RapidControl.DataInterfaces.IRCDownloadInfo downloadInfo);
    }
}
