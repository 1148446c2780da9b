/*
 * Starts a rubber-band selection on drag when the press lands in a pane's plot area, giving the
 * band that area in control coordinates as its limits; anywhere else it pops itself. The hit pane
 * and start point are kept for subclasses, which may override CreateRubberBand, and the
 * manipulator pops when the drag ends.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.MassSpectrometry.EventManipulating.Model;

namespace Agilent.MassSpectrometry.GUI.Plot
{
	/// <summary>
	/// Base class for event ranged selection manipulators with region constrained in x axis
	/// </summary>
	public class XRangeSelectEventManipulatorBase : PlotEventManipulatorBase
	{
    private const string CatVerbose = "[VERBOSE] XRangeSelectEventManipulator";
		private Point				m_startPoint;
		private Pane				m_pane;
		
		public XRangeSelectEventManipulatorBase(IEventContext context)
      : base(context)
		{
      System.Diagnostics.Trace.WriteLineIf(ts.TraceVerbose, "Constructor", CatVerbose);
		}

		// Expose start point by value 
		protected Point StartPoint
		{
      get
      {
        return m_startPoint;
      }
		}

		// Expose plot pane 
		protected Pane Pane
		{
      get 
      {
        return this.m_pane;
      }
    }

    protected virtual IRubberBand CreateRubberBand(Point startPoint, Rectangle region)
    {
      return new XRangeFillBoxRubberBand(startPoint, region);
    }
		
		public override void OnDragStart(PlotControl control, Point startPoint, MouseEventArgs e)
		{
      Trace.WriteLineIf(ts.TraceVerbose, "OnDragStart", CatVerbose);
			
      base.OnDragStart (control, startPoint, e);

      if ( control == null ) {
        throw new ArgumentNullException("control");
      }

			control.Update ();

			m_startPoint = startPoint;

			HitTestInfo hti = control.HitTest(m_startPoint);		

			if ( ( hti != null ) && ( HitTestType.PlotArea == hti.Type ) &&
           ( hti.Pane != null ) ) {
				Rectangle rectBound = hti.Pane.PlotArea.Bounds;
				// Both corners are converted so the region shares the control coordinates of the
				// start point.
				Point p1 = hti.Pane.PanePointToControlPoint(new Point(rectBound.Left,rectBound.Top)); 
				Point p2 = hti.Pane.PanePointToControlPoint(new Point(rectBound.Right,rectBound.Bottom)); 

				m_pane = hti.Pane;
        // Pane is set only on a hit, so after a popped drag it keeps its previous value, null at
        // first.
        base.RubberBand = CreateRubberBand(startPoint, new Rectangle(p1.X,p1.Y,p2.X-p1.X,p2.Y-p1.Y));
			}
			else {
				// A press outside any pane's plot area starts no selection.
				this.Pop();
			}			
		}

		public override void OnDragEnd(PlotControl control, MouseEventArgs e)
		{
      Trace.WriteLineIf(ts.TraceVerbose, "OnDragEnd", CatVerbose);

      base.OnDragEnd (control, e);
			this.Pop();
		}
	}
}
