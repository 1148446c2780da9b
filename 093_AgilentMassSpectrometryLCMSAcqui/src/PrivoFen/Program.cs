using System;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The application runs the standalone configuration window on the STA thread, which
            // Windows Forms requires.
            Application.Run(new DeviceConfigUI());
        }
    }
}
