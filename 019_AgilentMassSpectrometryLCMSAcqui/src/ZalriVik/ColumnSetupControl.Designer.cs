namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;

    /// <summary>
    /// The dialog's controls: the instrument's (RF tagged and assigned) columns above, the available (user) columns below,
    /// Assign and Remove between them, and the dialog's buttons.
    /// </summary>
    public partial class ColumnSetupControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ugTaggedColumns = new UltraGrid();
            this.ugNonTaggedColumns = new UltraGrid();
            this.btnAssign = new Button();
            this.btnRemove = new Button();
            this.btnRefresh = new Button();
            this.btnNew = new Button();
            this.btnDelete = new Button();
            this.btnPrint = new Button();
            this.btnShowHide = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.btnApply = new Button();
            this.btnHelp = new Button();
            Label lblTagged = new Label(), lblAvailable = new Label();
            this.SuspendLayout();

            lblTagged.Text = Properties.Resources.Instrument_Table;
            lblTagged.SetBounds(12, 9, 400, 16);
            this.ugTaggedColumns.Name = "ugTaggedColumns";
            this.ugTaggedColumns.SetBounds(12, 28, 860, 200);
            this.ugTaggedColumns.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            Setup(this.btnAssign, "btnAssign", "&Assign", 12, 236, this.btnAssign_Click);
            Setup(this.btnRemove, "btnRemove", "&Remove", 100, 236, this.btnRemove_Click);

            lblAvailable.Text = Properties.Resources.Available_Columns_Table;
            lblAvailable.SetBounds(12, 270, 400, 16);
            this.ugNonTaggedColumns.Name = "ugNonTaggedColumns";
            this.ugNonTaggedColumns.SetBounds(12, 289, 860, 200);
            this.ugNonTaggedColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Setup(this.btnNew, "btnNew", "&New", 12, 497, this.btnNew_Click);
            Setup(this.btnDelete, "btnDelete", "&Delete", 100, 497, this.btnDelete_Click);
            Setup(this.btnRefresh, "btnRefresh", "Re&fresh", 188, 497, this.btnRefresh_Click);
            Setup(this.btnShowHide, "btnShowHide", "&Show/Hide Columns...", 276, 497, this.btnShowHide_Click);
            this.btnShowHide.Width = 140;
            Setup(this.btnPrint, "btnPrint", "&Print", 424, 497, this.btnPrint_Click);
            Setup(this.btnOk, "btnOk", "OK", 532, 537, this.btnOk_Click);
            Setup(this.btnCancel, "btnCancel", "Cancel", 620, 537, this.btnCancel_Click);
            Setup(this.btnApply, "btnApply", "A&pply", 708, 537, this.btnApply_Click);
            Setup(this.btnHelp, "btnHelp", "&Help", 796, 537, this.btnHelp_Click);
            foreach (Button button in new[] { this.btnNew, this.btnDelete, this.btnRefresh, this.btnShowHide, this.btnPrint })
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            foreach (Button button in new[] { this.btnOk, this.btnCancel, this.btnApply, this.btnHelp })
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(884, 572);
            this.Controls.AddRange(new Control[] { lblTagged, this.ugTaggedColumns, this.btnAssign, this.btnRemove, lblAvailable, this.ugNonTaggedColumns,
                this.btnNew, this.btnDelete, this.btnRefresh, this.btnShowHide, this.btnPrint, this.btnOk, this.btnCancel, this.btnApply, this.btnHelp });
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ColumnSetupControl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.Title;
            this.ResumeLayout(false);
        }

        private static void Setup(Button button, string name, string text, int x, int y, System.EventHandler click)
        {
            button.Name = name;
            button.Text = text;
            button.SetBounds(x, y, 80, 25);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
        }
    }
}
