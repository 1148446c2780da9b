/*
 * Defines the names of eleven tables and their columns as string constants, grouped by table so
 * other code in this assembly can refer to a table or column by a symbol instead of a literal.
 * Many column names repeat across tables with identical strings, such as "CompoundID",
 * "ProjectMethodID", "PrecursorIon" and "ProjectName". Each table's constants carry the exact same
 * value for such a shared column.
 */
namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    #region Constants

    /// <summary>
    /// Holds only const fields. Because the class is internal, the constants are usable only inside
    /// this assembly. The compiler copies each value into every place it is used, so a changed
    /// string takes effect at all uses on the next build.
    /// </summary>
    internal class OptimatorGlobals
    {
        #region OptimatorDatabase
        #region Tables
        /// <summary>
        /// A table value does not always match its constant's suffix: TABLE_MSRESULTS gives the
        /// singular "MSResult" and TABLE_ADDUCTS gives "Adduct". Use the constant rather than
        /// retyping the name.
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
        #endregion

        #region Columns
        //Projects Table Columns

        public const string PROJ_PROJNAME_COL = "ProjectName";
        /// <summary>
        /// The ProjectName value above is the same string as PROJCOMP_PROJNAME_COL, so both
        /// constants name the same column text in the Project and ProjectCompound groups.
        /// </summary>
        public const string PROJ_PROJTYPE_COL = "ProjectType";
        /// <summary>
        /// The From, To and Step strings for the fragmentor and CE ranges equal the METHOD_
        /// constants below. The FineStep and Checked columns appear only in the Project group.
        /// </summary>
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
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";
        public const string PROJ_CESLOPE_COL = "CESlope";
        public const string PROJ_CEINTERCEPT_COL = "CEIntercept";
        public const string PROJ_OPTDWELLTIME_COL = "OptDwellTime";
        public const string PROJ_PEAKWIDTH_COL = "PeakWidth";
        /// <summary>
        /// Unlike its neighbours this constant has no _COL suffix, but it names a column in the
        /// same way.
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
        /// <summary>
        /// DateOptimized and InstrumentID appear again, with the same strings, as COMPRESULT_
        /// columns.
        /// </summary>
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

        //Compounds Table Columns

        public const string COMP_COMPID_COL = "CompoundID";
        /// <summary>
        /// The CompoundID value held by COMP_COMPID_COL above is shared by seven constants, in the
        /// Compound, CompoundResult, MSResult, MSFragmentor, MSMSResult, MSMSCollisionEnergy and
        /// ProjectCompound groups.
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
        /// <summary>
        /// COMP_COMMENTS_COL gives "UserNote", not "Comments"; only METHOD_COMMENT_COL gives
        /// "Comments".
        /// </summary>
        public const string COMP_COMMENTS_COL = "UserNote";
        public const string COMP_TRADENAME_COL = "TradeName";
        public const string COMP_OTHERNAMES_COL = "OtherNames";
        public const string COMP_REFERENCE_COL = "Reference";

        public const string COMP_CHEMSPIDER_COL = "ChemSpider";
        /// <summary>
        /// These two values contain a space, so any query text built from them has to keep each one
        /// delimited as a single identifier.
        /// </summary>
        public const string COMP_IUPACNAME_COL = "IUPAC Name";
        public const string COMP_AGILENTID_COL = "Agilent ID";
        
        //CompoundResult Table Columns

        public const string COMPRESULT_COMPID_COL = "CompoundID";        
        /// <summary>
        /// ProjectMethodID has this same value in six constants, in the CompoundResult, MSResult,
        /// MSFragmentor, MSMSResult, MSMSCollisionEnergy and Method groups.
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

        //MSResults Table Columns

        public const string MSRESULT_COMPID_COL = "CompoundID";
        public const string MSRESULT_METHODID_COL = "ProjectMethodID";
        /// <summary>
        /// PrecursorIon is the same string in the MSResult, MSFragmentor, MSMSResult and
        /// MSMSCollisionEnergy groups, and Abundance likewise repeats across them.
        /// </summary>
        public const string MSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSRESULT_ABUNDANCE_COL = "Abundance";
        public const string MSRESULT_FRAGMENTOR_COL = "Fragmentor";
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";
        public const string MSRESULT_IONSPECIES_COL = "IonSpecies";

        //MSFragmentors Table Columns

        public const string MSFRAGMENTOR_COMPID_COL = "CompoundID";
        public const string MSFRAGMENTOR_METHODID_COL = "ProjectMethodID";
        public const string MSFRAGMENTOR_PRECURSORION_COL = "PrecursorIon";
        public const string MSFRAGMENTOR_FRAGMENTOR_COL = "Fragmentor";
        public const string MSFRAGMENTOR_ABUNDANCE_COL = "Abundance";

        //MSMSResults 

        public const string MSMSRESULT_COMPID_COL = "CompoundID";
        public const string MSMSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSRESULT_PRODUCTION_COL = "ProductIon";
        public const string MSMSRESULT_CE_COL = "CollisionEnergy";
        public const string MSMSRESULT_ABUNDANCE_COL = "Abundance";
        /// <summary>
        /// Two distinct strings cover cell accelerator voltage in this group: this one gives
        /// "CellAcceleratorVoltage" and MSMSRESULT_CELLACCEVOL_COL gives "CellAccVoltage". They are
        /// not interchangeable, so pick the one that matches the column meant.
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

        public const string MSMSRESULT_AAN_TERM_COL = "AANTerm";
        public const string MSMSRESULT_AAC_TERM_COL = "AACTerm";
        /// <summary>
        /// Despite its AAC prefix, this constant gives the plain "ProductFormula".
        /// </summary>
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";

        //MSMSCollision Energy Table Columns

        public const string MSMSCOLLISIONENERGY_COMPID_COL = "CompoundID";
        public const string MSMSCOLLISIONENERGY_METHODID_COL = "ProjectMethodID";
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";
        /// <summary>
        /// MSMSCollisionEnergy repeats the key, CE and abundance strings of MSMSResult but has none
        /// of its MRM, trigger, charge or name columns.
        /// </summary>
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL = "ProductIon";
        public const string MSMSCOLLISIONENERGY_CE_COL = "CollisionEnergy";
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL = "Abundance";
        
        //Exclusion Table Columns

        public const string EXCLUSION_ID_COL = "ExclusionID";
        public const string EXCLUSION_NAME_COL = "ExclusionName";
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";
        public const string EXCLUSION_MASS_COL = "ExclusionMass";
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";

        /// <summary>
        /// EXCLUSION_TYPE gives the short "EType", unlike the Exclusion prefix used by the other
        /// values in this group.
        /// </summary>
        public const string EXCLUSION_TYPE = "EType";

        //Adduct Table Columns

        public const string ADDUCT_ID_COL = "AdductId";
        public const string ADDUCT_NAME_COL = "AdductName";
        public const string ADDUCT_MASS_COL = "AdductMass";
        /// <summary>
        /// Polarity is the same string in the Adduct and Method groups.
        /// </summary>
        public const string ADDUCT_POLARITY_COL = "Polarity";
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault";

        //ProjectCompound Table Columns

        public const string PROJCOMP_PROJNAME_COL = "ProjectName";
        public const string PROJCOMP_COMPID_COL = "CompoundID";
        /// <summary>
        /// ProjectCompound has just three columns: project name, compound ID and this vial number.
        /// </summary>
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";

        //Method Table Columns

        public const string METHOD_METHODID_COL = "ProjectMethodID";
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

        #endregion
    }
    #endregion
}
