/*
 * Event data carrying a single Pane, set once in the constructor and exposed read-only.
 */
using System;

namespace Agilent.MassSpectrometry.GUI.Plot.Events
{
  public class PaneEventArgs : EventArgs
  {
    private Pane m_pane;
    
    public PaneEventArgs(Pane pane)
    {
      m_pane = pane;
    }

    public Pane Pane
    {
      get
      {
        return m_pane;
      }
    }
  }
}
