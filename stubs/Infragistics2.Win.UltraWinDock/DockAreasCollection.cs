// Stand-in for the third-party docking library's dock areas of a dock manager.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinDock
{
    /// <summary>
    /// Keeps the dock areas in a list and ties each added area, with all its nested panes, to the
    /// manager.
    /// </summary>
    public class DockAreasCollection : IEnumerable<DockAreaPane>
    {
        readonly UltraDockManager manager;
        readonly List<DockAreaPane> areas = new List<DockAreaPane>();

        internal DockAreasCollection(UltraDockManager manager) { this.manager = manager; }

        public void AddRange(DockAreaPane[] dockAreas)
        {
            foreach (DockAreaPane area in dockAreas)
            {
                area.Manager = manager;
                areas.Add(area);
                foreach (DockablePaneBase pane in area.Panes.All)
                    manager.OnPanePlaced(pane);
            }
        }

        public IEnumerator<DockAreaPane> GetEnumerator() { return areas.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
