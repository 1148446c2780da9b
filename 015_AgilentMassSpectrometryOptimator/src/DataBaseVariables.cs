/*
 * Gathers as string constants the names of optimizer database fields and a few fixed values stored
 * in them, so readers and writers use one spelling. Being const, the values are copied into each
 * calling assembly at compile time, and a change takes effect there only after it is rebuilt.
 */
namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Column names and values of the optimizer database (its schemas under Databases/Optimizer) that the
    /// executor (part 055) reads and writes by name.
    /// </summary>
    public static class DataBaseVariables
    {
        /// <summary>
        /// The separator character, kept with the names so every user splits and joins on the same
        /// one.
        /// </summary>
        public const string PIPE = "|";

        /// <summary>
        /// Each value must match a field name in the database schema exactly, since fields are
        /// matched by this text.
        /// </summary>
        public const string PROJECT_NAME = "ProjectName";
        public const string PROJECT_METHOD_ID = "ProjectMethodID";
        public const string METHOD_NAME = "MethodName";
        public const string METHOD_LIST = "MethodList";
        public const string COMPOUND_ID = "CompoundID";
        public const string COMPOUND_NAME = "CompoundName";
        public const string COMPOUND_LIST = "CompoundList";
        public const string ADDUCT_LIST = "AdductList";
        public const string CHARGE_STATE = "ChargeState";
        public const string SELECTED_CHARGE_STATE = "SelectedChargeState";
        public const string SAMPLE_INTRO_METHOD = "SampleIntroductionMethod";
        public const string MULTICOMPOUND_MRM_CHECKED = "MultiCompoundMRMChecked";
        public const string INSTRUMENT_STANDBY_CHECKED = "InstrumentStandByChecked";
        public const string TRANSITIONS_FOR_METHOD_CREATION = "TransitionsForMethodCreation";
        public const string MIN_LOW_MASS = "MinLowMass";
        public const string MIN_LOW_MASS_IN_PERCENTAGE = "MinLowMassInPercentage";
        public const string MIN_LOW_MASS_CUT_OFF_CHECKED = "MinLowMassCutOffChecked";
        public const string FRAGMENTOR_FROM = "FragmentorFrom";
        public const string FRAGMENTOR_TO = "FragmentorTo";
        public const string FRAGMENTOR_FINE_STEP = "FragmentorFineStep";
        public const string FIXED_FRAGMENTOR = "FixedFragmentor";
        public const string FIXED_FRAGMENTOR_CHECKED = "FixedFragmentorChecked";
        public const string CE_FROM = "CEFrom";
        public const string CE_TO = "CETo";
        public const string CE_SLOPE = "CESlope";
        public const string CE_INTERCEPT = "CEIntercept";
        public const string CE_FORMULA_CHECKED = "CEFormulaChecked";

        /// <summary>
        /// Names of the transition fields of a compound.
        /// </summary>
        public const string PRECUR_ION = "PrecursorIon";
        public const string PROD_ION = "ProductIon";
        public const string FRAGM = "Fragmentor";
        public const string COLL_ENERGY = "CollisionEnergy";
        public const string ABD = "Abundance";
        public const string DWELL_TIME = "DwellTime";

        /// <summary>
        /// Adduct fields; Polarity holds one of the two values that follow.
        /// </summary>
        public const string ADDUCT_ID = "AdductId";
        public const string ADDUCT_NAME = "AdductName";
        public const string ADDUCT_MASS = "AdductMass";
        public const string POLARITY = "Polarity";
        /// <summary>
        /// These are stored values, not field names, so text in the database is compared against
        /// them.
        /// </summary>
        public const string POLARITY_POSITIVE = "Positive";
        public const string POLARITY_NEGATIVE = "Negative";

        /// <summary>
        /// Exclusion fields; EType holds one of the two values below.
        /// </summary>
        public const string EXCLUSION_ID = "ExclusionID";
        public const string EXCLUSION_NAME = "ExclusionName";
        public const string EXCLUSION_MASS = "ExclusionMass";
        public const string EXCLUSION_THRESHOLD_ABUNDANCE = "ExclusionThresholdAbundance";
        public const string ETYPE = "EType";
        public const string ETYPE_PRECURSOR_IONABD = "PrecursorIonAbd";
        public const string ETYPE_PRODUCT_IONABD = "ProductIonAbd";
    }
}
