namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    using System;
    using System.IO;
    using System.Reflection;
    using SplashScreen = Agilent.MassSpectrometry.CommonControls.LansaLio.SplashScreen;
    using IAgtSplashScreen = Agilent.MassSpectrometry.CommonControls.LansaLio.ILansaLio;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

    /// <summary>
    /// Manages the splash screen display and about box display.
    /// </summary>
    class SplashScreenManager
    {
        #region Member Variables

        /// <summary>
        /// This object provides access to the splashscreen object that is loaded.
        /// </summary>
        private IAgtSplashScreen m_splashScreen;

        #endregion

        #region Public Members

        /// <summary>
        /// This routine would load the splash screen using the app id passed.
        /// </summary>
        /// <param name="app_Id">Application Id the Splash Screen to be displayed against.</param>
        internal void LoadSplashScreen(string app_Id)
        {
            string methodName = "SplashScreenManager::LoadSplashScreen";
            TraceMe.Entry(TraceLevel.Off, methodName);
            try
            {
                // The .splash file is looked for beside the entry executable, named
                // <appId>.splash.
                Assembly executingAssembly = Assembly.GetEntryAssembly();
                string splashScreenName = Path.Combine(Path.GetDirectoryName(
                                        executingAssembly.Location), app_Id + ".splash");

                m_splashScreen = new SplashScreen();
                m_splashScreen.FontColor = Globals.DEF_FONT_COLOR;
                m_splashScreen.FontFamily = "Arial";
                m_splashScreen.FontSize = 12;
                m_splashScreen.FontStyle = System.Drawing.FontStyle.Bold;

                // if there is a splash screen provided with the .exe.config then use that splash screen. 
                // Else default splash screen will be used from the dll.
                if (!string.Equals(app_Id, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    // A missing file is not an error. The default splash is shown instead.
                    if (File.Exists(splashScreenName))
                    {
                        m_splashScreen.Init(splashScreenName);
                    }
                }

                m_splashScreen.Show();
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, methodName, "Exception:- " + exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }

        /// <summary>
        /// Close the splash screen.
        /// </summary>
        internal void CloseSplashScreen()
        {
            TraceMe.Entry(TraceLevel.Off, "SplashScreenManager::CloseSplashScreen()");

            // Throws NullReferenceException unless LoadSplashScreen or ShowAboutBox ran earlier.
            // Clearing the field afterwards makes ShowAboutBox build a new instance.
            m_splashScreen.Close();
            m_splashScreen = null;

            TraceMe.Exit(TraceLevel.Off, "SplashScreenManager::CloseSplashScreen()");
        }

        /// <summary>
        /// Show the about box.
        /// </summary>
        internal void ShowAboutBox(string applicationID)
        {
            string methodName = "SplashScreenManager::ShowAboutBox";
            TraceMe.Entry(TraceLevel.Off, methodName);
            try
            {
                // An open splash is reused for the about box. A new one is built only after
                // CloseSplashScreen or when none was loaded.
                if (m_splashScreen == null)
                {
                    Assembly executingAssembly = Assembly.GetEntryAssembly();
                    string splashScreenName = Path.Combine(Path.GetDirectoryName(
                                            executingAssembly.Location), applicationID + ".splash");

                    m_splashScreen = new SplashScreen();
                    m_splashScreen.FontColor = Globals.DEF_FONT_COLOR;
                    m_splashScreen.FontFamily = "Arial";
                    m_splashScreen.FontSize = 12;
                    m_splashScreen.FontStyle = System.Drawing.FontStyle.Bold;

                    // if there is a splash screen provided with the .exe.config then use that splash screen. 
                    // Else default splash screen will be used from the dll.
                    if (!string.Equals(applicationID, "Console", StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(splashScreenName))
                        {
                            m_splashScreen.Init(splashScreenName);
                        }
                    }
                }

                // This show has to be a modal dialog,
                // Because of an issue found with ValSup Application.
                // This has a potential to be solved in the spash screen dll itself
                // Before trying to do ShowDialog on the Splash screen itself.
                m_splashScreen.ShowAboutBox();
            }
            catch (Exception exception)
            {
                TraceMe.TracePrint(TraceLevel.Verbose, methodName, "Exception:- " + exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.Verbose, methodName);
            }
        }
        #endregion
    }
}
