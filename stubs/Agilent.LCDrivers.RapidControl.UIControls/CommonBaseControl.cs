// Stand-in for the LC drivers' shared UI controls (outside code): helpers of a driver's controls.
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public static class CommonBaseControl
    {
        /// <summary>Right-aligns the text of a label, keeping its start in view when it is wider than the label.</summary>
        public static void UpdateRightAlignedText(Label label)
        {
            var size = TextRenderer.MeasureText(label.Text, label.Font);
            label.TextAlign = size.Width > label.Width ? System.Drawing.ContentAlignment.MiddleLeft : System.Drawing.ContentAlignment.MiddleRight;
        }
    }
}
