/*
 * Implements a modal script picker. On Load it reads the supported script extensions from the
 * customer's script configuration, lists matching project files from the acquisition scripts
 * folder, and for the chosen project fills the script list, parameters, help text and a composed
 * display string. Every project change, whether a selection, the browse button or the initial
 * load, goes through UpdateScriptBrowserFields, which sets the shared m_ValidScriptPath flag and
 * three config paths that the script-selection handler reuses later. ScriptInformation must be
 * assigned before the form loads, because loading reads the saved project, script and parameters
 * from it, and OK writes the user's choice back into it. Most private helpers trace failures and
 * rethrow them. The button, combo, text and form handlers show failures through the error-message
 * helper, while the help handler only traces them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo.Properties;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using TallalorVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    internal partial class TallalorVoyScriptDialog : Form
    {
        /// <summary>
        /// String value holds customer home path
        /// </summary>
        private string m_CustomerHome = null;
        /// <summary>
        /// ITallalorVoySystemHelper interface
        /// </summary>
        private ITallalorVoySystemHelper m_SysHelper = null;
        /// <summary>
        /// ITallalorVoyScriptInfo interface
        /// </summary>
        private ITallalorVoyScriptInfo m_ScriptInfo = null;
       /// <summary>
       /// Script path valid or not 
       /// </summary>
       private bool m_ValidScriptPath = false;
       /// <summary>
       /// ScriptConfig Path
       /// </summary>
       private string m_ScriptConfigPath = null;
       /// <summary>
       /// Shared Script ConfigPath
       /// </summary>
       private string  m_SharedScriptConfigFile = null;
       /// <summary>
       /// MS Script Config Path
       /// </summary>
       private string  m_MSScriptConfigFile = null;
       /// <summary>
       /// array of string for all the supported extensions
       /// </summary>
       private string[] m_SupportedExtns = null;

       /// <summary>
       /// Instance of SystemHelper class.
       /// </summary>
       TallalorVoySystemHelper m_SystemHelper = null;
        #region ControlMembers
        /// <summary>
        /// Help ID mappings
        /// </summary>
        private static Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();
        #endregion
        /// <summary>
        /// TallalorVoyScriptDialog constructor
        /// </summary>
        public TallalorVoyScriptDialog()
        {
            // Any failure here is traced and rethrown to whoever constructs the dialog; unlike the
            // event handlers, nothing is shown to the user.
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog()");
                //This call is required by the Windows Form Designer.
                InitializeComponent();
                m_ScriptInfo = null;
                // m_SystemHelper serves only the help lookup (AssignHelpIds and GetAcqHelpFile);
                // the helper used for the customer home is a separate instance created in
                // InitializeScriptBrowser.
                m_SystemHelper = new TallalorVoySystemHelper();
                // The handler is handed to AssignHelpIds together with the form and the XML node;
                // HelpRequestedEventHandler later resolves each control through the map that call
                // returns.
                HelpEventHandler helpMappingRequest = new HelpEventHandler(HelpRequestedEventHandler);
                // Resources.ScriptBrowser is passed as XML markup, not a file path; GetXMLElement
                // returns null on a parse failure or when the node is absent.
                XmlElement rootNode = GetXMLElement(Resources.ScriptBrowser, Resources.IDS_STR_CONTROL_NODE);
                // helpIDMappings is static, so this assignment replaces the map for every instance
                // of the dialog; when rootNode is null the existing map, initially empty, stays in
                // place.
                if (rootNode != null)
                    helpIDMappings = m_SystemHelper.AssignHelpIds(this, rootNode, helpMappingRequest);	//Assign help id mappings to all control of this form
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog()");
            }
        }

        /// <summary>
        /// Property to get and set the ScriptInformation
        /// </summary>
        public ITallalorVoyScriptInfo ScriptInformation
        {
            // Plain pass-through with tracing. The caller must set this before Load, since
            // InitializeScriptBrowser and SelectScriptComboText read ProjectName, ProcedureName
            // and InParameter from it whenever projects or scripts are listed.
            get
            {
                try
                {
                    TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::get_ScriptInformation()");
                    return m_ScriptInfo;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::get_ScriptInformation()");
                }
            }
            // OK writes the chosen script into whatever object is stored here, so the caller reads
            // the result back through this object after the dialog returns.
            set
            {
                try
                {
                    TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::set_ScriptInformation()");
                    m_ScriptInfo = value;
                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::set_ScriptInformation()");
                }
            }
        }

        #region private methods

        /// <summary>
        /// Clear all content on the controls
        /// </summary>
        private void ClearControls()
        {
            // Empties the script list and all text fields but keeps the project list items, so a
            // project can be picked again. Resetting m_ValidScriptPath is left to the caller
            // (butClear_Click does it). Failures are wrapped in an exception carrying
            // IDS_CLEAR_CONTROLS_FAILED.
            try
            {
                TraceMe.Entry(TraceLevels.Verbose, "TallalorVoyScriptDialog::ClearControls()");

                cmbScript.Items.Clear();
                cmbProject.Text = "";
                cmbScript.Text = "";
                // Emptying txtParameters raises its TextChanged handler, which rebuilds or blanks
                // the display string according to m_ValidScriptPath.
                txtParameters.Text = "";
                txtDisplayStrings.Text = "";
                txtFileHelp.Text = "";
                txtScriptHelp.Text = "";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Verbose, "", "Exception:-" + ex.Message);
                throw new Exception(Resources.IDS_CLEAR_CONTROLS_FAILED, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Verbose, "TallalorVoyScriptDialog::ClearControls()");
            }
        }
        /// <summary>
        /// Update the Display string
        /// </summary>
        private void UpdateDisplayString()
        {
            try
            {
                TraceMe.Entry(TraceLevels.Parameter, "TallalorVoyScriptDialog::UpdateDisplayString()");
                // Composes script(parameters){project}. For example, script Acquire, parameters
                // 5,10 and project Run.abc give Acquire(5,10){Run.abc}, and all fields empty give
                // (){}. butOK_Click builds DisplayString with the same pattern, so the two must
                // change together.
                txtDisplayStrings.Text = cmbScript.Text + "(" + txtParameters.Text + "){" + cmbProject.Text + "}";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Parameter, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Parameter, "TallalorVoyScriptDialog::UpdateDisplayString()");
            }
        }


        /// <summary>
        /// Initialize the script browser dialog
        /// </summary>
        private void InitializeScriptBrowser()
        {
            try
            {
                TraceMe.Entry(TraceLevels.Verbose, "TallalorVoyScriptDialog::InitializeScriptBrowser()");
                // A fresh helper is created on every load; FormClosing drops this reference again.
                m_SysHelper = new TallalorVoySystemHelper();
                // m_CustomerHome is the root for the config file, the project folder, the browse
                // dialog's start folder and UpdateScriptBrowserFields, so it must be set before
                // any of those run.
                m_CustomerHome = m_SysHelper.GetCustomerHome();
                // Starts from an empty script list and empty text boxes before the projects are
                // listed.
                ClearControls();


                // get the script project files and add it to project combo box
                string scriptconfigfile = Path.Combine(Path.Combine(m_CustomerHome, "Configuration\\system\\default\\"), "script_config.xml");
                // Only the top level of Scripts\Acq under the customer home is searched for
                // project files; the same folder is the base for ValidateScriptFilepath and the
                // browse dialog.
                string acqscriptdirpath = Path.Combine(m_CustomerHome, "Scripts\\Acq\\");
                
                //Read supported script extension from configuration file.
                TallalorVoyScriptUtility.GetSupportedExtentions(scriptconfigfile, out m_SupportedExtns);
                // With no extensions read, no projects are listed and butBrowse_Click builds no
                // file filter.
                if (null != m_SupportedExtns)
                {
                    // The array is rewritten in place into search patterns, e.g. " abc " becomes
                    // "*.abc"; butBrowse_Click later reuses these patterns for its filter, so they
                    // must not be prefixed again.
                    for (int i = 0; i <= m_SupportedExtns.GetUpperBound(0); i++)
                    {
                        //Add * before extension.
                        m_SupportedExtns[i] = "*." + m_SupportedExtns[i].Trim();
                    }

                    // One search per pattern, appended in extension order. A file matched by two
                    // patterns is listed twice, and a missing folder makes GetFiles throw, which
                    // the Load handler reports.
                    foreach (string extn in m_SupportedExtns)
                    {
                        string[] files = Directory.GetFiles(acqscriptdirpath, extn, System.IO.SearchOption.TopDirectoryOnly);
                        foreach (string file in files)
                        {
                            //Get only file not a complete path.
                            string substring = Path.GetFileName(file);
                            //Add shortname to Project combobox
                            cmbProject.Items.Add(substring);
                        }
                    }
                }
                //added this condition bcoz it check the project in the combo exist or not
                if (0 < cmbProject.Items.Count)
                {
                    // m_ScriptInfo must be non-null here. With no saved project the first file is
                    // selected; otherwise the saved name goes into the editable combo's text even
                    // if it is not in the list, and UpdateScriptBrowserFields then validates it.
                    if (String.IsNullOrEmpty(m_ScriptInfo.ProjectName))
                    {
                        // Changing the index raises cmbProject_SelectedIndexChanged, which already
                        // rebuilds the fields; the explicit UpdateScriptBrowserFields call that
                        // follows also covers cases with no selection change, such as an empty
                        // project list.
                        cmbProject.SelectedIndex = 0;
                    }
                    else
                    {
                        cmbProject.Text = m_ScriptInfo.ProjectName;
                    }
                }
                //updating the cmbscript and displaystring based on cmbproject
                UpdateScriptBrowserFields(cmbProject.Text);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Verbose, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Verbose, "TallalorVoyScriptDialog::InitializeScriptBrowser()");
            }
        }

        /// <summary>
        /// Verify the script info as valid or not
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        private bool IsValidScript(string script)
        {
            // Returns true only when the exact string is already an item of cmbScript.
            // Items.IndexOf compares by Equals, so the match is case-sensitive and the list must
            // be filled before this is called.
            try
            {
                TraceMe.Entry(TraceLevels.Detailed, "TallalorVoyScriptDialog::IsValidScript()");
                bool ret = false;
                int scriptIndex = cmbScript.Items.IndexOf(script);
                if (-1 != scriptIndex)
                {
                    ret = true;
                }
                return ret;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Detailed, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Detailed, "TallalorVoyScriptDialog::IsValidScript()");
            }
        }

        /// <summary>
        /// Fill the script names to scripts combo box
        /// </summary>
        /// <param name="scripts"></param>
        private void FillScriptsCombobox(string[] scripts)
        {
            // Appends without clearing or removing duplicates, so UpdateScriptBrowserFields clears
            // cmbScript first and can call this twice to join the shared and MS lists. Callers
            // skip it when GetScript returns null, since a foreach over null throws.
            try
            {
                TraceMe.Entry(TraceLevels.Parameter, "TallalorVoyScriptDialog::FillScriptsCombobox()");

                foreach (string x in scripts)
                {
                    cmbScript.Items.Add(x);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Parameter, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Parameter, "TallalorVoyScriptDialog::FillScriptsCombobox()");
            }
        }
        /// <summary>
        /// Sets the script combo text
        /// </summary>
        private void SelectScriptComboText()
        {
            // Chooses the initial script from the saved m_ScriptInfo, not from the project now in
            // cmbProject. With no saved script and no saved project, the first script is selected.
            // With no saved script but a saved project, nothing is selected. A saved script
            // without a saved project selects the first script. With both saved, the saved script
            // is selected if listed, otherwise a message names it. A saved script with an empty
            // list blanks script and parameters.
            try
            {
                TraceMe.Entry(TraceLevels.Parameter, "TallalorVoyScriptDialog::SelectScriptComboText()");
                //added this condition bcoz if the filed is empty it will set the first script as default 
                if (String.IsNullOrEmpty(m_ScriptInfo.ProcedureName))
                {
                    //added this condition bcoz it check the scripts in the combo exist or not 
                    if (String.IsNullOrEmpty(m_ScriptInfo.ProjectName) && 0 < cmbScript.Items.Count)
                    {
                        // Selecting index 0 raises cmbScript_SelectedIndexChanged, which clears
                        // the parameters and fills the help boxes for that script.
                        cmbScript.SelectedIndex = 0;
                    }
                }
                else
                {

                    if (0 < cmbScript.Items.Count)
                    {
                        if (string.IsNullOrEmpty(m_ScriptInfo.ProjectName))
                        {
                            cmbScript.SelectedIndex = 0;
                        }
                        else
                        {
                            // Because the stored procedure name is checked, a project whose list
                            // lacks it shows the invalid-name message each time that project is
                            // loaded.
                            if (IsValidScript(m_ScriptInfo.ProcedureName) && !String.IsNullOrEmpty(m_ScriptInfo.ProcedureName))
                            {
                                cmbScript.Text = m_ScriptInfo.ProcedureName;
                            }
                            else
                            {
                                MessageBox.Show(String.Format(Resources.IDS_SCRIPT_NAME_INVALID, m_ScriptInfo.ProcedureName));
                            }
                            // Setting Text on this drop-down list selects the matching item and
                            // raises cmbScript_SelectedIndexChanged, which empties txtParameters.
                            // The saved parameters must therefore be written after the selection,
                            // or the handler would wipe them.
                            txtParameters.Text = m_ScriptInfo.InParameter;
                        }
                    }
                    else
                    {
                        cmbScript.Text = "";
                        txtParameters.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Parameter, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Parameter, "TallalorVoyScriptDialog::SelectScriptComboText()");
            }
        }

        /// <summary>
        /// Update the Script Browser fields with current value
        /// </summary>
        private void UpdateScriptBrowserFields(string cmbProjectText)
        {
            // When ValidateScriptFilepath rejects the text, only the flag is stored and the
            // controls stay as they were; cmbProject_SelectedIndexChanged empties them beforehand.
            // Any failure is wrapped in an exception carrying IDS_UPDATE_CONTROLS_FAILED, which
            // the calling event handler shows.
            try
            {
                TraceMe.Entry(TraceLevels.Verbose, "TallalorVoyScriptDialog::UpdateScriptBrowserFields()");
                string basedir = Path.Combine(m_CustomerHome, "Scripts\\Acq\\");

                // This flag decides whether OK copies the choice or blanks the result, and whether
                // txtParameters_TextChanged rebuilds or blanks the display string.
                m_ValidScriptPath = TallalorVoyScriptUtility.ValidateScriptFilepath(basedir, cmbProjectText);

                if (m_ValidScriptPath)
                {
                    // Takes the part after the last backslash. For example, C:\Data\Run.abc gives
                    // Run.abc, and a bare Run.abc (LastIndexOf -1, plus 1 = 0) stays whole.
                    string substring = cmbProjectText.Substring(cmbProjectText.LastIndexOf("\\") + 1);
                    // The three config paths are kept in fields because
                    // cmbScript_SelectedIndexChanged repeats the same file choice later without
                    // recomputing them.
                    m_ScriptConfigPath = TallalorVoyScriptUtility.GetScriptConfigPath(m_CustomerHome, cmbProjectText, substring);
                    m_SharedScriptConfigFile = TallalorVoyScriptUtility.GetSharedScriptsConfigPath(m_ScriptConfigPath);
                    m_MSScriptConfigFile = TallalorVoyScriptUtility.GetMSScriptsConfigPath(m_ScriptConfigPath);
                    cmbScript.Items.Clear();
                    string fileHelpScriptPath = null;

                    string[] scripts = null;

                    // A project-specific config, when present, is the only script source;
                    // otherwise the shared list is followed by the MS list in the same combo.
                    if (File.Exists(m_ScriptConfigPath))
                    {
                        TallalorVoyScriptUtility.GetScript(m_ScriptConfigPath, out scripts);
                        if (null != scripts)
                        {
                            FillScriptsCombobox(scripts);
                        }
                        // Runs after the list is filled because it selects from and validates
                        // against cmbScript.Items.
                        SelectScriptComboText();
                        fileHelpScriptPath = m_ScriptConfigPath;

                    }
                    else
                    {
                            TallalorVoyScriptUtility.GetScript(m_SharedScriptConfigFile, out scripts);
                            if (null != scripts)
                            {
                                FillScriptsCombobox(scripts);
                            }
                            scripts = null;
                            TallalorVoyScriptUtility.GetScript(m_MSScriptConfigFile, out scripts);
                            if (null != scripts)
                            {
                                FillScriptsCombobox(scripts);
                            }
                            SelectScriptComboText();
                        // The help source follows the selected script: the shared config if the
                        // script is listed there, the MS config otherwise.
                        if (TallalorVoyScriptUtility.IsSharedScript(m_SharedScriptConfigFile, cmbScript.Text))
                        {
                            fileHelpScriptPath = m_SharedScriptConfigFile;
                        }
                        else
                        {
                            fileHelpScriptPath = m_MSScriptConfigFile;
                        }
                    }
                    // Rebuilt after the selection so it reflects the script, parameters and
                    // project now shown, including when no script could be selected.
                    UpdateDisplayString();
                    string sFileHelp = null, sScriptHelp = null;
                    // Help is fetched for whatever cmbScript.Text ends up being after
                    // SelectScriptComboText. The file chosen above must match the one
                    // cmbScript_SelectedIndexChanged picks for the same script.
                    TallalorVoyScriptUtility.GetScriptFileHelpAndScriptHelp(fileHelpScriptPath, cmbScript.Text, out sFileHelp, out sScriptHelp);
                    txtFileHelp.Text = sFileHelp;
                    txtScriptHelp.Text = sScriptHelp;

                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Verbose, "", "Exception:-" + ex.Message);
                throw new Exception(Resources.IDS_UPDATE_CONTROLS_FAILED, ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Verbose, "TallalorVoyScriptDialog::UpdateScriptBrowserFields()");
            }
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Before opening the form, initialize the script browser fields
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TallalorVoyScriptDialog_Load(object sender, EventArgs e)
        {
            // Runs before the form is shown. A failure while reading the config or listing files
            // is shown to the user, and the dialog still opens with whatever was filled.
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog_Load()");
                InitializeScriptBrowser();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);

            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog_Load()");
            }
        }

        /// <summary>
        /// Clear the script browser fields on clear button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butClear_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::butClear_Click()");
                ClearControls();
                // Resetting the flag makes a following OK blank every ScriptInformation field and
                // stops parameter edits from rebuilding the display string, until a valid project
                // is chosen again.
                m_ValidScriptPath = false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::butClear_Click()");
            }
        }

        /// <summary>
        /// Update parameters value on OK button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butOK_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::butOK_Click()");
                // Both branches end with DialogResult.OK; the flag only decides whether the
                // visible choice is copied or every field is blanked. EngineName and ModuleName
                // are blanked in both cases.
                if (m_ValidScriptPath)
                {
                    // Same pattern as UpdateDisplayString, rebuilt from the controls rather than
                    // read from txtDisplayStrings.
                    m_ScriptInfo.DisplayString = cmbScript.Text + "(" + txtParameters.Text + "){" + cmbProject.Text + "}";
                    m_ScriptInfo.EngineName = "";
                    m_ScriptInfo.InParameter = txtParameters.Text;
                    m_ScriptInfo.ModuleName = "";
                    m_ScriptInfo.ProcedureName = cmbScript.Text;
                    m_ScriptInfo.ProjectName = cmbProject.Text;
                    // Setting DialogResult on a form shown with ShowDialog ends that call with OK.
                    this.DialogResult = DialogResult.OK;
                    this.Hide();
                }
                else
                {
                    m_ScriptInfo.DisplayString = "";
                    m_ScriptInfo.EngineName = "";
                    m_ScriptInfo.InParameter = "";
                    m_ScriptInfo.ModuleName = "";
                    m_ScriptInfo.ProcedureName = "";
                    m_ScriptInfo.ProjectName = "";
                    this.DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);

            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::butOK_Click()");
            }
        }

        /// <summary>
        /// Show OpenFileDialog to choose a script file of a supported extension
        /// and update the controls on file selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::butBrowse_Click()");

                // Builds one filter pair per pattern; for example, patterns *.abc and *.xyz give
                // (*.abc)|*.abc|(*.xyz)|*.xyz. The index i walks the same elements as filter.
                string filterext = null;
                if (null != m_SupportedExtns)
                {
                    int i = 0;
                    foreach (string filter in m_SupportedExtns)
                    {
                        // A separator goes before every pair except the first, which is detected
                        // by the string still being empty.
                        if (!string.IsNullOrEmpty(filterext))
                        {
                            filterext += "|";
                        }

                        filterext += "(" + m_SupportedExtns[i] + ")" + "|" + m_SupportedExtns[i];
                        i++;
                    }
                }

                // Starts in the Scripts\Acq folder under m_CustomerHome, so
                // InitializeScriptBrowser must have set it. Cancelling leaves loadFullPath null
                // and changes nothing.
                OpenFileDialog open = new OpenFileDialog();
                open.Title = Resources.IDS_OPEN_SCRIPT_FILE;
                open.Filter = filterext;
                open.FilterIndex = 0;
                open.InitialDirectory = Path.Combine(m_CustomerHome, "Scripts\\Acq\\");
                open.Multiselect = false;
                DialogResult result = open.ShowDialog();
                string loadFullPath = null;
                if (DialogResult.OK == result)
                {
                    loadFullPath = open.FileName;

                }
                if (null != loadFullPath)
                {
                    // The chosen full path goes into the editable combo's text, not its item list,
                    // and is then validated and loaded explicitly.
                    cmbProject.Text = loadFullPath;
                    UpdateScriptBrowserFields(cmbProject.Text);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::butBrowse_Click()");
            }
        }

        /// <summary>
        /// when project changed, update the display string
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::cmbProject_SelectedIndexChanged()");

                // Script-related controls are emptied first because UpdateScriptBrowserFields
                // leaves them untouched for a path it rejects; cmbProject.Text already holds the
                // new selection.
                cmbScript.Items.Clear();
                cmbScript.Text = "";
                txtParameters.Text = "";
                txtDisplayStrings.Text = "";
                txtFileHelp.Text = "";
                txtScriptHelp.Text = "";
                UpdateScriptBrowserFields(cmbProject.Text);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::cmbProject_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Update the display string and Script help on selection change in script combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbScript_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::cmbScript_SelectedIndexChanged()");
                // With no project text, only the display string is blanked and the help boxes keep
                // their content.
                if (false == String.IsNullOrEmpty(cmbProject.Text))
                {
                    // Clearing the parameters on every script change raises
                    // txtParameters_TextChanged. SelectScriptComboText restores saved parameters
                    // after its selection has triggered this handler.
                    txtParameters.Text = "";//Clear the text box
                    UpdateDisplayString();
                    string sScriptDescription = null, sScriptHelpTopic = null;
                    string sScriptPath = null;
                    // Same three-way source choice as UpdateScriptBrowserFields, using the paths
                    // it stored: the project config if it exists, else the shared config if the
                    // script is listed there, else the MS config.
                    if (File.Exists(m_ScriptConfigPath))
                    {
                        sScriptPath = m_ScriptConfigPath;
                    }
                    else if (TallalorVoyScriptUtility.IsSharedScript(m_SharedScriptConfigFile, cmbScript.Text))
                    {
                        sScriptPath = m_SharedScriptConfigFile;
                    }
                    else
                    {
                        sScriptPath = m_MSScriptConfigFile;
                    }

                    // The description goes to the File Help box and the help topic to the Script
                    // Help box.
                    TallalorVoyScriptUtility.GetScriptFileHelpAndScriptHelp(sScriptPath, cmbScript.Text, out sScriptDescription, out sScriptHelpTopic);
                    txtFileHelp.Text = sScriptDescription;
                    txtScriptHelp.Text = sScriptHelpTopic;
                }
                else
                    txtDisplayStrings.Text = "";
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::cmbScript_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Update the Display string as soon parameters text is updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtParameters_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::txtParameters_TextChanged()");
                // Fires on typing and on every programmatic change to txtParameters, including the
                // clears made by other handlers.
                if (m_ValidScriptPath)
                {
                    UpdateDisplayString();
                }
                else
                {
                    txtDisplayStrings.Text = "";
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::txtParameters_TextChanged()");
            }
        }


        /// <summary>
        /// Assign the reference to null before closing the dialog to avoid forever working issue.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void TallalorVoyScriptDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                TraceMe.Entry(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog_FormClosing()");
                // Only m_SysHelper is dropped; m_SystemHelper and the static help map remain.
                // Closing through OK or Cancel both pass through here.
                if (null != m_SysHelper)
                {
                    m_SysHelper = null;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "", "Exception:-" + ex.Message);
                TallalorVoyDisplayErrorMessage.Show(ex);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Basic, "TallalorVoyScriptDialog::TallalorVoyScriptDialog_FormClosing()");
            }
        }

        /// <summary>
        /// Help requset event handler for this form.
        /// </summary>
        /// <param name="sender">object of calling entity</param>
        /// <param name="e">HelpEventArgs</param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            // Marks the request handled after showing either the mapped topic or the unavailable
            // message. Exceptions are only traced, leaving Handled unset. A sender that is not a
            // Control becomes a null key, which makes TryGetValue throw and lands in that path.
            TraceMe.Entry(TraceLevels.Functions, "TallalorVoyScriptDialog::HelpRequestedEventHandler");

            try
            {
                string sHelpID = null;
                // An unmapped control and an empty mapped ID both show the same unavailable
                // message.
                if (helpIDMappings.TryGetValue((sender as Control), out sHelpID) && (false == String.IsNullOrEmpty(sHelpID)))
                {
                    // The help file path comes from m_SystemHelper, and the mapped ID is passed as
                    // a topic string with HelpNavigator.TopicId.
                    if (File.Exists(m_SystemHelper.GetAcqHelpFile()))
                    {
                        Help.ShowHelp(sender as Control, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, sHelpID);
                    }
                    else
                    {
                        MessageBox.Show(this, Resources.IDS_STR_HELP_UNAVAILABLE, Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(this, Resources.IDS_STR_HELP_UNAVAILABLE, Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                e.Handled = true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "Exception:TallalorVoyScriptDialog::HelpRequestedEventHandler", exp.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Functions, "Exit:TallalorVoyScriptDialog::HelpRequestedEventHandler");
            }
        }
        #endregion
        /// <summary>
        /// Loads XML and returns XMLElement of Node specified by xPath
        /// </summary>
        /// <param name="HelpXMLPath">HelpXml as string</param>
        /// <param name="xPath">Node to be selected</param>
        /// <returns>Returns Node</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            // Parses the string argument as XML markup and returns the first node matching xPath
            // when it is an element. It returns null when parsing fails, no node matches, or the
            // match is not an element. Errors are traced and not rethrown, so the constructor then
            // skips help mapping.
            TraceMe.Entry(TraceLevels.Functions, "TallalorVoyScriptDialog::GetXMLElement");
            XmlElement rootNode = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the markup are not
                // fetched during parsing.
                doc.XmlResolver = null;
                doc.LoadXml(HelpXMLPath);

                if (doc != null)
                    rootNode = doc.SelectSingleNode(xPath) as XmlElement;

            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceLevels.Basic, "Exception:TallalorVoyScriptDialog::GetXMLElement", exp.Message);
            }
            finally
            {
                TraceMe.Exit(TraceLevels.Functions, "Exit:TallalorVoyScriptDialog::GetXMLElement");
            }

            return rootNode;
        }
    }
}
