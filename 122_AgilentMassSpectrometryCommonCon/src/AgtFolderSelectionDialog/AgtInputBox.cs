/*
 * A small modal dialog that asks for a new folder name and hands it back through the static
 * InputBox method. The result travels through the static m_DialogResult, which InputBox resets to
 * Cancel before showing the box and reads after ShowDialog returns; the button handlers set it.
 * The OK handler checks the name for emptiness and forbidden characters. When a name is rejected,
 * the user's choice in the message box (stored in the static m_bCloseParent) decides whether the
 * dialog closes as cancelled or stays open for another try.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.Properties;

namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    internal partial class AgtInputBox : Form
    {
        #region Events
        public string InputResponse
        {
            get
            {
                return m_InputResponse;
            }
            set
            {
                m_InputResponse = value;
            }
        }      
        #endregion

        #region Public Methods

        public AgtInputBox()
        {
            InitializeComponent();
            txtFolderName.Focus();
        }

        /// <summary>
        /// appName is used only as the caption of the validation message boxes.
        /// </summary>
        public AgtInputBox(string prompt, string title, string appName)
        {
            InitializeComponent();
            Text = title;
            lblPrompt.Text = prompt;
            m_AppName = appName;
        }

        /// <summary>
        /// ShowDialog's own return value is not used; the caller gets m_DialogResult. folderName is
        /// empty unless OK closed the box with a valid name.
        /// </summary>
        public static DialogResult InputBox(string prompt, string title, string application, out string folderName)
        {
            AgtInputBox box = new AgtInputBox(prompt, title, application);
            m_DialogResult = DialogResult.Cancel;
            box.ShowDialog();       
            folderName = box.InputResponse;
            box.Close();
            return m_DialogResult;
        }

        #endregion

        #region Member Variables
        static DialogResult m_DialogResult;
        /// <summary>
        /// Static, so it is shared by all instances; IsValidFolderName rewrites it on every
        /// rejected name.
        /// </summary>
        static bool m_bCloseParent = false;     // Determine if the folder name dialog has to be closed upon user cancelation
        string m_InputResponse = string.Empty;
        string m_AppName = string.Empty;
        #endregion

        #region Event Handlers
        private void AgtInputBox_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Three outcomes: a valid name closes with OK; an invalid name after Cancel in the message
        /// box closes with Cancel; an invalid name after OK leaves the dialog open for correction.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The name is trimmed before the check and again when stored, so surrounding spaces
            // are never kept and a name of only spaces counts as empty.
            bool bValidName = IsValidFolderName(txtFolderName.Text.Trim());
            if (bValidName == false && m_bCloseParent == true)
            {
                Close();
                m_DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (bValidName)
                {
                    this.InputResponse = txtFolderName.Text.Trim();
                    Close();
                    m_DialogResult = DialogResult.OK;
                }
            }
        }
        /// <summary>
        /// Clears any earlier response, so a cancelled box always yields an empty folder name.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            InputResponse = string.Empty;
            m_DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Rejects an empty name and names containing / \ * : &lt; &gt; or ?; each rejection shows
        /// a message box whose Cancel button sets m_bCloseParent. Any exception is treated as
        /// invalid without closing.
        /// </summary>
        bool IsValidFolderName(string name)
        {
            try
            {
                if (name == "")
                {
                    DialogResult res;
                    res = MessageBox.Show(Resources.IDS_STR_MSG_EMPTYFOLDER_NAME, m_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    if (res == DialogResult.Cancel)
                        m_bCloseParent = true;
                    else
                        m_bCloseParent = false;
                    return false;

                }
                else if (name.Contains(@"/") || name.Contains(@"\") || name.Contains(@"*") || name.Contains(@":") || name.Contains(@"<") || name.Contains(@">") || name.Contains(@"?"))
                {
                    DialogResult ret;
                    ret = MessageBox.Show(Resources.IDS_STR_THENAME_MSG + " '" + name + "' " + Resources.IDS_STR_INVALID_FOLDER_NAME_MSG + Resources.IDS_STR_FOLDER_NAME_ERR, m_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (ret == DialogResult.Cancel)
                        m_bCloseParent = true;
                    else
                        m_bCloseParent = false;
                    return false;
                }
            }
            catch
            {
                m_bCloseParent = false;
                return false;
            }
            return true;
        }

        #endregion
    }
}
