// Stand-in for the RC driver framework's mode of a module UI item (outside code): a one-shot action dialog or a panel opened and closed.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public enum EUIMode
    {
        Action,
        OpenCloseItem
    }
}
