/*
 * Starts the Windows Forms application on an STA thread. It passes a module name to TraceMe, hooks
 * a handler for unhandled UI-thread exceptions, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace WinFormGrid
{
    /// <summary>
    /// Main program
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            TraceMe.TR_SET_MODULE("SourceOptimizer");
            // The handler is attached before Application.Run so that exceptions thrown on the UI
            // thread reach it instead of the default error dialog.
            Application.ThreadException+= new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)  // Handle UI exceptions
        {
            // result starts as Cancel, so if both dialogs fail the Abort check below does not
            // fire; Exit has already been requested in that case.
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = MessageBox.Show(("Windows Forms Error " + e.Exception), "Main windows error", MessageBoxButtons.AbortRetryIgnore);
            }
            catch
            {
                // If the detailed dialog itself throws, a shorter one is tried, and
                // Application.Exit runs in finally whether or not it shows. Retry or Ignore from
                // the first dialog simply return, and the application keeps running.
                try
                {
                    result = MessageBox.Show("Fatal Windows Forms Error", "Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
                Application.Exit();
        }

    }
}
