/*
 * Renders one axis: its line, major and minor ticks, grid lines, tick labels, an optional separate
 * "x10" exponent label and the axis marker. The internal Draw gets tick intervals from the axis,
 * creates the pens and brushes for that call, clips the Graphics, and passes everything to the
 * private Draw. The private Draw picks one of four routines by orientation and by linear or log
 * scale. DetermineTickIntervals calls the same private Draw in measure-only mode, with no drawing
 * objects, to find the first interval whose labels do not overlap. m_majorInterval and
 * m_minorInterval are overwritten on every internal Draw call.
 */
namespace Agilent.MassSpectrometry.GUI.Plot
{
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Globalization;
  using System.Windows.Forms;

  /// <summary>
  /// Renders axis.
  /// </summary>
  internal sealed class DrawAxis: IDisposable
  {
    /// <summary>
    /// Category string passed to the trace call when a log-scale axis has a non-positive minimum.
    /// </summary>
    private const String CatError = "[ERROR] DrawAxis";
    /// <summary>
    /// Format passed to Axis.ExponentTickString for vertical labels in separate-exponent mode.
    /// </summary>
    private const String RootFormat = "G";

    /// <summary>
    /// Axis being rendered, read fresh on every call; Dispose sets it to null, so any later Draw
    /// call would throw a NullReferenceException.
    /// </summary>
    private Axis m_axis;
    /// <summary>
    /// Filled by Axis.GetIntervals at the start of each internal Draw call and only used within
    /// that call.
    /// </summary>
    private double m_majorInterval;
    private double m_minorInterval;
    /// <summary>
    /// Major tick length in pixels; every routine also uses it as the gap between the axis line and
    /// the tick labels.
    /// </summary>
    private static int MajorTickWidth = 4;
    /// <summary>
    /// Minor tick length in pixels.
    /// </summary>
    private static int MinorTickWidth = 2;
    /// <summary>
    /// Multiplier text drawn beside the exponent digits on vertical axes in separate-exponent mode.
    /// </summary>
    private String m_expString = "x10";
    
    /// <summary>
    /// Draw object resources shared by major/minor ticks and labels.
    /// Call <see cref="Dispose"/> once finish using this object.
    /// </summary>
    internal class DrawObjects: IDisposable
    {
      /// <summary>
      /// Axis pen shared by major/minor tick and axis lines.
      /// </summary>
      private Pen m_axisPen;
      /// <summary>
      /// Pen to render major grid lines.
      /// </summary>
      private Pen m_majorGridPen;
      /// <summary>
      /// Pen to render minor grid lines.
      /// </summary>
      private Pen m_minorGridPen;
      /// <summary>
      /// Brush to render labels.
      /// </summary>
      private Brush m_labelBrush;
      /// <summary>
      /// String format to render labels.
      /// </summary>
      private StringFormat m_stringFormat;

      /// <summary>
      /// Initializes a new instance of <see cref="DrawObjects"/>. 
      /// </summary>
      /// <param name="axis"><see cref="Axis"/> instance to copy from.</param>
      internal DrawObjects(Axis axis)
      {
        // A single pen serves the axis line and both tick kinds, because AxisPen, MajorTickPen and
        // MinorTickPen all return it.
        m_axisPen = new Pen(axis.Color, (float)axis.LineThickness);
        m_axisPen.DashStyle = axis.DashStyle;

        // One brush is shared by major and minor labels.
        m_labelBrush = new SolidBrush(axis.TickLabelColor);

        // Label alignment comes from the axis; DrawHorizontalTick assumes labels are centred on
        // the tick when it checks that they fit.
        m_stringFormat = new StringFormat();
        m_stringFormat.Alignment = axis.TickLabelHorizontalAlignment;
        m_stringFormat.LineAlignment = axis.TickLabelVerticalAlignment;

        // Grid pens are created only for a PaneAxis; otherwise they stay null. The draw routines
        // never use them in that case, because gridline visibility is only read from a PaneAxis.
        PaneAxis paneAxis = axis as PaneAxis;
        if(paneAxis != null)
        {
          Gridlines gl = paneAxis.MajorGridlines;
          m_majorGridPen = new Pen(gl.Color, (float)gl.Thickness);
          m_majorGridPen.DashStyle = gl.DashStyle;

          gl = paneAxis.MinorGridlines;
          m_minorGridPen = new Pen(gl.Color, (float)gl.Thickness);
          m_minorGridPen.DashStyle = gl.DashStyle;
        }
      }

      /// <summary>
      /// Dispose resources.
      /// </summary>
      public void Dispose()
      {
        // Each resource is disposed and then set to null, so a second Dispose call does nothing.
        if(m_axisPen != null)
        {
          m_axisPen.Dispose();
          m_axisPen = null;
        }
        if(m_majorGridPen != null)
        {
          m_majorGridPen.Dispose();
          m_majorGridPen = null;
        }
        if(m_minorGridPen != null)
        {
          m_minorGridPen.Dispose();
          m_minorGridPen = null;
        }
        if(m_labelBrush != null)
        {
          m_labelBrush.Dispose();
          m_labelBrush = null;
        }
        if(m_stringFormat != null)
        {
          m_stringFormat.Dispose();
          m_stringFormat = null;
        }
      }

      /// <summary>
      /// Pen to render axis lines.
      /// </summary>
      internal Pen AxisPen
      {
        get { return m_axisPen; }
      }

      /// <summary>
      /// Pen to render major ticks.
      /// </summary>
      internal Pen MajorTickPen
      {
        // Returns the same pen as AxisPen.
        get { return m_axisPen; }
      }

      /// <summary>
      /// Pen to render minor ticks.
      /// </summary>
      internal Pen MinorTickPen
      {
        get { return m_axisPen; }
      }

      /// <summary>
      /// Pen to render major grid lines.
      /// </summary>
      internal Pen MajorGridPen
      {
        get { return m_majorGridPen; }
      }

      /// <summary>
      /// Pen to render minor grid lines.
      /// </summary>
      internal Pen MinorGridPen
      {
        get { return m_minorGridPen; }
      }

      /// <summary>
      /// Brush to render major tick labels.
      /// </summary>
      internal Brush MajorLabelBrush
      {
        get { return m_labelBrush; }
      }

      /// <summary>
      /// Brush to render minor tick labels.
      /// </summary>
      internal Brush MinorLabelBrush
      {
        // Returns the same brush as MajorLabelBrush.
        get { return m_labelBrush; }
      }

      /// <summary>
      /// String format to render major tick labels.
      /// </summary>
      internal StringFormat MajorLabelFormat
      {
        get { return m_stringFormat; }
      }

      /// <summary>
      /// String format to render minor tick labels.
      /// </summary>
      internal StringFormat MinorLabelFormat
      {
        // Returns the same StringFormat as MajorLabelFormat.
        get { return m_stringFormat; }
      }
    }

    #region Constructor
    /// <summary>
    /// Initializes a new instance of <see cref="DrawAxis"/>. 
    /// </summary>
    /// <param name="axis"></param>
    internal DrawAxis(Axis axis)
    {
      // Only the reference is kept; styles are read from the axis on each Draw call through a new
      // DrawObjects.
      m_axis = axis;
    }

    /// <summary>
    /// Dispose this object.
    /// </summary>
    ~DrawAxis()
    {}
    #endregion

    #region IDispose Implementation
    /// <summary>
    /// Dispose this object.
    /// </summary>
    public void Dispose()
    {
      // Only drops the axis reference, because this object owns no GDI resources; per-call
      // resources belong to DrawObjects. Finalization is suppressed because the finalizer is
      // empty.
      m_axis = null;
      GC.SuppressFinalize(this);
    }
    #endregion

    #region Properties
    /// <summary>
    /// <see cref="Plot.Axis"/> associated to <see cref="DrawAxis"/>.
    /// </summary>
    internal Axis Axis
    {
      get { return m_axis; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Renders axis with given data.
    /// </summary>
    /// <param name="g"><see cref="Graphics"/> to render.</param>
    /// <param name="bounds"><see cref="Rectangle"/> bounding this axis.</param>
    /// <param name="clipBounds">The <see cref="Rectangle"/> to clip rendering.</param>
    /// <param name="gridBounds"></param>
    internal void Draw(Graphics g, Rectangle bounds, Rectangle clipBounds, Rectangle gridBounds)
    {
      // determine major/minor tick intervals
      m_axis.GetIntervals(g, this, out m_majorInterval, out m_minorInterval);

      // Drawing objects are built from the current axis settings for this call only and are
      // disposed when the using block ends, so style changes appear on the next paint.
      using(DrawObjects drawObjects = new DrawObjects(m_axis))
      {
        // clipping
        Region clipPrev = null;
        // The new clip is clipBounds intersected with any clip already set, so drawing stays
        // inside both.
        Region clipNext = null;
        clipPrev = g.Clip;
        clipNext = new Region(clipBounds);
        if(clipPrev != null)
        {
          clipNext.Intersect(clipPrev);
        }
        g.Clip = clipNext;
        // The finally block restores the previous clip and frees the new region even if drawing
        // throws.
        try
        {
          // render axis
          Draw(g, bounds, gridBounds, m_majorInterval, m_minorInterval, drawObjects, false);

          // draw axis marker
          if(m_axis.Visible)
          {
            // The marker is drawn after the ticks, inside the same clip, and only when both the
            // axis and the marker are visible.
            AxisMarker axisMarker = m_axis.Marker;
            if(axisMarker != null && axisMarker.Visible)
            {
              axisMarker.Draw(g, m_axis);
            }
          }
        }
        finally
        {
          // restore clip region
          if(clipPrev != null)
          {
            g.Clip = clipPrev;
          }
          if(clipNext != null)
          {
            // Only the region created here is disposed; clipPrev is handed back to the Graphics.
            clipNext.Dispose();
          }
        }

      }
    }

    /// <summary>
    /// Determine interval of ticks.
    /// </summary>
    /// <param name="g">Graphics</param>
    /// <param name="majorInterval">Major tick interval</param>
    /// <param name="minorInterval">Minor tick interval</param>
    internal void DetermineTickIntervals(Graphics g, out double majorInterval, out double minorInterval)
    {
      // A fixed interval from the axis overrides the search, and the minor interval is half of it,
      // e.g. 20 gives 10.
      if(0 != m_axis.MajorTickInterval)
      {
        majorInterval = m_axis.MajorTickInterval;
        minorInterval = majorInterval / 2;
      }
      else
      {
        // Zero intervals mean no ticks: the private Draw then draws only the axis line and
        // returns.
        majorInterval = 0;
        minorInterval = 0;

        // Measurement uses the inner area of the axis's own Bounds, not the bounds later passed to
        // Draw.
        Rectangle innerBounds = m_axis.CalcInnerBounds(m_axis.Bounds);

        if(m_axis.IsLogScale)
        {
          // A log axis with a non-positive minimum cannot place ticks, so the zero intervals are
          // kept.
          if(0 >= m_axis.MinValue)
          {
            return;
          }

          // Decade search range, e.g. MinValue 0.5 gives Log10 -0.30, truncated to 0, so min is
          // -1; MaxValue 2000 gives 3.30, truncated to 3, so max is 4. Indices -1 to 3 are tried.
          int min = (int)Math.Log10(m_axis.MinValue) - 1;
          int max = (int)Math.Log10(m_axis.MaxValue) + 1;
          // Decades are tried from the smallest. For log axes the "minor" value is the number of
          // divisions per decade, and the first combination whose labels do not overlap wins.
          for(int index = min; index < max; index++)
          {
            double dMajor = Math.Pow(10, index);
            {
              // Tried from densest to sparsest; a factor of 5 with start 1 places ticks at 2, 4,
              // 6, 8 and 10.
              double[] minor = {10, 5, 4, 2};
              for(int i = 0; i < minor.Length; i++)
              {
                if(Draw(g, innerBounds, Rectangle.Empty, dMajor, minor[i], null, true))
                {
                  majorInterval = dMajor;
                  minorInterval = minor[i];
                  return;
                }
              }
            }
            {
              // With a factor below 1, the log routines run their inner loop once per decade at
              // start*10/factor, e.g. 0.1 gives one tick at start*100.
              double[] minor = {0.1, 0.01, 0.001, 0.0001};
              for(int i = 0; i < minor.Length; i++)
              {
                if(Draw(g, innerBounds, Rectangle.Empty, dMajor, minor[i], null, true))
                {
                  majorInterval = dMajor;
                  minorInterval = minor[i];
                  return;
                }
              }
            }
          }
          // if nothing found...
          majorInterval = Math.Pow(10, max);
          minorInterval = 1;
          return;
        }
        else // linear
        {
          // The starting major interval is the power of ten below the range, e.g. range 350 gives
          // Log10 2.54, index 2, major 100 and minor 50; a range of 0.035 truncates -1.46 to -1,
          // which gives 0.1.
          double range = Math.Abs(m_axis.MaxValue - m_axis.MinValue);
          int index = (int)Math.Log10(range);
          majorInterval = Math.Pow(10, index);
          // Stops with zero intervals when the power of ten has come out as zero, which an empty
          // or extremely small range can produce.
          if(0 == majorInterval)
          {
            return;
          }
          minorInterval = majorInterval * 0.5;
          const int SearchCount = 3;
          // While a power of ten still fits, a ten times smaller one is tried, up to three times;
          // the loop stops at the first one that overlaps. Example: 100 fits, 10 fits, 1 overlaps,
          // which leaves majorInterval at 1.
          for(int i = 0; i < SearchCount; i++)
          {
            if(!Draw(g, innerBounds, Rectangle.Empty, majorInterval, minorInterval, null, true))
            {
              break;
            }
            index--;
            majorInterval = Math.Pow(10, index);
            minorInterval = majorInterval * 0.5;
          }
          // Multiples of the base are tried in ascending order and the first that fits wins; with
          // base 1, if 1 overlaps and 2 fits, the result is major 2 and minor 1.
          double[] factors = {1, 2, 2.5, 5, 10, 20, 25, 50, 100, 200, 250, 500, 1000};
          for(int i = 0; i < factors.Length; i++)
          {
            if(Draw(g, innerBounds, Rectangle.Empty, majorInterval * factors[i], minorInterval * factors[i], null, true))
            {
              majorInterval *= factors[i];
              minorInterval *= factors[i];
              return;
            }
          }
          // if nothing found...
          majorInterval *= 1000;
          minorInterval = majorInterval * 1000;
          return;
        }
      }
    }

    /// <summary>
    /// Render axis
    /// </summary>
    ///<param name="g"><see cref="Graphics"/> to render.</param>
    private bool Draw(Graphics g, Rectangle bounds, Rectangle gridBounds, double majorInterval, double minorInterval, DrawObjects drawObjects, bool measureOnly)
    {
      // Endpoints of the axis line in control coordinates, taken from the inner bounds.
      Rectangle innerBounds = m_axis.CalcInnerBounds(bounds);
      Point startPoint = m_axis.GetStartPoint(innerBounds);
      Point endPoint = m_axis.GetEndPoint(innerBounds);
      // The line is drawn only in a real pass on a visible axis. A MaxClipValue shortens it to
      // that value's position, converted from pane to control coordinates.
      if(!measureOnly && m_axis.Visible)
      {
        if(this.m_axis.MaxClipValue != null)
        {
          int p = m_axis.DataToCoordinate((double)this.m_axis.MaxClipValue);
          //Changed for Pane.Size or WF control size
          p = m_axis.PaneCoordinateToControlCoordinate(p);

          if(m_axis.IsHorizontal)
          {
            Point newEndPoint = endPoint;
            newEndPoint.X = Math.Min(p, endPoint.X);
            // A horizontal line is drawn only if the clipped end still lies to the right of the
            // start.
            if(newEndPoint.X > startPoint.X)
            {
              g.DrawLine(drawObjects.AxisPen, startPoint, newEndPoint);
            }
          }
          else
          {
            // For a vertical axis the end Y is the smaller of the clip position and the original
            // end.
            Point newEndPoint = endPoint;
            newEndPoint.Y = Math.Min(p, endPoint.Y);
            g.DrawLine(drawObjects.AxisPen, startPoint, newEndPoint);
          }
        }
        else
        {
          g.DrawLine(drawObjects.AxisPen, startPoint, endPoint);
        }
      }

      // With no interval, a real pass stops after the axis line and reports success.
      if(!measureOnly && majorInterval <= 0) return true;

      // In measure mode ticks count as visible whatever the axis visibility, so intervals can
      // still be worked out for a hidden axis.
      bool drawTick = measureOnly || m_axis.Visible;
      bool drawMajorTick = drawTick && m_axis.MajorTickVisible;
      bool drawMinorTick = drawTick && m_axis.MinorTickVisible;
      // In separate-exponent mode, labels show only the scaled part and one shared exponent label
      // is drawn.
      bool fSeparateExponent = "SeparateExponentFormat" == m_axis.TickLabelFormat;
      int log = 0;
      Rectangle rectExponent = Rectangle.Empty;
      if(fSeparateExponent)
      {
        if(drawMinorTick || drawMajorTick)
        {
          if(!measureOnly)
          {
            // The exponent is the floor of log10 of the largest magnitude; e.g. -2500 to 1200
            // gives 3.40, so 3. Below 1 it subtracts 1 before truncating, so 0.004 gives -2.40,
            // then -3.40, then -3.
            double exponent = Math.Max(Math.Abs(m_axis.MinValue), Math.Abs(m_axis.MaxValue));
            double logFun = Math.Log(exponent, 10d);
            log = (int)(0 > logFun ? logFun-1 : logFun);
            // No exponent label is drawn for exponent 0.
            if(0 != log)
            {
              {
                SizeF sizeExponent = SizeF.Empty;
                Font labelFont = m_axis.TickLabelFont;
                using(StringFormat format = new StringFormat())
                {
                  format.Alignment = StringAlignment.Near;
                  format.LineAlignment = StringAlignment.Near;
                  // The exponent digits use five sixths of the label font size, with top-left
                  // alignment.
                  using(Font expLabelFont 
                    = new Font(labelFont.FontFamily, labelFont.Size*5.0f/6.0f))
                  {
                    sizeExponent = g.MeasureString(log.ToString(CultureInfo.CurrentUICulture),
                      expLabelFont);
                    SizeF xLabelSize = g.MeasureString(m_expString, labelFont);
                    // Only vertical axes draw the exponent label, at the axis end point. A primary
                    // axis draws it to the left, with "x10" then the digits ending at the tick
                    // gap; a secondary axis draws it to the right of the tick gap. The "x10" is
                    // drawn two pixels lower.
                    if(!m_axis.IsHorizontal)
                    {
                      bool isSecondary = m_axis.IsSecondary;
                      g.DrawString(log.ToString(CultureInfo.CurrentUICulture), expLabelFont, drawObjects.MajorLabelBrush,
                        new PointF(isSecondary
                        ? endPoint.X + MajorTickWidth + xLabelSize.Width
                        : endPoint.X - MajorTickWidth - sizeExponent.Width,
                        endPoint.Y + m_axis.ExponentLabelOffset), format);
                      g.DrawString(m_expString, labelFont, drawObjects.MajorLabelBrush,
                        new PointF(isSecondary
                        ? endPoint.X + MajorTickWidth
                        : endPoint.X - MajorTickWidth - sizeExponent.Width - xLabelSize.Width,
                        endPoint.Y + m_axis.ExponentLabelOffset+2), format);
                      // A zero-width box from the exponent label's top down one font height.
                      // Vertical tick labels whose top would fall above its bottom are skipped, so
                      // they do not cover the exponent. On horizontal axes it stays empty.
                      rectExponent 
                        = new Rectangle(endPoint.X, endPoint.Y + m_axis.ExponentLabelOffset, 0, labelFont.Height);
                    }
                  }
                }
              }
            }
          }
        }
      }

      // Each routine returns false only in measure mode when labels would overlap, or when a
      // vertical linear range is empty.
      if(m_axis.IsHorizontal)
      {
        if(m_axis.IsLogScale)
        {
          return DrawHorizontalLog(g, drawObjects,
            startPoint, endPoint, gridBounds, majorInterval, minorInterval, fSeparateExponent, measureOnly);
        }
        else
        {
          return DrawHorizontalLinear(g, drawObjects,
            startPoint, endPoint, gridBounds, majorInterval, minorInterval, fSeparateExponent, measureOnly);
        }
      }
      else
      {
        if(m_axis.IsLogScale)
        {
          return DrawVerticalLog(g, drawObjects, rectExponent, log,
            startPoint, endPoint, gridBounds, majorInterval, minorInterval, fSeparateExponent, measureOnly);
        }
        else
        {
          return DrawVerticalLinear(g, drawObjects, rectExponent, log,
            startPoint, endPoint, gridBounds, majorInterval, minorInterval, fSeparateExponent, measureOnly);
        }
      }
    }

    /// <summary>
    /// The tick points down from the axis. The grid line spans the full grid height only if the
    /// tick's X lies inside gridBounds. A label is drawn only if a label of its measured width,
    /// centred on the tick, fits between the grid's left and right edges. Separate-exponent mode
    /// draws no horizontal labels.
    /// </summary>
    private void DrawHorizontalTick(Graphics g, Pen tickPen, Pen gridPen, Brush labelBrush, StringFormat labelFormat, Rectangle gridBounds, double x, Point point, int tickSize, bool tickVisible, bool gridVisible, bool labelVisible, bool separateExponent)
    {
      if(tickVisible)
      {
        g.DrawLine(tickPen, point, new Point(point.X, point.Y+tickSize));
      }
      if(gridVisible
        && gridBounds.Left <= point.X && point.X <= gridBounds.Right)
      {
        g.DrawLine(gridPen,
          new Point(point.X, gridBounds.Top), new Point(point.X, gridBounds.Bottom));
      }
      if(labelVisible)
      {
        if(separateExponent)
        {
          return;
        }
        String labelText = m_axis.TickString(x);
        Font labelFont = m_axis.TickLabelFont;

        SizeF labelSize = g.MeasureString(labelText, labelFont, PointF.Empty, labelFormat);
        float width = labelSize.Width/2;
        float xl = point.X - width;
        float xr = point.X + width;
        if(gridBounds.Left <= xl && xr <= gridBounds.Right)
        {
          g.DrawString(labelText, labelFont, labelBrush, 
            new Point(point.X, point.Y + DrawAxis.MajorTickWidth), labelFormat);
        }
      }
    }

    private bool DrawHorizontalLinear(Graphics g, DrawObjects drawObjects, Point startPoint, Point endPoint, Rectangle gridBounds, double majorInterval, double minorInterval, bool fSeparateExponent, bool measureOnly)
    {
      bool drawTick = measureOnly || m_axis.Visible;
      bool drawMajorTick = drawTick && m_axis.MajorTickVisible;
      bool drawMajorTickLabel = drawTick && m_axis.MajorTickLabelVisible;
      bool drawMinorTick = drawTick && m_axis.MinorTickVisible;
      bool drawMinorTickLabel = drawTick && m_axis.MinorTickLabelVisible;
      bool drawMajorGridline = false;
      bool showMinorGr = false;
      if(m_axis is PaneAxis)
      {   
        PaneAxis paneAxis = m_axis as PaneAxis;
        showMinorGr = paneAxis.MinorGridlines.Visible;
        drawMajorGridline = paneAxis.MajorGridlines.Visible;
      }
      // Right edge of the last measured label; a later tick starting left of it means overlap.
      float lastLabelX = float.MinValue;
      double vLowValue = m_axis.MinValue;
      double vHighValue = m_axis.MaxValue;
      // In a real pass, a MaxClipValue below MaxValue lowers the top value and pulls the end X in
      // to match, so ticks stop at the clip.
      if(!measureOnly)
        if(this.m_axis.MaxClipValue != null && (this.m_axis.MaxClipValue < this.m_axis.MaxValue))
        {
          vHighValue = (double)this.m_axis.MaxClipValue;
          endPoint.X = m_axis.DataToCoordinate((double)this.m_axis.MaxClipValue);
          endPoint.X = m_axis.PaneCoordinateToControlCoordinate(endPoint.X);
        }

      // vStart is the floor of MinValue/majorInterval. For example, min 37 and interval 10 give
      // 3.7, which rounds to 4; since 4 > 3.7 it drops to 3, so the first major is 30. Starting at
      // or below the minimum lets minor ticks between 30 and 37 be drawn.
      double vStart = Math.Round(vLowValue/majorInterval, MidpointRounding.AwayFromZero);
      if(vStart > vLowValue/majorInterval)
      {
        vStart--;
      }
      double vCur = vStart*majorInterval;
      // Pixels per data unit.
      double conv = (double)(endPoint.X-startPoint.X)/(vHighValue-vLowValue);
      double vMajorCur = vCur;
      // Each major value is computed from the start plus count times interval instead of by
      // repeated addition, so rounding error does not build up.
      for(int majorCount = 0; vCur <= vHighValue;)
      {
        double v = startPoint.X + (vCur - vLowValue) * conv;
        Point ptMajorCur = new Point((int)Math.Round(v,MidpointRounding.AwayFromZero), startPoint.Y);

        // draw ticks and grid lines
        if(vCur >= m_axis.MinValue)
        {
          if(measureOnly)
          {
            // In measure mode only label overlap is checked; nothing is drawn.
            if(ptMajorCur.X < lastLabelX)
            {
              return false;
            }
            SizeF size = g.MeasureString(m_axis.TickString(vCur), m_axis.TickLabelFont);
            lastLabelX = ptMajorCur.X + size.Width;
          }
          else
          {
            DrawHorizontalTick(g, drawObjects.MajorTickPen, drawObjects.MajorGridPen
              , drawObjects.MajorLabelBrush, drawObjects.MajorLabelFormat
              , gridBounds, vCur
              , ptMajorCur
              , MajorTickWidth, drawMajorTick, drawMajorGridline, drawMajorTickLabel
              , fSeparateExponent);
          }
        }

        //minor
        if(0.0 < minorInterval)
        {
          if(drawMinorTick || showMinorGr || drawMinorTickLabel)
          {
            // Minors fill the gap up to but excluding the next major, e.g. major 30, minor 5,
            // interval 10 gives 35 only.
            double vMinorLow = vCur + minorInterval;
            double vMinorCur = vMinorLow;
            for(int minorCount = 0;vMinorCur < vCur + majorInterval;)
            {
              v = startPoint.X + (vMinorCur - m_axis.MinValue) * conv;
              Point ptMinorCur = new Point((int)Math.Round(v,MidpointRounding.AwayFromZero), startPoint.Y);

              // draw ticks and grid lines
              if(vMinorCur >= m_axis.MinValue && vMinorCur <= m_axis.MaxValue)
              {
                if(measureOnly)
                {
                  // Minor labels affect the fit only when minor labels are visible.
                  if(drawMinorTickLabel)
                  {
                    if(ptMinorCur.X < lastLabelX)
                    {
                      return false;
                    }
                    SizeF size = g.MeasureString(m_axis.TickString(vMinorCur), m_axis.TickLabelFont);
                    lastLabelX = ptMinorCur.X + size.Width;
                  }
                }
                else
                {
                  this.DrawHorizontalTick(g, drawObjects.MinorTickPen, drawObjects.MinorGridPen
                    , drawObjects.MinorLabelBrush, drawObjects.MinorLabelFormat
                    , gridBounds, vMinorCur
                    , ptMinorCur
                    , MinorTickWidth, drawMinorTick, showMinorGr, drawMinorTickLabel
                    , fSeparateExponent);
                }
              }

              minorCount++;
              vMinorCur = vMinorLow + minorCount*minorInterval;
              if(0.0 == minorInterval) break;
            }
          }
        }
        majorCount++;
        vCur = vMajorCur + majorCount * majorInterval;
        if(0.0 == majorInterval)
        {
          break;
        }
      }
      return true;
    }

    /// <summary>
    /// The tick points left for a primary axis and right for a secondary one, and labels sit the
    /// major tick length beyond the tick on that side. The grid line spans the full grid width. In
    /// separate-exponent mode a label is drawn only if point.Y minus half the font height is below
    /// rectExponent.Bottom.
    /// </summary>
    private void DrawVerticalTick(Graphics g, Pen tickPen, Pen gridPen, Brush labelBrush, StringFormat labelFormat, Rectangle gridBounds, double y, Point point, int tickSize, bool tickVisible, bool gridVisible, bool labelVisible, bool separateExponent, int log, Rectangle rectExponent)
    {
      bool isSecondary = m_axis.IsSecondary;
      if(tickVisible)
      {
        g.DrawLine(tickPen, point, new Point(point.X+(isSecondary ? tickSize : -tickSize), point.Y));
      }
      if(gridVisible
        && gridBounds.Left < gridBounds.Right)
      {
        g.DrawLine(gridPen,
          new Point(gridBounds.Left, point.Y), new Point(gridBounds.Right, point.Y));
      }
      if(labelVisible)
      {
        if(separateExponent)
        {
          if((point.Y-m_axis.TickLabelFont.Height/2.0f) > rectExponent.Bottom)
          {
            g.DrawString(m_axis.ExponentTickString(y, log, RootFormat), m_axis.TickLabelFont, labelBrush, 
              new Point(point.X+(isSecondary ? DrawAxis.MajorTickWidth : -DrawAxis.MajorTickWidth), point.Y), 
              labelFormat);
          }
        }
        else
        {
          g.DrawString(m_axis.TickString(y), m_axis.TickLabelFont, labelBrush, 
            new Point(point.X+(isSecondary ? DrawAxis.MajorTickWidth : -DrawAxis.MajorTickWidth), point.Y), labelFormat);
        }
      }
    }

    private bool DrawVerticalLinear(Graphics g, DrawObjects drawObjects, Rectangle rectExponent, int log, Point startPoint, Point endPoint, Rectangle gridBounds, double majorInterval, double minorInterval, bool fSeparateExponent, bool measureOnly)
    {
      // An empty or inverted range returns false, which measure mode counts as not fitting.
      if(m_axis.MinValue >= m_axis.MaxValue)
      {
        return false;
      }

      bool drawTick = measureOnly || m_axis.Visible;
      bool drawMajorTick = drawTick && m_axis.MajorTickVisible;
      bool drawMajorTickLabel = drawTick && m_axis.MajorTickLabelVisible;
      bool drawMinorTick = drawTick && m_axis.MinorTickVisible;
      bool drawMinorTickLabel = drawTick && m_axis.MinorTickLabelVisible;
      bool drawMajorGridline = false;
      bool showMinorGr = false;
      if (m_axis is PaneAxis)
      {
        PaneAxis paneAxis = m_axis as PaneAxis;
        showMinorGr = paneAxis.MinorGridlines.Visible;
        drawMajorGridline = paneAxis.MajorGridlines.Visible;
      }
      // Top of the last measured label; Y shrinks as values grow, so a tick below it overlaps.
      float lastLabelY = float.MaxValue;
      double vLowValue = m_axis.MinValue;
      double vHighValue = m_axis.MaxValue;

      double vStart = Math.Round(vLowValue/majorInterval, MidpointRounding.AwayFromZero);
      if(vStart > vLowValue/majorInterval)
      {
        vStart--;
      }
      // Pixels per unit, with start Y at the bottom. Example: start 300, end 100, range 0 to 50
      // gives conv 4, and the value 25 maps to 300 - 25*4 = 200.
      double conv = (double)(startPoint.Y-endPoint.Y)/(vHighValue-vLowValue);
      double vCur = vStart*majorInterval;
      double v;  // coordinate
      double vMajorCur = vCur;
      // Horizontal grid lines are cut off at the x axis's MaxClipValue by narrowing this call's
      // copy of gridBounds.
      if(!measureOnly && m_axis is PaneAxis)
      {
        PaneAxis xAxis = ((PaneAxis)m_axis).Pane.AxisX;

        if(xAxis.MaxClipValue != null)
        {
          int p = xAxis.DataToCoordinate((double)xAxis.MaxClipValue);
          //Changed for Pane.Size or WF control size
          p = xAxis.PaneCoordinateToControlCoordinate(p);
          if (gridBounds.Width >  (p- gridBounds.X))
            gridBounds.Width = p - gridBounds.X;
        }   
      }
      for(int majorCount = 0; vCur <= vHighValue; )
      {

        v = startPoint.Y - (vCur - vLowValue) * conv;
        Point ptMajorCur = new Point(startPoint.X, (int)Math.Round(v,MidpointRounding.AwayFromZero));

        // draw ticks and grid lines
        if(vCur >= m_axis.MinValue)
        {
          if(measureOnly)
          {
            // A major tick whose Y is below the previous label's top means the labels would
            // overlap.
            if(ptMajorCur.Y > lastLabelY)
            {
              return false;
            }
            SizeF size = g.MeasureString(m_axis.TickString(vCur), m_axis.TickLabelFont);
            lastLabelY = ptMajorCur.Y - size.Height;
          }
          else
          {
            this.DrawVerticalTick(g, drawObjects.MajorTickPen, drawObjects.MajorGridPen
              , drawObjects.MajorLabelBrush, drawObjects.MajorLabelFormat, gridBounds, vCur
              , ptMajorCur, MajorTickWidth
              , drawMajorTick, drawMajorGridline, drawMajorTickLabel, fSeparateExponent, log, rectExponent);
          }
        }
        //minor
        if(0.0 < minorInterval)
        {
          if(drawMinorTick || showMinorGr || drawMinorTickLabel)
          {
            double vMinorLow = vCur + minorInterval;
            double vMinorCur = vMinorLow;
            for(int minorCount = 0; vMinorCur < vCur + majorInterval;)
            {
              v = startPoint.Y - (vMinorCur - vLowValue) * conv;
              Point ptMinorCur = new Point(startPoint.X, (int)Math.Round(v,MidpointRounding.AwayFromZero));
              if(vMinorCur >= m_axis.MinValue && vMinorCur <= m_axis.MaxValue)
              {
                if(measureOnly)
                {
                  if(drawMinorTickLabel)
                  {
                    if(ptMinorCur.Y > lastLabelY)
                    {
                      return false;
                    }
                    SizeF size = g.MeasureString(m_axis.TickString(vMinorCur), m_axis.TickLabelFont);
                    lastLabelY = ptMinorCur.Y - size.Height;
                  }
                }
                else
                {
                  this.DrawVerticalTick(g, drawObjects.MinorTickPen, drawObjects.MinorGridPen
                    , drawObjects.MinorLabelBrush, drawObjects.MinorLabelFormat
                    , gridBounds, vMinorCur
                    , ptMinorCur, MinorTickWidth
                    , drawMinorTick, showMinorGr, drawMinorTickLabel, fSeparateExponent, log, rectExponent);
                }
              }

              minorCount++;
              vMinorCur = vMinorLow + minorCount*minorInterval;
              if(0.0 == minorInterval) break;
            }
          }
        }
        majorCount++;
        vCur = vMajorCur + majorCount * majorInterval;
        if(0.0 == majorInterval)
        {
          break;
        }
      }
      return true;
    }

    /// <summary>
    /// start is the first decade base and factor the number of ticks per decade, at
    /// start*(10/factor)*k for k from 1 to factor. For example, start 1 and factor 5 give 2, 4, 6,
    /// 8, 10, then 20 to 100, and so on. Positions use the ratio of natural logs. Only major ticks
    /// and labels are drawn.
    /// </summary>
    private bool DrawHorizontalLog(Graphics g, DrawObjects drawObjects, Point startPoint, Point endPoint, Rectangle gridBounds, double start, double factor, bool fSeparateExponent, bool measureOnly)
    {
      double minValue = m_axis.MinValue;
      // A non-positive minimum is logged and reported as a fit, so measurement accepts it and
      // nothing is drawn.
      if(minValue <= 0)
      {
        Trace.WriteLineIf(ts.TraceError, "Axis minimum value is zero or less which is not supported in log scale.", CatError);
        return true;
      }
      double maxValue = m_axis.MaxValue;
      if(maxValue <= minValue)
      {
        return true;
      }

      bool drawTick = measureOnly || m_axis.Visible;
      bool drawMajorTick = drawTick && m_axis.MajorTickVisible;
      bool drawMajorTickLabel = drawTick && m_axis.MajorTickLabelVisible;
      bool drawMajorGridline = false;
      if(m_axis is PaneAxis)
      {
        PaneAxis paneAxis = m_axis as PaneAxis;
        drawMajorGridline = paneAxis.MajorGridlines.Visible;
      }
      float lastLabelX = float.MinValue;
      // Pixels per unit of natural log between the minimum and the maximum.
      double conv = (double)(endPoint.X-startPoint.X)/(System.Math.Log(maxValue)-System.Math.Log(minValue));
      double cur = 0;
      double recent = -1;

      while(cur <= m_axis.MaxValue)
      {
        for(int loop = 0; loop < factor; loop++)
        {
          cur = start*(10/factor)*(loop+1);
          if(cur > m_axis.MaxValue)
          {
            break;
          }
          // Skips a value just placed; with factor 10, one decade ends at start*10 and the next
          // begins at that same value.
          if(recent != cur)
          {
            recent = cur;

            Point ptCur = new Point(
              startPoint.X + (int)Math.Round((System.Math.Log(cur) - System.Math.Log(minValue))*conv, MidpointRounding.AwayFromZero),
              startPoint.Y);

            // draw ticks and grid lines
            if(cur >= m_axis.MinValue)
            {
              if(!measureOnly)
              {
                if(drawMajorTick)
                {
                  g.DrawLine(drawObjects.MajorTickPen, ptCur,
                    new Point(ptCur.X, ptCur.Y+MajorTickWidth));
                }
                if(drawMajorGridline)
                {
                  g.DrawLine(drawObjects.MajorGridPen, new Point(ptCur.X, gridBounds.Top),
                    new Point(ptCur.X, gridBounds.Bottom));
                }
              }
              if(drawMajorTickLabel)
              {
                if(!measureOnly)
                {
                  // In separate-exponent mode, horizontal log axes draw no labels.
                  if(!fSeparateExponent)
                  {
                    g.DrawString(m_axis.TickString(cur), m_axis.TickLabelFont, drawObjects.MajorLabelBrush, 
                      new Point(ptCur.X, ptCur.Y+MajorTickWidth), drawObjects.MajorLabelFormat);
                  }
                }
                else
                {
                  // A label starting left of the previous label's right edge means overlap.
                  if(ptCur.X < lastLabelX)
                  {
                    return false;
                  }
                  SizeF size = g.MeasureString(m_axis.TickString(cur), m_axis.TickLabelFont);
                  lastLabelX = ptCur.X + size.Width;
                }
              }
            }
          }
        }
        // Moves to the next decade; setting cur to the new base makes the while test use that
        // decade.
        start *= 10;
        cur = start;
      }
      return true;
    }

    /// <summary>
    /// Same decade walk as DrawHorizontalLog, with Y growing downward from the start point. Ticks
    /// point left or right by axis side, and separate-exponent labels avoid the box returned from
    /// the private Draw.
    /// </summary>
    private bool DrawVerticalLog(Graphics g, DrawObjects drawObjects, Rectangle rectExponent, int log, Point startPoint, Point endPoint, Rectangle gridBounds, double start, double factor, bool fSeparateExponent, bool measureOnly)
    {
      double minValue = m_axis.MinValue;
      if(minValue <= 0)
      {
        Trace.WriteLineIf(ts.TraceError, "Axis minimum value is zero or less which is not supported in log scale.", CatError);
        return true;
      }
      double maxValue = m_axis.MaxValue;
      if(maxValue <= minValue)
      {
        return true;
      }

      bool drawTick = measureOnly || m_axis.Visible;
      bool secondary = m_axis.IsSecondary;
      bool drawMajorTick = drawTick && m_axis.MajorTickVisible;
      bool drawMajorTickLabel = drawTick && m_axis.MajorTickLabelVisible;
      bool drawMajorGridline = false;
      if(m_axis is PaneAxis)
      {
        PaneAxis paneAxis = m_axis as PaneAxis;
        drawMajorGridline = paneAxis.MajorGridlines.Visible;
      }
      float lastLabelY = float.MaxValue;
      double cur = 0;
      // Pixels per unit of natural log, positive because start Y is below end Y.
      double conv = (double)(startPoint.Y-endPoint.Y)/(System.Math.Log(maxValue)-System.Math.Log(minValue));
      double recent = -1;
      while(cur <= m_axis.MaxValue)
      {
        for(int loop = 0; loop < factor; loop++)
        {
          cur = start*(10/factor)*(loop+1);
          if(cur > m_axis.MaxValue)
          {
            break;
          }
          if(recent != cur)
          {
            recent = cur;

            Point ptCur = new Point( startPoint.X,
              startPoint.Y - (int)Math.Round((System.Math.Log(cur) - System.Math.Log(minValue))*conv, MidpointRounding.AwayFromZero));

            // draw ticks and grid lines
            if(cur >= m_axis.MinValue)
            {
              if(!measureOnly)
              {
                if(drawMajorTick)
                {
                  g.DrawLine(drawObjects.MajorTickPen, ptCur,
                    new Point(ptCur.X+(secondary ? MajorTickWidth : -MajorTickWidth), ptCur.Y));
                }
                if(drawMajorGridline)
                {
                  g.DrawLine(drawObjects.MajorGridPen, new Point(gridBounds.Left, ptCur.Y),
                    new Point(gridBounds.Right, ptCur.Y));
                }
              }
              if(drawMajorTickLabel)
              {
                if(!measureOnly)
                {
                  {
                    if(fSeparateExponent)
                    {
                      // The label is skipped if its top would overlap the exponent label box.
                      if((ptCur.Y-m_axis.TickLabelFont.Height/2.0f) > rectExponent.Bottom)
                      {
                        g.DrawString(m_axis.ExponentTickString(cur, log, RootFormat), m_axis.TickLabelFont
                          , drawObjects.MajorLabelBrush, new Point(ptCur.X+(secondary ? MajorTickWidth : -MajorTickWidth)
                          , ptCur.Y), drawObjects.MajorLabelFormat);
                      }
                    }
                    else
                    {
                      g.DrawString(m_axis.TickString(cur), m_axis.TickLabelFont
                        , drawObjects.MajorLabelBrush, new Point(ptCur.X+(secondary ? MajorTickWidth : -MajorTickWidth)
                        , ptCur.Y), drawObjects.MajorLabelFormat);
                    }
                  }
                }
                else
                {
                  // A tick below the previous label's top means overlap, so this decade and factor
                  // are rejected.
                  if(ptCur.Y > lastLabelY)
                  {
                    return false;
                  }
                  SizeF size = g.MeasureString(m_axis.TickString(cur), m_axis.TickLabelFont);
                  lastLabelY = ptCur.Y - size.Height;
                }
              }
            }
          }
        }
        start *= 10;
        cur = start;
      }
      return true;
    }
    #endregion
  }
}
