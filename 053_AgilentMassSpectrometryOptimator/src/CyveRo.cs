/*
 * Implements ICyveRo by keeping browser mode, optimator mode, help settings and project flags,
 * then showing a new CompoundsBrowserUI modally on each ImportRecords call. The first import with
 * no help file copies the dialog's help file and ID into the fields; later imports push the stored
 * values into each new dialog. ImportRecords returns the selected record string when the dialog
 * closes with OK and an empty string otherwise. Deleted records are read whatever the dialog
 * result was. Some setters also write to static CompoundsBrowserUI settings, which reach every
 * dialog.
 */
using System;
using System.Windows.Forms;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
	/// <summary>
	/// Wraps the compounds browser dialog behind ICyveRo. Modes and help settings are stored here
	/// and handed to a new dialog on each ImportRecords call.
	/// </summary>
	public class CyveRo : ICyveRo
	{
		private string                    m_helpfile;
		private long                      m_helpID;
		private COMPOUNDS_BROWSER_MODE    m_browserMode; 
		private OPTIMATOR_MODE            m_optimatorMode; 
		private bool                      m_IsOptimizerProjectSaved = true;
		private OPTIMIZER_APPMODE         m_OptimizerAppMode;
		/// <summary>
		/// Reset at the start of each import, so GetDeletedRecords reports only the most recent
		/// dialog.
		/// </summary>
		private string                    m_deletedRecords=string.Empty;

		/// <summary>
		/// Help ID and application mode keep their default values until set.
		/// </summary>
		public CyveRo()
		{
			m_browserMode = COMPOUNDS_BROWSER_MODE.READONLY;
			m_optimatorMode = OPTIMATOR_MODE.ONLINE;
			m_helpfile = "";
		}

        void ICyveRo.SetBrowserMode(COMPOUNDS_BROWSER_MODE browserMode)
        {
            m_browserMode = browserMode;
        }
	
        COMPOUNDS_BROWSER_MODE ICyveRo.GetBrowserMode()
        {
            return m_browserMode;
        }

        void ICyveRo.SetOptimatorMode(OPTIMATOR_MODE optimatorMode)
        {
            m_optimatorMode = optimatorMode;
        }
        
        string ICyveRo.ImportRecords()
        {
            string compIDs = "";

            try
            {
                m_deletedRecords = string.Empty;

                // Modes are passed at construction, so changing them later doesn't affect a dialog
                // already shown.
                CompoundsBrowserUI tallalorTCurveFittingDialog = new CompoundsBrowserUI(
                                                      m_browserMode, m_optimatorMode);
                // An empty stored help file means the dialog's own help settings are adopted and
                // kept for later imports.
                if (String.IsNullOrEmpty(m_helpfile))
                {
                    m_helpfile = tallalorTCurveFittingDialog.HelpFile;
                    m_helpID = tallalorTCurveFittingDialog.HelpId;
                }
                else
                {
                    tallalorTCurveFittingDialog.HelpFile = m_helpfile;
                    tallalorTCurveFittingDialog.HelpId = m_helpID;
                }
                if (DialogResult.OK == tallalorTCurveFittingDialog.ShowDialog())
                {
                    compIDs = tallalorTCurveFittingDialog.GetSelectedRecord();                    
                }
                // Read after the dialog closes, whether it was confirmed or cancelled.
                m_deletedRecords = tallalorTCurveFittingDialog.GetDeletedRecords();

                // Disposed only after the selection and deleted records have been read from it.
                tallalorTCurveFittingDialog.Dispose();
                tallalorTCurveFittingDialog = null;

            }
            catch (Exception ex)
            {
                // Display message box for exception
                MessageBox.Show(ex.Message, Resource.MSG_TITLE_OPTIMATOR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // After an exception compIDs holds whatever it had been given before the failure,
            // which is usually the empty string.
            return compIDs;
        }


		string ICyveRo.GetDeletedRecords()
		{
			return m_deletedRecords;
		}
		
		string ICyveRo.HelpFile
		{
			get { return m_helpfile; }
			set { m_helpfile = value;}
		}

        long ICyveRo.HelpId
        {
            get { return m_helpID; }
            set { m_helpID = value; }
        }

        bool ICyveRo.IsOptimizerProjectSaved
        {
            get
            {
                return m_IsOptimizerProjectSaved;
            }
            set
            {
                m_IsOptimizerProjectSaved = value;
                // Static setting, so it applies to every browser dialog rather than to one
                // instance.
                CompoundsBrowserUI.IsOptimizerProjectSaved = value;
            }
        }


        //To Set the optimizer project type based on the mode (whetrher the optimizer mode is active )
        OPTIMIZER_APPMODE ICyveRo.OptimizerApplicationMode
        {
            get
            {
                return m_OptimizerAppMode;
            }
            set
            {
                m_OptimizerAppMode = value;

                // Only NONE and PEPTIDE write the ProjectType setting; any other mode is stored in
                // the field but writes nothing.
                switch (m_OptimizerAppMode)
                {
                    case OPTIMIZER_APPMODE.NONE:
                        CompoundsBrowserUI.SetConfigDefaultSettingValue("ProjectType", "None");
                        break;

                    case OPTIMIZER_APPMODE.PEPTIDE:
                        CompoundsBrowserUI.SetConfigDefaultSettingValue("ProjectType", "Peptide");
                        break;

                    default:
                        break;
                }
            }
        }

        string ICyveRo.DefaultDatabasePath
        {
             get 
            {
                string defaultdatabasepath;
                // Read from configuration on each get, not cached.
                defaultdatabasepath = CompoundsBrowserUI.GetConfigDefaultSettingValue("DefaultDatabase");
                return defaultdatabasepath;
            }
        }
	}
}
