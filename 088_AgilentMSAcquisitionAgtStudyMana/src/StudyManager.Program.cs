/*
 * Holds the shared string constants of the study manager and starts it as a single-instance
 * Windows Forms application. Main hands control to SingletonApp.Run, which tries to take a named
 * system-wide mutex without waiting. The first process to take it shows the StudyManager form and
 * releases the mutex when the application exits, while later processes only show an information
 * message. Startup exceptions are caught in Run and reported as an initialization error. The
 * StudyManager part shown here only declares private delegate types.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win;
using System.Collections.Concurrent;

namespace Agilent.MSAcquisition.AgtStudyManager
{
	#region Globals
	/// <summary>
	/// Consists of Constants used in StudyManager
	/// </summary>
	static class Globals
	{
		// Study Manager tool bar
		public const string STUDY_ID = "Study ID";
		/// <summary>
		/// Display captions are matched as exact text wherever they are used, so changing one
		/// changes every lookup keyed on it.
		/// </summary>
		public const string NAME = "Name";
		public const string SUBMITTER = "Submitter";
		public const string PLATE_ASSIGNMENT = "Plate Assignment";
		public const string PATH = "Path";
		public const string ESTIMATED_RUN_DURATION = "Est. Study Duration";
		public const string ESTIMATED_START_TIME = "Est. Start Time";
		public const string ENDED_AT = "End Time";
        public const string STARTEDAT = "Start Time";
		public const string COMPLETED = "Completion";
		public const string STATUS = "Status";
		public const string SAMPLE_COUNT = "Sample Count";
		public const string LOGBOOK_VIEWER_EXE = "SystemLogbookViewer.exe";
		public const string STUDY_SUBMITTER_EXE = "AgtStudySubmitter.exe";
		public const string SPLASH_SCREEN_NAME = "StudyManager_SplashScreen.bmp";
		public const string HELP_FILE = "acq.chm";
		public const string CORE_BUILD_NUM_FILE = "msacq_buildnum.txt";
		public const string STUDY_WKLS_NAME = "system\\worklist.wkl";
		public const string STUDY_LOG_FILE = "system\\StudyLog.txt";
		public const string DEFAULT_WORKLIST_TEMPLATE = "Worklist Templates\\default.wkt";
		public const string YES = "Yes";
		public const string NO = "No";
		public const string STUDY_SYSTEM_APPLICATION = "StudySystem";
		/// <summary>
		/// Action names are passed and compared as plain strings, so spelling and case must match
		/// exactly at every place that uses them.
		/// </summary>
		public const string START_STUDYMANAGER = "START_STUDYMANAGER";
		public const string CLOSE_STUDYMANAGER = "CLOSE_STUDYMANAGER";
		public const string SUBMIT_STUDY = "SUBMIT_STUDY";
		public const string START_STUDY_QUEUE = "START_STUDY_QUEUE";
		public const string STOP_STUDY_QUEUE = "STOP_STUDY_QUEUE";
		public const string LOCK_APPUI = "LOCK_ACQ_CONSOLE";
		public const string CHANGE_STUDY_ORDER = "CHANGE_STUDY_ORDER";
		public const string DELETE_STUDY = "DELETE_STUDY";
		public const string RESUBMIT_STUDY = "RESUBMIT_STUDY";
		public const string CHANGE_SETTINGS = "CHANGE_SETTINGS";
		public const string UNLOCK_AND_CLOSE_APPLICATION = "UNLOCK_AND_CLOSE_APPLICATION";
		public const string EDIT_STUDY = "EDIT_STUDY";
		public const string EDIT_STUDY_BY_SUBMITTER = "EDIT_STUDY_BY_SUBMITTER";
		public const string ACQUISITION_STUDY = "ACQUISITION";
		/// <summary>
		/// A leading "//" makes these XPath expressions match the element at any depth, not only
		/// under the document root.
		/// </summary>
		public const string STOP_Q_ON_ERROR_XPATH = "//StudyEngineConfiguration/StopQueueOnStudyError";
		public const string LOCK_CONSOLE_ON_Q_START_XPATH = "//StudyEngineConfiguration/LockConsoleOnQueueStart";
		public const string ACQUIRE_DATA_IN_LOCKED_MODE_XPATH = "//StudyEngineConfiguration/AcquireDataInLockedMode";
		public const string ACQ_VERSION_REG_KEY = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version";
		public const string RELEASE = "RELEASE";
		public const string PLATFORM = "PLATFORM";
		public const string BUILD = "Build";
		/// <summary>
		/// Tool keys are compared as exact strings and must equal the keys given to the tools when
		/// they are created.
		/// </summary>
		public const string TOOL_SUBMIT = "Submit";
		public const string TOOL_SMTPSERVER = "SMTPServer";
		public const string TOOL_SENDMAILTO = "SendMailTo";
		public const string TOOL_PAUSEQUEUEONERROR = "PauseQueueOnError";
		public const string TOOL_START = "Start";
		public const string TOOL_STOP = "Stop";
		public const string TOOL_RESTART = "Restart"; 
		public const string TOOL_STARTRESUME = "Start/Resume";
		public const string TOOL_STARTNEXTSTUDY = "StartNextStudy";
		public const string TOOL_STOPIMMEDIATLY = "StopImmediately";
		public const string TOOL_STOPAFTERCURRENTRUN = "StopafterCurrentRun";
		public const string TOOL_STOPAFTERCURRENTSTUDY = "StopafterCurrentStudy";
		public const string TOOL_LOGBOOK = "Logbook";
		public const string TOOL_QUEUESTATUS = "Queue Status";
		public const string TOOL_LOCKCONSOLE = "Lock";
		public const string TOOL_EXITMANAGER = "ExitStudyManager";
		public const string TOOL_ABOUT = "About";
		public const string TOOL_CONTENTS = "Contents";
		public const string TOOL_SEARCH = "Search";
		public const string TOOL_INDEX = "Index";
		public const string TOOL_STANDBYSCRIPTPANEL = "StandbyScriptPanel";
        public const string TOOL_LOCKSESSION = "LockSession";
	
		// Context meunu in StudyManager
		public const string MENU_MOVEUP = "mnuMoveUp";
		/// <summary>
		/// Context menu item keys are matched the same way as the tool keys, by exact string.
		/// </summary>
		public const string MENU_MOVEDOWN = "mnuMoveDown";			
		public const string MENU_DELETEPENDINGSTUDY = "mnuDeletePendingStudy";
		public const string MENU_EDITWKLSPENDING = "editWklstFrmPendingStudy";
		public const string MENU_RESUBMIT = "mnuReSubmit";
		public const string MENU_DELETEWKLSCOMPLETED = "mnuDeleteCompletedStudy";
		public const string MENU_EDITWKLSCOMPLETED = "editWklstFrmCompletedStudy";
	
		// StudyManager	

		public const string STUDY_MGR_TRACE_KEY = "StudyMgr";
		public const string EVENTTYPE_NODE_XPATH = "//EventType";
		public const string PARAMETER_NODE_XPATH = "//Parameters/Parameter";
		/// <summary>
		/// This matches every Parameter element in the document, including those under a Parameters
		/// node that the expression above also selects.
		/// </summary>
		public const string PARAMETER_XPATH = "//Parameter";

		/// <summary>
		/// These equal the output of bool.ToString(), so a string compared against them matches a
		/// formatted boolean.
		/// </summary>
		public const string TRUE = "True";
		public const string FALSE = "False";

		public const string COMPLETED_STATUS = "Completed";
		

		public const string ACQENGNAME = "AcqEng";
		public const string INSTRMGR_NAME = "InstrumentMgr";
		public const string DISPLAY_STRING = "DisplayString";
		public const string ENGINE_NAME = "EngineName";
		public const string PROJECT_NAME = "ProjectName";
		public const string MODULE_NAME = "ModuleName";
		public const string PROC_NAME = "ProcedureName";
		public const string IN_PARAMETER = "InParameter";
		public const string SCRIPT_INFO = "ScriptInfo";
		public const string STANDBY_SCRIPT = "StandbyScript";
		public const string EXEC_SCRIPT = "ExecuteScript";
		public const string WAIT_TIME = "WaitTime";
		public const string STUDY_ENG_CONFIG = "StudyEngineConfiguration";
		/// <summary>
		/// Without a leading slash this path is evaluated relative to the current context node, not
		/// from the document root.
		/// </summary>
		public const string STANDBY_SCRIPT_XPATH = "StudyEngineConfiguration/StandbyScript";

		/// <summary>
		/// Full red with equal green and blue of 192 gives a pale red tint.
		/// </summary>
		public static Color ERROR_COLOR = Color.FromArgb(255, 192, 192); // Light Red

		/// <summary>
		/// Every process that opens a mutex with this name shares one kernel object, which is what
		/// lets instances detect each other.
		/// </summary>
		public const string STUDY_MANAGER_MUTEX = "DF8BF947-B4DF-406e-BC3B-FC1912FC3232";

		public const string CURRENT_STUDY_TAG = "CurrentStudy";
		public const string STOPPED_STUDY_TAG = "StopppedStudy";

		public const string NLS_DIR = "nls";
	}
	#endregion

	#region Program
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for things such as the
		/// clipboard and common dialogs.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// All startup work, including error reporting, happens inside Run.
			SingletonApp.Run();
		}

		public class SingletonApp
		{
			/// <summary>
			/// Set by IsFirstInstance and released in OnExit, so it is held for the whole life of
			/// the first instance.
			/// </summary>
			static Mutex m_Mutex;

			/// <summary>
			/// The private constructor keeps the class usable only through its static members.
			/// </summary>
			private SingletonApp()
			{
				// No instance.
			}

			/// <summary>
			/// Creates the mutex without asking for ownership, so ownership comes only from the
			/// wait below.
			/// </summary>
			static private bool IsFirstInstance()
			{
				// Mutex is created to make the process a singleton 
				// object.
				m_Mutex = new Mutex(false, Globals.STUDY_MANAGER_MUTEX);
				bool ret = false;




				// A zero timeout returns at once: true if this process now owns the mutex, false
				// if another process already holds it.
				ret = m_Mutex.WaitOne(TimeSpan.Zero, false);


				return ret;
			}

			/// <summary>
			/// ReleaseMutex only succeeds on the thread that owns the mutex, which is the thread
			/// that called WaitOne in Run.
			/// </summary>
			static void OnExit(object sender, EventArgs args)
			{
				// This event is raised when a Windows
				// Forms application shuts down. It provides
				// the handler with an opportunity destroy
				// the SingletonApp class's static fields.

				// We no longer need the mutex.
				m_Mutex.ReleaseMutex();

				// Because the Mutex object is derived from
				// a kernel object, it does not get released
				// until the next GC operation.
				m_Mutex.Close();
			}

			/// <summary>
			/// The handler is attached only after ownership is won, so only the owning process ever
			/// releases the mutex.
			/// </summary>
			public static void Run()
			{
				//
				// Main entry point for the application.
				//
                try
                {
                    // Do this exactly once at app startup.
                    // Mutex is used to make the process a singleton

                    if (IsFirstInstance())
                    {
                        // Visual styles must be enabled before any form is created, so they also
                        // apply to the first window.
                        Application.EnableVisualStyles();

                        // When we are done with our form object, call OnExit.
                        Application.ApplicationExit +=
                            new EventHandler(OnExit);
                        // This call must come before the first window is created, or Windows Forms
                        // throws.
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Blocks until the main form closes, after which ApplicationExit triggers
                        // OnExit.
                        Application.Run(new StudyManager());
                    }
                    else
                    {
                        // Already management screen instance is running
                        FoundRunningInstance();
                    }

                }
                catch (Exception ex)
                {
                    // A null owner shows the message box without a parent window, because no form
                    // may exist yet when startup fails.
                    Utilities.ShowError(null, Utilities.FormatString(Properties.Resources.IDS_ERR_STUDY_MANAGER_INIT_FAILED, ex.Message));
                }
			}

			public static void FoundRunningInstance()
			{
                // The second process shows this message and then returns, ending without opening a
                // form.
                Utilities.ShowInformation(null, Properties.Resources.IDS_STUDYMANAGER_ALREADY_RUNNING);
			}
		}
	}
	#endregion

	#region StudyManager class
	/// <summary>
	/// Study Manager program enables acquisiton operator to enqueue
	/// acquisition studies and to start, stop and abort studies.
	/// </summary>
    public partial class StudyManager : Form
	{
        #region Delegate declarations

        /// <summary>
        /// The callback types take different parameters: none, a status string, a bool with a
        /// message, or a study path.
        /// </summary>
        private delegate void OnCompletedStudiesUpdated_CallBack();
        private delegate void OnCurrentStudyStatusChanged_CallBack(string status);
        private delegate void OnLockStatusChangedEvent_CallBack(string status);
        private delegate void OnLockStatusChanged_CallBack(bool status, string execMessage);
        private delegate void OnPendingStudyQueueUpdated_CallBack();
        private delegate void OnQueueEnded_CallBack();
        private delegate void OnQueueStarted_CallBack();
        private delegate void OnQueueStatusChanged_CallBack(string changedStatus);
        private delegate void OnStudyEnded_CallBack(string studyPath);
        private delegate void OnStudyStarted_CallBack(string studyPath);
        private delegate void UpdateRemainingEstTimeDisplay_CallBack();
        #endregion
	}

	#endregion
}
