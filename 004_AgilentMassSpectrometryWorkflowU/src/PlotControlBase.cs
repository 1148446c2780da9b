/*
 * Base for a plot control with a single pane and a single data series. Points go into one
 * PlotData, which is bound as the pane's line data. Subclasses can also hand the same PlotData to
 * a MarkerData so that each point gets a marker. AddPoint and Clear only change the data;
 * UpdatePlot fits the axes to it and redraws. A DefaultEventManipulator, set up in the
 * constructor, handles the mouse: a left click in the plot area raises OnPlotClicked with data
 * coordinates, and a left double-click on a CurvePlotControl refits the axes.
 */
using Agilent.MassSpectrometry.EventManipulating;
using Agilent.MassSpectrometry.GUI.Plot;
using System;
using System.Collections.Generic;
 
 
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// This is the base class for different plot control. It contains the data to be plotted. It also have the default behavior of hit testing
    /// </summary>
    public class PlotControlBase : PlotControl
    {
        /// <summary>
        /// GetSeriesCount returns this plus one, so the plot data always reports exactly one
        /// series.
        /// </summary>
        protected const int FIXED_SERIES_NUMBER = 0;

        #region plot event

        /// <summary>
        /// Raised from DefaultEventManipulator.OnMouseDown after a left press inside the plot area;
        /// the sender passed to handlers is the manipulator, not the control.
        /// </summary>
        public event OnPlotAreaClicked OnPlotClicked;
        #endregion

      
        #region fields

        #region "  Proterty "
        /// <summary>
        /// When true (the default), UpdatePlot pins the Y axis minimum at 0 instead of placing it
        /// 10% of the span below the lowest point.
        /// </summary>
        public bool IsZeroBaseline
        {
            set { _bZeroBaseline = value; }
            get { return _bZeroBaseline; }
        }

        private bool _bZeroBaseline = true;
        /// <summary>
        /// Bound to pane [0,0] in the constructor and protected, so subclasses can share the same
        /// instance with a MarkerData, as CurvePlotControl does.
        /// </summary>
        protected PlotData _plotData = new PlotData();
        /// <summary>
        /// Event context the control registers with; the manipulator built on it supplies the click
        /// and double-click handling below.
        /// </summary>
        private EventContext _context;
        #endregion

        #endregion

        /// <summary>
        /// The grid is set to one row and one column before Panes[0, 0] is used, so every later
        /// pane access in this class goes to that single pane.
        /// </summary>
        public PlotControlBase()
        {
            this.AnchorColumns = 0;
            this.AnchorRows = 0;
            this.DefaultPlotAreaBackColor = SystemColors.Window;
            this.Dock = DockStyle.Fill;
            this.Location = new Point(0, 24);
            this.NumColumnsPerPage = 1;
            this.NumRowsPerPage = 1;
            this.Panes.ColumnCount = 1;
            this.Panes.RowCount = 1;
            this.TabIndex = 0;

            this.Panes[0, 0].AxisY.Extent = 30;

            
            this.Panes[0, 0].AxisX.Title.Alignment = StringAlignment.Center;
            this.Panes[0, 0].AxisY.Title.Alignment = StringAlignment.Center;

            // Binding the data once means later AddPoint or Clear calls reach the pane without
            // rebinding, though nothing redraws until UpdatePlot or a refresh.
            this.Panes[0, 0].PlotData = this._plotData;

            // The control is registered with the context before the manipulator is created on that
            // context and pushed; the manipulator's overrides turn mouse input into OnPlotClicked
            // and UpdatePlot calls.
            _context = new EventContext();
            _context.RegisterControl(this);
            DefaultEventManipulator manipulator = new DefaultEventManipulator(_context);
            manipulator.Push();


        }


        /// <summary>
        /// Appends to the shared data and invalidates the cached ranges; call UpdatePlot to refit
        /// the axes and redraw.
        /// </summary>
        public virtual void AddPoint(double x, double y)
        {
            _plotData.AddPoint(x, y);
        }

        

        /// <summary>
        /// clear all data
        /// </summary>
        public virtual void Clear()
        {
            // Empties the data; after this the range getters fall back to 0..1 on both axes.
            _plotData.Clear();
            
        }


        /// <summary>
        /// Update the calculation result to plot area.
        /// </summary>
        public virtual void UpdatePlot()
        {
            // The X axis gets a 10% margin of the data span on each side, clamped at 0. For
            // example, X 2..12 (span 10) gives an axis of 1..13, while X 0.5..10.5 gives -0.5,
            // which is clamped to 0. Empty data (0..1) gives an axis of 0..1.1.
            double min, max;

            _plotData.GetXRange(out min, out max);
            this.Panes[0, 0].AxisX.MinValue = min - (max - min) * 0.1;
            this.Panes[0, 0].AxisX.MaxValue = max + (max - min) * 0.1;
            if (this.Panes[0, 0].AxisX.MinValue < 0)
            {
                this.Panes[0, 0].AxisX.MinValue = 0;
            }
            

            // For Y 5..25 the maximum becomes 27, and the minimum becomes 0 if IsZeroBaseline is
            // set or 3 otherwise. With the zero baseline, negative values fall below the axis.
            _plotData.GetYRange(out min, out max);
            if (IsZeroBaseline)
            {
                this.Panes[0, 0].AxisY.MinValue = 0;
            }
            else
            {
                this.Panes[0, 0].AxisY.MinValue = min - (max - min) * 0.1;
            }
            this.Panes[0, 0].AxisY.MaxValue = max + (max - min) * 0.1;

            // Pixels 0 and 10 are converted to data X, and their difference is stored as the data
            // width of 10 pixels. This step must come after the axis ranges are set, because the
            // conversion depends on them.
            Point pt = new Point(0, 0);
            double x;
            double offsetOf1Point, offsetOf10Points;

            this.Panes[0, 0].PointToData(pt, out x, out offsetOf1Point);
            pt.X = 10;
            this.Panes[0, 0].PointToData(pt, out offsetOf10Points, out offsetOf1Point);
            _plotData.OffsetOf10Points = offsetOf10Points - x;

            // Redraws with the new axis ranges.
            this.Refresh();


        }
        /// <summary>
        /// Use the defualt title style to change tile
        /// </summary>
        /// <param name="strTitle"></param>
        public virtual void ChangeTitle(string strTitle)
        {
            // Applies the text with a fixed style: centered, black, 8-point generic sans-serif,
            // underlined. A new Font is created on each call.
            this.Panes[0, 0].Title.Text = strTitle;
            this.Panes[0, 0].Title.Alignment = StringAlignment.Center;
            this.Panes[0, 0].Title.Color = Color.Black;
            this.Panes[0, 0].Title.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Underline);

        }
        #region internal data structure
        /// <summary>
        /// A simple plot data for 2D data array.
        /// 
        /// It shows on Series and Line plot only 
        /// </summary>
        protected  class PlotData : IPlotData
        {
            #region fields
            /// <summary>
            /// Points are stored as single-precision PointF, so the double values passed to
            /// AddPoint lose precision when they are cast.
            /// </summary>
            List<PointF> _dataList = new List<PointF>();
            private double _10PointsOffset = 0;

            public Color LineColor
            {
                get { return _lineColor; }
                set { _lineColor = value; }
            }

            private Color _lineColor = Color.Black;

            /// <summary>
            /// These sentinel values mark the cached ranges as stale; GetXRange and GetYRange
            /// rescan when _minX or _minY equals double.MaxValue. Every change to the data calls
            /// this method.
            /// </summary>
            private void MinMaxDirty()
            {
                _minX = double.MaxValue;
                _maxX = double.MinValue;
                _minY = double.MaxValue;
                _maxY = double.MinValue;
            }



            private double _minX;
            private double _minY;
            private double _maxX;
            private double _maxY;
            #endregion

            public PlotData()
            {
                _dataList = new List<PointF>();
                MinMaxDirty();
            }

            ~PlotData()
            {
                Clear();
            }

            public double OffsetOf10Points
            {
                get { return _10PointsOffset; }
                set { _10PointsOffset = value; }
            }


            /// <summary>
            /// Add one valid point to data
            /// </summary>
            /// <param name="x"> new point X</param>
            /// <param name="y">new point Y</param>
            public void AddPoint(double x, double y)
            {
                _dataList.Add(new PointF((float)x, (float)y));
                MinMaxDirty();
            }

            /// <summary>
            /// Add a array of valid data points
            /// </summary>
            /// <param name="points"></param>
            public void AddSeries(PointF[] points)
            {
                // List.AddRange throws ArgumentNullException if points is null.
                _dataList.AddRange(points);
                MinMaxDirty();
            }

            /// <summary>
            /// Clear all valid data
            /// </summary>
            public void Clear()
            {
                _dataList.Clear();
                MinMaxDirty();
            }

            /// <summary>
            /// Find the Index of a specified X.
            /// 
            /// As we assume the distance between 2 continueous points is 0.0167, so the found point is the one closed enough to the specified X. 
            /// </summary>
            /// <param name="x"></param>
            /// <returns></returns>
            public int FindIndex(double x)
            {
                // Returns the first point in list order whose X is within 0.0167 of x, not the
                // nearest one, or -1 if none matches. For example, with X values 1.00 and 1.01 and
                // x = 1.012, it returns index 0.
                return _dataList.FindIndex(delegate(PointF p) { return Math.Abs(p.X - x) < 0.0167; });
            }

            #region IPlotData Member

            public void GetXRange(out double minX, out double maxX)
            {
                // The scan runs only while the cache is stale. A single point at X = 5 caches
                // 5..5, so UpdatePlot then gets a span of 0 and no margin.
                if (double.MaxValue == _minX)
                {
                    foreach (PointF p in _dataList)
                    {
                        if (_minX > p.X)
                            _minX = p.X;

                        if (_maxX < p.X)
                            _maxX = p.X;
                    }

                    // With an empty list the sentinels survive the loop, so the range falls back
                    // to 0..1.
                    if (double.MaxValue == _minX)
                    {
                        _minX = 0;
                    }

                    if (double.MinValue == _maxX)
                    {
                        _maxX = 1;
                    }
                }
                minX = _minX;
                maxX = _maxX;


            }

            public void GetYRange(out double minY, out double maxY)
            {
                // Same lazy rescan as GetXRange, but on Y; both caches are reset together by
                // MinMaxDirty.
                if (double.MaxValue == _minY)
                {
                    foreach (PointF p in _dataList)
                    {
                        if (_minY > p.Y)
                            _minY = p.Y;

                        if (_maxY < p.Y)
                            _maxY = p.Y;
                    }

                    if (double.MaxValue == _minY)
                    {
                        _minY = 0;
                    }

                    if (double.MinValue == _maxY)
                    {
                        _maxY = 1;
                    }
                }

                minY = _minY;
                maxY = _maxY;



            }

            public int GetSeriesCount()
            {
                return FIXED_SERIES_NUMBER + 1;
            }

            /// <summary>
            /// Every series is always shown.
            /// </summary>
            public bool DisplaySeries(int series)
            {
                return true;
            }

            /// <summary>
            /// The single series is drawn in ticks mode, solid, using LineColor and a width of 0.
            /// </summary>
            public void GetSeriesLineStyle(int series, out PlotModes mode, out Color color, out DashStyle style, out int width)
            {
                mode = PlotModes.ticks;
                color = LineColor;
                style = DashStyle.Solid;
                width = 0;
            }

            /// <summary>
            /// The series index is ignored, and every index reads the same list.
            /// </summary>
            public int GetPointCount(int series)
            {
                return _dataList.Count;
            }

            /// <summary>
            /// A pointIndex outside the list throws ArgumentOutOfRangeException from the list
            /// indexer.
            /// </summary>
            public void GetPoint(int series, int pointIndex, out double x, out double y)
            {
                x = _dataList[pointIndex].X;
                y = _dataList[pointIndex].Y;
            }
            #endregion
        }

        /// <summary>
        /// Internal plot data used to set marker for each plot data
        /// </summary>
        protected class MarkerData : IMarkerData
        {
            /// <summary>
            /// The source of the markers; it must be assigned before the plot asks for markers, or
            /// GetCount and GetMarker throw NullReferenceException.
            /// </summary>
            private PlotData _plotData;
            public PlotData PlotData
            {
                get { return _plotData; }
                set { _plotData = value; }
            }

            #region IMarkerData Member

            public bool DisplayMarker(int index)
            {
                return true;
            }

            public int GetCount()
            {
                // Yields one marker per point of series 0.
                return this.PlotData.GetPointCount(0);

            }

            /// <summary>
            /// The marker takes the position of the point at the same index. Each call builds a new
            /// circle marker with size 3, Color transparent and LineColor green.
            /// </summary>
            public void GetMarker(int index, ref double x, ref double y, ref Marker marker)
            {
                this.PlotData.GetPoint(0, index, out x, out y);
                CircleMarker cm = new CircleMarker();
                cm.Size = 3;
                cm.Color = Color.Transparent;
                cm.LineColor = Color.Green;
                marker = cm;
            }
            #endregion
        }

        #endregion

        #region event handle
        internal class DefaultEventManipulator : DefaultEventManipulatorBase
        {
            public DefaultEventManipulator(EventContext context) :
                base(context)
            {
            }

            /// <summary>
            /// The base handler runs first, and LastButton and LastPoint come from the base class.
            /// A refit happens only when the sender is a CurvePlotControl, so other PlotControlBase
            /// subclasses ignore double-clicks here.
            /// </summary>
            public override void OnDoubleClick(object sender, EventArgs e)
            {
                base.OnDoubleClick(sender, e);

                if (MouseButtons.Left == this.LastButton)
                {
                    CurvePlotControl control = sender as CurvePlotControl;
                    if (control == null)
                    {
                        return;
                    }

                    // A missed hit test (null) or a hit outside the plot area leaves the axes
                    // unchanged.
                    HitTestInfo info = control.HitTest(this.LastPoint);
                    if (info == null)
                    {
                        return;
                    }
                    if (info.Type == HitTestType.PlotArea)
                    {
                        control.UpdatePlot();
                    }
                }
            }

            /// <summary>
            /// This applies to any PlotControlBase: a left press inside the plot area is converted
            /// from pixels to data values through that pane's axes.
            /// </summary>
            public override void OnMouseDown(object sender, MouseEventArgs e)
            {
                base.OnMouseDown(sender, e);

                if (MouseButtons.Left == this.LastButton)
                {
                    PlotControlBase control = sender as PlotControlBase;
                    if (control == null)
                    {
                        return;
                    }

                    HitTestInfo info = control.HitTest(this.LastPoint);
                    if (info == null)
                    {
                        return;
                    }
                    if (info.Type == HitTestType.PlotArea)
                    {
                        double x = info.Pane.AxisX.CoordinateToData(this.LastPoint.X);
                        double y = info.Pane.AxisY.CoordinateToData(this.LastPoint.Y);

                        // The event is raised only when it has subscribers.
                        if (control.OnPlotClicked != null)
                        {
                            control.OnPlotClicked(this, x, y);
                        }
                    }

                }

            }
        }

        #endregion
    }
}
