// Stand-in for the third-party docking library's control panes of a dock manager, by key.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public class DockableControlPanesCollection : IEnumerable<DockableControlPane>
    {
        readonly List<DockableControlPane> panes = new List<DockableControlPane>();

        /// <summary>The pane with exactly this key (null if none).</summary>
        public DockableControlPane this[string key] { get { return panes.Find(p => p.Key == key); } }

        public bool Exists(string key) { return this[key] != null; }

        public IEnumerable All { get { return panes.ToArray(); } }

        /// <summary>Registers a pane for the control; it is not placed in a dock area yet.</summary>
        public DockableControlPane Add(string key, Control control)
        {
            DockableControlPane pane = new DockableControlPane(key, key, control);
            panes.Add(pane);
            return pane;
        }

        internal void Register(DockableControlPane pane)
        {
            if (!panes.Contains(pane))
                panes.Add(pane);
        }

        public IEnumerator<DockableControlPane> GetEnumerator() { return panes.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
