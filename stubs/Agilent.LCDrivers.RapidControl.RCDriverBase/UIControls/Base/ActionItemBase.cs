// Stand-in for the RC driver framework's action item base (outside code): a menu item that does its work when executed.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public abstract class ActionItemBase : ItemBase
    {
        public abstract void Execute();
    }
}
