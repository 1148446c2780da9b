/*
 * Lets the first click on an inactive window both activate it and reach the tool strip, by turning
 * activate-and-eat into activate.
 */
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition
{
	public class CustomToolStrip : ToolStrip
	{
		bool clickThrough = true;
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (clickThrough && m.Msg == NativeConstants.WM_MOUSEACTIVATE &&
					m.Result == (System.IntPtr)NativeConstants.MA_ACTIVATEANDEAT)
				m.Result = (System.IntPtr)NativeConstants.MA_ACTIVATE;
		}
	}
}
