/*
 * Entry point: takes an optional method name from the first command-line argument, opens the
 * AuditTrailViewer form with it and, once the form's message loop ends, kills its own process. The
 * trace module is registered before any other trace call, because TraceMe ignores every call until
 * a module ID exists.
 */
using System;
using System.Windows.Forms;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.AgtAuditTrailViewer.Properties;

namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                TraceMe.TR_SET_MODULE(Globals.TRACE_KEY);
                TraceMe.Entry(1, "AuditTrailViewer : Main");

                string method = String.Empty;
                // With no arguments the method stays an empty string, not null.
                if (args.GetLength(0) > 0)
                    method = args[0];

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                AuditTrailViewer auditTrailViewer = new AuditTrailViewer();
                auditTrailViewer.Method = method;
                Application.Run(auditTrailViewer);

                // Runs only after Application.Run returns; an exception before this point is shown
                // in a message box instead.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AuditTrailViewer : Main", "Error: " + ex.Message);
                MessageBox.Show(ex.Message, Resources.Audit_Trail_Viewer, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                TraceMe.Exit(1, "AuditTrailViewer : Main");
            }
        }
    }
}
