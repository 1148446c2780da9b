// Stand-in for the third-party docking library's control pane: a keyed pane that hosts one WinForms control.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public class DockableControlPane : DockablePaneBase
    {
        public DockableControlPane(string key, string text, Control control)
        {
            Key = key;
            Text = text;
            Control = control;
            Settings = new PaneSettings();
            if (control == null)
                return;
            Shown = control.Visible;
            // Hiding or showing the control (not its tab page) hides or shows the pane.
            control.VisibleChanged += (sender, e) =>
            {
                if ((control.Parent == null || control.Parent.Visible) && control.Visible != Shown)
                {
                    Shown = control.Visible;
                    if (Manager != null)
                        Manager.Arrange();
                }
            };
        }

        /// <summary>Whether the pane's control was last made visible (by default it is).</summary>
        internal bool Shown { get; private set; }

        /// <summary>Placed in a dock area, not closed and its control not hidden.</summary>
        public bool IsVisible { get { return !Closed && Parent != null && Shown; } }

        public Control Control { get; private set; }

        public PaneSettings Settings { get; private set; }

        public string ToolTipCaption { get; set; }

        public string ToolTipTab { get; set; }

        /// <summary>The screen bounds the pane has while it floats.</summary>
        internal Rectangle FloatingBounds { get; set; }

        public void Show()
        {
            if (!Closed)
                return;
            Closed = false;
            if (Manager != null)
                Manager.OnPaneDisplayed(this);
        }

        public void RepositionToGroup(DockableGroupPane group, int index)
        {
            group.Panes.Insert(index, this);
            if (Manager != null)
                Manager.OnDockChanged(this);
        }

        /// <summary>Floats the pane in its own window with the given screen bounds.</summary>
        public void Float(bool floating, Rectangle bounds)
        {
            UltraDockManager manager = Manager;
            if (!floating || manager == null)
                return;
            FloatingBounds = bounds;
            manager.FloatingArea.Panes.Add(this);
            manager.OnDockChanged(this);
        }
    }
}
