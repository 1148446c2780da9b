using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    /// <summary>
    /// Tool strip that acts on the first click even when its window is not yet active.
    /// </summary>
    public class CustomToolStrip : ToolStrip
    {
        //to enable click through
        private bool clickThrough = true;

        /// <summary>
        /// The base handler runs first so its answer is in m.Result before it is changed.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //call base wnd proc
            base.WndProc(ref m);

            //if clicked on window which is already selected, do not select/activate
            if (this.clickThrough && m.Msg == NativeConstants.WM_MOUSEACTIVATE &&
                m.Result == (System.IntPtr)NativeConstants.MA_ACTIVATEANDEAT)
                m.Result = (System.IntPtr)NativeConstants.MA_ACTIVATE;
        } 
    }

    /// <summary>
    /// Only holds constants; the private constructor stops anyone creating an instance.
    /// </summary>
    internal sealed class NativeConstants
    {
        private NativeConstants() {}
        /// <summary>
        /// Windows sends this message when a mouse button is pressed in an inactive window.
        /// </summary>
        internal const uint WM_MOUSEACTIVATE = 0x0021;
        internal const uint MA_ACTIVATE = 1;
        /// <summary>
        /// The "and eat" results throw the click away after activating; the tool strip turns that
        /// into a plain activate so the button acts.
        /// </summary>
        internal const uint MA_ACTIVATEANDEAT = 2;
        internal const uint MA_NOACTIVATE = 3;
        internal const uint MA_NOACTIVATEANDEAT = 4;
    }
}
