/*
 * Gives the worklist editor a fixed list of allowed action names through IApplicationContextInfo.
 * The constructor fills a 32-entry array once. AllowedActions hands that array back and
 * ComplianceObject returns null. The remaining interface members throw an exception that carries a
 * resource string.
 */
using System;
using AGTPICAPPPLUGINIFCLib;
using System.Windows.Forms;
using Agilent.MSAcquisition.DAReprocessing.Properties;

namespace Agilent.MSAcquisition.DAReprocessing
{
    public class Context : IApplicationContextInfo
    {
        /// <summary>
        /// Action names in the order the editor receives them; it stays null if initialization
        /// fails before the array is created.
        /// </summary>
        string[] m_strAllowedActions;
        /// <summary>
        /// Serves as both the array length and the number of slots filled, so adding an action
        /// means raising this count and filling the new index.
        /// </summary>
        long m_lActions;

        public Context () 
	    {
            initialize ();
	    }
        
        private void initialize()
        {
            try
            {
                // Indexes 0 to 31 below fill all 32 slots exactly, so no entry is left null after
                // a normal run.
                m_lActions = 32;
                m_strAllowedActions = new string[m_lActions];

                //Defining all the allowed actions for the worklist editor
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

            }
            catch (System.Exception ex)
            {
                // The error is only shown, not rethrown, so the constructor still returns and
                // AllowedActions may give back null or a partly filled array.
                MessageBox.Show (Resources.IDS_STRING_INITCONTEXT + ex.ToString (), Resources.IDS_STRING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        Array IApplicationContextInfo.AllowedActions
        {
            get
            {
                // Returns the same array instance rather than a copy, so anything a caller writes
                // into it changes what later reads see.
                return m_strAllowedActions;
            }
        }

        object IApplicationContextInfo.ComplianceObject
        {
            get
            {
                // No compliance object is supplied; callers receive null.
                return null;
            }
        }

        string IApplicationContextInfo.DisplayName
        {
            get
            {
                // Reading the name fails with an exception instead of returning text.
                throw new Exception (Resources.IDS_STRING_EXCEPTION);
            }
        }

        void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList)
        {
            // Neither ref array is assigned before the throw, so callers keep whatever they passed
            // in.
            throw new Exception(Resources.IDS_STRING_EXCEPTION);
        }

        string IApplicationContextInfo.Name
        {
            get
            {
                throw new Exception(Resources.IDS_STRING_EXCEPTION);
            }
        }

        object IApplicationContextInfo.SupportedPanes
        {
            get
            {
                throw new Exception(Resources.IDS_STRING_EXCEPTION);
            }
        }

    }//public class Context : IApplicationContextInfo

}//namespace Agilent.MSAcquisition.DAReprocessing
