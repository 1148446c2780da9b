/*
 * A WinForms user control for retention-time calibrations: a history grid lists calibrations, a
 * second grid lists the points of the selected one, and a plot charts them. Both grids bind to
 * default views of one DataSet that the constructor creates. Selecting a history row filters the
 * point grid to that calibration and redraws the plot. Editing a point keeps its drift and actual
 * RT consistent, then redraws. Loading, saving and deleting calibrations all go through the same
 * DataSet.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry.GUI.Compounds;
using Agilent.MassSpectrometry.GUI.Data;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class CalibrationCurveControl : UserControl
    {
        #region Private Properties

        private DataSet dataSet;
		private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid_CalibrationCurve;
        private System.Windows.Forms.SplitContainer splitContainer_Top;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid_CalibrationHistory;
        private System.Windows.Forms.SplitContainer splitContainer_Middle;
        private CurvePlotControl curvePlotControl;
        private CheckBox checkBox_RTdrift;

        #endregion


        #region Private Functions

        /// <summary>
        /// Returns early when no history row is active, leaving the plot as it was. The x value is
        /// always expectedRT. The y value is driftRT when the checkbox is checked and actualRT
        /// otherwise, and the axis title changes to match.
        /// </summary>
        private void UpdatePlot()
        {
            if (ultraGrid_CalibrationHistory.ActiveRow == null)
                return;

            int calibrationID = (int)ultraGrid_CalibrationHistory.ActiveRow.Cells["id"].Value;
            // Filtering the default view changes which rows the bound point grid shows, not just
            // what is plotted.
            dataSet.DMRMCalibrationCurve.DefaultView.RowFilter = DataSet.CalibrationIDFilter(calibrationID);

            curvePlotControl.Clear();
            if (checkBox_RTdrift.Checked)
                curvePlotControl.AxisTitle(Resource.CalibrationCurvePlot_Axis_X, Resource.CalibrationCurvePlot_Axis_Y_1);
            else
                curvePlotControl.AxisTitle(Resource.CalibrationCurvePlot_Axis_X, Resource.CalibrationCurvePlot_Axis_Y);

            // The plot builds its own filtered, ascending-sorted row array, so sorting by a grid
            // header does not change the order of the plotted points.
            DataSet.DMRMCalibrationCurveRow[] rows = (DataSet.DMRMCalibrationCurveRow[])dataSet.DMRMCalibrationCurve.Select(
                       DataSet.CalibrationIDFilter(calibrationID), DataSet.SortCalibrationCurve(DataSet.SortDirection.ASC));


            foreach (DataSet.DMRMCalibrationCurveRow row in rows)
            {

                if (checkBox_RTdrift.Checked)
                    curvePlotControl.AddPoint(row.expectedRT, row.driftRT);
                else
                    curvePlotControl.AddPoint(row.expectedRT, row.actualRT);
            }

            curvePlotControl.UpdatePlot();            
        }


        #endregion


        #region Public Interface

        public CalibrationCurveControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Created after InitializeComponent, because the grids must exist before their
            // DataSource can be set.
            dataSet = new DataSet();
            ultraGrid_CalibrationCurve.DataSource = dataSet.DMRMCalibrationCurve.DefaultView;
            ultraGrid_CalibrationHistory.DataSource = dataSet.DMRMCalibrationCurveHistory.DefaultView;
            // Overrides the designer's value of true, because this runs after InitializeComponent.
            curvePlotControl.IsZeroBaseline = false;
        }

        public void LoadCalibrationFile()
        {
            dataSet.LoadCalibrationFile();
        }

        public void SaveCalibrationFile()
        {
            // The file is written only when the user answers Yes.
            if (MessageBox.Show(this, Resource.Warning_SaveCalibrationFile, 
                                Resource.CalibrationCurvePlot_Title, MessageBoxButtons.YesNo, 
                                MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                dataSet.SaveCalibrationFile();
        }

        #endregion


        #region Event Handlers

        private void ultraGrid_CalibrationHistory_AfterRowActivate(object sender, EventArgs e)
        {
            UpdatePlot();
        }

        private void ultraGrid_CalibrationHistory_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // Suppresses the grid's own prompt so that a single custom message can list each
            // selected calibration's time and method name.
            e.DisplayPromptMsg = false;

            string msg = Resource.CalibrationCurve_Delete;
            msg += Environment.NewLine + Environment.NewLine;

            foreach (UltraGridRow row in e.Rows)
            {
                msg += row.Cells["dateTime"].Value + " " + row.Cells["methodName"].Value;
                msg += Environment.NewLine;
            }

            msg += Environment.NewLine;
            msg += Resource.CalibrationCurve_Delete1;

            DialogResult result = MessageBox.Show(msg, Resource.CalibrationCurve_Delete_Title, 
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Answering No cancels the whole deletion. Otherwise each selected calibration is also
            // removed from the DataSet by its id.
            if (DialogResult.No == result)
            {
                e.Cancel = true;
                return;
            }


            foreach (UltraGridRow row in e.Rows)
            {
                int calibrationID = (int)row.Cells["id"].Value;
                dataSet.DeleteCalibrationCurve(calibrationID);
            }
        }

        private void ultraGrid_CalibrationCurve_AfterCellUpdate(object sender, CellEventArgs e)
        {
            CellEventHandler CellEventHandle = new CellEventHandler(ultraGrid_CalibrationCurve_AfterCellUpdate);
            // Writing the other cell below raises AfterCellUpdate again. Detaching first stops
            // this handler from re-entering itself. A new delegate for the same method and
            // instance compares equal, so this removes the designer's subscription.
            this.ultraGrid_CalibrationCurve.AfterCellUpdate -= CellEventHandle;

            // For example, with expectedRT 5.0, setting driftRT to 0.2 makes actualRT 5.2. An edit
            // to any other column recomputes drift instead: actualRT 5.3 gives a driftRT of 0.3.
            if (e.Cell.Column.Key == "driftRT")
            {
                e.Cell.Row.Cells["actualRT"].Value = (double)e.Cell.Row.Cells["expectedRT"].Value + (double)e.Cell.Value;
            }
            else
            {
                e.Cell.Row.Cells["driftRT"].Value = (double)e.Cell.Row.Cells["actualRT"].Value - (double)e.Cell.Row.Cells["expectedRT"].Value;
            }

            // Reattached before redrawing, so later edits are handled again.
            this.ultraGrid_CalibrationCurve.AfterCellUpdate += CellEventHandle;

            UpdatePlot();
        }

        private void checkBox_RTdrift_CheckedChanged(object sender, EventArgs e)
        {
            // Switches the plotted series and axis title between drift and actual RT.
            UpdatePlot();
        }


        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only when disposing is true.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DMRMCalibrationCurve", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("calibrationID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("expectedRT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("actualRT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("compoundName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("driftRT");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DMRMCalibrationCurveHistory", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dateTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("methodName", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraGrid_CalibrationCurve = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.splitContainer_Top = new System.Windows.Forms.SplitContainer();
            this.ultraGrid_CalibrationHistory = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.splitContainer_Middle = new System.Windows.Forms.SplitContainer();
            this.checkBox_RTdrift = new System.Windows.Forms.CheckBox();
            this.curvePlotControl = new CurvePlotControl();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid_CalibrationCurve)).BeginInit();
            this.splitContainer_Top.Panel1.SuspendLayout();
            this.splitContainer_Top.Panel2.SuspendLayout();
            this.splitContainer_Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid_CalibrationHistory)).BeginInit();
            this.splitContainer_Middle.Panel1.SuspendLayout();
            this.splitContainer_Middle.Panel2.SuspendLayout();
            this.splitContainer_Middle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.curvePlotControl)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGridBand1
            // 
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn9.Header.Caption = "Expected RT";
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn9.Width = 75;
            ultraGridColumn10.Header.Caption = "Actual RT";
            ultraGridColumn10.Header.VisiblePosition = 3;
            ultraGridColumn10.Width = 70;
            ultraGridColumn11.Header.Caption = "Compound Name";
            ultraGridColumn11.Header.VisiblePosition = 1;
            ultraGridColumn16.Header.Caption = "RT Drift";
            ultraGridColumn16.Header.VisiblePosition = 4;
            ultraGridColumn16.Width = 70;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn16});
            this.ultraGrid_CalibrationCurve.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance2.FontData.BoldAsString = "True";
            appearance2.FontData.UnderlineAsString = "True";
            this.ultraGrid_CalibrationCurve.DisplayLayout.CaptionAppearance = appearance2;
            this.ultraGrid_CalibrationCurve.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGrid_CalibrationCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid_CalibrationCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid_CalibrationCurve.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid_CalibrationCurve.Name = "ultraGrid_CalibrationCurve";
            this.ultraGrid_CalibrationCurve.Size = new System.Drawing.Size(365, 276);
            this.ultraGrid_CalibrationCurve.TabIndex = 0;
            this.ultraGrid_CalibrationCurve.Text = "Retention Time Calibration Data";
            this.ultraGrid_CalibrationCurve.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid_CalibrationCurve_AfterCellUpdate);
            // 
            // splitContainer_Top
            // 
            this.splitContainer_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Top.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer_Top.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Top.Name = "splitContainer_Top";
            this.splitContainer_Top.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer_Top.Panel1
            // 
            this.splitContainer_Top.Panel1.Controls.Add(this.ultraGrid_CalibrationHistory);
            // 
            // splitContainer_Top.Panel2
            // 
            this.splitContainer_Top.Panel2.Controls.Add(this.splitContainer_Middle);
            this.splitContainer_Top.Size = new System.Drawing.Size(642, 391);
            this.splitContainer_Top.SplitterDistance = 111;
            this.splitContainer_Top.TabIndex = 2;
            // 
            // ultraGridBand15
            // 
            ultraGridColumn17.Header.VisiblePosition = 0;
            ultraGridColumn17.Hidden = true;
            ultraGridColumn18.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn18.Format = "MM/dd/yyyy HH:mm:ss";
            ultraGridColumn18.Header.Caption = "Calibration Time";
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridColumn19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn19.Header.Caption = "Method Name";
            ultraGridColumn19.Header.VisiblePosition = 2;
            ultraGridColumn19.Width = 300;
            ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19});
            this.ultraGrid_CalibrationHistory.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.UnderlineAsString = "True";
            this.ultraGrid_CalibrationHistory.DisplayLayout.CaptionAppearance = appearance3;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid_CalibrationHistory.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGrid_CalibrationHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid_CalibrationHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid_CalibrationHistory.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid_CalibrationHistory.Name = "ultraGrid_CalibrationHistory";
            this.ultraGrid_CalibrationHistory.Size = new System.Drawing.Size(642, 111);
            this.ultraGrid_CalibrationHistory.TabIndex = 0;
            this.ultraGrid_CalibrationHistory.Text = "Calibration History";
            this.ultraGrid_CalibrationHistory.AfterRowActivate += new System.EventHandler(this.ultraGrid_CalibrationHistory_AfterRowActivate);
            this.ultraGrid_CalibrationHistory.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.ultraGrid_CalibrationHistory_BeforeRowsDeleted);
            // 
            // splitContainer_Middle
            // 
            this.splitContainer_Middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Middle.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer_Middle.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Middle.Name = "splitContainer_Middle";
            // 
            // splitContainer_Middle.Panel1
            // 
            this.splitContainer_Middle.Panel1.Controls.Add(this.ultraGrid_CalibrationCurve);
            this.splitContainer_Middle.Panel1MinSize = 210;
            // 
            // splitContainer_Middle.Panel2
            // 
            this.splitContainer_Middle.Panel2.Controls.Add(this.checkBox_RTdrift);
            this.splitContainer_Middle.Panel2.Controls.Add(this.curvePlotControl);
            this.splitContainer_Middle.Size = new System.Drawing.Size(642, 276);
            this.splitContainer_Middle.SplitterDistance = 365;
            this.splitContainer_Middle.TabIndex = 0;
            // 
            // checkBox_RTdrift
            // 
            this.checkBox_RTdrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_RTdrift.AutoSize = true;
            this.checkBox_RTdrift.Location = new System.Drawing.Point(3, 256);
            this.checkBox_RTdrift.Name = "checkBox_RTdrift";
            this.checkBox_RTdrift.Size = new System.Drawing.Size(139, 17);
            this.checkBox_RTdrift.TabIndex = 1;
            this.checkBox_RTdrift.Text = "Show retention time drift";
            this.checkBox_RTdrift.UseVisualStyleBackColor = true;
            this.checkBox_RTdrift.CheckedChanged += new System.EventHandler(this.checkBox_RTdrift_CheckedChanged);
            // 
            // curvePlotControl
            // 
            this.curvePlotControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.curvePlotControl.IsZeroBaseline = true;
            this.curvePlotControl.Location = new System.Drawing.Point(0, 0);
            this.curvePlotControl.Name = "curvePlotControl";
            this.curvePlotControl.NumColumnsPerPage = ((short)(1));
            this.curvePlotControl.NumRowsPerPage = ((short)(1));
            this.curvePlotControl.Size = new System.Drawing.Size(273, 250);
            this.curvePlotControl.TabIndex = 0;
            this.curvePlotControl.Text = "curvePlotControl1";
            // 
            // CalibrationCurveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer_Top);
            this.Name = "CalibrationCurveControl";
            this.Size = new System.Drawing.Size(642, 391);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid_CalibrationCurve)).EndInit();
            this.splitContainer_Top.Panel1.ResumeLayout(false);
            this.splitContainer_Top.Panel2.ResumeLayout(false);
            this.splitContainer_Top.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid_CalibrationHistory)).EndInit();
            this.splitContainer_Middle.Panel1.ResumeLayout(false);
            this.splitContainer_Middle.Panel2.ResumeLayout(false);
            this.splitContainer_Middle.Panel2.PerformLayout();
            this.splitContainer_Middle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.curvePlotControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
