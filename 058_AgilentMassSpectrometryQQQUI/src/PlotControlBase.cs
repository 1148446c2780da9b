using System;
using System.Collections.Generic;
using System.Drawing;
using Agilent.MassSpectrometry.GUI.Plot;
using Agilent.MassSpectrometry.EventManipulating;
using Agilent.MassSpectrometry.EventManipulating.Model;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// The base class for all plot controls. Default properties defined.
    /// </summary>
    class PlotControlBase : PlotControl
    {

        protected const int FIXED_SERIES_NUMBER = 0;

        #region Events

        public event OnPlotAreaClicked OnPlotClicked;

        #endregion Events

        #region Properties

        /// <summary>
        /// The lowest y axis value will be set to 0 if true.
        /// </summary>
        public Boolean IsZeroBaseline
        {
            get { return _bZeroBaseline;  }
            set { _bZeroBaseline = value;  }
        }

        #endregion Properties

        #region Member declaration

        private bool _bZeroBaseline = true;

        private EventContext _context;

        protected PlotData _plotData = new PlotData();
        #endregion Member declaration

        #region Constructors

        /// <summary>
        /// Constructor for class <see cref="PlotControlBase"/>
        /// </summary>
        public PlotControlBase()
        {
            AnchorColumns = 0;
            AnchorRows = 0;
            DefaultPlotAreaBackColor = SystemColors.Window;
            Dock = DockStyle.Fill;
            Location = new Point(0, 24);
            NumColumnsPerPage = 1;
            NumRowsPerPage = 1;
            Panes.ColumnCount = 1;
            Panes.RowCount = 1;
            TabIndex = 0;
            
            Panes[0, 0].AxisY.Extent = 30;
            // 'Title' of X and Y axis should be alignment center
            Panes[0, 0].AxisX.Title.Alignment = StringAlignment.Center;
            Panes[0, 0].AxisY.Title.Alignment = StringAlignment.Center;
            Panes[0, 0].PlotData = _plotData;

            // Bypass all kinds of Events (mouse drag, wheel, move)
            _context = new EventContext();
            // The event context must be registered with this control before the manipulator is
            // pushed, because the manipulator is built on that context.
            _context.RegisterControl(this);
            DefaultEventManipulator defaultEventManipulator = new DefaultEventManipulator(_context);
            // Pushing the manipulator replaces the default mouse and key handling, so drag, wheel
            // and move no longer zoom or pan the plot.
            defaultEventManipulator.Push();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Add one data point
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public virtual void AddPoint(double x, double y)
        {
            _plotData.AddPoint(x, y);
        }

        /// <summary>
        /// Clear all data points
        /// </summary>
        public virtual void Clear()
        {
            _plotData.Clear();
        }

        /// <summary>
        /// Refresh the control
        /// </summary>
        public virtual void UpdatePlot()
        {
            double min, max;

            // Set data X range +/-10% to zoom in
            _plotData.GetXRange(out min, out max);
            // The X axis is padded by a tenth of the data span on each side; points 2..12 give an
            // axis of 1..13. With one point or equal X values the span is zero and the axis
            // collapses to that single value.
            Panes[0, 0].AxisX.MinValue = min - (max - min) * 0.1;
            Panes[0, 0].AxisX.MaxValue = max + (max - min) * 0.1;
            
            // Making sure that the X axis starts no lower than zero
            if (Panes[0, 0].AxisX.MinValue < 0)
            {
                // The left padding is clipped at zero, so data starting at 0.5 over a span of 10
                // starts the axis at 0, not at -0.5.
                Panes[0, 0].AxisX.MinValue = 0;
            }

            // Set data Y range +/-10% to zoom in, with the lowest Y part set to **0** if bZeroBaseline is true
            _plotData.GetYRange(out min, out max);
            if (IsZeroBaseline)
            {
                // With a zero baseline only the top is padded; the bottom stays at 0 even when
                // every Y value is negative.
                Panes[0, 0].AxisY.MinValue = 0;
            }
            else
            {
                Panes[0, 0].AxisY.MinValue = min - (max - min) * 0.1;
            }

            // Top padding follows the same 10% rule as X: Y values 0..20 give an axis maximum of
            // 22.
            Panes[0, 0].AxisY.MaxValue = max + (max - min) * 0.1;

            // Calculate the offset of 10 point width - will be used for Grey100 select.
            Point originPoint = new Point(0, 0);
            double x0, x1, y;
            // Maps pixel 0 and pixel 10 to data X so that the difference is the data width of ten
            // pixels; this must run after the axis range is set, because the mapping depends on
            // it.
            Panes[0, 0].PointToData(originPoint, out x0, out y);
            originPoint.X = 10; // 10 pixels, the appropriate width
            Panes[0, 0].PointToData(originPoint, out x1, out y);
            // The result is read by the peak data to shift peak positions left, so it is stale
            // until the next UpdatePlot after the axis or the control size changes.
            _plotData.OffsetOf10Points = x1 - x0;
            
            // Will call's base's Refresh()
            Refresh();
        }

        public virtual void ChangeTitle(string strTitle)
        {
            Panes[0, 0].Title.Text = strTitle;
            Panes[0, 0].Title.Alignment = StringAlignment.Center;
            Panes[0, 0].Title.Color = Color.Black;
            Panes[0, 0].Title.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Underline);
        }

        #endregion Methods

        #region Nested classes

        /// <summary>
        /// Event manger for mouse down, move, up, wheel, arrow key down, etc.
        /// </summary>
        internal class DefaultEventManipulator : DefaultEventManipulatorBase
        {
            /// <summary>
            /// Construct a event manager
            /// </summary>
            /// <param name="context">Controller context</param>
            public DefaultEventManipulator(EventContext context)
                : base((IEventContext)context)
            {
            }

            public override void OnMouseDown(object sender, MouseEventArgs e)
            {
                // The base handler runs first because LastButton and LastPoint are read after it.
                base.OnMouseDown(sender, e);

                // Left button click, notify the worksheet
                if (MouseButtons.Left == LastButton)
                {
                    // Clicks from anything that is not a PlotControlBase are ignored.
                    PlotControlBase plotControl = sender as PlotControlBase;
                    if (null == plotControl)
                    {
                        return;
                    }

                    HitTestInfo testInfo = plotControl.HitTest(LastPoint);
                    if (null == testInfo)
                    {
                        return;
                    }

                    // If plot is clicked, notify handles
                    if (HitTestType.PlotArea == testInfo.Type)
                    {
                        // Pixel positions are turned into data values using the pane that was hit,
                        // so the host gets retention time and Y in axis units.
                        double x = testInfo.Pane.AxisX.CoordinateToData(LastPoint.X);
                        double y = testInfo.Pane.AxisY.CoordinateToData(LastPoint.Y);

                        if (null != plotControl.OnPlotClicked)
                        {
                            // The manipulator, not the control, is passed as the sender.
                            plotControl.OnPlotClicked(this, x, y);
                        }
                    }
                }
            }
        }

        protected class MarkerData : IMarkerData
        {
            PlotData _plotData;
            public PlotData PlotData
            {
                get { return _plotData; }
                set { _plotData = value; }
            }

            #region IMarkerData Members

            public bool DisplayMarker(int index)
            {
                return true;
            }

            public int GetCount()
            {
                // Markers always read series 0, the only series PlotData holds.
                return PlotData.GetPointCount(0);
            }

            public void GetMarker(int index, ref double x, ref double y, ref Marker marker)
            {
                PlotData.GetPoint(0, index, out x, out y);
                
                CircleMarker heScircleMarker = new CircleMarker();

                heScircleMarker.Size = 3;
                // The transparent fill with a green outline draws each point as a hollow circle
                // three units wide.
                heScircleMarker.Color = Color.Transparent;
                heScircleMarker.LineColor = Color.Green;
                marker = heScircleMarker;
            }

            #endregion
        }

        protected class PlotData : IPlotData
        {
            #region IPlotData member variables

            /// <summary>
            /// Holds data points
            /// </summary>
            private List<PointF> _dataList = new List<PointF>();

            /// <summary>
            /// Resets the cached boundary values so they are recalculated
            /// </summary>
            private void MinMaxDirty()
            {
                // The sentinel values mark the cached ranges as stale; GetXRange and GetYRange
                // only rescan while the minimum still equals double.MaxValue.
                _minX = double.MaxValue;
                _maxX = double.MinValue;
                _minY = double.MaxValue;
                _maxY = double.MinValue;
            }

            /// <summary>
            /// The offset of a ten point width range (the data series have CONTINUOUS points)
            /// </summary>
            private double _10PointsOffset;
            #endregion

            public Color LineColor
            {
                get { return _lineColor; }
                set { _lineColor = value; }
            }

            #region PlotControl functions

            /// <summary>
            /// Construct a <see cref="PlotData"/>
            /// </summary>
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
            /// Add a new point to the end of this series
            /// </summary>
            /// <param name="x">X value of this point</param>
            /// <param name="y">Y value of this point</param>
            public void AddPoint(double x, double y)
            {
                // Points are stored as float, so X and Y lose precision beyond about seven
                // significant digits.
                _dataList.Add(new PointF((float)x, (float)y));
                MinMaxDirty();
            }

            /// <summary>
            /// Add a series of points to the end of this series
            /// </summary>
            /// <param name="points">Collection of points to be added</param>
            public void AddSeries(PointF[] points)
            {
                _dataList.AddRange(points);
                MinMaxDirty();
            }

            /// <summary>
            /// Remove all points from this series
            /// </summary>
            public void Clear()
            {
                _dataList.Clear();
                MinMaxDirty();
            }

            /// <summary>
            /// Find a point index by the X value (now hard coded, precision of 0.0167)
            /// </summary>
            /// <param name="x">(Retention time) to be found</param>
            /// <returns>Index to the point found. -1 if none found.</returns>
            public int FindIndex(double x)
            {
                // Returns the first point whose X lies within 0.0167 of the given value, or -1;
                // when points are closer together than that, an earlier neighbour can match.
                return _dataList.FindIndex( p => Math.Abs(p.X - x) < 0.0167);
            }

            private double _minX;
            private double _minY;
            private double _maxX;
            private double _maxY;
            
            /// <summary>
            /// Determines the the X range of this data series.
            /// </summary>
            /// <param name="minX">Minimum x value</param>
            /// <param name="maxX">Maximum x value</param>
            public void GetXRange(out double minX, out double maxX)
            {
                if (double.MaxValue == _minX)
                {
                    foreach (PointF p in _dataList)
                    {
                        // Both bounds are found in one pass; the result is cached until the next
                        // add or clear.
                        if (_minX > p.X) _minX = p.X;
                        if (_maxX < p.X) _maxX = p.X;
                    }
                    // An empty list gives the default range 0..1 instead of the sentinel values.
                    if (double.MaxValue == _minX) _minX = 0;
                    if (double.MinValue == _maxX) _maxX = 1;
                }
                minX = _minX;
                maxX = _maxX;
            }

            /// <summary>
            /// Determines the the Y range of this data series.
            /// </summary>
            /// <param name="minY">Minimum y value</param>
            /// <param name="maxY">Maximum y value</param>
            public void GetYRange(out double minY, out double maxY)
            {
                if (double.MaxValue == _minY)
                {
                    foreach (PointF p in _dataList)
                    {
                        if (_minY > p.Y) _minY = p.Y;
                        if (_maxY < p.Y) _maxY = p.Y;
                    }
                    if (double.MaxValue == _minY) _minY = 0;
                    if (double.MinValue == _maxY) _maxY = 1;
                }
                minY = _minY;
                maxY = _maxY;
            }

            /// <summary>
            /// Gets the number of series
            /// </summary>
            /// <returns>The number of series</returns>
            public int GetSeriesCount()
            {
                return 1; // Always the ONLY one series
            }

            /// <summary>
            /// Determine if the given series is to be drawn
            /// </summary>
            /// <param name="series">Series number</param>
            /// <returns>True to draw, false otherwise</returns>
            public Boolean DisplaySeries(int series)
            {
                return true;
            }
            /// <summary>
            /// Obtains the line style for a given series
            /// </summary>
            /// <param name="series">Series number</param>
            /// <param name="mode">Controls if there should be a line or have only discrete points</param>
            /// <param name="color">Line color</param>
            /// <param name="style">Line dash style</param>
            /// <param name="width">Line thickness in pixels</param>
            public void GetSeriesLineStyle(int series, out PlotModes mode, 
                out Color color, out DashStyle style, out int width)
            {
                // Line mode is needed so the points are joined into the step outline.
                mode = PlotModes.Line; // Shall not be None or other values!
                color = LineColor;
                style = DashStyle.Solid;
                // Width 0 draws the thinnest line.
                width = 0; // Thin process line
            }
            /// <summary>
            /// Get the number of points in a given series
            /// </summary>
            /// <param name="series">Series number</param>
            /// <returns>The number of points</returns>
            public int GetPointCount(int series)
            {
                return _dataList.Count;
            }

            /// <summary>
            /// Gets a point (X-Y) coordinate in a given series by index
            /// </summary>
            /// <param name="series">Series number</param>
            /// <param name="pointIndex">Point index</param>
            /// <param name="x">X-coordinate value</param>
            /// <param name="y">Y-coordinate value</param>
            public void GetPoint(int series, int pointIndex, out double x, out double y)
            {
                // Only pointIndex is checked, by the list; the series argument is ignored.
                x = _dataList[pointIndex].X;
                y = _dataList[pointIndex].Y;
            }
            #endregion

            #region Members

            /// <summary>
            /// Line color
            /// </summary>
            Color _lineColor = Color.Black; 
            #endregion Members
        }

        #endregion Nested classes
    }
}
