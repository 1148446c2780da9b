/*
 * Hosts a TallalorFileDlgUC inside a form and exposes it to COM clients through IBrilaVia,
 * forwarding almost every property straight to that control. The control is created in the
 * constructor, but Initialize must run before the dialog is shown: it checks that AppPlugIn is
 * set, picks the title for the mode, puts the control in pnlMain and fixes the minimum size.
 * IBrilaVia.ShowDialog turns the form's result into a bool. The handlers re-raise the control's
 * selection and save notifications through this form's internal events, and Escape and F1 are
 * caught at form level because KeyPreview is on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;

namespace Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog
{
    [ComVisible(true)]
    [Guid("2FB5537C-C6C6-46cf-82E8-45A98299B93E")]
    [ProgId("BrilaVia.1")]
    public partial class TallalorDialog : Form, IBrilaVia
    {
        // Fields
        private string m_HelpFileName = string.Empty;
        /// <summary>
        /// Created once in the constructor and reused. Every forwarded property reads or writes it,
        /// so it is never null once construction finishes.
        /// </summary>
        private TallalorFileDlgUC m_FileDlg = null;
        /// <summary>
        /// A private copy made by the selection handler. SelectedFilePaths does not read this
        /// field; it asks the control.
        /// </summary>
        private string[] SelectedFileNames;

        public TallalorDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources.IDS_STR_MODE_OPEN_DATA;
            this.m_FileDlg = new TallalorFileDlgUC();
            // Gives the control a reference back to the form that hosts it.
            this.m_FileDlg.DialogOwner = this;
            this.FormClosing += new FormClosingEventHandler(this.QualOpenDlgForm_FormClosing);
        }

        #region Events
        private void FileDlg_FileSelectionChanged(object sender, FileSelectEventArgs fse)
        {
            // When FileFullName is null, the previous selection is kept, but the event below is
            // still raised.
            if (fse.FileFullName != null)
            {
                // A new array is allocated and filled, so later writes to the event's array do not
                // change the stored names.
                this.SelectedFileNames = new string[fse.FileFullName.Length];
                fse.FileFullName.CopyTo(this.SelectedFileNames, 0);
            }
            // Null when nothing has subscribed; raising without this check would throw.
            if (this.OnSelectionChange != null)
            {
                this.OnSelectionChange(sender, fse);
            }
        }

        private void FileDlg_OnSaveClick(object sender, FileSelectEventArgs fse)
        {
            if (this.OnSave != null)
            {
                this.OnSave(sender, fse);
            }
        }

        private void QualOpenDlgForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        #region Public properties
        public DialogMode OpenOrSave
        {
            get { return this.m_FileDlg.OpenOrSave; }
            set { this.m_FileDlg.OpenOrSave = value; }
        }

        public bool ShowSampleInformation
        {
            // Write-only, matching IBrilaVia; the value is only forwarded to the file control.
            set { this.m_FileDlg.ShowSampleInformation = value; }
        }

        public IFileFilter AppPlugIn
        {
            get { return this.m_FileDlg.AppPlugIn; }
            set { this.m_FileDlg.AppPlugIn = value; }
        }

        #endregion

        #region Methods


        #region Interface Implementation

        /// <summary>
        /// Initialize the file selection dialog
        /// </summary>
        /// <param name="dlgMode"><see cref="DialogMode"/>dialog mode</param>
        public void Initialize(DialogMode dlgMode)
        {
            try
            {
                // validate
                if (this.AppPlugIn == null)
                {
                    // AppPlugIn reads m_FileDlg.AppPlugIn, so callers must assign the plug-in
                    // before calling Initialize.
                    throw new FileSelectionDialogException(Resources.AppPluginObjectNotSet);
                }
                switch (dlgMode)
                {
                    case DialogMode.Open:
                        // A null or empty DialogTitle falls back to the resource title. For
                        // example, an empty title in Save mode gives Resources.TitleSaveFile.
                        this.Text = string.IsNullOrEmpty(this.DialogTitle)
                                        ? Resources.TitleOpenFile
                                        : this.DialogTitle;
                        break;
                    case DialogMode.Save:
                        this.Text = string.IsNullOrEmpty(this.DialogTitle)
                                        ? Resources.TitleSaveFile
                                        : this.DialogTitle;
                        break;
                    default:
                        // Catches default(DialogMode), which is 0, and any other value cast into
                        // the enum.
                        throw new ArgumentException("DialogMode '" + dlgMode.ToString() + "' not supported.", "dlgMode");
                }

                // Initialize file dialog control
                this.pnlMain.Controls.Clear();
                // The Clear above also removes statusStrip, so after any Initialize call the file
                // control is the panel's only child.
                this.pnlMain.Controls.Add(m_FileDlg);
                m_FileDlg.Initialize(dlgMode, this);
                m_FileDlg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // The size is taken after the control is added and initialized, so the current
                // size becomes the smallest the user can resize to.
                this.MinimumSize = this.Size;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Show the file selection dialog box
        /// </summary>
        /// <returns></returns>
        bool IBrilaVia.ShowDialog()
        {
            bool dialogResult = false;
            // Calls Form.ShowDialog, not this explicit interface method, because the interface
            // member is reachable only through an IBrilaVia reference.
            DialogResult result = this.ShowDialog();

            // Cancel and every other result map to false.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                dialogResult = true;
            }
            return dialogResult;
        }
        #endregion

        #region Dialog member functions/properties
        public bool AllowMultiSelect
        {
            get { return this.m_FileDlg.AllowMultiSelect; }
            set { this.m_FileDlg.AllowMultiSelect = value; }
        }

        public string InitialDirectory
        {
            get { return this.m_FileDlg.InitialDirectory; }
            set { this.m_FileDlg.InitialDirectory = value; }
        }

        public string DialogTitle
        {
            get { return this.m_FileDlg.DialogTitle; }
            set { this.m_FileDlg.DialogTitle = value; }
        }

        public string HelpFile
        {
            get { return this.m_FileDlg.HelpFile; }
            set { this.m_FileDlg.HelpFile = value; }
        }

        public string HelpId
        {
            get { return this.m_FileDlg.HelpId; }
            set { this.m_FileDlg.HelpId = value; }
        }

        public string[] SelectedFilePaths
        {
            // Read-only; the value comes from the control, not from SelectedFileNames.
            get { return this.m_FileDlg.SelectedFilePaths; }
        }
        #endregion

        #endregion

        private void TallalorDlgForm_KeyDown(object sender, KeyEventArgs e)
        {
            // close dialog
            if (e.KeyCode == Keys.Escape)
            {
                // DialogResult is set before Close so that ShowDialog returns Cancel and the
                // interface call yields false.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.KeyCode == Keys.F1)
            {
                // open help
                this.m_FileDlg.ShowHelp();
            }
        }

        /// <summary>
        /// Internal, so COM clients cannot see these events. They are raised with the sender passed
        /// to the handlers.
        /// </summary>
        internal event TallalorFileDirListViewUC.FileSelectedEventHandler OnSave;
        internal event TallalorFileDirListViewUC.FileSelectedEventHandler OnSelectionChange;
    }
}
