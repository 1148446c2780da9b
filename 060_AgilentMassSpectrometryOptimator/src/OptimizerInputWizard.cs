#region File Description;
//********************************************************************
//  OptimizerInputWizard.cs
//
//  Features and business logic to fetch and validate the input values
//  for optimization run and writes Optimization Info XML under specified folder. 
//********************************************************************
#endregion
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.IO;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.Optimator;
using Agilent.MassSpectrometry.Optimator.OptimizerDataValidator;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using IAgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyErrorProvider;
using AgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;

#endregion
namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// Summary description for OptimizerInputWizard.
    /// </summary>
    public class OptimizerInputWizard : UserControl, IAgtStudyWizardPage
    {


        /// <summary>
        /// Path of the compiled help file, set by the host through SetHelpFile; until then it is
        /// empty, so F1 reports that the help file cannot be found.
        /// </summary>
        private string m_helpFilePath = string.Empty;
        /// <summary>
        /// Folder most recently accepted by txtOptDatabase_Leave, also set by Initialize and
        /// LoadSettings. The Leave handler compares it with the text box to skip reloading, and
        /// validation, project lookups and the external launch all read this field rather than the
        /// text box.
        /// </summary>
        private string m_databaseFolder = "";
        /// <summary>
        /// Copy of cmbOptProject.Text taken when the project selection changes; cleared whenever
        /// the database folder changes or the project disappears after the external editor runs.
        /// </summary>
        private string m_projectName = "";
        /// <summary>
        /// Method names copied from the combo boxes by their SelectedIndexChanged and Leave
        /// handlers; ValidateOptimizationEntries checks these copies, not the combo text, so they
        /// must be refreshed before it runs.
        /// </summary>
        private string m_posMethod = "";
        private string m_negMethod = "";
        /// <summary>
        /// Filled by WriteOutputXML from the acquisition field "AcquisitionDwellTime"; an
        /// unparsable value becomes 0, and the value is written out only for ADME studies with the
        /// override flag set.
        /// </summary>
        private int m_analyticalDwellTime;

        /// <summary>
        /// From the acquisition field "MaxTransPerCmpdInMethod"; for ADME studies a value above 0
        /// replaces the project's transition count for method creation, and 0 or less falls back to
        /// the project value.
        /// </summary>
        private int m_maxTransPerCmpdInMethod;
        /// <summary>
        /// Parsed from "OverrideAcquisitionDwellTime"; anything that bool.TryParse rejects counts
        /// as false, which sends a null dwell time to the output.
        /// </summary>
        private bool m_bOverrideAnalyticalDwellTime;

        /// <summary>
        /// Study fields read in Initialize. The study type forms part of the settings file name and
        /// is compared with "ADME" in WriteOutputXML; the creator path is the parent of the
        /// "appstore" folder.
        /// </summary>
        private string m_studyType = string.Empty;
        private string m_studyName = string.Empty;
        private string m_studyCreatorPath = string.Empty;
        /// <summary>
        /// Full path of the per-study-type settings XML that LoadSettings reads and SaveSettings
        /// writes; it stays empty when Initialize finds neither a creator path nor a study type.
        /// </summary>
        private string m_wizardAppStoreFile = string.Empty;

        /// <summary>
        /// Trace key audit file.
        /// </summary>
        public const string TRACEKEY_OPTINPUTWIZARD = "OptInputPage";
        /// <summary>
        /// Launched with no directory, so the process start rules decide where the executable is
        /// found.
        /// </summary>
        private const string Optimizer_EXE_Name = "AgtOptimizer.exe";
        /// <summary>
        /// Topic id passed to Help.ShowHelp as a string when the user presses F1.
        /// </summary>
        public const long OPTIMIZER_WIZARD_PAGE = 57112;

        /// <summary>
        /// Acquisition parameters loaded from the host's "StudyAcquisition" entry by ReadData and
        /// reloaded by WriteOutputXML, which reads its Field elements.
        /// </summary>
        private XmlDocument m_pAcquisitionInfo = new XmlDocument();
        /// <summary>
        /// Compound list from the host's "StudyCompoundList" entry; ValidateCompoundList checks it
        /// and WriteOutputXML turns each Compound element into an output row.
        /// </summary>
        private XmlDocument m_pCompoundListInfo = new XmlDocument();
        private XmlDocument m_pXMLOutput = new XmlDocument();
        /// <summary>
        /// Host-supplied store, given in Initialize, from which the page gets and sets XML strings
        /// under the keys "StudyInfo", "StudyAcquisition" and "StudyCompoundList".
        /// </summary>
        private IAgtStudyDataAccessor m_pDataAccessor;

        /// <summary>
        /// Created in the constructor but only usable after Initialize calls its Initialize method;
        /// it supplies the adapter that the validator and folder lookups depend on.
        /// </summary>
        private IBravaTor m_pOptExecutor;
        /// <summary>
        /// Supplies the customer and install home directories used to build default and schema
        /// paths; null until Initialize succeeds.
        /// </summary>
        private IOptVoyagerAdapter m_pVoyagerAdaptor;
        /// <summary>
        /// Built over the adapter in Initialize; every database, project, method, day and mass
        /// check on this page goes through it.
        /// </summary>
        private IOptDataValidator m_pDataValidator;
        /// <summary>
        /// Source of project lists and project details for the chosen database folder; created in
        /// the constructor and re-created by the project handler if it has been released.
        /// </summary>
        private IDataProvider m_pDatabaseAccessor;
        /// <summary>
        /// Details of the most recently loaded project. The launch button picks its arguments by
        /// its type, and WriteOutputXML and ValidateCompoundList read its parameters and methods,
        /// so a project must be loaded before Output runs.
        /// </summary>
        private IOptimizerProjectInfo m_pProjectInfo;
        /// <summary>
        /// Shows information icons beside individual controls; each check sets the icon on failure
        /// and clears it on success.
        /// </summary>
        private IAgtVoyErrorProvider m_pErrorProvider;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox rbOptimizerInput;
        private System.Windows.Forms.Label lblOptDatabase;
        private System.Windows.Forms.TextBox txtOptDatabase;
        private System.Windows.Forms.Button btnOptDatabaseBrowse;
        private System.Windows.Forms.Button btnEditOptParams;
        private System.Windows.Forms.CheckBox chkReOptimize;
        private System.Windows.Forms.ComboBox cmbOptProject;
        private System.Windows.Forms.Label lblOptProject;
        private System.Windows.Forms.ComboBox cmbOptPosMethod;
        private System.Windows.Forms.Label lblOptNegMethod;
        private System.Windows.Forms.Label lblOptPosMethod;
        private System.Windows.Forms.ComboBox cmbOptNegMethod;
        private System.Windows.Forms.Label lblErrors;
        /// <summary>
        /// Read-only multiline box that lists validation messages one per line; the project handler
        /// and ValidateOptimizationEntries blank it before refilling it.
        /// </summary>
        private System.Windows.Forms.TextBox txtValidationErrors;
        private System.Windows.Forms.Label lblDays;
        /// <summary>
        /// Starts as "1" and disabled; the re-optimize check box enables it, and its text is
        /// written to the output even while disabled.
        /// </summary>
        private System.Windows.Forms.TextBox txtDays;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OptimizerInputWizard()
        {
            // Controls must exist before anything else, since later steps and the host's
            // Initialize call fill them.
            InitializeComponent();
            // The executor is only constructed here; its Initialize call and the adapter it hands
            // out wait for the host's IAgtStudyWizardPage.Initialize.
            m_pOptExecutor = new BravaTor();
            m_pDatabaseAccessor = new DataProvider();
            m_pErrorProvider = new AgtVoyErrorProvider();

            // Registers the trace module key so the Entry, Exit and TracePrint calls in this class
            // are filed under it.
            TraceMe.TR_SET_MODULE(TRACEKEY_OPTINPUTWIZARD);
        }


        /// <summary>
        /// Processes command key.
        /// </summary>
        /// <param name="msg">The Windows.Forms.Message</param>
        /// <param name="keyData">The Windows key data.</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only F1 is handled here; returning true marks the key as consumed, and any exception
            // is traced and then the key falls through to the base class.
            try
            {
                TraceMe.Entry(1, "OptimizerWizardPage::ProcessCmdKey");
                if (keyData == Keys.F1)
                {
                    string opString = string.Empty;
                    // When the help file is missing the user gets a message box and the key is
                    // still consumed, so no other F1 handling runs.
                    if (!File.Exists(m_helpFilePath))
                    {
                        MessageBox.Show("Help file " + m_helpFilePath + " cannot be found.", this.Name);
                        return true;
                    }
                    opString = OPTIMIZER_WIZARD_PAGE.ToString();
                    // Opens the help file at the topic whose id is OPTIMIZER_WIZARD_PAGE.
                    Help.ShowHelp(this, m_helpFilePath, HelpNavigator.TopicId, opString);
                    return true;
                }
            }
            catch (Exception exc)
            {
                //trace exc message
                TraceMe.TracePrint(1, "OptimizerWizardPage::ProcessCmdKey", "Error: " + exc.Message);
            }
            finally
            {
                TraceMe.Exit(1, "OptimizerWizardPage::ProcessCmdKey");
            }

            // Every key other than F1, and F1 after an exception, goes to the normal Windows Forms
            // processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// To browse optimizer database folder.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOptDatabaseBrowse_Click(object sender, EventArgs e)
        {
            // Lets the user pick an existing database folder and then applies it at once through
            // the Leave handler.
            FolderBrowserDialog opDlg = new FolderBrowserDialog();
            opDlg.RootFolder = System.Environment.SpecialFolder.MyComputer;

            // GetMHCustomerHome is joined to "Databases" with no separator, so its result is
            // expected to end with a backslash, as Initialize also assumes; the adapter must
            // already be set by Initialize.
            opDlg.SelectedPath = m_pVoyagerAdaptor.GetMHCustomerHome() + "Databases";
            // Hiding the new-folder button limits the choice to folders that already exist.
            opDlg.ShowNewFolderButton = false;

            if (DialogResult.OK == opDlg.ShowDialog())
            {
                txtOptDatabase.Text = opDlg.SelectedPath;
                // Calling the Leave handler directly clears the project and method lists and loads
                // the new folder's projects without waiting for focus to move.
                txtOptDatabase_Leave(sender, e);
            }

        }



        /// <summary>
        /// Validates the optimizer database folder.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtOptDatabase_Leave(object sender, EventArgs e)
        {
            // if the database is the same as last time do not do anything
            if (m_databaseFolder == txtOptDatabase.Text)
                return;
            // get new database and clear all entries
            m_databaseFolder = txtOptDatabase.Text;
            // Dependent selections are cleared before validating, so projects and methods from the
            // previous folder never stay visible, even when the new folder fails validation.
            cmbOptProject.Items.Clear();
            cmbOptProject.Text = "";
            m_projectName = "";
            cmbOptPosMethod.Items.Clear();
            cmbOptPosMethod.Text = "";
            cmbOptNegMethod.Items.Clear();
            cmbOptNegMethod.Text = "";

            // validate the database folder
            string opErrMsg = "";
            // An invalid folder gets an information icon and the project list is left empty; the
            // validator supplies the message.
            if (m_pDataValidator.ValidateDatabaseName(m_databaseFolder, out opErrMsg) == false)
            {
                m_pErrorProvider.SetErrorIcon(NotificationType.Information, txtOptDatabase, opErrMsg);
                return;
            }
            else
            {
                // clear errors
                m_pErrorProvider.ClearIcons(txtOptDatabase);
            }


            // populate project list for the database
            List<string> opProjectList = new List<string>();
            // All project types are listed, in the order the provider returns them.
            opProjectList = m_pDatabaseAccessor.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, m_databaseFolder);
            foreach (string opProject in opProjectList)
            {
                cmbOptProject.Items.Add(opProject);
            }
        }

        /// <summary>
        /// Validates the reoptimize days.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtDays_Leave(object sender, EventArgs e)
        {
            string opErrMsg = "";
            // validate reoptimtize days value
            int opReOptDays = 0;
            // Two-stage check: text that is not an integer gets a fixed message, and a number goes
            // to the validator's range rule. For example "abc" fails the parse, while "5" is
            // passed on. Convert.ToInt32 parses the same text again and yields the same value.
            if (Int32.TryParse(txtDays.Text, out opReOptDays) == false)
            {
                opErrMsg = Resources.ERR_NO_OF_DAY_MUST_BE_INT;
                m_pErrorProvider.SetErrorIcon(NotificationType.Information, txtDays, opErrMsg);
                return;
            }
            else if (m_pDataValidator.ValidateReoptimizeDays(Convert.ToInt32(txtDays.Text), out opErrMsg) == false)
            {
                m_pErrorProvider.SetErrorIcon(NotificationType.Information, txtDays, opErrMsg);
                return;
            }
            else
            {
                // clear errors
                m_pErrorProvider.ClearIcons(txtDays);
            }
        }


        /// <summary>
        /// reoptimize controls
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkReOptimize_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the box keeps its value; whether the days are used is decided from the
            // check box when validating and writing output.
            txtDays.Enabled = chkReOptimize.Checked;
        }

        /// <summary>
        /// Validates the project fields and their values
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbOptProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the chosen project's methods into the two polarity lists and then validates
            // the project name and its fields.
            string opErrMsg = "";
            List<string> opErrorList = new List<string>();
            // The validation box is blanked at once, so messages from an earlier project never
            // stay beside a new one.
            m_projectName = cmbOptProject.Text;
            txtValidationErrors.Text = "";
            TraceMe.TracePrint(3, "cmbOptProject_SelectedIndexChanged", "Project is : " + m_projectName);
            // return if nothing selected
            if (m_projectName.Length == 0)
            {
                // reset dependent fields
                cmbOptPosMethod.SelectedIndex = 0;
                // With no project chosen, the method combos lose their text but keep their items,
                // and no validation runs.
                cmbOptPosMethod.Text = "";
                cmbOptNegMethod.SelectedIndex = 0;
                cmbOptNegMethod.Text = "";
                return;
            }

            // Read Project info and populate combo boxes 
            if (m_pDatabaseAccessor == null)
                m_pDatabaseAccessor = new DataProvider();
            // A project that cannot be read, or that has no method table, returns here and leaves
            // the previous method lists in place.
            m_pProjectInfo = m_pDatabaseAccessor.GetProjectInfo(m_projectName, m_databaseFolder);
            if (m_pProjectInfo == null || m_pProjectInfo.Methods == null)
                return;
            // Both lists are emptied before refilling, so methods from the previous project do not
            // remain.
            cmbOptPosMethod.Items.Clear();
            cmbOptPosMethod.Text = "";
            cmbOptNegMethod.Items.Clear();
            cmbOptNegMethod.Text = "";

            // DefaultView is one view shared by the table, so changing RowFilter here changes what
            // other readers of the same view see; each later user sets its own filter before
            // reading.
            DataView opMethodView = m_pProjectInfo.Methods.DefaultView;
            // The filter compares the Polarity column with the enum name, for example Polarity =
            // 'Positive', so only positive-mode rows are listed first.
            string opSortString = "Polarity".ToString() + " = '" + IonPolarity.Positive.ToString() + "'";
            opMethodView.RowFilter = opSortString;
            // The leading blank entry lets the user choose no method for this polarity;
            // ValidateOptimizationEntries needs at least one of the two to be non-blank.
            cmbOptPosMethod.Items.Add("");
            for (int i = 0; i < opMethodView.Count; ++i)
            {
                string opMethodName = opMethodView[i]["MethodName"].ToString();
                cmbOptPosMethod.Items.Add(opMethodName);
            }

            // The same view is refiltered for negative-mode rows; the positive items are already
            // copied into their combo, so reusing the view is harmless.
            opSortString = "Polarity".ToString() + " = '" + IonPolarity.Negative.ToString() + "'";
            opMethodView.RowFilter = opSortString;
            cmbOptNegMethod.Items.Add("");
            for (int i = 0; i < opMethodView.Count; ++i)
            {
                string opMethodName = opMethodView[i]["MethodName"].ToString();
                cmbOptNegMethod.Items.Add(opMethodName);
            }

            // Two checks run in turn and both set or clear the same icon on cmbOptProject, so the
            // result of the second check is the one left on screen.
            if (m_pDataValidator.ValidateProjectName(txtOptDatabase.Text, cmbOptProject.Text, out opErrMsg) == false)
            {
                m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptProject, opErrMsg);
            }
            else
            {
                // clear errors
                m_pErrorProvider.ClearIcons(cmbOptProject);
            }
            // The field check returns a list of messages, each written on its own line into the
            // validation box.
            if (m_pDataValidator.ValidateProject(txtOptDatabase.Text, cmbOptProject.Text, out opErrorList) == false)
            {
                m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptProject,
                    Resources.ERR_INVALID_FIELDS_IN_PROJECT);
                foreach (string xErr in opErrorList)
                {
                    txtValidationErrors.Text += xErr + "\r\n";
                }
            }
            else
            {
                // clear errors
                m_pErrorProvider.ClearIcons(cmbOptProject);
            }
        }

        /// <summary>
        /// Validates the positive ion method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbOptPosMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also wired to the combo's Leave event. A non-blank method runs the full entry
            // validation only for its icons and message box; the returned list is discarded, and
            // choosing the blank entry just stores the empty name.
            List<string> opErrMsg = null;
            m_posMethod = cmbOptPosMethod.Text;
            if (m_posMethod.Length > 0)
            {
                ValidateOptimizationEntries(out opErrMsg);
            }
            TraceMe.TracePrint(3, "cmbOptPosMethod_SelectedIndexChanged", "Positive method is : " + m_posMethod);

        }

        /// <summary>
        /// Validates the negative ion method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbOptNegMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirror of the positive handler: stores the name and, when it is non-blank, validates
            // all entries for their on-screen effects.
            m_negMethod = cmbOptNegMethod.Text;
            if (m_negMethod.Length > 0)
            {
                List<string> opErrMsg = null;
                ValidateOptimizationEntries(out opErrMsg);
            }
            TraceMe.TracePrint(3, "cmbOptNegMethod_SelectedIndexChanged", "Negative method is : " + m_negMethod);
        }

        /// <summary>
        /// To edit optimization parameters in optimizer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnEditOptParams_Click(object sender, EventArgs e)
        {
            // Runs the external optimizer executable for the current database and project, waits
            // for it to exit, then reloads projects and methods because the user may have changed
            // them there.
            TraceMe.Entry(3, "OptimizerInputWizard::btnEditOptParams_Click");

            System.Diagnostics.Process opProcess = new System.Diagnostics.Process();

            // With no project loaded the executable starts with no arguments.
            if (m_pProjectInfo == null)
            {
                opProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(Optimizer_EXE_Name, "");
            }
            else if (m_pProjectInfo.ProjectType == OPTIMIZER_PROJECT_TYPE.PEPTIDE)
            {
                // Peptide projects get an extra "-p" flag. Quotes inside the paths are
                // backslash-escaped, so folder C:\Db with project My "X" gives: -p -s "C:\Db" "My
                // \"X\"".
                opProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(Optimizer_EXE_Name,
                    "-p -s \"" + m_databaseFolder.Replace("\"", "\\\"") + "\" \"" + m_projectName.Replace("\"", "\\\"") + "\"");
            }
            else
            {
                opProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(Optimizer_EXE_Name,
                    "-s \"" + m_databaseFolder.Replace("\"", "\\\"") + "\" \"" + m_projectName.Replace("\"", "\\\"") + "\"");
            }

            // The loop blocks the UI thread, polling every 500 ms and repainting the parent form
            // so the window is not left blank; user input is not processed until the process
            // exits. ParentForm must be set.
            opProcess.Start();
            while (!opProcess.HasExited)
            {
                this.ParentForm.Refresh();
                System.Threading.Thread.Sleep(500);
            }

            // update project list
            cmbOptProject.Items.Clear();
            // The project list is rebuilt because projects may have been added, renamed or deleted
            // while the editor ran.
            List<string> opProjectList = new List<string>();
            opProjectList = m_pDatabaseAccessor.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, m_databaseFolder);
            foreach (string opProject in opProjectList)
            {
                cmbOptProject.Items.Add(opProject);
            }
            // If the previously chosen project no longer exists, every dependent selection and the
            // cached project info are cleared, so no stale parameters reach the output.
            if (!opProjectList.Contains(m_projectName))
            {
                m_projectName = cmbOptProject.Text = "";
                cmbOptPosMethod.Text = "";
                cmbOptPosMethod.Items.Clear();
                cmbOptNegMethod.Text = "";
                cmbOptNegMethod.Items.Clear();
                m_pProjectInfo = null;
                return;
            }
            // The surviving project is reselected and its info re-read, since its parameters and
            // methods may have changed.
            cmbOptProject.Text = m_projectName;
            m_pProjectInfo = m_pDatabaseAccessor.GetProjectInfo(m_projectName, m_databaseFolder);
            // A project with no method table leaves both method combos empty.
            if (m_pProjectInfo.Methods == null)
            {
                cmbOptPosMethod.Text = "";
                cmbOptPosMethod.Items.Clear();
                cmbOptNegMethod.Text = "";
                cmbOptNegMethod.Items.Clear();
                return;
            }
            // The polarity lists are rebuilt exactly as in the project handler, each with a
            // leading blank entry.
            DataView opMethodView = m_pProjectInfo.Methods.DefaultView;
            string opSortString = "Polarity".ToString() + " = '" + IonPolarity.Positive.ToString() + "'";
            opMethodView.RowFilter = opSortString;
            cmbOptPosMethod.Items.Clear();
            cmbOptPosMethod.Items.Add("");
            for (int opIndex = 0; opIndex < opMethodView.Count; ++opIndex)
            {
                string opMethodName = opMethodView[opIndex]["MethodName"].ToString();
                cmbOptPosMethod.Items.Add(opMethodName);
            }

            opSortString = "Polarity".ToString() + " = '" + IonPolarity.Negative.ToString() + "'";
            opMethodView.RowFilter = opSortString;
            cmbOptNegMethod.Items.Clear();
            cmbOptNegMethod.Items.Add("");
            for (int opIndex = 0; opIndex < opMethodView.Count; ++opIndex)
            {
                string opMethodName = opMethodView[opIndex]["MethodName"].ToString();
                cmbOptNegMethod.Items.Add(opMethodName);
            }
            // set current values again
            opSortString = "MethodName".ToString() + " = '" + m_posMethod.Replace("'", "''") + "'";
            // The previous choices are restored only if a method of that name still exists. Single
            // quotes are doubled for the filter expression, so O'Neil becomes 'O''Neil'. The
            // filter matches by name only, not by polarity.
            opMethodView.RowFilter = opSortString;
            // If the method was removed, the combo keeps its cleared text; m_posMethod itself is
            // not reset here.
            if (opMethodView.Count > 0)
            {
                cmbOptPosMethod.Text = m_posMethod;
            }
            opSortString = "MethodName".ToString() + " = '" + m_negMethod.Replace("'", "''") + "'";
            opMethodView.RowFilter = opSortString;
            if (opMethodView.Count > 0)
            {
                cmbOptNegMethod.Text = m_negMethod;
            }



            TraceMe.Exit(3, "OptimizerInputWizard::btnEditOptParams_Click");
        }

        #region IAgtStudyWizardPage Members
        /// <summary>
        /// Called by the host before the page is shown; it wires up the executor, adapter and
        /// validator and fills the inputs from saved settings or defaults.
        /// </summary>
        void IAgtStudyWizardPage.Initialize(ref IAgtStudyDataAccessor pDataAccessor)
        {
            m_pDataAccessor = pDataAccessor;
            string studyInfo = string.Empty;
            TraceMe.Entry(1, "OptimizerInputPage::IAgtStudyWizardPage.Initialize");
            try
            {
                // Any non-empty text returned by the executor's initialization counts as failure.
                // The page then shows a message and returns, leaving the adapter and validator
                // null.
                m_pOptExecutor.Initialize(true, out studyInfo);
                if (studyInfo != "")
                {
                    MessageBox.Show(Resources.ERR_OPTEXECUTOR_INIT_FAIL);
                    return;
                }
                // The validator is built over the same adapter the page uses for paths, so both
                // see one configuration.
                m_pVoyagerAdaptor = m_pOptExecutor.GetVoyagerAdapter();
                m_pDataValidator = new OptDataValidator(m_pVoyagerAdaptor);
                m_pErrorProvider.ErrorScheme = ErrorSchemeType.IconScheme;

                //Get Study Info
                IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();
                string opStudyInfoXml = string.Empty;
                // If the host has no StudyInfo, the reader is never loaded and the three fields
                // are read from its empty state.
                m_pDataAccessor.Get("StudyInfo", ref opStudyInfoXml);

                //Load XML
                if (opStudyInfoXml.Length > 0)
                {
                    pStudyInfoRW.LoadStudyXML(opStudyInfoXml);
                }
                pStudyInfoRW.GetStudyInfoField("StudyType", out m_studyType);
                pStudyInfoRW.GetStudyInfoField("StudyName", out m_studyName);
                pStudyInfoRW.GetStudyInfoField("StudyCreatorPath", out m_studyCreatorPath);

                // Either a creator path or a study type is enough. For example creator path D:\S
                // with study type ADME gives D:\S\appstore\ADME_ plus this control's Name plus
                // .xml.
                if (!(string.IsNullOrEmpty(m_studyCreatorPath)) || !(string.IsNullOrEmpty(m_studyType)))
                {
                    string studyTypeWizardName = string.Empty;
                    string studySelectorAppStore = System.IO.Path.Combine(m_studyCreatorPath, "appstore");
                    // The appstore folder is created here so that SaveSettings can later write
                    // into it.
                    if (!System.IO.Directory.Exists(studySelectorAppStore))
                        System.IO.Directory.CreateDirectory(studySelectorAppStore);

                    studyTypeWizardName = m_studyType + "_" + this.Name + ".xml";
                    m_wizardAppStoreFile = System.IO.Path.Combine(studySelectorAppStore, studyTypeWizardName);

                    // Saved settings restore the last choices. Without them, the default folder is
                    // the customer home plus Databases\Optimizer, and its projects are listed
                    // without validating the folder.
                    if (System.IO.File.Exists(m_wizardAppStoreFile))
                        LoadSettings();
                    else
                    {
                        //Set initial input values.	
                        m_databaseFolder = txtOptDatabase.Text = m_pVoyagerAdaptor.GetMHCustomerHome() + @"Databases\Optimizer";
                        cmbOptProject.Text = "";
                        List<string> opProjectList = new List<string>();
                        opProjectList = m_pDatabaseAccessor.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, m_databaseFolder);
                        foreach (string opProject in opProjectList)
                        {
                            cmbOptProject.Items.Add(opProject);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Exceptions are only traced, so the page can stay partly initialized, for example
                // with projects listed but no settings restored.
                TraceMe.TracePrint(2, "OptimizerInputPage::IAgtStudyWizardPage.Initialize", "There was an exception: " + e.Message);
            }
            finally
            {
                TraceMe.Exit(1, "OptimizerInputPage::IAgtStudyWizardPage.Initialize");
            }
        }

        /// <summary>
        /// Show and Hide always report success with an empty error.
        /// </summary>
        bool IAgtStudyWizardPage.Show(out string error)
        {
            error = "";
            this.Show();
            return true;
        }

        bool IAgtStudyWizardPage.Hide(out string error)
        {
            error = "";
            this.Hide();
            return true;
        }


        /// <summary>
        /// Pulls the three XML entries from the host. StudyInfo goes into a local reader that is
        /// discarded; acquisition and compound list go into the member documents that validation
        /// reads.
        /// </summary>
        bool IAgtStudyWizardPage.ReadData(out string error)
        {
            error = "";
            string opTempInfo = "";
            IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();

            TraceMe.Entry(1, "OptimizerInputPage::IAgtStudyWizardPage.ReadData");
            try
            {
                //Get Study Info
                m_pDataAccessor.Get("StudyInfo", ref opTempInfo);

                //Load XML
                if (opTempInfo.Length > 0)
                {
                    pStudyInfoRW.LoadStudyXML(opTempInfo);
                }

                //Get Study Acquisition
                m_pDataAccessor.Get("StudyAcquisition", ref opTempInfo);
                if (opTempInfo.Length > 0)
                {
                    // LoadXml replaces any earlier content. Malformed XML raises an exception,
                    // which the catch turns into a false return with a message.
                    m_pAcquisitionInfo.LoadXml(opTempInfo);
                }

                //Get Compound List
                m_pDataAccessor.Get("StudyCompoundList", ref opTempInfo);
                if (opTempInfo.Length > 0)
                {
                    m_pCompoundListInfo.LoadXml(opTempInfo);
                }


                return true;
            }
            catch (Exception exc)
            {
                error = "There was an unexpected problem in ReadData: " + exc.Message;
                TraceMe.TracePrint(2, "ReadData", error);
                return false;
            }
            finally
            {
                pStudyInfoRW = null;
                TraceMe.Exit(1, "OptimizerInputPage::IAgtStudyWizardPage.Validate");
            }
        }

        /// <summary>
        /// Nothing is pushed back to the host here; the page's results are written in Output.
        /// </summary>
        bool IAgtStudyWizardPage.WriteData(out string error)
        {
            error = "";
            return true;
        }

        /// <summary>
        /// Runs the entry checks and the compound-list checks and fails if either produces
        /// messages.
        /// </summary>
        bool IAgtStudyWizardPage.Validate(out string error)
        {
            bool opValidate = true;
            error = "";

            List<string> opErrMsg = new List<string>();
            List<string> opCompListErrMsg = new List<string>();

            TraceMe.Entry(1, "OptimizerInputPage::IAgtStudyWizardPage.Validate");
            try
            {
                // ValidateOptimizationEntries can also set icons and fill the validation box as a
                // side effect.
                ValidateOptimizationEntries(out opErrMsg);

                if (opErrMsg.Count > 0)
                {
                    // The message is the resource prefix followed by each entry after a space, for
                    // example prefix + " msg1 msg2".
                    string str = Resources.ERR_VALIDATION_ERROR_LIST_MSG;
                    foreach (string member in opErrMsg)
                    {
                        str = str + " " + member;
                    }
                    error = str;
                    opValidate = false;
                }

                // Compound checks run even when the entry checks failed. If they also produce
                // messages, error is replaced by the compound-list text.
                ValidateCompoundList(out opCompListErrMsg);
                if (opCompListErrMsg.Count > 0)
                {
                    string str = Resources.ERR_VALIDATION_ERROR_LIST_MSG;
                    foreach (string member in opCompListErrMsg)
                    {
                        str = str + " " + member;
                    }
                    error = str;
                    opValidate = false;
                }

                return opValidate;
            }
            catch (Exception e)
            {
                // Any exception makes validation fail, and error stays empty.
                TraceMe.TracePrint(2, "OptimizerInputPage::IAgtStudyWizardPage.Validate", "There was an exception: " + e.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(1, "OptimizerInputPage::IAgtStudyWizardPage.Validate");
            }
        }

        /// <summary>
        /// Order matters: WriteOutputXML writes OptimizationInfo.xml, WriteStudyOperation reads
        /// that file back for the run-time estimate, and SaveSettings runs last. Exceptions from
        /// these are not caught here and reach the host.
        /// </summary>
        bool IAgtStudyWizardPage.Output(out string error)
        {
            error = "";
            WriteOutputXML();
            WriteStudyOperation();
            SaveSettings();
            return true;
        }

        /// <summary>
        /// Drops every service reference; the page cannot validate or write output after this
        /// without another Initialize.
        /// </summary>
        void IAgtStudyWizardPage.Release()
        {
            m_pDataAccessor = null;
            m_pOptExecutor = null;
            m_pVoyagerAdaptor = null;
            m_pDataValidator = null;
            m_pDatabaseAccessor = null;
            m_pProjectInfo = null;
            m_pErrorProvider = null;
        }

        /// <summary>
        /// The path is only stored; F1 checks whether the file exists.
        /// </summary>
        void IAgtStudyWizardPage.SetHelpFile(string fileName)
        {
            m_helpFilePath = fileName;
        }
        #endregion
        /// <summary>
        /// Writes the output XML.
        /// </summary>
        private void WriteOutputXML()
        {

            // Builds the OptimizationInfo dataset from the schema, fills its OptParams, Method and
            // Compound tables from the project, the inputs and the study data, and writes it under
            // the study's system folder.
            XmlDataDocument opXmlDataDoc = new XmlDataDocument();
            DataSet optDataset = opXmlDataDoc.DataSet;
            IAgtStudyInfoRW pSdyInfoRW = new AgtStudyInfoRW();
            string opXmlTemp = "";
            string opStudyPath = "";
            string opStudyName = "";
            string opMethodPath = "";
            string opMethodName = "";

            TraceMe.Entry(1, "OptimizerInputWizard::WriteOutputXML");
            //Get Study Info
            try
            {
                // The three host entries are read again so the output reflects the host's current
                // data rather than what ReadData loaded earlier.
                m_pDataAccessor.Get("StudyInfo", ref opXmlTemp);
                if (opXmlTemp.Length > 0)
                {
                    pSdyInfoRW.LoadStudyXML(opXmlTemp);
                }
                //Get Study Acquisition
                m_pDataAccessor.Get("StudyAcquisition", ref opXmlTemp);
                if (opXmlTemp.Length > 0)
                {
                    m_pAcquisitionInfo.LoadXml(opXmlTemp);
                }
                //Get Compound List
                m_pDataAccessor.Get("StudyCompoundList", ref opXmlTemp);
                if (opXmlTemp.Length > 0)
                {
                    m_pCompoundListInfo.LoadXml(opXmlTemp);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "WriteOutputXML", "There was a problem getting the Study Info values. Error = " + exc.Message);
                // Errors are traced and rethrown, so Output fails and nothing is written.
                throw exc;
            }

            try
            {
                // set up schema and exchange data objects
                string opOptSchemaFile = m_pVoyagerAdaptor.GetMHInstallHome() + @"\Schemas\QQQ\Optimizer\OptimizationInfo.xsd";
                // ReadXmlSchema creates the tables and columns; setting a column the schema lacks
                // throws, which the catch below traces and rethrows.
                optDataset.ReadXmlSchema(opOptSchemaFile);
                XmlNodeList opFieldNodes = null;

                // Exactly one OptParams row is written, with id 0.
                DataRow optRow = optDataset.Tables["OptParams"].NewRow();
                optRow["OptParams_Id"] = 0;
                optRow["InputFrom"] = "StudySystem";
                optRow["OptimizerDatabasePath"] = txtOptDatabase.Text;
                optRow["ProjectName"] = cmbOptProject.Text;
                optRow["ProjectType"] = "Study";

                pSdyInfoRW.GetStudyInfoField("StudyName", out opStudyName);
                optRow["StudyName"] = opStudyName;
                pSdyInfoRW.GetStudyInfoField("StudyPath", out opStudyPath);
                optRow["OptimizerDataOutputPath"] = opStudyPath;
                // The worklist path is built from the study path and name, for example C:\Studies
                // plus S1 gives C:\Studies\S1\system\Worklist.wkl.
                optRow["WorkListPath"] = opStudyPath + @"\" + opStudyName + @"\system\Worklist.wkl";

                // The XPath finds Field elements at any depth under StudyAcquisitionParameters;
                // each must have a Name child. Values are read as InnerXml, so escaped characters
                // stay escaped. Unknown names are ignored, and for a repeated name the last one
                // wins.
                opFieldNodes = m_pAcquisitionInfo.SelectNodes(@"//StudyAcquisitionParameters//Field");
                foreach (XmlNode opFieldNode in opFieldNodes)
                {
                    switch (opFieldNode.SelectSingleNode("Name").InnerXml)
                    {
                        case "Method Path":
                            opMethodPath = opFieldNode.SelectSingleNode("Value").InnerXml;
                            break;
                        case "Method":
                            opMethodName = opFieldNode.SelectSingleNode("Value").InnerXml;
                            break;
                        case "OverrideAcquisitionDwellTime":
                            if (bool.TryParse(opFieldNode.SelectSingleNode("Value").InnerXml, out m_bOverrideAnalyticalDwellTime) == false)
                                m_bOverrideAnalyticalDwellTime = false;
                            break;
                        case "AcquisitionDwellTime":
                            if (Int32.TryParse(opFieldNode.SelectSingleNode("Value").InnerXml, out m_analyticalDwellTime) == false)
                                m_analyticalDwellTime = 0;
                            break;
                        case "MaxTransPerCmpdInMethod":
                            if (Int32.TryParse(opFieldNode.SelectSingleNode("Value").InnerXml, out m_maxTransPerCmpdInMethod) == false)
                                m_maxTransPerCmpdInMethod = 0;
                            break;
                    }
                }

                // Path and name are joined directly, so the method path must already end with a
                // separator, for example D:\Methods\ plus M1.m.
                optRow["AcqMethod"] = opMethodPath + opMethodName;

                if (chkReOptimize.Checked)
                {
                    optRow["ReOptimizeCompounds"] = true;
                }
                else
                {
                    optRow["ReOptimizeCompounds"] = false;
                }

                // The day count is written as text whether or not re-optimization is checked.
                optRow["ReOptimizeDays"] = txtDays.Text;
                // These flags are set only when true; otherwise the column keeps whatever default
                // the schema gives it.
                if (m_pProjectInfo.PerformMultiCompoundMRMRun == true)
                {
                    optRow["PerformMultiCompoundRun"] = true;
                }
                if (m_pProjectInfo.PerformMultiChargedOptimization == true)
                {
                    optRow["PerformMultiChargedOptimization"] = true;
                }
                // Adducts are joined with comma and space, for example ["M+H", "M+Na"] gives "M+H,
                // M+Na"; an empty list gives an empty string.
                string opTemp = "";
                List<string> opPosAdduct = m_pProjectInfo.PositiveAdducts;
                foreach (string s in opPosAdduct)
                {
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + s;
                    }
                    else
                    {
                        opTemp = s;
                    }
                }
                optRow["PositiveAdducts"] = opTemp;

                opTemp = "";
                List<string> opNegAdduct = m_pProjectInfo.NegativeAdducts;
                foreach (string s in opNegAdduct)
                {
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + s;
                    }
                    else
                    {
                        opTemp = s;
                    }
                }
                optRow["NegativeAdducts"] = opTemp;

                opTemp = "";
                // Charge states are formatted with the current culture's float ToString.
                List<float> opChargeState = m_pProjectInfo.ChargeStates;
                foreach (float s in opChargeState)
                {
                    float x = (float)s;
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + x;
                    }
                    else
                    {
                        opTemp = x.ToString();
                    }
                }
                optRow["ChargeState"] = opTemp;
                // The column is set only when the project turns the option off.
                if (m_pProjectInfo.UseMostAbundantPrecursorIon == false)
                {
                    optRow["UseMostAbundantPrecursorIon"] = false;
                }

                opTemp = "";
                List<float> opMasses;
                List<Range> opRanges;
                // Single masses come first, then ranges as From-To. For example masses [100.5] and
                // range 200 to 300 give "100.5, 200-300".
                m_pProjectInfo.GetExcludePrecursorMasses(out opMasses, out opRanges);
                foreach (float s in opMasses)
                {
                    float x = (float)s;
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + x.ToString();
                    }
                    else
                    {
                        opTemp = x.ToString();
                    }
                }
                foreach (Range r in opRanges)
                {
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + r.From + "-" + r.To;
                    }
                    else
                    {
                        opTemp = r.From + "-" + r.To;
                    }
                }
                optRow["ExcludePrecursorIons"] = opTemp;

                opTemp = "";

                // Product-ion exclusions are built the same way into their own column, after
                // opTemp is reset.
                m_pProjectInfo.GetExcludeProductMasses(out opMasses, out opRanges);
                foreach (float s in opMasses)
                {
                    float x = (float)s;
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + x.ToString();
                    }
                    else
                    {
                        opTemp = x.ToString();
                    }
                }
                foreach (Range r in opRanges)
                {
                    if (opTemp.Length > 0)
                    {
                        opTemp += ", " + r.From + "-" + r.To;
                    }
                    else
                    {
                        opTemp = r.From + "-" + r.To;
                    }
                }
                optRow["ExcludeProductIons"] = opTemp;

                List<string> opNeutralLosses = m_pProjectInfo.NeutralLosses;
                opTemp = "";
                foreach (string n in opNeutralLosses)
                {
                    opTemp = n + "," + opTemp;
                }
                optRow["NeutralLosses"] = opTemp;

                // These project values are copied unchanged into the row.
                optRow["MinimumPrecursorAbundance"] = m_pProjectInfo.PrecursorMinIonAbundance;
                optRow["MinimumProductAbundance"] = m_pProjectInfo.ProductMinIonAbundance;
                optRow["MinimumScanMassAbsolute"] = m_pProjectInfo.MinimumScanMassAbsolute;
                optRow["MinimumScanMassPercent"] = m_pProjectInfo.MinimumScanMassPercent;
                optRow["SampleIntroductionMethod"] = m_pProjectInfo.SampleIntroductionMethod;
                optRow["OptimizationDwellTime"] = m_pProjectInfo.OptimizationDwellTime;

                // The dwell time is written only when the study type is exactly "ADME", compared
                // with case, and the acquisition override is true; otherwise the column is null.
                if (String.Compare(this.m_studyType, "ADME") == 0 && m_bOverrideAnalyticalDwellTime == true)
                {
                    optRow["AnalyticalMethodsDwellTime"] = m_analyticalDwellTime;
                }
                else
                {
                    optRow["AnalyticalMethodsDwellTime"] = DBNull.Value;
                }

                optRow["TransitionsTobeStored"] = m_pProjectInfo.TransitionsTobeStored;

                // For ADME studies a positive acquisition value replaces the project's transition
                // count, for example 3 instead of the project's 5.
                if (String.Compare(this.m_studyType, "ADME") == 0 && m_maxTransPerCmpdInMethod > 0)
                {
                    optRow["TransitionsForMethodCreation"] = m_maxTransPerCmpdInMethod;
                }
                else
                {
                    optRow["TransitionsForMethodCreation"] = m_pProjectInfo.TransitionsForMethodCreation;
                }



                // The range bounds are always written; the fine step and the fixed fragmentor are
                // written only when the project defines them, which the run-time estimate later
                // reads.
                Range opRange = m_pProjectInfo.FragmentorRange;
                optRow["FragmentorFrom"] = opRange.From;
                optRow["FragmentorTo"] = opRange.To;
                bool opFoundOptional = false;
                float opOptionalVal = 0;
                m_pProjectInfo.GetFineFragmentor(out opOptionalVal, out opFoundOptional);
                if (opFoundOptional)
                    optRow["FragmentorFineStep"] = opOptionalVal;
                m_pProjectInfo.GetFixedFragmentor(out opOptionalVal, out opFoundOptional);
                if (opFoundOptional)
                    optRow["FixedFragmentor"] = opOptionalVal;


                // Collision-energy range, with an optional fine step, and slope and intercept
                // written together only when the project's formula is valid.
                opRange = m_pProjectInfo.CERange;
                optRow["CEFrom"] = opRange.From;
                optRow["CETo"] = opRange.To;
                float opSlope, opIntercept;
                opSlope = opIntercept = 0.0f;
                bool opValidCEFormula = false;
                m_pProjectInfo.GetFineCE(out opOptionalVal, out opFoundOptional);
                if (opFoundOptional)
                    optRow["CEFineStep"] = opOptionalVal.ToString();
                m_pProjectInfo.GetCEFormula(out opSlope, out opIntercept, out opValidCEFormula);
                if (opValidCEFormula)
                {
                    optRow["CESlope"] = opSlope;
                    optRow["CEIntercept"] = opIntercept;
                }


                float opCellAccelVoltageValue = 0.0f;
                bool opFoundCellAccelVoltage = false;
                // The cell accelerator voltage is written only when the project fixes it.
                m_pProjectInfo.GetFixedCellAccelVoltage(out opCellAccelVoltageValue, out opFoundCellAccelVoltage);
                if (opFoundCellAccelVoltage == true)
                {
                    optRow["CellAccelVoltage"] = opCellAccelVoltageValue;
                }

                // set standby mode when done, default is false
                optRow["InstrumentStandByMode"] = false;

                // The row is added only after every column is set.
                optDataset.Tables["OptParams"].Rows.Add(optRow);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "WriteOutputXML", "There was a problem parsing the Optimization Parameters values. Error = " + exc.Message);
                throw exc;
            }
            finally
            {
                pSdyInfoRW = null;
            }

            try
            {
                // add methods
                DataRow optMethodsRow = optDataset.Tables["Methods"].NewRow();
                // One Methods parent row with id 0; each Method row links to it through Methods_Id
                // 0.
                optMethodsRow["Methods_Id"] = 0;
                optDataset.Tables["Methods"].Rows.Add(optMethodsRow);
                // The DefaultView is refiltered by method name; index 0 assumes the name exists in
                // the table, and a missing name throws, which is traced and rethrown.
                DataView opMethodView = m_pProjectInfo.Methods.DefaultView;
                string opSortString = "";
                // Positive goes before negative, and blank combos are skipped, so the table gets
                // zero, one or two Method rows.
                if (cmbOptPosMethod.Text != "")
                {
                    opSortString = "MethodName".ToString() + " = '" + cmbOptPosMethod.Text.Replace("'", "''") + "'";
                    opMethodView.RowFilter = opSortString;
                    DataRow optMethodRow = optDataset.Tables["Method"].NewRow();
                    optMethodRow["Methods_Id"] = 0;
                    optMethodRow["MethodName"] = cmbOptPosMethod.Text;
                    optMethodRow["Polarity"] = opMethodView[0]["Polarity"].ToString();
                    optMethodRow["IonSource"] = opMethodView[0]["IonSource"].ToString();
                    optMethodRow["IonMode"] = opMethodView[0]["IonMode"].ToString();
                    optMethodRow["Comments"] = opMethodView[0]["Comments"].ToString();
                    optDataset.Tables["Method"].Rows.Add(optMethodRow);
                }
                if (cmbOptNegMethod.Text != "")
                {
                    opSortString = "MethodName".ToString() + " = '" + cmbOptNegMethod.Text.Replace("'", "''") + "'";
                    opMethodView.RowFilter = opSortString;
                    DataRow optMethodRow = optDataset.Tables["Method"].NewRow();
                    optMethodRow["Methods_Id"] = 0;
                    optMethodRow["MethodName"] = cmbOptNegMethod.Text;
                    optMethodRow["Polarity"] = opMethodView[0]["Polarity"].ToString();
                    optMethodRow["IonSource"] = opMethodView[0]["IonSource"].ToString();
                    optMethodRow["IonMode"] = opMethodView[0]["IonMode"].ToString();
                    optMethodRow["Comments"] = opMethodView[0]["Comments"].ToString();
                    optDataset.Tables["Method"].Rows.Add(optMethodRow);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "WriteOutputXML", "There was a problem when reading the methods information. Error = " + exc.Message);
                throw exc;
            }

            try
            {
                // add compound list items
                DataRow optCompoundsRow = optDataset.Tables["Compounds"].NewRow();
                // One Compounds parent row with id 0, to which every Compound row is linked.
                optCompoundsRow["Compounds_Id"] = 0;
                optDataset.Tables["Compounds"].Rows.Add(optCompoundsRow);
                // Each Compound element directly under CompoundList becomes one row; CompoundName
                // and SamplePosition must exist in each.
                XmlNodeList opCompoundNodes = m_pCompoundListInfo.SelectNodes("//CompoundList/Compound");
                foreach (XmlNode node in opCompoundNodes)
                {
                    DataRow opCompRow = optDataset.Tables["Compound"].NewRow();
                    opCompRow["Compounds_Id"] = 0;
                    opCompRow["CompoundName"] = node.SelectSingleNode("CompoundName").InnerXml.ToString().Trim();
                    // Mass rules. With a Formula element, a non-peptide blank formula requires a
                    // parsable NominalMass and a non-blank formula has its mass computed from it,
                    // while a peptide requires a parsable NominalMass. With no Formula element,
                    // the mass is parsed if present, otherwise 0.
                    if (node.SelectSingleNode("Formula") != null)
                    {
                        opCompRow["Formula"] = node.SelectSingleNode("Formula").InnerXml;
                        if (m_pProjectInfo.ProjectType != OPTIMIZER_PROJECT_TYPE.PEPTIDE)
                        {
                            if (opCompRow["Formula"].ToString().Trim() == "")
                            {
                                float opMass = 0.0f;
                                // A parse failure throws "Mass value is invalid.", which stops the
                                // output for the whole list.
                                if (float.TryParse(node.SelectSingleNode("NominalMass").InnerText, out opMass))
                                {
                                    opCompRow["NominalMass"] = opMass;
                                }
                                else
                                {
                                    Exception opInvalMassExc = new Exception("Mass value is invalid.");
                                    throw opInvalMassExc;
                                }
                            }
                            else
                            {
                                // The mass comes from the formula via SharedGlobals.CalculateMass,
                                // with 2 passed as its second argument.
                                opCompRow["NominalMass"] = SharedGlobals.CalculateMass(opCompRow["Formula"].ToString(), 2);
                            }
                        }
                        else
                        {
                            float opMass = 0.0f;
                            if (node.SelectSingleNode("NominalMass") == null)
                            {
                                Exception opInvalMassExc = new Exception("Mass value is required for peptide lists.");
                                throw opInvalMassExc;
                            }

                            if (float.TryParse(node.SelectSingleNode("NominalMass").InnerText, out opMass))
                            {
                                opCompRow["NominalMass"] = opMass;
                            }
                            else
                            {

                                Exception opInvalMassExc = new Exception("Mass value is invalid.");
                                throw opInvalMassExc;
                            }
                        }

                    }
                    else
                    {
                        // Without a Formula element nothing throws: a missing or unparsable mass
                        // becomes 0, so "abc" is written as 0.
                        float opMass = 0.0f;
                        if (node.SelectSingleNode("NominalMass") != null)
                        {

                            if (float.TryParse(node.SelectSingleNode("NominalMass").InnerXml, out opMass))
                            {
                                opCompRow["NominalMass"] = opMass;
                            }
                            else
                            {
                                opCompRow["NominalMass"] = opMass;
                            }
                        }
                        else
                        {
                            opCompRow["NominalMass"] = opMass;
                        }

                    }
                    // SamplePosition is copied as text into VialNumber.
                    opCompRow["VialNumber"] = node.SelectSingleNode("SamplePosition").InnerXml.ToString();
                    // The compound group is optional and the column is left unset when it is
                    // absent.
                    if (node.SelectSingleNode("CompoundGroup") != null)
                    {
                        opCompRow["StudyGroups"] = node.SelectSingleNode("CompoundGroup").InnerXml.ToString();
                    }

                    // Any non-empty ISTDFlag content counts as set; a missing or empty element
                    // gives false.
                    if (node.SelectSingleNode("ISTDFlag") != null)
                    {
                        if (node.SelectSingleNode("ISTDFlag").InnerXml != "")
                        {
                            opCompRow["ISTDFlag"] = true;
                        }
                        else
                        {
                            opCompRow["ISTDFlag"] = false;
                        }
                    }
                    else
                    {
                        opCompRow["ISTDFlag"] = false;
                    }

                    optDataset.Tables["Compound"].Rows.Add(opCompRow);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(3, "WriteOutputXML", "There was a problem in the compound list. Error = " + exc.Message);
                throw exc;
            }

            // write xml
            optDataset.WriteXml(opStudyPath + @"\" + opStudyName + @"\system\OptimizationInfo.xml");

            TraceMe.Exit(1, "OptimizerInputWizard::WriteOutputXML");
        }


        /// <summary>
        /// Writes the study operation.
        /// </summary>
        private void WriteStudyOperation()
        {
            // Registers an OPTIMIZATION operation in the study info, pointing at the file
            // WriteOutputXML wrote and carrying its run-time estimate, then stores the updated
            // study info in the host.
            IAgtStudyInfoRW m_pSdyInfoRW = new AgtStudyInfoRW();
            string opTempInfo = "";
            string opStudyPath = "";
            string opStudyName = "";

            TraceMe.Entry(1, "OptimizerInputWizard::WriteStudyOperation");
            try
            {
                m_pDataAccessor.Get("StudyInfo", ref opTempInfo);
                if (opTempInfo.Length > 0)
                {
                    m_pSdyInfoRW.LoadStudyXML(opTempInfo);
                }
                m_pSdyInfoRW.GetStudyInfoField("StudyPath", out opStudyPath);
                m_pSdyInfoRW.GetStudyInfoField("StudyName", out opStudyName);
                // GetOptimizationRunTimeEstimate reads OptimizationInfo.xml from disk, so this
                // must run after WriteOutputXML has written it.
                m_pSdyInfoRW.AddStudyOperation("OPTIMIZATION", opStudyPath + @"\" + opStudyName + @"\system\OptimizationInfo.xml", GetOptimizationRunTimeEstimate(), -1);
                m_pSdyInfoRW.GetStudyXML(out opTempInfo);
                // Writing the study XML back makes the new operation visible to whatever reads
                // StudyInfo from the host afterwards.
                m_pDataAccessor.Set("StudyInfo", opTempInfo);
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(2, "WriteStudyOperation", "There was a problem writing the study operation.");
                throw exc;
            }
            finally
            {
                m_pSdyInfoRW = null;
                TraceMe.Exit(1, "OptimizerInputWizard::WriteStudyOperation");
            }

        }

        /// <summary>
        /// Validates the optimization entries.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        private bool ValidateOptimizationEntries(out List<string> errors)
        {
            // Works from the member copies of folder, project and methods, plus the check box and
            // day text. It sets icons, fills the validation box and returns the messages.
            bool opRet = true;
            string opErrMsg = "";
            errors = new List<string>();
            List<string> opErrorList = new List<string>();
            txtValidationErrors.Text = "";
            TraceMe.Entry(1, "OptimizerInputWizard::ValidateOptimizationEntries");
            try
            {

                // A bad folder stops here, since the project and method checks depend on it; the
                // other icons keep their previous state.
                if (m_pDataValidator.ValidateDatabaseName(m_databaseFolder, out opErrMsg) == false)
                {
                    opRet = false;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, txtOptDatabase, opErrMsg);
                    return opRet;
                }

                // clear errors
                m_pErrorProvider.ClearIcons(txtOptDatabase);


                // A bad project name is recorded but checking continues, so method problems are
                // reported as well.
                if (m_pDataValidator.ValidateProjectName(m_databaseFolder, m_projectName, out opErrMsg) == false)
                {
                    opRet = false;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptProject, opErrMsg);
                }
                else
                {
                    // clear errors
                    m_pErrorProvider.ClearIcons(cmbOptProject);
                }

                // validate methods
                if (m_posMethod.Length == 0 && m_negMethod.Length == 0)
                {
                    // With neither method chosen the check returns at once, skipping the day and
                    // project checks.
                    opRet = false;
                    errors.Add(Resources.ERR_ATLEAST_ONE_METHOD_REQUIRED);
                    txtValidationErrors.Text = Resources.ERR_ATLEAST_ONE_METHOD_REQUIRED + "\r\n";
                    return opRet;
                }
                else if (m_posMethod.Length > 0
                    && m_pDataValidator.ValidateMethodName(m_posMethod, out opErrMsg) == false)
                {
                    // Each method gets one icon: a bad name takes precedence over the fast-scan
                    // check, and a method passing both has its icon cleared.
                    opRet = false;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptPosMethod, opErrMsg);
                }
                else if (m_posMethod.Length > 0 && m_pDataValidator.IsFastScanMethod(m_posMethod) == true)
                {
                    opRet = false;
                    opErrMsg = Resources.ERR_FASTSCANMETHOD_NOT_SUPPORTED;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptPosMethod, opErrMsg);
                }
                else
                {
                    // clear errors
                    m_pErrorProvider.ClearIcons(cmbOptPosMethod);
                }

                // The negative method is checked the same way and independently of the positive
                // one.
                if (m_negMethod.Length > 0
                    && m_pDataValidator.ValidateMethodName(m_negMethod, out opErrMsg) == false)
                {
                    opRet = false;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptNegMethod, opErrMsg);
                }
                else if (m_negMethod.Length > 0 && m_pDataValidator.IsFastScanMethod(m_negMethod) == true)
                {
                    opRet = false;
                    opErrMsg = Resources.ERR_FASTSCANMETHOD_NOT_SUPPORTED;
                    errors.Add(opErrMsg);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptNegMethod, opErrMsg);
                }
                else
                {
                    // clear errors
                    m_pErrorProvider.ClearIcons(cmbOptNegMethod);
                }

                // validate Days
                if (chkReOptimize.Checked && txtDays.Text.Length == 0)
                {
                    // Only an empty count is caught here when re-optimization is checked; the
                    // numeric rule is enforced in txtDays_Leave.
                    opRet = false;
                    errors.Add(Resources.ERR_INVALID_RE_OPT_DAYS);
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, txtDays, Resources.ERR_INVALID_RE_OPT_DAYS);
                }
                else
                {
                    m_pErrorProvider.ClearIcons(txtDays);
                }

                // validate project
                if (m_pDataValidator.ValidateProject(m_databaseFolder, m_projectName, out opErrorList) == false)
                {
                    // The returned list becomes the project field messages, so earlier entries are
                    // not part of what this method returns.
                    opRet = false;
                    errors = opErrorList;
                    m_pErrorProvider.SetErrorIcon(NotificationType.Information, cmbOptProject,
                            Resources.ERR_INVALID_FIELDS_IN_PROJECT);
                    foreach (string xErr in errors)
                    {
                        txtValidationErrors.Text += xErr + "\r\n";
                    }
                }



                return opRet;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "OptimizerInputWizard::ValidateOptimizationEntries", "There was an exception: " + e.Message);
                // The exception is traced and rethrown; Validate turns it into a false result.
                throw e;
            }
            finally
            {
                TraceMe.Exit(1, "OptimizerInputWizard::ValidateOptimizationEntries");
            }
        }

        /// <summary>
        /// Validates the compound list.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns></returns>
        private bool ValidateCompoundList(out List<string> errors)
        {
            // Checks the compound list for repeated names and for a usable formula or mass per
            // compound, returning the messages.
            TraceMe.Entry(2, "OptimizerInputWizard::ValidateCompoundList");
            bool opValidated = true;
            List<string> opTempCompList = new List<string>();
            errors = new List<string>();

            // Repeats are found by exact, case-sensitive text, so "A", "B", "A" gives one message
            // for A. Repeats add a message without clearing opValidated, but Validate checks the
            // message count, so they still fail the page.
            XmlNodeList opCompoundNodes = m_pCompoundListInfo.SelectNodes("//Compound//CompoundName");
            foreach (XmlNode node in opCompoundNodes)
            {
                if (opTempCompList.Contains(node.InnerText))
                {
                    errors.Add(string.Format(Resources.ERR_DUPLICATE_COMPS_PARAM1, node.InnerText));
                }
                else
                {
                    opTempCompList.Add(node.InnerText);
                }
            }

            XmlNodeList opFormulaNodes = m_pCompoundListInfo.SelectNodes("//Compound//Formula");
            XmlNodeList opNominalMassNodes = m_pCompoundListInfo.SelectNodes("//Compound//NominalMass");

            // With neither column anywhere in the list, one message is added and the other checks
            // are skipped.
            if (opNominalMassNodes.Count == 0 && opFormulaNodes.Count == 0)
            {
                opValidated = false;
                errors.Add("The Compound List tab in the Excel spreadsheet needs a Formula or Mass column.");
                return opValidated;
            }

            string opErrMsg = "";
            // Only masses exist. The i-th mass node is reported under the i-th compound name, and
            // a non-numeric mass throws from Convert.ToSingle rather than adding a message.
            if (opFormulaNodes.Count == 0)
            {

                for (int i = 0; i < opNominalMassNodes.Count; i++)
                {
                    if (string.IsNullOrEmpty(opNominalMassNodes[i].InnerText.ToString()) == false
                        && (m_pDataValidator.ValidateMass(Convert.ToSingle(opNominalMassNodes[i].InnerText), out opErrMsg)) == false)
                    {
                        opValidated = false;
                        errors.Add(string.Format(Resources.ERR_INVALID_COMP_MASS, opCompoundNodes[i].InnerText.ToString()));
                    }
                }
            }
            else if (opNominalMassNodes.Count == 0)
            {
                // Only formulas exist; blank cells are skipped, and the i-th formula is reported
                // under the i-th compound name.
                for (int i = 0; i < opFormulaNodes.Count; i++)
                {
                    if (string.IsNullOrEmpty(opFormulaNodes[i].InnerText) == false
                        && SharedGlobals.ValidateFormula(opFormulaNodes[i].InnerText) == false)
                    {
                        opValidated = false;
                        errors.Add(string.Format(Resources.ERR_INVALID_COMP_FORMULA, opCompoundNodes[i].InnerText.ToString()));
                    }
                }
            }
            else
            {
                // Both columns are present, so the loop walks the compound-name nodes and reads
                // the formula and mass from the same compound element. A missing cell counts as
                // empty.
                for (int i = 0; i < opCompoundNodes.Count; i++)
                {
                    // ParentNode is the element holding the compound name, so formula and mass are
                    // read from the same compound.
                    XmlNode opFormulaNode = opCompoundNodes[i].ParentNode.SelectSingleNode("Formula");
                    XmlNode opMassNode = opCompoundNodes[i].ParentNode.SelectSingleNode("NominalMass");
                    string opFormulaText = (opFormulaNode == null) ? "" : opFormulaNode.InnerText;
                    string opMassText = (opMassNode == null) ? "" : opMassNode.InnerText;
                    if (string.IsNullOrEmpty(opFormulaText) && string.IsNullOrEmpty(opMassText))
                    {
                        opValidated = false;
                        errors.Add(string.Format(Resources.ERR_MASS_OR_FORMULA_REQUIRED, opCompoundNodes[i].InnerText.ToString()));
                    }
                    else
                    {
                        // Formula syntax is not checked for peptide projects, and a project must
                        // already be loaded for this comparison.
                        if (string.IsNullOrEmpty(opFormulaText) == false
                            && SharedGlobals.ValidateFormula(opFormulaText) == false
                            && m_pProjectInfo.ProjectType != OPTIMIZER_PROJECT_TYPE.PEPTIDE)
                        {
                            opValidated = false;
                            errors.Add(string.Format(Resources.ERR_INVALID_COMP_FORMULA, opCompoundNodes[i].InnerText.ToString()));
                        }
                        // A non-empty mass must convert to a float and pass the validator's rule;
                        // text that will not convert throws.
                        if (string.IsNullOrEmpty(opMassText) == false
                            && (m_pDataValidator.ValidateMass(Convert.ToSingle(opMassText), out opErrMsg)) == false)
                        {
                            opValidated = false;
                            errors.Add(string.Format(Resources.ERR_INVALID_COMP_MASS, opCompoundNodes[i].InnerText.ToString()));
                        }
                    }
                }
            }

            TraceMe.Exit(2, "OptimizerInputWizard::ValidateCompoundList");
            return opValidated;
        }
        /// <summary>
        /// this function return  duration of the optimization.
        /// </summary>
        /// <returns></returns>
        private double GetOptimizationRunTimeEstimate()
        {

            // Reads back the written OptimizationInfo.xml and estimates the total run time from
            // its methods, the fragmentor mode and the compound count.
            TraceMe.Entry(1, "OptimizerInputWizard::GetOptimizationRunTimeEstimate");
            IAgtStudyInfoRW opSdyInfoRW = new AgtStudyInfoRW();
            string studyInfo = string.Empty;
            string studyPath = string.Empty;
            string studyName = string.Empty;

            try
            {
                m_pDataAccessor.Get("StudyInfo", ref studyInfo);

                // Without study info there is no file path, so an exception is thrown.
                if (studyInfo.Length <= 0)
                    throw new System.ApplicationException(Resources.ERR_STUDYINFO_MISSING);

                IAgtStudyInfoRW pStudyInfoRW = new AgtStudyInfoRW();
                pStudyInfoRW.LoadStudyXML(studyInfo);
                pStudyInfoRW.GetStudyInfoField("StudyPath", out studyPath);
                pStudyInfoRW.GetStudyInfoField("StudyName", out studyName);
                string opOptimizationInfo = string.Empty;
                // The same path WriteOutputXML used, for example C:\Studies plus S1 gives
                // C:\Studies\S1\system\OptimizationInfo.xml.
                opOptimizationInfo = Path.Combine(studyPath, studyName);
                opOptimizationInfo = Path.Combine(opOptimizationInfo, "system\\OptimizationInfo.xml");


                //Loading Dataset from file
                XmlDataDocument opDataDoc = new XmlDataDocument();
                DataSet ds = opDataDoc.DataSet;

                string opSchemaName = Path.Combine(m_pVoyagerAdaptor.GetMHInstallHome(), "Schemas\\QQQ\\Optimizer\\OptimizationInfo.xsd");
                // The schema must load before the data, so that the XmlDataDocument fills the
                // dataset's tables from the file.
                if (!System.IO.File.Exists(opSchemaName))
                    throw new OptExecutorException(string.Format("'{0}' file not present.", opSchemaName));
                try
                {
                    ds.ReadXmlSchema(opSchemaName);
                }
                catch (XmlException)
                {
                    throw new OptExecutorException(string.Format("Failure occure while loading schema file '{0}'", opSchemaName));
                }


                // The file text is loaded through a UTF-8 stream into the XmlDataDocument, which
                // fills ds through its schema.
                string opDataFileContent = System.IO.File.ReadAllText(opOptimizationInfo);
                try
                {
                    opDataDoc.Load(new MemoryStream(Encoding.UTF8.GetBytes(opDataFileContent)));
                }
                catch (XmlException)
                {
                    throw new OptExecutorException("Failure occure while reading data from '{0}'", opOptimizationInfo);
                }

                // With no methods the estimate is 0, regardless of the compound count.
                if (ds.Tables["Method"].Rows.Count <= 0)
                {
                    return 0;
                }
                SampleRunTimeEstimator opRTEstimator = new SampleRunTimeEstimator();
                bool isDefaultEstRunTime = false;
                double opSampleRunTimeEstimate = 0;
                string opMethod = string.Empty;
                // Per-method estimates are summed, so the loop order does not affect the result;
                // isDefaultEstRunTime is not used.
                for (int i = ds.Tables["Method"].Rows.Count - 1; i >= 0; --i)
                {
                    opMethod = ds.Tables["Method"].Rows[i]["MethodName"].ToString();
                    opSampleRunTimeEstimate += opRTEstimator.GetEstSampleRunTimeFromMethod(opMethod, out isDefaultEstRunTime);
                }
                //Get Optimizer Fragmentor Mode
                bool isFragmentorFixed = false;
                float fixedFragmentor = 0.0f;
                float fragmentorFineStep = 0.0f;
                bool isFragmentorFineStep = false;

                // A fixed fragmentor above 0 wins, then a fine step above 0, and the multiplier is
                // 3, 5 or 4. A null column gives "" and fails the parse.
                if (float.TryParse(ds.Tables["OptParams"].Rows[0]["FixedFragmentor"].ToString(), out fixedFragmentor) && fixedFragmentor > 0.0f)
                {
                    isFragmentorFixed = true;
                }
                if (float.TryParse(ds.Tables["OptParams"].Rows[0]["FragmentorFineStep"].ToString(), out fragmentorFineStep) && fragmentorFineStep > 0.0f)
                {
                    isFragmentorFineStep = true;
                }

                if (isFragmentorFixed)
                    opSampleRunTimeEstimate = opSampleRunTimeEstimate * 3;
                else if (isFragmentorFineStep)
                    opSampleRunTimeEstimate = opSampleRunTimeEstimate * 5;
                else
                    opSampleRunTimeEstimate = opSampleRunTimeEstimate * 4;
                // For example methods of 2.0 and 3.0 sum to 5.0, a fine step makes 25.0, and 10
                // compounds give 250.0.
                opSampleRunTimeEstimate = opSampleRunTimeEstimate * ds.Tables["Compound"].Rows.Count;
                return opSampleRunTimeEstimate;
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(2, "GetOptimizationRunTimeEstimate", exc.Message);
                throw exc;
            }
            finally
            {
                TraceMe.Exit(1, "OptimizerInputWizard::GetOptimizationRunTimeEstimate");
            }
        }

        /// <summary>
        /// Loads the %wizard% settings from a file if it exists
        /// </summary>
        private void LoadSettings()
        {
            // Fields are applied in file order. Database must come before Project, and Project
            // before the methods, because each checks against lists filled by the step before;
            // SaveSettings writes them in that order.
            try
            {
                TraceMe.Entry(1, "OptimizerInputWizard::LoadSettings");

                XmlDocument optAppStore = new XmlDocument();
                optAppStore.Load(m_wizardAppStoreFile);

                XmlNodeList fieldNodes = optAppStore.SelectNodes("//Field");
                foreach (XmlNode node in fieldNodes)
                {
                    XmlNode nameNode = node.SelectSingleNode("Name");
                    XmlNode valueNode = node.SelectSingleNode("Value");

                    List<string> opItems = new List<string>();

                    switch (nameNode.InnerText)
                    {
                        case "Database":
                            {
                                // The folder is set directly, without the Leave handler's
                                // validation; since m_databaseFolder matches the text, a later
                                // Leave with the same text does nothing.
                                m_databaseFolder = txtOptDatabase.Text = valueNode.InnerText;

                                opItems = m_pDatabaseAccessor.GetProjectList(OPTIMIZER_PROJECT_TYPE.ALL, m_databaseFolder);
                                foreach (string item in opItems)
                                {
                                    cmbOptProject.Items.Add(item);
                                }
                            }
                            break;
                        case "Project":
                            {
                                // A saved project is restored only if it is still listed, and the
                                // handler is called by hand so the method lists exist before the
                                // method fields are read.
                                if (cmbOptProject.Items.Contains(valueNode.InnerText))
                                {
                                    cmbOptProject.Text = valueNode.InnerText;
                                    cmbOptProject_SelectedIndexChanged(null, null);
                                }
                            }
                            break;
                        case "PosMethod":
                            {

                                // A saved method is restored only if the current project still
                                // offers it.
                                if (cmbOptPosMethod.Items.Contains(valueNode.InnerText))
                                    cmbOptPosMethod.Text = valueNode.InnerText;
                            }
                            break;
                        case "NegMethod":
                            {
                                if (cmbOptNegMethod.Items.Contains(valueNode.InnerText))
                                    cmbOptNegMethod.Text = valueNode.InnerText;
                            }
                            break;
                        case "ReOptChecked":
                            // Convert.ToBoolean accepts "True" or "False" as SaveSettings writes
                            // them; other text throws, and the exception is rethrown to
                            // Initialize, which traces it.
                            chkReOptimize.Checked = Convert.ToBoolean(valueNode.InnerText);
                            break;
                        case "NumberDays":
                            // The day count is restored as stored, without the txtDays_Leave
                            // checks.
                            txtDays.Text = valueNode.InnerText;
                            break;
                        default:
                            break;
                    }
                }
                optAppStore = null;
            }
            catch (System.Exception eX)
            {
                TraceMe.TracePrint(2, "OptimizationInputWizard::LoadSettings", "Error: " + eX.Message);
                // Rethrown with throw alone so the original stack trace is kept.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "OptimizationInputWizard::LoadSettings");
            }
        }

        /// <summary>
        /// Saves the %wizard% settings to the appstore folder if %wizard% finishes successfully
        /// </summary>
        private void SaveSettings()
        {
            // Writes Fields as a list of Field elements, each with Name and Value, for six entries
            // in the order LoadSettings needs: Database, Project, PosMethod, NegMethod,
            // ReOptChecked, NumberDays.
            try
            {
                TraceMe.Entry(1, "OptimizerInputWizard::SaveSettings");

                // Create an XML document to save the settings
                XmlDocument wizAppStore = new XmlDocument();
                XmlNode root = wizAppStore.CreateElement("Fields");
                wizAppStore.AppendChild(root);

                XmlNode fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                XmlNode nameNode = wizAppStore.CreateElement("Name");
                XmlNode valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "Database";
                valueNode.InnerText = txtOptDatabase.Text;

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                nameNode = wizAppStore.CreateElement("Name");
                valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "Project";
                valueNode.InnerText = cmbOptProject.Text;

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                nameNode = wizAppStore.CreateElement("Name");
                valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "PosMethod";
                valueNode.InnerText = cmbOptPosMethod.Text;

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                nameNode = wizAppStore.CreateElement("Name");
                valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "NegMethod";
                valueNode.InnerText = cmbOptNegMethod.Text;

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                nameNode = wizAppStore.CreateElement("Name");
                valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "ReOptChecked";
                // bool.ToString gives "True" or "False", which LoadSettings reads back with
                // Convert.ToBoolean.
                valueNode.InnerText = chkReOptimize.Checked.ToString();

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                fieldNode = wizAppStore.CreateElement("Field");
                root.AppendChild(fieldNode);

                nameNode = wizAppStore.CreateElement("Name");
                valueNode = wizAppStore.CreateElement("Value");

                nameNode.InnerText = "NumberDays";
                valueNode.InnerText = txtDays.Text;

                fieldNode.AppendChild(nameNode);
                fieldNode.AppendChild(valueNode);

                // Save XML Doc
                wizAppStore.Save(m_wizardAppStoreFile);
                wizAppStore = null;
            }
            catch (System.Exception eX)
            {
                TraceMe.TracePrint(2, "OptimizationInputWizard::SaveSettings", "Error: " + eX.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "OptimizationInputWizard::SaveSettings");
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, if one was created, before the base
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbOptimizerInput = new System.Windows.Forms.GroupBox();
            this.lblDays = new System.Windows.Forms.Label();
            this.txtDays = new System.Windows.Forms.TextBox();
            this.cmbOptNegMethod = new System.Windows.Forms.ComboBox();
            this.cmbOptPosMethod = new System.Windows.Forms.ComboBox();
            this.lblOptNegMethod = new System.Windows.Forms.Label();
            this.lblOptPosMethod = new System.Windows.Forms.Label();
            this.btnEditOptParams = new System.Windows.Forms.Button();
            this.chkReOptimize = new System.Windows.Forms.CheckBox();
            this.cmbOptProject = new System.Windows.Forms.ComboBox();
            this.lblOptProject = new System.Windows.Forms.Label();
            this.btnOptDatabaseBrowse = new System.Windows.Forms.Button();
            this.txtOptDatabase = new System.Windows.Forms.TextBox();
            this.lblOptDatabase = new System.Windows.Forms.Label();
            this.lblErrors = new System.Windows.Forms.Label();
            this.txtValidationErrors = new System.Windows.Forms.TextBox();
            this.rbOptimizerInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbOptimizerInput
            // 
            this.rbOptimizerInput.Controls.Add(this.lblDays);
            this.rbOptimizerInput.Controls.Add(this.txtDays);
            this.rbOptimizerInput.Controls.Add(this.cmbOptNegMethod);
            this.rbOptimizerInput.Controls.Add(this.cmbOptPosMethod);
            this.rbOptimizerInput.Controls.Add(this.lblOptNegMethod);
            this.rbOptimizerInput.Controls.Add(this.lblOptPosMethod);
            this.rbOptimizerInput.Controls.Add(this.btnEditOptParams);
            this.rbOptimizerInput.Controls.Add(this.chkReOptimize);
            this.rbOptimizerInput.Controls.Add(this.cmbOptProject);
            this.rbOptimizerInput.Controls.Add(this.lblOptProject);
            this.rbOptimizerInput.Controls.Add(this.btnOptDatabaseBrowse);
            this.rbOptimizerInput.Controls.Add(this.txtOptDatabase);
            this.rbOptimizerInput.Controls.Add(this.lblOptDatabase);
            this.rbOptimizerInput.Location = new System.Drawing.Point(22, 20);
            this.rbOptimizerInput.Name = "rbOptimizerInput";
            this.rbOptimizerInput.Size = new System.Drawing.Size(519, 256);
            this.rbOptimizerInput.TabIndex = 0;
            this.rbOptimizerInput.TabStop = false;
            this.rbOptimizerInput.Text = "Optimizer Input";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(294, 184);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(56, 13);
            this.lblDays.TabIndex = 12;
            this.lblDays.Text = "day(s) ago";
            // 
            // txtDays
            // 
            this.txtDays.Enabled = false;
            this.txtDays.Location = new System.Drawing.Point(255, 181);
            this.txtDays.Name = "txtDays";
            this.txtDays.Size = new System.Drawing.Size(28, 20);
            this.txtDays.TabIndex = 11;
            this.txtDays.Text = "1";
            this.txtDays.Leave += new System.EventHandler(this.txtDays_Leave);
            // 
            // cmbOptNegMethod
            // 
            this.cmbOptNegMethod.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbOptNegMethod.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbOptNegMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptNegMethod.FormattingEnabled = true;
            this.cmbOptNegMethod.Location = new System.Drawing.Point(127, 142);
            this.cmbOptNegMethod.Name = "cmbOptNegMethod";
            this.cmbOptNegMethod.Size = new System.Drawing.Size(330, 21);
            this.cmbOptNegMethod.TabIndex = 9;
            this.cmbOptNegMethod.SelectedIndexChanged += new System.EventHandler(this.cmbOptNegMethod_SelectedIndexChanged);
            this.cmbOptNegMethod.Leave += new System.EventHandler(this.cmbOptNegMethod_SelectedIndexChanged);
            // 
            // cmbOptPosMethod
            // 
            this.cmbOptPosMethod.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbOptPosMethod.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbOptPosMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptPosMethod.FormattingEnabled = true;
            this.cmbOptPosMethod.Location = new System.Drawing.Point(127, 104);
            this.cmbOptPosMethod.Name = "cmbOptPosMethod";
            this.cmbOptPosMethod.Size = new System.Drawing.Size(330, 21);
            this.cmbOptPosMethod.TabIndex = 7;
            this.cmbOptPosMethod.SelectedIndexChanged += new System.EventHandler(this.cmbOptPosMethod_SelectedIndexChanged);
            this.cmbOptPosMethod.Leave += new System.EventHandler(this.cmbOptPosMethod_SelectedIndexChanged);
            // 
            // lblOptNegMethod
            // 
            this.lblOptNegMethod.AutoSize = true;
            this.lblOptNegMethod.Location = new System.Drawing.Point(17, 145);
            this.lblOptNegMethod.Name = "lblOptNegMethod";
            this.lblOptNegMethod.Size = new System.Drawing.Size(92, 13);
            this.lblOptNegMethod.TabIndex = 8;
            this.lblOptNegMethod.Text = "Negative Method:";
            // 
            // lblOptPosMethod
            // 
            this.lblOptPosMethod.AutoSize = true;
            this.lblOptPosMethod.Location = new System.Drawing.Point(17, 107);
            this.lblOptPosMethod.Name = "lblOptPosMethod";
            this.lblOptPosMethod.Size = new System.Drawing.Size(86, 13);
            this.lblOptPosMethod.TabIndex = 6;
            this.lblOptPosMethod.Text = "Positive Method:";
            // 
            // btnEditOptParams
            // 
            this.btnEditOptParams.Location = new System.Drawing.Point(174, 219);
            this.btnEditOptParams.Name = "btnEditOptParams";
            this.btnEditOptParams.Size = new System.Drawing.Size(176, 23);
            this.btnEditOptParams.TabIndex = 13;
            this.btnEditOptParams.Text = "Edit Optimization Parameters...";
            this.btnEditOptParams.UseVisualStyleBackColor = true;
            this.btnEditOptParams.Click += new System.EventHandler(this.btnEditOptParams_Click);
            // 
            // chkReOptimize
            // 
            this.chkReOptimize.AutoSize = true;
            this.chkReOptimize.Location = new System.Drawing.Point(20, 183);
            this.chkReOptimize.Name = "chkReOptimize";
            this.chkReOptimize.Size = new System.Drawing.Size(239, 17);
            this.chkReOptimize.TabIndex = 10;
            this.chkReOptimize.Text = "Re-optimize compounds optimized more than ";
            this.chkReOptimize.UseVisualStyleBackColor = true;
            this.chkReOptimize.CheckedChanged += new System.EventHandler(this.chkReOptimize_CheckedChanged);
            // 
            // cmbOptProject
            // 
            this.cmbOptProject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbOptProject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbOptProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptProject.FormattingEnabled = true;
            this.cmbOptProject.Location = new System.Drawing.Point(127, 66);
            this.cmbOptProject.Name = "cmbOptProject";
            this.cmbOptProject.Size = new System.Drawing.Size(330, 21);
            this.cmbOptProject.TabIndex = 5;
            this.cmbOptProject.Tag = "";
            this.cmbOptProject.SelectedIndexChanged += new System.EventHandler(this.cmbOptProject_SelectedIndexChanged);
            // 
            // lblOptProject
            // 
            this.lblOptProject.AutoSize = true;
            this.lblOptProject.Location = new System.Drawing.Point(17, 69);
            this.lblOptProject.Name = "lblOptProject";
            this.lblOptProject.Size = new System.Drawing.Size(89, 13);
            this.lblOptProject.TabIndex = 4;
            this.lblOptProject.Text = "Optimizer Project:";
            // 
            // btnOptDatabaseBrowse
            // 
            this.btnOptDatabaseBrowse.Location = new System.Drawing.Point(473, 29);
            this.btnOptDatabaseBrowse.Name = "btnOptDatabaseBrowse";
            this.btnOptDatabaseBrowse.Size = new System.Drawing.Size(32, 20);
            this.btnOptDatabaseBrowse.TabIndex = 3;
            this.btnOptDatabaseBrowse.Text = "...";
            this.btnOptDatabaseBrowse.UseVisualStyleBackColor = true;
            this.btnOptDatabaseBrowse.Click += new System.EventHandler(this.btnOptDatabaseBrowse_Click);
            // 
            // txtOptDatabase
            // 
            this.txtOptDatabase.Location = new System.Drawing.Point(127, 29);
            this.txtOptDatabase.Name = "txtOptDatabase";
            this.txtOptDatabase.Size = new System.Drawing.Size(330, 20);
            this.txtOptDatabase.TabIndex = 2;
            this.txtOptDatabase.Leave += new System.EventHandler(this.txtOptDatabase_Leave);
            // 
            // lblOptDatabase
            // 
            this.lblOptDatabase.AutoSize = true;
            this.lblOptDatabase.Location = new System.Drawing.Point(17, 32);
            this.lblOptDatabase.Name = "lblOptDatabase";
            this.lblOptDatabase.Size = new System.Drawing.Size(102, 13);
            this.lblOptDatabase.TabIndex = 1;
            this.lblOptDatabase.Text = "Optimizer Database:";
            // 
            // lblErrors
            // 
            this.lblErrors.AutoSize = true;
            this.lblErrors.Location = new System.Drawing.Point(19, 279);
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Size = new System.Drawing.Size(85, 13);
            this.lblErrors.TabIndex = 14;
            this.lblErrors.Text = "Validation errors:";
            // 
            // txtValidationErrors
            // 
            this.txtValidationErrors.BackColor = System.Drawing.SystemColors.Window;
            this.txtValidationErrors.Location = new System.Drawing.Point(32, 299);
            this.txtValidationErrors.Multiline = true;
            this.txtValidationErrors.Name = "txtValidationErrors";
            this.txtValidationErrors.ReadOnly = true;
            this.txtValidationErrors.Size = new System.Drawing.Size(495, 55);
            this.txtValidationErrors.TabIndex = 15;
            this.txtValidationErrors.TabStop = false;
            // 
            // OptimizerInputWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtValidationErrors);
            this.Controls.Add(this.lblErrors);
            this.Controls.Add(this.rbOptimizerInput);
            this.Name = "OptimizerInputWizard";
            this.Size = new System.Drawing.Size(562, 368);
            this.rbOptimizerInput.ResumeLayout(false);
            this.rbOptimizerInput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
