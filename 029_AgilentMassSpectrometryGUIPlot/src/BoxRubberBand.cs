namespace Agilent.MassSpectrometry.GUI.Plot
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
	using Agilent.MassSpectrometry.EventManipulating;

  /// <summary>
  /// Rubber band drawn as a box.
  /// </summary>
  public class BoxRubberBand: RubberBand
  {
    private Point m_startPoint;
    private Rectangle m_region;

    /// <summary>
    /// Initializes a new instance of <see cref="BoxRubberBand"/>.
    /// </summary>
    /// <param name="startPoint">Start point of the box.</param>
    public BoxRubberBand(Point startPoint): this(startPoint, Rectangle.Empty) {}

    /// <summary>
    /// Initializes a new instance of <see cref="BoxRubberBand"/>.
    /// </summary>
    /// <param name="startPoint">Start point of the box.</param>
    /// <param name="region">The region where this rubber band is bound.</param>
    public BoxRubberBand(Point startPoint, Rectangle region)
    {
      m_region = region;

      // An empty region means the band is not bounded, and the start point is used as given.
      if(m_region.Equals(Rectangle.Empty))
      {
        m_startPoint = startPoint;
      }
      else
      {
        // The start point is clamped into the region, so the box can never begin outside it.
        m_startPoint.X = Math.Max(startPoint.X, m_region.Left);
        m_startPoint.X = Math.Min(m_startPoint.X, m_region.Right);
        m_startPoint.Y = Math.Max(startPoint.Y, m_region.Top);
        m_startPoint.Y = Math.Min(m_startPoint.Y, m_region.Bottom);
      }
    }

    /// <summary>
    /// Start point of this rubber band.
    /// </summary>
    public Point StartPoint
    {
      get{ return m_startPoint; }
    }

    /// <summary>
    /// The region where this rubber band is bound.
    /// </summary>
    public Rectangle Region
    {
      get{ return m_region; }
    }

    /// <summary>
    /// Move the rubber band to the specified point.
    /// </summary>
    /// <param name="ctrl">Control where rubber band is being drawn.</param>
    /// <param name="position">Point to move.</param>
    public override void MoveTo(Control ctrl, Point position)
    {
      // Each move is clamped the same way, so both corners always stay inside the bound region.
      if(!m_region.Equals(Rectangle.Empty))
      {
        position.X = Math.Max(position.X, m_region.Left);
        position.X = Math.Min(position.X, m_region.Right);
        position.Y = Math.Max(position.Y, m_region.Top);
        position.Y = Math.Min(position.Y, m_region.Bottom);
      }

      base.MoveTo(ctrl, position);
    }

    /// <summary>
    /// Draws this rubber band.
    /// </summary>
    /// <param name="ctrl">Control to hold this band.</param>
    /// <param name="point">Position to draw.</param>
    protected override void Draw(Control ctrl, Point point)
    {
      using(Graphics g = ctrl.CreateGraphics())
      {
        // The corners are ordered with Min/Max, so the box is drawn correctly whichever way it is
        // dragged.
        Agilent.MassSpectrometry.GUI.Plot.GraphicsHelper.DrawRectangleInvert(
          g, Math.Min(m_startPoint.X, point.X), Math.Min(m_startPoint.Y, point.Y), 
          Math.Max(m_startPoint.X, point.X), Math.Max(m_startPoint.Y, point.Y), Color.White);
      }
    }
  }
}
