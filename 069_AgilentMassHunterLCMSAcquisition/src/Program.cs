/*
 * Entry point that passes the process's full raw command line to CustomActions and logs any
 * exception that escapes.
 */
using System;
using Agilent.MassHunter.LCMS.Acquisition.InstallationCustomActions;


namespace Agilent.MassHunter.LCMS.Acquisition.InstallationCustomActions
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string location = "Program.Main";
            try
            {
                CustomActions caction = new CustomActions();
                // Environment.CommandLine contains the executable path as well as the options, and
                // the regexes search all of it as one string.
                caction.ProcessCmdParameters(Environment.CommandLine);
            }
            catch (Exception e)
            {
                Logger.LogErrorMessage(string.Format("{0}: {1}", location, e.ToString()));
            }
        }
    }
}
