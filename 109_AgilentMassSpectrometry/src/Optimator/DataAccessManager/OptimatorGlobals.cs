using System;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// No access modifier, so the class is internal and these names are used only inside this
    /// assembly. The values must match the stored database schema. Renaming a value here makes
    /// lookups of the existing column or table fail rather than map to a new one.
    /// </summary>
    class OptimatorGlobals
    {
        //Table names
        public const string TABLE_PROJECT = "Project";
        /// <summary>
        /// Each table name below is the literal name in the database. The column constants that
        /// follow are grouped by these tables in the same order.
        /// </summary>
        public const string TABLE_COMPOUND = "Compound";
        /// <summary>
        /// Several tables share column names: "CompoundID" appears in Compound, CompoundResult,
        /// MSResult, MSFragmentor, MSMSResult, MSMSCollisionEnergy and ProjectCompound.
        /// "DateOptimized" and "InstrumentID" appear in both Project and CompoundResult.
        /// "ProjectName" appears in both Project and ProjectCompound.
        /// </summary>
        public const string TABLE_COMPOUNDRESULT = "CompoundResult";
        /// <summary>
        /// The method ID column of every result table is defined as METHOD_METHODID_COL rather than
        /// a literal. So CompoundResult, MSResult, MSFragmentor, MSMSResult and MSMSCollisionEnergy
        /// all resolve to "ProjectMethodID", and changing that one constant renames all of them
        /// together.
        /// </summary>
        public const string TABLE_MSRESULTS = "MSResult";
        /// <summary>
        /// MSFragmentor and MSResult both use "PrecursorIon", "Fragmentor" and "Abundance". Code
        /// that joins or merges the two must qualify these columns by table.
        /// </summary>
        public const string TABLE_MSFRAGMENTOR = "MSFragmentor";
        /// <summary>
        /// MSMSResult has two cell accelerator voltage columns with different literals,
        /// "CellAcceleratorVoltage" and "CellAccVoltage". They are separate constants and are not
        /// aliases of each other.
        /// </summary>
        public const string TABLE_MSMSRESULTS = "MSMSResult";
        /// <summary>
        /// MSMSCollisionEnergy repeats the MSMSResult names for compound, method, precursor,
        /// product, collision energy and abundance. It has none of the MRM, trigger or cell
        /// accelerator columns.
        /// </summary>
        public const string TABLE_MSMSCOLLISIONENERGY = "MSMSCollisionEnergy";
        /// <summary>
        /// The exclusion type column is "EType", not a name built on the ExclusionX pattern used by
        /// the other exclusion columns.
        /// </summary>
        public const string TABLE_EXCLUSION = "Exclusion";
        /// <summary>
        /// "Polarity" is the column name in both Adduct and Method. "SystemDefault" is used to
        /// check whether that column exists.
        /// </summary>
        public const string TABLE_ADDUCTS = "Adduct";
        /// <summary>
        /// "VialNumber" holds a delimiter-separated list in one column, not one vial per row.
        /// </summary>
        public const string TABLE_PROJECTCOMPOUND = "ProjectCompound";
        /// <summary>
        /// The Compound columns "IUPAC Name" and "Agilent ID" contain a space, so SQL text that
        /// uses them must quote or bracket the name. The Method comment column is "Comments", while
        /// the Compound note column is "UserNote".
        /// </summary>
        public const string TABLE_METHOD = "Method";


        //PROJECT TABLE
        /// <summary>
        /// Column name of project name
        /// </summary>
        public const string PROJ_PROJNAME_COL = "ProjectName";
        /// <summary>
        /// Column name of project type
        /// </summary>
        public const string PROJ_PROJTYPE_COL = "ProjectType";

        /// <summary>
        /// Column name of Fragmentor range minimum  "From" value
        /// </summary>
        public const string PROJ_FRAGFROM_COL = "FragmentorFrom";

        /// <summary>
        /// Column name of Fragmentor range maximum  "To" value
        /// </summary>
        public const string PROJ_FRAGTO_COL = "FragmentorTo";

        /// <summary>
        /// Column name of Fragmentor range step size value
        /// </summary>
        public const string PROJ_FRAGSTEP_COL = "FragmentorStep";

        /// <summary>
        /// Column name of Fragmentor fine range step size value
        /// </summary>
        public const string PROJ_FRAGFINESTEP_COL = "FragmentorFineStep";

        /// <summary>
        /// Column name of flag to determine if fine step size is in use
        /// </summary>
        public const string PROJ_FRAGFINESTEP_CHECKED_COL = "FragmentorFineStepChecked";

        /// <summary>
        /// Column name of fixed fragmentor value
        /// </summary>
        public const string PROJ_FIXEDFRAGMENTOR_COL = "FixedFragmentor";

        /// <summary>
        /// Column name of boolean value to determine if fixed fragmentor is in use or range of values
        /// </summary>
        public const string PROJ_FIXEDFRAGMENTOR_CHECKED_COL = "FixedFragmentorChecked";

        /// <summary>
        /// Column name of boolean value to determine if the user wants to OverRide the existing fixed fragmentor value of each compound
        /// </summary>
        public const string PROJ_FIXEDFRAGMENTOR_OVERWRITE_CHECKED_COL = "FixedFragmentorOverwriteChecked";

        /// <summary>
        /// Column name of the Collision Energy range minimum  "From" value
        /// </summary>
        public const string PROJ_CEFROM_COL = "CEFrom";

        /// <summary>
        /// Column name of the Collision Energy range maximum  "To" value
        /// </summary>
        public const string PROJ_CETO_COL = "CETo";

        /// <summary>
        /// Column name of the Collision Energy range step size value
        /// </summary>
        public const string PROJ_CESTEP_COL = "CEStep";

        /// <summary>
        /// Column name of the Collision Energy fine range step size value
        /// </summary>
        public const string PROJ_CEFINESTEP_COL = "CEFineStep";

        /// <summary>
        /// Column name of the flag to check if fine step is used for Collision Energy Step Size
        /// </summary>
        public const string PROJ_CEFINESTEP_CHECKED_COL = "CEFineStepChecked";

        /// <summary>
        /// Column name of the flag to check if formula is to determine collision energy values
        /// </summary>
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";

        /// <summary>
        /// Column name of the flag to check if the user wants to overwrite the existing Slope and Intercept values of each compound
        /// </summary>
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";

        /// <summary>
        /// Column name of the SLope value used for CE formula calculation
        /// </summary>
        public const string PROJ_CESLOPE_COL = "CESlope";

        /// <summary>
        /// Column name of the Intercept value used for CE formula calcuation
        /// </summary>
        public const string PROJ_CEINTERCEPT_COL = "CEIntercept";

        /// <summary>
        /// Column name of Dwell Time to be used for running optimize jobs for the project
        /// </summary>
        public const string PROJ_OPTDWELLTIME_COL = "OptDwellTime";

        /// <summary>
        /// Column name of Peak width, used to determine if the peak is not too wide
        /// </summary>
        public const string PROJ_PEAKWIDTH_COL = "PeakWidth";

        /// <summary>
        /// Column name of flag, if checked, user wants to use minimum datapoint value to determine good peaks
        /// </summary>
        public const string PROJ_MINDATAPOINTS = "MinDataPoints";

        /// <summary>
        /// Column name of acq cycle time
        /// </summary>
        public const string PROJ_CYCLETIME_COL = "CycleTime";

        /// <summary>
        /// Column name of Max Dwell Time setup value
        /// </summary>
        public const string PROJ_MAXDWELLTIME_COL = "MaxDwellTime";

        /// <summary>
        /// Column name of the Compound List file path, if found
        /// </summary>
        public const string PROJ_COMPOUNDLIST_COL = "CompoundList";

        /// <summary>
        /// Column name of the selected Compound List file path, if found
        /// </summary>
        public const string PROJ_COMPOUNDLIST_SELECTED_COL = "SelectedCompoundList";

        /// <summary>
        /// Column name of the Charge States to be used for compound list generation
        /// </summary>
        public const string PROJ_CHARGESTATE_COL = "ChargeState";

        /// <summary>
        /// Column name of the Selected Charge States to be used for compound list generation
        /// </summary>
        public const string PROJ_SELECTEDCHARGESTATE_COL = "SelectedChargeState";

        /// <summary>
        /// Column name of the adduct list to be applied while generating compound list
        /// </summary>
        public const string PROJ_ADDUCTLIST_COL = "AdductList";

        /// <summary>
        /// Column name of the exclusion list to be applied while generating compound list
        /// </summary>
        public const string PROJ_EXCLUSTIONLIST_COL = "Exclusionlist";

        /// <summary>
        /// Column name of the date time when the optimization was performed
        /// </summary>
        public const string PROJ_DATEOPTIMIZED_COL = "DateOptimized";

        /// <summary>
        /// Column name of the instrument id for this optimization
        /// </summary>
        public const string PROJ_INSTRUMENTID_COL = "InstrumentID";

        /// <summary>
        /// Column name of the method list field
        /// </summary>
        public const string PROJ_METHODLIST_COL = "MethodList";

        /// <summary>
        /// Column name of the datafile location
        /// </summary>
        public const string PROJ_DATAFILEPATH_COL = "DatafilePath";

        /// <summary>
        /// Column name of the Output files storage path
        /// </summary>
        public const string PROJ_OUTPUTPATH_COL = "OutputFilesPath";

        /// <summary>
        /// Column name of MinimumScanMassAbsolute field, minimum mW to ignore
        /// </summary>
        public const string PROJ_MINLOWMASS_COL = "MinLowMass";

        /// <summary>
        /// Column name of MinimumScanMassPercent field, minimum mW to ignore as a % of the isolated mW
        /// </summary>
        public const string PROJ_MINLOWMASSPERCENT_COL = "MinLowMassInPercentage";

        /// <summary>
        /// Column name of Boolean value to ignore checking the most abundant precursor ion for compounds with adduct information
        /// </summary>
        public const string PROJ_IGNOREADDUCTPRIORITY_COL = "IgnoreAdductPriority";

        /// <summary>
        /// Column name of the sample introduction method field
        /// </summary>
        public const string PROJ_SAMPLE_INTRODUCTION_METHOD_COL = "SampleIntroductionMethod";

        /// <summary>
        /// Column name of the boolean flag to perform a multi compound/MRM optimization run
        /// </summary>
        public const string PROJ_MULTICOMPOUNDRUN_COL = "MultiCompoundMRMChecked";

        /// <summary>
        /// Column name of the boolean flag to determine if only the best MRM for a compound should be run
        /// </summary>
        public const string PROJ_RUNMRMOPTION_COL = "RunMRMOption";

        /// <summary>
        /// Column name of the boolean flag to ignore precusrors below a certain m/z value
        /// </summary>
        public const string PROJ_LOWMASSCUTOFF_CHECKED_COL = "MinLowMassCutOffChecked";

        /// <summary>
        /// Column name of the boolean flag to determine the state of the instrument after optimization,
        /// true, keep the instrument in standby mode,
        /// false, keep the instrument at Ready Mode
        /// </summary>
        public const string PROJ_INSTRUMENT_STANDBY_COL = "InstrumentStandByChecked";

        /// <summary>
        /// Column name of the binary data that stores the number of transitions to be stored from each compound optimization
        /// </summary>
        public const string PROJ_TRANS_TOBE_STORED = "TransitionsTobeStored";


        /// <summary>
        /// Column name of the binary data that stores the number of transitions to be saved from each compound optimization to export as part of mass hunter methods
        /// </summary>
        public const string PROJ_TRANS_FOR_METHODCREATION = "TransitionsForMethodCreation";

        /// <summary>
        /// Column name of the Fixed Cell Accelerator Voltage field
        /// </summary>
        public const string PROJ_FIXEDCELLACCELV_COL = "FixedCellAcceleratorVoltage";

        //COMPOUND TABLE
        /// <summary>
        /// Column Name for CompoundID
        /// </summary>
        public const string COMP_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column Name for CompoundName field
        /// </summary>
        public const string COMP_COMPNAME_COL = "CompoundName";

        /// <summary>
        /// Column Name for Formula field
        /// </summary>
        public const string COMP_FORMULA_COL = "Formula";

        /// <summary>
        /// Column Name for Nominal Mass field
        /// </summary>
        public const string COMP_NOMINALMASS_COL = "NominalMass";

        /// <summary>
        /// Column Name for GroupName field
        /// </summary>
        public const string COMP_GROUPNAME_COL = "GroupName";

        /// <summary>
        /// Column Name for MolecularWeight field
        /// </summary>
        public const string COMP_MOLECULARWEIGHT_COL = "MolecularWeight";

        /// <summary>
        /// Column Name for CAS number filed
        /// </summary>
        public const string COMP_CASNUMBER_COL = "CASNumber";

        /// <summary>
        /// Column Name for Chemical Class field
        /// </summary>
        public const string COMP_CHEMICALCLASS_COL = "ChemicalClass";

        /// <summary>
        /// Column Name for Synonyms field
        /// </summary>
        public const string COMP_SYNONYM_COL = "Synonym";

        /// <summary>
        /// Column Name for UserDefinedList field
        /// </summary>
        public const string COMP_USERDEFINEDLIST_COL = "UserDefinedList";

        /// <summary>
        /// Column Name for the User entered comments field
        /// </summary>
        public const string COMP_COMMENTS_COL = "UserNote";
        /// <summary>
        /// Column Name for the User entered Trade Name field
        /// </summary>
        public const string COMP_TRADENAME_COL = "TradeName";
        /// <summary>
        /// Column Name for the User entered Other Name field
        /// </summary>
        public const string COMP_OTHERNAMES_COL = "OtherNames";
        /// <summary>
        /// Column Name for the User entered Reference field
        /// </summary>
        public const string COMP_REFERENCE_COL = "Reference";
        /// <summary>
        /// Column Name for the User enterd Chem Spider field
        /// </summary>
        public const string COMP_CHEMSPIDER_COL = "ChemSpider";
        /// <summary>
        /// Column Name for the User entered IUPAC Name field
        /// </summary>
        public const string COMP_IUPACNAME_COL = "IUPAC Name";
        /// <summary>
        /// Column Name for the system assigned Agilent ID field
        /// </summary>
        public const string COMP_AGILENTID_COL = "Agilent ID";

        //COMPOUND RESULTS
        /// <summary>
        /// Column Name of CompoundID
        /// </summary>
        public const string COMPRESULT_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column Name of MethodID
        /// </summary>
        public const string COMPRESULT_METHODID_COL = OptimatorGlobals.METHOD_METHODID_COL;

        /// <summary>
        /// Column name of Flag to denote if peaks were found with the compound
        /// </summary>
        public const string COMPRESULT_FLAGGED_COL = "Flagged";

        /// <summary>
        /// Column name of FlagID to denote the failure reason
        /// </summary>
        public const string COMPRESULT_FLAGID_COL = "FlagID";

        /// <summary>
        /// Column name of Date and Time of the run
        /// </summary>
        public const string COMPRESULT_DATEOPTIMIZED_COL = "DateOptimized";

        /// <summary>
        /// Column name of Instrument ID
        /// </summary>
        public const string COMPRESULT_INSTRUMENTID_COL = "InstrumentID";

        /// <summary>
        /// Column name of Instrument Model
        /// </summary>
        public const string COMPRESULT_INSTRUMENTMODEL_COL = "InstrumentModel";

        /// <summary>
        /// Column name of Retention time
        /// </summary>
        public const string COMPRESULT_RETTIME_COL = "RetentionTime";

        /// <summary>
        /// Column name of RetentionTime Window field
        /// </summary>
        public const string COMPRESULT_RTWINDOW_COL = "RTWindow";

        /// <summary>
        /// Column name for the field that stores user entered amount information for results
        /// </summary>
        public const string COMPRESULT_AMOUNT_COL = "Amount";

        /// <summary>
        /// Column name for the field that stores the downstream regression method
        /// </summary>
        public const string COMPRESULT_REGMETHOD_COL = "RegMethod";
        
        //MSRESULT
        /// <summary>
        /// Column name of CompoundID
        /// </summary>
        public const string MSRESULT_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column name for MethodID
        /// </summary>
        public const string MSRESULT_METHODID_COL = OptimatorGlobals.METHOD_METHODID_COL;

        /// <summary>
        /// Column name for Precursor Ion being investgated
        /// </summary>
        public const string MSRESULT_PRECURSORION_COL = "PrecursorIon";

        /// <summary>
        /// Column name for metric stored for this observation
        /// </summary>
        public const string MSRESULT_ABUNDANCE_COL = "Abundance";

        /// <summary>
        /// Column name for the fragmentor voltage for this run
        /// </summary>
        public const string MSRESULT_FRAGMENTOR_COL = "Fragmentor";

        /// <summary>
        /// Column name for the charge state of the precursor ion for this run
        /// </summary>
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";

        /// <summary>
        /// Column name for the adduct forming the precursor ion for this run
        /// </summary>
        public const string MSRESULT_IONSPECIES_COL = "IonSpecies";

        //MS FRAGMENTOR TABLE

        /// <summary>
        /// Column name of CompoundID
        /// </summary>
        public const string MSFRAGMENTOR_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column name for MethodID
        /// </summary>
        public const string MSFRAGMENTOR_METHODID_COL = OptimatorGlobals.METHOD_METHODID_COL;

        /// <summary>
        /// Column name for Precursor Ion being investgated
        /// </summary>
        public const string MSFRAGMENTOR_PRECURSORION_COL = "PrecursorIon";

        /// <summary>
        /// Column name for the Fragmentor Voltage field
        /// </summary>
        public const string MSFRAGMENTOR_FRAGMENTOR_COL = "Fragmentor";

        /// <summary>
        /// Column name for metric stored for this observation
        /// </summary>
        public const string MSFRAGMENTOR_ABUNDANCE_COL = "Abundance";

        //MSMSRESULT
        /// <summary>
        /// Column name of CompoundID
        /// </summary>
        public const string MSMSRESULT_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column name for MethodID
        /// </summary>
        public const string MSMSRESULT_METHODID_COL = OptimatorGlobals.METHOD_METHODID_COL;

        /// <summary>
        /// Column name for Precurosr Ion being investigated
        /// </summary>
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";

        /// <summary>
        /// Column name for Product Ion being investigated
        /// </summary>
        public const string MSMSRESULT_PRODUCTION_COL = "ProductIon";

        /// <summary>
        /// Column name for Collion Energy value fo this observation
        /// </summary>
        public const string MSMSRESULT_CE_COL = "CollisionEnergy";

        /// <summary>
        /// Column name for the metrics comptued for this observation
        /// </summary>
        public const string MSMSRESULT_ABUNDANCE_COL = "Abundance";

        /// <summary>
        /// Column name for the Cell Accelerator voltage for this run
        /// </summary>
        public const string MSMSRESULT_CELLACCELV_COL = "CellAcceleratorVoltage";

        /// <summary>
        /// Column name for the boolean field indicating if this Product Ion is selected to be the primary MRM
        /// </summary>
        public const string MSMSRESULT_ISPRIMARYMRM_COL = "IsPrimaryMRM";

        /// <summary>
        /// Column name for the boolean field indicating if this Product Ion is selected to be one of the trigger MRMs
        /// </summary>
        public const string MSMSRESULT_ISTRIGGERMRM_COL = "IsTriggerMRM";

        /// <summary>
        /// Column name for the integer threshold value used for this Product Ion when its choen to be the primary MRM
        /// </summary>
        public const string MSMSRESULT_PRIMARYMRMTHRESH_COL = "PrimaryMRMThreshold";

        /// <summary>
        /// Column name for the integer field indicating the Triggering MRM Entrance Delay Time for use with 6495 Triple Quads
        /// </summary>
        public const string MSMSRESULT_TRIGGERENTRANCEDELAYTIME_COL = "TriggerEntranceDelayTime";

        /// <summary>
        /// Column name for the floating field indicating the Trigger Delay Time value for use with 6495 Triple Quads
        /// </summary>
        public const string MSMSRESULT_TRIGGERDELAYTIME_COL = "TriggerDelayTime";

        /// <summary>
        /// Column name for the floating field indicating the Trigger Window value for use with 6495 Triple Quads
        /// </summary>
        public const string MSMSRESULT_TRIGGERWINDOW_COL = "TriggerWindow";
        
        /// <summary>
        /// Column name for the integer field indicating the Trigger Threshold value to use with Triggering MRMs on 6400 Triple Quads
        /// </summary>
        public const string MSMSRESULT_TRIGGERMRMTHRESHOLD_COL = "TriggerMRMThreshold";

        /// <summary>
        /// Column name for the Cell Accelerator Voltage field
        /// </summary>
        public const string MSMSRESULT_CELLACCEVOL_COL = "CellAccVoltage";

        /// <summary>
        /// Column name for the Response Factor field
        /// </summary>
        public const string MSMSRESULT_RESPONSEFACTOR_COL = "ResponseFactor";

        /// <summary>
        /// Column name of the Product Ion's charge state
        /// </summary>
        public const string MSMSRESULT_PRODIONCHARGE_COL = "ProductIonCharge";

        /// <summary>
        /// Column name of the Product Ion's name
        /// </summary>
        public const string MSMSRESULT_PRODIONNAME_COL = "ProductIonName";

        /// <summary>
        /// Column name of the AAN Term
        /// </summary>
        public const string MSMSRESULT_AAN_TERM_COL = "AANTerm";

        /// <summary>
        /// Column name of the AAC Term
        /// </summary>
        public const string MSMSRESULT_AAC_TERM_COL = "AACTerm";

        /// <summary>
        /// Column name for the product ion formula
        /// </summary>
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";

        //MSMSCOLLISIONENERGY
        /// <summary>
        /// Column name of CompoundID
        /// </summary>
        public const string MSMSCOLLISIONENERGY_COMPID_COL = "CompoundID";

        /// <summary>
        /// Column name for MethodID
        /// </summary>
        public const string MSMSCOLLISIONENERGY_METHODID_COL = OptimatorGlobals.METHOD_METHODID_COL;

        /// <summary>
        /// Column name for Precurosr Ion being investigated
        /// </summary>
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";

        /// <summary>
        /// Column name for Product Ion being investigated
        /// </summary>
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL = "ProductIon";

        /// <summary>
        /// Column name for Collion Energy value fo this observation
        /// </summary>
        public const string MSMSCOLLISIONENERGY_CE_COL = "CollisionEnergy";

        /// <summary>
        /// Column name for the metrics comptued for this observation
        /// </summary>
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL = "Abundance";

        //EXCLUSION
        /// <summary>
        /// Column name of the Exclusion ID
        /// </summary>
        public const string EXCLUSION_ID_COL = "ExclusionID";
        /// <summary>
        /// Column name of the Exlusion name
        /// </summary>
        public const string EXCLUSION_NAME_COL = "ExclusionName";

        /// <summary>
        /// Column name of the Exlusion Formula
        /// </summary>
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";

        /// <summary>
        /// Column name of the Exlusion Mass
        /// </summary>
        public const string EXCLUSION_MASS_COL = "ExclusionMass";

        /// <summary>
        /// Column name of the Exclusion Threshold Abundance
        /// </summary>
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";

        /// <summary>
        /// Column name of the Exclusion Type
        /// </summary>
        public const string EXCLUSION_TYPE = "EType";

        //Adduct
        /// <summary>
        /// Column name of the adduct ID column
        /// </summary>
        public const string ADDUCT_ID_COL = "AdductId";

        /// <summary>
        /// column name of the adduct name column
        /// </summary>
        public const string ADDUCT_NAME_COL = "AdductName";

        /// <summary>
        /// Column name of the adduct mass column
        /// </summary>
        public const string ADDUCT_MASS_COL = "AdductMass";

        /// <summary>
        /// Column name of the polarity column
        /// </summary>
        public const string ADDUCT_POLARITY_COL = "Polarity";

        /// <summary>
        /// Door keeper to check if column "SystemDefault" is available
        /// </summary>
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault";

        //ProjectCompound
        
        /// <summary>
        /// Project Name Column of the Project Compound Table
        /// </summary>
        public const string PROJCOMP_PROJNAME_COL = "ProjectName";

        /// <summary>
        /// Compound ID Column of the Project Compound Table
        /// </summary>
        public const string PROJCOMP_COMPID_COL = "CompoundID";

        /// <summary>
        /// Delimiter saparated list to store Vial Number column of Project Compound Table
        /// </summary>
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";

        //Method
        /// <summary>
        /// Column name of methodid
        /// </summary>
        public const string METHOD_METHODID_COL = "ProjectMethodID";

        /// <summary>
        /// Column name of methodname
        /// </summary>
        public const string METHOD_METHODNAME_COL = "MethodName";

        /// <summary>
        /// Column name of polarity
        /// </summary>
        public const string METHOD_POLARITY_COL = "Polarity";

        /// <summary>
        /// Column name of ion source
        /// </summary>
        public const string METHOD_IONSOURCE_COL = "IonSource";

        /// <summary>
        /// Column name of ion mode
        /// </summary>
        public const string METHOD_IONMODE_COL = "IonMode";

        /// <summary>
        /// Column name of fragmentor from
        /// </summary>
        public const string METHOD_FRAGFROM_COL = "FragmentorFrom";

        /// <summary>
        /// Column name of fragmentor to
        /// </summary>
        public const string METHOD_FRAGTO_COL = "FragmentorTo";

        /// <summary>
        /// Column name of fragmentor step
        /// </summary>
        public const string METHOD_FRAGSTEP_COL = "FragmentorStep";

        /// <summary>
        /// Column name of ce from
        /// </summary>
        public const string METHOD_CEFROM_COL = "CEFrom";

        /// <summary>
        /// Column name of ce to
        /// </summary>
        public const string METHOD_CETO_COL = "CETo";

        /// <summary>
        /// Column name of ce step
        /// </summary>
        public const string METHOD_CESTEP_COL = "CEStep";

        /// <summary>
        /// Column name of Comment column
        /// </summary>
        public const string METHOD_COMMENT_COL = "Comments";
    }
}
