// Stand-in for the third-party UI suite's control container tool: shows in the ribbon the form's control named ControlName.
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class ControlContainerTool : ToolBase
    {
        public ControlContainerTool(string key) : base(key) { }

        public string ControlName { get; set; }
        public bool CanSetWidth { get; set; }

        /// <summary>The control named ControlName: a control of the manager's form, or a control field of the form of that name.</summary>
        public override Control Control
        {
            get
            {
                Control form = Manager == null ? null : Manager.DockWithinContainer;
                ControlContainerTool root = Manager == null ? null : Manager.Tools.Find(Key) as ControlContainerTool;
                string name = ControlName ?? (root == null ? null : root.ControlName);
                if (form == null || string.IsNullOrEmpty(name))
                    return null;
                Control[] found = form.Controls.Find(name, true);
                if (found.Length > 0)
                    return found[0];
                FieldInfo field = form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                return field == null ? null : field.GetValue(form) as Control;
            }
        }
    }
}
