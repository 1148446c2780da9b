/*
 * Zooms an axis symmetrically about the centre of the range captured at construction, using the
 * accumulated mouse-wheel delta. It stays active only while Control is held: a key-down without
 * Control, any key-up, or the control losing focus pops it. Dispose unhooks the focus handler.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.EventManipulating.Model;

namespace Agilent.MassSpectrometry.GUI.Plot
{
  public class WheelStretchEventManipulator : PlotEventManipulatorBase
  {
    PlotControl	m_control;
    Axis		m_axis;
    double		m_minX;
    double		m_maxX;
    int		m_wheel;

    public WheelStretchEventManipulator(IEventContext context, PlotControl control, Axis axis)
      : base(context)
	{
      if ( control == null ) {
        throw new ArgumentNullException("control");
      }

      if ( axis == null ) {
        throw new ArgumentNullException("axis");
      }

      m_control = control;
      m_control.LostFocus += new EventHandler(OnLostFocus);
      m_axis = axis;
      
      m_minX = m_axis.MinValue;
      m_maxX = m_axis.MaxValue;
	}

    protected override void Dispose(bool disposing)
    {
      if ( disposing ) {
        if ( m_control != null ) {
          m_control.LostFocus -= new EventHandler(OnLostFocus);
          m_control = null;
        }
        m_axis = null;
      }
      base.Dispose (disposing);
    }

    #region Event Handling
    public override void OnMouseWheel(object sender, MouseEventArgs e)
    {
      if ( e == null ) {
        throw new ArgumentNullException("e");
      }

      // m_wheel accumulates negated deltas, so a wheel-up notch of 120 narrows a width of 50 to 50
      // - 12 = 38.
      int wheel = m_wheel - e.Delta;

      double width =  m_maxX - m_minX;
      double newwidth = width + wheel / 10.0;
      // A negative width would invert the axis, so that notch is dropped and not added to the
      // total.
      if ( newwidth < 0 ) {
        return;
      }		
      m_wheel = wheel;
      double newX = (m_minX+m_maxX)/2.0f;
      double newMinX =  newX - newwidth / 2.0f;
      double newMaxX =  newX + newwidth / 2.0f;

      m_axis.MinValue = newMinX;
      m_axis.MaxValue = newMaxX;
    }

    public override void OnKeyDown(object sender, KeyEventArgs e)
    {
      base.OnKeyDown (sender, e);

      if ( e == null ) {
        throw new ArgumentNullException("e");
      }

      if ( ( (int)Keys.Control & (int)e.Modifiers ) == 0 ) {
        Pop();
      }
    }

    public override void OnKeyUp(object sender, KeyEventArgs e)
    {
      base.OnKeyUp (sender, e);
      Pop();
    }

    private void OnLostFocus(object sender, EventArgs e)
    {
      Pop();
    }
    #endregion
  }
}
