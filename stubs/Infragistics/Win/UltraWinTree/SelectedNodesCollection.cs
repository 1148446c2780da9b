// Stand-in for the third-party UI suite's selected tree nodes.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Keeps the selected nodes in a list and repaints each node as it is added, removed or
    /// cleared, so its colours follow the selection.
    /// </summary>
    public class SelectedNodesCollection : IEnumerable<UltraTreeNode>
    {
        readonly List<UltraTreeNode> items = new List<UltraTreeNode>();

        public int Count { get { return items.Count; } }

        public UltraTreeNode this[int index] { get { return items[index]; } }

        public object GetItem(int index) { return items[index]; }

        public bool Contains(UltraTreeNode node) { return items.Contains(node); }

        /// <summary>Selects an enabled node.</summary>
        public void Add(UltraTreeNode node)
        {
            if (!node.Enabled || items.Contains(node))
                return;
            items.Add(node);
            node.Paint();
        }

        public void Remove(UltraTreeNode node)
        {
            items.Remove(node);
            node.Paint();
        }

        public void Clear()
        {
            var old = items.ToArray();
            items.Clear();
            foreach (UltraTreeNode node in old)
                node.Paint();
        }

        public IEnumerator<UltraTreeNode> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
