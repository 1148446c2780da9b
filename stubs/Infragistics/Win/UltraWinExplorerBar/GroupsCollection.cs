// Stand-in for the third-party UI suite's explorer bar's groups, by index or key; adding one shows its container in the bar.
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class GroupsCollection : Collection<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar m_owner;

        public GroupsCollection(UltraExplorerBar owner)
        {
            m_owner = owner;
        }

        /// <summary>The group of that key (case-insensitive), or null.</summary>
        public UltraExplorerBarGroup this[string key]
        {
            get { return this.FirstOrDefault(g => string.Equals(g.Key, key, System.StringComparison.OrdinalIgnoreCase)); }
        }

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (var group in groups)
                Add(group);
        }

        protected override void InsertItem(int index, UltraExplorerBarGroup item)
        {
            base.InsertItem(index, item);
            if (item.Container != null && !m_owner.Controls.Contains(item.Container))
                m_owner.Controls.Add(item.Container);
        }
    }
}
