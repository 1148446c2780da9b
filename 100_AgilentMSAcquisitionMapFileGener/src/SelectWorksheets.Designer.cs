namespace Agilent.MSAcquisition.MapFileGenerator
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    
    /// <summary>
    /// Class to Select excel worksheet
    /// </summary>
    public class SelectWorksheets : System.Windows.Forms.Form
    {        
        #region fields

        private string m_SelectedWorksheet;

        /// <summary>
        /// Control to list worksheet names
        /// </summary>
        private System.Windows.Forms.ListBox worksheetList;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Control to group the controls
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        /// <summary>
        /// Control to group the controls
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Control to list worksheet
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Control to hold proceed button
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Control to hold cancel button
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        #endregion fields

        #region properties

        /// <summary>
        /// Returns the selected worksheet
        /// </summary>
        public string SelectedWorksheet
        {
            get
            {
                TraceMe.Entry((int) TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::SelectedWorksheet()");
                TraceMe.Exit((int) TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::SelectedWorksheet()");
                return m_SelectedWorksheet;
            }
        }
        #endregion
     

        #region constructor

        /// <summary>
        /// To create new worksheet selection dialog
        /// </summary>
        /// <param name="worksheets">worksheets</param>
        public SelectWorksheets(string[] worksheets)
        {
            TraceMe.Entry((int)TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::SelectWorksheets");
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                foreach (string worksheet in worksheets)
                {
                    worksheetList.Items.Add(worksheet);
                }
                worksheetList.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::SelectWorksheets");
            }
        }

        #endregion
        

        #region Control events

        /// <summary>
        /// Event handler to update worksheet selection
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void worksheetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry((int)TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::worksheetList_SelectedIndexChanged()");
            try
            {
                if (worksheetList.SelectedItems.Count > 0)
                {
                    m_SelectedWorksheet = worksheetList.SelectedItem.ToString();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TraceFlags.ETTraceCategory_Command_Route, "worksheetList_SelectedIndexChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceFlags.ETTraceCategory_Command_Route, "SelectWorksheets::worksheetList_SelectedIndexChanged()");
            }
        }
        #endregion
   
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectWorksheets));
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.worksheetList = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.panel1);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.worksheetList);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // worksheetList
            // 
            resources.ApplyResources(this.worksheetList, "worksheetList");
            this.worksheetList.FormattingEnabled = true;
            this.worksheetList.Name = "worksheetList";
            this.worksheetList.SelectedIndexChanged += new System.EventHandler(this.worksheetList_SelectedIndexChanged);
            // 
            // SelectWorksheets
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectWorksheets";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
