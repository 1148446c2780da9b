// Stand-in for the device-control framework's notifications of a module driver's run control (outside code): state changes, device notifications and logged errors.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    public delegate void RunStateEventHandler(EDeviceRunStates eState);

    public delegate void ReadyStateEventHandler(EDeviceReadyStates eState);

    public delegate void ErrorStateEventHandler(EDeviceErrorStates eState);

    public delegate void ConnectionStateEventHandler(EDeviceConnectionStates eState);

    public delegate void DeviceNotificationEventHandler(EDeviceNotification notificationType, string newXmlString);

    public delegate void LogErrorEventHandler(ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage);
}
