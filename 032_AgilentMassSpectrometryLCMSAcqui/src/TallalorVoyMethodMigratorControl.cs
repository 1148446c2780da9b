// The following pragmas were requested by the harmony team to end up in every
// code module because of noisy compiler warnings.

#pragma warning disable  0168    // declared and not referenced
#pragma warning disable  0219    // never used


using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using TallalorVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
using NotificationType = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.NotificationType;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.CommonControls;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using TallalorFolderSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using ITallalorFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo.Properties;
using System.Threading;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Main User Interface class.
    /// </summary>
    public partial class TallalorVoyMethodMigratorControl : UserControl, ITallalorVoyConsolePane
    {
        #region Private Member

        /// <summary>
        /// Created in the constructor and again in Init. Cleanup and ClosePane set it to null, so
        /// LoadUISettings and SaveUISettings create a new one if they find it null. It supplies the
        /// customer home folder, the default method path, the help file and the reading and writing
        /// of the settings keys.
        /// </summary>
        private TallalorVoySystemHelper m_SysHelper;
        /// <summary>
        /// Source folder of the migration. The browse button, LoadUISettings and ExecuteCommand set
        /// it, and txtMethodPath_Leave sets it only when the normalized text names an existing
        /// directory; otherwise the previous value is kept.
        /// </summary>
        private string m_methodPath;
        /// <summary>
        /// Starts empty. cbBackup_CheckedChanged copies this value into txtBackupPath whenever the
        /// check box changes, so the text box shows the last loaded or validated backup path, not
        /// whatever was typed last.
        /// </summary>
        private string m_BackupPath = string.Empty;
        /// <summary>
        /// Destination of the migration. For a single method that is not migrated in place,
        /// ExecuteMigrateMethodCommand may append the source folder name to it before the worker
        /// thread reads it.
        /// </summary>
        private String m_outputPath;
        /// <summary>
        /// Obtained from MigrationLogHandler.GetLogHandler in Init. Its LogChangeCompletion event
        /// feeds LogFileChange_Event, which appends each log line to rtxtLog.
        /// </summary>
        private MigrationLogHandler mLogger;
        /// <summary>
        /// Created in Init and read only by the private IsMethodValid.
        /// </summary>
        private IDravoViaRW m_dravoViaRW;
        /// <summary>
        /// Migration engine, created in Init and subscribed to OnMigrationCompletion there.
        /// ExecuteMigrateMethodCommand and OnMigrationCompletion read and write its IsCancelled and
        /// IsMultiMigrationCompleted flags, so Init must run before a migration starts.
        /// </summary>
        private CybeVoRW m_cybeVoRW;
        /// <summary>
        /// Replaced by a new dialog on each OnPrintMigrationLog call.
        /// </summary>
        private PrintDialog printDialog1;
        /// <summary>
        /// A new document is made for each print; OnPrintPage is attached to it only while Print
        /// runs.
        /// </summary>
        private System.Drawing.Printing.
                    PrintDocument docToPrint;
        /// <summary>
        /// OnMigrationCompletion appends every entry of this list, each followed by "\n", to
        /// rtxtLog on every call, then scrolls to the end.
        /// </summary>
        private List<string> m_StatusLog = new List<string>();
        /// <summary>
        /// Same signature as LogFileChange_Event, so the handler can wrap itself and re-run through
        /// Invoke on the UI thread.
        /// </summary>
        private delegate void
            LogChageCallback(Object sender, FileLogChangeArgs e);
        /// <summary>
        /// Same signature as tmrIncrementBar_Tick, so the tick can wrap itself and re-run through
        /// Invoke on the UI thread.
        /// </summary>
        private delegate void
            StatusChageCallback(Object sender, System.EventArgs e);

        /// <summary>
        /// Signature of CommandCompleted: bSuccessful carries the outcome and statusDetails the
        /// message that goes with it.
        /// </summary>
        public delegate void CommandExecutionEventHandler(
            object sender,                                              
            bool bSuccessful, 
            string statusDetails);

        /// <summary>
        /// Raised with false and an empty string when path validation cancels a run.
        /// OnMigrationCompletion raises it only when the migration is complete or the engine
        /// reports it was cancelled.
        /// </summary>
        public event CommandExecutionEventHandler CommandCompleted;
        
        /// <summary>
        /// Replaced by MigrateMethod or MigrateMultiMethods on each run. Its delegate calls the
        /// engine on the worker thread.
        /// </summary>
        private ThreadStart MigrationThreadStarter;
        /// <summary>
        /// Worker thread of the current run. OnCancelMigration asks for confirmation only while
        /// this thread exists and IsAlive is true.
        /// </summary>
        private Thread MigrationThread;
        /// <summary>
        /// Set in ExecuteMigrateMethodCommand to a delegate that makes one call to
        /// tmrIncrementBar_Tick, which marshals to the UI thread.
        /// </summary>
        private ThreadStart ProgressbarThreadStarter;
        /// <summary>
        /// Created in ExecuteMigrateMethodCommand before every run. OnMigrationCompletion and
        /// OnCancelMigration call Abort on it.
        /// </summary>
        private Thread ProgressbarThread;
        /// <summary>
        /// Reader over a snapshot of the log text, made by OnPrintMigrationLog. OnPrintPage reads
        /// it line by line across pages, and printToolStripButton_Click closes it in its finally
        /// block.
        /// </summary>
        private StringReader streamToPrint;
        /// <summary>
        /// Arial 10, set by OnPrintMigrationLog. Its line height decides how many lines fit on a
        /// page.
        /// </summary>
        private Font printFont;

        /// <summary>
        /// MigrateMultiMethods sets this to false. OnCancelMigration offers cancellation only while
        /// it is false.
        /// </summary>
        private bool m_MigrationCompleted;
        /// <summary>
        /// Mirrors ucbBackup.Checked through cbBackup_CheckedChanged. The worker delegates read it
        /// when the thread runs, not when the delegate is built.
        /// </summary>
        private bool m_bBackupMethod;
        /// <summary>
        /// Backing field of ShowToolstrip, true by default.
        /// </summary>
        private bool bShowToolStrip = true;

        /// <summary>
        /// Shown modally by OnCancelMigration while cancelling, and hidden by OnMigrationCompletion
        /// once the run is complete.
        /// </summary>
        private ProcessingDialog mStatusDialog = new ProcessingDialog();

        /// <summary>
        /// Store UI values. Define keys in MethodMigrationSettings.xml file
        /// </summary>
        string[] m_SettingKeys = { "MigrateInPlace", "SourcePath", "OutputPath", "Backup", 
                                   "BackupPath" };
        
        /// <summary>
        /// Dictionary to store the controls and its corresponding help id.
        /// </summary>
        private Dictionary<Control, string> m_helpIDMappings = new Dictionary<Control, string>();

        /// <summary>
        /// Characters trimmed from the ends of a path.
        /// </summary>
        private char[] trimChars = { '/', '\\', ' ' };

        /// <summary>
        /// To display error provider icons
        /// </summary>
        TallalorVoyErrorProvider m_errorProvider;

        /// <summary>
        /// Do not fire event when true.
        /// </summary>
        bool m_bInitializing;

        // Instance ID of the pane
        private string m_PaneID;

        #endregion

        /// <summary>
        /// this is xpath value for the controls help nodes.
        /// </summary>
        private const string ControlNodeXPath = "//Pane/Control";
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TallalorVoyMethodMigratorControl()
        {
            // Called before the first Entry so that the trace calls of this control carry the
            // module name.
            TraceMe.TR_SET_MODULE("MethodMigrator");

            // Entry and Exit bracket the constructor in the lifetime trace group.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::TallalorVoyMethodMigratorControl");	
            //Call designer generated code to initialize the UI controls
            InitializeComponent();
            //Create the system helper object
            m_SysHelper = new TallalorVoySystemHelper();
            //set the help ids to the controls.
            HelpEventHandler helpHandler = new System.Windows.Forms.HelpEventHandler(HelpRequestedEventHandler);
            // The resource string holds XML text, not a path. GetXMLElement returns null when it
            // fails to parse or when no element matches "//Pane/Control".
            XmlElement controlList = GetXMLElement(Resources.MethodMigratorControl,ControlNodeXPath);
            // When the XML gives no element, the empty dictionary made at the field stays, so
            // HelpRequestedEventHandler finds no IDs and shows the help-unavailable message.
            if (controlList != null)
                m_helpIDMappings = m_SysHelper.AssignHelpIds(this, controlList,helpHandler);
            
            // Leaving the constructor.
            TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::TallalorVoyMethodMigratorControl");
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Clean up the necessary datamembers before destorying my container
        /// </summary>
        public void Cleanup()
        {
            // Entry and Exit mark the cleanup in the lifetime trace group.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::TallalorVoyMethodMigratorControl_Cleanup");
 
            // The completion handler is removed before the engine's Cleanup, so the engine has no
            // path back into this control once it is released.
            if (m_cybeVoRW != null)
            {
                // A new delegate instance removes the earlier one, because delegate equality
                // compares the target object and the method, not the instance.
                m_cybeVoRW.MigrationCompletion -= new CybeVoRW.MigrationCompletionHandler(OnMigrationCompletion);
                // Releases the engine's own resources before the reference is dropped.
                m_cybeVoRW.Cleanup();
                // Clearing the field lets the null check above skip this block on a second call.
                m_cybeVoRW = null;
            }
            // LoadUISettings and SaveUISettings recreate the helper if they are called after this.
            m_SysHelper = null;
            
            // mLogger comes from GetLogHandler and may still raise events after this control is
            // gone, so the handler is removed first.
            if (mLogger != null)
            {
                // Removes the handler that Init added, using the same delegate equality as above.
                this.mLogger.LogChangeCompletion -= new MigrationLogHandler.LogChangeHandler(LogFileChange_Event);
            }
            // Dropped whether or not it was set.
            mLogger = null;
            
           
            // Leaving cleanup.
            TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::TallalorVoyMethodMigratorControl_Cleanup");
        }

        #region Properties
        /// <summary>
        /// Exposes bShowToolStrip. Its default is true.
        /// </summary>
        public bool ShowToolstrip
        {
            // Returns the stored flag.
            get { return bShowToolStrip ; }
            // Stores the flag.
            set { bShowToolStrip = value; }
        }

        #endregion
        #endregion

        #region Event Handlers

        /// <summary>
        /// Lets the user pick the source folder. The dialog opens at the current text when that
        /// text names an existing directory, or else at the Methods folder under the customer home.
        /// </summary>
        private void btnBrowseMethod_Click(object sender, EventArgs e)
        {
            // Any exception is traced and shown in a message box instead of escaping the click
            // handler.
            try
            {
                // Entry and Exit bracket the handler.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::btnBrowseMethod_Click");
                // Starting folder of the dialog.
                string defaultDir=string.Empty;
                // Folder chosen in the dialog, or null.
                string dir = string.Empty;
                // IsNullOrEmpty is checked before Directory.Exists, so an empty box falls through
                // to the default folder.
                if (!string.IsNullOrEmpty(txtMethodPath.Text) && Directory.Exists(txtMethodPath.Text))
                {
                    // The typed folder exists, so the dialog opens there.
                    defaultDir = txtMethodPath.Text;
                }
                else
                {
                    // For example, a customer home of "D:\Home" gives "D:\Home\Methods".
                    defaultDir = Path.Combine(m_SysHelper.GetCustomerHome(), "Methods");
                }

                // SelectFolder returns null when the dialog is cancelled or throws.
                dir = SelectFolder(defaultDir);

                // On cancel the current source path and text are left unchanged.
                if (!string.IsNullOrEmpty(dir))
                {
                    // Stored before the text box, so the field holds the chosen folder even if
                    // validation below fails.
                    m_methodPath = dir;
                    // Shows the chosen folder.
                    txtMethodPath.Text = m_methodPath;
                    // Runs the same normalization and existence check as leaving the box. With
                    // null arguments, no cancel flag is set.
                    txtMethodPath_Leave(txtMethodPath, null);
                }
            }
            catch (Exception ex)
            {
                // Traces the exception message.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME, "", "Exception:-" + ex.Message);
                // The message is the localized exception prefix followed by the exception text.
                MessageBox.Show(Resources.IDS_EXCEPTION + ex.Message,
                            Resources.APP_TITLE,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and on failure.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::btnBrowseMethod_Click");
            }
        }

        /// <summary>
        /// Sets the output folder. It requires a source path first. When in-place migration is
        /// selected it copies the source instead of opening a dialog.
        /// </summary>
        private void btnBrowseOutputPath_Click(object sender, EventArgs e)
        {
            // Any exception is traced and shown rather than rethrown.
            try
            {
                // Entry and Exit bracket the handler.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::btnBrowseOutputPath_Click");
                // Starting folder of the dialog.
                string defaultDir = string.Empty;
                // Folder chosen in the dialog, or null.
                string dir = string.Empty;


                // Without a source path the user is told to select a method and nothing changes.
                if (!string.IsNullOrEmpty(m_methodPath))
                {
                    // Set before the dialog opens, so cancelling the dialog leaves m_outputPath
                    // equal to the source path while txtOutputPath keeps its old text.
                    m_outputPath = m_methodPath;
                    // An existing typed output folder becomes the dialog's starting folder.
                    if (!string.IsNullOrEmpty(txtOutputPath.Text) && Directory.Exists(txtOutputPath.Text))
                    {
                        // The typed folder exists, so the dialog opens there.
                        defaultDir = txtOutputPath.Text;
                    }
                    else
                    {

                        // Otherwise the dialog starts at the Methods folder under the customer
                        // home.
                        defaultDir = Path.Combine(m_SysHelper.GetCustomerHome(),
                                                         "Methods");

                    }
                    // The folder dialog is offered only for the "Migrate to" option.
                    if (!rdbInPlaceMigration.Checked)
                    {
                        // Null on cancel or on exception.
                        dir = SelectFolder(defaultDir);

                        // On cancel the text box is not touched.
                        if (!string.IsNullOrEmpty(dir))
                        {

                            // Stores the chosen folder.
                            m_outputPath = dir;
                            // Shows the chosen folder.
                            txtOutputPath.Text = m_outputPath;
                            // Validates and normalizes through IsValidPath. The handler does
                            // nothing when the text box is disabled.
                            txtOutputPath_Leave(txtOutputPath, null);
                        }
                    }
                    else //In place migration
                    {
                        // In place, output and source are the same folder.
                        m_outputPath = m_methodPath;
                        // Shows the source folder as the output.
                        txtOutputPath.Text = m_outputPath;
                        // When the in-place option has disabled txtOutputPath, this call returns
                        // at once without validating.
                        txtOutputPath_Leave(txtOutputPath, null);
                    }
                }
                else
                {
                    // Shown when no source path has been set yet.
                    MessageBox.Show(Resources.IDS_SELECT_SINGLE_METHOD,
                            Resources.APP_TITLE,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                }

            }
            catch (Exception ex)
            {

                // Traces the exception message.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME, "", "Exception:-" + ex.Message);
                // Shows the localized exception prefix with the exception text.
                MessageBox.Show(Resources.IDS_EXCEPTION + ex.Message,
                            Resources.APP_TITLE,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::btnBrowseOutputPath_Click");
            }
        }

        /// <summary>
        /// Validates the three paths, confirms use of the default method, then starts either a
        /// multi-method run, when the source folder has subfolders, or a single-method run. Every
        /// exit, including the early returns, goes through the finally block, which calls
        /// OnMigrationCompletion with bSuccessful and errMsg.
        /// </summary>
        private void ExecuteMigrateMethodCommand()
        {
            // Stays empty on success. Each failing branch sets its own message, which
            // OnMigrationCompletion shows.
            string errMsg = string.Empty;
            // Shared with the three leave handlers, which set Cancel when a path is invalid. It is
            // also passed to the progress-bar tick as its event arguments.
            System.ComponentModel.CancelEventArgs cancel =
                                    new System.ComponentModel.CancelEventArgs(false);
            // Stays true unless a branch below sets it to false.
            bool bSuccessful = true;            
            // Exceptions are turned into a failed result instead of being rethrown.
            try
            {
                // Entry and Exit bracket the command.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::" +
                                "ExecuteMigrateMethodCommand");

                // Compared later, ignoring case, with the source path to catch migration of the
                // default method.
                string dfltMethodPath = this.m_SysHelper.GetDefaultMethodPath();
                // The thread makes one tmrIncrementBar_Tick call, which marshals itself to the UI
                // thread. After that, the timer drives the bar.
                this.ProgressbarThreadStarter = new ThreadStart(
                                                    delegate
                                                     {
                                                        this.tmrIncrementBar_Tick(this, cancel);
                                                     });
                // A new thread object is made for every run, so Start is called on a fresh thread
                // each time.
                ProgressbarThread = new Thread(ProgressbarThreadStarter);

                //Start migrating
                m_cybeVoRW.IsCancelled = false;

                //Check d path's r valid or not
                txtMethodPath_Leave(txtMethodPath, cancel);
                // When the in-place option has disabled the text box, this returns without
                // validating or cancelling.
                txtOutputPath_Leave(txtOutputPath, cancel);
                // When backup is off the text box is disabled, so the backup path is not checked
                // and cannot cancel the run.
                txtBackupPath_Leave(txtBackupPath, cancel);
                // Any one invalid path stops the run before any thread or progress bar is started.
                if (cancel.Cancel == true)
                {
                    // Set so the engine state shows no run in progress.
                    this.m_cybeVoRW.IsMultiMigrationCompleted = true;
                    // Callers are told of the failure directly here.
                    if (this.CommandCompleted != null)
                    {
                        // The empty details make the later OnMigrationCompletion call treat this
                        // run as not complete, so it shows no message box and does not raise
                        // CommandCompleted again unless IsCancelled is set.
                        this.CommandCompleted(this, false, string.Empty);
                    }
                    // The finally block still runs, with bSuccessful still true and errMsg empty.
                    return;
                }
                //If d er r any controls with error mark, stop migrating
                if (this.m_errorProvider.GetControlsWithError(this).Count > 0)
                {                   
                        // Error icons can remain from earlier edits even when the three checks
                        // above pass, for example on a control the leave handlers do not clear.
                        errMsg = Resources.IDS_CORRECT_ERRORS;
                        // Marks the run as failed.
                        bSuccessful = false;
                    // The completion call in the finally block receives the message. Whether it is
                    // treated as final depends on the engine's IsMultiMigrationCompleted at that
                    // moment.
                    return;
                }

                // When m_methodPath is not an existing directory, none of the branches below run
                // and the finally block reports success with an empty message.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                   "ExecuteMigrateMethodCommand", "Thread started");
                // String.Compare with ignoreCase true returns 0 for equal text, so "C:\M\Def.m"
                // and "c:\m\def.M" match.
                if (string.Compare(dfltMethodPath, m_methodPath, true) == 0)
                {

                    // Yes goes on with the default method. No stops the run.
                    DialogResult ret = MessageBox.Show(Resources.IDS_DEFAULT_METHOD_MESSAGE
                                                              + Environment.NewLine
                                                              + Resources.IDS_QUESTION_CONTINUE,
                                               Resources.APP_TITLE,
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Error);
                    // Declining ends the run as failed.
                    if (ret == DialogResult.No)
                    {
                        // This message is shown by OnMigrationCompletion.
                        errMsg = Resources.IDS_DEFAULT_METHOD_MESSAGE;
                        // Marks the run as failed.
                        bSuccessful = false;
                        // The finally block reports the failure.
                        return;
                    }
                }

                //check if the given source is a folder rather than a file
                if (Directory.Exists(m_methodPath))
                {
                    // Used to find out whether the source folder holds subfolders.
                    DirectoryInfo dir = new DirectoryInfo(m_methodPath);
                    //check if the folder contains subdirectories
                    DirectoryInfo[] di_subdirs = dir.GetDirectories();
                    //start the progressbar thread
                    ProgressbarThread.Start();
                    // Resets the bar to 0, starts the timer and sets Maximum to 100.
                    StartProgressBar();
                    // Disables the inputs and Migrate, and enables Cancel, until
                    // OnMigrationCompletion calls EnableUIFields(true).
                    EnableUIFields(false);

                    //reset the log file
                    rtxtLog.Text = string.Empty;

                    // A folder with any subfolder is handed to the engine as a set of methods. A
                    // folder without subfolders is checked as one method.
                    if (di_subdirs.Length != 0)
                    {
                        //start the migrating engine
                        MigrateMultiMethods(m_methodPath, m_outputPath, rdbInPlaceMigration.Checked);
                    }
                    else
                    {
                        // This is the engine's IsMethodValid, not the private method of the same
                        // name in this control.
                        if (m_cybeVoRW.IsMethodValid(m_methodPath))
                        {
                            //Single method, set the outputpath here
                            if (rdbInPlaceMigration.Checked == true)
                            {
                                // For in-place migration the output is the method folder itself.
                                m_outputPath = m_methodPath;
                            }
                            else
                            {
                                // An output path whose extension is not ".m", compared ignoring
                                // case, is taken as a parent folder. For example, source
                                // "C:\Methods\A.m" and output "D:\Out" give "D:\Out\A.m", while an
                                // output of "D:\Out\B.M" is kept as given.
                                if (string.Compare(Path.GetExtension(m_outputPath), ".m", true) != 0)
                                    m_outputPath = Path.Combine(m_outputPath, Path.GetFileName(m_methodPath));
                            }

                            
                            // Starts the worker thread and returns after a one-second pause. The
                            // result arrives later through the engine's MigrationCompletion event.
                            MigrateMethod(m_methodPath, m_outputPath);

                            // A single run has no further methods, so the next completion with
                            // details counts as final.
                            this.m_cybeVoRW.IsMultiMigrationCompleted = true;
                        }
                        else
                        {
                            // The folder has no subfolders and is not a method the engine accepts.
                            errMsg = Resources.IDS_NO_DEVICEMETHOD_TO_MIGRATE;
                            // Marks the run as failed.
                            bSuccessful = false;
                            // Traces that the run was abandoned.
                            TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                               "ExecuteMigrateMethodCommand", "Thread aborted");
                            // Marked complete so that OnMigrationCompletion, called from the
                            // finally block with this message, treats it as final.
                            this.m_cybeVoRW.IsMultiMigrationCompleted = true;
                            // The finally block reports the failure.
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the localized prefix and shown by
                // OnMigrationCompletion.
                errMsg = Resources.IDS_EXCEPTION + " " + ex.Message;
                // Marks the run as failed.
                bSuccessful = false;
                // Marked complete so the error is treated as final and the UI is re-enabled.
                this.m_cybeVoRW.IsMultiMigrationCompleted = true;
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                   "ExecuteMigrateMethodCommand", "Exception:-" + ex.Message);
            }
            finally
            {
                // Reached on every path. For a run that started a worker, this first call sees an
                // empty errMsg when things went well, so the engine's later completion event
                // finishes the run.
                OnMigrationCompletion(this, new MigrationCompletionArgs(bSuccessful, errMsg));
                // Leaving the command.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::" +
                                "ExecuteMigrateMethodCommand");
            }
        }
        /// <summary>
        /// Forwards to OnCancelMigration, which does nothing unless a migration thread is alive.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Entry and Exit bracket the handler.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::btnCancel_Click");
            // Asks for confirmation before cancelling.
            OnCancelMigration();
            // Leaving the handler.
            TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::btnCancel_Click");
        }

        /// <summary>
        /// When checked with a source path set, this copies the source into the output and locks
        /// the output controls. When unchecked, it unlocks them. When checked without a source
        /// path, it changes nothing.
        /// </summary>
        private void cbInPlaceMigration_CheckedChanged(object sender, EventArgs e)
        {
            // Exceptions are shown in a message box.
            try
            {
                // Entry and Exit bracket the handler.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::cbInPlaceMigration_CheckedChanged");
                // Reads the radio button, whatever raised the event.
                if (rdbInPlaceMigration.Checked)
                {
                    // Without a source path the output controls stay as they are.
                    if (!string.IsNullOrEmpty(m_methodPath))
                    {
                        // The output follows the source for in-place migration.
                        m_outputPath = m_methodPath;
                        // Shows the copied path.
                        txtOutputPath.Text = m_outputPath;
                        // Disabled so the user cannot type a different output.
                        txtOutputPath.Enabled = false;
                        // The browse button is locked together with the text box.
                        btnBrowseOutputPath.Enabled = false;
                    }
                }
                else
                {
                    // Re-enabled for the "Migrate to" option.
                    txtOutputPath.Enabled = true;
                    // The browse button is unlocked together with the text box.
                    btnBrowseOutputPath.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                // Shows the exception text.
                MessageBox.Show("Error : " + ex.Message,
                            Resources.APP_TITLE,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::cbInPlaceMigration_CheckedChanged");
            }

        }

        /// <summary>
        /// Re-validates the source path when the option changes, but not while LoadUISettings is
        /// filling the controls.
        /// </summary>
        private void cbRecursiveMigration_CheckedChanged(object sender, EventArgs e)
        {
            // Exceptions are shown in a message box.
            try
            {
                // Entry and Exit bracket the handler.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::cbRecursiveMigration_CheckedChanged");

                // m_bInitializing is true only while Init runs LoadUISettings.
                if (!m_bInitializing)
                {
                    // Null arguments mean validation shows icons but cancels nothing.
                    txtMethodPath_Leave(txtMethodPath, null);
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text with the application title.
                MessageBox.Show("Error : " + ex.Message, Resources.APP_TITLE);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::cbRecursiveMigration_CheckedChanged");
            }
        }

        /// <summary>
        /// Serves both the timer's Tick event, on the UI thread, and the progress thread, which is
        /// not on it. The InvokeRequired branch re-runs the method on the UI thread and waits for
        /// it.
        /// </summary>
        private void tmrIncrementBar_Tick(Object sender, EventArgs e)
        {
            // Only the UI thread may change the ProgressBar.
            if (this.status.InvokeRequired)
            {
                // Wraps this same method for Invoke.
                StatusChageCallback d = new
                        StatusChageCallback(tmrIncrementBar_Tick);
                // Invoke blocks the calling thread until the UI thread has run the update.
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {

                // The bar wraps instead of stopping at Maximum. With Maximum 100, a value of 100
                // becomes 0 and then 1. At the default timer interval of 100 ms, one full sweep
                // takes about ten seconds.
                if (status.Maximum == status.Value)
                {
                    // Restarts the sweep from zero.
                    status.Value = 0;
                }
                // One step per tick.
                status.Value += 1;
            }
        }

        /// <summary>
        /// Receieve notification to update changed in log file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogFileChange_Event(Object sender, FileLogChangeArgs e)
        {
            // Appends each log change to rtxtLog, marshalling to the UI thread when the logger
            // raises the event from another thread.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_UI_EVENT,
                            "TallalorVoyMethodMigratorControl::LogFileChange_Event");

            // Exceptions are traced and rethrown to the logger's caller.
            try
            {
                // Checked on the control itself, because the event can come from the migration
                // worker.
                if (this.InvokeRequired)
                {
                    // Wraps this same method for Invoke.
                    LogChageCallback d = new LogChageCallback(LogFileChange_Event);
                    // Blocks the raising thread until the line has been appended.
                    this.Invoke(d, new object[] { sender, e });
                }
                else
                {
                    // Each change becomes one line, ended with "\n".
                    rtxtLog.AppendText(e.GetDetails() + "\n");
                }
            }
            catch (Exception ex)
            {
                // Traces the exception before rethrowing.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_UI_EVENT,
                                      "LogFileChange_Event",
                                      "Exception:-" + ex.Message);
                // Rethrows to the thread that raised the event.
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_UI_EVENT,
                                "TallalorVoyMethodMigratorControl::LogFileChange_Event");
            }
        }

        /// <summary>
        /// Writes only the trace entry and exit.
        /// </summary>
        private void lblViewLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Entry into the handler.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_UI_EVENT,
                            "TallalorVoyMethodMigratorControl::lblViewLog_LinkClicked");
            // The try block holds no statements.
            try
            {

            }
            finally
            {
                // Exit from the handler.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_UI_EVENT,
                                "TallalorVoyMethodMigratorControl::lblViewLog_LinkClicked");
            }

        }
        /// <summary>
        /// Saves the log through OnSaveMigrationLog. Exceptions are traced and rethrown.
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            // Entry and Exit bracket the handler.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::saveToolStripButton_Click");
            // Wraps the save so an exception is traced before it leaves.
            try
            {
                // Opens the save dialog and writes the log.
                OnSaveMigrationLog();
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                      "saveToolStripButton_Click",
                                      "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::saveToolStripButton_Click");
            }
        }

        /// <summary>
        /// Copies the log through OnCopyMigrationLog. Exceptions are traced and rethrown.
        /// </summary>
        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            // Entry and Exit bracket the handler.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::copyToolStripButton_Click");
            // Wraps the copy so an exception is traced before it leaves.
            try
            {
                // Copies the selection, or the whole log when nothing is selected.
                OnCopyMigrationLog();
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                      "copyToolStripButton_Click",
                                      "Exception:-" + ex.Message);

                // Rethrows after tracing.
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::copyToolStripButton_Click");
            }
        }

        /// <summary>
        /// Prints the log through OnPrintMigrationLog, then closes the reader that method opened.
        /// </summary>
        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // Entry and Exit bracket the handler.
            TraceMe.Entry(  TRACE_GROUP.TRC_GRP_LIFETIME,
                            "TallalorVoyMethodMigratorControl::printToolStripButton_Click");
            // Wraps the print so an exception is traced before it leaves.
            try
            {
                // Creates streamToPrint and prints from it.
                OnPrintMigrationLog();
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_LIFETIME,
                                      "printToolStripButton_Click",
                                      "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;
            }
            finally
            {
                // Closes the reader over the log snapshot once printing is done.
                streamToPrint.Close();
                // Leaving the handler.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_LIFETIME,
                                "TallalorVoyMethodMigratorControl::printToolStripButton_Click");
            }
        }

        /// <summary>
        /// Runs the whole migrate command on the UI thread, including its validation dialogs.
        /// </summary>
        private void tsBtnMigrate_Click(object sender, EventArgs e)
        {
            // Validates the paths and starts the migration.
            ExecuteMigrateMethodCommand();
        }

        /// <summary>
        /// Shares the cancel logic with btnCancel_Click.
        /// </summary>
        private void tsBtnCancelMigration_Click(object sender, EventArgs e)
        {
            // Passes the event arguments on unchanged.
            btnCancel_Click(sender, e);
        }

        /// <summary>
        /// Mirrors the backup check box into m_bBackupMethod and the enabled state of the backup
        /// path controls.
        /// </summary>
        private void cbBackup_CheckedChanged(object sender, EventArgs e)
        {
            // The worker threads read this field, not the check box.
            m_bBackupMethod = this.ucbBackup.Checked;
            // The path can be edited only while backup is on.
            txtBackupPath.Enabled = m_bBackupMethod;
            // The browse button follows the check box.
            btnBrowseforBackup.Enabled = m_bBackupMethod;
            // Resets the box to the last loaded or validated backup path.
            txtBackupPath.Text = m_BackupPath;
            // An error icon left on a disabled backup box would still be counted by
            // GetControlsWithError and block migration, so it is cleared when backup is turned
            // off.
            if (!this.ucbBackup.Checked)
                this.m_errorProvider.ClearIcons(this.txtBackupPath);
        }

        /// <summary>
        /// Picks the backup folder. The dialog starts at the typed folder if it exists, or else at
        /// the Methods folder under the customer home.
        /// </summary>
        private void btnBrowseforBackup_Click(object sender, EventArgs e)
        {
            // Starting folder of the dialog.
            string defaultDir = string.Empty;
            // Folder chosen in the dialog, or null.
            string dir = string.Empty;
            // IsNullOrEmpty is checked before Directory.Exists, so an empty box falls through to
            // the default folder.
            if (!string.IsNullOrEmpty(txtBackupPath.Text) && Directory.Exists(txtBackupPath.Text))
            {
                // The typed folder exists, so the dialog opens there.
                defaultDir = txtBackupPath.Text;
            }
            else
            {
                // Default starting folder.
                defaultDir = Path.Combine(m_SysHelper.GetCustomerHome(),
                                                 "Methods");

            }
            // Null on cancel or on exception.
            dir = SelectFolder(defaultDir);
            // On cancel nothing changes.
            if (!string.IsNullOrEmpty(dir))
            {
                // Stored before validation, so cbBackup_CheckedChanged shows this folder later
                // even if txtBackupPath_Leave rejects it.
                m_BackupPath = dir;
                // Shows the chosen folder.
                txtBackupPath.Text = m_BackupPath;
                // Validates, and rejects the folder when it matches the source path.
                txtBackupPath_Leave(txtBackupPath, null);
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Event called on migration completion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnMigrationCompletion(Object sender, MigrationCompletionArgs args)
        {
            // Written inside mUpdate and read in the finally block. This works because Invoke runs
            // mUpdate to the end before it returns.
            bool isComplete = false;
            // Entry and Exit bracket the handler.
            TraceMe.Entry(          TRACE_GROUP.TRC_GRP_UI_EVENT,
                                    "TallalorVoyMethodMigratorControl::OnMigrationCompletion");
            
             // Runs on the UI thread. It finishes the run only when the details are non-empty and
             // the engine reports that every method is done.
             System.Action mUpdate = delegate
                {
                    // An empty Details string, as on a successful early exit from
                    // ExecuteMigrateMethodCommand, never counts as complete.
                    if ((args != null) &&
                        (!string.IsNullOrEmpty(args.Details) &&
                        (this.m_cybeVoRW.IsMultiMigrationCompleted)))
                    {
                        // Checked below and again in the finally block.
                        isComplete = true;
                    }
                    //Only after complete migration of all methods, 
                    if (isComplete)
                    {                        
                        // Ends the cancelling dialog that OnCancelMigration shows, if it is open.
                        mStatusDialog.Hide();
                        // The progress thread is stopped once the run is complete.
                        this.ProgressbarThread.Abort();
                        // Fills the bar before it is stopped and reset.
                        status.Value = status.Maximum;
                        // Stops the timer, sets the value back to 0 and disables the bar.
                        this.StopProgressBar();
                        // The details are shown as an information message, whatever the status.
                        MessageBox.Show(
                                        args.Details,
                                        Resources.APP_TITLE,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        // Re-enables the inputs and applies the in-place and backup rules again.
                        EnableUIFields(true);
                    }

                    // Each call appends the whole list again.
                    for (int i = 0; i < this.m_StatusLog.Count; i++)
                    {
                        // Appends one stored entry.
                        rtxtLog.AppendText(m_StatusLog[i]);
                        // Ends the entry with a line break.
                        rtxtLog.AppendText("\n");
                    }
                    // Moves the caret to the end so that ScrollToCaret shows the newest lines.
                    rtxtLog.SelectionStart = rtxtLog.Text.Length;
                    // Scrolls the log to the caret.
                    rtxtLog.ScrollToCaret();
                };
            
            try
            {
                // Runs mUpdate on the UI thread and waits for it. When called on the UI thread, it
                // runs there directly.
                this.Invoke(mUpdate);              
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(     TRACE_GROUP.TRC_GRP_UI_EVENT,
                                        "OnMigrationCompletion",
                                        "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;                
            }
            finally
            {                
                // Callers are told only of a final result or of a cancelled run, using the
                // engine's status and details.
                if ((CommandCompleted != null) && 
                    ((isComplete == true) || 
                    this.m_cybeVoRW.IsCancelled)) 
                    this.CommandCompleted(this, args.Status, args.Details);
                // Leaving the handler.
                TraceMe.Exit(           TRACE_GROUP.TRC_GRP_UI_EVENT,
                                        "TallalorVoyMethodMigratorControl::OnMigrationCompletion");
            }
        }

        /// <summary>
        /// Show dialog and browse through d method folders and subfolders
        /// and select the specific action
        /// </summary>
        /// <param name="initMethodDir">
        /// The method folder where the search for d actions has to start.</param>
        /// <returns>The full path name of d selected action</returns>
        private string SelectSingleMethod(string initMethodDir, TallalorFolderSelectionDialog.DialogMode dlgMode)
        {
            // Opens the file-selection dialog in the given mode with single selection and the
            // method information plug-in. It returns the first selected path, or null on cancel or
            // on any exception.
            TraceMe.Entry(          TRACE_GROUP.TRC_GRP_UI_EVENT,
                                    "TallalorVoyMethodMigratorControl::" +
                                    "SelectSingleMethod");
            // Exceptions end in a null result.
            try
            {

                // Stays null unless a path is selected.
                string strFilePathInSlot = null;
                // A new dialog is built on each call.
                ITallalorFileSelectionDialog openDlg = new TallalorDialog();
                
                // Only one method can be chosen.
                openDlg.AllowMultiSelect = false;
                //Opening Method Info plugin.
                MethodInfoUC methodInfoPlugIn = new MethodInfoUC();
                // Attaches the method information plug-in to the dialog.
                openDlg.AppPlugIn = methodInfoPlugIn;
                //Setting Dialog Mode for Saving Mehod
                openDlg.OpenOrSave = dlgMode;
                //Set Intial Dir
                openDlg.InitialDirectory = initMethodDir;
                //Not to display Sample Info for Saving Method
                openDlg.ShowSampleInformation = false;

                // The title depends on the mode; any other mode keeps the dialog's own title.
                if (TallalorFolderSelectionDialog.DialogMode.Open == dlgMode)
                {
                    // Title for opening a method.
                    openDlg.DialogTitle = Resources.IDS_OPEN_DIALOG_TITLE;
                }
                else if (TallalorFolderSelectionDialog.DialogMode.Save == dlgMode)
                {
                    // Title for saving a method.
                    openDlg.DialogTitle = Resources.IDS_SAVE_METHOD_DIALOG_TITLE;
                }
                // Set again just before Initialize.
                openDlg.AllowMultiSelect = false;
                // Called after all properties are set, with the same mode as OpenOrSave.
                openDlg.Initialize(dlgMode);

                // True means the user confirmed a selection.
                bool result = openDlg.ShowDialog();
                if (result == true)
                {
                    // Only the first entry is used, since multi-select is off.
                    if (openDlg.SelectedFilePaths[0] != null)
                    {
                        // The selected path is returned.
                        strFilePathInSlot = openDlg.SelectedFilePaths[0];
                    }
                }
                else
                {
                    // A cancelled dialog gives null.
                    strFilePathInSlot = null;
                }
                // Returns the path or null.
                return strFilePathInSlot;
            }
            catch (System.Exception)
            {
                // Any exception is reported as no selection.
                return null;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(           TRACE_GROUP.TRC_GRP_UI_EVENT,
                                        "TallalorVoyMethodMigratorControl::" +
                                        "SelectSingleMethod");
            }
        }

        /// <summary>
        /// Shows a folder browser at initMethodDir and returns the chosen path, or null on cancel
        /// or on exception.
        /// </summary>
        private string SelectFolder(string initMethodDir)
        {
            // Exceptions give a null result.
            try
            {
                // Entry and Exit bracket the method.
                TraceMe.Entry(TRACE_GROUP.TRC_GRP_UI_EVENT,
                            "TallalorVoyMethodMigratorControl::" +
                            "SelectFolder");
                // Stays null unless the user confirms.
                string strFilePathInSlot = null;
                
                // A new dialog replaces the field's dialog on each call.
                folderBrowserDialog1 = new FolderBrowserDialog();
                // Localized prompt text.
                folderBrowserDialog1.Description = Resources.IDS_SELECT_FOLDER;
                // The dialog opens at this folder.
                folderBrowserDialog1.SelectedPath = initMethodDir;
                // Without the new-folder button, only existing folders can be chosen.
                folderBrowserDialog1.ShowNewFolderButton = false;
                // Only OK returns a path.
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Takes the confirmed folder.
                    strFilePathInSlot = folderBrowserDialog1.SelectedPath;                
                }

                // Null when the dialog was cancelled.
                return strFilePathInSlot;
            }
            catch (Exception)
            {
                // Any exception is reported as no selection.
                return null;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_UI_EVENT,
                            "TallalorVoyMethodMigratorControl::" +
                            "SelectFolder");
            }
        }

        /// <summary>
        /// Resets the bar and starts the timer, whose ticks step it by one and wrap at Maximum.
        /// </summary>
        private void StartProgressBar()
        {
            // Each run starts from an empty bar.
            status.Value = 0;            
            // Enabling the timer lets its ticks be raised.
            tmrIncrementBar.Enabled = true;
            // Starts the ticks that advance the bar.
            tmrIncrementBar.Start();
            // With Maximum 100, a full sweep is 100 ticks.
            status.Maximum = 100;
        }

        /// <summary>
        /// Stops the timer and empties the bar.
        /// </summary>
        private void StopProgressBar()
        {
            // Disables the bar after the run.
            status.Enabled = false;
            // Leaves the bar empty.
            status.Value = 0;
            // No more ticks advance the bar.
            tmrIncrementBar.Stop();
            // Keeps the timer off until StartProgressBar.
            tmrIncrementBar.Enabled = false;
        }

        /// <summary>
        /// Starts a worker thread that has the engine migrate every method under methodPath. It
        /// returns after a one-second pause, and the engine's completion event reports the result.
        /// </summary>
        private void MigrateMultiMethods(string methodPath, string outputPath, bool bMigrateInplace)
        {
            // The shown caller always creates ProgressbarThread first, so this branch runs only if
            // it has not done so.
            if (ProgressbarThread == null)
            {
                
                // Creates the progress thread from the current starter delegate.
                ProgressbarThread = new Thread(ProgressbarThreadStarter);
                // Resets the bar and starts the timer.
                StartProgressBar();
                // Makes the single marshalled tick.
                ProgressbarThread.Start();
                
                
            }

            // Lets OnCancelMigration offer cancellation for this run.
            m_MigrationCompleted = false;
            
            // The parameters are captured now. m_bBackupMethod and m_BackupPath are read when the
            // worker runs.
            MigrationThreadStarter = delegate
            {
                // Backup settings and the in-place flag go to the engine together with both paths.
                this.m_cybeVoRW.MigrateMultipleMethods(methodPath, outputPath,
                                                              this.m_bBackupMethod, this.m_BackupPath,
                                                              bMigrateInplace);
            };
            // A new thread is made for each run.
            MigrationThread = new Thread(MigrationThreadStarter);
            // Starts the multi-method migration.
            MigrationThread.Start();

            // Blocks the UI thread for one second after the worker starts.
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Starts a worker thread for one method and returns after a one-second pause. The engine
        /// reports the result through its completion event.
        /// </summary>
        private void MigrateMethod(string methodpath, string outputpath)
        {
            // Entry and Exit bracket the method.
            TraceMe.Entry(          TRACE_GROUP.TRC_GRP_UI_EVENT,
                                    "TallalorVoyMethodMigratorControl::" +
                                    "MigrateMethod");	
            // Exceptions are traced and rethrown.
            try
            {
                // The worker reads the m_outputPath field when it runs. The shown caller passes
                // that same field as outputpath.
                this.MigrationThreadStarter = delegate
                {
                    // Backup flag and path are read when the thread runs.
                    this.m_cybeVoRW.MigrateMethod(methodpath, m_outputPath,
                                                                 this.m_bBackupMethod, this.m_BackupPath);
                };
                // A new thread is made for each run.
                MigrationThread = new Thread(MigrationThreadStarter);
                // Starts the single-method migration.
                MigrationThread.Start();
                
                // Blocks the UI thread for one second after the worker starts.
                Thread.Sleep(1000);
               
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(     TRACE_GROUP.TRC_GRP_UI_EVENT,
                                        "MigrateMethod",
                                        "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;
            }
            finally
            {
                // Resets the wait cursor that EnableUIFields sets.
                Cursor.Current = Cursors.Default;
                // Leaving the method.
                TraceMe.Exit(           TRACE_GROUP.TRC_GRP_UI_EVENT,
                                        "TallalorVoyMethodMigratorControl::" +
                                        "MigrateMethod");
            }
        }

        /// <summary>
        /// Prints a snapshot of the log. OnPrintPage reads streamToPrint until it runs out, and the
        /// caller closes the reader afterwards.
        /// </summary>
        private void OnPrintMigrationLog()
        {
            // Later log lines do not change what is printed.
            string strLog = this.rtxtLog.Text;
            // OnPrintPage reads this reader across pages.
            streamToPrint = new StringReader(strLog);

            // A new document is made for each print.
            docToPrint = new System.Drawing.Printing.PrintDocument();
            // A new print dialog is made for each print.
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            // Enables the pages option in the dialog.
            printDialog1.AllowSomePages = true;
            // Shows the help button.
            printDialog1.ShowHelp = true;
            // Settings chosen in the dialog apply to this document.
            printDialog1.Document = docToPrint;
            // Must be set before Print, because OnPrintPage measures lines with it.
            printFont = new Font("Arial", 10);

            // Nothing is printed if the dialog is cancelled.
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // The page handler is attached only for this print, so repeated prints do not add
                // handlers.
                docToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(OnPrintPage);
                // Raises PrintPage once per page until HasMorePages is false.
                docToPrint.Print();
                // Detaches the page handler after printing.
                docToPrint.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(OnPrintPage);
            }
           
        }

        /// <summary>
        /// Draws as many lines as fit between the margins, one font height apart, and asks for
        /// another page while lines remain.
        /// </summary>
        private void OnPrintPage(Object sender,
                                    System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Fractional count of lines that fit on the page.
            float linesPerPage = 0;
            // Vertical position of the current line.
            float yPos = 0;
            // Lines drawn on this page so far.
            int count = 0;
            // Left edge of the printable area.
            float leftMargin = e.MarginBounds.Left;
            // Top edge of the printable area.
            float topMargin = e.MarginBounds.Top;
            // Last line read from the reader.
            string line = null;

            // Exceptions are traced and rethrown.
            try
            {
                // Calculate the number of lines per page.
                linesPerPage = e.MarginBounds.Height /
                   printFont.GetHeight(e.Graphics);

                // Print each line of the file.
                while (count < linesPerPage &&
                   ((line = streamToPrint.ReadLine()) != null))
                {
                    // With a margin height of 900 and a line height of 16, linesPerPage is 56.25.
                    // Count then runs from 0 to 56, so 57 lines are drawn at top+0 up to top+896.
                    yPos = topMargin + (count *
                       printFont.GetHeight(e.Graphics));
                    // Each line is drawn at the left margin.
                    e.Graphics.DrawString(line, printFont, Brushes.Black,
                       leftMargin, yPos, new StringFormat());
                    // Moves to the next line slot.
                    count++;
                }

                // If more lines exist, print another page.
                if (line != null)
                    e.HasMorePages = true;
                else
                    e.HasMorePages = false;
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(  TRACE_GROUP.TRC_GRP_LIFETIME,
                                      "OnPrintPage",
                                      "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;
            }
        }


        /// <summary>
        /// Writes the log text to a file chosen in a save dialog, as UTF-8 with platform line
        /// endings.
        /// </summary>
        private void OnSaveMigrationLog()
        {
            // A new dialog is made for each save.
            SaveFileDialog exampleSavefileDialog = new SaveFileDialog();
            // Localized dialog title.
            exampleSavefileDialog.Title = Resources.IDS_SAVE_DIALOG_TITLE;
            // Filter text comes from the resources.
            exampleSavefileDialog.Filter = Resources.IDS_LOGFILE_FILTER;
            // Default extension used by the dialog.
            exampleSavefileDialog.DefaultExt = "*.txt";
            // The first filter entry is selected.
            exampleSavefileDialog.FilterIndex = 1;
            // The dialog restores the current directory when it closes.
            exampleSavefileDialog.RestoreDirectory = true;
            // The dialog adds an extension when the user types none.
            exampleSavefileDialog.AddExtension = true;
            // Nothing is written unless the result is OK.
            DialogResult exampleDializog = exampleSavefileDialog.ShowDialog();

            // Writes only after OK.
            if (exampleDializog == DialogResult.OK)
            {
                // Snapshot of the log text.
                string strLog = this.rtxtLog.Text;

                // FileMode.Create overwrites an existing file of the same name.
                FileStream fs = new FileStream(exampleSavefileDialog.FileName,
                                            FileMode.Create, FileAccess.ReadWrite);
                // Encoding.UTF8 writes a byte order mark at the start of the file.
                StreamWriter m_streamWriter = new StreamWriter(fs, System.Text.Encoding.UTF8);
                // The log joins lines with "\n", so each one is replaced with Environment.NewLine.
                m_streamWriter.Write(strLog.Replace("\n", Environment.NewLine));

                // Disposing the writer flushes the text to the stream.
                m_streamWriter.Dispose();
                // Drops the writer reference.
                m_streamWriter = null;

                // Closes the file.
                fs.Dispose();
                // Drops the stream reference.
                fs = null;

            }
        }

        /// <summary>
        /// With no selection, the whole log is placed on the clipboard. With a selection, only Copy
        /// runs and places the selected text.
        /// </summary>
        private void OnCopyMigrationLog()
        {
            // The true argument keeps the data on the clipboard after the application exits.
            if (rtxtLog.SelectedText == string.Empty)
                Clipboard.SetDataObject(this.rtxtLog.Text, true);
            // Copies the current selection of the log box.
            rtxtLog.Copy();
        }

        private void OnCancelMigration()
        {
            // The confirmation is shown only while m_MigrationCompleted is false and the
            // migration worker exists and is still running.
            if ((m_MigrationCompleted == false) && (MigrationThread != null) && MigrationThread.IsAlive)
            {
                // OK goes on with cancellation; Cancel keeps the run going.
                DialogResult result = MessageBox.Show(Resources.IDS_CONFIRM_STOP,
                                                        Resources.APP_TITLE,
                                                        MessageBoxButtons.OKCancel,
                                                        MessageBoxIcon.Question);
                // Only OK cancels.
                if (result == DialogResult.OK)
                {
                    // The worker is held while the cancel flag is set and the progress thread is
                    // stopped, then it continues and sees IsCancelled.
                    MigrationThread.Suspend();                    
                    // The engine reads this flag. OnMigrationCompletion also raises
                    // CommandCompleted when it is set.
                    this.m_cybeVoRW.IsCancelled = true;
                    // Stops the progress thread.
                    this.ProgressbarThread.Abort();
                    // The worker continues and sees the cancel flag.
                    MigrationThread.Resume();
                   
                    // Text shown while the engine winds down.
                    mStatusDialog.StatusMessage = Resources.IDS_CANCELLING_MIGRATION;
                    // ShowDialog runs a nested message loop, so the completion callback sent with
                    // Invoke still runs and calls Hide, which ends this dialog.
                    mStatusDialog.ShowDialog();

                }
            }
        }

        /// <summary>
        /// Enables or disables the inputs as a group, with Cancel set the other way. The output
        /// controls follow the in-place option and the backup controls follow the check box.
        /// </summary>
        private void EnableUIFields(bool bEnable)
        {
            // Entry and Exit bracket the method.
            TraceMe.Entry(      TRACE_GROUP.TRC_GRP_UI_EVENT,
                                "TallalorVoyMethodMigratorControl::EnableDisableUIFields");
            // Exceptions are traced and rethrown.
            try
            {
                // Set on every call, also when enabling; MigrateMethod resets it in its finally
                // block.
                Cursor.Current = Cursors.WaitCursor;
                // Source path box.
                txtMethodPath.Enabled = bEnable;
                // Output path box, overridden below.
                txtOutputPath.Enabled = bEnable;
                // In-place option.
                rdbInPlaceMigration.Enabled = bEnable;
                // Backup check box.
                ucbBackup.Enabled = bEnable;
                // Source browse button.
                btnBrowseMethod.Enabled = bEnable;
                // Output browse button, overridden below.
                btnBrowseOutputPath.Enabled = bEnable;
                // Backup path label.
                ultraLabel1.Enabled = bEnable;
                // Backup path box, overridden below.
                txtBackupPath.Enabled = bEnable;
                // Backup browse button, overridden below.
                btnBrowseforBackup.Enabled = bEnable;

                // Cancel is available only while the inputs are locked.
                tsBtnCancelMigration.Enabled = !bEnable;
                // Migrate follows the inputs.
                tsBtnMigrate.Enabled = bEnable;

                // Overrides the earlier setting. For example, enabling with in-place checked still
                // leaves the output browse button disabled.
                btnBrowseOutputPath.Enabled = (rdbInPlaceMigration.Checked == false)
                                        ? bEnable
                                        : false;
                // The output text box follows the same rule.
                txtOutputPath.Enabled = (rdbInPlaceMigration.Checked == false)
                                       ? bEnable
                                       : false;
                // With backup off, the backup path stays disabled even when enabling.
                txtBackupPath.Enabled = (ucbBackup.Checked == false)
                                        ? false
                                        : bEnable;
                // The backup browse button follows the same rule.
                btnBrowseforBackup.Enabled = (ucbBackup.Checked == false)
                                        ? false
                                        : bEnable;
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(  TRACE_GROUP.TRC_GRP_UI_EVENT,
                                      "EnableDisableUIFields",
                                      "Exception:-" + ex.Message);
                // Rethrows after tracing.
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(       TRACE_GROUP.TRC_GRP_UI_EVENT,
                                    "TallalorVoyMethodMigratorControl::EnableDisableUIFields");
            }
        }

        #endregion
        #region Interface implementation methods
        /// <summary>
        /// Performs any cleanup needed by a pane prior to its being closed.
        /// </summary>
        public void ClosePane()
        {
            // Exceptions are traced and not rethrown, so closing goes ahead.
            try
            {
                // Entry and Exit bracket the method.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: ITallalorVoyConsolePane.ClosePane");
                // Releases the engine if Init created it.
                if (m_cybeVoRW != null)
                {
                    // Releases the engine's resources.
                    m_cybeVoRW.Cleanup();
                    // Drops the engine reference.
                    m_cybeVoRW = null;
                }
                // Drops the helper.
                m_SysHelper = null;

                // Releases the logger if Init obtained it.
                if (mLogger != null)
                {
                    // Releases the shared log handler.
                    mLogger.ReleaseLogHandler();
                }

               
                // Drops the logger reference.
                mLogger = null;
                
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                      "TallalorVoyMethodMigratorControl:: " +
                                      "ITallalorVoyConsolePane.ClosePane",
                                      Resources.IDS_EXCEPTION + ex.Message);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.ClosePane");
            }
        }

        /// <summary>
        /// Always return true. Does not support asynchronous run method.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="result"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool ExecuteCommand(    string command, 
                                            object[] parameters,
                                            out object result,
                                            out string errMsg)
        {
            // Returns false only when an exception escapes a command, with its message in errMsg.
            try
            {
                // Entry and Exit bracket the method.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.ExecuteCommand");
                // Out parameters must be assigned on every path.
                result = null;
                // No error so far.
                errMsg = null;
                // Command names are matched exactly, case included.
                switch (command)
                {
                    // Starts a migration, optionally with new paths.
                    case "StartMigration":
                        // At least two entries are needed: index 0 is the source and index 1 the
                        // output. With one entry, the index throws and the catch returns false.
                        if ((parameters != null) && (parameters.Length > 0))
                        {
                            // Replaces the source path.
                            m_methodPath = parameters[0].ToString();
                            // Replaces the output path.
                            m_outputPath = parameters[1].ToString();
                            // Updates the source box.
                            txtMethodPath.Text = m_methodPath;
                            // The leave handlers run inside ExecuteMigrateMethodCommand and
                            // normalize and check these values.
                            txtOutputPath.Text = m_outputPath;
                        }
                        // Runs synchronously on the calling thread, like the toolbar button.
                        ExecuteMigrateMethodCommand();
                        // Ends the start command.
                        break;
                    // Asks to cancel a running migration.
                    case "CancelMigration":
                        // Shows the confirmation.
                        OnCancelMigration();
                        // Ends the cancel command.
                        break;
                    // Copies the log.
                    case "CopyMigrationLog":
                        // Same copy logic as the toolbar.
                        OnCopyMigrationLog();
                        // Ends the copy command.
                        break;
                    // Prints the log.
                    case "PrintMigrationLog":
                        // Opens the print dialog.
                        OnPrintMigrationLog();
                        // Ends the print command.
                        break;
                    // Saves the log.
                    case "SaveMigrationLog":
                        // Opens the save dialog.
                        OnSaveMigrationLog();
                        // Ends the save command.
                        break;
                }
                // Unknown command names do nothing and still return true.
                return true;
            }
            catch (Exception ex)
            {
                // No result.
                result = null;
                // Passes the exception text back to the caller.
                errMsg = ex.Message;
                // Traces the exception.
                TraceMe.TracePrint(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                      "TallalorVoyMethodMigratorControl:: " +
                                      "ITallalorVoyConsolePane.ExecuteCommand",
                                      Resources.IDS_EXCEPTION + ex.Message);
                // Signals the failure.
                return false;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.ExecuteCommand");
            }

        }

        /// <summary>
        /// This is not required for this control so need not had
        /// to provide any implementation
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool ExecuteCommandAsynchronously(   string command, 
                                                    object[] parameters,
                                                    out string errMsg)
        {
            // Assigning the parameter changes only the local copy of the array reference.
            parameters = null;
            // Nothing is run, and the result is always true with no error.
            errMsg = null;

            // Always true.
            return true;
        }
        /// <summary>
        /// Returns the menus for this pane. Return empty array if no menus.
        /// </summary>
        /// <param name="menuItems"></param>
        public void GetCurrentMenu(out IMenuInfo[] menuItems)
        {
            // Gives null, not an array.
            menuItems = null;
        }

        public void GetDynamicMenuName(out string mainMenu)
        {
            // Gives null.
            mainMenu = null;
        }

        /// <summary>
        /// Used to pass initialization data into the pane.
        /// </summary>
        /// <param name="initOptions"></param>
        public void Init( ITallalorVoyInitOptions initOptions)
        {
            // Exceptions are only traced, so a failed Init can leave later fields unset.
            try
            {
                // Entry and Exit bracket the method.
                TraceMe.Entry(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.Init");
                // The engine and its completion subscription must exist before any migration
                // command.
                m_cybeVoRW = new CybeVoRW();
                // Routes engine completion to OnMigrationCompletion.
                m_cybeVoRW.MigrationCompletion  +=
                    new CybeVoRW.
                            MigrationCompletionHandler(OnMigrationCompletion);

                // Replaces the helper made in the constructor.
                m_SysHelper = new TallalorVoySystemHelper();
                // Must exist before LoadUISettings, whose leave-handler calls set and clear error
                // icons.
                m_errorProvider = new TallalorVoyErrorProvider();
                // Error scheme used for the icons.
                m_errorProvider.ErrorScheme = PelriBex.ErrorSchemeType.UpdateScheme;
                // Shared log handler.
                mLogger = MigrationLogHandler.GetLogHandler();
                // Each log change is appended to rtxtLog.
                mLogger.LogChangeCompletion += new MigrationLogHandler.LogChangeHandler(LogFileChange_Event);
                // Used by the private IsMethodValid.
                m_dravoViaRW = new DravoViaRW();
                // Hides the toolbar when the pane is initialized.
                toolStrip1.Visible = false;
                // Suppresses the re-validation in cbRecursiveMigration_CheckedChanged while the
                // controls are filled.
                m_bInitializing = true;

                // Fills the controls from the settings file and validates the paths.
                LoadUISettings();
                
                // Events act normally from here on.
                m_bInitializing = false;
            }
            catch (Exception ex)
            {
                // Traces the exception.
                TraceMe.TracePrint(  TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                      "TallalorVoyMethodMigratorControl:: " +
                                      "ITallalorVoyConsolePane.Init",
                                      Resources.IDS_EXCEPTION + ex.Message);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(   TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.Init");
            }
        }

        /// <summary>
        /// Read UI settings from MethodMigrationSettings.xml file
        /// </summary>
        private void LoadUISettings()
        {
            // Filled by position: entry i holds the value of m_SettingKeys[i].
            string[] methodMigratorSettings = null;
            
            // When set, the defaults in the finally block replace all five values.
            bool throwException = false;
            // Trace name of the method.
            string methodName = "TallalorVoyMethodMigratorControl:: " +
                                "ITallalorVoyConsolePane.Init";
            // Entry and Exit bracket the method.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                                                methodName);
            // A missing settings file leads to the defaults; other exceptions are only traced.
            try
            {
                // Parse target for the boolean keys.
                bool bValue = false;

                // Init has already set the helper, but the method does not rely on it.
                if (m_SysHelper == null)
                {
                    // Creates a helper if none is set.
                    m_SysHelper = new TallalorVoySystemHelper();
                }
                // Reads the five keys from the settings file.
                methodMigratorSettings = m_SysHelper.
                                                ReadApplicationKeys(
                                                "MethodMigrationSettings.xml",
                                                m_SettingKeys);
                

                // A result of a different length cannot be matched to the keys by position, so
                // every value falls back to the defaults.
                if (m_SettingKeys.Length == methodMigratorSettings.Length)
                {
                    // Walks the keys in the order of m_SettingKeys.
                    for (int i = 0; i < m_SettingKeys.Length; i++)
                    {
                        // Each key fills its own control.
                        switch (m_SettingKeys[i])
                        {
                            // In-place option.
                            case "MigrateInPlace":
                                //If no value present, default is False
                                bool.TryParse(methodMigratorSettings[i], out bValue);
                                // TryParse accepts "True" or "true". Anything else, including an
                                // empty value, leaves bValue false and selects "Migrate to".
                                if (true == bValue)
                                {
                                    // Selects in-place migration.
                                    rdbInPlaceMigration.Checked = true;
                                }
                                else
                                {
                                    // Selects "Migrate to".
                                    rdbMigrateAt.Checked = true;
                                }
                                // Next key.
                                break;
                            // Source folder.
                            case "SourcePath":
                                // An empty value falls back to the Methods folder under the
                                // customer home.
                                if (string.IsNullOrEmpty(methodMigratorSettings[i]))
                                {
                                    // Default source folder.
                                    m_methodPath = Path.Combine(
                                                    m_SysHelper.GetCustomerHome(),
                                                    "Methods");

                                }
                                else
                                {
                                    // Uses the stored value.
                                    m_methodPath = methodMigratorSettings[i];
                                }
                                // Shows the source path.
                                txtMethodPath.Text = m_methodPath;
                                // Next key.
                                break;
                            // Output folder.
                            case "OutputPath":
                                // An empty value falls back to the Methods folder under the
                                // customer home.
                                if (string.IsNullOrEmpty(methodMigratorSettings[i]))
                                {
                                    // Default output folder.
                                    m_outputPath = Path.Combine(
                                                    m_SysHelper.GetCustomerHome(),
                                                    "Methods");
                                }
                                else
                                {
                                    // Uses the stored value.
                                    m_outputPath = methodMigratorSettings[i];
                                }
                                // Shows the output path.
                                txtOutputPath.Text = m_outputPath;
                                // Next key.
                                break;
                            // Backup check box.
                            case "Backup":
                                // default is false
                                if (!bool.TryParse(methodMigratorSettings[i], out bValue))
                                {
                                    // An unparseable value leaves backup off.
                                    ucbBackup.Checked = false;
                                }
                                else
                                {
                                    // Assigning Checked can raise cbBackup_CheckedChanged, which
                                    // copies m_BackupPath into the box. BackupPath comes after
                                    // Backup in m_SettingKeys, so its case sets the final text.
                                    ucbBackup.Checked = bValue;
                                }
                                // Next key.
                                break;
                            // Backup folder.
                            case "BackupPath":
                                // An empty value gives Methods\Backup under the customer home,
                                // which differs from the "Methods Backup" fallback below.
                                if (string.IsNullOrEmpty(methodMigratorSettings[i]))
                                {
                                    // First part of the default backup folder.
                                    m_BackupPath = Path.Combine(
                                                    m_SysHelper.GetCustomerHome(),
                                                    "Methods");
                                    // For example, "D:\Home" gives "D:\Home\Methods\Backup".
                                    m_BackupPath = Path.Combine(m_BackupPath,
                                                                "Backup");

                                }
                                else
                                {
                                    // Uses the stored value.
                                    m_BackupPath = methodMigratorSettings[i];
                                }
                                // Shows the backup path.
                                txtBackupPath.Text = m_BackupPath;
                                // Next key.
                                break;
                        }
                    }
                }
                else
                {
                    // Length mismatch, so the defaults are used.
                    throwException = true;
                }
            }
            catch (FileNotFoundException ex)
            {
                // Traces the missing file.
                TraceMe.TraceException( TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                        methodName,
                                        ex.ToString());
                // A missing file is treated like a length mismatch.
                throwException = true;
            }
            catch (Exception ex)
            {
                // Other exceptions keep whatever values were set before the failure and do not
                // apply the defaults.
                TraceMe.TraceException( TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY,
                                        methodName,
                                        ex.ToString());

            }
            finally
            {
                // Defaults: "Migrate to", output "<home>\Methods Migrated", source
                // "<home>\Methods" and backup "<home>\Methods Backup".
                if (throwException == true)
                {
                    // Selects "Migrate to".
                    rdbMigrateAt.Checked = true;

                    // Default output folder.
                    m_outputPath = Path.Combine(
                            m_SysHelper.GetCustomerHome(),
                            "Methods Migrated");
                    // Shows the default output.
                    txtOutputPath.Text = m_outputPath;

                    // Default source folder.
                    m_methodPath = Path.Combine(
                                    m_SysHelper.GetCustomerHome(),
                                    "Methods");
                    // Shows the default source.
                    txtMethodPath.Text = m_methodPath;

                    // Default backup folder.
                    m_BackupPath = Path.Combine(
                                    m_SysHelper.GetCustomerHome(),
                                    "Methods Backup");
                    // Shows the default backup path.
                    txtBackupPath.Text = m_BackupPath;
                }
                // Runs after every load, including a failed one, to normalize the text and mark
                // invalid paths. Null arguments cancel nothing.
                txtMethodPath_Leave(txtMethodPath, null);
                // Skipped inside the handler when in-place has disabled the box.
                txtOutputPath_Leave(txtOutputPath, null);
                // Skipped inside the handler when backup is off.
                txtBackupPath_Leave(txtBackupPath, null);

            }
        }

        /// <summary>
        /// Save UI settings to MethodMigrationSettings.xml file
        /// </summary>
        private void SaveUISettings()
        {
            // Values written by position, parallel to m_SettingKeys.
            string[] key = null;

            // Recreated if Cleanup or ClosePane has already cleared it.
            if (m_SysHelper == null)
            {
                // Creates a helper if none is set.
                m_SysHelper = new TallalorVoySystemHelper();
            }

            // Entries not set below stay null.
            key = new string[m_SettingKeys.Length];
            // Walks the keys in the order of m_SettingKeys.
            for (int i = 0; i < m_SettingKeys.Length; i++)
            {
                // Each key takes its value from its control.
                switch (m_SettingKeys[i])
                {
                    // In-place option.
                    case "MigrateInPlace":
                        // Saved from the radio button.
                        if (rdbInPlaceMigration.Checked)
                        {
                            // bool.ToString gives "True", which LoadUISettings parses back.
                            key[i] = true.ToString();
                            // Next key.
                            break;
                        }
                        else
                        {
                            // Gives "False", which loads as "Migrate to".
                            key[i] = false.ToString();
                            // Next key.
                            break;
                        }
                    // Source folder.
                    case "SourcePath":
                        // An empty box leaves the entry null.
                        if (!string.IsNullOrEmpty(this.txtMethodPath.Text))
                        {
                            // Saves the shown text.
                            key[i] = txtMethodPath.Text;
                        }
                        // Next key.
                        break;
                    // Output folder.
                    case "OutputPath":
                        // An empty box leaves the entry null.
                        if (!string.IsNullOrEmpty(this.txtOutputPath.Text))
                        {
                            // Saves the shown text.
                            key[i] = txtOutputPath.Text;
                        }
                        // Next key.
                        break;
                    // Backup check box.
                    case "Backup":
                        // Saved as "True" or "False".
                        key[i] = this.ucbBackup.Checked.ToString();
                        // Next key.
                        break;
                    // Backup folder.
                    case "BackupPath":
                        // An empty box leaves the entry null.
                        if (!string.IsNullOrEmpty(this.txtBackupPath.Text))
                        {
                            // Saves the shown text.
                            key[i] = txtBackupPath.Text;
                        }
                        // Next key.
                        break;
                }
            }

            // Writes the keys and values back to the file that LoadUISettings reads.
            m_SysHelper.WriteApplicationKeys("MethodMigrationSettings.xml",
                                             m_SettingKeys,
                                             key);

        }

        /// <summary>
        /// Saves the UI settings and allows the pane to close.
        /// </summary>
        /// <returns></returns>
        public bool PerformClosingOperations()
        {
            // Exceptions from saving are not caught here.
            SaveUISettings();
            // Always allows the pane to close.
            return true;
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        public void SetReadonlyMode(bool readonlyMode)
        {
            
        }

        /// <summary>
        /// Takes no action.
        /// </summary>
        void ITallalorVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
        {
          
        }
        #endregion Interface implementation methods

        #region Properties

        /// <summary>
        /// Implmenting ITallalorVoyConsolePane property.
        /// Gets or sets the instance ID of the pane.
        /// </summary>
        public string PaneID
        {
            // Returns the stored ID.
            get { return m_PaneID; }
            // Stores the ID given by the host.
            set { m_PaneID = value; }
        }

        #endregion

        #region Help Methods

        /// <summary>
        /// Called when the help button is clicked or F1 is pressed.
        /// Launches the appropriate help topic.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            // Walks up from the control that got F1 until a mapped help ID is found. For example,
            // a box with no ID of its own inside a mapped group box uses the group box's ID.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_UI_EVENT, "TallalorVoyMethodMigratorControl.HelpRequestedEventHandler");
            // Exceptions are traced and rethrown.
            try
            {
                // Empty until a mapped control is found.
                string controlHelpID = string.Empty;
                //get the control based on which the f1 was pressed.
                Control control = sender as Control;
                //get the help id for this control. Search in the parents if necessary
                while (control != null && string.IsNullOrEmpty(controlHelpID))
                {
                    // On a miss TryGetValue sets the ID to null, which IsNullOrEmpty treats as not
                    // found.
                    m_helpIDMappings.TryGetValue(control, out controlHelpID);
                    // The search ends at the top of the parent chain.
                    control = control.Parent;
                }
                //if help file is avaliable and if the control's help id is found, fire the help page
                if (File.Exists(m_SysHelper.GetAcqHelpFile()) && !string.IsNullOrEmpty(controlHelpID))
                    Help.ShowHelp(sender as Control, m_SysHelper.GetAcqHelpFile(), HelpNavigator.TopicId, controlHelpID);
                else//display a messagebox to indicate the firing of the chm failed.
                    MessageBox.Show(this,Resources.IDS_HELP_UNAVAILABLE,
                    Resources.APP_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Information);
                
                // Marking the request handled stops it from being passed on to parent controls.
                e.Handled = true;
            }
            catch (Exception expn)
            {
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_UI_EVENT, "Exception:TallalorVoyMethodMigratorControl.HelpRequestedEventHandler",expn.Message);
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_UI_EVENT, "Exit:TallalorVoyMethodMigratorControl.HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// to get xpath of particular tag
        /// </summary>
        /// <param name="HelpXMLPath">the xml content holding the help entries</param>
        /// <param name="xPath">the xpath of the tag</param>
        /// <returns></returns>
        private XmlElement GetXMLElement(string HelpXMLPath,string xPath)
        {
            // Despite its name, HelpXMLPath holds XML text, which LoadXml parses. The result is
            // the first node matching xPath when it is an element, and null otherwise or on any
            // error.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_UI_EVENT, "TallalorVoyMethodMigratorControl.GetXMLElement");
            // Holds the parsed document.
            XmlDocument mController;
            // Stays null on a miss or an error.
            XmlElement controlList = null;
            // Exceptions are traced and give null.
            try
            {
                // A new document for each call.
                mController = new XmlDocument();
                // With no resolver, nothing that the XML refers to outside itself is fetched while
                // loading.
                mController.XmlResolver = null;
                // Parses the text.
                mController.LoadXml(HelpXMLPath);
                // The "as" cast gives null when the matched node is not an element.
                controlList = mController.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception expn)
            {
                // Traces the exception.
                TraceMe.TracePrint(TRACE_GROUP.TRC_GRP_UI_EVENT, "Exception:TallalorVoyMethodMigratorControl.GetXMLElement",expn.Message);
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_UI_EVENT, "Exit:TallalorVoyMethodMigratorControl.GetXMLElement");
            }
            // Null when parsing or the search failed.
            return controlList;
        }

        #endregion

        /// <summary>
        /// Normalizes the source text into a rooted path, then requires an existing directory. Only
        /// then is m_methodPath updated and the error icon cleared.
        /// </summary>
        private void txtMethodPath_Leave(object sender, EventArgs e)
        {
            // Trace name of the handler.
            string methodName = "TallalorVoyMethodMigratorControl.txtMethodPath_Leave";
            // Entry and Exit bracket the handler.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            // Exceptions are traced and rethrown.
            try
            {
                // Parts of the path between separators.
                string[] filePathComponents = null;
                // Both slash forms split the path.
                char[] levelSep = { '\\', '/' };
                // Built up from the parts.
                string trimmedPath =string.Empty;
                // Non-null only when ExecuteMigrateMethodCommand passes its CancelEventArgs; the
                // Leave event and the internal calls give null.
                System.ComponentModel.CancelEventArgs cancel =    e as System.ComponentModel.CancelEventArgs;
                // Slashes and spaces are removed from both ends before splitting.
                string filePath = this.txtMethodPath.Text.Trim(trimChars);

                // Splits on both slash forms.
                filePathComponents = filePath.Split(levelSep);

                // The first component is kept as the root and a separator is added. The rest are
                // joined with Path.Combine, so repeated or mixed slashes collapse. For example, "
                // C:/Methods//X/ " is trimmed to "C:/Methods//X" and split into "C:", "Methods",
                // "" and "X". Combining these gives C:\Methods\X, because combining with an empty
                // part leaves the path unchanged. The root is made full, so the path stays rooted
                // where a drive is a top folder and the leading separator was trimmed.
                trimmedPath = Path.GetFullPath(filePathComponents[0] + Path.DirectorySeparatorChar);
                //Process through each component while creating a valid filepath
                //i= 1, to remove the root of the path
                for (int i = 1; i < filePathComponents.GetLength(0); i++)
                {
                    // An empty part leaves the path unchanged.
                    trimmedPath = Path.Combine(trimmedPath, filePathComponents[i]);
                }
                // The box shows the normalized form.
                txtMethodPath.Text = trimmedPath;

                // The source must already exist as a directory.
                if (!Directory.Exists(txtMethodPath.Text))
                {
                    // Marks the box with the invalid-path message.
                    this.m_errorProvider.SetErrorIcon(NotificationType.Error,this.txtMethodPath,Resources.IDS_INVALID_PATH);
                    // Moves focus to the browse button.
                    this.btnBrowseMethod.Focus();

                    // Stops ExecuteMigrateMethodCommand when it passed a cancel object.
                    if (cancel != null) { cancel.Cancel = true; }
                   
                    // m_methodPath keeps its previous value.
                    return;
                }
                else
                {
                    // Clears the error icon.
                    this.m_errorProvider.ClearIcons(this.txtMethodPath);
                    // Stores the normalized path.
                    m_methodPath = txtMethodPath.Text;                
                }
            }
            catch (Exception expn)
            {
                // For example, GetFullPath can throw on characters a path may not hold; the
                // exception is traced and passed on.
                TraceMe.TraceException(TRACE_GROUP.TRC_GRP_LIFETIME, methodName, expn.ToString());
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            }
        }

        /// <summary>
        /// To check whether the the d metioned d* file is valid or not
        /// </summary>
        /// <param name="methodpath"></param>
        private bool IsMethodValid(string methodpath)
        {
            // Replaced by the result of the check.
            bool isValid = true;
            // Any exception counts as invalid.
            try
            {
                // Checked as an acquisition method type.
                isValid = m_dravoViaRW.IsMethodValid(methodpath,
                                        EnumMethodType.MU_MTYPE_ACQ);
            }
            catch
            {
                // A failed check means invalid.
                isValid = false;
            }
            // Result of the check.
            return isValid;
        }


        /// <summary>
        /// Validates and normalizes the output text through IsValidPath. It does nothing while the
        /// box is disabled, for example when in-place is selected.
        /// </summary>
        private void txtOutputPath_Leave(object sender, EventArgs e)
        {
            // Trace name of the handler.
            string methodName = "TallalorVoyMethodMigratorControl.txtOutputPath_Leave";
            // Entry and Exit bracket the handler.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            // Exceptions are traced and rethrown.
            try
            {
                // Normalized form from IsValidPath.
                string trimmedPath;
                // Non-null only when ExecuteMigrateMethodCommand passes its CancelEventArgs.
                System.ComponentModel.CancelEventArgs cancel = e as System.ComponentModel.CancelEventArgs;

                // In-place runs take the source as output, so the box is not checked.
                if (!txtOutputPath.Enabled)
                    return;

                // Unlike the source check, the folder need not exist, only be creatable.
                if (!IsValidPath(txtOutputPath.Text, out trimmedPath))
                {
                    // Marks the box with the invalid-path message.
                    this.m_errorProvider.SetErrorIcon(NotificationType.Error,this.txtOutputPath,Resources.IDS_INVALID_PATH);
                    // Moves focus to the browse button.
                    this.btnBrowseOutputPath.Focus();

                    // Stops ExecuteMigrateMethodCommand when it passed a cancel object.
                    if (cancel != null) { cancel.Cancel = true; }
                    
                    // m_outputPath keeps its previous value.
                    return;
                }
                else
                {
                    // The box shows the normalized form.
                    txtOutputPath.Text = trimmedPath;
                    // Clears the error icon.
                    this.m_errorProvider.ClearIcons(this.txtOutputPath);
                    // Stores the normalized path.
                    m_outputPath = txtOutputPath.Text;                
                }
            }
            catch (Exception expn)
            {
                // Traces the exception before passing it on.
                TraceMe.TraceException(TRACE_GROUP.TRC_GRP_LIFETIME, methodName, expn.ToString());
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            }
        }

        /// <summary>
        /// Check if the datafile path is valid...Can be a directory or
        /// a filepath. And no invalid characters or escape sequences
        /// </summary>
        /// <param name="filePath">the datafile path</param>
        /// <param name="trimmedPath">the datafile path... without
        /// any hidden extra characters</param>
        /// <returns>'true' if the filepath is valid, 
        /// 'false' if the filepath is invalid or if "... should not be shown in UI"</returns>
        private bool IsValidPath(string filePath, out string trimmedPath)
        {
            // Trace name of the method.
            string methodName = "IsValidPath";
            // The volume separator is a separator too, so "D:/Out//X/" trims and splits into "D",
            // "", "Out", "" and "X". That gives "D:\Out\X".
            char[] levelSep = { Path.DirectorySeparatorChar, '/', Path.VolumeSeparatorChar };
            // Parts of the path.
            string[] filePathComponents = null;
            // Set to empty first so the out parameter is assigned on every early return.
            trimmedPath = string.Empty;

            // Entry and Exit bracket the method.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY, methodName);
            // Exceptions not handled below are traced and rethrown.
            try
            {
                // No path?! Return "... should not be shown in UI"
                if (string.IsNullOrEmpty(filePath))
                {
                    // An empty or null path is invalid.
                    return false;
                }

                // Check that root quantifies the File Path, if not return "... should not be shown in UI"
                //Wildcard search is not supported -- "A relative path was passed. Full path is required"
                try
                {
                    // Tested before trimming, so relative paths fail here, and so do paths that
                    // start with a space.
                    if (!Path.IsPathRooted(filePath))
                    {
                        // A relative path is invalid.
                        return false;
                    }
                }
                catch (System.ArgumentException)
                {
                    //It must be of the form anything has ":" as in
                    //"1*2*3*???" or "\\***\\"
                    //Return "... should not be shown in UI"
                    return false;
                }

                // Removes slashes and spaces from both ends.
                filePath = filePath.Trim(trimChars);                

                // Splits on both slash forms and the volume separator.
                filePathComponents = filePath.Split(levelSep);

                //Root should not have any other characters in them
                if ((filePathComponents[0].Length != 1) ||
                        (!Char.IsLetter(filePathComponents[0][0])))
                {
                    // Only a single-letter drive root passes. A path like "\\server\share" trims
                    // to "server\share", whose first part has more than one letter, so it fails.
                    return false;
                }

                // Make sure all the filename labels to do not contain anything other than allowable characters
                trimmedPath = Path.GetFullPath(filePathComponents[0] + Path.VolumeSeparatorChar + Path.DirectorySeparatorChar);
                // Checks and joins the parts after the drive letter.
                for (int i = 1; i < filePathComponents.GetLength(0); i++)
                {
                    // Any part holding a character not allowed in a file name rejects the whole
                    // path.
                    if (filePathComponents[i].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    {
                        // Part with an invalid character.
                        return false;
                    }
                    // Empty parts from doubled separators leave the path unchanged.
                    trimmedPath = Path.Combine(trimmedPath, filePathComponents[i]);
                }

                //Reserved device names are not valid paths
                if ((filePath.ToUpper().Trim() == "CON") || (filePath.ToUpper().Trim() == "AUX") ||
                    (filePath.ToUpper().Trim() == "COM1") || (filePath.ToUpper().Trim() == "COM2") ||
                    (filePath.ToUpper().Trim() == "COM3") || (filePath.ToUpper().Trim() == "COM4") ||
                    (filePath.ToUpper().Trim() == "LPT1") || (filePath.ToUpper().Trim() == "LPT2") ||
                    (filePath.ToUpper().Trim() == "LPT3") || (filePath.ToUpper().Trim() == "PRN") ||
                    (filePath.ToUpper().Trim() == "NUL"))
                {
                    // Reserved device name.
                    return false;
                }

                // The result is not used. The call throws on a malformed path, and the outer catch
                // traces and rethrows that.
                Directory.GetDirectoryRoot(trimmedPath);
              

                //Check if directory exists, if not...create a temp folder to check write access for the app
                if (!System.IO.Directory.Exists(trimmedPath))
                {
                    // A missing folder is created and removed again to test write access. An
                    // existing folder is accepted without that test.
                    try
                    {
                        // Creates the folder to test write access.
                        System.IO.Directory.CreateDirectory(trimmedPath);

                        // After the test for the folder creation, we 
                        // are going to delete it.
                        System.IO.Directory.Delete(trimmedPath);
                        // The folder can be created.
                        return true;
                    }
                    catch (System.UnauthorizedAccessException expn)
                    {
                        // No access to create the folder.
                        TraceMe.TraceException(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY, methodName, expn.ToString());
                        //No access to this directory.
                        return false;
                    }
                    catch (System.IO.IOException expn)
                    {
                        // Any other I/O failure also makes the path invalid.
                        TraceMe.TraceException(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY, methodName, expn.ToString());
                        // The folder cannot be created.
                        return false;
                    }
                }
            }
            catch (Exception expn)
            {
                // Traces the unexpected exception.
                TraceMe.TraceException(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY, methodName, expn.ToString());
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_FUNCTION_ENTRY, methodName);
            }

            //Return true - If above checks failed... We will not be here
            return true;
        }

        /// <summary>
        /// Both radio buttons sit in grpOutput, so choosing "Migrate to" unchecks the in-place
        /// button and raises this event too. One handler sets the output controls for both choices.
        /// </summary>
        private void rdbInPlaceMigration_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the in-place button.
            if (rdbInPlaceMigration.Checked)
            {
                // Locks the output text box.
                txtOutputPath.Enabled = false;
                // Locks the output browse button.
                btnBrowseOutputPath.Enabled = false;
                // The changed back color marks the box as not used.
                txtOutputPath.BackColor = SystemColors.InactiveCaptionText;
            }
            else
            {
                // Unlocks the output text box.
                txtOutputPath.Enabled = true;
                // Unlocks the output browse button.
                btnBrowseOutputPath.Enabled = true;
                // Back to the normal input color.
                txtOutputPath.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Validates the backup folder while backup is on. It rejects any path IsValidPath refuses,
        /// and any path equal to the source folder ignoring case.
        /// </summary>
        private void txtBackupPath_Leave(object sender, EventArgs e)
        {
            // Trace name of the handler.
            string methodName = "TallalorVoyMethodMigratorControl.txtBackupPath_Leave";
            // Entry and Exit bracket the handler.
            TraceMe.Entry(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            // Exceptions are traced and rethrown.
            try
            {
                // Normalized form from IsValidPath.
                string trimmedPath;
                // Non-null only when ExecuteMigrateMethodCommand passes its CancelEventArgs.
                System.ComponentModel.CancelEventArgs cancel = e as System.ComponentModel.CancelEventArgs;

                // With backup off the box is disabled and not checked.
                if (!txtBackupPath.Enabled)
                    return;

                // The backup folder need not exist yet, only be creatable.
                if (!IsValidPath(txtBackupPath.Text, out trimmedPath))
                {
                    // Marks the box with the invalid-path message.
                    this.m_errorProvider.SetErrorIcon(NotificationType.Error, txtBackupPath, Resources.IDS_INVALID_PATH);
                    // Moves focus to the browse button.
                    this.btnBrowseforBackup.Focus();

                    // Stops ExecuteMigrateMethodCommand when it passed a cancel object.
                    if (cancel != null) { cancel.Cancel = true; }

                    // m_BackupPath keeps its previous value.
                    return;
                }
                else
                {
                    // The normalized form is written back before the comparison.
                    txtBackupPath.Text = trimmedPath;
                    // The source text has been normalized by its own leave handler.
                    string srcPath = txtMethodPath.Text.Trim();
                    // The backup text just normalized above.
                    string backupPath = txtBackupPath.Text.Trim();
                    // Comparison ignores case, so "C:\Methods\A" and "c:\methods\a" count as the
                    // same folder.
                    if (String.Compare(srcPath, backupPath, true) == 0)
                    {
                        // Shows the same-path message instead of the invalid-path one.
                        this.m_errorProvider.SetErrorIcon(NotificationType.Error, this.txtBackupPath, Resources.IDS_BACKUP_SOURCE_SAMEPATH);
                        // Moves focus to the browse button.
                        this.btnBrowseforBackup.Focus();

                        // Stops ExecuteMigrateMethodCommand when it passed a cancel object.
                        if (cancel != null) { cancel.Cancel = true; }

                        // m_BackupPath is not updated.
                        return;
                    }
                    // Clears the error icon.
                    this.m_errorProvider.ClearIcons(this.txtBackupPath);
                    // Stored only after both checks pass.
                    m_BackupPath = txtBackupPath.Text;
                }
            }
            catch (Exception expn)
            {
                // Traces the exception before passing it on.
                TraceMe.TraceException(TRACE_GROUP.TRC_GRP_LIFETIME, methodName, expn.ToString());
                throw;
            }
            finally
            {
                // Runs on every exit path.
                TraceMe.Exit(TRACE_GROUP.TRC_GRP_LIFETIME, methodName);
            }
        }
    }
}
