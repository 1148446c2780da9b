/*
 * Applies the standard WinForms visual-style and text-rendering defaults, then hands control to
 * the shared application object's Run method.
 */
using System;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.DalriVik;


namespace Agilent.MassSpectrometry.LCMSAcquisition.DalriVik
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
			// Must run before any window is created, because WinForms throws if this default is
			// changed after a window exists.
			Application.SetCompatibleTextRenderingDefault(false);

			MainProgram.SingletonApp.Run();
			// Runs only after Run returns, and ends the process with exit code 1 whatever the
			// outcome.
			Environment.Exit(1);
		}
	}
}
