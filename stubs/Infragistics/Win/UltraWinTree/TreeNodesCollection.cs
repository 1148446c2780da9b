// Stand-in for the third-party UI suite's tree nodes of a tree or node, kept in a WinForms tree node collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Wraps a WinForms node collection whose tree nodes carry their UltraTreeNode in Tag, and
    /// re-sorts every node by text after each add while Sort is Ascending.
    /// </summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        UltraTree tree;
        readonly TreeNodeCollection nodes;

        internal TreeNodesCollection(UltraTree tree, TreeNodeCollection nodes)
        {
            this.tree = tree;
            this.nodes = nodes;
            Override = new Override { SortChanged = Sort };
        }

        public Override Override { get; private set; }

        public int Count { get { return nodes.Count; } }

        /// <summary>The node at that position; none (null) past the end.</summary>
        public UltraTreeNode this[int index] { get { return index >= 0 && index < nodes.Count ? (UltraTreeNode)nodes[index].Tag : null; } }

        /// <summary>The node of that key; none (null) when no node has it.</summary>
        public UltraTreeNode this[string key] { get { TreeNode node = nodes[key]; return node == null ? null : (UltraTreeNode)node.Tag; } }

        internal void Attach(UltraTree tree)
        {
            this.tree = tree;
            foreach (UltraTreeNode node in this)
                node.Attach(tree);
        }

        public UltraTreeNode Add() { return Add(null, string.Empty); }

        public UltraTreeNode Add(string key) { return Add(key, key); }

        public void AddRange(UltraTreeNode[] range)
        {
            foreach (UltraTreeNode node in range)
            {
                node.Attach(tree);
                nodes.Add(node.Node);
            }
            Sort();
        }

        public bool Exists(string key) { return Contains(key); }

        public int IndexOf(UltraTreeNode node) { return nodes.IndexOf(node.Node); }

        public void Clear()
        {
            if (tree != null)
                foreach (UltraTreeNode node in this)
                    tree.SelectedNodes.Remove(node);
            nodes.Clear();
        }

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
