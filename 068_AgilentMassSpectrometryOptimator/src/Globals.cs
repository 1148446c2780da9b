/*
 * Holds the string constants the data access layer keys on. Globals gives the upper-case table
 * keys matched by TallalorDataAccessObject, the XSD and XML file name of each table, the name of
 * the config file, and the registry key, value name and subfolder from which
 * TallalorDataAccessManager builds SchemaFilePath. OptimatorGlobals gives mixed-case table names
 * and, grouped by a prefix for each table, the column names of each table as text. Every member is
 * a compile-time constant, so any code that uses one has its value built in when that code is
 * compiled.
 */
namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// Upper-case keys for TallalorDataAccessObject's switch; callers may pass any casing. The file
    /// names are joined to the database folder.
    /// </summary>
    class Globals
    {
        /// <summary>
        /// There are eleven keys. TallalorDataAccessObject upper-cases the caller's name and
        /// compares it with these, so "Project" and "project" both resolve through TABLE_PROJECT. A
        /// new table needs a key here, a matching case in that switch, and its file pair below.
        /// </summary>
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

        /// <summary>
        /// Each table has an .xsd and an .xml name. TallalorDataAccessManager joins only the .xml
        /// names to the database folder, both to build its watched file list and to validate a
        /// folder. Renaming one of them changes which file every database folder must contain, and
        /// which file CopyDatabase copies.
        /// </summary>
        public const string DATABASE_PROJECT_SCHEMA = "QQQOptProject.xsd";
        public const string DATABASE_PROJECT_XML = "QQQOptProject.xml";
        public const string DATABASE_COMPOUNDS_SCHEMA = "QQQOptCompounds.xsd";
        public const string DATABASE_COMPOUNDS_XML = "QQQOptCompounds.xml";
        public const string DATABASE_COMPOUNDSRESULT_SCHEMA = "QQQOptCompoundsResult.xsd";
        public const string DATABASE_COMPOUNDSRESULT_XML = "QQQOptCompoundsResult.xml";

        /// <summary>
        /// Adducts and exclusions use the same pattern: one schema file and one data file, each
        /// with a fixed name.
        /// </summary>
        public const string DATABASE_ADDUCTS_SCHEMA = "QQQOptAdducts.xsd";
        public const string DATABASE_ADDUCTS_XML = "QQQOptAdducts.xml";

        public const string DATABASE_EXCLUSION_SCHEMA = "QQQOptExclusions.xsd";
        public const string DATABASE_EXCLUSION_XML = "QQQOptExclusions.xml";

        /// <summary>
        /// There are separate files for MS results and MS/MS results, and TallalorDataAccessManager
        /// checks both during ValidateDatabase.
        /// </summary>
        public const string DATABASE_MSRESULT_SCHEMA = "QQQOptMSResults.xsd";
        public const string DATABASE_MSRESULT_XML = "QQQOptMSResults.xml";

        public const string DATABASE_MSMSRESULT_SCHEMA = "QQQOptMSMSResults.xsd";
        public const string DATABASE_MSMSRESULT_XML = "QQQOptMSMSResults.xml";

        /// <summary>
        /// The link table between projects and compounds is stored in a file of its own.
        /// </summary>
        public const string DATABASE_PROJECTCOMPOUND_SCHEMA = "QQQOptProjectCompound.xsd";
        public const string DATABASE_PROJECTCOMPOUND_XML = "QQQOptProjectCompound.xml";

        /// <summary>
        /// The fragmentor and collision energy tables each have their own file pair, and both are
        /// validated and watched like the rest.
        /// </summary>
        public const string DATABASE_MSFRAGMENTOR_SCHEMA = "QQQOptMSFragmentor.xsd";
        public const string DATABASE_MSFRAGMENTOR_XML = "QQQOptMSFragmentor.xml";

        public const string DATABASE_MSMSCOLLISIONENERGY_SCHEMA = "QQQOptMSMSCollisionEnergy.xsd";
        public const string DATABASE_MSMSCOLLISIONENERGY_XML = "QQQOptMSMSCollisionEnergy.xml";
        
        /// <summary>
        /// New Methods
        /// </summary>
        public const string DATABASE_METHOD_SCHEMA = "QQQOptMethod.xsd";
        /// <summary>
        /// The method XML is watched by RefreshData and checked by ValidateDatabase in the same way
        /// as the other data files.
        /// </summary>
        public const string DATABASE_METHOD_XML = "QQQOptMethod.xml";

        /// <summary>
        /// Database Config
        /// </summary>
        public const string DATABASE_DATABASECONFIG_XML = "QQQOptDatabaseConfig.xml";

        /// <summary>
        /// Registry keys to find the directory
        /// </summary>
        public const string AGTOPT_AGILENT_MASSHUNTER = @"SOFTWARE\Agilent\MassHunter";
        /// <summary>
        /// This is the value name that the static constructor of TallalorDataAccessManager reads
        /// under the MassHunter key in HKEY_LOCAL_MACHINE.
        /// </summary>
        public const string AGTOPT_CUSTOMER_HOME = "CustomerHome";
        /// <summary>
        /// The parts of this constant join at compile time to Databases\Optimizer. It is passed to
        /// string.Concat directly after the CustomerHome value, with no separator added.
        /// SchemaFilePath is therefore a well-formed folder path only if that registry value ends
        /// in a backslash. For example, "C:\Home\" becomes "C:\Home\Databases\Optimizer".
        /// </summary>
        public const string AGTOPT_XML_DATABASE_FOLDER = "Databases"+ "\\" + "Optimizer";
    }
   
    /// <summary>
    /// Each constant holds the text of a table or column name. The prefix (PROJ_, COMP_,
    /// COMPRESULT_, MSRESULT_ and so on) tells which table the column belongs to.
    /// </summary>
    class OptimatorGlobals
    {
        /// <summary>
        /// These strings are separate from the Globals keys, not aliases of them.
        /// TallalorDataAccessObject accepts a name only if its upper-case form equals one of the
        /// Globals keys.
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

        /// <summary>
        /// These are the per-project settings. The fragmentor and CE settings each come as From, To
        /// and Step, plus a FineStep with its own Checked flag. CE also has slope and intercept
        /// columns next to its formula flags.
        /// </summary>
        public const string PROJ_PROJNAME_COL          = "ProjectName";
        public const string PROJ_PROJTYPE_COL          = "ProjectType";
        public const string PROJ_FRAGFROM_COL          = "FragmentorFrom";
        public const string PROJ_FRAGTO_COL            = "FragmentorTo";
        public const string PROJ_FRAGSTEP_COL          = "FragmentorStep";
        public const string PROJ_FRAGFINESTEP_COL = "FragmentorFineStep";
        public const string PROJ_FRAGFINESTEP_CHECKED_COL = "FragmentorFineStepChecked";
        public const string PROJ_FIXEDFRAGMENTOR_COL      = "FixedFragmentor";
        public const string PROJ_FIXEDFRAGMENTOR_CHECKED_COL = "FixedFragmentorChecked";
        public const string PROJ_FIXEDFRAGMENTOR_OVERWRITE_CHECKED_COL = "FixedFragmentorOverwriteChecked";
        public const string PROJ_CEFROM_COL            = "CEFrom";
        public const string PROJ_CETO_COL              = "CETo";
        public const string PROJ_CESTEP_COL            = "CEStep";
        public const string PROJ_CEFINESTEP_COL = "CEFineStep";
        public const string PROJ_CEFINESTEP_CHECKED_COL = "CEFineStepChecked";
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";
        public const string PROJ_CESLOPE_COL           = "CESlope";
        public const string PROJ_CEINTERCEPT_COL       = "CEIntercept";
        public const string PROJ_OPTDWELLTIME_COL      = "OptDwellTime";
        public const string PROJ_PEAKWIDTH_COL         = "PeakWidth";
        /// <summary>
        /// PROJ_MINDATAPOINTS has no _COL suffix, but like its neighbours it holds a column name.
        /// </summary>
        public const string PROJ_MINDATAPOINTS         = "MinDataPoints";
        public const string PROJ_CYCLETIME_COL         = "CycleTime";
        public const string PROJ_MAXDWELLTIME_COL      = "MaxDwellTime";
        public const string PROJ_COMPOUNDLIST_COL      = "CompoundList";
        public const string PROJ_COMPOUNDLIST_SELECTED_COL = "SelectedCompoundList";
        public const string PROJ_CHARGESTATE_COL = "ChargeState";
        public const string PROJ_SELECTEDCHARGESTATE_COL = "SelectedChargeState";
        public const string PROJ_ADDUCTLIST_COL = "AdductList";
        public const string PROJ_EXCLUSTIONLIST_COL = "Exclusionlist";
        /// <summary>
        /// PROJ_DATEOPTIMIZED_COL and COMPRESULT_DATEOPTIMIZED_COL hold the same string, and so do
        /// the two InstrumentID constants.
        /// </summary>
        public const string PROJ_DATEOPTIMIZED_COL = "DateOptimized";
        public const string PROJ_INSTRUMENTID_COL = "InstrumentID";
        public const string PROJ_METHODLIST_COL = "MethodList";
        public const string PROJ_DATAFILEPATH_COL      = "DatafilePath";
        public const string PROJ_OUTPUTPATH_COL        = "OutputFilesPath";
        public const string PROJ_MINLOWMASS_COL        = "MinLowMass";
        public const string PROJ_MINLOWMASSPERCENT_COL = "MinLowMassInPercentage";
        public const string PROJ_IGNOREADDUCTPRIORITY_COL = "IgnoreAdductPriority";
        public const string PROJ_SAMPLE_INTRODUCTION_METHOD_COL = "SampleIntroductionMethod";
        public const string PROJ_MULTICOMPOUNDRUN_COL = "MultiCompoundMRMChecked";
        public const string PROJ_RUNMRMOPTION_COL      = "RunMRMOption";
        public const string PROJ_LOWMASSCUTOFF_CHECKED_COL = "MinLowMassCutOffChecked";
        public const string PROJ_INSTRUMENT_STANDBY_COL= "InstrumentStandByChecked";
        /// <summary>
        /// The two transition columns sit next to the project's MRM run options.
        /// </summary>
        public const string PROJ_TRANS_TOBE_STORED = "TransitionsTobeStored";
        public const string PROJ_TRANS_FOR_METHODCREATION = "TransitionsForMethodCreation";
        public const string PROJ_FIXEDCELLACCELV_COL           = "FixedCellAcceleratorVoltage";

        /// <summary>
        /// The text "CompoundID" is shared by COMP_, COMPRESULT_, MSRESULT_, MSFRAGMENTOR_,
        /// MSMSRESULT_, MSMSCOLLISIONENERGY_ and PROJCOMP_ constants. All of those tables therefore
        /// use one column name for the compound.
        /// </summary>
        public const string COMP_COMPID_COL            = "CompoundID";
        public const string COMP_COMPNAME_COL          = "CompoundName";
        public const string COMP_FORMULA_COL           = "Formula";
        public const string COMP_NOMINALMASS_COL       = "NominalMass";
        public const string COMP_GROUPNAME_COL         = "GroupName";
        public const string COMP_MOLECULARWEIGHT_COL   = "MolecularWeight";
        public const string COMP_CASNUMBER_COL = "CASNumber";
        public const string COMP_CHEMICALCLASS_COL = "ChemicalClass";
        public const string COMP_SYNONYM_COL = "Synonym";
        public const string COMP_USERDEFINEDLIST_COL = "UserDefinedList";
        public const string COMP_COMMENTS_COL          = "UserNote";
        
         // compound search related columns
        public const string COMP_TRADENAME_COL         = "TradeName";
        public const string COMP_OTHERNAMES_COL        = "OtherNames";
        public const string COMP_REFERENCE_COL         = "Reference";
        public const string COMP_CHEMSPIDER_COL        = "ChemSpider";
        /// <summary>
        /// Unlike every other column name here, these two values contain a space.
        /// </summary>
        public const string COMP_IUPACNAME_COL         = "IUPAC Name";
        public const string COMP_AGILENTID_COL         = "Agilent ID";
               
        public const string COMPRESULT_COMPID_COL      = "CompoundID";
        /// <summary>
        /// The text "ProjectMethodID" is also the value of METHOD_METHODID_COL and of the
        /// ProjectMethodID constants of the four result tables.
        /// </summary>
        public const string COMPRESULT_METHODID_COL    = "ProjectMethodID";
        public const string COMPRESULT_FLAGGED_COL     = "Flagged";
        public const string COMPRESULT_FLAGID_COL      = "FlagID";
        public const string COMPRESULT_DATEOPTIMIZED_COL = "DateOptimized";
        public const string COMPRESULT_INSTRUMENTID_COL   = "InstrumentID";
        public const string COMPRESULT_INSTRUMENTMODEL_COL = "InstrumentModel";
        public const string COMPRESULT_RETTIME_COL     = "RetentionTime";
        public const string COMPRESULT_RTWINDOW_COL    = "RTWindow";
        public const string COMPRESULT_AMOUNT_COL      = "Amount";
        public const string COMPRESULT_REGMETHOD_COL       = "RegMethod";
        
        /// <summary>
        /// MSRESULT_ and MSFRAGMENTOR_ share the column names CompoundID, ProjectMethodID,
        /// PrecursorIon, Fragmentor and Abundance.
        /// </summary>
        public const string MSRESULT_COMPID_COL        = "CompoundID";
        public const string MSRESULT_METHODID_COL      = "ProjectMethodID";
        public const string MSRESULT_PRECURSORION_COL  = "PrecursorIon";
        public const string MSRESULT_ABUNDANCE_COL     = "Abundance";
        public const string MSRESULT_FRAGMENTOR_COL    = "Fragmentor";
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";
        public const string MSRESULT_IONSPECIES_COL    = "IonSpecies";
        
        public const string MSFRAGMENTOR_COMPID_COL        = "CompoundID";
        public const string MSFRAGMENTOR_METHODID_COL      = "ProjectMethodID";
        public const string MSFRAGMENTOR_PRECURSORION_COL  = "PrecursorIon";
        public const string MSFRAGMENTOR_FRAGMENTOR_COL    = "Fragmentor";
        public const string MSFRAGMENTOR_ABUNDANCE_COL     = "Abundance";
            
        /// <summary>
        /// The first six MS/MS result columns have the same names as the six MSMSCOLLISIONENERGY_
        /// columns. The rest add MRM trigger, threshold, charge and naming columns.
        /// </summary>
        public const string MSMSRESULT_COMPID_COL      = "CompoundID";
        public const string MSMSRESULT_METHODID_COL    = "ProjectMethodID";
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSRESULT_PRODUCTION_COL  = "ProductIon";
        public const string MSMSRESULT_CE_COL          = "CollisionEnergy";
        public const string MSMSRESULT_ABUNDANCE_COL   = "Abundance";
        /// <summary>
        /// MSMSRESULT_CELLACCELV_COL and MSMSRESULT_CELLACCEVOL_COL name two different columns,
        /// CellAcceleratorVoltage and CellAccVoltage. The project-level fixed value follows the
        /// first spelling.
        /// </summary>
        public const string MSMSRESULT_CELLACCELV_COL          = "CellAcceleratorVoltage";
        public const string MSMSRESULT_ISPRIMARYMRM_COL        = "IsPrimaryMRM";
        public const string MSMSRESULT_ISTRIGGERMRM_COL        = "IsTriggerMRM";
        public const string MSMSRESULT_PRIMARYMRMTHRESH_COL    = "PrimaryMRMThreshold";
        public const string MSMSRESULT_TRIGGERENTRANCEDELAYTIME_COL     = "TriggerEntranceDelayTime";
        public const string MSMSRESULT_TRIGGERDELAYTIME_COL                   = "TriggerDelayTime";
        public const string MSMSRESULT_TRIGGERWINDOW_COL                    = "TriggerWindow";
        public const string MSMSRESULT_TRIGGERMRMTHRESHOLD_COL  = "TriggerMRMThreshold";
        public const string MSMSRESULT_CELLACCEVOL_COL                 = "CellAccVoltage";
        public const string MSMSRESULT_RESPONSEFACTOR_COL      = "ResponseFactor";
        public const string MSMSRESULT_PRODIONCHARGE_COL       = "ProductIonCharge";
        public const string MSMSRESULT_PRODIONNAME_COL       = "ProductIonName";
        public const string MSMSRESULT_AAN_TERM_COL = "AANTerm";
        public const string MSMSRESULT_AAC_TERM_COL = "AACTerm";
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";

        /// <summary>
        /// These six names are the same strings as the first six MSMSRESULT_ values.
        /// </summary>
        public const string MSMSCOLLISIONENERGY_COMPID_COL = "CompoundID";
        public const string MSMSCOLLISIONENERGY_METHODID_COL = "ProjectMethodID";
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL = "ProductIon";
        public const string MSMSCOLLISIONENERGY_CE_COL = "CollisionEnergy";
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL = "Abundance";

        public const string EXCLUSION_ID_COL = "ExclusionID";
        public const string EXCLUSION_NAME_COL = "ExclusionName";
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";
        public const string EXCLUSION_MASS_COL  = "ExclusionMass";
        /// <summary>
        /// EXCLUSION_THRESABUNDANCE and EXCLUSION_TYPE have no _COL suffix, but they hold column
        /// names just as the others do.
        /// </summary>
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";
        public const string EXCLUSION_TYPE = "EType";

        public const string ADDUCT_ID_COL = "AdductId";
        public const string ADDUCT_NAME_COL = "AdductName";
        public const string ADDUCT_MASS_COL = "AdductMass";
        /// <summary>
        /// The text "Polarity" is also the value of METHOD_POLARITY_COL.
        /// </summary>
        public const string ADDUCT_POLARITY_COL = "Polarity";
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault";

        /// <summary>
        /// ProjectName and CompoundID have the same text as PROJ_PROJNAME_COL and COMP_COMPID_COL,
        /// so the link table uses the same column names as the project and compound tables.
        /// </summary>
        public const string PROJCOMP_PROJNAME_COL = "ProjectName";
        public const string PROJCOMP_COMPID_COL = "CompoundID";
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";
        
        public const string METHOD_METHODID_COL = "ProjectMethodID";
        public const string METHOD_METHODNAME_COL = "MethodName";
        public const string METHOD_POLARITY_COL = "Polarity";
        public const string METHOD_IONSOURCE_COL = "IonSource";
        public const string METHOD_IONMODE_COL = "IonMode";
        /// <summary>
        /// The six range columns from FragmentorFrom to CEStep are the same strings as the PROJ_
        /// equivalents.
        /// </summary>
        public const string METHOD_FRAGFROM_COL = "FragmentorFrom";
        public const string METHOD_FRAGTO_COL = "FragmentorTo";
        public const string METHOD_FRAGSTEP_COL = "FragmentorStep";
        public const string METHOD_CEFROM_COL = "CEFrom";
        public const string METHOD_CETO_COL = "CETo";
        public const string METHOD_CESTEP_COL = "CEStep";
        public const string METHOD_COMMENT_COL = "Comments";

    }

}
