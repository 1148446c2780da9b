// Stand-in for the RC driver framework's item that shows a driver's method editor inside the host (outside code): the editor gets the module's
// configuration and is shown in a window of its own.
using System.Windows.Forms;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls
{
    public abstract class ShowMethodUIInternallyItem : ActionItemBase
    {
        protected abstract MethodUIBase CreateMethodUI();

        /// <summary>The editor last shown.</summary>
        public MethodUIBase MethodUI { get; private set; }

        public override void Execute()
        {
            var methodUI = CreateMethodUI();
            var lcMethodUI = methodUI as LCMethodUIBase;
            if (lcMethodUI != null)
                lcMethodUI.SetConfigSettings(ConfigBO.Serialize());
            MethodUI = methodUI;
            var form = new Form { Text = Name, Width = 800, Height = 600 };
            methodUI.Dock = DockStyle.Fill;
            form.Controls.Add(methodUI);
            form.Show();
        }

        public override string Name
        {
            get { return "Method"; }
        }

        public override string Description
        {
            get { return "Shows the module's method"; }
        }

        public override bool IsCheckStyleItem
        {
            get { return false; }
        }

        public override bool IsStatusUpdateRequired
        {
            get { return false; }
        }
    }
}
