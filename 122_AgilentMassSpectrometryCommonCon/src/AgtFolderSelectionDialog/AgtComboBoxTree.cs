/*
 * A drop-down picker that shows a path in a text box and, when the button or text box is clicked,
 * pops a borderless, taskbar-less form holding a TreeView under the control. Callers fill the tree
 * through AddComboTreeNode, which also keeps TotalNodes for sizing the drop-down;
 * ClearPrevSubdirNodes removes nodes and their icons while keeping the other nodes' image indices
 * aligned with the shared ImageList. Clicking a node selects it, closes the drop-down and raises
 * PathSelected. Losing focus stores the selection in LastSelectedNode, so SetLastSelectedNode can
 * restore it after the tree is rebuilt. The Layout handler sizes every child control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    /// <summary>
    /// The visible part is pnlBack, holding the button and text box; the tree lives on a separate
    /// top-level form, frmTreeView, so it can extend beyond the parent window's bounds.
    /// </summary>
    class AgtComboBoxTree : UserControl
    {
        /// <summary>
        /// PathSelected handlers get the clicked node in PathSelectEventArgs.SelectNode.
        /// </summary>
        internal delegate void PathSelectedEventHandler(object sender, PathSelectEventArgs nse);
        public event PathSelectedEventHandler PathSelected;

        private Panel pnlBack;
        private Panel pnlTree;
        private TextBox tbSelectedValue;
        private ButtonEx btnSelect;
        private TreeView tvTreeView;
        private LabelEx lblSizingGrip;        
        /// <summary>
        /// Top-level host for the drop-down; it is shown and hidden, never closed, so the tree
        /// keeps its nodes between drops.
        /// </summary>
        private Form frmTreeView;
        /// <summary>
        /// Distance from the cursor to the drop-down's bottom-right corner, recorded when a left
        /// drag starts on the sizing grip.
        /// </summary>
        private Point DragOffset;
        public bool FireSelectEvent = true;

        /// <summary>
        /// Set on every tree LostFocus and read by SetLastSelectedNode, which finds the node again
        /// by Name.
        /// </summary>
        public TreeNode LastSelectedNode;
        /// <summary>
        /// Raised only by AddComboTreeNode and lowered only by ClearPrevSubdirNodes; ToggleTreeView
        /// uses it to size pnlTree, so nodes added straight to Nodes are not counted.
        /// </summary>
        public int TotalNodes;
        /// <summary>
        /// Written at the end of each layout pass with the tree height just computed.
        /// </summary>
        private int _OrigTVHeight ;

        #region TreeView Properties
        /// <summary>
        /// Exposes the inner tree's collection directly, so nodes added here bypass the TotalNodes
        /// count kept by AddComboTreeNode.
        /// </summary>
        [Category("TreeView")]
        [Browsable(true)]
        [Description("Gets the TreeView Nodes collection")]
        [Editor(typeof(System.Windows.Forms.TreeNodeCollection),
        typeof(System.Windows.Forms.TreeNodeCollection))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

        public TreeNodeCollection Nodes
        {
            get{
                return tvTreeView.Nodes;
            }
        }

        [Category("TreeView")]
        [Browsable(true)]
        [Description("Gets or sets the TreeView's Selected Node")]
        public TreeNode SelectedNode
        {
            get
            {
                return tvTreeView.SelectedNode;
            }
            set
            {
                tvTreeView.SelectedNode = value;
            }
        }

        [Category("TreeView")]
        [Browsable(true)]
        [Description("Gets or sets the TreeView's Selected Node")]
        public ImageList Imagelist
        {
            get
            {
                return tvTreeView.ImageList;
            }
            set
            {
                tvTreeView.ImageList = value;
            }
        }
        #endregion

        #region Appearance Properties

        /// <summary>
        /// Reads and writes the text box, not the UserControl's own text; SelectPathNode sets it to
        /// the found node's text.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The text in the ComboBoxTree control")]
        public override string Text
        {
            set
            {
                tbSelectedValue.Text = value;
            }
            get
            {
                return tbSelectedValue.Text;
            }
        }
        #endregion
        /// <summary>
        /// InitializeComponent runs first so the Layout handler is hooked, and the child controls
        /// are created before any layout pass reads them. Nothing is positioned here;
        /// ComboBoxTree_Layout sets every size and location.
        /// </summary>
        public AgtComboBoxTree()
        {

            InitializeComponent();

            //Initialize the back panel
            this.pnlBack = new Panel();
            this.pnlBack.BorderStyle = BorderStyle.Fixed3D;
            this.pnlBack.BackColor = Color.White;
            this.pnlBack.AutoScroll = false;

            //Set up the text box for displaying the selected path.
            this.tbSelectedValue = new TextBox();
            this.tbSelectedValue.BorderStyle = BorderStyle.None;
            // Focus is moved to the button so the borderless text box never shows a caret and
            // cannot be typed into.
            this.tbSelectedValue.GotFocus += new EventHandler(this.tbSelectedValue_GotFocus);
            // The text box and the button share one handler, so a click on either opens a closed
            // drop-down or closes an open one.
            this.tbSelectedValue.Click += new EventHandler(this.ToggleTreeView);

            //Set up the button for dropping down the treeview
            this.btnSelect = new ButtonEx();
            this.btnSelect.Click += new EventHandler(this.ToggleTreeView);
            this.btnSelect.FlatStyle = FlatStyle.Flat;

            //Set up the label for resizing the drop-down treeview
            this.lblSizingGrip = new LabelEx();
            this.lblSizingGrip.Size = new Size(9, 9);
            this.lblSizingGrip.BackColor = Color.Transparent;
            this.lblSizingGrip.Cursor = Cursors.SizeNWSE;
            this.lblSizingGrip.MouseDown += new MouseEventHandler(SizingGripMouseDown);
            this.lblSizingGrip.Visible = false;

            //Set up the tree view control
            this.tvTreeView = new TreeView();
            this.tvTreeView.BorderStyle = BorderStyle.None;          
            this.tvTreeView.Click += new EventHandler(this.tvTreeView_Click);
            this.tvTreeView.MouseClick += new MouseEventHandler(tvTreeView_MouseClick);
            this.tvTreeView.Location = new Point(0, 0);
            // Closing the drop-down on lost focus is what dismisses it when the user clicks
            // elsewhere.
            this.tvTreeView.LostFocus += new EventHandler(TreeViewLostFocus);            

            //Set up the form that holds the tree view control
            this.frmTreeView = new Form();
            this.frmTreeView.FormBorderStyle = FormBorderStyle.None;
            this.frmTreeView.StartPosition = FormStartPosition.Manual;
            this.frmTreeView.ShowInTaskbar = false;
            this.frmTreeView.BackColor = SystemColors.Control;

            //Set up the panel that is parent to the form with the tree view
            this.pnlTree = new Panel();
            this.pnlTree.BorderStyle = BorderStyle.FixedSingle;
            this.pnlTree.BackColor = Color.White;

            //Set some form styles
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            //This should resize itself when the width and height changes
            this.lblSizingGrip.Dock = DockStyle.Fill;
            this.pnlTree.Dock = DockStyle.Fill;
            this.frmTreeView.Dock = DockStyle.Fill;
            this.pnlBack.Dock = DockStyle.Fill;

            //Build the parent-child relationship for the parent panel
            //showing the selected path with the drop down button and
            //the textbox
            this.pnlTree.Controls.Add(this.lblSizingGrip);
            // The grip is added before the tree, so it sits higher in the z-order and stays drawn
            // over the tree's bottom-right corner.
            this.pnlTree.Controls.Add(this.tvTreeView);
            this.frmTreeView.Controls.Add(this.pnlTree);
            this.pnlBack.Controls.AddRange(new Control[] { this.btnSelect, this.tbSelectedValue });

            //Control's parent-child relationship
            this.Controls.Add(this.pnlBack);
        }

        /// <summary>
        /// Only a click on an actual node counts; a click on empty tree space leaves both the
        /// selection and the drop-down unchanged.
        /// </summary>
        void tvTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode clickedNode = null;            
            if ((clickedNode = tvTreeView.GetNodeAt(new Point(e.X, e.Y))) != null)
            {
                this.tvTreeView.SelectedNode = clickedNode;
                // The form is open while its tree is clicked, so this toggle hides it before
                // PathSelected is raised.
                ToggleTreeView(this, null);             
                if (this.PathSelected != null)
                {
                    this.PathSelected(this, new PathSelectEventArgs(tvTreeView.SelectedNode));
                }

            }
        }

        #region Public Methods
        /// <summary>
        /// Null nodes are ignored so TotalNodes stays equal to the nodes added through this method.
        /// </summary>
        public void AddComboTreeNode(TreeNode AddNode)
        {
            if (AddNode != null)
            {
                this.Nodes.Add(AddNode);
                this.TotalNodes++;
            }
        }

        void tbSelectedValue_GotFocus(object sender, EventArgs e)
        {
            this.btnSelect.Focus();
        }
  
        /// <summary>
        /// Pins the grip to the drop-down's bottom-right corner with a one-pixel margin; for a
        /// 200-high form and the 9-pixel grip, Top is 200 - 9 - 1 = 190.
        /// </summary>
        void RelocateGrip()
        {
            this.lblSizingGrip.Top = this.frmTreeView.Height - this.lblSizingGrip.Height - 1;
            this.lblSizingGrip.Left = this.frmTreeView.Width - this.lblSizingGrip.Width - 1;
        }

        /// <summary>
        /// When opening, the form is placed in screen coordinates just below pnlBack, because it is
        /// a separate top-level window and not a child of this control.
        /// </summary>
        void ToggleTreeView(object sender, EventArgs e)
        {

            if (!this.frmTreeView.Visible)
            {
                Rectangle ControlRect = this.RectangleToScreen(this.ClientRectangle);
                this.frmTreeView.Location = new Point(ControlRect.X, ControlRect.Y + pnlBack.Height);
                // One row more than the node count, each row one pixel shorter than ItemHeight;
                // for 5 nodes and an ItemHeight of 16 this gives 6 * 15 = 90.
                this.pnlTree.Height = (this.TotalNodes + 1)*(tvTreeView.ItemHeight - 1);
                // The width set by the last layout pass is kept and the height is reset to 200
                // each time the drop-down opens, which discards any earlier resize.
                this.frmTreeView.Size = new Size(this.frmTreeView.Width, 200);
                this.frmTreeView.Show();
                this.frmTreeView.BringToFront();
                RelocateGrip();
            }
            else
            {
                this.frmTreeView.Hide();
            }

        }

        public void Expand()
        {
            this.tvTreeView.ExpandAll();
        }

        /// <summary>
        /// Find matches on the node's Name, which AgtTreeNode sets to the folder title, searching
        /// all levels; the first match is selected, its text is shown and the drop-down is closed.
        /// An empty path or no match changes nothing.
        /// </summary>
        public void SelectPathNode(string SelectPath)
        {
            if (!string.IsNullOrEmpty(SelectPath))
            {
                TreeNode[] node = tvTreeView.Nodes.Find(SelectPath, true);
                if (node != null && node.Length > 0)
                {
                    this.SelectedNode = node[0];
                    this.Text = node[0].Text;
                    this.frmTreeView.Hide();
                }
            }
        }

        /// <summary>
        /// Re-finds the stored node by Name, so this still works after the tree has been rebuilt
        /// with new node objects carrying the same names.
        /// </summary>
        public void SetLastSelectedNode()
        {
            if (this.LastSelectedNode != null)
            {
                TreeNode[] node = tvTreeView.Nodes.Find(LastSelectedNode.Name, true);
                if (node != null && node.Length > 0)
                {
                    this.SelectedNode = node[0];
                }
            }
        }

        /// <summary>
        /// For each folder, the first node whose Name matches the folder's title is removed
        /// together with its icon, except top-level nodes. Every node is assumed to be an
        /// AgtTreeNode; any exception ends the loop silently, leaving the removals done so far in
        /// place.
        /// </summary>
        public void ClearPrevSubdirNodes(ArrayList SubDirNodeFolders)
        {
            try
            {
                if (SubDirNodeFolders != null && SubDirNodeFolders.Count > 0)
                {
                    foreach (Shell32.Folder folder in SubDirNodeFolders)
                    {
                        TreeNode[] node = tvTreeView.Nodes.Find(folder.Title, true);
                        if (node != null && node.Length > 0 && (!((AgtTreeNode)node[0]).IsTopLevel))
                        {
                            int removedIndex = node[0].ImageIndex;
                            // Indices are shifted before the image is removed: removing image 3
                            // turns a node's index 5 into 4, so it still points at the same icon.
                            if (removedIndex >= 0)
                                ShiftImageIndices(this.tvTreeView.Nodes, removedIndex);
                            this.Imagelist.Images.RemoveAt(removedIndex);
                            node[0].Remove();
                            TotalNodes--;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Lowers every image index above the given one by one, so nodes keep their icons when
        /// that image leaves the shared list.
        /// </summary>
        private void ShiftImageIndices(TreeNodeCollection nodes, int removedIndex)
        {
            // Recurses into every child collection, because the ImageList is shared by nodes at
            // all depths.
            foreach (TreeNode n in nodes)
            {
                if (n.ImageIndex > removedIndex)
                    n.ImageIndex--;
                if (n.SelectedImageIndex > removedIndex)
                    n.SelectedImageIndex--;
                ShiftImageIndices(n.Nodes, removedIndex);
            }
        }

        /// <summary>
        /// Despite its name, the argument is assigned straight to Visible, so true shows the
        /// drop-down and false hides it.
        /// </summary>
        public void HideComboDropdown(bool bVisible)
        {
            frmTreeView.Visible = bVisible;
        }

        /// <summary>
        /// This parameterless overload only closes an open drop-down and never opens it.
        /// </summary>
        public void ToggleTreeView()
        {
            if (this.frmTreeView.Visible)
            {
                this.frmTreeView.Hide();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Only the start of a left-button drag is recorded; DragOffset keeps the cursor's offset
        /// from the bottom-right corner in screen pixels.
        /// </summary>
        void SizingGripMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int xDiff, yDiff;
                Point point = Cursor.Position;
                xDiff = Math.Abs(point.X - this.frmTreeView.RectangleToScreen(frmTreeView.ClientRectangle).Right);
                yDiff = Math.Abs(Cursor.Position.Y - this.frmTreeView.RectangleToScreen(frmTreeView.ClientRectangle).Bottom);
                DragOffset = new Point(xDiff, yDiff);
            }
        }
        /// <summary>
        /// The drop-down is not hidden when the cursor is over the button, so that button's own
        /// click toggles it instead. Otherwise lost focus would hide the drop-down and the click
        /// would open it again at once. The disposal check prevents reading bounds from a disposed
        /// button during teardown.
        /// </summary>
        void TreeViewLostFocus(object sender, EventArgs e)
        {
            LastSelectedNode = tvTreeView.SelectedNode;
            if(!this.btnSelect.Disposing && !this.btnSelect.IsDisposed)
                if (!this.btnSelect.RectangleToScreen(this.btnSelect.ClientRectangle).Contains(Cursor.Position))
                    this.frmTreeView.Hide();
        }
        void tvTreeView_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region Private Methods
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AgtComboBoxTree
            // 
            this.Name = "AgtComboBoxTree";
            this.Layout += new LayoutEventHandler(this.ComboBoxTree_Layout);
            this.ResumeLayout(false);

        }
        #endregion
        #region Nested class LabelEx
        /// <summary>
        /// Label that paints a standard size grip over its own full area.
        /// </summary>
        class LabelEx : Label
        {
            public LabelEx()
            {
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            }
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                ControlPaint.DrawSizeGrip(e.Graphics, Color.Black, 1, 0, this.Size.Width, this.Size.Height);
            }
        }
        #endregion
        #region Nested class ButtonEx
        /// <summary>
        /// Button drawn as a combo-box drop arrow; state switches between pushed and normal on
        /// mouse down and up, so the arrow looks pressed while held.
        /// </summary>
        class ButtonEx : Button
        {
            ButtonState state = new ButtonState();
            public ButtonEx()
            {
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            }
            protected override void OnMouseDown(MouseEventArgs e)
            {
                this.state = ButtonState.Pushed;
                base.OnMouseDown(e);
            }
            protected override void OnMouseUp(MouseEventArgs e)
            {
                this.state = ButtonState.Normal;
                base.OnMouseUp(e);
            }
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                ControlPaint.DrawComboButton(e.Graphics, 0, 0, this.Width, this.Height, state);
            }
        }
        #endregion
        #region Nested class PathSelectEventArgs
        /// <summary>
        /// Carries the node that was selected when PathSelected fired.
        /// </summary>
        internal class PathSelectEventArgs : EventArgs
        {
            private TreeNode _SelectNode;
            public TreeNode SelectNode
            {
                get {
                    return this._SelectNode;
                }
            }
            public PathSelectEventArgs(TreeNode Node)
            {
                _SelectNode = Node;
            }
        }
        #endregion
        /// <summary>
        /// Control height follows the text box: a 20-pixel text box gives a height of 32, pnlBack
        /// 30, and a 16 x 26 button at x = Width - 20. The tree is then docked to fill and fully
        /// expanded with lines and plus-minus signs hidden, so every level shows as a flat list.
        /// </summary>
        private void ComboBoxTree_Layout(object sender, LayoutEventArgs e)
        {
            this.Height = tbSelectedValue.Height + 12;
            pnlBack.Size = new Size(Width, Height - 2);
            btnSelect.Size = new Size(16, this.Height - 6);
            btnSelect.Location = new Point(this.Width - btnSelect.Width - 4, 0);
            tbSelectedValue.Location = new Point(23, 2);
            tbSelectedValue.Width = this.Width - btnSelect.Width - 4;
            frmTreeView.Size = new Size(Width, tvTreeView.Height);
            pnlTree.Size = frmTreeView.Size;                                                      
            tvTreeView.Width = frmTreeView.Width - lblSizingGrip.Width - 10;
            tvTreeView.Height = frmTreeView.Height - lblSizingGrip.Width + 35;
            tvTreeView.Dock = DockStyle.Fill;
            RelocateGrip();
            tvTreeView.ShowLines = false;
            tvTreeView.ShowPlusMinus = false;
            tvTreeView.ShowRootLines = false;
            tvTreeView.ExpandAll();
            _OrigTVHeight = tvTreeView.Height;
            
        }
        #endregion
    }
}
