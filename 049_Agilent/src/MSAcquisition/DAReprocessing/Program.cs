using System;
using System.Windows.Forms;

namespace Agilent.MSAcquisition.DAReprocessing
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first window is created, otherwise
            // SetCompatibleTextRenderingDefault throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the message loop until the main form closes; STAThread is required for the
            // hosted ActiveX control.
            Application.Run(new frmReprocessingUtility());
        }
    }
}
