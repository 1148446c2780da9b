using TallalorComboBoxTree = Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog.AgtComboBoxTree;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    partial class TallalorFileDlgUC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TallalorFileDlgUC));
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkboxViews = new System.Windows.Forms.CheckBox();
            this.btnNewFolder = new System.Windows.Forms.Button();
            this.btnParent = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.PicBox = new System.Windows.Forms.PictureBox();
            this.pnlOpenFile = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.cmbFileName = new System.Windows.Forms.ComboBox();
            this.cmbFileType = new System.Windows.Forms.ComboBox();
            this.lbFileType = new System.Windows.Forms.Label();
            this.lbFileName = new System.Windows.Forms.Label();
            this.pnlSearchPlaces = new System.Windows.Forms.FlowLayoutPanel();
            this.lbLookIn = new System.Windows.Forms.Label();
            this.imgListToolBar = new System.Windows.Forms.ImageList(this.components);
            this.img = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grpboxSampleInfo = new System.Windows.Forms.GroupBox();
            this.txt_SampleName = new System.Windows.Forms.TextBox();
            this.lbSampleName = new System.Windows.Forms.Label();
            this.txt_Description = new System.Windows.Forms.TextBox();
            this.lbSamplePos = new System.Windows.Forms.Label();
            this.txt_SamplePosition = new System.Windows.Forms.TextBox();
            this.lbDesc = new System.Windows.Forms.Label();
            this.lbUserName = new System.Windows.Forms.Label();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.grpboxPlugin = new System.Windows.Forms.GroupBox();
            this.panelOption = new System.Windows.Forms.Panel();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.cmbTreePath = new TallalorComboBoxTree();
            this.tallalorFileDirListViewUC1 = new TallalorFileDirListViewUC();
            ((System.ComponentModel.ISupportInitialize)(this.PicBox)).BeginInit();
            this.pnlOpenFile.SuspendLayout();
            this.grpboxSampleInfo.SuspendLayout();
            this.grpboxPlugin.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkboxViews
            // 
            resources.ApplyResources(this.chkboxViews, "chkboxViews");
            this.chkboxViews.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.chkboxViews.FlatAppearance.BorderSize = 0;
            this.chkboxViews.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonFace;
            this.chkboxViews.Image = global::Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.img_views;
            this.chkboxViews.Name = "chkboxViews";
            this.chkboxViews.UseVisualStyleBackColor = true;
            this.chkboxViews.CheckedChanged += new System.EventHandler(this.chkboxViews_CheckedChanged);
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnNewFolder.FlatAppearance.BorderSize = 0;
            this.btnNewFolder.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.btnNewFolder, "btnNewFolder");
            this.btnNewFolder.Image = global::Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.img_newfolder;
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.UseVisualStyleBackColor = true;
            this.btnNewFolder.Click += new System.EventHandler(this.btnNewFolder_Click);
            // 
            // btnParent
            // 
            this.btnParent.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnParent.FlatAppearance.BorderSize = 0;
            this.btnParent.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.btnParent, "btnParent");
            this.btnParent.Image = global::Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.img_folderUp;
            this.btnParent.Name = "btnParent";
            this.btnParent.UseVisualStyleBackColor = true;
            this.btnParent.Click += new System.EventHandler(this.btnParent_Click_1);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click_1);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnBack.Image = global::Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties.Resources.img_leftarrow;
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click_1);
            // 
            // PicBox
            // 
            this.PicBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.PicBox, "PicBox");
            this.PicBox.Name = "PicBox";
            this.PicBox.TabStop = false;
            // 
            // pnlOpenFile
            // 
            resources.ApplyResources(this.pnlOpenFile, "pnlOpenFile");
            this.pnlOpenFile.Controls.Add(this.chkboxViews);
            this.pnlOpenFile.Controls.Add(this.btnNewFolder);
            this.pnlOpenFile.Controls.Add(this.btnParent);
            this.pnlOpenFile.Controls.Add(this.btnBack);
            this.pnlOpenFile.Controls.Add(this.btnHelp);
            this.pnlOpenFile.Controls.Add(this.PicBox);
            this.pnlOpenFile.Controls.Add(this.cmbTreePath);
            this.pnlOpenFile.Controls.Add(this.tallalorFileDirListViewUC1);
            this.pnlOpenFile.Controls.Add(this.btnCancel);
            this.pnlOpenFile.Controls.Add(this.btnOpen);
            this.pnlOpenFile.Controls.Add(this.cmbFileName);
            this.pnlOpenFile.Controls.Add(this.cmbFileType);
            this.pnlOpenFile.Controls.Add(this.lbFileType);
            this.pnlOpenFile.Controls.Add(this.lbFileName);
            this.pnlOpenFile.Controls.Add(this.pnlSearchPlaces);
            this.pnlOpenFile.Controls.Add(this.lbLookIn);
            this.pnlOpenFile.Name = "pnlOpenFile";
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.CausesValidation = false;
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // cmbFileName
            // 
            resources.ApplyResources(this.cmbFileName, "cmbFileName");
            this.cmbFileName.FormattingEnabled = true;
            this.cmbFileName.Name = "cmbFileName";
            this.cmbFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbFileName_KeyDown);
            this.cmbFileName.TextUpdate += new System.EventHandler(this.cmbFileName_TextUpdate);
            // 
            // cmbFileType
            // 
            resources.ApplyResources(this.cmbFileType, "cmbFileType");
            this.cmbFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileType.FormattingEnabled = true;
            this.cmbFileType.Name = "cmbFileType";
            this.cmbFileType.SelectedIndexChanged += new System.EventHandler(this.cmbFileType_SelectedIndexChanged);
            // 
            // lbFileType
            // 
            resources.ApplyResources(this.lbFileType, "lbFileType");
            this.lbFileType.Name = "lbFileType";
            // 
            // lbFileName
            // 
            resources.ApplyResources(this.lbFileName, "lbFileName");
            this.lbFileName.Name = "lbFileName";
            // 
            // pnlSearchPlaces
            // 
            this.pnlSearchPlaces.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.pnlSearchPlaces, "pnlSearchPlaces");
            this.pnlSearchPlaces.Name = "pnlSearchPlaces";
            // 
            // lbLookIn
            // 
            resources.ApplyResources(this.lbLookIn, "lbLookIn");
            this.lbLookIn.Name = "lbLookIn";
            // 
            // imgListToolBar
            // 
            this.imgListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListToolBar.ImageStream")));
            this.imgListToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListToolBar.Images.SetKeyName(0, "img_leftarrow.jpg");
            this.imgListToolBar.Images.SetKeyName(1, "img_detailView.png");
            this.imgListToolBar.Images.SetKeyName(2, "img_folderUp.jpg");
            this.imgListToolBar.Images.SetKeyName(3, "img_newfolder.JPG");
            // 
            // img
            // 
            this.img.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("img.ImageStream")));
            this.img.TransparentColor = System.Drawing.Color.Transparent;
            this.img.Images.SetKeyName(0, "wizkids_home_banner.gif");
            this.img.Images.SetKeyName(1, "LiveSecretSamadhi22.JPG");
            // 
            // grpboxSampleInfo
            // 
            resources.ApplyResources(this.grpboxSampleInfo, "grpboxSampleInfo");
            this.grpboxSampleInfo.Controls.Add(this.txt_SampleName);
            this.grpboxSampleInfo.Controls.Add(this.lbSampleName);
            this.grpboxSampleInfo.Controls.Add(this.txt_Description);
            this.grpboxSampleInfo.Controls.Add(this.lbSamplePos);
            this.grpboxSampleInfo.Controls.Add(this.txt_SamplePosition);
            this.grpboxSampleInfo.Controls.Add(this.lbDesc);
            this.grpboxSampleInfo.Controls.Add(this.lbUserName);
            this.grpboxSampleInfo.Controls.Add(this.txt_UserName);
            this.grpboxSampleInfo.Name = "grpboxSampleInfo";
            this.grpboxSampleInfo.TabStop = false;
            // 
            // txt_SampleName
            // 
            this.txt_SampleName.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txt_SampleName, "txt_SampleName");
            this.txt_SampleName.Name = "txt_SampleName";
            this.txt_SampleName.ReadOnly = true;
            // 
            // lbSampleName
            // 
            resources.ApplyResources(this.lbSampleName, "lbSampleName");
            this.lbSampleName.Name = "lbSampleName";
            // 
            // txt_Description
            // 
            this.txt_Description.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txt_Description, "txt_Description");
            this.txt_Description.Name = "txt_Description";
            this.txt_Description.ReadOnly = true;
            // 
            // lbSamplePos
            // 
            resources.ApplyResources(this.lbSamplePos, "lbSamplePos");
            this.lbSamplePos.Name = "lbSamplePos";
            // 
            // txt_SamplePosition
            // 
            this.txt_SamplePosition.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txt_SamplePosition, "txt_SamplePosition");
            this.txt_SamplePosition.Name = "txt_SamplePosition";
            this.txt_SamplePosition.ReadOnly = true;
            // 
            // lbDesc
            // 
            resources.ApplyResources(this.lbDesc, "lbDesc");
            this.lbDesc.Name = "lbDesc";
            // 
            // lbUserName
            // 
            resources.ApplyResources(this.lbUserName, "lbUserName");
            this.lbUserName.Name = "lbUserName";
            // 
            // txt_UserName
            // 
            this.txt_UserName.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txt_UserName, "txt_UserName");
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.ReadOnly = true;
            // 
            // grpboxPlugin
            // 
            resources.ApplyResources(this.grpboxPlugin, "grpboxPlugin");
            this.grpboxPlugin.Controls.Add(this.panelOption);
            this.grpboxPlugin.Name = "grpboxPlugin";
            this.grpboxPlugin.TabStop = false;
            // 
            // panelOption
            // 
            resources.ApplyResources(this.panelOption, "panelOption");
            this.panelOption.Name = "panelOption";
            // 
            // pnlOptions
            // 
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Controls.Add(this.grpboxPlugin);
            this.pnlOptions.Controls.Add(this.grpboxSampleInfo);
            this.pnlOptions.Name = "pnlOptions";
            // 
            // cmbTreePath
            // 
            this.cmbTreePath.Imagelist = null;
            resources.ApplyResources(this.cmbTreePath, "cmbTreePath");
            this.cmbTreePath.Name = "cmbTreePath";
            this.cmbTreePath.SelectedNode = null;
            // 
            // tallalorFileDirListViewUC1
            // 
            resources.ApplyResources(this.tallalorFileDirListViewUC1, "tallalorFileDirListViewUC1");
            this.tallalorFileDirListViewUC1.BaseDirPath = null;
            this.tallalorFileDirListViewUC1.FilteredFiles = null;
            this.tallalorFileDirListViewUC1.HideSelection = false;
            this.tallalorFileDirListViewUC1.Initialized = false;
            this.tallalorFileDirListViewUC1.ItemFilter = "\".d\"";
            this.tallalorFileDirListViewUC1.MultiSelect = false;
            this.tallalorFileDirListViewUC1.Name = "tallalorFileDirListViewUC1";
            this.tallalorFileDirListViewUC1.ShowItemToolTips = true;
            this.tallalorFileDirListViewUC1.ShowLinks = false;
            this.tallalorFileDirListViewUC1.TileSize = new System.Drawing.Size(400, 25);
            this.tallalorFileDirListViewUC1.UseCompatibleStateImageBehavior = false;
            this.tallalorFileDirListViewUC1.View = System.Windows.Forms.View.List;
            this.tallalorFileDirListViewUC1.NewFolderButtonEnabled += new TallalorFileDirListViewUC.ButtonEnableDisableEventHandler(this.tallalorFileDirListViewUC1_NewFolderButtonEnabled);
            // 
            // TallalorFileDlgUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CausesValidation = false;
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.pnlOpenFile);
            this.Name = "TallalorFileDlgUC";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TallalorFileDlgUC_KeyPress_1);
            ((System.ComponentModel.ISupportInitialize)(this.PicBox)).EndInit();
            this.pnlOpenFile.ResumeLayout(false);
            this.pnlOpenFile.PerformLayout();
            this.grpboxSampleInfo.ResumeLayout(false);
            this.grpboxSampleInfo.PerformLayout();
            this.grpboxPlugin.ResumeLayout(false);
            this.grpboxPlugin.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkboxViews;
        private System.Windows.Forms.Button btnNewFolder;
        private System.Windows.Forms.Button btnParent;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.PictureBox PicBox;
        private System.Windows.Forms.Panel pnlOpenFile;
        private TallalorComboBoxTree cmbTreePath;
        private TallalorFileDirListViewUC tallalorFileDirListViewUC1;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.ComboBox cmbFileName;
        private System.Windows.Forms.ComboBox cmbFileType;
        private System.Windows.Forms.Label lbFileType;
        private System.Windows.Forms.Label lbFileName;
        private System.Windows.Forms.FlowLayoutPanel pnlSearchPlaces;
        private System.Windows.Forms.Label lbLookIn;
        private System.Windows.Forms.ImageList imgListToolBar;
        private System.Windows.Forms.ImageList img;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox grpboxSampleInfo;
        private System.Windows.Forms.TextBox txt_SampleName;
        private System.Windows.Forms.Label lbSampleName;
        private System.Windows.Forms.TextBox txt_Description;
        private System.Windows.Forms.Label lbSamplePos;
        private System.Windows.Forms.TextBox txt_SamplePosition;
        private System.Windows.Forms.Label lbDesc;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TextBox txt_UserName;
        private System.Windows.Forms.GroupBox grpboxPlugin;
        private System.Windows.Forms.Panel panelOption;
        private System.Windows.Forms.Panel pnlOptions;
    }
}
