/*
 * Provides one shared log handler that forwards each log message to the subscribers of
 * LogChangeCompletion, wrapped in a FileLogChangeArgs. The static initializer creates the
 * instance. GetLogHandler hands it out under the shared lock, and WriteLog raises the event under
 * that same lock. ReleaseLogHandler, which DADResourceManager.Cleanup calls, does nothing, so
 * later callers get the same instance.
 */
using System;


using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;


namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
   internal class MigrationLogHandler
    {

        #region MemberVariables
        /// <summary>
        /// A single lock object shared by GetLogHandler and WriteLog, so handing out the instance
        /// and raising the event never overlap.
        /// </summary>
        static Object syncRoot = new Object();
        static MigrationLogHandler instance = new MigrationLogHandler();
        TallalorVoySystemHelper   m_SysHelper;
        #endregion

        #region Delegates
        internal delegate void LogChangeHandler(object sender, FileLogChangeArgs args);

        internal event LogChangeHandler LogChangeCompletion;

        #endregion

		#region Constructor
		private MigrationLogHandler()
		{
			TraceMe.TR_SET_MODULE("MethodMigrator");
			TraceMe.Entry((int)enTcMasks.TC_LOAD, "MigrationLogHandler::MigrationLogHandler");
            m_SysHelper = new TallalorVoySystemHelper();
			TraceMe.Exit((int)enTcMasks.TC_LOAD, "MigrationLogHandler::MigrationLogHandler");
		}

        internal static MigrationLogHandler GetLogHandler()
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new MigrationLogHandler();
                }
            }

            return instance;
        }


        internal void ReleaseLogHandler()
        {
        }
        #endregion

        #region Public_Methods


        #region Write-Logs
        #region WriteLogFile(string log)
        /// <summary>
        /// This method writes to the log
        /// </summary>
        /// <param name="log"></param>
        internal void WriteLog(String log)
        {
           
            try
            {
             

                lock (syncRoot)
                {
                    // Subscribers run while the lock is held, so a slow handler delays every other
                    // writer and every GetLogHandler caller. Any exception from a handler is
                    // swallowed by the empty catch, and that message is then lost without a trace.
                    if (LogChangeCompletion != null)
                    {
                        LogChangeCompletion(this, new FileLogChangeArgs(log));
                    }

                }
            }
            catch
            {
            }
            
        }
        #endregion

        #endregion
        #endregion
        
    }
   internal class FileLogChangeArgs : System.EventArgs
   {
       private readonly string Details;

       public FileLogChangeArgs(string msg)
       {
           Details = msg;
       }


       public string GetDetails()
       {
           return Details;
       }


   }
}
