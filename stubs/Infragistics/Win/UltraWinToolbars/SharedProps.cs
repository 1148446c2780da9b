// Stand-in for the third-party UI suite's tool properties shared by every instance of a tool key (caption, enabled,
// status text, width, appearances): the tools of one key in the ribbon, menus and the manager's list share one object.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class SharedProps
    {
        string caption;
        bool enabled = true, visible = true;

        /// <summary>Raised when a shown property changes, so that the drawn tools follow.</summary>
        internal event EventHandler Changed;

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public string StatusText { get; set; }
        public string ToolTipText { get; set; }
        public string CustomizerCaption { get; set; }
        public int Width { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
