/*
 * Pans an axis by mouse drag, moving the axis range captured at construction by the pixel distance
 * from the start point, converted through the axis's data/coordinate mapping. OnStart snapshots
 * the plot's zoom state and OnEnd pushes that snapshot onto the zoom history, so the pan can be
 * undone as one step. Each mouse move recomputes min and max from the stored base range, clamps
 * them inside the axis's preferred range limit, and redraws only when they change. Losing mouse
 * capture or releasing the button pops the manipulator.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Agilent.MassSpectrometry.EventManipulating.Model;

namespace Agilent.MassSpectrometry.GUI.Plot
{
  public class ShiftEventManipulator : PlotEventManipulatorBase
  {
    Axis		m_axis;
    Point		m_startPoint;
    /// <summary>
    /// Range at the last re-base; every move offsets these values, not the live axis values.
    /// </summary>
    double		m_min;
    double		m_max;

	private ZoomInfo zoomInfo;

    public ShiftEventManipulator(IEventContext context, Axis axis, Point startPoint)
      : base(context)
	{
      if ( axis == null ) {
        throw new ArgumentNullException("axis");
      }

      m_axis		 = axis;
      m_min			 = m_axis.MinValue;
      m_max			 = m_axis.MaxValue;
      m_startPoint = startPoint;
	}

    protected Axis Axis
    {
      get
      {
        return m_axis;
      }
    }

	public override void OnStart()
	{
		base.OnStart ();

		// Remember current zoom info 
		this.zoomInfo = new ZoomInfo(this.m_axis.PlotControl);
	}

	public override void OnEnd()
	{
		base.OnEnd ();
		
		this.m_axis.PlotControl.ZoomHistory.Push(this.zoomInfo);
		this.zoomInfo = null;
	}

    #region Event Handling
    public override void OnMouseMove(object sender, MouseEventArgs e)
    {
      base.OnMouseMove (sender, e);

      if ( e == null ) {
        throw new ArgumentNullException("e");
      }

      Control control = ( sender as Control );
      control.Cursor = ( m_axis.IsHorizontal ? PlotEventManipulatorBase.HorizontalShiftCursor : PlotEventManipulatorBase.VerticalShiftCursor );

      // Lost mouse capture means the drag is over, so the manipulator pops instead of panning.
      if ( ! control.Capture ) {
        Pop();
        return;
      }

      bool isHorizontal = m_axis.IsHorizontal;

      // Moving right by 10 pixels gives -10, so both ends become the data values 10 pixels left of
      // where they started.
      int pixelDelta = isHorizontal ? ( m_startPoint.X - e.X ) : ( m_startPoint.Y - e.Y );
      try {
        double minCoordinate = m_axis.DataToCoordinate(m_min);
        minCoordinate += pixelDelta;
        double newMin = m_axis.CoordinateToData((int)Math.Round(minCoordinate,MidpointRounding.AwayFromZero));

        double maxCoordinate = m_axis.DataToCoordinate(m_max);
        maxCoordinate += pixelDelta;
        double newMax = m_axis.CoordinateToData((int)Math.Round(maxCoordinate,MidpointRounding.AwayFromZero));

        // Pixel span kept so that a clamped end can rebuild the other end at the same width.
        double rangeSpan = maxCoordinate - minCoordinate;

        // Now get some info that'll help us with the following protection logic.
        PlotRange range = m_axis.PreferredRangeLimit;

        // This is meant to prevent the max end of the data from being dragged
        // inside the view window.
        if ( newMax > range.Max ) {
          newMax = range.Max;
          maxCoordinate = m_axis.DataToCoordinate(newMax);
          minCoordinate = maxCoordinate - rangeSpan;
          newMin = m_axis.CoordinateToData((int)Math.Round(minCoordinate,MidpointRounding.AwayFromZero));
          // Re-basing at the clamp makes later moves relative to the clamped view, so dragging
          // back responds at once.
          m_startPoint = new Point(e.X, e.Y);
          m_min = newMin;
          m_max = newMax;
        }

        // Same concept as above, but here we're protecting the min end of the
        // data.
        if ( newMin < range.Min ) {
          // This check follows the max clamp, so if both ends overflow, the minimum limit wins.
          newMin = range.Min;
          minCoordinate = m_axis.DataToCoordinate(newMin);
          maxCoordinate = minCoordinate + rangeSpan;
          newMax = m_axis.CoordinateToData((int)Math.Round(maxCoordinate,MidpointRounding.AwayFromZero));
          m_startPoint = new Point(e.X, e.Y);
          m_min = newMin;
          m_max = newMax;
        }

        // Writes and repaints only on a real change.
        if ( m_axis.MinValue != newMin || m_axis.MaxValue != newMax ) {
          m_axis.MinValue = newMin;
          m_axis.MaxValue = newMax;
          m_axis.PlotControl.Update();
        }
      }
      catch ( Exception ex ) {
        Trace.WriteLineIf(ts.TraceError,ex);
        throw;
      }
    }

    public override void OnMouseUp(object sender, MouseEventArgs e)
    {
      base.OnMouseUp (sender, e);
      Pop();
    }
    #endregion

    /// <summary>
    /// Keeps the manipulator active for the drag; the base OnDragStart is not called.
    /// </summary>
    public override void OnDragStart(PlotControl control, Point startPoint, MouseEventArgs e)
    {
      // If implement drag support for this manipulator, set Dragging=true 
      // instead popup the manipulator
      Dragging = true;
    }
  }
}
