// Stand-in for the third-party UI suite's toolbars of a toolbars manager, by key; each toolbar added is shown (a tool strip).
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public class UltraToolbarsCollection : List<UltraToolbar>
    {
        readonly UltraToolbarsManager manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

        public UltraToolbar this[string key] { get { return Find(t => t.Key == key); } }

        /// <summary>Adds an empty toolbar of the key; a key already used throws.</summary>
        public UltraToolbar AddToolbar(string key)
        {
            if (this[key] != null)
                throw new ArgumentException("A toolbar with key " + key + " already exists.");
            UltraToolbar toolbar = new UltraToolbar(key, manager);
            Add(toolbar);
            toolbar.View = manager.ShowToolbar(toolbar);
            return toolbar;
        }

        /// <summary>Removes the toolbars and their strips.</summary>
        public new void Clear()
        {
            foreach (UltraToolbar toolbar in this)
                if (toolbar.View != null)
                    toolbar.View.Dispose();
            base.Clear();
        }
    }
}
