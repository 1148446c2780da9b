using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter.Properties;
using System.IO;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySubmitter
{
    /// <summary>
    /// Help IDs
    /// </summary>
    public class StudySubmitterHelpIDs
    {
        /// <summary>
        /// Topic id passed to the CHM help file when F1 is pressed in the selector.
        /// </summary>
        public const int STUDY_CREATOR_SELECTOR = 57090;
    }

    /// <summary>
    /// Class implementing the function required for Study Creator Selector dialog
    /// </summary>
    public partial class StudyCreatorSelector : Form
    {
        /// <summary>
        /// Member containing Study Creator info
        /// </summary>
        private StudyCreatorInfo[] m_arrStudyCreators;

        /// <summary>
        /// Member containing the value of environment variable PICARD_HOME.
        /// </summary>
        private string m_PicardHome = null;

        /// <summary>
        /// returns the user selection
        /// </summary>
        public string StudyCreator
        {
            get { return m_StudyCreator; }
        }
        private string m_StudyCreator;

        /// <summary>
        /// returns TRUE is user clicked OK button from this dialog,else FALSE.
        /// </summary>
        public bool OK
        {
            get { return m_bOK; }
        }
        private bool m_bOK;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StudyCreatorSelector()
        {
            InitializeComponent();
            AGTPICSYSSERVICESLib.IUtility objUtility = new AGTPICSYSSERVICESLib.UtilityClass();
            // The home folder is read once here and is later used as the root of the help file
            // path.
            m_PicardHome = objUtility.GetPicardHome();
            if (null != objUtility && System.Runtime.InteropServices.Marshal.IsComObject(objUtility))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(objUtility);
                objUtility = null;
            }
        }

        /// <summary>
        /// Set the study creator info.
        /// </summary>
        /// <param name="studyCreatorsInfo">Array of StudyCreators info</param>
        public void SetStudyCreatorsInfo(StudyCreatorInfo[] studyCreatorsInfo)
        {
            // Must be called before the dialog is shown, because Load enumerates this array.
            m_arrStudyCreators = studyCreatorsInfo;
        }

        /// <summary>
        /// Called when user click OK button to close this dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Text is the selected name, or empty if nothing is selected; callers should check OK
            // before using it.
            m_StudyCreator = lstStudyCreators.Text;
            m_bOK = true;
            Close();
        }

        /// <summary>
        /// Called when user click cancel button to close this dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_bOK = false;
            Close();
        }

        /// <summary>
        /// Called when loading the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StudyCreatorSelector_Load(object sender, EventArgs e)
        {
            // Creators with an empty name are left out of the list, so list positions need not
            // match array positions.
            foreach(StudyCreatorInfo creator in m_arrStudyCreators)
            {
                if (!string.IsNullOrEmpty(creator.m_StudyCreatorName))
                {
                    lstStudyCreators.Items.Add(creator.m_StudyCreatorName);
                }
            }
            if (lstStudyCreators.Items.Count > 0)
            {
                lstStudyCreators.SelectedItem = lstStudyCreators.Items[0];
                // Help text comes from array entry 0, which belongs to the first listed item only
                // when that entry has a name.
                txtHelp.Text = m_arrStudyCreators[0].m_StudyCreatorHelpText;
                btnOK.Enabled = true;
            }
            else
            {
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Called when user double clicks on the study creator list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstStudyCreators_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            m_StudyCreator = lstStudyCreators.Text;
            m_bOK = true;
            Close();
        }

        /// <summary>
        /// Called when the study list selection is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstStudyCreators_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strItem = this.lstStudyCreators.Text;

            // Finds the selected name's array position by counting entries. If no name matches,
            // the loop runs off the end and i-1 is the last entry.
            int i = 0;
            foreach (StudyCreatorInfo creator in m_arrStudyCreators)
            {
                i++;
                if (strItem.Equals(creator.m_StudyCreatorName))
                {
                    break;
                }
            }
            txtHelp.Text = m_arrStudyCreators[i-1].m_StudyCreatorHelpText;
        }

        /// <summary>
        /// Upon F1 bring-up the help dialog.
        /// Else pass the message to base class.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // F1 is handled here and never passed to the base class. Any exception while
                // opening help is swallowed, and the key then goes to the base handler.
                if (keyData == Keys.F1)
                {
                    string strHelpID = StudySubmitterHelpIDs.STUDY_CREATOR_SELECTOR.ToString();
                    // The path is built from the home folder, then "help", then the installed
                    // UI culture name, then acq.chm.
                    string strHelpFile = Path.Combine(m_PicardHome, "help\\");
                    strHelpFile = Path.Combine(strHelpFile, GetLocaleDirectoryName());
                    strHelpFile = Path.Combine(strHelpFile, "acq.chm");

                    if (false == File.Exists(strHelpFile))
                    {
                        MessageBox.Show(Resources.IDS_HELP_FILE_NOT_INSTALLED, Resources.IDS_STUDYMGR_TITLE );
                        return true;
                    }
                    else
                    {
                        Help.ShowHelp(this, strHelpFile, HelpNavigator.TopicId, strHelpID);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Function to return the folder name for help files, based on current locale
        /// </summary>
        /// <returns></returns>
        private string GetLocaleDirectoryName()
        {
            // Returns the culture name, such as "en-US", or an empty string if reading it fails,
            // in which case the locale folder is skipped in the path.
            string strLocaleDir = string.Empty;
            try
            {
                // use locale's Abbreviated country name+language
                strLocaleDir =  System.Globalization.CultureInfo.InstalledUICulture.Name;
            }
            catch {}
            return strLocaleDir;
        }
    }
}
