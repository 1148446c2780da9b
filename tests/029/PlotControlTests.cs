/*
 * Tests PlotControl: its grid of panes with paging, hit testing, selection modes and events;
 * autoscaling each axis to the data in view; drawing pages onto any Graphics; linked axes; peak
 * label modes; tick intervals; and the mouse manipulators with zoom history. Data holds the plot,
 * axis and peak data behind a pane. TestControl exposes protected input handlers and caps the X
 * range. RangeSelect records what an X range drag ends with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.EventManipulating;
using Agilent.MassSpectrometry.EventManipulating.Model;
using Agilent.MassSpectrometry.GUI.Plot;
using Xunit;

namespace Tests.P029
{
    /// <summary>Series of (x, y) pairs; flagged series go on Y2; peaks are point indices of series 0, labelled in red.</summary>
    internal class Data : IPlotData, IPlotDataAxisAssoc, IPeakData
    {
        /// <summary>
        /// Each entry is one series of points, and Secondary is kept parallel to it by index.
        /// </summary>
        public readonly List<PointF[]> Series = new List<PointF[]>();
        public readonly List<bool> Secondary = new List<bool>();
        /// <summary>
        /// The indices point into series 0's points.
        /// </summary>
        public int[] Peaks = new int[0];

        public Data Add(bool secondary, params float[] xy)
        {
            // Values are taken in (x, y) pairs, and a trailing odd value is dropped by the integer
            // division. Add(false, 5, -4) gives the single point (5, -4).
            var p = new PointF[xy.Length / 2];
            for (int i = 0; i < p.Length; i++) p[i] = new PointF(xy[2 * i], xy[2 * i + 1]);
            Series.Add(p);
            Secondary.Add(secondary);
            // Returns this so series can be chained.
            return this;
        }

        public void GetXRange(out double a, out double b) { a = 0; b = 1; }
        public void GetYRange(out double a, out double b) { a = 0; b = 1; }
        public int GetSeriesCount() => Series.Count;
        public bool DisplaySeries(int s) => true;
        public void GetSeriesLineStyle(int s, out PlotModes m, out Color c, out DashStyle d, out int w) { m = PlotModes.Lines; c = Color.Blue; d = DashStyle.Solid; w = 1; }
        public int GetPointCount(int s) => Series[s].Length;
        public void GetPoint(int s, int i, out double x, out double y) { x = Series[s][i].X; y = Series[s][i].Y; }
        public bool IsSecondaryY(int s) => Secondary[s];
        /// <summary>
        /// Only series 0 has peaks.
        /// </summary>
        public int GetPeakCount(int s) => s == 0 ? Peaks.Length : 0;
        /// <summary>
        /// The series index is ignored, and the peak is always read from series 0 at point
        /// Peaks[k].
        /// </summary>
        public void GetPeak(int s, int k, out double x, out double y) => GetPoint(0, Peaks[k], out x, out y);
        /// <summary>
        /// Every label is "PEAK" in red, which the peak label test looks for in the pixels.
        /// </summary>
        public bool DisplayLabel(int s, int k, ref string l, ref Color c) { l = "PEAK"; c = Color.Red; return true; }
        /// <summary>
        /// No markers and no fills are drawn for any peak.
        /// </summary>
        public bool DisplayMarker(int s, int k, ref Marker m) => false;
        public bool Fill(int s, int k, ref int a, ref int b, ref double sx, ref double sy, ref double ex, ref double ey, ref Color bc, ref Color fc) => false;
    }

    internal class TestControl : PlotControl
    {
        /// <summary>
        /// Sends a left click through the control's protected mouse-down path.
        /// </summary>
        public void ClickAt(Point p) => ProcessMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        public void Key(Keys k) => OnKeyDown(new KeyEventArgs(k));
        /// <summary>
        /// The preferred X limit has no lower bound and an upper bound of 8, which caps the X
        /// autoscale.
        /// </summary>
        public override PlotRange GetPreferredXRangeLimit(int row, int column) => new PlotRange(double.MinValue, 8);
    }

    internal class RangeSelect : XRangeSelectEventManipulatorBase
    {
        public int From = -1, To = -1;
        public Pane Hit;
        public RangeSelect(IEventContext c) : base(c) { }
        /// <summary>
        /// The drag's start X, end X and pane are recorded before the base handling ends the drag.
        /// </summary>
        public override void OnDragEnd(PlotControl control, MouseEventArgs e) { From = StartPoint.X; To = e.X; Hit = Pane; base.OnDragEnd(control, e); }
    }

    public class PlotControlTests
    {
        static Form Show(PlotControl pc, int columns)
        {
            var f = new Form { ClientSize = new Size(420, 320) };
            pc.Dock = DockStyle.Fill;
            // The column count is set before the control goes on the form.
            pc.Panes.ColumnCount = columns;
            f.Controls.Add(pc);
            f.Show();
            // Refresh lays out and paints the panes, so their bounds are valid before hit tests.
            pc.Refresh();
            return f;
        }

        static Point PlotCentre(Pane p)
        {
            Rectangle r = p.PlotArea.Bounds;
            // The plot area is in pane coordinates, so its centre is converted to control
            // coordinates for mouse events.
            return p.PanePointToControlPoint(new Point(r.Left + r.Width / 2, r.Top + r.Height / 2));
        }

        static MouseEventArgs Mouse(MouseButtons b, int x, int y, int delta = 0) => new MouseEventArgs(b, 1, x, y, delta);

        [Fact]
        public void GridScrollsSelectsHitTestsAndRaisesEvents()
        {
            var pc = new TestControl();
            int dims = 0, selections = 0, scrolls = 0, draws = 0;
            pc.PaneDimensionChanged += (s, e) => dims++;
            pc.PaneSelectionChanged += (s, e) => selections++;
            pc.FirstVisibleColumnChanged += (s, e) => scrolls++;
            pc.DrawPane += (s, e) => draws++;
            using (Show(pc, 4))
            {
                // With four columns and two per page, pane [0,1] is the right-hand one on screen.
                pc.NumColumnsPerPage = 2;
                pc.Refresh();
                Pane p = pc.Panes[0, 1];
                Point inPlot = PlotCentre(p);
                Assert.Same(p, pc.PaneFromPoint(inPlot));
                HitTestInfo hit = pc.HitTest(inPlot);
                Assert.Equal(HitTestType.PlotArea, hit.Type);
                Assert.Equal(1, hit.Column);

                pc.ClickAt(inPlot);
                Assert.Same(p, pc.GetSelectedPane());
                // End scrolls to the last page, so the first visible column is 4 - 2 = 2.
                pc.Key(Keys.End);
                Assert.Equal(2, pc.FirstVisibleColumn);
                pc.Refresh();
                // After the scroll the same point lands on column 1 + 2 = 3.
                Assert.Same(pc.Panes[0, 3], pc.PaneFromPoint(inPlot));
                // Each of these events fired exactly once over the setup, the click and the
                // scroll.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { dims, selections, scrolls });
                // At least four DrawPane events are expected across the paints.
                Assert.True(draws >= 4);
            }
        }

        [Fact]
        public void SelectionFollowsTheMode()
        {
            var pc = new PlotControl();
            pc.Panes.ColumnCount = 2;
            Pane a = pc.Panes[0, 0], b = pc.Panes[0, 1];
            a.Selected = true;
            b.Selected = true;
            // In the default mode, selecting b drops a.
            Assert.Equal(new[] { b }, pc.GetSelectedPanes());
            pc.PaneSelectionMode = PaneSelectionMode.Multiple;
            a.Selected = true;
            // In Multiple mode, a joins b.
            Assert.Equal(2, pc.GetSelectedPanesCount());
            pc.UnselectAllPanes();
            pc.PaneSelectionMode = PaneSelectionMode.None;
            a.Selected = true;
            // In None mode, setting Selected selects nothing.
            Assert.Null(pc.GetSelectedPane());
        }

        [Fact]
        public void PageSettingsRejectBadValues()
        {
            var pc = new PlotControl();
            // Each bad value on a fresh control throws ArgumentException.
            Assert.Throws<ArgumentException>(() => pc.NumRowsPerPage = 0);
            Assert.Throws<ArgumentException>(() => pc.NumColumnsPerPage = -1);
            Assert.Throws<ArgumentException>(() => pc.AnchorRows = 1);
            Assert.Throws<ArgumentException>(() => pc.FirstVisibleRow = 1);
            // The rejected settings leave the rows per page at 1.
            Assert.Equal(1, pc.NumRowsPerPage);
        }

        [Fact]
        public void AutoScaleFitsEachAxisToItsSeriesInView()
        {
            var pc = new TestControl();
            Pane p = pc.Panes[0, 0];
            // Series 0 runs x 0..10, series 1 sits on Y2 with (1,100), (3,300), (9,900), and
            // series 2 is the point (5,-4).
            p.PlotData = new Data().Add(false, 0, 1, 2, 5, 4, 3, 6, 9, 10, 2).Add(true, 1, 100, 3, 300, 9, 900).Add(false, 5, -4);
            pc.AutoScaleAxis(p.AxisX);
            // X runs from the smallest x, 0, but stops at the preferred limit of 8 rather than 10.
            Assert.Equal(new[] { 0.0, 8.0 }, new[] { p.AxisX.MinValue, p.AxisX.MaxValue });
            p.AxisX.MinValue = 1;
            p.AxisX.MaxValue = 5;
            pc.AutoScaleAxis(p.AxisY);
            pc.AutoScaleAxis(p.AxisY2);
            // In view x 1..5, Y takes (2,5), (4,3) and (5,-4), giving -4..5. Y2 takes (1,100) and
            // (3,300), giving 100..300, so (9,900) is left out.
            Assert.Equal(new[] { -4.0, 5.0, 100.0, 300.0 }, new[] { p.AxisY.MinValue, p.AxisY.MaxValue, p.AxisY2.MinValue, p.AxisY2.MaxValue });
        }

        [Fact]
        public void DrawPageToAndPrintPageDrawPanesOntoAnyGraphics()
        {
            var pc = new PlotControl { Size = new Size(300, 200) };
            pc.Panes.ColumnCount = 2;
            pc.NumColumnsPerPage = 2;
            pc.Panes[0, 1].BackColor = Color.Lime;
            int width = pc.Panes[0, 0].Width;
            using (var bmp = new Bitmap(600, 400))
            using (var g = Graphics.FromImage(bmp))
            {
                pc.DrawPageTo(g, new Rectangle(0, 0, 600, 400));
                // The 600-wide target holds both columns, so x 450 falls in the lime right pane
                // and x 150 in the left one.
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(450, 200).ToArgb());
                Assert.NotEqual(Color.Lime.ToArgb(), bmp.GetPixel(150, 200).ToArgb());
                // Drawing to another Graphics leaves the panes' own widths as they were.
                Assert.Equal(width, pc.Panes[0, 0].Width);

                g.Clear(Color.White);
                pc.NumColumnsPerPage = 1;
                // With one column per page, these arguments put the lime second column at the left
                // of the target.
                pc.PrintPage(g, new Rectangle(0, 0, 600, 400), 0, 1);
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(150, 200).ToArgb());
            }
        }

        [Fact]
        public void PaneMapsDataToPointsAndFollowsItsLinkedAxis()
        {
            var pc = new PlotControl { Size = new Size(400, 300) };
            Pane p = pc.Panes[0, 0];
            p.AxisX.MaxValue = 100;
            p.AxisY.MaxValue = 10;
            Point pt = p.DataToPoint(50, 5);
            double x, y;
            p.PointToData(pt, out x, out y);
            // The round trip through pixels loses up to a pixel, hence the ranges.
            Assert.InRange(x, 49, 51);
            Assert.InRange(y, 4.9, 5.1);
            Assert.True(p.PlotArea.Bounds.Contains(pt));

            p.XLinked = true;
            pc.LinkedAxesX[0].MinValue = 20;
            // A linked pane's X axis follows the shared linked axis.
            Assert.Equal(20, p.AxisX.MinValue);
        }

        [Fact]
        public void DrawToPutsTheRightLinkedAxisBesideThePane()
        {
            var pc = new PlotControl { Size = new Size(400, 300) };
            Pane p = pc.Panes[0, 0];
            p.YLinked = true;
            LinkedAxisCollection right = pc.LinkedAxesY2;
            // Linking a pane's Y shows the left linked axes.
            Assert.True(pc.LinkedAxesY.Visible);
            using (var bmp = new Bitmap(400, 300))
            using (var g = Graphics.FromImage(bmp))
            {
                p.DrawTo(g, 0, 0, 400, 300);
            }
            // After drawing 400 wide, the right linked axis sits flush against the right edge.
            Assert.Equal(400 - right.OuterExtent, right[0].Bounds.Left);
        }

        [Fact]
        public void PeakLabelModesChooseWhichLabelsAreDrawn()
        {
            var pc = new PlotControl { Size = new Size(400, 300) };
            Pane p = pc.Panes[0, 0];
            p.AxisX.MaxValue = 100;
            p.AxisY.MaxValue = 100;
            // Peaks 1, 2 and 3 are the points (20,50), (24,30) and (70,80).
            var data = new Data { Peaks = new[] { 1, 2, 3 } }.Add(false, 0, 0, 20, 50, 24, 30, 70, 80, 100, 0);
            p.PlotData = data;
            p.PeakData = data;
            p.PeakLabels.Visible = true;
            Func<bool[]> draw = () =>
            {
                using (var bmp = new Bitmap(p.Width, p.Height))
                using (var g = Graphics.FromImage(bmp))
                {
                    p.DrawTo(g, 0, 0, p.Width, p.Height);
                    var seen = new List<bool>();
                    foreach (var peak in new[] { new PointF(20, 50), new PointF(24, 30), new PointF(70, 80) })
                    {
                        Point w = p.DataToPoint(peak.X, peak.Y);
                        bool red = false;
                        // Each peak is searched for a red pixel in a 7 x 9 box, from 3 px on
                        // either side and from 2 to 10 px above the point.
                        for (int x = w.X - 3; x <= w.X + 3; x++)
                            for (int y = w.Y - 10; y <= w.Y - 2; y++)
                            {
                                Color c = bmp.GetPixel(x, y);
                                red |= c.R > 150 && c.G < 100 && c.B < 100;
                            }
                        seen.Add(red);
                    }
                    return seen.ToArray();
                }
            };
            Assert.Equal(new[] { true, true, true }, draw());
            p.PeakLabels.Mode = PeakLabelMode.NonOverlap;
            // NonOverlap drops the label at (24,30), which sits close beside the label at (20,50).
            Assert.Equal(new[] { true, false, true }, draw());
            p.PeakLabels.Mode = PeakLabelMode.HighestPeaks;
            p.PeakLabels.ModeParameter = 1;
            // HighestPeaks with parameter 1 keeps only the tallest peak, (70,80).
            Assert.Equal(new[] { false, false, true }, draw());
        }

        static double[] Intervals(Axis axis)
        {
            Type t = typeof(PlotControl).Assembly.GetType("Agilent.MassSpectrometry.GUI.Plot.DrawAxis");
            // DrawAxis is internal with a non-public constructor, so it is built by reflection
            // around the axis.
            object drawAxis = Activator.CreateInstance(t, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { axis }, null);
            using (var bmp = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bmp))
            {
                object[] args = { g, 0.0, 0.0 };
                // Reflection writes the two out values back into args, which are read from slots 1
                // and 2 as the major and minor intervals.
                t.GetMethod("DetermineTickIntervals", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(drawAxis, args);
                return new[] { (double)args[1], (double)args[2] };
            }
        }

        [Fact]
        public void AxisTicksTakeNiceLinearStepsAndLogDecades()
        {
            var pc = new PlotControl { Size = new Size(400, 300) };
            PaneAxis axis = pc.Panes[0, 0].AxisX;
            axis.MaxValue = 100;
            double[] linear = Intervals(axis);
            // For 0..100 the major step is a round value, and the minor step is half of it.
            Assert.Contains(linear[0], new[] { 5.0, 10, 20, 25 });
            Assert.Equal(linear[0] / 2, linear[1]);
            axis.MajorTickInterval = 30;
            // A set major interval is used as it is, and the minor becomes half of it.
            Assert.Equal(new[] { 30.0, 15 }, Intervals(axis));

            axis.MajorTickInterval = 0;
            axis.IsLogScale = true;
            axis.MinValue = 1;
            axis.MaxValue = 1e4;
            double[] log = Intervals(axis);
            // On a log axis from 1 to 1e4, the major interval is a whole power of ten.
            Assert.Equal(Math.Round(Math.Log10(log[0])), Math.Log10(log[0]), 9);
            Assert.Contains(log[1], new[] { 10, 5, 4, 2, 0.1, 0.01, 0.001, 0.0001 });
            axis.MinValue = 0;
            // A log axis starting at 0 gets no intervals.
            Assert.Equal(new[] { 0.0, 0 }, Intervals(axis));
        }

        [Fact]
        public void ManipulatorsWheelZoomPanStretchAndUndo()
        {
            var pc = new PlotControl();
            using (Show(pc, 1))
            {
                var context = new EventContext();
                context.RegisterControl(pc);
                PaneAxis axis = pc.Panes[0, 0].AxisX;
                axis.MaxValue = 100;
                int changes = 0;
                pc.ZoomHistoryChanged += (s, e) => changes++;

                var wheel = new WheelStretchEventManipulator(context, pc, axis);
                wheel.Push();
                // One wheel notch pulls each end of 0..100 in by 6, to 6..94.
                wheel.OnMouseWheel(pc, Mouse(MouseButtons.None, 0, 0, 120));
                Assert.Equal(new[] { 6.0, 94 }, new[] { axis.MinValue, axis.MaxValue });
                wheel.OnKeyUp(pc, new KeyEventArgs(Keys.ControlKey));
                // Releasing Ctrl ends the wheel manipulator and leaves no current one.
                Assert.Null(context.Current);

                axis.MinValue = 0;
                axis.MaxValue = 100;
                Point start = new Point(axis.PaneCoordinateToControlCoordinate(axis.DataToCoordinate(50)), 100);
                // tenth is the pixel width of 10 data units, used to make drags of known data
                // length.
                int tenth = axis.DataToCoordinate(60) - axis.DataToCoordinate(50);
                pc.Capture = true;
                var shift = new ShiftEventManipulator(context, axis, start);
                shift.Push();
                shift.OnMouseMove(pc, Mouse(MouseButtons.Left, start.X + tenth, start.Y));
                // Dragging right by 10 units moves the range left by 10, and the tolerance covers
                // pixel rounding.
                Assert.InRange(axis.MinValue, -10.5, -9.5);
                shift.OnMouseUp(pc, Mouse(MouseButtons.Left, start.X + tenth, start.Y));
                Assert.Null(context.Current);

                pc.Capture = true;
                var stretch = new StretchEventManipulator(context, axis, start);
                stretch.Push();
                // Dragging 2.5 tenths left from data 50 stretches the axis so the maximum lands
                // near 200.
                stretch.OnMouseMove(pc, Mouse(MouseButtons.Left, start.X - tenth * 5 / 2, start.Y));
                Assert.InRange(axis.MaxValue, 180, 220);
                stretch.OnMouseUp(pc, Mouse(MouseButtons.Left, 0, 0));

                // Two entries are recorded, and two undos bring the axis back to 0..100.
                Assert.Equal(2, pc.ZoomHistory.Count);
                pc.ZoomHistory.Undo();
                pc.ZoomHistory.Undo();
                Assert.Equal(new[] { 0.0, 100 }, new[] { axis.MinValue, axis.MaxValue });
                // ZoomHistoryChanged fires four times in all.
                Assert.Equal(4, changes);
            }
        }

        [Fact]
        public void XRangeSelectionBandsOnlyFromThePlotArea()
        {
            var pc = new PlotControl();
            using (Show(pc, 1))
            {
                var context = new EventContext();
                Pane pane = pc.Panes[0, 0];
                Point c = PlotCentre(pane);
                var select = new RangeSelect(context);
                select.Push();
                select.OnMouseDown(pc, Mouse(MouseButtons.Left, c.X, c.Y));
                select.OnMouseMove(pc, Mouse(MouseButtons.Left, c.X + 40, c.Y));
                // A drag that starts in the plot area gets the X range fill band.
                Assert.IsType<XRangeFillBoxRubberBand>(select.RubberBand);
                // Moving far below the pane does not cancel the drag.
                select.OnMouseMove(pc, Mouse(MouseButtons.Left, c.X + 50, c.Y + 500));
                select.OnMouseUp(pc, Mouse(MouseButtons.Left, c.X + 50, c.Y));
                // The end X comes from the mouse-up, not from the last move.
                Assert.Equal(new[] { c.X, c.X + 50 }, new[] { select.From, select.To });
                Assert.Same(pane, select.Hit);
                // Ending the drag leaves no current manipulator.
                Assert.Null(context.Current);

                // This point is 20 px into the X axis and 5 px down inside its bounds.
                Point onAxis = pane.PanePointToControlPoint(new Point(pane.AxisX.Bounds.Left + 20, pane.AxisX.Bounds.Top + 5));
                var outside = new RangeSelect(context);
                outside.Push();
                outside.OnMouseDown(pc, Mouse(MouseButtons.Left, onAxis.X, onAxis.Y));
                outside.OnMouseMove(pc, Mouse(MouseButtons.Left, onAxis.X + 40, onAxis.Y));
                // A drag that starts on the axis gets no band, and the manipulator is already
                // gone.
                Assert.Null(outside.RubberBand);
                Assert.Null(context.Current);

                var band = new BoxRubberBand(new Point(-5, 500), new Rectangle(10, 10, 100, 100));
                // The start point is clamped into the rectangle: x -5 becomes its left edge, 10,
                // and y 500 becomes its bottom, 110.
                Assert.Equal(new Point(10, 110), band.StartPoint);
            }
        }
    }
}
