/*
 * Collects the compounds browser's shared settings: registry subkeys, relative file and folder
 * paths, grid colours, mass limits and precisions, help IDs, configuration XML element names,
 * regex patterns, shortcut keys and grid column keys. It also provides helpers to check a chemical
 * formula and to compute its monoisotopic mass through MSCalculator. The two GetPolarity overloads
 * convert between IonPolarity and the same three words, so text written by one can be read back by
 * the other. Several values are static fields rather than const, so a change at run time affects
 * every later caller, including the rounding in CalculateMass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    /// <summary>
    /// Class which holds the global constants
    /// </summary>
    static class Globals
    {
        /// <summary>
        /// Registry subkey paths that name no hive, so the code that opens them chooses the root
        /// key.
        /// </summary>
        public const string REGKEY_OPTIMIZER = "SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq";
        public const string AGTPIC_CUST_HOME_REGISTRY_SUBKEY = @"SOFTWARE\Agilent\MassHunter";
        /// <summary>
        /// These paths carry no drive or leading separator, so Path.Combine with a base folder
        /// appends them instead of replacing the base.
        /// </summary>
        public const string OPTIMATOR_CONFIG_FILE_PATH = "Configuration\\Optimizer\\OptCompoundBrowserConfig.xml";
        public const string COMPOUNDSBROWSER_SCHEMA = "Schemas\\QQQ\\Optimizer\\CompoundsBrowser.xsd";
        public const string OPTIMATOR_HELP_FILE_PATH = "Help\\EN-US\\Optimizer.chm";

        //mapping File
        public const string MAPPINGFILE = "Configuration\\Optimizer\\OptMapping.csv";

        /// <summary>
        /// DATABASE_SCHEMA_PATH and AGTOPT_XML_DATABASE_FOLDER hold the same relative folder.
        /// </summary>
        public const string DATABASE_SCHEMA_PATH = @"Databases\Optimizer";
        public const string DATABASE_PATH = @"Databases";

        public const string AGTOPT_CUSTOMER_HOME = @"CustomerHome";

        //database Folder location under customer home.
        public const string AGTOPT_XML_DATABASE_FOLDER = @"Databases\Optimizer";

        /// <summary>
        /// Static, not readonly, so these colours can be reassigned at run time; COLOR_ERROR is a
        /// light red from RGB 255,192,192.
        /// </summary>
        public static Color COLOR_ERROR = Color.FromArgb(255,192,192);
        public static Color COLOR_ALTERNATEROW_COLOR1 = Color.LightYellow;
        public static Color COLOR_ALTERNATEROW_COLOR2 = Color.LightBlue;

        /// <summary>
        /// Result of checking one record; VALID_RECORD comes first, so it is the enum's default
        /// value 0.
        /// </summary>
        public enum RECORD_VALIDATION
        {
            VALID_RECORD,
            INVALID_RECORD,
            DUPLICATE_RECORD,
            INVALID_FIELD
        }

        /// <summary>
        /// MAX_MASS equals int.MaxValue (2147483647). MASS_DECIMALPRECISION sets the rounding in
        /// CalculateMass, and the two ion precisions give 1 or 4 decimal places.
        /// </summary>
        public static double MIN_MASS = 0;
        public static double MAX_MASS = 2147483647;
        public static int MASS_DECIMALPRECISION = 2;
        public static int ION_DECIMALPRECISION_OFF = 1;
        public static int ION_DECIMALPRECISION_ON = 4;

        public const long COMPOUNDBROWSER_HELP_ID = 56912;
        public const long COMPOUNDBROWSER_SEARCHFILTERTAB_HELP_ID = 56920;
        public const long COMPOUNDBROWSER_IMPORTLISTTAB_HELP_ID = 56921;

        public const string SEARCHFILTERTAB_KEY = "SearchFilter";
        public const string IMPORTLISTTAB_KEY = "ImportList";

        public const string OPTIMIZER_EXE_NAME = "OptimatorUI";

        //config file parameters.
        public const string XMLNODE_CONFIG_ROOT = "configuration";
        /// <summary>
        /// Element names in the configuration XML under the "configuration" root; changing a value
        /// means files written with the old name no longer match it.
        /// </summary>
        public const string XMLNODE_CONFIG_GRIDCOLUMNS = "GridColumns";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SHOW = "ShowGridColumns";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SHOW_SUMMARYVIEW = "ShowGridColumnsSummaryView";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SHOW_IMPORTLIST = "ShowGridColumnsImportList";
		public const string XMLNODE_CONFIG_GRIDSEARCHCOLUMN ="GridSearchColumn";
        public const string XMLNODE_CONFIG_MERGECELLSINCOLUMNS = "MergeCellsInColumns";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SEQUENCE = "ColumnSequence";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SEQUENCE_SUMMARYVIEW = "ColumnSequenceSummaryView";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_SEQUENCE_IMPORTLIST = "ColumnSequenceImportList";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_FILLMENU_COMPOUNDTABLE = "ColumnsForFillMenuCompoundTable";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_FILLMENU_SUMMARYTABLE = "SummaryTableColumnsForFillMenu";
        public const string XMLNODE_CONFIG_GRIDCOLUMNS_IMPORT = "ImportGridColumns";
        public const string XMLNODE_CONFIG_MASSDECIMALPRECISION = "MassDecimalPrecision";
        public const string XMLNODE_CONFIG_COMPSWITHPRECPRODIONS = "CompsWithPrecProdIons";
        public const string XMLNODE_CONFIG_PROJECTNAME = "ProjectName";
        public const string XMLNODE_CONFIG_METHODNAME = "MethodName";
        public const string XMLNODE_CONFIG_GROUPNAME = "GroupName";
        public const string XMLNODE_CONFIG_MODEL = "InstrumentModel";
        public const string XMLNODE_CONFIG_POLARITY = "Polarity";
        public const string XMLNODE_CONFIG_COMPOUNDNAME = "CompoundName";
        public const string XMLNODE_CONFIG_FORMULA = "Formula";
        public const string XMLNODE_CONFIG_DATEFROM = "DateFrom";
        public const string XMLNODE_CONFIG_DATETO = "DateTo";
        public const string XMLNODE_CONFIG_FILTEROFF = "FilterOff";
        public const string XMLNODE_CONFIG_SEARCHTEXT = "SearchText";
        public const string XMLNODE_CONFIG_MATCH_ENTIRE_WORD = "MatchEntireWord";
        public const string XMLNODE_CONFIG_SELECTED_SEARCH_COLS= "SelectedSearchColumns";
        public const string XMLNODE_CONFIG_SHOWALLRECORDS = "ShowAllRecords";
        public const string XMLNODE_CONFIG_SHOWRESULT = "ShowResult";
        public const string XMLNODE_CONFIG_PROJECTTYPE = "ProjectType";
        public const string XMLNODE_CONFIG_DEFAULT_DATABASE = "DefaultDatabase";
        public const string XMLNODE_CONFIG_HIGH_RESOLUTION_IONS = "IsHighResolutionIonOn";
        public const string DEFAULT_PROJECTNAME = "DefaultProject";
        public const string TEXT_READONLY = "ReadOnly";
        /// <summary>
        /// Requires digits with an optional fraction, so "12.5" and "7" match while ".5", "12." and
        /// "-1" do not.
        /// </summary>
        public const string REGEXP_NUMERIC_REAL_UNSIGNED = "^\\d+(\\.\\d+)?$";
        public const string REGEXP_NUMERIC_OR_ALPHANUMERIC = "((^\\d+(\\.\\d+)?)|(^[A-za-z]\\w*))$";
        public const string REGEXP_ALPHANUMERIC = "^\\w*$";
        /// <summary>
        /// The outer group may repeat zero times, so an empty string matches as well as "a1_b"; a
        /// leading digit or underscore fails.
        /// </summary>
        public const string REGEXP_ALPHANUMERIC_STARTALPHA = "^([a-zA-Z][\\w]*)*$";
        /// <summary>
        /// Allows only word characters and spaces, and an empty string matches.
        /// </summary>
        public const string REGEXP_ALPHANUMERIC_SPACE = "^[\\w ]*$";
        /// <summary>
        /// Each shortcut combines a key code with the Control modifier using bitwise OR, so it must
        /// be compared against KeyData, which includes modifiers, not KeyCode.
        /// </summary>
        public const Keys KEY_COPY = Keys.C | Keys.Control;
        public const Keys KEY_CUT = Keys.X | Keys.Control;
        public const Keys KEY_PASTE = Keys.V | Keys.Control;
        public const Keys KEY_EDIT = Keys.F2;
        public static string SCHEMA_COMPOUNDINFO = "CompoundInfo";
        public const Keys KEY_SELECTALLRECORDS = Keys.A | Keys.Control;
        public const Keys KEY_TOGGLE_ROW_EXPANSION = Keys.W | Keys.Control;
        /// <summary>
        /// Column keys for the grid's row selector, summary-view selectors, row ID and database
        /// record columns.
        /// </summary>
        public const string GRID_FIST_COLUMN_KEY= "RowSelector";
        public const string GRID_SUMMARUVIEW_METHODROW_SELECTOR = "MethodRowSelector"; 
        public const string GRID_SUMMARUVIEW_PRODUCTIONROW_SELECTOR = "ProdIonRowSelector"; 
        public const string GRID_SUMMARUVIEW_PRIMARYMRM_SELECTOR = "IsPrimaryMRM"; 
        public const string GRID_SUMMARUVIEW_TRIGGERMRM_SELECTOR = "IsTriggerMRM"; 
        public const string GRID_FIST_COLUMN_CAPTION = "";
        public const string GRID_ROWID_COLUMN_KEY = "RowID";
        public const string GRID_ROWID_COLUMN_CAPTION = "RowID";
        public const string GRID_DATABASE_RECORD = "DataBaseRecord";

        /// <summary>
        /// Declared as float, so when compared with double masses it widens to about 0.100000001
        /// rather than exactly 0.1.
        /// </summary>
        public const float MAX_MASS_DIFFERENCE_TOBEALLOWED = 0.1f;
        public const long MAX_PRECURSORIONROWS = 1; // maximum precursor ion rows allowed
        public const long MAX_PRODUCTIONROWS = 4; // maximum production ion rows allowed

        ///<summary>
        ///maximum number of search filters allowed
        ///</summary>
        public const int MAX_FILTERS = 888;
        public const string SEPARATOR_MULTIPLEVALUES = ";"; // separator for multiple values

        /// <summary>
		/// To validate formula
		/// </summary>
		/// <param name="formula">formula</param>
		/// <returns>true if valid formula</returns>
		public static bool ValidateFormula(string formula)
		{
			// Null, empty and whitespace-only input such as "  " are rejected before MSCalculator
			// is called.
			if(formula == null || formula.Trim() == string.Empty)
            {                
				return false;
            }//end of if(formula == null)...

            try
            {
                // Any exception from MSCalculator is turned into false, so callers only ever get a
                // bool.
                return MSCalculator.FormulaIsValid(formula);
            }
            catch (Exception)
            {
                return false;
            }
		}//end of ValidateFormula

		/// <summary>
		/// Gets the mass of Formula
		/// </summary>
		/// <param name="formula">formula</param>
		/// <returns>mass of formula</returns>
		public static double CalculateMass(string formula)
		{
            try
            {
                // A null formula makes Trim throw, and the catch below turns that into 0.
                formula = formula.Trim();
                // This check runs after trimming, so whitespace-only input also gives 0.
                if (string.IsNullOrEmpty(formula) || (!MSCalculator.FormulaIsValid(formula)))
                {
                    return 0;
                }

                double dblMass = MSCalculator.CalculateMonoisotopicMass(formula);
                // A negative mass is clamped to 0, so 0 means invalid, empty or negative and
                // callers cannot tell these apart.
                if (dblMass < 0)
                {
                    return 0;
                }

                // Rounds to MASS_DECIMALPRECISION places (2 unless changed), so 180.06339 becomes
                // 180.06; Math.Round uses round-half-to-even by default.
                dblMass = Math.Round(dblMass, Globals.MASS_DECIMALPRECISION);
                return dblMass;
            }
            catch (Exception)
            {
                return 0;
            }
		}//end of CalculateMass

        /// <summary>
        /// Maps the three known polarities to text that GetPolarity(string) accepts back; any other
        /// enum value throws.
        /// </summary>
        public static string GetPolarity(IonPolarity polarity)
        {
            if (polarity == IonPolarity.Positive)
            {
                return "Positive";
            }
            if (polarity == IonPolarity.Negative)
            {
                return "Negative";
            }
            if (polarity == IonPolarity.Both)
            {
                return "Both";
            }
            throw new System.Exception("Invalid polarity.");
        }

        public static IonPolarity GetPolarity(string polarity)
        {
            // Matching is exact and case-sensitive, so "positive", " Positive" or null all reach
            // the exception.
            if (polarity == "Positive")
            {
                return IonPolarity.Positive;
            }
            if (polarity == "Negative")
            {
                return IonPolarity.Negative;
            }

            if (polarity == "Both")
            {
                return IonPolarity.Both;
            }
            
            throw new System.Exception("Invalid Polarity value");
        }
    }
}
