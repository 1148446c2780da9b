// Stand-in for the third-party UI suite's list of a tab control's tabs, found by key.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabsCollection : List<UltraTab>
    {
        public UltraTab this[string key] { get { return Find(t => t.Key == key); } }

        internal UltraTabControl Owner { get; set; }

        /// <summary>Adds a tab with a page of its own to the owning tab control.</summary>
        /// <summary>Removes every tab with its page.</summary>
        public new void Clear()
        {
            foreach (UltraTab tab in this)
                Owner?.TabPages.Remove(tab.TabPage);
            base.Clear();
        }

        public UltraTab Add()
        {
            return Add(null, string.Empty);
        }

        public UltraTab Add(string key, string text)
        {
            var tab = new UltraTab { Key = key, TabPage = new UltraTabPageControl() };
            tab.Text = text;
            Add(tab);
            Owner?.TabPages.Add(tab.TabPage);
            return tab;
        }
    }
}
