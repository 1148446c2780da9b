// Stand-in for the third-party UI suite's toolbar tool: a key, the properties shared by all tools of that key and those
// of this placement. A tool placed in the ribbon or a menu shares its SharedProps with the manager's tool of its key.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract class ToolBase
    {
        SharedProps shared = new SharedProps();

        protected ToolBase(string key) { Key = key; }

        public string Key { get; private set; }
        public SharedProps SharedProps { get { return shared; } }
        public InstanceProps InstanceProps { get; } = new InstanceProps();

        /// <summary>The manager the tool belongs to (set when it joins the manager's list or one of its ribbon groups or menus).</summary>
        internal UltraToolbarsManager Manager { get; set; }

        /// <summary>The control the tool shows (a container tool's hosted control); null for other tools.</summary>
        public virtual Control Control { get { return null; } }

        /// <summary>The manager's tool of this key, whose shared properties this one takes on.</summary>
        internal virtual void Share(ToolBase root)
        {
            shared = root.shared;
        }

        public object Tag { get; set; }
    }
}
