/*
 * A modal dialog that lets the user either pick a stored layout for one context or save the
 * current window layout under a new or existing file name. The constructor uses the mode to set
 * captions and combo style, fills the combo from the context manager's layout file list,
 * preselects the passed name and wires F1 help from an XML resource. On confirm, btnSave_Click
 * copies the combo text into SelectedLayout. In Load mode it only records the context's current
 * layout in the console settings. In Save mode it checks the name, writes the layout into the
 * context folder and records the new name with both managers. When the combo loses focus in Save
 * mode, its text gets a .lyt extension added.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio
{
    public class Layout : Form
    {
        /// <summary>
        /// Static, so it is shared by every Layout instance: each constructor that finds the dialog
        /// help node replaces it with the map returned by AssignHelpIds, and the F1 handler looks
        /// topics up in it by control.
        /// </summary>
        static Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();
        private TallalorVoySystemHelper m_systemHelper;
        private AgtMassHunterAcquisition.Classes.ConsoleSettingsManager m_consoleSettingsMgr;
        private AgtMassHunterAcquisition.Classes.ContextManager m_contextManager;
        /// <summary>
        /// Set once in the constructor; it decides whether btnSave_Click loads or saves, and
        /// whether the combo text is extended with .lyt on validation.
        /// </summary>
        private LayoutDlgMode   m_lytDlgMode;
        private string          m_contextName;
        private LayoutManager   m_appLayout;
        /// <summary>
        /// Set only in btnSave_Click from the raw combo text, so it stays null if the dialog is
        /// cancelled before any click.
        /// </summary>
        private string          m_SelectedLayout;
        private System.ComponentModel.IContainer components = null;
        private Button          btnSave;
        private Button          btnCancel;
        private ComboBox        cbLayout;
        private Label           lblLayout;
        public string SelectedLayout
        {
            get { return m_SelectedLayout; }
        }

        internal Layout(string contextName, string layoutName, AgtMassHunterAcquisition.Classes.ContextManager contextMgr, AgtMassHunterAcquisition.Classes.ConsoleSettingsManager settingsMgr, LayoutDlgMode lytDlgMode, LayoutManager layoutManager)
        {
            InitializeComponent();
            m_systemHelper = new TallalorVoySystemHelper();
            m_consoleSettingsMgr = settingsMgr;
            m_contextManager = contextMgr;
            m_lytDlgMode = lytDlgMode;
            m_contextName = contextName;
            m_appLayout = layoutManager;
            // True only in Load mode; it is passed as the second argument of GetLayoutFiles.
            bool bQueryLayoutFolderOnly = false;

            switch(lytDlgMode)
            {
                case LayoutDlgMode.Load:
                    this.Text = Properties.Resources.IDS_STR_MODE_LOAD_CAPTION;
                    lblLayout.Text = Properties.Resources.IDS_STR_MODE_LOAD_TEXT;
                    btnSave.Text = Properties.Resources.IDS_STR_MODE_LOAD;
                    // DropDownList allows no typing, so Load can only choose one of the listed
                    // files.
                    cbLayout.DropDownStyle = ComboBoxStyle.DropDownList;
                    bQueryLayoutFolderOnly = true;
                    break;

                case LayoutDlgMode.Save:
                    this.Text = Properties.Resources.IDS_STR_MODE_SAVE_CAPTION;
                    lblLayout.Text = Properties.Resources.IDS_STR_MODE_SAVE_TEXT;
                    btnSave.Text = Properties.Resources.IDS_STR_MODE_SAVE;
                    // DropDown lets the user type a name that is not in the list.
                    cbLayout.DropDownStyle = ComboBoxStyle.DropDown;
                    // CheckLayoutFileName rejects any name containing "(sys)", so the marker is
                    // removed from the offered default; "Default(sys).lyt" becomes "Default.lyt".
                    layoutName = layoutName.Replace("(sys)","");
                    break;
            }

            List<string> lstLayoutName = contextMgr.GetLayoutFiles(contextName, bQueryLayoutFolderOnly);
            foreach (string layout in lstLayoutName)
            {
                cbLayout.Items.Add(layout);
            }
            // If the name does not exactly match a listed entry, no entry is selected.
            cbLayout.SelectedItem = layoutName;

            // This sets up the documentation
            {
                HelpEventHandler m_helpEventHandler;
                m_helpEventHandler = new HelpEventHandler(HelpRequestedEventHandler);
                // The Console resource is parsed as XML text and the dialog node is looked up by
                // XPath; when the node is missing, the static help map keeps whatever an earlier
                // instance stored.
                XmlElement dialogXML = GetXMLElement(Properties.Resources.Console, Properties.Resources.IDS_STR_DIALOGLAYOUT_NODE);
                if (dialogXML != null)
                    helpIDMappings = m_systemHelper.AssignHelpIds(this, dialogXML, m_helpEventHandler);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string strFunctionName = "Layout::btnSave_Click";

            TraceMe.Entry((int)traceFileAndLvl.UIInterfaceDetail_TL1, strFunctionName);
            try
            {
                m_SelectedLayout = cbLayout.Text;
                // Builds <customer home>\Contexts\<context>; for example, home C:\Home and context
                // Ctx give C:\Home\Contexts\Ctx.
                string targetLayoutFolder = Path.Combine(m_systemHelper.GetCustomerHome(), Path.Combine("Contexts", m_contextName)).Trim();

                if (LayoutDlgMode.Load == m_lytDlgMode)
                {
                    // Load mode reads no file here: it stores the context manager's
                    // CurrentContextLayout, not the combo text, and the caller reads the choice
                    // from SelectedLayout.
                    m_consoleSettingsMgr.AddOrUpdateContextLayout(m_contextName, m_contextManager.CurrentContextLayout);
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                // The file name is trimmed, while SelectedLayout keeps the untrimmed text.
                string selectedLayoutFileName = cbLayout.Text.Trim();
                // If user has entered an invalid layout file name, we prompt and return,
                // allowing him to enter the file name again. (we do not terminate the dialog)
                bool validFileName = CheckLayoutFileName(selectedLayoutFileName);
                // Returning without setting DialogResult keeps the dialog open for another
                // attempt.
                if (validFileName == false)
                {
                    MessageBox.Show(Properties.Resources.IDS_ENTER_CORRECT_FILE_NAME, Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // CreateDirectory also creates any missing parent folders, such as Contexts
                // itself.
                if (false == Directory.Exists(targetLayoutFolder))
                    Directory.CreateDirectory(targetLayoutFolder);
                // A name that is not yet on disk is saved straight away, without a prompt.
                if (false == File.Exists(Path.Combine(targetLayoutFolder, selectedLayoutFileName)))
                {
                    m_appLayout.SaveLayout(Path.Combine(targetLayoutFolder, selectedLayoutFileName)); // Always save the layout in the context folder
                    
                    // Update View menu item with new layout file name on after exit from Dialog
                    m_contextManager.CurrentContextLayout = selectedLayoutFileName;
                    m_consoleSettingsMgr.AddOrUpdateContextLayout(m_contextName, selectedLayoutFileName);

                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // The name already exists, so the user is asked to overwrite it; answering No
                    // leaves the dialog open.
                    string strErrorMessage = String.Format(ObvoVio.Properties.Resources.IDS_STR_LAYOUTFILEPRESENT, selectedLayoutFileName);
                    if (MessageBox.Show(strErrorMessage, ObvoVio.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // The old file is deleted first, so SaveLayout writes to a path that is
                        // not yet there.
                        File.Delete(Path.Combine(targetLayoutFolder, selectedLayoutFileName));
                        m_appLayout.SaveLayout(Path.Combine(targetLayoutFolder, selectedLayoutFileName));

                        // Update View menu item with new layout file name on after exit from Dialog
                        m_contextManager.CurrentContextLayout = selectedLayoutFileName;
                        m_consoleSettingsMgr.AddOrUpdateContextLayout(m_contextName, selectedLayoutFileName);

                        DialogResult = DialogResult.OK;
                        Close();
                    }       
                }
            }
            catch (Exception exp)
            {
                // The full exception is logged and then rethrown unchanged; the finally block
                // still logs the exit.
                TraceMe.TracePrint((int)traceFileAndLvl.UIInterfaceDetail_TL1, strFunctionName, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)traceFileAndLvl.UIInterfaceDetail_TL1, strFunctionName);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives btnCancel DialogResult.Cancel; here any exception is logged
            // and swallowed rather than rethrown.
            TraceMe.Entry((int)traceFileAndLvl.UIEvents_TL3, "Layout :: btnCancel_Click()");
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint((int)traceFileAndLvl.UIEvents_TL3, "", "Exception :- " + exp.Message.ToString());
            }
            finally
            {
                TraceMe.Exit((int)traceFileAndLvl.UIEvents_TL3, "Layout :: btnCancel_Click()");
            }
        }

        private void cbLayout_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only Save mode needs this, because in Load mode the list style already forces an
            // existing name.
            if (m_lytDlgMode == LayoutDlgMode.Save)
            {
                // Excecute only if we are saving (in a combobox we can type any name)
                string extn = Path.GetExtension(cbLayout.Text.Trim());
                // Check for extn. If not available append extn.
                if (!extn.Equals(".lyt", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(cbLayout.Text.Trim()) && !cbLayout.Text.Trim().StartsWith("."))
                {
                    cbLayout.Text = cbLayout.Text + ".lyt";
                }
            }
        }

        /// <summary>
        /// Checks valid file name
        /// </summary>
        private bool CheckLayoutFileName(string layoutName)
        {
            string functionName = "Layout::CheckLayoutFileName";
            Regex r = null;

            TraceMe.Entry((int)traceFileAndLvl.UIEvents_TL3, functionName);
            try
            {
                // Rejects "." and "\\" and any name that is empty or starts with a dot, such as
                // ".lyt".
                if (layoutName == "." || layoutName == "\\" || layoutName.IndexOf('.', 0) == 0 || string.IsNullOrEmpty(layoutName))
                {
                    return false;
                }

                // The whole string must consist of characters other than \ / : * ? < > | " and the
                // single quote; for example, "Run:1.lyt" fails.
                String pattern = @"^[^\\/:*?<>|""']*$";
                r = new Regex(pattern);
                if (r.IsMatch(layoutName.Trim()) == false) return false;
                // "(sys)" is reserved, so a typed name with that marker is refused.
                if (layoutName.Contains("(sys)")) return false;

                return true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint((int)traceFileAndLvl.UIEvents_TL3, functionName, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit((int)traceFileAndLvl.UIEvents_TL3, functionName);
                r = null;
            }
        }

        /// <summary>
        /// Event handler for F1 press.
        /// Used to show help for the controls for the layout dialog.
        /// </summary>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            TraceMe.Entry((int)traceFileAndLvl.UIData_TL4, "Layout::HelpRequestedEventHandler");
            try
            {
                string topicId;
                // Help is shown only when the control has a non-empty topic ID and the help file
                // returned by GetAcqHelpFile exists; in every other case a message says help is
                // unavailable.
                if (helpIDMappings.TryGetValue(sender as Control, out topicId) 
                    && !string.IsNullOrEmpty(topicId) 
                    && File.Exists(m_systemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, m_systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, topicId);
                }
                else
                {
                    MessageBox.Show(this, ObvoVio.Properties.Resources.IDS_STR_HELP_UNAVAILABLE, ObvoVio.Properties.Resources.IDS_LAYOUT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Marking the event handled stops the F1 request from going on to parent controls.
                e.Handled = true;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint((int)traceFileAndLvl.UIDataDetail_TL1, "Exception:Layout::HelpRequestedEventHandler", exp.Message);
            }
            finally
            {
                TraceMe.Exit((int)traceFileAndLvl.UIData_TL4, "Exit:Layout::HelpRequestedEventHandler");
            }
        }

        /// <summary>
        /// Get XML element
        /// </summary>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            TraceMe.Entry((int)traceFileAndLvl.UIData_TL4, "Layout::GetXMLElement");
            XmlDocument document;
            XmlElement xmlElement = null;
            try
            {
                document = new XmlDocument();
                // LoadXml parses its argument as XML text, so HelpXMLPath must hold document
                // content rather than a file path.
                document.LoadXml(HelpXMLPath);
                // Gives null when no node matches or when the match is not an element.
                xmlElement = document.SelectSingleNode(xPath) as XmlElement;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint((int)traceFileAndLvl.UIDataDetail_TL1, "Exception:Layout::GetXMLElement", exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)traceFileAndLvl.UIData_TL4, "Exit:Layout::GetXMLElement");
            }
            return xmlElement;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter fire btnSave_Click, and CancelButton makes Escape use
        /// btnCancel; the controls take their text and placement from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Layout));
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.cbLayout = new ComboBox();
            this.lblLayout = new Label();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // cbLayout
            // 
            resources.ApplyResources(this.cbLayout, "cbLayout");
            this.cbLayout.FormattingEnabled = true;
            this.cbLayout.Name = "cbLayout";
            this.cbLayout.Validating += new System.ComponentModel.CancelEventHandler(this.cbLayout_Validating);
            // 
            // lblLayout
            // 
            resources.ApplyResources(this.lblLayout, "lblLayout");
            this.lblLayout.FlatStyle = FlatStyle.System;
            this.lblLayout.Name = "lblLayout";
            // 
            // Layout
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblLayout);
            this.Controls.Add(this.cbLayout);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Layout";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
