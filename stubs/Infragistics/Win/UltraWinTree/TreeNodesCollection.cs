// Stand-in for the third-party UI suite's tree nodes of a tree or node, kept in a WinForms tree node collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        readonly UltraTree tree;
        readonly TreeNodeCollection nodes;

        internal TreeNodesCollection(UltraTree tree, TreeNodeCollection nodes)
        {
            this.tree = tree;
            this.nodes = nodes;
            Override = new Override { SortChanged = Sort };
        }

        public Override Override { get; private set; }

        public int Count { get { return nodes.Count; } }

        public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index].Tag; } }

        public UltraTreeNode Add(string key, string text)
        {
            var node = new UltraTreeNode(tree, key, text);
            nodes.Add(node.Node);
            Sort();
            return node;
        }

        public bool Contains(string key) { return nodes.ContainsKey(key); }

        void Sort()
        {
            if (Override.Sort != SortType.Ascending)
                return;
            var sorted = nodes.Cast<TreeNode>().OrderBy(n => n.Text, StringComparer.CurrentCultureIgnoreCase).ToList();
            nodes.Clear();
            nodes.AddRange(sorted.ToArray());
        }

        public IEnumerator<UltraTreeNode> GetEnumerator() { return nodes.Cast<TreeNode>().Select(n => (UltraTreeNode)n.Tag).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
