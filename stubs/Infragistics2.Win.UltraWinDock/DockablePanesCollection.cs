// Stand-in for the third-party docking library's panes of a group, in order.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinDock
{
    public class DockablePanesCollection : IEnumerable<DockablePaneBase>
    {
        readonly DockableGroupPane owner;
        readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();

        internal DockablePanesCollection(DockableGroupPane owner) { this.owner = owner; }

        public int Count { get { return panes.Count; } }

        /// <summary>Every pane of the group, those of nested groups included.</summary>
        public IEnumerable All
        {
            get
            {
                List<DockablePaneBase> all = new List<DockablePaneBase>();
                foreach (DockablePaneBase pane in panes)
                {
                    all.Add(pane);
                    DockableGroupPane group = pane as DockableGroupPane;
                    if (group != null)
                        foreach (DockablePaneBase child in group.Panes.All)
                            all.Add(child);
                }
                return all;
            }
        }

        public void Add(DockablePaneBase pane) { Insert(panes.Count, pane); }

        /// <summary>Moves the pane (out of any group it was in) to this group at the index.</summary>
        public void Insert(int index, DockablePaneBase pane)
        {
            if (pane.Parent != null)
                pane.Parent.Panes.panes.Remove(pane);
            pane.Parent = owner;
            panes.Insert(System.Math.Min(index, panes.Count), pane);
            UltraDockManager manager = owner.Manager;
            if (manager != null)
                manager.OnPanePlaced(pane);
        }

        internal void Remove(DockablePaneBase pane)
        {
            if (panes.Remove(pane))
                pane.Parent = null;
        }

        public IEnumerator<DockablePaneBase> GetEnumerator() { return panes.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
