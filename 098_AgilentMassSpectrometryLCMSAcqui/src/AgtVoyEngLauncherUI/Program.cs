using System;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyEngLauncherUI
{
    /// <summary>
    /// Makes sure only one launcher runs, using a named mutex.
    /// </summary>
    static class Program
    {
        private static System.Threading.Mutex m_Mutex;

        /// <summary>
        /// Check for first instance.
        /// </summary>
        /// <returns></returns>
        private static bool IsFirstInstance()
        {
            bool bCreatedNew = false;
            try
            {
                // The mutex name is shared by every process on the session, so each copy of the
                // launcher opens the same mutex.
                m_Mutex = new System.Threading.Mutex(false, "AgtVoyEngLauncher");

                // Aquire the control of a Mutex. WaitOne checkes the created mutex for 
                // ownership. If the mutex is not owned by any process, then the 
                // particular process having the mutex is made the owner, else this is False.
                bCreatedNew = m_Mutex.WaitOne(TimeSpan.Zero, false);// Wait for 0 seconds to aquire the mutex control.

                return bCreatedNew;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private static void OnExit(object sender, EventArgs args)
        {
            try
            {
                // Releasing fails if this thread does not own the mutex, so errors are ignored on
                // the way out.
                m_Mutex.ReleaseMutex();
                m_Mutex.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (IsFirstInstance())
            {
                Application.EnableVisualStyles();
                // The exit handler is registered only after ownership is gained, so a second
                // instance never tries to release the mutex.
                Application.ApplicationExit += new EventHandler(OnExit);
                Application.SetCompatibleTextRenderingDefault(false);

                LauncherUI objLauncherUI = new LauncherUI();
               
                Application.Run(objLauncherUI);
            }
            else
            {
                //show message to say LauncherUI already running..lets close this instance!
                MessageBox.Show(Resources.IDS_STR_LAUNCHERUI_ALREADY_RUNNING,
                    Resources.IDS_STR_LAUNCHERUI_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }
        }
    }
}
