/*
 * Starts the acquisition console application. Main sets the Windows Forms defaults, hands the
 * command line to SingletonApp.Run and kills its own process once Run returns. Run reads the first
 * argument as the acquisition mode, which defaults to "Console". In that mode a named mutex lets
 * only one process open the form, and a second process just shows a notice; any other mode opens a
 * form without that check and may take a /Method= argument. Two process-wide handlers trace
 * unhandled exceptions and show them in an error dialog, and the non-UI handler kills the process
 * when the runtime reports the exception as terminating.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using TallalorVoyErrorDialog = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaErrorDialog;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Windows Forms throws InvalidOperationException if this is called after the first
            // window has been created, so it has to stay ahead of Run.
            Application.SetCompatibleTextRenderingDefault(false);

            // Automatic defers to the application configuration; the CatchException call at the
            // start of Run replaces this setting before any form exists.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.Automatic);

            #region Purpose: Executed only once by a single instance of the application process tree.

            // Returns once the form's message loop ends, or at once when no form is run, as for a
            // second console instance.
            MainProgram.SingletonApp.Run(args);

            // Kill ends the process immediately, so foreground threads still running do not keep
            // it alive, and no later cleanup code runs.
            Process.GetCurrentProcess().Kill();
           
            #endregion
        }
    }

    #region Namespace MainProgram

    /// <summary>
    /// Holds the single-instance launcher and the two exception handlers it registers;
    /// TraceLevelError is the level passed to every trace call in those handlers.
    /// </summary>
    internal static class MainProgram
    {
        /// <summary>
        /// Trace level used for error tracing.
        /// </summary>
        private const int TraceLevelError = 1;

        public class SingletonApp
        {
            #region Private Members

            /// <summary>
            /// Kept in a static field so the mutex handle stays open while the process runs; if the
            /// object were collected and its last handle closed, a later process could create and
            /// own a fresh mutex of the same name.
            /// </summary>
            private static System.Threading.Mutex m_Mutex;

            #endregion

            #region Public Method - Run

            public static void Run(string [] args)
            {
                // Get the correct instrument configuration database
                Configuration.ConfigurationManager.SetVariables();

                // Must also precede the first window; CatchException sends UI-thread exceptions to
                // Application_ThreadException instead of ending the process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                
                var dataAcqMode = "Console";
                var isReadOnlyMode = false;
                var disableTaskEventMessages = false;
                string methodToOpen = null;

                if (args != null && 0 < args.Length)
                {
                    // The first argument is always taken as the mode, so args {"/ReadOnly"} gives
                    // mode "/ReadOnly", takes the non-console branch, and still sets
                    // isReadOnlyMode in its loop.
                    dataAcqMode = args[0];
                }

                if (String.Equals(dataAcqMode, "Console", StringComparison.OrdinalIgnoreCase))
                {
                    // A second console-mode process fails to take the mutex and only gets the
                    // notice from FindRunningInstance.
                    if (IsFirstInstance())
                    {
                        //Process the arguement strings
                        if (args.Length > 0)
                        {
                            // The loop also visits args[0], the mode word, which matches neither
                            // flag; the comparisons ignore case.
                            foreach (string arg in args)
                            {
                                if (String.Equals(arg, "/ReadOnly", StringComparison.OrdinalIgnoreCase))
                                {
                                    isReadOnlyMode = true;
                                }

                                if (String.Equals(arg, "/NoEventMessages", StringComparison.OrdinalIgnoreCase))
                                {
                                    disableTaskEventMessages = true;
                                }
                            }
                        }

                        var appConsoleForm = new AppConsoleForm(dataAcqMode, isReadOnlyMode, disableTaskEventMessages);

                        // ShouldProceed is decided by the form's constructor; when false the
                        // message loop is skipped and Run returns.
                        if (appConsoleForm.ShouldProceed)
                        {
                            Application.Run(appConsoleForm);                        
                        }
                    }
                    else
                    {
                        FindRunningInstance();
                    }
                }
                else
                {
                    if (args.Length > 0)
                    {
                        foreach (string arg in args)
                        {
                            if (String.Equals(arg, "/ReadOnly", StringComparison.OrdinalIgnoreCase))
                            {
                                isReadOnlyMode = true;
                            }

                            if (String.Equals(arg, "NoEventMessages", StringComparison.OrdinalIgnoreCase))
                            {
                                disableTaskEventMessages = true;
                            }

                            // For the argument /Method="abc.m" the text after the prefix is
                            // "\"abc.m\"", and Trim('"') strips only the outer quotes, giving
                            // abc.m.
                            if (arg.StartsWith("/Method=", StringComparison.OrdinalIgnoreCase))
                            {
                                methodToOpen = arg.Substring("/Method=".Length).Trim('"');
                            }
                        }
                    }

                    // MethodToOpen is assigned after construction, so the constructor cannot see
                    // it; it stays null unless a /Method= argument was given.
                    var appConsoleForm = new AppConsoleForm(dataAcqMode, isReadOnlyMode, disableTaskEventMessages);
                    appConsoleForm.MethodToOpen = methodToOpen;

                    if (appConsoleForm.ShouldProceed)
                    {
                        Application.Run(appConsoleForm);
                    }
                }
            }

            #endregion

            #region Public Method - FindRunningInstance

            public static void FindRunningInstance()
            {
                // Only informs the user with a message box; it does not contact or activate the
                // process that owns the mutex.
                System.Windows.Forms.MessageBox.Show(Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties.Resources.IDS_STR_MUTEX,
                       Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio.Properties.Resources.IDS_STR_TITLE,
                       System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }

            #endregion

            #region Private static Methods

            /// <summary>
            /// WaitOne with a zero timeout returns at once: true when this thread now owns the
            /// named mutex, false when another process holds it; if the last owner exited without
            /// releasing it, the call throws AbandonedMutexException.
            /// </summary>
            private static bool IsFirstInstance()
            {
                // Create a mutex
                m_Mutex = new Mutex(false, "SingletonApp Mutex");
                bool ownerShip = false; // Default to the application is not the first instance

                // Check if we already own the mutex
                ownerShip = m_Mutex.WaitOne(TimeSpan.Zero, false);

                // All done
                return ownerShip;
            }

            /// <summary>
            /// ReleaseMutex has to run on the thread that acquired the mutex in IsFirstInstance and
            /// throws if that thread does not own it.
            /// </summary>
            private static void OnExit(object sender, System.EventArgs args)
            {
                // Release the mutex
                m_Mutex.ReleaseMutex();
                m_Mutex.Close();
            }
            #endregion
        }

        /// <summary>
        /// Handler for all exceptions arising from non-UI code paths in the application in case of XP.
        /// </summary>
        /// <remarks>
        /// Note:
        /// This mode handler will be invoked by .NET runtime & it will take care of,
        /// sending the appropriate event to the UI thread, presenting error dialog
        /// to the user with proper exception details & terminating/continuing application
        /// based on the value of e.IsTerminating property.
        /// e.IsTerminating flag decides whether to present "Continue" option to the user or not on the
        /// error dialog & consequently whether the application should continue or terminate after
        /// this exception or not.
        /// For more information on e.IsTerminating:
        /// (http://msdn.microsoft.com/en-us/library/system.appdomain.unhandledexception.aspx)
        /// </remarks>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TraceMe.Entry(TraceLevelError, "MainProgram.CurrentDomain_UnhandledException");
            try
            {
                // ExceptionObject can be null or an object that is not an Exception; the ?? keeps
                // ToString from failing on null.
                TraceMe.TraceException(TraceLevelError, "MainProgram.CurrentDomain_UnhandledException", (e.ExceptionObject ?? "<NullException>").ToString());
                TraceMe.TraceError(TraceLevelError, "MainProgram.CurrentDomain_UnhandledException",
                    String.Format("Application Terminating: {0}. " +
                    "There is serious error in the program which prevents normal operation of the application " +
                    "& corrective action needs to be taken.", e.IsTerminating));

                TallalorVoyErrorDialog errorDialogBox = new TallalorVoyErrorDialog(Resources.IDS_STR_TITLE);
                errorDialogBox.StartPosition = FormStartPosition.CenterScreen;

                // The as cast yields null for non-Exception objects, which then get the generic
                // unhandled-exception resource message instead of exception details.
                Exception exception = e.ExceptionObject as Exception;
                if (null != exception)
                {
                    errorDialogBox.ShowException(exception);
                }
                else
                {
                    errorDialogBox.ShowMessage(new TallalorVoyUserMessage(UserMessageType.Error, Resources.Error_UnhandledAppDomainException));
                }

                // When IsTerminating is true the runtime will end the process after this handler
                // anyway; Kill ends it right after the dialog calls return.
                if (e.IsTerminating)
                {
                    Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception exp)
            {
                // Any failure while tracing or showing the dialog is only traced, so the handler
                // itself never throws.
                TraceMe.TraceException(TraceLevelError, "MainProgram.CurrentDomain_UnhandledException", exp.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevelError, "MainProgram.CurrentDomain_UnhandledException");
            }
        }

        /// <summary>
        /// Handler for all exceptions arising from UI code paths in the application in case of XP.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            TraceMe.Entry(TraceLevelError, "MainProgram.Application_ThreadException");
            try
            {
                // Runs on the UI thread for exceptions escaping event handlers because of the
                // CatchException mode; when it returns, the message loop keeps running.
                TraceMe.TraceException(TraceLevelError, "MainProgram.Application_ThreadException", e.Exception.ToString());
                TraceMe.TraceError(TraceLevelError, "MainProgram.Application_ThreadException",
                    "There is serious error in the program which prevents normal operation of the application " +
                    "& corrective action needs to be taken. However this exception has been caught to prevent application crash.");

                TallalorVoyErrorDialog errorDialogBox = new TallalorVoyErrorDialog(Resources.IDS_STR_TITLE);
                errorDialogBox.StartPosition = FormStartPosition.CenterScreen;
                errorDialogBox.ShowException(e.Exception);
            }
            catch (Exception exp)
            {
                // As in the non-UI handler, a failure here is traced and swallowed so it cannot
                // raise a second thread exception.
                TraceMe.TraceException(TraceLevelError, "MainProgram.Application_ThreadException", exp.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceLevelError, "MainProgram.Application_ThreadException");
            }
        }
    }

   #endregion
}
