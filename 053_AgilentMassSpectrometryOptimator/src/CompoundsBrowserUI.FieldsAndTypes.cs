using System.ComponentModel;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Agilent.MassSpectrometry.DataAnalysis;
using System.Xml;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    /// <summary>
    /// Main class for displaying the compounds browser.
    /// </summary>
    internal partial class CompoundsBrowserUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so the loaded configuration document is shared by every instance of the form.
        /// </summary>
        static XmlDocument m_xmlDocConfigFile = null;    // to save the configuration to be restored next time
        private static bool m_IsOptimizerProjectSaved = true;
		// Database: we don't support multiple database for the time being.
        private struct OptimizerDataBase
        {
            public string DatabasePath;
            public bool ReadOnly;
        }

        private enum GRIDTABLE
        {
            NONE,
            COMPOUND_TABLE,
            SUMMARY_TABLE,
            IMPORTLIST_TABLE
        }
        //last action performed on database (copy records, paste records, cut records)
        private enum GRIDOPERATION
        {
            NONE,
            COPYROWS,
            COPYCELLS,
            CUTROWS,
            CUTCELLS,
            PASTE
        }
        //to store last Grid operation: what operation is performed & on what table (compound/ summary /importlist )
        private struct GRIDLASTOPERATION
        {
            public GRIDTABLE m_gridTableName;
            public GRIDOPERATION m_gridOperationPerformed;
            public BAND m_gridBand;
            /// <summary>
            /// Returns the record to the no-operation state, with band NONE rather than BAND_0,
            /// which is the enum's default value.
            /// </summary>
            public void ResetToDefault()
            {
                m_gridTableName = GRIDTABLE.NONE;
                m_gridOperationPerformed = GRIDOPERATION.NONE;
                m_gridBand = BAND.NONE;
            }
            /// <summary>
            /// set Operation details
            /// </summary>
            /// <param name="gridTable"></param>
            /// <param name="gridOperation"></param>
            public void SetOperation(GRIDTABLE gridTable, GRIDOPERATION gridOperation, BAND gridBand)
            {
                m_gridTableName = gridTable;
                m_gridOperationPerformed = gridOperation;
                m_gridBand = gridBand;
            }

            /// <summary>
            /// GridTable last used.
            /// </summary>
            public GRIDTABLE GridTable
            {
                get { return m_gridTableName; }
            }
            /// <summary>
            /// operation Performed
            /// </summary>
            public GRIDOPERATION GridOperationPerformed
            {
                get { return m_gridOperationPerformed; }
            }

            public BAND GridBand
            {
                get { return m_gridBand; }
            }
        }

        /// <summary>
        /// NONE is declared last, so it is 4 and not 0; a default-initialised BAND is BAND_0, not
        /// NONE.
        /// </summary>
        private enum BAND
		{
			BAND_0,
			BAND_1,
			BAND_2,
			BAND_3,
			NONE
        }

		private enum GRID_LASTOPERATION
		{
			NONE,
			COPYROWS,
			COPYCELLS,
			CUTROWS,
			CUTCELLS,
			PASTE
        }

		/// <summary>
		/// Each member is a distinct bit, so several failed fields can be ORed into one byte.
		/// </summary>
		private enum VALIDATION_COMPOUNDROW: byte
		{
			COMPOUND_NAME = 0x01,
			GROUP_NAME = 0x02,
			FORMULA = 0x04,
			NOMINAL_MASS = 0x08,
            VIAL_NUMBER = 0x10,
            /// <summary>
            /// ALL is 0x1F, the OR of the five field bits; a new field needs its own unused bit and
            /// must also be added here.
            /// </summary>
            ALL = (COMPOUND_NAME | GROUP_NAME | FORMULA | NOMINAL_MASS | VIAL_NUMBER)
        }

        private enum CONTEXT_MENU_ITEMS
        {
            NONE,
            OPEN_DATABASE,
            SAVE_DATABASE,
            SAVEAS_DATABASE,
            SET_DEFAULT_DATABASE,
            ADD_ROW,
            ADD_CHILDROW,
            DELETE,
            DELETE_ROW,
            CLEAR_RESULT,
            ADD_NEW_METHOD,
            COPY,
            CUT,
            PASTE,
            FILL,
            FILLDOWN,
            FILLCOLUMN,
            TOGGLE_ROW_EXPANSION,
            SELECT_ALL,
            SHOW_HIDE_COLS,
            HIGH_RESOLUTION_IONS
        }

        /// <summary>
        /// Direction of the header mapping.
        /// </summary>
        private enum HEADERMAPPING
        {
            KEY_TO_VALUE,
            VALUE_TO_KEY
        }
    }
}
