/*
 * Names the trace module, then runs the system configuration dialog as a WinForms application on
 * an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SystemConfiguration
{
	using SyvaTiaTrace;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Called before the form is created, so it comes before every TraceMe call the form
            // makes.
            SyvaTiaTrace.TraceMe.TR_SET_MODULE("SystemConfiguration");
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SystemConfiguration());
        }
    }
}
