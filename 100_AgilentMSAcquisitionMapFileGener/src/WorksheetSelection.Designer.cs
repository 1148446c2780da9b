namespace Agilent.MSAcquisition.MapFileGenerator
{
    using System.Windows.Forms;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using System.ComponentModel;
    using System.Drawing;

	/// <summary>
	/// Summary description for WorksheetSelection.
	/// </summary>
	public class WorksheetSelection : System.Windows.Forms.UserControl
    {
        #region fields

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Control to hold all Controls
        /// </summary>
        private Panel panel2;

        /// <summary>
        /// Control to hold Add All Columns button
        /// </summary>
        public UltraButton btnAddAllCols;

        /// <summary>
        /// Control to hold text Select Worksheet
        /// </summary>
        private Label label3;

        /// <summary>
        /// Control to list worksheet names obtained from input excel workbook
        /// </summary>
        public UltraComboEditor cboWorksheet;

        #endregion fields
        #region constructor

        /// <summary>
        /// To create new worksheet selection user control
        /// </summary>
        public WorksheetSelection()
		{
			InitializeComponent();
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnAddAllCols = new Infragistics.Win.Misc.UltraButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cboWorksheet = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboWorksheet)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnAddAllCols);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cboWorksheet);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(883, 45);
            this.panel2.TabIndex = 12;
            // 
            // btnAddAllCols
            // 
            this.btnAddAllCols.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnAddAllCols.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnAddAllCols.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAddAllCols.Location = new System.Drawing.Point(294, 11);
            this.btnAddAllCols.Name = "btnAddAllCols";
            this.btnAddAllCols.Size = new System.Drawing.Size(100, 22);
            this.btnAddAllCols.TabIndex = 13;
            this.btnAddAllCols.Text = "Add All Columns";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(8, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Select Worksheet:";
            // 
            // cboWorksheet
            // 
            this.cboWorksheet.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cboWorksheet.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cboWorksheet.Location = new System.Drawing.Point(108, 11);
            this.cboWorksheet.Name = "cboWorksheet";
            this.cboWorksheet.Size = new System.Drawing.Size(176, 21);
            this.cboWorksheet.TabIndex = 11;
            // 
            // WorksheetSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "WorksheetSelection";
            this.Size = new System.Drawing.Size(883, 45);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboWorksheet)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
