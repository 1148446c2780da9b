// Stand-in for the RC driver framework's check state of a module action item (outside code).
namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public enum EItemCheckState
    {
        Unchecked,
        Checked,
        Indeterminate
    }
}
