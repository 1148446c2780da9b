using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.GUI.Plot;
using System.Drawing;
using Agilent.MassSpectrometry.LCMSAcquisition;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary> This class is an adaptor of IPlotData interface for the initial instrument intensity plot.
    /// </summary>
    public class IBPPlotData : IPlotData, IPlotDataAxisAssoc, IDisposable
    {
        /// <summary>
        /// Palette for series added by file. AddFile picks entry Count % Length, so the eleventh
        /// file reuses Black, the twelfth Red, and so on. AddSeries ignores this table and uses the
        /// caller's color.
        /// </summary>
        internal static Color[] m_colors = new Color[]{Color.Black,
            Color.Red, Color.Green, Color.Blue, Color.DarkBlue,
            Color.DarkGreen, Color.DarkRed, Color.Cyan, Color.Orange, Color.Magenta};
        /// <summary>
        /// Series are kept in insertion order; the chart's zero-based series index is the position
        /// in this list.
        /// </summary>
        List<Plot> m_plotList;

        /// <summary> Default constructor.
        /// </summary>
        public IBPPlotData()
        {
            m_plotList = new List<Plot>();
        }
        /// <summary> Deconstructor.
        /// </summary>
        ~IBPPlotData()
        {
            Dispose(false);
        }
        /// <summary> Implements IDispose interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary> Implements IDispose interface.
        /// </summary>
        /// <param name="disposing">TRUE if it is not called in the deconstructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path does nothing, so Plot objects are released only through an
            // explicit Dispose call.
            if (disposing == true)
            {
                if (m_plotList != null)
                {
                    foreach (Plot p in m_plotList)	// loop through the plot list to destroy all plots.
                    {
                        p.Dispose();
                    }
                    m_plotList.Clear();
                    // After disposal the list is null, so any later Add, range or point call on
                    // this object throws NullReferenceException.
                    m_plotList = null;
                }
            }
        }

        /// <summary> Adds a plot series read from a file.
        /// </summary>
        /// <param name="filename">Plot data file.</param>
        public void AddFile(string filename)
        {
            const string FXN = "IBPPlotData.AddFile";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                // The color is picked from the count before this plot is added, so the first file
                // gets Black and the second Red.
                Plot p = new Plot(m_colors[m_plotList.Count % m_colors.Length]);
                // The plot is added only after the whole file has been read, so a bad file leaves
                // the series list unchanged.
                p.ReadFile(filename);
                m_plotList.Add(p);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        /// <summary> Adds a plot series.
        /// </summary>
        /// <param name="color">Graph color.</param>
        /// <param name="points">Array of points.</param>
        public void AddSeries(Color color, PointF[] points)
        {
            const string FXN = "IBPPlotData.AddSeries";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                // The Plot constructor copies the array into its own list, so later changes to the
                // caller's array do not show in the chart.
                Plot p = new Plot(color, points);
                m_plotList.Add(p);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }

        #region IPlotData Members

        /// <summary> Gets the plot range of x-axis.
        /// </summary>
        /// <param name="minX">Minimum value of x.</param>
        /// <param name="maxX">Maximum value of x.</param>
        public void GetXRange(out double minX, out double maxX)
        {
            const string FXN = "IBPPlotData.GetXRange";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                // Starts from the extreme values so that the first plot always replaces them. If
                // no plot moves them, the checks after the loop apply a default.
                minX = double.MaxValue;
                maxX = double.MinValue;
                foreach (Plot p in m_plotList)	// loop through the plot list to find the proper minimum and maximum x
                {
                    if (minX > p.MinX)
                        minX = p.MinX;
                    if (maxX < p.MaxX)
                        maxX = p.MaxX;
                }
                // With no series, the axis falls back to 0..1 rather than MaxValue..MinValue. A
                // single value is kept as it is, so minX may equal maxX.
                if (double.MaxValue == minX)
                    minX = 0;
                if (double.MinValue == maxX)
                    maxX = 1;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        /// <summary> Gets the plot range of y-axis.
        /// </summary>
        /// <param name="minY">Minimum value of y.</param>
        /// <param name="maxY">Maximum value of Y.</param>
        public void GetYRange(out double minY, out double maxY)
        {
            const string FXN = "IBPPlotData.GetYRange";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                // Uses the same seeding and 0..1 fallback as GetXRange, applied to the y-axis.
                minY = double.MaxValue;
                maxY = double.MinValue;
                foreach (Plot p in m_plotList)	// loop through the plot list to find the proper minimum and maximum y
                {
                    if (minY > p.MinY)
                        minY = p.MinY;
                    if (maxY < p.MaxY)
                        maxY = p.MaxY;
                }
                if (double.MaxValue == minY)
                    minY = 0;
                if (double.MinValue == maxY)
                    maxY = 1;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        public int GetSeriesCount()
        {
            const string FXN = "IBPPlotData.GetSeriesCount";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try { return m_plotList.Count; }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        /// <summary>
        /// Every series is always shown; there is no per-series hide flag.
        /// </summary>
        public bool DisplaySeries(int series) { return true; }
        /// <summary>
        /// All series are drawn as solid lines; only the color differs from one series to the next.
        /// </summary>
        public void GetSeriesLineStyle(int series,
                                        out PlotModes mode, out Color color,
                                        out System.Drawing.Drawing2D.DashStyle style, out int width)
        {
            const string FXN = "IBPPlotData.GetSeriesLineStyle";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                mode = PlotModes.Lines;
                color = m_plotList[series].Color;
                style = System.Drawing.Drawing2D.DashStyle.Solid;
                // A width of zero is passed to the chart as it is; it is not replaced with a
                // default here.
                width = 0;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        public int GetPointCount(int series)
        {
            const string FXN = "IBPPlotData.GetPointCount";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            // An out-of-range series index throws ArgumentOutOfRangeException from the list, which
            // is traced and rethrown.
            try { return m_plotList[series].Count; }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        /// <summary> Gets the point corresponds to the series and pointindex.
        /// </summary>
        /// <param name="series">Zero based series index.</param>
        /// <param name="pointIndex">Zero based point index.</param>
        /// <param name="x">X value of the corresponding point.</param>
        /// <param name="y">Y value of the corresponding point.</param>
        public void GetPoint(int series, int pointIndex, out double x, out double y)
        {
            const string FXN = "IBPPlotData.GetPoint";
            TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try { m_plotList[series].GetPoint(pointIndex, out x, out y); }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
            }
        }

        #endregion

        #region IPlotDataAssoc Members

        /// <summary>
        /// All series are plotted against the primary y-axis.
        /// </summary>
        bool IPlotDataAxisAssoc.IsSecondaryY(int series) { return false; }

        #endregion

        /// <summary> This is a class for handling a plot data series.
        /// </summary>
        /// <remarks>  It holds a list of point and handles reading data file too.</remarks>
        class Plot : IDisposable
        {
            List<PointF> m_plot;	// list of points of the plot
            Color m_color;		// line color
            float m_minX;
            float m_maxX;
            float m_minY;
            float m_maxY;

            /// <summary> Default constructor.
            /// </summary>
            /// <param name="color">Line color.</param>
            internal Plot(Color color)
            {
                m_plot = new List<PointF>();
                m_color = color;
            }
            /// <summary> Initializes the internal point list with a array of points.
            /// </summary>
            /// <param name="color">Line color.</param>
            /// <param name="points">Plot points.</param>
            internal Plot(Color color, PointF[] points)
            {
                m_plot = new List<PointF>(points);
                m_color = color;

                // An empty array gives bounds of 0..0. ReadFile gives 0..1 for an empty file, so
                // the two paths report different ranges for an empty series.
                if (0 == m_plot.Count)
                {
                    m_minX = m_maxX = 0;
                    m_minY = m_maxY = 0;
                }
                else
                {
                    // The bounds are seeded from the first point, so the loop starts at index 1.
                    // With a single point, min and max are equal.
                    m_minX = m_maxX = points[0].X;
                    m_minY = m_maxY = points[0].Y;
                    for (int i = 1; i < points.Length; i++)
                    {
                        if (m_minX > points[i].X)
                            m_minX = points[i].X;
                        if (m_maxX < points[i].X)
                            m_maxX = points[i].X;
                        if (m_minY > points[i].Y)
                            m_minY = points[i].Y;
                        if (m_maxY < points[i].Y)
                            m_maxY = points[i].Y;
                    }
                }
            }
            /// <summary> Deconstructs the internal point list.
            /// </summary>
            ~Plot()
            {
                Dispose(false);
            }
            /// <summary> Implements IDispose interface.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            private void Dispose(bool disposing)
            {
                // Only the point list is released; color and bounds stay readable after disposal.
                if (true == disposing && null != m_plot)
                {
                    m_plot.Clear();
                    m_plot = null;
                }
            }

            /// <summary> Reads the plot data from a file.
            /// </summary>
            /// <param name="filename">Plot data file.</param>
            internal void ReadFile(string filename)
            {
                const string FXN = "Plot.ReadFile";
                TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

                try
                {
                    // Clears the points and resets the bounds, so reading the same Plot again
                    // replaces its data instead of appending to it.
                    m_plot.Clear();	// make sure the list is empty
                    m_minX = m_minY = float.MaxValue;
                    m_maxX = m_maxY = float.MinValue;
                    using (System.IO.StreamReader fs = new System.IO.StreamReader(filename))
                    {
                        string line = fs.ReadLine();
                        while (line != null) // go through the file
                        {
                            // Each line must hold exactly two tab-separated fields. A blank line
                            // splits into one field and aborts the whole read.
                            string[] rawData = line.Split('\t'); // each line contains an x and a y value
                            if (2 != rawData.Length)
                            {
                                // Points added before the bad line stay in the list, but AddFile
                                // never stores this Plot, so they are not shown.
                                throw new System.IO.FileLoadException("invalid file format.");
                            }
                            // float.Parse uses the current culture, so the decimal separator in
                            // the file must match the machine's locale.
                            PointF p = new PointF(float.Parse(rawData[0]), float.Parse(rawData[1]));
                            m_plot.Add(p);
                            if (m_minX > p.X)
                                m_minX = p.X;
                            if (m_maxX < p.X)
                                m_maxX = p.X;
                            if (m_minY > p.Y)
                                m_minY = p.Y;
                            if (m_maxY < p.Y)
                                m_maxY = p.Y;
                            line = fs.ReadLine();
                        }
                    }
                    // For an empty file the bounds fall back to 0..1 so the axis still has a
                    // range.
                    if (float.MaxValue == m_minX)
                        m_minX = 0;
                    if (float.MaxValue == m_minY)
                        m_minY = 0;
                    if (float.MinValue == m_maxX)
                        m_maxX = 1;
                    if (float.MinValue == m_maxY)
                        m_maxY = 1;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
                }
            }

            /// <summary> The color of the series.
            /// </summary>
            internal Color Color
            {
                get { return m_color; }
            }
            internal float MinX { get { return m_minX; } }
            internal float MaxX { get { return m_maxX; } }
            internal float MinY { get { return m_minY; } }
            internal float MaxY { get { return m_maxY; } }
            /// <summary> Number of points.
            /// </summary>
            internal int Count
            {
                get { return m_plot.Count; }
            }

            /// <summary> Gets the specific point from the series.
            /// </summary>
            /// <param name="index">0 based index.</param>
            /// <param name="x">X of the point.</param>
            /// <param name="y">Y of the point.</param>
            internal void GetPoint(int index, out double x, out double y)
            {
                const string FXN = "Plot.GetPoint";
                TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

                try
                {
                    PointF p = m_plot[index];
                    x = p.X;
                    y = p.Y;
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceMe.TRACE_LEVEL_1, FXN);
                }
            }
        }
    }
}
