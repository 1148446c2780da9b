/*
 * Hosts an ActiveX worklist editor in a dialog that edits the acquisition worklist of one study
 * and writes the results back into that study. The constructor stores the study path, study engine
 * and study type. Initialize must then create the hosted control and connect it to the acquisition
 * engine, a context and a layout before the form is shown, because the Shown handler opens the
 * worklist named by the study's ACQUISITION operation. On OK, a worklist that is consistent, valid
 * and changed is saved, and its run time and sample count are recomputed and stored in the study
 * file. Shutdown releases the control's COM object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Permissions;
using System.Globalization;

using AgtVoyAcgEngLib;
using AGTPICAPPPLUGINIFCLib;
using AGTPICWORKLISTUILib;
using AgtPicLayout;
using AGTPICSYSSERVICESLib;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MSAcquisition.AgtStudyManager.Properties;
using TelriVio;
using IAgtStudyEng = TelriVio.ITallalorStudyEng;
using AgtVoyEngLauncherLib;

namespace Agilent.MSAcquisition.AgtStudyManager
{

    public class frmEditWorklist : Form
    {
        #region Private Members

        /// <summary>
        /// The acquisition engine obtained from the launcher in Initialize, handed to the worklist
        /// control's OfflineInit.
        /// </summary>
        private IAgtVoyAcqEng m_pAcqEng;
        /// <summary>
        /// The hosted control seen through its worklist interface; every worklist operation of the
        /// form goes through it, and Shutdown releases it and sets it to null.
        /// </summary>
        private IAgtPicWorklistUI agtPicWklUI;
        private IAgtPicContext agtPicCntxt;
        private IApplicationContextInfo pContextInso;
        private IAgtPicLayout agtPicLayout;
        private AxControl m_wklstControl;
        private string m_customerHome;
        /// <summary>
        /// Set through ComplianceOn before OK is pressed; when true, saving a changed worklist also
        /// regenerates the study checksum.
        /// </summary>
        private bool m_ComplianceOn;
        
        // Study save path
        private string m_studyPath;

        /// <summary>
        /// Set by OpenWorklist from the study's ACQUISITION operation and reused by OK as the save
        /// target, so OK relies on the worklist having been opened first.
        /// </summary>
        private string m_worklistPath;

        // StudyEng object
        private IAgtStudyEng m_studyEng;

        /// <summary>
        /// Study type (processed, completed) of the study
        /// </summary>
        private StudyType m_studyType;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Panel1 receives the worklist control in Initialize; Panel2 holds the two buttons and is
        /// the fixed panel in the designer code.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;


        #endregion

        #region Public Properties

        /// <summary>
        /// Compliance flag
        /// </summary>
        public bool ComplianceOn
        {
            // Write-only; the value is read just in btnOK_Click, when deciding whether to recreate
            // the study checksum.
            set { m_ComplianceOn = value; }
        }

        #endregion

        public frmEditWorklist(string studyPath, IAgtStudyEng studyEng, StudyType enumStudyTpe)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_studyPath = studyPath;
            m_studyEng = studyEng;
            m_studyType = enumStudyTpe;
            m_ComplianceOn = false;

            
            // Application.VisualStyleState applies to the whole process, so this setting affects
            // every window of the application, not just this form.
            Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.NonClientAreaEnabled;

        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void Shutdown()
        {
            // A second call does nothing, because the field is set to null after the first
            // release.
            if (agtPicWklUI != null)
            {
                agtPicWklUI.Close();    
                agtPicWklUI.Shutdown(); 
                // FinalReleaseComObject drops every runtime reference to the COM object at once,
                // so nothing may use agtPicWklUI after this point; the null assignment and the
                // check above make sure of that.
                if (Marshal.IsComObject(agtPicWklUI)) Marshal.FinalReleaseComObject(agtPicWklUI);
                agtPicWklUI = null;
            }
        }

        /// <summary>
        ///  Initialize the worklist control object 
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void Initialize()
        {

            try
            {
                TraceMe.Entry((int)(TraceLevel.Init), "frmEditWorklist::Initialize");

                UtilityClass utility = new AGTPICSYSSERVICESLib.UtilityClass();
                // The customer home directory is the base for the default worklist template path
                // further down.
                m_customerHome = utility.GetPicardCustomerHome();
                utility = null;

                //AcqEng
                IAgtVoyEngLauncher engLauncher = new AgtVoyEngLauncherClass();
                object engObj = null;
                // The launcher returns the engine as an object by ref; the as cast leaves
                // m_pAcqEng null if that object does not implement the acquisition interface.
                engLauncher.GetEngine("AcqEng", ref engObj);
                m_pAcqEng = engObj as AgtVoyAcgEngLib.IAgtVoyAcqEng;

               // The ProgID's class as COM registers it (HKEY_CLASSES_ROOT holds the machine's SOFTWARE\Classes); an
               // unregistered ProgID throws.
               string clsid;
               using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\agtpicworklistui.WorklistUIControl\CLSID"))
               {
                   if (key == null)
                       throw new COMException("Class not registered: agtpicworklistui.WorklistUIControl", unchecked((int)0x80040154));
                   clsid = (string)key.GetValue(null);
               }

                // The control is created from the CLSID string read from the registry, not from a
                // type known at compile time.
                m_wklstControl = new AxControl(clsid);
                // Docking and parenting are set between BeginInit and EndInit, and the underlying
                // control object is fetched with GetOcx only after EndInit.
                m_wklstControl.BeginInit();
                m_wklstControl.CreateControl();
                // resize control to fill the entire form
                m_wklstControl.Dock = System.Windows.Forms.DockStyle.Fill;
                m_wklstControl.Parent = splitContainer1.Panel1;

                m_wklstControl.EndInit();
                object ocx = m_wklstControl.GetOcx();
                //AgtPicWKLUI
                agtPicWklUI = ocx as IAgtPicWorklistUI;
                // The as cast above yields null if the OCX lacks the worklist interface, and this
                // call would then throw NullReferenceException into the catch below.
                agtPicWklUI.OfflineInit(m_pAcqEng);

                // The editor starts from the default template under the customer home; the study's
                // own worklist replaces it when the form is shown.
                string wkltTemplateFile = Path.Combine(m_customerHome, "Worklist Templates\\default.wkt");
                agtPicWklUI.NewWorklistTemplate(wkltTemplateFile);
                agtPicWklUI.Activate(true);

                //Get Context;
                agtPicCntxt = ocx as IAgtPicContext;
                // A fresh Context supplies the fixed list of worklist menu actions the control may
                // offer.
                pContextInso = new Context();
                agtPicCntxt.SetContext(pContextInso);



                //Layout
                agtPicLayout = ocx as IAgtPicLayout;
                agtPicLayout.LoadLayout("");
            }
            catch (Exception ex)
            {
                // Errors are traced with their full text and rethrown unchanged, leaving it to the
                // caller whether to show the form at all.
                TraceMe.TracePrint((int)(TraceLevel.Init), "frmEditWorklist::Initialize", "Error: " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)(TraceLevel.Init), "frmEditWorklist::Initialize");
            }

        }

        /// <summary>
        /// Open a worklist
        /// </summary>
        public void OpenWorklist()
        {
            TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::OpenWorklist");
            // The path comes from the study file, not from the template loaded in Initialize; it
            // is an empty string if the study has no ACQUISITION operation.
            m_worklistPath = GetWorklistNameFromSelectedStudy(m_studyPath);
            agtPicWklUI.Open(m_worklistPath);
            TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::OpenWorklist");
        }

        /// <summary>
        /// Get the worklist name from the study
        /// </summary>
        private static string GetWorklistNameFromSelectedStudy(string studyPath)
        {
            try
            {
                TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::GetWorklistNameFromSelectedStudy");
                // worklist path
                IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();
                studyInfoRW.LoadStudy(studyPath);

                // release studyInfoRW in a finally block at the end of this scope
                string worklistPath = string.Empty;
                try
                {
                    string[] studyOperations;
                    string[] studyPaths;
                    double[] estimatedTimes;
                    double[] actualTimes;
                    studyInfoRW.GetStudyOperations(out studyOperations, out studyPaths, out estimatedTimes, out actualTimes);

                    int nCount = 0;
                    // The first operation named ACQUISITION wins, compared ignoring case under the
                    // current culture, and its path is read from the same index of the parallel
                    // path array. Example: operations {PROCESSING, Acquisition} with paths {p0,
                    // p1} give p1; with no match the result stays empty.
                    foreach (string op in studyOperations)
                    {
                        if (op.Equals("ACQUISITION", StringComparison.CurrentCultureIgnoreCase))
                        {
                            worklistPath = studyPaths[nCount];
                            break;
                        }
                        nCount += 1;
                    }
                }
                finally
                {
                    studyInfoRW = null;
                }
                return worklistPath;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((int)(TraceLevel.Out), "frmEditWorklist::GetWorklistNameFromSelectedStudy", exc.ToString());
                // Any failure, including a study that cannot be loaded, is wrapped in the resource
                // message with the original text inserted, and the original is kept as the inner
                // exception.
                throw new Exception(Utilities.FormatString(Resources.IDS_ERR_GET_WORKLISTNAME_FAILED, exc.Message), exc);
            }
            finally
            {
                TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::GetWorklistNameFromSelectedStudy");
            }
        }


        /// <summary>
        /// Get the sample count from the worklist 
        /// </summary>
        private static int GetSampleCountFromWorklist(string worklistName)
        {
            TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::GetSampleCountFromWorklist");

            try
            {
                int nSampleCount = 0;

                AGTPICWORKLISTLib.IAgtPicWklDataManager wdm  = null;

                // A separate data manager loads the worklist from disk, so the count reflects the
                // saved file and not the editor's state in memory.
                wdm = new AGTPICWORKLISTLib.AgtPicWklDataManagerClass();
                wdm.Initialize();

                AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo wpi;
                wdm.LoadWorklist(worklistName, out wpi);
                System.Array batches;
                // Fills a boxed array of batch IDs; the loop below unboxes each ID to int and sums
                // the per-batch counts.
                wdm.GetAllBatchIDs(out batches);
                // No Batching case, substitute default values
                // When there's no batching, the BatchID will be zero and the BatchCount will be zero
                if (batches == null)
                {
                    nSampleCount += CountSamples(0, wdm);
                }
                else 
                {
                    // The total is the sum over all batches. Example: batches {1, 2} with 3 and 2
                    // runnable jobs give 5.
                    foreach (object bNum in batches)
                    {
                        nSampleCount += CountSamples((int)bNum, wdm);
                    }
                }

                return nSampleCount;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((int)(TraceLevel.Out), "frmEditWorklist::GetSampleCountFromWorklist", exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::GetSampleCountFromWorklist");
            }
        }

        /// <summary>
        /// count the number of samples
        /// </summary>
        private static int CountSamples(int batchID, AGTPICWORKLISTLib.IAgtPicWklDataManager wdm)
        {
            TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::CountSamples");
            try
            {
                int nCount = 0;
                int jobs = wdm.GetJobCount(batchID);
                // Job numbers are 1-based and run from 1 up to the job count inclusive; only jobs
                // whose run status is true count as samples.
                for (int i = 1; i <= jobs; i++)
                {
                    bool runStatus = (wdm.get_JobRunStatus(batchID, i));
                    if (runStatus)
                    {
                        nCount++;
                    }
                }
                return nCount;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((int)(TraceLevel.Out), "frmEditWorklist::CountSamples", exc.ToString());
                // A failure counts that batch as zero samples instead of stopping the whole count.
                return 0;
            }
            finally
            {
                TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::CountSamples");
            }

        }

        private void EditWorklist_Resize(object sender, EventArgs e)
        {
            TraceMe.Entry((int)TraceLevel.Resize, "frmEditWorklist::EditWorklist_Resize");
            try
            {
                int iWidth = this.Width;

                // Centers the button pair on the form's width: OK starts 76 pixels left of the
                // middle and Cancel 3 pixels right of it, each keeping its vertical position.
                // Example: a width of 600 puts OK at x 224 and Cancel at x 303.
                Point pt = new Point((iWidth / 2) - 76, btnOK.Location.Y);
                this.btnOK.Location = pt;

                Point pt2 = new Point((iWidth / 2) + 3, btnCancel.Location.Y);
                this.btnCancel.Location = pt2;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((int)TraceLevel.Resize, "frmEditWorklist::EditWorklist_Resize", exc.ToString() );
            }
            finally
            {
                TraceMe.Exit((int)TraceLevel.Resize, "frmEditWorklist::EditWorklist_Resize");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::btnCancel_Click");
            // Closes without saving the worklist or touching the study file.
            Close();
            TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::btnCancel_Click");
        }

        private void frmEditWorklist_Shown(object sender, EventArgs e)
        {
            TraceMe.Entry((int)(TraceLevel.Out), "frmEditWorklist::frmEditWorklist_Shown");
            // Opening on Shown rather than in the constructor means Initialize must have run
            // before the form is displayed.
            OpenWorklist();
            TraceMe.Exit((int)(TraceLevel.Out), "frmEditWorklist::frmEditWorklist_Shown");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry((int)(TraceLevel.Init), "frmEditWorklist::btnOK_Click");
                // Check that the worklist is consistent
                bool bIsConsistent = agtPicWklUI.IsConsistent();
                if (!bIsConsistent)
                {
                    Utilities.ShowWarning(this, Resources.IDS_WORKLIST_INCONSISTENT, MessageBoxButtons.OK);
                    return;
                }

                // Check that the worklist is valid ... there are no methods issues with the worklist
                string strMessage = string.Empty;
                // Validation can return false with an empty message, and then the form stays open
                // without any warning.
                bool bIsValid = agtPicWklUI.ValidateWDM(false, ref strMessage);
                if (!bIsValid)
                {
                    if (!string.IsNullOrEmpty(strMessage))
                    {
                        Utilities.ShowWarning(this, strMessage, MessageBoxButtons.OK);
                    }
                    return;
                }

                // If the worklist has changed, then save it and update the estimated run time and
                // study sample count
                bool bIsDirty = agtPicWklUI.IsDirty();
                // An unchanged worklist skips saving and all study updates and just closes the
                // form.
                if (bIsDirty)
                {
                    agtPicWklUI.Save(m_worklistPath);

                    // compute the estimated runtime
                    IWKTimeEstimator rte = new WorklistRunTimeEstimator();
                    bool bUsesAutoSampler = false;
                    double estimatedRuntime = 0;
                    try
                    {
                        // A failed estimate is only traced, so the study then records a run time
                        // of 0.
                        estimatedRuntime = rte.GetWorklistEstimatedTime(m_worklistPath, out bUsesAutoSampler);
                    }
                    catch
                    {
                        TraceMe.TracePrint((int)(TraceLevel.Init), "frmEditWorklist::btnOK_Click", "Failed to calculate estimated run time for worklist");
                    }

                    // compute the sample count
                    // note : we make this call after saving the worklist, since it counts the samples based on the file
                    // on disk
                    int nrSamples = 0;
                    nrSamples = GetSampleCountFromWorklist(m_worklistPath);

                    // update the study
                    IAgtStudyInfoRW studyInfoRW = new AgtStudyInfoRW();
                    try
                    {
                        studyInfoRW.LoadStudy(m_studyPath);
                        // Numbers are written in the current culture's format, so the decimal
                        // separator stored in the study file follows the machine's regional
                        // settings.
                        studyInfoRW.UpdateStudyOperation("ACQUISITION", "EstimatedRunTime", estimatedRuntime.ToString(CultureInfo.CurrentCulture));
                        studyInfoRW.SetStudyInfoField("SampleCount", nrSamples.ToString(CultureInfo.CurrentCulture));
                        studyInfoRW.SaveStudy(m_studyPath);

                        // The current study got modified via a processing, hence we need to regenerate the checksum 
                        // for the current study
                        if ( m_ComplianceOn == true)
                        {
                            // Done only after SaveStudy has written the updated values.
                            studyInfoRW.CreateStudyChecksum();
                        }

                    }
                    finally
                    {
                        studyInfoRW = null;
                    }

                    // update the study list, only if studytype is not completed, since studypath might not reflect
                    // the complete path
                    if ( StudyType.CompletedStudy != m_studyType)
                    {
                        m_studyEng.UpdateStudy(m_studyPath);
                    }

                }
                // Close is reached only after success or when nothing changed; an exception
                // anywhere above leaves the form open and shows an error box.
                Close();
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint((int)(TraceLevel.Init), "frmEditWorklist::btnOK_Click", "Error: " + exc.Message);
                // Both the trace and the error box get only the exception message, not the stack.
                Utilities.ShowError(this, exc.Message);
                
            }
            finally
            {
                TraceMe.Exit((int)(TraceLevel.Init), "frmEditWorklist::btnOK_Click");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the worklist control's COM object is
            // released by Shutdown, which callers must call separately.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditWorklist));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmEditWorklist
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmEditWorklist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.frmEditWorklist_Shown);
            this.Resize += new System.EventHandler(this.EditWorklist_Resize);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }


    /// <summary>
    /// Extending the AxHost control to ensure that 
    /// the ActiveX control function correctly.
    /// </summary>
    public class AxControl : AgtPicWorklistUIOcx.AxHost
    {
        /// <summary>
        /// Passes the CLSID string read from the registry in Initialize straight to the host base
        /// class.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public AxControl(String strCLSID) :
            base(strCLSID)
        {

        }
    }

    /// <summary>
    /// Context class derived from the IAgtPicContext interface  and will be used by 
    /// the WorklistView class.
    /// </summary>
    public sealed class Context : IApplicationContextInfo
    {
        #region Members
        /// <summary>
        /// List of allowed menu item strings that need to be 
        /// populated. 
        /// </summary>
        private string[] m_strAllowedActions;
        /// <summary>
        /// variable to store the number of allowed action strings
        /// </summary>
        private long m_lActions;
        #endregion

        /// <summary>
        /// Constructor, calls an initialization method.
        /// </summary>
        public Context()
        {
            initialize();
        }

        /// <summary>
        /// Initializes the list of allowed menu action strings.
        /// Each action string adds the user interface 
        /// component, with each having a corresponding event handler, 
        /// to the UI.
        /// </summary>
        private void initialize()
        {
            try
            {
                // The count sizes the array and must match the 34 assignments below. A larger
                // count would leave null entries in the list given to the control, and a smaller
                // one makes an assignment throw IndexOutOfRangeException.
                m_lActions = (long)34;
                m_strAllowedActions = new string[m_lActions];
                m_strAllowedActions[0] = "WKLP.AddMultipleSamples";
                m_strAllowedActions[1] = "WKLP.AddSample";
                m_strAllowedActions[2] = "WKLP.InsertMultipleSamples";
                m_strAllowedActions[3] = "WKLP.InsertSample";
                m_strAllowedActions[4] = "WKLP.AddColumn";
                m_strAllowedActions[5] = "WKLP.InsertColumn";
                m_strAllowedActions[6] = "WKLP.DeleteColumn";
                m_strAllowedActions[7] = "WKLP.ModifyColumn";
                m_strAllowedActions[8] = "WKLP.ShowHideColumn";
                m_strAllowedActions[9] = "WKLP.WorklistParameters";
                m_strAllowedActions[10] = "WKLP.TrackExec";
                m_strAllowedActions[11] = "WKLP.WrapOn";
                m_strAllowedActions[12] = "WKLP.DeleteRow";
                m_strAllowedActions[13] = "WKLP.CopyRow";
                m_strAllowedActions[14] = "WKLP.PasteRow";
                m_strAllowedActions[15] = "WKLP.AddCopiedRow";
                m_strAllowedActions[16] = "WKLP.InsertCopiedRow";
                m_strAllowedActions[17] = "WKLP.CellReadOnly";
                m_strAllowedActions[18] = "WKLP.CellReadWrite";
                m_strAllowedActions[19] = "WKLP.ViewMethod";
                m_strAllowedActions[20] = "WKLP.ViewData";
                m_strAllowedActions[21] = "WKLP.FillDownIncrement";
                m_strAllowedActions[22] = "WKLP.FillDown";
                m_strAllowedActions[23] = "WKLP.FillCol";
                m_strAllowedActions[24] = "WKLP.Fill";
                m_strAllowedActions[25] = "WKLP.TextSizeSmall";
                m_strAllowedActions[26] = "WKLP.TextSizeMedium";
                m_strAllowedActions[27] = "WKLP.TextSizeLarge";
                m_strAllowedActions[28] = "WKLP.TextSize";
                m_strAllowedActions[29] = "WKLP.AddReplicateRow";
                m_strAllowedActions[30] = "WKLP.APPENDWORKLIST";
                m_strAllowedActions[31] = "WKLP.INSERTWORKLIST";
                m_strAllowedActions[32] = "WKLP.AddScript";
                m_strAllowedActions[33] = "WKLP.InsertScript";
                
            }
            catch
            {
                // Will not handle any exceptions here. Have to ensure that the 
                // initialize method is called before they application. 
                throw;
            }
        }

        #region IAgtPicContextInfo Implementation

        /// <summary>
        /// Set and Get properties for the member variables.
        /// </summary>
        Array IApplicationContextInfo.AllowedActions
        {
            get
            {
                // The array itself is returned, so the control sees exactly the 34 action names
                // set in initialize.
                return m_strAllowedActions;
            }
        }

        object IApplicationContextInfo.ComplianceObject
        {
            get
            {
                // No compliance object is offered to the worklist control through this context.
                return null;
            }
        }

        string IApplicationContextInfo.DisplayName
        {
            get
            {
                // This member and the three below it throw on every call; only AllowedActions and
                // ComplianceObject return values.
                throw new Exception("Not Implemented");
            }
        }

        void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList)
        {
            throw new Exception("Not Implemented");
        }

        string IApplicationContextInfo.Name
        {
            get
            {
                throw new Exception("Not Implemented");
            }
        }

        object IApplicationContextInfo.SupportedPanes
        {
            get
            {
                throw new Exception("Not Implemented");
            }
        }
        #endregion
    }
}
