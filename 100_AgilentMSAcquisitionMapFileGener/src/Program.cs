/*
 * Starts the map file generator by setting the trace module name and enabling visual styles, then
 * running the MidaRel form's message loop until that form closes. Any exception that escapes the
 * loop is traced and shown in an error box with no owner window instead of ending the process
 * unhandled, and the exit trace is written on both paths.
 */
using System;
using System.Windows.Forms;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            TraceMe.TR_SET_MODULE("MapGen");
            TraceMe.Entry((int) TraceFlags.ETTraceCategory_Command_Route, "MapFileGenerator.Program::Main()");
            try
            {
                Application.EnableVisualStyles();
                // Both settings must come before any window is created, because Windows Forms
                // throws if SetCompatibleTextRenderingDefault runs after the first window exists.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MidaRel());
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int) TraceFlags.ETTraceCategory_Command_Route, "Main", ex.Message);
                MessageBox.Show(ex.Message, Resources.IDS_STR_MAPFILE_GENERATOR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit((int) TraceFlags.ETTraceCategory_Command_Route, "MapFileGenerator.Program::Main()");
            }
        }
    }
}
