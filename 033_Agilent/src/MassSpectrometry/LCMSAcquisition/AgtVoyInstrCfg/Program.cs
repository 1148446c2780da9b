/*
 * Entry point of the instrument configuration application. It names its trace module first, then
 * refuses to start if another copy of this executable is running or if
 * InstrCfgUtils.AreProcessesRunning reports true, showing an information box in either case.
 * Otherwise it runs frmInstrConfig with the command-line arguments and ends its own process once
 * the form closes. Any exception from these steps is traced with its full text and shown to the
 * user as an error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.AgtVoyInstrCfg.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    static class Program
    {

        /// <summary>
        /// TraceMe's Entry, Exit and print calls do nothing until this key has been registered
        /// through TR_SET_MODULE.
        /// </summary>
        internal const string INSTR_CONFIG_TRACEKEY = "InstrCfg";

        /***********************************************************************/
        private static bool IsAnotherInstrumentConfigAppRunning()
        {
            TraceMe.Entry(3, "Program.IsAnotherInstrumentConfigAppRunning");

            try
            {
                // Find our own exe name
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // Under a host process the entry assembly is the host, so a count by its name
                // would be wrong; the check is skipped.
                if (entryAssembly != typeof(Program).Assembly)
                    // typical when VS debugging...  We cannot handle that
                    return false;
                string procName = Path.GetFileNameWithoutExtension(entryAssembly.Location);

                // Now find number of processes with the same name
                Process[] ps = Process.GetProcessesByName(procName);

                // The list includes the current process, so two copies give Length 2 and a result
                // of true.
                return (ps.Length > 1);
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint(
                    1,
                    "Program.IsAnotherInstrumentConfigAppRunning",
                    "Exception: " + e.Message);
                // Rethrown so that Main's catch reports it and the form is never opened.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "Program.IsAnotherInstrumentConfigAppRunning");
            }
        }
        
        /***********************************************************************/
        [STAThread]
        static void Main(string[] args)
        {
            //Initialize Trace with moduleKey.
            TraceMe.TR_SET_MODULE(INSTR_CONFIG_TRACEKEY);

            TraceMe.Entry(1, "Program.Main");

            try
            {
                if (IsAnotherInstrumentConfigAppRunning())
                {
                    InstrCfgUtils.InfoMsgBox(Resources.AnotherInstanceDetected);
                    return;
                }

                if (InstrCfgUtils.AreProcessesRunning())
                {
                    InstrCfgUtils.InfoMsgBox(Resources.EnginesOrConsoleRunning);
                    return;
                }

                // The wait cursor shows while the form loads and is cleared in the finally block.
                Application.UseWaitCursor = true;
                Application.EnableVisualStyles();
                frmInstrConfig frmConfig = new frmInstrConfig(args);
                Application.Run(frmConfig);

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                // Ends the process right after the form closes, even if other threads are still
                // running.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (System.Exception e)
            {
                // The trace gets the full exception text with the stack trace, while the user sees
                // only the message.
                TraceMe.TracePrint(
                    1,
                    "Program.Main",
                    "Exception: " + e.ToString());
                MessageBox.Show(e.Message, Resources.Title, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Application.UseWaitCursor = false;
                TraceMe.Exit(1, "Program.Main");
            }
        }
    }
}
