// Stand-in for the RC driver framework's manual control modes of the host (outside code).
namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public enum ManualControlModeEnum
    {
        None,
        ManualDriver,
        ManualLC
    }
}
