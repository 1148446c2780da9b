using System;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// The handlers the form's designer part and CreateUltraGrids hook up.
    /// </summary>
    public partial class MidaRel
    {
        /// <summary>A study type chosen in the ribbon rebuilds the mappings for it.</summary>
        private void ultraToolbarsManager1_ToolValueChanged(object sender, ToolEventArgs e)
        {
            try
            {
                ComboBoxTool studyType = e.Tool as ComboBoxTool;
                if (e.Tool.Key == "StudyType" && studyType != null && studyType.Value != null)
                {
                    ChangeStudyType(studyType.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraToolbarsManager1_ToolValueChanged", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
        }

        /// <summary>A click only selects a cell; a double click edits it.</summary>
        private void ultraGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            ((UltraGrid)sender).PerformAction(UltraGridAction.EnterEditMode);
        }

        /// <summary>The input columns offered for a row are those of the row's worksheet in the example file.</summary>
        private void ultraGrid_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            try
            {
                if (e.Cell.Column.Key == "InputColumn" && e.Cell.Row.Band.Columns.Exists("Worksheet"))
                {
                    ChangeGridLayoutForWorksheet(e.Cell.Row.Cells["Worksheet"]);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "ultraGrid_BeforeCellListDropDown", ex.Message);
                MessageDisplay.ShowMessage(this, MessageType.Error, ex.Message);
            }
        }

        /// <summary>Cut, Copy and Paste wait for the new selection (the grid's MouseUp enables them).</summary>
        private void ultraGrid_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            foreach (string key in new[] { "Cut", "Copy", "Paste" })
            {
                ultraToolbarsManager1.Tools[key].SharedProps.Enabled = false;
            }
        }
    }
}
