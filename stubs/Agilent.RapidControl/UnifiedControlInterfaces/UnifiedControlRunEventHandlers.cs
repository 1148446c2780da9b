// Stand-in for the device-control framework's notifications of a unified driver's run control, per module number (outside code).
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public delegate void UnifiedRunStateEventHandler(int nDeviceNum, EDeviceRunStates eState);

    public delegate void UnifiedReadyStateEventHandler(int nDeviceNum, EDeviceReadyStates eState);

    public delegate void UnifiedErrorStateEventHandler(int nDeviceNum, EDeviceErrorStates eState);

    public delegate void UnifiedConnectionStateEventHandler(int nDeviceNum, EDeviceConnectionStates eState);

    public delegate void UnifiedDeviceNotificationEventHandler(int nDeviceNum, EDeviceNotification notificationType, string newXmlString);

    public delegate void UnifiedLogErrorEventHandler(int nDeviceNum, ELogErrorCodes nErrorCode, string strErrorMessage, string strLocalizedMessage);
}
