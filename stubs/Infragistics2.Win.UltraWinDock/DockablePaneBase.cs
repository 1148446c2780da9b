// Stand-in for the third-party docking library's pane base: a keyed pane inside a group (or dock area) that can be closed.
namespace Infragistics.Win.UltraWinDock
{
    public abstract class DockablePaneBase
    {
        public string Key { get; set; }

        public string Text { get; set; }

        /// <summary>The group (or dock area) that holds the pane; null while the pane is not placed.</summary>
        public DockableGroupPane Parent { get; internal set; }

        public bool Closed { get; internal set; }

        internal UltraDockManager Manager
        {
            get
            {
                DockablePaneBase pane = this;
                while (pane.Parent != null)
                    pane = pane.Parent;
                DockAreaPane area = pane as DockAreaPane;
                return area == null ? null : area.Manager;
            }
        }

        internal DockAreaPane Area
        {
            get
            {
                DockablePaneBase pane = this;
                while (pane.Parent != null)
                    pane = pane.Parent;
                return pane as DockAreaPane;
            }
        }

        /// <summary>Hides the pane; it stays in its group and can be shown again.</summary>
        public virtual void Close()
        {
            if (Closed)
                return;
            Closed = true;
            if (Manager != null)
                Manager.OnPaneHidden(this);
        }

        /// <summary>Hides the pane and, for a group, every pane it holds.</summary>
        public void Close(bool closeChildren)
        {
            DockableGroupPane group = this as DockableGroupPane;
            if (closeChildren && group != null)
                foreach (DockablePaneBase pane in group.Panes.All)
                    pane.Close();
            Close();
        }
    }
}
