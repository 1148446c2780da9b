// Stand-in for the device-control framework's run control interface of a driver shared by several modules (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlRun
    {
        /// <summary>Whether the modules have finished their part of the run.</summary>
        bool IsDeviceRunComplete();

        /// <summary>Ends the driver's work with its modules.</summary>
        void TerminateDevice();

        event UnifiedRunStateEventHandler SetDeviceRunState;
        event UnifiedReadyStateEventHandler SetDeviceReadyState;
        event UnifiedErrorStateEventHandler SetDeviceErrorState;
        event UnifiedConnectionStateEventHandler SetDeviceConnectionState;
        event UnifiedDeviceNotificationEventHandler DeviceNotification;
        event UnifiedLogErrorEventHandler LogError;

        void InitializeDevice();

        void InitializeDeviceForRun(Agilent.RapidControl.DataInterfaces.IRCInitializeDeviceFlags flags);

        bool IsDeviceInitializedForRun();

        Agilent.RapidControl.Types.EDeviceReadyForInjection IsDeviceReadyForInjection();

        void SystemIsReadyForRun();

        void StartRun();

        void AbortRun();

        void DownloadSettings(int deviceNum, string method, Agilent.RapidControl.DataInterfaces.IRCDownloadInfo downloadInfo);
    }
}
