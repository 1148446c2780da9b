using Agilent.MassSpectrometry.GUI.Plot;
 
 
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Calibration curve plot
    /// 
    /// Solid line for drawing curve function, markers for all available points;
    /// </summary>
    public class CurvePlotControl:PlotControlBase
    {
        /// <summary>
        /// Marker data shares the same PlotData instance as the line, so markers always match the
        /// plotted points.
        /// </summary>
        private MarkerData _markerData = new MarkerData();
        public CurvePlotControl()
        {
            _markerData.PlotData = this._plotData;
            this.Name = "CurvePlotControl";

            // Peaks are not filled and markers are drawn, so points appear as circles over the
            // line.
            this.Panes[0, 0].FillPeaks = false;
            this.Panes[0, 0].DrawMarkers = true;
            this.Panes[0, 0].MarkerData = this._markerData;

            this.Panes[0, 0].AxisX.Title.Text = Resource.CalibrationCurvePlot_Axis_X;
            this.Panes[0, 0].AxisY.Title.Text = Resource.CalibrationCurvePlot_Axis_Y;

            this._plotData.LineColor = Color.Blue;

            // Applies the default title style as well as the text.
            this.ChangeTitle(Resource.CalibrationCurvePlot_Title);



        }

        /// <summary>
        /// Change The titles of 2 axises.
        /// </summary>
        /// <param name="titleX"></param>
        /// <param name="titleY"></param>
        public void AxisTitle(string titleX, string titleY)
        {
                this.Panes[0, 0].AxisX.Title.Text = titleX;
                this.Panes[0, 0].AxisY.Title.Text= titleY;
            

        }



    }
}
