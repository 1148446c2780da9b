// Stand-in for the third-party UI suite's tree control: a WinForms tree view of keyed nodes with a multiple selection
// (a click selects an enabled node, Ctrl+click adds or removes it); double-clicks are raised as the control's DoubleClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTree : Control, ISupportInitialize
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = true };

        public UltraTree()
        {
            Controls.Add(view);
            SelectedNodes = new SelectedNodesCollection();
            Nodes = new TreeNodesCollection(this, view.Nodes);
            Override = new Override();
            ColumnSettings = new UltraTreeColumnSettings();
            view.NodeMouseClick += (s, e) => Select((UltraTreeNode)e.Node.Tag);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
        }

        public TreeNodesCollection Nodes { get; private set; }
        public SelectedNodesCollection SelectedNodes { get; private set; }
        public Override Override { get; set; }
        public UltraTreeColumnSettings ColumnSettings { get; private set; }
        public Color ImageTransparentColor { get; set; }
        public Color NodeConnectorColor { get; set; }
        public bool ShowRootLines { get { return view.ShowRootLines; } set { view.ShowRootLines = value; } }
        public bool HideSelection { get; set; }

        /// <summary>Raised after the selection changed, with the nodes selected now.</summary>
        public event AfterNodeSelectEventHandler AfterSelect;

        /// <summary>Selects the node alone, or takes it out of the selection.</summary>
        internal void SetSelected(UltraTreeNode node, bool selected)
        {
            if (selected)
                SelectedNodes.Clear();
            if (selected)
                SelectedNodes.Add(node);
            else
                SelectedNodes.Remove(node);
            OnAfterSelect();
        }

        void OnAfterSelect()
        {
            AfterNodeSelectEventHandler handler = AfterSelect;
            if (handler != null)
                handler(this, new SelectEventArgs(SelectedNodes));
        }

        void Select(UltraTreeNode node)
        {
            if ((ModifierKeys & Keys.Control) == 0)
                SelectedNodes.Clear();
            if (SelectedNodes.Contains(node))
                SelectedNodes.Remove(node);
            else
                SelectedNodes.Add(node);
            OnAfterSelect();
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
