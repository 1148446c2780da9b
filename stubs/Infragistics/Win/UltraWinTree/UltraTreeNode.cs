// Stand-in for the third-party UI suite's tree node: a keyed node with text and child nodes, shown as a WinForms tree
// node; a disabled node is greyed and cannot be selected.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeNode
    {
        bool enabled = true;

        internal UltraTreeNode(UltraTree tree, string key, string text)
        {
            Tree = tree;
            Node = new TreeNode(text) { Name = key, Tag = this };
            Nodes = new TreeNodesCollection(tree, Node.Nodes);
        }

        internal UltraTree Tree { get; private set; }
        internal TreeNode Node { get; private set; }

        public string Key { get { return Node.Name; } }
        public string Text { get { return Node.Text; } }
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
            bool selected = Tree.SelectedNodes.Contains(this);
            Node.ForeColor = !enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : Color.Empty;
            Node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
        }
    }
}
