/*
 * Carries the data a pane-drawing handler receives: the pane, its rectangle and the Graphics
 * surface to draw on. All three are fixed at construction and exposed read-only.
 */
using System;
using System.Drawing;

namespace Agilent.MassSpectrometry.GUI.Plot.Events
{
  public class DrawPaneEventArgs : EventArgs
  {
    #region Field
    Pane m_pane;
    Rectangle m_rectPane;
    Graphics m_graphics;
    #endregion

    public DrawPaneEventArgs(Pane pane, Rectangle paneRectangle, Graphics g)
    {
      m_pane = pane;
      m_rectPane = paneRectangle;
      m_graphics = g;
    }

    public Pane Pane
    {
      get
      {
        return m_pane;
      }
    }

    public Rectangle PaneRectangle
    {
      get
      {
        return m_rectPane;
      }
    }

    public Graphics Graphics
    {
      get
      {
        return m_graphics;
      }
    }
  }
}
