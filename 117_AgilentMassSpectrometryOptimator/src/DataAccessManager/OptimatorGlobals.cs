/*
 * Declares the names of database tables and their columns for the optimizer's data access code,
 * one string constant per table or column, grouped by table. The class holds no logic or state.
 * Several column names recur across tables with identical text, most often CompoundID and
 * ProjectMethodID, so constants from different groups can name the same column.
 */
namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal: only code in the same
    /// assembly can use these names.
    /// </summary>
    class OptimatorGlobals
    {
        #region constants

        /// <summary>
        /// Some constant names are plural while the table text is singular: TABLE_MSRESULTS is
        /// "MSResult" and TABLE_ADDUCTS is "Adduct". Match on the value, not the constant name,
        /// when searching for a table.
        /// </summary>
        public const string TABLE_PROJECT = "Project";
        public const string TABLE_COMPOUND = "Compound";
        public const string TABLE_COMPOUNDRESULT = "CompoundResult";
        public const string TABLE_MSRESULTS = "MSResult";
        public const string TABLE_MSFRAGMENTOR = "MSFragmentor";
        public const string TABLE_MSMSRESULTS = "MSMSResult";
        public const string TABLE_MSMSCOLLISIONENERGY = "MSMSCollisionEnergy";
        public const string TABLE_EXCLUSION = "Exclusion";
        public const string TABLE_ADDUCTS = "Adduct";
        public const string TABLE_PROJECTCOMPOUND = "ProjectCompound";
        public const string TABLE_METHOD = "Method";



        // Project table
        public const string PROJ_PROJNAME_COL = "ProjectName";
        /// <summary>
        /// The range columns FragmentorFrom, FragmentorTo and FragmentorStep, and likewise CEFrom,
        /// CETo and CEStep, have the same text as the Method group's range columns. DateOptimized
        /// and InstrumentID also appear in the CompoundResult group.
        /// </summary>
        public const string PROJ_PROJTYPE_COL = "ProjectType";
        public const string PROJ_FRAGFROM_COL = "FragmentorFrom";
        public const string PROJ_FRAGTO_COL = "FragmentorTo";
        public const string PROJ_FRAGSTEP_COL = "FragmentorStep";
        public const string PROJ_FRAGFINESTEP_COL = "FragmentorFineStep";
        public const string PROJ_FRAGFINESTEP_CHECKED_COL = "FragmentorFineStepChecked";

        public const string PROJ_FIXEDFRAGMENTOR_COL = "FixedFragmentor";
        public const string PROJ_FIXEDFRAGMENTOR_CHECKED_COL = "FixedFragmentorChecked";
        public const string PROJ_FIXEDFRAGMENTOR_OVERWRITE_CHECKED_COL = "FixedFragmentorOverwriteChecked";
        
        
        public const string PROJ_CEFROM_COL = "CEFrom";
        public const string PROJ_CETO_COL = "CETo";
        public const string PROJ_CESTEP_COL = "CEStep";
        public const string PROJ_CEFINESTEP_COL = "CEFineStep";
        public const string PROJ_CEFINESTEP_CHECKED_COL = "CEFineStepChecked";
        /// <summary>
        /// The constant names spell FROMULA, but the stored text is "CEFormulaChecked" and
        /// "CEFormulaOverwriteChecked". Search on the value when tracing where these columns are
        /// used.
        /// </summary>
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";
        
        public const string PROJ_CESLOPE_COL = "CESlope";
        public const string PROJ_CEINTERCEPT_COL = "CEIntercept";
        public const string PROJ_OPTDWELLTIME_COL = "OptDwellTime";
        public const string PROJ_PEAKWIDTH_COL = "PeakWidth";
        /// <summary>
        /// PROJ_MINDATAPOINTS, PROJ_TRANS_TOBE_STORED and PROJ_TRANS_FOR_METHODCREATION lack the
        /// _COL suffix that the other Project constants carry, yet they sit in the same Project
        /// group.
        /// </summary>
        public const string PROJ_MINDATAPOINTS = "MinDataPoints";
        public const string PROJ_CYCLETIME_COL = "CycleTime";
        public const string PROJ_MAXDWELLTIME_COL = "MaxDwellTime";
        public const string PROJ_COMPOUNDLIST_COL = "CompoundList";
        public const string PROJ_COMPOUNDLIST_SELECTED_COL = "SelectedCompoundList";
        public const string PROJ_CHARGESTATE_COL = "ChargeState";
        public const string PROJ_SELECTEDCHARGESTATE_COL = "SelectedChargeState";
        public const string PROJ_ADDUCTLIST_COL = "AdductList";
        public const string PROJ_EXCLUSTIONLIST_COL = "Exclusionlist";
        public const string PROJ_DATEOPTIMIZED_COL = "DateOptimized";
        public const string PROJ_INSTRUMENTID_COL = "InstrumentID";
        public const string PROJ_METHODLIST_COL = "MethodList";
        public const string PROJ_DATAFILEPATH_COL = "DatafilePath";
        public const string PROJ_OUTPUTPATH_COL = "OutputFilesPath";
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
        public const string PROJ_FIXEDCELLACCELV_COL = "FixedCellAcceleratorVoltage";


        // Compound table
        public const string COMP_COMPID_COL = "CompoundID";
        /// <summary>
        /// CompoundID, whose constant is just above, has the same text in the result groups and in
        /// ProjectCompound.
        /// </summary>
        public const string COMP_COMPNAME_COL = "CompoundName";
        public const string COMP_FORMULA_COL = "Formula";
        public const string COMP_NOMINALMASS_COL = "NominalMass";
        public const string COMP_GROUPNAME_COL = "GroupName";
        

        public const string COMP_MOLECULARWEIGHT_COL = "MolecularWeight";
        public const string COMP_CASNUMBER_COL = "CASNumber";
        public const string COMP_CHEMICALCLASS_COL = "ChemicalClass";
        public const string COMP_SYNONYM_COL = "Synonym";
        public const string COMP_USERDEFINEDLIST_COL = "UserDefinedList";
        public const string COMP_COMMENTS_COL = "UserNote";
        public const string COMP_TRADENAME_COL = "TradeName";
        public const string COMP_OTHERNAMES_COL = "OtherNames";
        public const string COMP_REFERENCE_COL = "Reference";
        public const string COMP_CHEMSPIDER_COL = "ChemSpider";
        /// <summary>
        /// Unlike every other value here, these two contain a space. Any SQL text built from them
        /// needs the identifier delimited.
        /// </summary>
        public const string COMP_IUPACNAME_COL = "IUPAC Name";
        public const string COMP_AGILENTID_COL = "Agilent ID";

        // Compound Results table
        public const string COMPRESULT_COMPID_COL = "CompoundID";
        /// <summary>
        /// CompoundID and ProjectMethodID here have the same text as in the Compound and Method
        /// groups. A result row therefore names both a compound and a method by the same column
        /// names those tables use.
        /// </summary>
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
        

        // MSResults table
        public const string MSRESULT_COMPID_COL = "CompoundID";
        /// <summary>
        /// Fragmentor and Abundance share their text with the MSFragmentor group.
        /// </summary>
        public const string MSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSRESULT_ABUNDANCE_COL = "Abundance";
        public const string MSRESULT_FRAGMENTOR_COL = "Fragmentor";
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";
        public const string MSRESULT_IONSPECIES_COL = "IonSpecies";

        // MSFragmentor table
        public const string MSFRAGMENTOR_COMPID_COL      = "CompoundID";
        /// <summary>
        /// Every column here has the same text as a column in the MSResult group, without
        /// PrecursorIonCharge and IonSpecies.
        /// </summary>
        public const string MSFRAGMENTOR_METHODID_COL    = "ProjectMethodID";
        public const string MSFRAGMENTOR_PRECURSORION_COL= "PrecursorIon";
        public const string MSFRAGMENTOR_FRAGMENTOR_COL  = "Fragmentor";
        public const string MSFRAGMENTOR_ABUNDANCE_COL   = "Abundance";

        //MSMSResults table
        public const string MSMSRESULT_COMPID_COL = "CompoundID";
        /// <summary>
        /// "PrecursorIon", "ProductIon" and "CollisionEnergy" are the same text that
        /// QQQMRMMethod.SetSegments reads from each transition row.
        /// </summary>
        public const string MSMSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSRESULT_PRODUCTION_COL = "ProductIon";
        public const string MSMSRESULT_CE_COL = "CollisionEnergy";
        public const string MSMSRESULT_ABUNDANCE_COL = "Abundance";
        /// <summary>
        /// Two constants name two different columns for cell accelerator voltage. This one's text,
        /// "CellAcceleratorVoltage", is what QQQMRMMethod.SetSegments reads from transition rows,
        /// while MSMSRESULT_CELLACCEVOL_COL holds "CellAccVoltage". Pick by value, not by the
        /// similar constant names.
        /// </summary>
        public const string MSMSRESULT_CELLACCELV_COL = "CellAcceleratorVoltage";
        public const string MSMSRESULT_ISPRIMARYMRM_COL = "IsPrimaryMRM";
        public const string MSMSRESULT_ISTRIGGERMRM_COL = "IsTriggerMRM";
        public const string MSMSRESULT_PRIMARYMRMTHRESH_COL= "PrimaryMRMThreshold";
        public const string MSMSRESULT_TRIGGERENTRANCEDELAYTIME_COL = "TriggerEntranceDelayTime";
        public const string MSMSRESULT_TRIGGERDELAYTIME_COL= "TriggerDelayTime";
        public const string MSMSRESULT_TRIGGERWINDOW_COL = "TriggerWindow";
        public const string MSMSRESULT_TRIGGERMRMTHRESHOLD_COL = "TriggerMRMThreshold";
        public const string MSMSRESULT_CELLACCEVOL_COL = "CellAccVoltage";
        public const string MSMSRESULT_RESPONSEFACTOR_COL = "ResponseFactor";

        public const string MSMSRESULT_PRODIONCHARGE_COL = "ProductIonCharge";
        public const string MSMSRESULT_PRODIONNAME_COL = "ProductIonName";
        public const string MSMSRESULT_AAN_TERM_COL = "AANTerm";
        public const string MSMSRESULT_AAC_TERM_COL = "AACTerm";
        /// <summary>
        /// The constant keeps the AAC prefix, although its text is just "ProductFormula".
        /// </summary>
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";

        //MSMSCollisionEnergy table
        public const string MSMSCOLLISIONENERGY_COMPID_COL   = "CompoundID";
        /// <summary>
        /// These are the same six names as the first six MS/MS result columns, with no trigger,
        /// threshold, voltage or ion-name columns.
        /// </summary>
        public const string MSMSCOLLISIONENERGY_METHODID_COL = "ProjectMethodID";
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL   = "ProductIon";
        public const string MSMSCOLLISIONENERGY_CE_COL           = "CollisionEnergy";
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL    = "Abundance";

        // Exclusion table
        public const string EXCLUSION_ID_COL = "ExclusionID";
        /// <summary>
        /// EXCLUSION_THRESABUNDANCE and EXCLUSION_TYPE have no _COL suffix. The type column's text
        /// is the short "EType".
        /// </summary>
        public const string EXCLUSION_NAME_COL = "ExclusionName";
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";
        public const string EXCLUSION_MASS_COL = "ExclusionMass";
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";

        public const string EXCLUSION_TYPE = "EType";


        // Adduct table
        public const string ADDUCT_ID_COL = "AdductId";
        /// <summary>
        /// "Polarity" is also the text of the Method table's polarity column.
        /// </summary>
        public const string ADDUCT_NAME_COL = "AdductName";
        public const string ADDUCT_MASS_COL = "AdductMass";
        public const string ADDUCT_POLARITY_COL = "Polarity";
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault";
                
        // ProjectCompound
        public const string PROJCOMP_PROJNAME_COL = "ProjectName";
        /// <summary>
        /// ProjectName and CompoundID reuse the Project and Compound column text. VialNumber
        /// appears in no other group.
        /// </summary>
        public const string PROJCOMP_COMPID_COL = "CompoundID";
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";

        //Method Table

        public const string METHOD_METHODID_COL = "ProjectMethodID";
        /// <summary>
        /// "Comments" differs from the Compound group's note column, whose text is "UserNote".
        /// </summary>
        public const string METHOD_METHODNAME_COL = "MethodName";
        public const string METHOD_POLARITY_COL = "Polarity";
        public const string METHOD_IONSOURCE_COL = "IonSource";
        public const string METHOD_IONMODE_COL = "IonMode";
        public const string METHOD_FRAGFROM_COL = "FragmentorFrom";
        public const string METHOD_FRAGTO_COL = "FragmentorTo";
        public const string METHOD_FRAGSTEP_COL = "FragmentorStep";
        public const string METHOD_CEFROM_COL = "CEFrom";
        public const string METHOD_CETO_COL = "CETo";
        public const string METHOD_CESTEP_COL = "CEStep";
        public const string METHOD_COMMENT_COL = "Comments";
           
        #endregion
    }
}
