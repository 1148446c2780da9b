/*
 * Holds upper-case table keys and the operator strings used when building filter text. Eight of
 * the table values are the literals DataViewerObject switches on, and TABLE_COMPOUNDSUMMARYRESULTS
 * has no counterpart in OptimatorGlobals.
 */
namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// global class that contains the constant declarations used
    /// </summary>
    internal class Globals
    {
        public const string TABLE_PROJECT = "PROJECT";
        public const string TABLE_COMPOUND = "COMPOUND";
        public const string TABLE_COMPOUNDRESULT = "COMPOUNDRESULT";
        public const string TABLE_MSRESULTS = "MSRESULTS";
        public const string TABLE_MSMSRESULTS = "MSMSRESULTS";
        public const string TABLE_EXCLUSION = "EXCLUSION";
        public const string TABLE_ADDUCTS = "ADDUCTS";
        public const string TABLE_PROJECTCOMPOUND = "PROJECTCOMPOUND";
        public const string TABLE_MSFRAGMENTOR = "MSFRAGMENTOR";
        public const string TABLE_MSMSCOLLISIONENERGY = "MSMSCOLLISIONENERGY";
        public const string TABLE_METHOD = "METHOD";
        public const string TABLE_COMPOUNDSUMMARYRESULTS = "TABLE_COMPOUNDSUMMARYRESULTS";

        /// <summary>
        /// Each operator has a space on both sides, so it can be concatenated directly:
        /// "CompoundID" + OPER_EQUAL + "5" gives "CompoundID = 5".
        /// </summary>
        public const string OPER_EQUAL = " = ";
        public const string OPER_GREATERTHAN = " > ";
        public const string OPER_GREATERTHAN_EQUAL = " >= ";
        public const string OPER_IN = " IN ";
        public const string OPER_LESSTHAN = " < ";
        public const string OPER_LESSTHAN_EQUAL = " <= ";
        public const string OPER_NOT_EQUAL = " <> ";
        public const string OPER_BETWEEN = " BETWEEN ";
        public const string OPER_LIKE = " LIKE ";
        public const string OPER_AND = " AND ";
        public const string OPER_OR = " OR ";
    }
}
