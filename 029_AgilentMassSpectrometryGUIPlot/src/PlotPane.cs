/*
 * Serves as a drawing context created for one pane with the Graphics and the target area. It maps
 * data values to window pixels through the pane's axes plus a fixed offset. Draw sets a clip to
 * the area and paints in this order: peak fills, series lines, peak markers and labels, then the
 * pane's markers. Later layers therefore cover earlier ones, and the clip is removed at the end.
 * The peak label delegate receives this object, so it can use DataToWindowX, DataToWindowY and the
 * Area properties.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Draws the data of one pane into its plot area: filled peaks, series lines, peak markers,
    /// markers and peak labels, clipped to the area.
    /// </summary>
    public class PlotPane
    {
        private readonly Pane m_pane;
        private readonly Graphics m_graphics;
        private readonly Rectangle m_area;
        private readonly Point m_offset;

        internal PlotPane(Pane pane, Graphics g, Rectangle area)
        {
            m_pane = pane;
            m_graphics = g;
            m_area = area;
            // Axis coordinates are pane coordinates; the area tells where the pane is drawn.
            Rectangle inner = pane.PlotArea.InnerBounds;
            // Example: if the inner bounds start at left 40 and the area at left 10, the offset is
            // -30, so an axis coordinate of 55 is drawn at 25.
            m_offset = new Point(area.Left - inner.Left, area.Top - inner.Top);
        }

        public Pane Pane { get { return m_pane; } }
        public Graphics Graphics { get { return m_graphics; } }
        public int AreaLeft { get { return m_area.Left; } }
        public int AreaTop { get { return m_area.Top; } }
        public int AreaWidth { get { return m_area.Width; } }
        public int AreaHeight { get { return m_area.Height; } }

        public int DataToWindowX(double x)
        {
            return m_pane.AxisX.DataToCoordinate(x) + m_offset.X;
        }

        public int DataToWindowY(double y)
        {
            // Always goes through the primary Y axis; series on the secondary axis are mapped by
            // ToWindowY instead.
            return m_pane.AxisY.DataToCoordinate(y) + m_offset.Y;
        }

        internal void Draw()
        {
            IPlotData data = m_pane.PlotData;
            // Returning here happens before Save, so nothing changes on the Graphics.
            if (data == null || 0 >= m_area.Width || 0 >= m_area.Height)
            {
                return;
            }

            GraphicsState state = m_graphics.Save();
            m_graphics.SetClip(m_area, CombineMode.Intersect);
            // The axis association is optional; without it every series uses the primary Y axis.
            IPlotDataAxisAssoc assoc = data as IPlotDataAxisAssoc;
            IPeakData peaks = m_pane.PeakData;
            int count = data.GetSeriesCount();

            // Fills are drawn first so that the series lines drawn next appear on top of them.
            if (peaks != null && m_pane.FillPeaks)
            {
                for (int s = 0; s < count; s++)
                {
                    if (data.DisplaySeries(s))
                    {
                        FillPeaks(data, peaks, s, IsSecondary(assoc, s));
                    }
                }
            }

            for (int s = 0; s < count; s++)
            {
                PlotModes mode;
                Color color;
                DashStyle style;
                int width;
                data.GetSeriesLineStyle(s, out mode, out color, out style, out width);
                int n = data.GetPointCount(s);
                // Series with fewer than two points are skipped because DrawLines needs at least
                // two.
                if (!data.DisplaySeries(s) || PlotModes.None == mode || 2 > n)
                {
                    continue;
                }
                Point[] points = new Point[n];
                for (int i = 0; i < n; i++)
                {
                    points[i] = ToWindow(data, s, i, IsSecondary(assoc, s));
                }
                using (Pen pen = new Pen(color, width))
                {
                    pen.DashStyle = style;
                    m_graphics.DrawLines(pen, points);
                }
            }

            if (peaks != null)
            {
                DrawPeakMarkersAndLabels(data, peaks, count);
            }

            IMarkerData markers = m_pane.MarkerData;
            if (markers != null && m_pane.DrawMarkers)
            {
                for (int i = 0, n = markers.GetCount(); i < n; i++)
                {
                    // The values are reset on every pass, and a marker that GetMarker leaves null
                    // is skipped; marker Y always maps through the primary axis.
                    double x = 0, y = 0;
                    Marker marker = null;
                    if (markers.DisplayMarker(i))
                    {
                        markers.GetMarker(i, ref x, ref y, ref marker);
                        if (marker != null)
                        {
                            marker.Draw(m_graphics, DataToWindowX(x), DataToWindowY(y));
                        }
                    }
                }
            }

            // Restoring removes the clip, so drawing that follows is not limited to this pane.
            m_graphics.Restore(state);
        }

        /// <summary>
        /// Builds one polygon per peak: the data points from start to end inclusive, then the
        /// baseline end, then the baseline start, and FillPolygon closes the shape back to the
        /// first point. Example: start 10 and end 12 give points 10, 11 and 12 plus the two
        /// baseline points, five vertices in all.
        /// </summary>
        private void FillPeaks(IPlotData data, IPeakData peaks, int s, bool secondary)
        {
            for (int k = 0, n = peaks.GetPeakCount(s); k < n; k++)
            {
                int start = 0, end = 0;
                double sbx = 0, sby = 0, ebx = 0, eby = 0;
                Color baselineColor = Color.Empty, fillColor = Color.Empty;
                // A peak is skipped when Fill returns false or when end comes before start.
                if (!peaks.Fill(s, k, ref start, ref end, ref sbx, ref sby, ref ebx, ref eby, ref baselineColor, ref fillColor) || end < start)
                {
                    continue;
                }
                List<Point> outline = new List<Point>();
                for (int i = start; i <= end; i++)
                {
                    outline.Add(ToWindow(data, s, i, secondary));
                }
                Point baseEnd = new Point(DataToWindowX(ebx), ToWindowY(eby, secondary));
                Point baseStart = new Point(DataToWindowX(sbx), ToWindowY(sby, secondary));
                outline.Add(baseEnd);
                outline.Add(baseStart);
                // An empty fill colour skips the fill, and an empty baseline colour skips the
                // baseline; each is decided on its own.
                if (!fillColor.IsEmpty)
                {
                    using (Brush brush = new SolidBrush(fillColor))
                    {
                        m_graphics.FillPolygon(brush, outline.ToArray());
                    }
                }
                if (!baselineColor.IsEmpty)
                {
                    using (Pen pen = new Pen(baselineColor))
                    {
                        m_graphics.DrawLine(pen, baseStart, baseEnd);
                    }
                }
            }
        }

        /// <summary>
        /// The label delegate is the custom drawer when one is set, otherwise the default from
        /// GetDrawPeakLabels. When labels are off and peak markers are off, the method returns at
        /// once.
        /// </summary>
        private void DrawPeakMarkersAndLabels(IPlotData data, IPeakData peaks, int count)
        {
            PeakLabels labels = m_pane.InternalGetPeakLabels();
            PeakLabels.DrawPeakLabels drawLabel = null;
            if (labels != null && labels.Visible)
            {
                drawLabel = (labels.CustomDraw != null) ? labels.CustomDraw.DrawPeakLabel : labels.GetDrawPeakLabels();
            }
            if (drawLabel == null && !m_pane.DrawPeakMarkers)
            {
                return;
            }

            for (int s = 0; s < count; s++)
            {
                if (!data.DisplaySeries(s))
                {
                    continue;
                }
                for (int k = 0, n = peaks.GetPeakCount(s); k < n; k++)
                {
                    double x, y;
                    peaks.GetPeak(s, k, out x, out y);
                    Marker marker = null;
                    // A marker is drawn only when peak markers are on, DisplayMarker agrees and it
                    // supplies a marker.
                    if (m_pane.DrawPeakMarkers && peaks.DisplayMarker(s, k, ref marker) && marker != null)
                    {
                        marker.Draw(m_graphics, DataToWindowX(x), DataToWindowY(y));
                    }
                    string text = null;
                    Color color = SystemColors.ControlText;
                    // A label is drawn only when DisplayLabel agrees and gives non-empty text; the
                    // colour stays ControlText unless DisplayLabel changes it.
                    if (drawLabel != null && peaks.DisplayLabel(s, k, ref text, ref color) && !string.IsNullOrEmpty(text))
                    {
                        drawLabel(this, x, y, text, color, false);
                    }
                }
            }

            if (drawLabel != null)
            {
                // After all per-peak calls, which pass false, one extra call with no text and true
                // as the last argument is always made when a delegate exists.
                drawLabel(this, 0, 0, null, Color.Empty, true);
            }
        }

        private static bool IsSecondary(IPlotDataAxisAssoc assoc, int series)
        {
            return assoc != null && assoc.IsSecondaryY(series);
        }

        private int ToWindowY(double y, bool secondary)
        {
            // A secondary series uses AxisY2 with the same vertical offset as the primary axis.
            return secondary ? m_pane.AxisY2.DataToCoordinate(y) + m_offset.Y : DataToWindowY(y);
        }

        private Point ToWindow(IPlotData data, int s, int i, bool secondary)
        {
            double x, y;
            data.GetPoint(s, i, out x, out y);
            return new Point(DataToWindowX(x), ToWindowY(y, secondary));
        }
    }
}
