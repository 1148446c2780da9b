/*
 * Hosts a worklist editor for reprocessing runs. The form embeds a COM worklist control created
 * from a registered ProgID, loads and saves worklist files through that control and a worklist
 * data manager, and starts, pauses and stops runs on a worklist engine. Load builds these objects
 * in a fixed order, and several handlers check the fields for null before using them. Engine
 * callbacks are forwarded to the control through NotifyEvents with an EventTypes code, and they
 * switch the toolbar between its running and idle states. Save state is carried by _worklistName
 * and the _worklistSaved flag: saveWorklistCheck clears the flag, the save methods set it, and the
 * check reads it before Open, New or closing may go ahead. The recent-worklist list holds at most
 * six entries in m_MRUWorklists; it is read from and written to an XML settings file under the
 * customer home and is mirrored in the toolbar combo.
 */
using System;
using System.Windows.Forms;
using AGTPICAPPPLUGINIFCLib;
using AGTPICWORKLISTLib;
using AGTPICWORKLISTUILib;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.DAReprocessing
{
    /// <summary>
    /// Application Shell Form for Panel
    /// </summary>
    public partial class frmReprocessingUtility : Form
    {

        /// <summary>
        /// frmReprocessingUtility Constructor
        /// </summary>
        public frmReprocessingUtility()
        {
            // InitializeComponent builds only the toolbar and panel1. The worklist control, data
            // manager and engine are created in Load, so the COM fields are still null at this
            // point.
            InitializeComponent();
            // TraceMe Settings
            TraceMe.TR_SET_MODULE("DAReprocessing"); //moduletrace name
        }

        /// <summary>
        /// Creates the worklist editor control (by its registered ProgID), hands it the editing context, creates the
        /// worklist data manager and engine, reads the recent worklists and opens the default template.
        /// </summary>
        private void frmReprocessingUtility_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.frmReprocessingUtility_Load");
            try
            {
                // The Open dialog's start folder, the default template, the settings file and the
                // Save As fallback folder are all built on this customer home value. If this call
                // fails, the catch below stops the rest of Load.
                _customerHome = new AGTPICSYSSERVICESLib.UtilityClass().GetPicardCustomerHome();
                // Start folder for the Open dialog. Each successful open from the dialog or the
                // recent list replaces it with the opened file's folder.
                _defaultSavePath = Path.Combine(_customerHome, Globals.AGTPIC_WORKLIST_FOLDERNAME);
                _sysHelper = new PelriBex();
                // Only the form itself has a topic ID. HelpRequestedEventHandler looks up the
                // sender in this map and falls back to a fixed default topic for anything else.
                _helpIDMappings = new Dictionary<Control, string> { { this, Globals.HELP_ID } };
                this.HelpRequested += HelpRequestedEventHandler;

                // The ProgID's class as COM registers it (HKEY_CLASSES_ROOT holds the machine's SOFTWARE\Classes).
                string clsid;
                // Reads the CLSID that COM registered for the worklist UI ProgID from the
                // machine-wide class registrations. The key's default value holds it as a string.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\" + Globals.AGTPIC_WORKLISTUI_PROGID + @"\CLSID"))
                {
                    // A missing key means the control is not registered. The exception carries the
                    // COM class-not-registered HRESULT and ends Load in the catch below, so no
                    // control, data manager or engine is created.
                    if (key == null)
                        throw new COMException("Class not registered: " + Globals.AGTPIC_WORKLISTUI_PROGID, unchecked((int)0x80040154));
                    clsid = (string)key.GetValue(null);
                }
                _worklstCtrl = new AxControl(clsid);
                // Dock and Parent are set between BeginInit and EndInit so they are already in
                // place when initialization ends. GetOcx is called only after EndInit.
                _worklstCtrl.BeginInit();
                _worklstCtrl.Dock = DockStyle.Fill;
                _worklstCtrl.Parent = panel1;
                _worklstCtrl.EndInit();
                object ocx = _worklstCtrl.GetOcx();
                // The same underlying object is cast to two interfaces. One is the editor used for
                // open, save, validation and event notification; the other is the context
                // interface that receives _contextInfo.
                _agtPicWklUI = (IAgtPicWorklistUI)ocx;
                _agtPicCntxt = (IAgtPicContext)ocx;
                _contextInfo = new Context();
                _agtPicCntxt.SetContext(_contextInfo);

                // The data manager holds the worklist that the engine runs. Open and the recent
                // list load files into it, and Run and Stop pass it to the engine.
                _wklDataManager = new AgtPicWklDataManagerClass();
                _wklDataManager.Initialize();

                // Engine events are subscribed once, here. They drive the toolbar state during a
                // run and are forwarded to the editor.
                _agtVoyWklsEng = new AgtVoyWklsEngLib.AgtVoyWklsEngClass();
                _agtVoyWklsEng.OnRunStart += agtVoyWklsEng_OnRunStart;
                _agtVoyWklsEng.OnJobRunStart += agtVoyWklsEng_OnJobRunStart;
                _agtVoyWklsEng.OnExecutionComplete += agtVoyWklsEng_OnExecutionComplete;
                _agtVoyWklsEng.NotifyChange += agtVoyWklsEng_NotifyChange;

                // The list must exist before InitGlobalWorklistSettings appends the saved entries
                // and before the combo is filled from it. loadTemplate then gives the editor an
                // untitled worklist and leaves _worklistName null, so the first save asks for a
                // file name.
                m_MRUWorklists = new List<string>();
                InitGlobalWorklistSettings();
                UpdateMRUWorklistsCombobox();
                loadTemplate();
            }
            catch (Exception ex)
            {
                // Any failure above skips the remaining steps and leaves the later fields null.
                // The form still opens, and handlers that check those fields for null then do
                // nothing.
                MessageBox.Show(Properties.Resources.IDS_STRING_FORMLOADERROR + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.frmReprocessingUtility_Load");
            }
        }


        /// <summary>
        /// Engine callback when a worklist batch starts. It locks out Run, New, Open and the
        /// recent-list combo, enables Stop and Pause, and forwards the batch ID to the editor as
        /// OnRunStart.
        /// </summary>
        private void agtVoyWklsEng_OnRunStart(object lWklBatchID)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.agtVoyWklsEng_OnRunStart");
            try
            {
                {
                    //Using ASync BeginInvoke instead of Synchronous Invoke. Since call to this method is already made in main application thread, 
                    // any sync method execution will block main application.
                    if (this.InvokeRequired)
                    {
                        // Re-posts itself with the same batch ID onto the form's thread and
                        // returns, so the body below runs only on the thread that owns the
                        // toolbar.
                        this.BeginInvoke(new Action<object>(agtVoyWklsEng_OnRunStart), new object[] { lWklBatchID }); 
                        return;
                    }

                    toolStripButtonRun.Enabled = false;
                    toolStripButtonNew.Enabled = false;
                    toolStripButtonOpen.Enabled = false;
                    toolStripButtonStop.Enabled = true;
                    toolStripButtonPause.Enabled = true;

                    tsMRUWorklistsCombo.Enabled = false; 
                   
                   
                    // NotifyEvents takes its payload by ref as an Array, so the object[] is held
                    // in a variable of type Array. Event code 3 is EventTypes.OnRunStart.
                    Array paramArray = new object[] { lWklBatchID }; //On run start 
                    int iEventType = Convert.ToInt32(EventTypes.OnRunStart);
                    _agtPicWklUI.NotifyEvents(iEventType, ref paramArray);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_RUNCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.agtVoyWklsEng_OnRunStart");
            }
        }

        /// <summary>
        /// Engine callback when a run ends for any reason. It always marshals with a synchronous
        /// Invoke, so the calling thread waits until the editor has been notified, the result
        /// message has been dismissed and the buttons have been reset.
        /// </summary>
        private void agtVoyWklsEng_OnExecutionComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrResultVal, string bstrErrorMsg)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.agtVoyWklsEng_OnExecutionComplete");
            try
            {
                OnWklExeComplete OnWklExeComplete = new OnWklExeComplete(DAReprocessing_WklExeComplete);
                object[] paramArray = new object[] { enumRunState, hrResultVal, bstrErrorMsg }; //On Exec Complete                
                // Invoke runs the delegate directly when called on the form's own thread; from any
                // other thread it blocks until the UI thread has run it. Exceptions inside the
                // delegate are caught there, so this catch sees only failures of Invoke itself.
                this.Invoke(OnWklExeComplete, paramArray);

            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_EXECUTIONCOMPLETE + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.agtVoyWklsEng_OnExecutionComplete");
            }
        }

        /// <summary>
        /// Has the same parameters as the completion event, so Invoke can pass the three values
        /// through unchanged.
        /// </summary>
        public delegate void OnWklExeComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrVal, string bstrErrorMsg);
        private void DAReprocessing_WklExeComplete(AgtVoyWklsEngLib.EnumWklRunResultState enumRunState, object hrVal, string bstrErrorMsg)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.DAReprocessing_WklExeComplete");
            try
            {
                // The editor is notified first, with event code 1 (OnExecutionComplete), the run
                // state, the result value and the error text. This happens before any message box
                // blocks the thread.
                Array paramArray = new object[] { enumRunState, hrVal, bstrErrorMsg }; //On Exec Complete
                int iEventType = Convert.ToInt32(EventTypes.OnExecutionComplete);
                _agtPicWklUI.NotifyEvents(iEventType, ref paramArray);

                string sMsg = "";

                // Each known end state shows one informational message; Failed appends the
                // engine's error text and uses a warning icon. A state not listed here shows no
                // message but still resets the buttons below.
                if (AgtVoyWklsEngLib.EnumWklRunResultState.Stop == enumRunState)
                {
                    sMsg = Properties.Resources.IDS_STRING_STOPIMMEDIATE;
                    MessageBox.Show(sMsg, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (AgtVoyWklsEngLib.EnumWklRunResultState.Paused == enumRunState)
                {
                    sMsg = Properties.Resources.IDS_STRING_PAUSED;
                    MessageBox.Show(sMsg, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (AgtVoyWklsEngLib.EnumWklRunResultState.Normal == enumRunState)
                {
                    sMsg = Properties.Resources.IDS_STRING_NORMAL;
                    MessageBox.Show(sMsg, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (AgtVoyWklsEngLib.EnumWklRunResultState.Abort == enumRunState)
                {
                    sMsg = Properties.Resources.IDS_STRING_ABORT;
                    MessageBox.Show(sMsg, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (AgtVoyWklsEngLib.EnumWklRunResultState.Failed == enumRunState)
                {
                    string mesg = null;
                    mesg = Properties.Resources.IDS_STRING_FAILED + bstrErrorMsg;
                    MessageBox.Show(mesg, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Restores the idle toolbar that OnRunStart changed: Stop and Pause off; Run, New,
                // Open and the recent list on. This also happens after a Paused end, so Run
                // becomes available again. If NotifyEvents throws, this reset is skipped and the
                // error message is shown instead.
                toolStripButtonStop.Enabled = false;
                toolStripButtonPause.Enabled = false;
                toolStripButtonRun.Enabled = true;
                toolStripButtonNew.Enabled = true;
                toolStripButtonOpen.Enabled = true;

                tsMRUWorklistsCombo.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_EXECUTIONCOMPLETE + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.DAReprocessing_WklExeComplete");
            }
        }

        /// <summary>
        /// Asks the engine to pause unless its status already reports PauseCompleted. Pause and Run
        /// are disabled at once and stay off until DAReprocessing_WklExeComplete re-enables them
        /// when the engine reports the end of the run.
        /// </summary>
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonPause_Click");
            try
            {
                if (null != _agtVoyWklsEng)
                {
                    if (AgtVoyWklsEngLib.EnumPauseStatus.PauseCompleted != _agtVoyWklsEng.GetPauseStatus())
                    {
                        {
                            toolStripButtonPause.Enabled = false;
                            toolStripButtonRun.Enabled = false;
                            _agtVoyWklsEng.PauseExecution();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_PAUSECLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonPause_Click");
            }
        }

        /// <summary>
        /// Runs the worklist held in _wklDataManager. The editor's PreRunValidate must pass and the
        /// engine must be idle; otherwise the click does nothing.
        /// </summary>
        private void toolStripButtonRun_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonRun_Click");
            try
            {
                if (_agtPicWklUI.PreRunValidate())
                {
                    if (_agtVoyWklsEng != null && (!_agtVoyWklsEng.IsRunning()))
                    {
                        // The buttons are switched before RunWorklist, so a second click cannot
                        // start another run. OnRunStart later also disables New, Open and the
                        // recent list.
                        toolStripButtonRun.Enabled = false;
                        toolStripButtonPause.Enabled = true;
                        toolStripButtonStop.Enabled = true;
                        _agtVoyWklsEng.RunWorklist(_wklDataManager);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_RUNCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonRun_Click");
            }
        }

        /// <summary>
        /// Opening replaces the current worklist, so saveWorklistCheck runs first. Cancel, or a
        /// save that was cancelled or failed, returns false and leaves the current worklist as it
        /// is.
        /// </summary>
        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonOpen_Click");
            try
            {
               bool retVal= saveWorklistCheck();
               if (retVal)
               {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = Properties.Resources.IDS_STRING_OPENWORKLIST;
                openFileDialog.Filter = "Worklist Files (*.wkl) |*.wkl";
                // Starts in the customer-home worklist folder at first, and afterwards in the
                // folder of the last opened file.
                openFileDialog.InitialDirectory = _defaultSavePath;
                openFileDialog.AddExtension = true;
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.DefaultExt = "wkl".ToString();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    SWkl_WorklistExecutionInfo sWorklistExecutionInfo;
                    // Takes the folder part of the chosen path. For C:\W\a.wkl the last separator
                    // is at index 4, so the new start folder is C:\W.
                    int list = openFileDialog.FileName.LastIndexOf(Path.DirectorySeparatorChar);
                    _defaultSavePath = openFileDialog.FileName.ToString().Substring(0, list).ToString();
                    // The file goes to two places: into the editor, first as its template and then
                    // opened, and into the data manager that Run hands to the engine.
                    _agtPicWklUI.NewWorklistTemplate(openFileDialog.FileName);

                    _wklDataManager.LoadWorklist(openFileDialog.FileName, out sWorklistExecutionInfo);
                    // _worklistName is set before UpdateMRUWorklists. If selecting the new first
                    // entry raises the index-change handler, that handler finds the file equal to
                    // the active worklist and does not reopen it.
                    _worklistName = openFileDialog.FileName;
                    _agtPicWklUI.Open(openFileDialog.FileName);

                    UpdateMRUWorklists(_worklistName);
                }
              }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_OPENCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonOpen_Click");
            }
        }

      


        /// <summary>
        /// Aborts only when the engine is running and is running this form's data manager. Pause
        /// and Stop are disabled at once, and DAReprocessing_WklExeComplete resets the toolbar when
        /// the engine reports the end.
        /// </summary>
        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonStop_Click");
            try
            {
                if (null != _agtVoyWklsEng)
                {
                    if (_agtVoyWklsEng.IsRunning())
                    {
                        if (_agtVoyWklsEng.IsThisWorklistRunning(_wklDataManager))
                        {
                            toolStripButtonPause.Enabled = false;
                            toolStripButtonStop.Enabled = false;

                            _agtVoyWklsEng.AbortExecution();
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
               MessageBox.Show(Properties.Resources.IDS_STRING_STOPCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonStop_Click");
            }

        }

        /// <summary>
        /// Resets the editor to the default template once saveWorklistCheck allows it.
        /// </summary>
        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonNew_Click");

            try
            {             
                bool retVal = saveWorklistCheck();
                if (retVal)
                {
                    loadTemplate();
                }

                // These two steps run whatever saveWorklistCheck returned. Clearing the name sends
                // the next Save to the Save As dialog, and passing null clears the recent-list
                // selection without changing the list.
                _worklistName = "";
                UpdateMRUWorklists(null);
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_NEWCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonNew_Click");
            }
        }

        /// <summary>
        /// Launches the logbook viewer from this assembly's folder. If the file is missing or
        /// cannot start, Process.Start throws and the error is shown.
        /// </summary>
        private void toolStripButtonLogBook_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonLogBook_Click");

            try
            {
                string myPath = Assembly.GetExecutingAssembly().Location;
                string myDir = Path.GetDirectoryName(myPath);
                Process.Start(myDir + Path.DirectorySeparatorChar + "SystemLogbookViewer.exe");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_LOGBOOKCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonLogBook_Click");
            }
        }

        /// <summary>
        /// Closing is refused while the engine is running: the notice has only an OK button, and OK
        /// cancels the close. When the engine is idle, unsaved changes go through
        /// saveWorklistCheck, and a false result keeps the form open. Only after that is the recent
        /// list written and the COM objects released.
        /// </summary>
        private void frmReprocessingUtility_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (null != _agtVoyWklsEng)
            {
                if (_agtVoyWklsEng.IsRunning())
                {
                    DialogResult retVal = System.Windows.Forms.MessageBox.Show(Properties.Resources.IDS_STRING_CLOSE, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (DialogResult.OK == retVal)
                    {
                        e.Cancel = true;
                        return;
                    }
                 
                }
                else
                {
                    bool retVal= saveWorklistCheck();
                    if (retVal)
                    {
                        SaveWorklistSettings();
                        cleanUp();
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else
            {
                // Load stopped before creating the engine, so there is no save prompt. The
                // settings are still written and cleanup still runs.
                SaveWorklistSettings();
                cleanUp();
            }
        }

        /// <summary>
        /// Save As always shows the file dialog, even when the worklist already has a name. It does
        /// so only when the editor reports the worklist consistent.
        /// </summary>
        private void saveWorklistAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.saveWorklistAsToolStripMenuItem_Click");
            try
            {
                if (null != _agtPicWklUI)
                {
                    if (_agtPicWklUI.IsConsistent())
                    {
                        SaveWorklist("");
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A COM failure during the save is not reported to the user; it only clears
                // _worklistSaved.
                _worklistSaved = false;
            }
            catch (Exception ex)
            {
               MessageBox.Show(Properties.Resources.IDS_STRING_SAVECLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.saveWorklistAsToolStripMenuItem_Click");
            }
        }

        private void saveWorklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.saveWorklistToolStripMenuItem_Click");
            try
            {
                // Same path as the split button's face. saveDialog reports its own errors.
                saveDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.IDS_STRING_SAVECLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.saveWorklistToolStripMenuItem_Click");
            }
        }

        private void toolStripSplitButtonSave_ButtonClick(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripSplitButtonSave_ButtonClick");
            try
            {
                saveDialog();
            }
            catch (Exception)
            {
                // Rethrown unchanged, so any exception that reaches this point goes to the
                // WinForms event dispatch.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripSplitButtonSave_ButtonClick");
            }
        }



        /// <summary>
        /// Engine callback at the start of each job in a batch. It forwards the batch ID, job ID
        /// and job type to the editor as event code 2. It does not switch to the form's thread and
        /// touches no toolbar controls.
        /// </summary>
        private void agtVoyWklsEng_OnJobRunStart(object lWklBatchID, int lJobID, AgtVoyWklsEngLib.EnumJobType enumJobType)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.agtVoyWklsEng_OnJobRunStart");
            try
            {
                  Array paramArray = new object[] { lWklBatchID, lJobID, enumJobType }; //On Job run start
                  int iEventType = Convert.ToInt32(EventTypes.OnJobRunStart);
                  _agtPicWklUI.NotifyEvents(iEventType, ref paramArray);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_EXECUTIONCOMPLETE + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.agtVoyWklsEng_OnJobRunStart");
            }
        }

        /// <summary>
        /// Engine change notification carrying an XML message. _sysHelper reads out the event type,
        /// the message and three parameters, and only DAJobRunStart and DAJobRunEnd are passed on.
        /// </summary>
        private void agtVoyWklsEng_NotifyChange(string bstrClientCookie, string bstrMsgXML)
        {

            TraceMe.Entry(1, "frmReprocessingUtility.agtVoyWklsEng_NotifyChange");
            try
                {
                    string sEvtType = string.Empty;
                    _sysHelper.GetValueFromXmlString(bstrMsgXML, "EventType", out sEvtType);

                    string sEvtMessage = string.Empty;
                    _sysHelper.GetValueFromXmlString(bstrMsgXML, "EventMessage", out sEvtMessage);
                    
                    string sEvtParam1 = string.Empty;
                    _sysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam1", out sEvtParam1);
                    
                    string sEvtParam2 = string.Empty;
                    _sysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam2", out sEvtParam2);

                    string sEvtParam3 = string.Empty;
                    _sysHelper.GetValueFromXmlString(bstrMsgXML, "EventParam3", out sEvtParam3);

                    // Any other event type falls through the switch and nothing is sent. Both
                    // forwarded cases pass the three parameters as strings, with codes 4 and 5.
                    Array paramArray = null;
                    int iEventType = -1;
                    switch (sEvtType)
                    {
                        case "DAJobRunStart":
                            paramArray = new object[] { sEvtParam1, sEvtParam2, sEvtParam3 }; //On Job Start
                            iEventType = Convert.ToInt32(EventTypes.OnDAJobRunStart);
                            _agtPicWklUI.NotifyEvents(iEventType, ref paramArray);
                            break;
                        case "DAJobRunEnd":
                            paramArray = new object[] { sEvtParam1, sEvtParam2, sEvtParam3 }; //On Job End
                            iEventType = Convert.ToInt32(EventTypes.OnDAJobRunEnd);
                            _agtPicWklUI.NotifyEvents(iEventType, ref paramArray);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.IDS_STRING_EXECUTIONCOMPLETE + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    TraceMe.Exit(1, "frmReprocessingUtility.agtVoyWklsEng_NotifyChange");
                }
           
        }

        #region MRU Worklists UI Callbacks
        /// <summary>
        /// Opens the worklist picked in the recent list unless it is already the active one. The
        /// selected index is used directly as an index into m_MRUWorklists, the list the combo's
        /// MRUList is filled from.
        /// </summary>
        private void tsMRUWorklistsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "frmReprocessingUtility.toolStripButtonOpen_Click");
            try
            {
                ToolStripComboBox cbMRUWkl = sender as ToolStripComboBox;
                int selIndex = cbMRUWkl.SelectedIndex;
                // Index -1, as set by UpdateMRUWorklists for an empty name, has nothing to open.
                if (-1 != selIndex)
                {
                    string wklstFile = m_MRUWorklists[selIndex];
                    // don't open already active worklist
                    if (!string.Equals(wklstFile, _worklistName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Check if Wkl file exits, load worklist only if found
                        if (CheckWorklistExists(wklstFile))
                        {
                            {
                                SWkl_WorklistExecutionInfo sWorklistExecutionInfo;
                                // Same load sequence as the Open button: the start folder becomes
                                // the file's folder, then the file is loaded into the editor
                                // template, the data manager and the editor. The recent list is
                                // not reordered, so the picked entry keeps its position.
                                int lastIndex = wklstFile.LastIndexOf(Path.DirectorySeparatorChar);
                                _defaultSavePath = wklstFile.ToString().Substring(0, lastIndex).ToString();
                                _agtPicWklUI.NewWorklistTemplate(wklstFile);

                                _wklDataManager.LoadWorklist(wklstFile, out sWorklistExecutionInfo);
                                _worklistName = wklstFile;
                                _agtPicWklUI.Open(_worklistName);
                            }
                        }
                        else
                        {
                            // refresh MRU list only on click of worklist not exist in list!
                            UpdateMRUWorklists(_worklistName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_OPENCLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.toolStripButtonOpen_Click");
            }
        }
        #endregion
        /// <summary>
        /// F1 handler for the form. It opens the help file supplied by _sysHelper at the sender's
        /// topic from _helpIDMappings, or at the fixed default topic when there is no mapping. A
        /// missing help file shows a notice instead. Handled is set so the request is not passed
        /// further up the control chain.
        /// </summary>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry(2, "frmReprocessingUtility.HelpRequestedEventHandler");
            try
            {
                string HelpPath = _sysHelper.GetAcqHelpFile();
                if (File.Exists(HelpPath))
                {
                    string helpTopicId;
                    if (null != _helpIDMappings && _helpIDMappings.TryGetValue(sender as Control, out helpTopicId) && !String.IsNullOrEmpty(helpTopicId))
                    {
                        Help.ShowHelp(sender as Control, HelpPath, HelpNavigator.TopicId, helpTopicId);
                    }
                    else
                    {
                        // default help topic
                        Help.ShowHelp(sender as Control, HelpPath, HelpNavigator.TopicId, "56151");
                    }
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.Help_Not_Present, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "frmReprocessingUtility.HelpRequestedEventHandler", ex);
                MessageBox.Show(this, Properties.Resources.Help_Not_Present, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                TraceMe.Exit(2, "frmReprocessingUtility.HelpRequestedEventHandler");
            }

        }

        /// <summary>
        /// Parses the string argument itself as XML text with LoadXml. It returns the first node
        /// matching the XPath when that node is an element, and null otherwise. A parse or XPath
        /// error is traced and rethrown.
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry(2, "frmReprocessingUtility.GetXMLElement");
            XmlDocument doc;
            XmlElement quickHelpNode = null;
            try
            {
                doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the XML are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(HelpXMLPath);
                quickHelpNode = doc.SelectSingleNode(xPath) as XmlElement;
                return quickHelpNode;                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, "frmReprocessingUtility.GetXMLElement", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "frmReprocessingUtility.GetXMLElement");
            }
        }

       #region Private Methods

        /// <summary>
        /// Function checks worklist dirty flag and prompts user about saving worklist chanes
        /// </summary>
        /// <returns></returns>
        private bool saveWorklistCheck()
        {
            // Returns true when the caller may replace or drop the current worklist: there is no
            // editor, nothing is unsaved, the user chose No, or the user chose Yes and a save
            // really happened. Cancel, a cancelled Save As dialog or a failed save return false.
            TraceMe.Entry(1, "frmReprocessingUtility.saveWorklistCheck");

            try
            {
                if (null != _agtPicWklUI)
                {
                    if (_agtPicWklUI.IsDirty())
                    {
                        DialogResult retVal = MessageBox.Show(Properties.Resources.IDS_STRING_SAVECHANGES, Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (DialogResult.Yes == retVal)
                        {
                            //User selected to save the changes.
                            // The flag is cleared first, so only a save made here counts: one left
                            // from an earlier Save or Save As does not.
                            _worklistSaved = false;
                            saveDialog();
                            if (_worklistSaved == true)
                            {
                                // The flag is reset once read, so it does not carry into the next
                                // check.
                                _worklistSaved = false;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (DialogResult.No == retVal)
                        {
                            return true;
                        }
                        else if (DialogResult.Cancel == retVal)
                        {
                            return false;
                        }
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.saveWorklistCheck");
            }

            // Reached only when no editor exists, so there is nothing to save.
            return true;
        }

        /// <summary>
        /// Loads the default worklist template from Customer home.
        /// </summary>
        private void loadTemplate()
        {
            TraceMe.Entry(1, "frmReprocessingUtility.loadTemplate");

            // With home C:\H the path is C:\H\Worklist
            // Templates\DAReprocessing\DAReprocessing_default.wkt. Failures are shown here and not
            // thrown, so Load and New carry on afterwards.
            String worklistTemplate = _customerHome + Path.DirectorySeparatorChar + "Worklist Templates\\DAReprocessing" + Path.DirectorySeparatorChar + "DAReprocessing_default.wkt";

            try
            {
                if (null != _agtPicWklUI)
                {
                    _agtPicWklUI.NewWorklistTemplate(worklistTemplate);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.IDS_STRING_LOADTEMPLATE + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.loadTemplate");
            }
        }


        /// <summary>
        /// Function to release release resources used by panel.
        /// </summary>
        void cleanUp()
        {
            // Releases in a fixed order: the editor is closed, then the data manager and the
            // engine are shut down. The remaining references are only set to null.
            if (null != _agtPicWklUI)
            {
                _agtPicWklUI.Close();
                _agtPicWklUI = null;
            }

            if (null != _wklDataManager)
            {
                _wklDataManager.Shutdown();
                _wklDataManager = null;
            }

            if (null != _agtVoyWklsEng)
            {
                try
                {
                    _agtVoyWklsEng.Shutdown();
                }
                finally
                {
                    // Released in finally, so the engine's COM reference is freed even when
                    // Shutdown throws; that exception still propagates to FormClosing.
                    ReleaseComObject(_agtVoyWklsEng);
                    _agtVoyWklsEng = null;
                }
            }

            if (null != _agtPicCntxt)
            {
                _agtPicCntxt = null;
            }

            if (null != _contextInfo)
            {
                _contextInfo = null;
            }

            if (null != _worklstCtrl)
            {
                _worklstCtrl = null;
            }

            if (null != _sysHelper)
            {
                _sysHelper = null;
            }
        }

        /// <summary>
        /// Release COM objects used in application
        /// </summary>
        /// <param name="obj">Object to be release, populated in caller methods.</param>
        private static void ReleaseComObject(object obj)
        {
            // Only runtime-callable wrappers are released. ReleaseComObject decrements the
            // wrapper's reference count, so the object cannot be used through this reference
            // afterwards.
            if (null != obj && System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
        }

        private void saveDialog()
        {
            TraceMe.Entry(1, "frmReprocessingUtility.saveDialog");
            try
            {
                // Plain Save. An unnamed worklist goes through the Save As dialog; a named one is
                // saved in place only if the editor reports changes. Nothing happens when the
                // worklist is not consistent. _worklistSaved is set only after a completed save,
                // which saveWorklistCheck relies on.
                if ((null != _agtPicWklUI) && _agtPicWklUI.IsConsistent())
                {
                    if (String.IsNullOrEmpty(_worklistName))
                    {
                        SaveWorklist("");
                    }
                    else
                    {
                        if (_agtPicWklUI.IsDirty())
                        {
                            _agtPicWklUI.Save(_worklistName);
                            _worklistSaved = true;
                            // Moves the saved file to the front of the recent list.
                            UpdateMRUWorklists(_worklistName);
                        }
                    }
                }

            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // COM failures clear the flag without a message, so saveWorklistCheck sees no save
                // and its caller stops. Other errors are shown.
                _worklistSaved = false;
            }
            catch (Exception ex)
            {
               MessageBox.Show(Properties.Resources.IDS_STRING_SAVECLICKED + ex.ToString(), Properties.Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "frmReprocessingUtility.saveDialog");
            }
        }

        #region MRU Worklists

        private void InitGlobalWorklistSettings()
        {
            try
            {
                TraceMe.Entry(3, "WorklistPaneControl::InitGlobalWorklistSettings()");

                // Appends the saved entries to whatever m_MRUWorklists holds. The expected shape
                // is what SaveWorklistSettings writes: an ApplicationSettings root whose Setting
                // child with Key MRUWorklists holds one Value element per path, newest first.
                string directory = Path.Combine(_customerHome, "appstore\\_default\\DAReprocessor\\");
               string settingsFile = Path.Combine(directory, "WorklistPaneSettings.xml");

                if (System.IO.File.Exists(settingsFile))
                {
                    // Settings file exist
                    System.Xml.XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(settingsFile);

                    // get Application settings xml node
                    System.Xml.XmlNode appSettingNode = null;
                    appSettingNode = doc.SelectSingleNode("//ApplicationSettings");

                    foreach (XmlNode node in appSettingNode.ChildNodes)
                    {
                        // Children without a Key attribute, such as the Version element, are
                        // skipped, and empty Value entries are dropped.
                        XmlAttribute keyAttrib = node.Attributes["Key"];
                        if (null != keyAttrib && "MRUWorklists".Equals(keyAttrib.Value, StringComparison.Ordinal))
                        {
                            foreach (XmlNode cNode in node)
                            {
                                if (!String.IsNullOrEmpty(cNode.InnerText))
                                {
                                    m_MRUWorklists.Add(cNode.InnerText);
                                }

                            }
                        }
                    }
                }
                else
                {
                    // setting file not exist
                    m_MRUWorklists.Clear();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception:-" + ex.Message);
                // Errors are traced and rethrown, so a settings file that cannot be read ends Load
                // through its catch.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "WorklistPaneControl::InitGlobalWorklistSettings()");
            }

        }

        private void SaveWorklistSettings()
        {
            try
            {
                TraceMe.Entry(3, "WorklistPaneControl::SaveWorklistSettings()");

                // Writes m_MRUWorklists back into the settings file and keeps any other settings
                // already there. The folder is created if needed, a missing file starts from a
                // root with a Version element, and the old MRUWorklists Setting is replaced by a
                // newly built one appended at the end.
                string directory = Path.Combine(_customerHome, "appstore\\_default\\DAReprocessor\\");
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }
                string settingsFile = Path.Combine(directory, "WorklistPaneSettings.xml");
                System.Xml.XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                if (!File.Exists(settingsFile))
                {
                    // if file not exist, create new xml document
                    doc.LoadXml("<ApplicationSettings><Version>1.0</Version></ApplicationSettings>");
                }
                else
                {
                    // Load current worklist settings XML file
                    doc.Load(settingsFile);
                }

                // create new MRU Worklists node 
                XmlElement xmlMethodsElement = doc.CreateElement("Setting");
                XmlAttribute xmlAttributeKey = doc.CreateAttribute("Key");
                xmlAttributeKey.Value = "MRUWorklists";
                xmlMethodsElement.Attributes.Append(xmlAttributeKey);
                // Values are written in list order, newest first, so InitGlobalWorklistSettings
                // reads them back in the same order.
                foreach (string wklstFile in m_MRUWorklists)
                {
                    XmlElement xmlValueElement = doc.CreateElement("Value");
                    XmlText xmlValueText = doc.CreateTextNode(wklstFile);
                    xmlValueElement.AppendChild(xmlValueText);
                    xmlMethodsElement.AppendChild(xmlValueElement);
                }

                // get Application settings xml node
                XmlNode appSettingNode = null;
                appSettingNode = doc.SelectSingleNode("//ApplicationSettings");

                // delete prevoiusly finded node Setting with key 'MRUWorklists' and then add
                if (appSettingNode.HasChildNodes)
                {
                    foreach (XmlNode node in appSettingNode.ChildNodes)
                    {
                        XmlAttribute keyAttrib = node.Attributes["Key"];
                        
                        if (null != keyAttrib && keyAttrib.Value == "MRUWorklists")
                        {
                            // remove the node 'Setting' if found
                            appSettingNode.RemoveChild(node);
                            // Stops at the first match, so the loop does not continue over the
                            // child collection it has just changed. Only one old MRUWorklists node
                            // is removed.
                            break;
                        }
                    }
                }
                appSettingNode.AppendChild(xmlMethodsElement);

                // save the worklist settings XML file
                doc.Save(settingsFile);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + ex.Message);
                // Errors are traced and rethrown to the closing handler.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "WorklistPaneControl::SaveWorklistSettings()");
            }
        }

        private void UpdateMRUWorklists(string worklist)
        {
            try
            {
                TraceMe.Entry(5, "WorklistPaneControl::UpdateMRUWorklists()");

                // Moves a path to the front of the recent list, keeps at most six entries, and
                // redraws the combo with the first entry selected. Example: with A,B,C,D,E,F,
                // opening G drops F at index 5 and gives G,A,B,C,D,E. Opening C again removes it
                // from index 2 and gives C,A,B,D,E,F.
                if (!String.IsNullOrEmpty(worklist))
                {
                    // IndexOf compares with case, unlike the case-insensitive lookups in the combo
                    // handler and CheckWorklistExists. A path that differs only in case is
                    // therefore added as a new entry.
                    int index = m_MRUWorklists.IndexOf(worklist);
                    if (-1 != index)
                    {
                        m_MRUWorklists.RemoveAt(index);
                    }
                    else
                    {
                        if (m_MRUWorklists.Count >= 6)
                        {
                            m_MRUWorklists.RemoveAt(6 - 1);
                        }
                    }

                    m_MRUWorklists.Insert(0, worklist);

                    UpdateMRUWorklistsCombobox();
                    tsMRUWorklistsCombo.SelectedIndex = 0;
                }
                else
                {
                    // A null or empty name leaves the list unchanged and only clears the combo's
                    // selection and text.
                    tsMRUWorklistsCombo.SelectedIndex = -1;
                    tsMRUWorklistsCombo.Text = "";
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "WorklistPaneControl::UpdateMRUWorklists()");
            }
        }

        private void UpdateMRUWorklistsCombobox()
        {
            TraceMe.Entry(5, "WorklistPaneControl.UpdateMRUWorklistsCombobox");
            try
            {
                // The handler is detached while the items are replaced, so refilling does not open
                // a worklist; finally reattaches it even if refilling throws. ToArray gives the
                // combo a copy, so later changes to m_MRUWorklists need another call here.
                tsMRUWorklistsCombo.SelectedIndexChanged -= tsMRUWorklistsCombo_SelectedIndexChanged;
                try
                {
                    tsMRUWorklistsCombo.Items.Clear();
                    tsMRUWorklistsCombo.ShowOnlyFileName = true;
                    tsMRUWorklistsCombo.MRUList = m_MRUWorklists.ToArray();
                }
                finally
                {
                    tsMRUWorklistsCombo.SelectedIndexChanged += tsMRUWorklistsCombo_SelectedIndexChanged;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "WorklistPaneControl.UpdateMRUWorklistsCombobox", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "WorklistPaneControl.UpdateMRUWorklistsCombobox");
            }
        }

        private bool CheckWorklistExists(string wklstFile)
        {
            // A missing file gets a warning and returns false. When the path is in the list
            // (compared without case), it is removed, the combo is refreshed, and the active
            // worklist is moved to the front again, or the selection is cleared when none is
            // named.
            if (!System.IO.File.Exists(wklstFile))
            {
                MessageBox.Show(String.Format(Properties.Resources.OpenWorklist_Failed, wklstFile), Properties.Resources.IDS_STRING_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //removes worklist from mru list if worklist doesn't exist
                int index = m_MRUWorklists.FindIndex(s => String.Equals(s, wklstFile, StringComparison.OrdinalIgnoreCase));
                if (index > -1)
                {
                    m_MRUWorklists.RemoveAt(index);
                    UpdateMRUWorklistsCombobox();
                    UpdateMRUWorklists(_worklistName);
                }
                return false;
            }
            return true;
        }
        #endregion

        private void SaveWorklist(string worklistFile)
        {
            TraceMe.Entry(3, "WorklistPaneControl::SaveWorklist()");

            SaveFileDialog fileDlg = null;
            string fileToSaved = null;

            try
            {
                // An empty argument means Save As: the dialog starts in the current worklist's
                // folder if that folder exists, and otherwise in the Worklists folder under the
                // customer home. A non-empty argument saves straight to that file, but only when
                // the editor reports changes.
                if (string.IsNullOrEmpty(worklistFile))
                {
                    // we're in 'save as...' mode
                    fileDlg = new SaveFileDialog();
                    fileDlg.DefaultExt = "wkl";
                    fileDlg.Filter = "Worklist Files (*.wkl) |*.wkl";
                    fileDlg.RestoreDirectory = true;

                    string worklistPath = string.Empty;
                    if (!string.IsNullOrEmpty(_worklistName))
                    {
                        try
                        {
                            // GetDirectoryName can throw on a malformed stored name; the catch
                            // falls back to the same Worklists folder.
                            worklistPath = System.IO.Path.GetDirectoryName(_worklistName);
                            if (!System.IO.Directory.Exists(worklistPath))
                            {
                                worklistPath = Path.Combine(_customerHome, "Worklists\\");
                            }
                        }
                        catch
                        {
                            worklistPath = Path.Combine(_customerHome, "Worklists\\");
                        }
                    }
                    else
                    {
                        worklistPath = Path.Combine(_customerHome, "Worklists\\");
                    }

                    // InitialDirectory is set only to a folder that exists; otherwise the dialog
                    // chooses its own start folder.
                    if (System.IO.Directory.Exists(worklistPath))
                    {
                        fileDlg.InitialDirectory = worklistPath;
                    }

                    fileDlg.Title = Properties.Resources.IDS_TITLE_SAVEWORKLIST;

                    System.Windows.Forms.DialogResult dlgRes = fileDlg.ShowDialog();
                    if (System.Windows.Forms.DialogResult.OK == dlgRes)
                    {
                        fileToSaved = fileDlg.FileName;
                    }
                }
                else
                {
                    if (!_agtPicWklUI.IsDirty())
                    {
                        return;
                    }
                    else
                    {
                        fileToSaved = worklistFile;
                    }
                }

                // A cancelled dialog leaves fileToSaved null, so nothing is saved and
                // _worklistSaved stays as it was. When called through saveWorklistCheck that value
                // is false, which the check reads as not saved.
                if (!string.IsNullOrEmpty(fileToSaved))
                {
                    _agtPicWklUI.Save(fileToSaved);

                    // Success is judged by the file existing after Save. Only then are the flag,
                    // the active name and the recent list updated.
                    if (System.IO.File.Exists(fileToSaved))
                    {
                        _worklistSaved = true;
                        _worklistName = fileToSaved;

                        UpdateMRUWorklists(_worklistName);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "", "Exception:-" + ex.Message);
                // Rethrown to saveDialog or the Save As handler. They clear _worklistSaved on COM
                // errors and show other errors.
                throw;
            }
            finally
            {
                fileDlg = null;

                TraceMe.Exit(3, "WorklistPaneControl::SaveWorklist()");
            }
        }

        #endregion   
    }
}
