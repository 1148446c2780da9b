// Stand-in for the third-party UI suite's tree node: a keyed node with text and child nodes, shown as a WinForms tree
// node; a disabled node is greyed and cannot be selected.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeNode
    {
        bool enabled = true;

        /// <summary>A node not yet in a tree (its key and text set afterwards, then added to a tree's nodes).</summary>
        public UltraTreeNode() : this(null, null, string.Empty) { }

        internal UltraTreeNode(UltraTree tree, string key, string text)
        {
            Tree = tree;
            Node = new TreeNode(text) { Name = key, Tag = this };
            Nodes = new TreeNodesCollection(tree, Node.Nodes);
        }

        internal UltraTree Tree { get; private set; }
        internal TreeNode Node { get; private set; }

        /// <summary>Puts the node and its children in the tree it was added to.</summary>
        internal void Attach(UltraTree tree)
        {
            Tree = tree;
            Nodes.Attach(tree);
        }

        public string Key { get { return Node.Name; } set { Node.Name = value; } }
        public string Text { get { return Node.Text; } set { Node.Text = value; } }
        public object Tag { get; set; }
        public UltraTreeNode Parent { get { return Node.Parent == null ? null : (UltraTreeNode)Node.Parent.Tag; } }

        /// <summary>Selecting a node makes it the tree's one selected node.</summary>
        public bool Selected
        {
            get { return Tree != null && Tree.SelectedNodes.Contains(this); }
            set { if (Tree != null) Tree.SetSelected(this, value); }
        }

        public void ExpandAll() { Node.ExpandAll(); }
        public TreeNodesCollection Nodes { get; private set; }
        public bool HasNodes { get { return Nodes.Count > 0; } }

        public bool Expanded
        {
            get { return Node.IsExpanded; }
            set
            {
                if (value)
                    Node.Expand();
                else
                    Node.Collapse();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Paint();
            }
        }

        internal void Paint()
        {
            if (Tree == null)
                return;
            bool selected = Tree.SelectedNodes.Contains(this);
            Node.ForeColor = !enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : Color.Empty;
            Node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
        }
    }
}
