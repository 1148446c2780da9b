/*
 * Holds the table and column names of the Optimator data store as compile-time string constants,
 * grouped by table, so data-access code refers to each name through one symbol instead of
 * repeating the literal. Nothing here runs. Each value is the exact text that lookups use, so
 * changing a value changes which table or column every user of that constant addresses. Several
 * constants in different groups hold identical text, such as "CompoundID", "ProjectMethodID" and
 * "Abundance", because the same column name appears in more than one table.
 */
namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// Constants used across dataaccess manager
    /// </summary>
    internal class OptimatorGlobals
    {
        #region Database Table Names
        /// <summary>
        /// Project table
        /// </summary>
        public const string TABLE_PROJECT = "Project";
        /// <summary>
        /// Compound table
        /// </summary>
        public const string TABLE_COMPOUND = "Compound";
        /// <summary>
        /// Compound result
        /// </summary>
        public const string TABLE_COMPOUNDRESULT = "CompoundResult";
        /// <summary>
        /// MS result
        /// </summary>
        public const string TABLE_MSRESULTS = "MSResult";
        /// <summary>
        /// MS Fragmentor table
        /// </summary>
        public const string TABLE_MSFRAGMENTOR = "MSFragmentor";
        /// <summary>
        /// MSMS result
        /// </summary>
        public const string TABLE_MSMSRESULTS = "MSMSResult";
        /// <summary>
        /// MSMS collision energy
        /// </summary>
        public const string TABLE_MSMSCOLLISIONENERGY = "MSMSCollisionEnergy";
        /// <summary>
        /// Exclusion
        /// </summary>
        public const string TABLE_EXCLUSION = "Exclusion";
        /// <summary>
        /// Adducts
        /// </summary>
        public const string TABLE_ADDUCTS = "Adduct";
        /// <summary>
        /// Project compounds
        /// </summary>
        public const string TABLE_PROJECTCOMPOUND = "ProjectCompound";
        /// <summary>
        /// Methods
        /// </summary>
        public const string TABLE_METHOD = "Method";
        #endregion
        #region Project Columns

        /// <summary>
        /// Column names for the Project table. The ProjectName text is repeated by
        /// PROJCOMP_PROJNAME_COL in the ProjectCompound group.
        /// </summary>
        public const string PROJ_PROJNAME_COL = "ProjectName";
        public const string PROJ_PROJTYPE_COL = "ProjectType";
        /// <summary>
        /// FragmentorFrom, FragmentorTo and FragmentorStep are the same text as
        /// METHOD_FRAGFROM_COL, METHOD_FRAGTO_COL and METHOD_FRAGSTEP_COL, so the Project and
        /// Method tables use identical names for the fragmentor range.
        /// </summary>
        public const string PROJ_FRAGFROM_COL = "FragmentorFrom";
        public const string PROJ_FRAGTO_COL = "FragmentorTo";
        public const string PROJ_FRAGSTEP_COL = "FragmentorStep";
        public const string PROJ_FRAGFINESTEP_COL = "FragmentorFineStep";
        /// <summary>
        /// Each setting with a companion constant ending in _CHECKED_COL keeps its checked flag in
        /// a separate column, so the value and its flag are read and written through two different
        /// names.
        /// </summary>
        public const string PROJ_FRAGFINESTEP_CHECKED_COL = "FragmentorFineStepChecked";
        public const string PROJ_FIXEDFRAGMENTOR_COL = "FixedFragmentor";
        public const string PROJ_FIXEDFRAGMENTOR_CHECKED_COL = "FixedFragmentorChecked";
        public const string PROJ_FIXEDFRAGMENTOR_OVERWRITE_CHECKED_COL = "FixedFragmentorOverwriteChecked";
        /// <summary>
        /// CEFrom, CETo and CEStep are the same text as the METHOD_CE constants of the Method
        /// group.
        /// </summary>
        public const string PROJ_CEFROM_COL = "CEFrom";
        public const string PROJ_CETO_COL = "CETo";
        public const string PROJ_CESTEP_COL = "CEStep"; 
        
        public const string PROJ_CEFINESTEP_COL = "CEFineStep";
        public const string PROJ_CEFINESTEP_CHECKED_COL = "CEFineStepChecked";
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";
        public const string PROJ_CESLOPE_COL = "CESlope";
        public const string PROJ_CEINTERCEPT_COL = "CEIntercept";
        public const string PROJ_OPTDWELLTIME_COL = "OptDwellTime";
        public const string PROJ_PEAKWIDTH_COL = "PeakWidth";
        public const string PROJ_MINDATAPOINTS = "MinDataPoints";
        public const string PROJ_CYCLETIME_COL = "CycleTime";
        public const string PROJ_MAXDWELLTIME_COL = "MaxDwellTime";
        public const string PROJ_COMPOUNDLIST_COL = "CompoundList";
        public const string PROJ_COMPOUNDLIST_SELECTED_COL = "SelectedCompoundList";
        public const string PROJ_CHARGESTATE_COL = "ChargeState";
        public const string PROJ_SELECTEDCHARGESTATE_COL = "SelectedChargeState";
        public const string PROJ_ADDUCTLIST_COL = "AdductList";
        public const string PROJ_EXCLUSTIONLIST_COL = "Exclusionlist";
        /// <summary>
        /// DateOptimized and InstrumentID also appear, with the same text, among the CompoundResult
        /// columns.
        /// </summary>
        public const string PROJ_DATEOPTIMIZED_COL = "DateOptimized";
        public const string PROJ_INSTRUMENTID_COL = "InstrumentID";
        public const string PROJ_METHODLIST_COL = "MethodList";
        public const string PROJ_DATAFILEPATH_COL = "DatafilePath";
        public const string PROJ_OUTPUTPATH_COL = "OutputFilesPath";

        /// <summary>
        /// MinLowMass and MinLowMassInPercentage are two separate columns, and the related flag is
        /// the separate MinLowMassCutOffChecked column further down.
        /// </summary>
        public const string PROJ_MINLOWMASS_COL = "MinLowMass";
        public const string PROJ_MINLOWMASSPERCENT_COL = "MinLowMassInPercentage"; 

        public const string PROJ_IGNOREADDUCTPRIORITY_COL = "IgnoreAdductPriority";
        public const string PROJ_SAMPLE_INTRODUCTION_METHOD_COL = "SampleIntroductionMethod";
        public const string PROJ_MULTICOMPOUNDRUN_COL = "MultiCompoundMRMChecked";
        public const string PROJ_RUNMRMOPTION_COL = "RunMRMOption";
        public const string PROJ_LOWMASSCUTOFF_CHECKED_COL = "MinLowMassCutOffChecked";
        public const string PROJ_INSTRUMENT_STANDBY_COL = "InstrumentStandByChecked";

        public const string PROJ_TRANS_TOBE_STORED = "TransitionsTobeStored";
        public const string PROJ_TRANS_FOR_METHODCREATION = "TransitionsForMethodCreation";

        /// <summary>
        /// FixedCellAcceleratorVoltage is a different column name from both cell accelerator
        /// voltage columns of the MSMSResult group.
        /// </summary>
        public const string PROJ_FIXEDCELLACCELV_COL   = "FixedCellAcceleratorVoltage"; 

        #endregion
        #region Compound Columns
        /// <summary>
        /// The CompoundID text here is shared with the CompoundResult, MSResult, MSFragmentor,
        /// MSMSResult, MSMSCollisionEnergy and ProjectCompound groups.
        /// </summary>
        public const string COMP_COMPID_COL = "CompoundID";
        public const string COMP_COMPNAME_COL = "CompoundName";
        public const string COMP_FORMULA_COL = "Formula";
        public const string COMP_NOMINALMASS_COL = "NominalMass";
        public const string COMP_GROUPNAME_COL = "GroupName";
        public const string COMP_MOLECULARWEIGHT_COL = "MolecularWeight";
        public const string COMP_CASNUMBER_COL = "CASNumber";
        public const string COMP_CHEMICALCLASS_COL = "ChemicalClass";
        public const string COMP_SYNONYM_COL = "Synonym";
        public const string COMP_USERDEFINEDLIST_COL = "UserDefinedList";
        /// <summary>
        /// The constant name says comments, but the column text it carries is "UserNote", and that
        /// text is what lookups use.
        /// </summary>
        public const string COMP_COMMENTS_COL = "UserNote";

        #region Personal Compound Columns
        public const string COMP_TRADENAME_COL = "TradeName";
        public const string COMP_OTHERNAMES_COL = "OtherNames";
        public const string COMP_REFERENCE_COL = "Reference";
        public const string COMP_CHEMSPIDER_COL = "ChemSpider";
        #endregion
        #region C3 Compound Columns
        /// <summary>
        /// Unlike every other name in this class, these two values contain a space. Keep this in
        /// mind wherever a name is spliced into text without quoting.
        /// </summary>
        public const string COMP_IUPACNAME_COL = "IUPAC Name";
        public const string COMP_AGILENTID_COL = "Agilent ID";
        #endregion
        #endregion
        #region CompoundResult Columns

        /// <summary>
        /// Each result group starts with the same CompoundID and ProjectMethodID pair.
        /// ProjectMethodID is the same text as METHOD_METHODID_COL.
        /// </summary>
        public const string COMPRESULT_COMPID_COL = "CompoundID";
        public const string COMPRESULT_METHODID_COL = "ProjectMethodID";
        public const string COMPRESULT_FLAGGED_COL = "Flagged";
        public const string COMPRESULT_FLAGID_COL = "FlagID";
        public const string COMPRESULT_DATEOPTIMIZED_COL = "DateOptimized";
        public const string COMPRESULT_INSTRUMENTID_COL = "InstrumentID";
        public const string COMPRESULT_INSTRUMENTMODEL_COL = "InstrumentModel";
        public const string COMPRESULT_RETTIME_COL = "RetentionTime";
        public const string COMPRESULT_RTWINDOW_COL = "RTWindow";
        public const string COMPRESULT_AMOUNT_COL = "Amount";
        public const string COMPRESULT_REGMETHOD_COL = "RegMethod";

        #endregion
        #region MSResult Columns

        /// <summary>
        /// PrecursorIonCharge and IonSpecies are the only MSResult columns that the MSFragmentor
        /// group does not repeat.
        /// </summary>
        public const string MSRESULT_COMPID_COL = "CompoundID";
        public const string MSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSRESULT_ABUNDANCE_COL = "Abundance";
        public const string MSRESULT_FRAGMENTOR_COL = "Fragmentor";
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";
        
        public const string MSRESULT_IONSPECIES_COL = "IonSpecies";


        #endregion
        #region MSFragmentor Columns
        /// <summary>
        /// Every column here has the same text as its counterpart in the MSResult group:
        /// CompoundID, ProjectMethodID, PrecursorIon, Fragmentor and Abundance.
        /// </summary>
        public const string MSFRAGMENTOR_COMPID_COL = "CompoundID";
        public const string MSFRAGMENTOR_METHODID_COL = "ProjectMethodID";
        public const string MSFRAGMENTOR_PRECURSORION_COL = "PrecursorIon";
        public const string MSFRAGMENTOR_FRAGMENTOR_COL = "Fragmentor";
        public const string MSFRAGMENTOR_ABUNDANCE_COL = "Abundance";

        #endregion

        #region MSMSResult Columns
        /// <summary>
        /// MSMSResult adds ProductIon and CollisionEnergy to the key texts shared with the other
        /// result groups.
        /// </summary>
        public const string MSMSRESULT_COMPID_COL = "CompoundID";
        public const string MSMSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSRESULT_PRODUCTION_COL = "ProductIon";
        public const string MSMSRESULT_CE_COL = "CollisionEnergy";
        public const string MSMSRESULT_ABUNDANCE_COL = "Abundance";
        /// <summary>
        /// "CellAcceleratorVoltage" here and "CellAccVoltage" in MSMSRESULT_CELLACCEVOL_COL are
        /// distinct strings, so using one constant in place of the other addresses a different
        /// column.
        /// </summary>
        public const string MSMSRESULT_CELLACCELV_COL = "CellAcceleratorVoltage";
        public const string MSMSRESULT_ISPRIMARYMRM_COL = "IsPrimaryMRM";
        public const string MSMSRESULT_ISTRIGGERMRM_COL = "IsTriggerMRM";
        public const string MSMSRESULT_PRIMARYMRMTHRESH_COL = "PrimaryMRMThreshold";
        public const string MSMSRESULT_TRIGGERENTRANCEDELAYTIME_COL = "TriggerEntranceDelayTime";
        public const string MSMSRESULT_TRIGGERDELAYTIME_COL = "TriggerDelayTime";
        public const string MSMSRESULT_TRIGGERWINDOW_COL = "TriggerWindow";
        public const string MSMSRESULT_TRIGGERMRMTHRESHOLD_COL = "TriggerMRMThreshold";
        public const string MSMSRESULT_CELLACCEVOL_COL = "CellAccVoltage";
        public const string MSMSRESULT_RESPONSEFACTOR_COL = "ResponseFactor";
        public const string MSMSRESULT_PRODIONCHARGE_COL = "ProductIonCharge";
        public const string MSMSRESULT_PRODIONNAME_COL = "ProductIonName";
        /// <summary>
        /// AANTerm, AACTerm and ProductFormula are further per-transition columns of the same
        /// MSMSResult table.
        /// </summary>
        public const string MSMSRESULT_AAN_TERM_COL = "AANTerm";
        public const string MSMSRESULT_AAC_TERM_COL = "AACTerm";
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";
        #endregion
        #region MSMS CollisionEnergy Columns
        /// <summary>
        /// Every name in this group has the same text as its MSMSResult counterpart: CompoundID,
        /// ProjectMethodID, PrecursorIon, ProductIon, CollisionEnergy and Abundance.
        /// </summary>
        public const string MSMSCOLLISIONENERGY_COMPID_COL = "CompoundID";
        public const string MSMSCOLLISIONENERGY_METHODID_COL = "ProjectMethodID";
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL = "ProductIon";
        public const string MSMSCOLLISIONENERGY_CE_COL = "CollisionEnergy";
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL = "Abundance";
        #endregion
        #region Exclusion
        public const string EXCLUSION_ID_COL = "ExclusionID";
        public const string EXCLUSION_NAME_COL = "ExclusionName";
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";
        public const string EXCLUSION_MASS_COL = "ExclusionMass";
        /// <summary>
        /// These two constants lack the _COL suffix but are still column names. The stored type
        /// column is named "EType".
        /// </summary>
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";
        public const string EXCLUSION_TYPE = "EType";
        #endregion
        #region Adducts Columns
        public const string ADDUCT_ID_COL = "AdductId";
        public const string ADDUCT_NAME_COL = "AdductName";
        public const string ADDUCT_MASS_COL = "AdductMass";
        /// <summary>
        /// "Polarity" is the same text as METHOD_POLARITY_COL in the Method group.
        /// </summary>
        public const string ADDUCT_POLARITY_COL = "Polarity";
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault"; 
        #endregion
        #region ProjectCompound Columns

        /// <summary>
        /// ProjectCompound reuses the ProjectName and CompoundID texts of the Project and Compound
        /// groups and adds VialNumber.
        /// </summary>
        public const string PROJCOMP_PROJNAME_COL = "ProjectName";
        public const string PROJCOMP_COMPID_COL = "CompoundID";
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";


        #endregion
        #region Method Columns
        public const string METHOD_METHODID_COL = "ProjectMethodID";           //Used as jump/index key.
        public const string METHOD_METHODNAME_COL = "MethodName";               //Used for display directly. Only used for method table
        public const string METHOD_POLARITY_COL = "Polarity";
        public const string METHOD_IONSOURCE_COL = "IonSource";
        public const string METHOD_IONMODE_COL = "IonMode";
        /// <summary>
        /// The fragmentor and collision energy range names repeat the Project group's text exactly.
        /// </summary>
        public const string METHOD_FRAGFROM_COL = "FragmentorFrom";
        public const string METHOD_FRAGTO_COL = "FragmentorTo";
        public const string METHOD_FRAGSTEP_COL = "FragmentorStep";
        public const string METHOD_CEFROM_COL = "CEFrom";
        public const string METHOD_CETO_COL = "CETo";
        public const string METHOD_CESTEP_COL = "CEStep";
        /// <summary>
        /// The Method table's comment column is named "Comments", which differs from the Compound
        /// table's "UserNote".
        /// </summary>
        public const string METHOD_COMMENT_COL = "Comments";

        #endregion



    }
}
