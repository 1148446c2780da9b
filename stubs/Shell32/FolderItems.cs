// Stand-in for the shell automation library's FolderItems: the items of one folder, listed when asked.
using System.Collections;
using System.Collections.Generic;

namespace Shell32
{
    public class FolderItems : IEnumerable
    {
        private readonly List<FolderItem> m_items;

        internal FolderItems(List<FolderItem> items)
        {
            m_items = items;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
