/*
 * Reacts to a mouse release on a plot. After the base handling, it hit-tests the release point and
 * converts it to data coordinates of the hit pane. It then hands those coordinates to the parent
 * IBPGraph, both as status text and as the click point that sets collision energies. A sender that
 * is not a PlotControl ends the handler after the base call, and a miss clears the parent's status
 * text. Exceptions are traced and rethrown, and the exit trace runs on every path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Agilent.MassSpectrometry.EventManipulating;
using Agilent.MassSpectrometry.EventManipulating.Model;
using Agilent.MassSpectrometry.GUI.Plot;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Event manipulator for the plot control that passes the clicked point to the owning graph form.
    /// </summary>
    public class DefaultEventManipulator : DefaultEventManipulatorBase
    {
        #region Constructor
        public DefaultEventManipulator(EventContext context)
            : base((IEventContext)context)
        {

        }

        #endregion

        #region Override Mouse Event Methods

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            string strMethodName = "DefaultEventManipulator.OnMouseUp";
            TraceMe.Entry((int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            try
            {
                bool draggingBeforClear = Dragging;
                base.OnMouseUp(sender, e);

                PlotControl aClickedControl = sender as PlotControl;
                if (aClickedControl == null) return;
                // Null when the plot sits in some other container; each later use checks for null,
                // so the hit test and coordinate conversion still run without a parent form.
                IBPGraph frmGraph = aClickedControl.Parent as IBPGraph;
                HitTestInfo hitResult = aClickedControl.HitTest(new Point(e.X, e.Y));
               
                if (hitResult != null)
                {
                    StringBuilder tmp = new StringBuilder();
                    tmp.AppendFormat("HitTest - Type:{0}, Row:{1}, Column:{2}", hitResult.Type, hitResult.Row, hitResult.Column);
                    double x = 0, y = 0;
                    // A hit without a pane yields no data coordinates, so the status text and
                    // click point are left as they were.
                    if (hitResult.Pane != null)
                    {
                        // x and y values taken from the point of mouse click
                        Point pt = hitResult.Pane.ControlPointToPanePoint(e.Location);
                        hitResult.Pane.PointToData(pt, out x, out y);

                        tmp.AppendFormat(" X:{0}, Y:{1}", x, y);
                        // The status line shows the double values, while ClickPoint receives them
                        // narrowed to float with Convert.ToSingle.
                        if (frmGraph != null)
                            frmGraph.StatusText = tmp.ToString();
                        // use this point to update the graph
                        if (frmGraph != null)
                            frmGraph.ClickPoint = new System.Drawing.PointF(Convert.ToSingle(x), Convert.ToSingle(y));
                    }
                }
                else
                {
                    if (frmGraph != null)
                        frmGraph.StatusText = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(
                    (int)TRACE_LEVEL.LEVEL_APIS, strMethodName);
            }
        }


        #endregion
    }
}
