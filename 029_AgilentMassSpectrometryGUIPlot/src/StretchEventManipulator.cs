/*
 * Stretches an axis by dragging, changing only the axis maximum while the minimum stays fixed. On
 * linear axes the data value under the press point, computed once at construction, is kept under
 * the mouse. On log axes the maximum is instead scaled by the pixel distance in log space. As with
 * the shift manipulator, OnStart snapshots the zoom state and OnEnd pushes it onto the zoom
 * history. Moves are ignored when the mouse sits on or past the minimum end, or when the new
 * maximum would collapse onto or below the minimum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Agilent.MassSpectrometry.EventManipulating.Model;

namespace Agilent.MassSpectrometry.GUI.Plot
{
  public class StretchEventManipulator : PlotEventManipulatorBase
  {
    private const string CatError = "[ERROR] StretchEventManipulator";

    Axis		m_axis;
    Point		m_startPoint;
    double      m_max; // axis max value when stretch starts
    double      m_startData;

	private ZoomInfo zoomInfo;

    public StretchEventManipulator(IEventContext context, Axis axis, Point startPoint)
      : base(context)
	{
      if ( axis == null ) {
        throw new ArgumentNullException("axis");
      }

      m_axis		  = axis;
      m_startPoint = startPoint;
      m_max        = m_axis.MaxValue;

      // Pane axes convert control pixels into pane pixels before the data lookup, matching how
      // mouse coordinates are converted in OnMouseMove.
      int coordinate = ( m_axis.IsHorizontal ? m_startPoint.X : m_startPoint.Y );
      if ( m_axis is PaneAxis ) {
        coordinate = m_axis.ControlCoordinateToPaneCoordinate(coordinate);
      }
      m_startData = m_axis.CoordinateToData(coordinate);
	}

    protected Point StartPoint
    {
      get
      {
        return m_startPoint;
      }
    }

    protected double StartData
    {
      get
      {
        return m_startData;
      }
    }

    protected double OriginalMaxValue
    {
      get
      {
        return m_max;
      }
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

      Control control = ( sender as Control);
      control.Cursor = ( m_axis.IsHorizontal ? PlotEventManipulatorBase.HorizontalStretchCursor : PlotEventManipulatorBase.VerticalStretchCursor );

      if ( ! control.Capture ) {
        Pop();
        return;
      }

      bool isHorizontal = m_axis.IsHorizontal;

      // 
      //				 Axis Rectangle
      //       Start +--------+-----+ End
      //             |        |     |
      //             |        |     |
      //        Mapped Min   Mouse   Max

      int minCoordinate = ( isHorizontal ? m_axis.Bounds.Left : m_axis.Bounds.Bottom );
      // Screen y grows downward, so a vertical axis's minimum lies at Bottom, the larger pixel
      // value.
      int maxCoordinate = ( isHorizontal ? m_axis.Bounds.Right : m_axis.Bounds.Top );
      int mouseCoordinate = ( m_axis is PaneAxis ? 
                              m_axis.ControlCoordinateToPaneCoordinate(isHorizontal ? e.X : e.Y) :
                              isHorizontal ? e.X : e.Y );

      double min = m_axis.MinValue;
      double max = m_axis.MaxValue;

      try {
        double newMax = 0;
        if ( m_axis.IsLogScale ) {
          // Example: bounds 0..100, min 1, original max 100; dragging 50 pixels left gives log max
          // (150-0)*(2-0)/100+0 = 3, so max becomes 1000.
          double pixelDelta = isHorizontal ? ( m_startPoint.X - e.X ) : ( m_startPoint.Y - e.Y );
          // caculate the mapped max value
          newMax = maxCoordinate + pixelDelta;
          newMax = ( newMax - minCoordinate ) * ( Math.Log(m_max,10) - Math.Log(min,10) ) / ( maxCoordinate - minCoordinate ) + Math.Log(min,10);
          newMax = Math.Pow(10,newMax);
          // A maximum at or below the fixed minimum would invert or collapse the scale, so the
          // move is ignored.
          if ( newMax <= min )
            return;
        }
        else {
          if ( isHorizontal ) {
            // A mouse at or left of the minimum pixel would divide by zero or flip the sign, so
            // the move is skipped.
            if ( minCoordinate >= mouseCoordinate ) {
              return;
            }

            // Solves for the max that puts m_startData at the mouse pixel: bounds 0..100, min 0
            // and start data 50 with the mouse at 25 give 50*100/25 = 200.
            newMax = ( m_startData - min ) * ( maxCoordinate - minCoordinate ) / ( mouseCoordinate - minCoordinate ) + min;
            // Spans under 0.001 data units are rejected so the axis cannot collapse.
            if ( newMax - min < 0.001 )
              return;
          }
          else {
            // The guard is reversed because the mouse must stay above the bottom edge in screen
            // pixels.
            if ( minCoordinate <= mouseCoordinate ) {
              return;
            }

            newMax = ( m_startData - min ) * ( maxCoordinate - minCoordinate ) / ( mouseCoordinate - minCoordinate ) + min;
            if ( newMax - min < 0.001 )
              return;
          }
        }
        m_axis.MaxValue = newMax;
        control.Update();
      }
      catch ( Exception ex ) {
        Trace.WriteLineIf(ts.TraceError,ex,CatError);
        throw;
      }
    }

    public override void OnMouseUp(object sender, MouseEventArgs e)
    {
      base.OnMouseUp (sender, e);
      Pop();
    }
    #endregion

    public override void OnDragStart(PlotControl control, Point startPoint, MouseEventArgs e)
    {
      // If implement drag support for this manipulator, set Dragging = true instead popup the manipulator
      Dragging = true;
    }
  }
}
