using System;
using System.Drawing;

using Agilent.MassSpectrometry.GUI.Plot;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// Controls the Plot window (1 axis) and the step plot of Concurrent MRMs
    /// </summary>
    class StepPlotControl : PlotControlBase
    { 
        /// <summary>
        /// The current plot type
        /// </summary>
        private DMRMOptions.PLOTTYPE _plotType;

        /// <summary>
        /// The peak data used for filling the step plot
        /// </summary>
        private PeakData _peakData = new PeakData();

        /// <summary>
        /// Construct a Plot window (1 axis) with a known plot type (concurrent MRMs)
        /// </summary>
        public StepPlotControl()
        {
            Name = "stepPlotControl";
            // The peak data must share this control's PlotData, because peak indices point into
            // its point list.
            _peakData.PlotData = _plotData;
            _peakData.ClearPeak();
            Panes[0, 0].PeakData = _peakData;
            Panes[0, 0].FillPeaks = true;
            //Default to Concurrent MRMs
            ChangeType(DMRMOptions.PLOTTYPE.plotType_Concurrent); 

        }

        /// <summary>
        /// Pull out the blue color when an item is selected
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        public void UpdatePeaks(double x1, double x2)
        {
            _peakData.ClearPeak();

            if ( _plotData.GetPointCount(0) > 1)
            {
                // The first peak spans all points from the first to the last, so the whole curve
                // gets the base fill colour.
                _peakData.AddPeak(0, _plotData.GetPointCount(0) - 1);
            }

            int startIndex = _plotData.FindIndex(x1);
            int endIndex = _plotData.FindIndex(x2);
            // The highlight is added only when both ends match a point within 0.0167; otherwise
            // only the full-range fill remains and the plot is not refreshed here.
            if ( startIndex >= 0 && endIndex >= 0 )
            {
                _peakData.AddPeak(startIndex, endIndex);
                
                Refresh();
            }
        }

        /// <summary>
        /// Change the type of the chart
        /// </summary>
        /// <param name="type"></param>
        public void ChangeType(DMRMOptions.PLOTTYPE type)
        {
            _plotType = type;

            // Y axis titles are indeed the 'long' version
            switch (_plotType)
            {
                case DMRMOptions.PLOTTYPE.plotType_Concurrent: // chart CONCURRENT MRMS
                    {
                        Panes[0, 0].AxisX.Title.Text = Resource.PlotAxis_RetentionTime;
                        Panes[0, 0].AxisY.Title.Text = Resource.plotType_Concurrent;
                        // FillColor is the base fill; the highlight always uses HiFillColor,
                        // whatever the plot type.
                        _peakData.FillColor = Color.Blue;

                        this.ChangeTitle(Resource.TYPE_CONCURRENTMRMS);
                    }
                    break;
                case DMRMOptions.PLOTTYPE.plotType_MRMDwellTime: // MRM DWELL Time
                    {
                        Panes[0, 0].AxisX.Title.Text = Resource.PlotAxis_RetentionTime;
                        Panes[0, 0].AxisY.Title.Text = Resource.plotType_MRMDwellTime;
                        _peakData.FillColor = Color.Green;
                        this.ChangeTitle(Resource.TYPE_MRMDWELLTIME);
                    }
                    break;

                case DMRMOptions.PLOTTYPE.plotType_DwellTime: // DWELL Time
                    {
                        Panes[0, 0].AxisX.Title.Text = Resource.PlotAxis_RetentionTime;
                        Panes[0, 0].AxisY.Title.Text = Resource.plotType_DwellTime;
                        _peakData.FillColor = Color.Cyan;
                        this.ChangeTitle(Resource.TYPE_DWELLTIME);
                    }
                    break;
            }
        }

        /// <summary>
        /// Add one more data point
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public override void AddPoint(double x, double y)
        {
            base.AddPoint(x, y);

            // WORK AROUND OF PEAK IN PLOT-ADD
            if (_plotData.GetPointCount(0) > 1)
            {
                _peakData.ClearPeak();
                _peakData.AddPeak(0, _plotData.GetPointCount(0) - 1);
            }
        }

        /// <see cref="PlotControlBase.Clear()"/>
        public override void Clear()
        {
            base.Clear();

            _peakData.ClearPeak();
        }

        #region Nested classes

        /// <summary>
        /// Holds the peak data (for step plot)
        /// </summary>
        protected class PeakData : IPeakData
        {
            /// <summary>
            /// Date time being formated to "XX.YY" type
            /// </summary>
            const string TIME_FORMAT = "###0.#0";

            /// <summary>
            /// The fill color of the unselected part
            /// </summary>
            public Color FillColor;

            /// <summary>
            /// Holds the plot data
            /// </summary>
            PlotControlBase.PlotData _plotData;
            public PlotControlBase.PlotData PlotData
            {
                get { return _plotData; }
                set { _plotData = value; ClearPeak(); }
            }

            /// <summary>
            /// The highlight part
            /// </summary>
            public Color HiFillColor = Color.DarkViolet;
            /// <summary>
            /// Holds the indices of points
            /// </summary>
            private System.Collections.Generic.List<int> _peaksIndex = new System.Collections.Generic.List<int>();

            #region IPeakData Members

            /// <summary>
            /// Add one more peak to selection (up to one)
            /// </summary>
            /// <param name="x1">Begin of peak</param>
            /// <param name="x2">End of peak</param>
            public void AddPeak(int x1, int x2)
            {
                _peaksIndex.Add(x1);
                _peaksIndex.Add(x2);

                // Sort the indices ascending
                _peaksIndex.Sort();
            }

            /// <summary>
            /// Clear all peaks 
            /// </summary>
            public void ClearPeak()
            {
                _peaksIndex.Clear();
            }

            /// <summary>
            /// Gets a description label for a peak
            /// </summary>
            /// <param name="series"></param>
            /// <param name="peak"></param>
            /// <param name="label"></param>
            /// <param name="color"></param>
            /// <returns></returns>

            public bool DisplayLabel(int series, int peak, ref string label, ref Color color)
            {
                // Only shows on the edge of each currently selected
                if (0 == peak)
                {
                    double x, y;
                    _plotData.GetPoint(series, 0, out x, out y);
                    label = "MRM Start from " + x.ToString(TIME_FORMAT) + " min";
                }

                if (1 == peak)
                {
                    double x, y;
                    _plotData.GetPoint(series, _plotData.GetPointCount(series) - 1, out x, out y);
                    label = "MRM End at " + x.ToString(TIME_FORMAT) + " min";
                }

                color = Color.Red;
                return true;
            }

            public bool DisplayMarker(int series, int peak, ref Marker marker)
            {
                return false;
            }

            /// <summary>
            /// Fill the block (normal or highlight color, by non-zero faked baseline)
            /// </summary>
            /// <param name="series"></param>
            /// <param name="peak">The Xth peak</param>
            /// <param name="startPlotIndex"></param>
            /// <param name="endPlotIndex"></param>
            /// <param name="startBaselineX"></param>
            /// <param name="startBaselineY"></param>
            /// <param name="endBaselineX"></param>
            /// <param name="endBaselineY"></param>
            /// <param name="baselineColor"></param>
            /// <param name="fillColor"></param>
            /// <returns></returns>
            public bool Fill(int series, int peak, ref int startPlotIndex, ref int endPlotIndex, ref double startBaselineX, ref double startBaselineY, ref double endBaselineX, ref double endBaselineY, ref Color baselineColor, ref Color fillColor)
            {
                // Not filled in, as the '_peaksIndex' is never populated until user selected some MRM
                if (_peaksIndex.Count <= peak + 1)
                {
                    return false; 
                }

                // ((_peaksIndex.Count - 1) / 2) peaks in all
                // 2n - current selected peaks
                // 2n+1 - unselected peaks

                startPlotIndex = _peaksIndex[peak];
                endPlotIndex = _peaksIndex[peak + 1];

                double x, y;
                _plotData.GetPoint(series, _peaksIndex[peak], out x, out y);
                startBaselineX = x;
                _plotData.GetPoint(series, _peaksIndex[peak + 1], out x, out y);
                endBaselineX = x;
                startBaselineY = endBaselineY = 0;  // Faked baseline, as full displayed area behaves like a close baseline range.
                
                baselineColor = Color.Black;
                fillColor = FillColor;
                // With the sorted indices, odd segments fall inside the selected window and get
                // the highlight colour.
                if ((peak % 2) > 0)
                {
                    fillColor = HiFillColor;
                }
                // Alpha 64 of 255 keeps the fill see-through, so the line stays visible.
                fillColor = Color.FromArgb(64, fillColor); // 25% transparency
                return true;
            }

            public void GetPeak(int series, int peak, out double x, out double y)
            {
                // All peaks share the same baseline
                _plotData.GetPoint(series, _peaksIndex[peak], out x, out y);
                // The peak position is shifted left by the width of ten pixels computed in
                // UpdatePlot.
                x = x - _plotData.OffsetOf10Points;
                y = 0;
            }

            /// <summary>
            /// Get the total number 
            /// </summary>
            /// <param name="series"></param>
            /// <returns></returns>
            public int GetPeakCount(int series)
            {
                if (_peaksIndex.Count > 1)
                {
                    // N sorted boundaries form N-1 segments; with fewer than two there are none.
                    return _peaksIndex.Count - 1;
                }
                return 0;
            }

            #endregion
        }
        #endregion Nested classes
    }
}
