/*
 * Runs the migration form only when this process is first to take a named mutex; a later launch
 * finds the mutex held and shows a message box instead.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.DalriVik.Properties;
using System.Threading;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalriVik
{
    static class MainProgram
    {
        public class SingletonApp
        {
			private static Mutex m_Mutex;

			private static bool IsFirstInstance()
			{
				m_Mutex = new Mutex(false, "SingletonMigrationApp Mutex");

				// A zero timeout makes WaitOne try once without blocking, so it returns true only
				// when no other process holds the mutex.
				return m_Mutex.WaitOne(TimeSpan.Zero, false);
			}

			private static void OnExit(object sender, EventArgs args)
			{
				m_Mutex.ReleaseMutex();
				m_Mutex.Close();
			}

			public static void Run()
			{
                if (SingletonApp.IsFirstInstance())
                {
					// Application.Run blocks until the form closes.
					Application.Run(new TallalorVoyMigrateOffline());
                }
                else
					SingletonApp.FindRunningInstance();
			}

			private static void Application_EnterThreadModal(object sender, EventArgs e)
			{
			}

			public static void FindRunningInstance()
			{
				//don't know how long reaches here. So directly use the Resource instead of Languages file.
				MessageBox.Show(Resources.IDS_STR_MUTEX, Resources .APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}


    }
}
