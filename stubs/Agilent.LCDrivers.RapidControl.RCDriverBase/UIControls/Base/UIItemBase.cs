// Stand-in for the RC driver framework's UI item base (outside code): a menu item that opens the item's control, initialized with the module's
// configuration, status and services.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public abstract class UIItemBase : ItemBase
    {
        public abstract string Caption { get; }
        public abstract EUIMode Mode { get; }

        public abstract bool CanClose();

        protected abstract ActionUIBase GetControl();

        /// <summary>The item's control, ready to show.</summary>
        public ActionUIBase CreateControl()
        {
            var control = GetControl();
            control.Initialize(ConfigBO, StatusBO, ServiceProvider);
            return control;
        }
    }
}
