using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    public partial class MidaRel
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The window: the ribbon with the file, mapping, settings and help tools; the example input file folder and
        /// file; one tab a mapping (CreateUltraGrids fills them); the grids' context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            RibbonTab ribbonTab1 = new RibbonTab("Home");
            RibbonGroup fileGroup = new RibbonGroup("File");
            RibbonGroup mappingGroup = new RibbonGroup("Mapping");
            RibbonGroup settingsGroup = new RibbonGroup("Settings");
            RibbonGroup helpGroup = new RibbonGroup("Help");
            this.ultraToolbarsManager1 = new UltraToolbarsManager(this.components);
            this.Form1_Fill_Panel = new Panel();
            this.panelTop = new Panel();
            this.panelBottom = new Panel();
            this.panel1 = new Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtExImportPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.browseExampleFile = new Infragistics.Win.Misc.UltraButton();
            this.cboExImportFile = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.gridsTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this._Form1_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this._Form1_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._Form1_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._Form1_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1: each tool once in the manager, placed in a ribbon group by its key
            // 
            this.ultraToolbarsManager1.DockWithinContainer = this;
            string[][] groups =
            {
                new[] { "New", "Map_File", "Example_Input_File", "Save", "Save As" },
                new[] { "Add_Row", "Rows from Input File", "Delete", "Cut", "Copy", "Paste" },
                new[] { "StudyType", "Char_to_mark_as_comment", "First_lines_as_a_comments" },
                new[] { "Contents", "About Map File Generator" }
            };
            RibbonGroup[] ribbonGroups = { fileGroup, mappingGroup, settingsGroup, helpGroup };
            for (int i = 0; i < groups.Length; i++)
            {
                foreach (string key in groups[i])
                {
                    ToolBase tool = key == "StudyType" ? new ComboBoxTool(key)
                        : key.StartsWith("Char_") || key.StartsWith("First_") ? (ToolBase)new TextBoxTool(key) : new ButtonTool(key);
                    tool.SharedProps.Caption = key.Replace('_', ' ');
                    this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] { tool });
                    ToolBase placed = key == "StudyType" ? new ComboBoxTool(key)
                        : tool is TextBoxTool ? (ToolBase)new TextBoxTool(key) : new ButtonTool(key);
                    ribbonGroups[i].Tools.AddRange(new ToolBase[] { placed });
                }
            }
            ButtonTool exitTool = new ButtonTool("Exit Map File Generator");
            exitTool.SharedProps.Caption = "Exit";
            this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] { exitTool });
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new ToolBase[] { new ButtonTool("Exit Map File Generator") });
            ribbonTab1.Groups.AddRange(ribbonGroups);
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] { ribbonTab1 });
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.ToolClick += new ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.ToolValueChanged += new ToolEventHandler(this.ultraToolbarsManager1_ToolValueChanged);
            // 
            // dock areas
            // 
            this._Form1_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._Form1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            this._Form1_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._Form1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            this._Form1_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._Form1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            this._Form1_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._Form1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // example input file: folder, browse button, file
            // 
            this.label1.Text = "Example input file folder:";
            this.label1.Location = new Point(8, 12);
            this.label1.AutoSize = true;
            this.txtExImportPath.Name = "txtExImportPath";
            this.txtExImportPath.Location = new Point(150, 8);
            this.txtExImportPath.Size = new Size(420, 21);
            this.txtExImportPath.TextChanged += new System.EventHandler(this.txtExImportPath_TextChanged);
            this.browseExampleFile.Name = "browseExampleFile";
            this.browseExampleFile.Text = "...";
            this.browseExampleFile.Location = new Point(576, 7);
            this.browseExampleFile.Size = new Size(30, 23);
            this.browseExampleFile.Click += new System.EventHandler(this.browseExampleFile_Click);
            this.label2.Text = "Example input file:";
            this.label2.Location = new Point(8, 40);
            this.label2.AutoSize = true;
            this.cboExImportFile.Name = "cboExImportFile";
            this.cboExImportFile.Location = new Point(150, 36);
            this.cboExImportFile.Size = new Size(420, 21);
            this.cboExImportFile.TextChanged += new System.EventHandler(this.cboExImportFile_TextChanged);
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.txtExImportPath);
            this.ultraGroupBox1.Controls.Add(this.browseExampleFile);
            this.ultraGroupBox1.Controls.Add(this.label2);
            this.ultraGroupBox1.Controls.Add(this.cboExImportFile);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 70;
            this.panelTop.Controls.Add(this.ultraGroupBox1);
            // 
            // one tab a mapping
            // 
            this.gridsTabControl.Name = "gridsTabControl";
            this.gridsTabControl.Dock = DockStyle.Fill;
            this.gridsTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.gridsTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.gridsTabControl.ContextMenuStrip = this.contextMenuStrip1;
            this.panelBottom.Dock = DockStyle.Fill;
            this.panelBottom.Controls.Add(this.gridsTabControl);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(this.panelBottom);
            this.panel1.Controls.Add(this.panelTop);
            this.Form1_Fill_Panel.Dock = DockStyle.Fill;
            this.Form1_Fill_Panel.Controls.Add(this.panel1);
            // 
            // contextMenuStrip1
            // 
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.deleteToolStripMenuItem, this.cutToolStripMenuItem, this.copyToolStripMenuItem, this.pasteToolStripMenuItem });
            // 
            // MidaRel
            // 
            this.ClientSize = new Size(900, 640);
            this.Controls.Add(this.Form1_Fill_Panel);
            this.Controls.Add(this._Form1_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Form1_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Form1_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Form1_Toolbars_Dock_Area_Bottom);
            this.Name = "MidaRel";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.MidaRel_Load);
            this.FormClosing += new FormClosingEventHandler(this.MidaRel_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
