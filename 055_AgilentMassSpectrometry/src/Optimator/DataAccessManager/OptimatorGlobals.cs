/*
 * Collects the string names of the Optimator database tables and of each table's columns as
 * compile-time constants, grouped table by table. Because they are const, each value is copied
 * into the code that uses it when that code compiles. Several column strings recur across groups,
 * such as "CompoundID", "ProjectMethodID", "PrecursorIon" and "Abundance". Each of these is a
 * separate constant, so changing one leaves the others untouched. Some constant names differ from
 * their values in spelling or plurality, and the value string is what counts.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    /// <summary>
    /// Class for holding all Optimator DB constants
    /// </summary>
    internal class OptimatorGlobals
    {
        //========================= Table Names ======================

        public const string TABLE_PROJECT = "Project";
        /// <summary>
        /// The table strings are singular even where the constant name is plural, e.g.
        /// TABLE_MSRESULTS is "MSResult" and TABLE_ADDUCTS is "Adduct".
        /// </summary>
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

        //========================= Column Names ======================

        //
        //List of columns in the Project Table
        //
        public const string PROJ_PROJNAME_COL = "ProjectName";
        public const string PROJ_PROJTYPE_COL = "ProjectType";
        /// <summary>
        /// The fragmentor range is stored as from, to and step values, plus a fine step whose
        /// Checked column follows it.
        /// </summary>
        public const string PROJ_FRAGFROM_COL = "FragmentorFrom";
        public const string PROJ_FRAGTO_COL = "FragmentorTo";
        public const string PROJ_FRAGSTEP_COL = "FragmentorStep";
        public const string PROJ_FRAGFINESTEP_COL = "FragmentorFineStep";
        public const string PROJ_FRAGFINESTEP_CHECKED_COL = "FragmentorFineStepChecked";

        /// <summary>
        /// Three columns for a fixed fragmentor: the value, a Checked flag and an overwrite Checked
        /// flag.
        /// </summary>
        public const string PROJ_FIXEDFRAGMENTOR_COL = "FixedFragmentor";
        public const string PROJ_FIXEDFRAGMENTOR_CHECKED_COL = "FixedFragmentorChecked";
        public const string PROJ_FIXEDFRAGMENTOR_OVERWRITE_CHECKED_COL = "FixedFragmentorOverwriteChecked";

        /// <summary>
        /// The collision energy columns follow the same From/To/Step/FineStep/Checked pattern as
        /// the fragmentor columns above.
        /// </summary>
        public const string PROJ_CEFROM_COL = "CEFrom";
        public const string PROJ_CETO_COL = "CETo";
        public const string PROJ_CESTEP_COL = "CEStep";
        public const string PROJ_CEFINESTEP_COL = "CEFineStep";
        public const string PROJ_CEFINESTEP_CHECKED_COL = "CEFineStepChecked";

        /// <summary>
        /// The constant names are spelled CEFROMULA, but their values are "CEFormulaChecked" and
        /// "CEFormulaOverwriteChecked".
        /// </summary>
        public const string PROJ_CEFROMULA_CHECKED_COL = "CEFormulaChecked";
        public const string PROJ_CEFROMULA_OVERWRITE_CHECKED_COL = "CEFormulaOverwriteChecked";
        /// <summary>
        /// Slope and intercept are two separate columns beside the CE formula flags.
        /// </summary>
        public const string PROJ_CESLOPE_COL = "CESlope";
        public const string PROJ_CEINTERCEPT_COL = "CEIntercept";

        public const string PROJ_OPTDWELLTIME_COL = "OptDwellTime";
        public const string PROJ_PEAKWIDTH_COL = "PeakWidth";
        /// <summary>
        /// This has no _COL suffix but names a Project column like its neighbours.
        /// </summary>
        public const string PROJ_MINDATAPOINTS = "MinDataPoints";
        public const string PROJ_CYCLETIME_COL = "CycleTime";
        public const string PROJ_MAXDWELLTIME_COL = "MaxDwellTime";
        public const string PROJ_COMPOUNDLIST_COL = "CompoundList";
        public const string PROJ_COMPOUNDLIST_SELECTED_COL = "SelectedCompoundList";
        public const string PROJ_CHARGESTATE_COL = "ChargeState";
        public const string PROJ_SELECTEDCHARGESTATE_COL = "SelectedChargeState";
        public const string PROJ_ADDUCTLIST_COL = "AdductList";
        /// <summary>
        /// The value ends in a lower-case "list" ("Exclusionlist"), unlike the other list columns,
        /// and the constant name reads EXCLUSTION.
        /// </summary>
        public const string PROJ_EXCLUSTIONLIST_COL = "Exclusionlist";
        public const string PROJ_DATEOPTIMIZED_COL = "DateOptimized";
        public const string PROJ_INSTRUMENTID_COL = "InstrumentID";
        public const string PROJ_METHODLIST_COL = "MethodList";
        public const string PROJ_DATAFILEPATH_COL = "DatafilePath";
        public const string PROJ_OUTPUTPATH_COL = "OutputFilesPath";
        public const string PROJ_MINLOWMASS_COL = "MinLowMass";
        /// <summary>
        /// The low mass setting has two columns, one plain and one suffixed InPercentage, plus a
        /// Checked flag further down under PROJ_LOWMASSCUTOFF_CHECKED_COL.
        /// </summary>
        public const string PROJ_MINLOWMASSPERCENT_COL = "MinLowMassInPercentage";
        public const string PROJ_IGNOREADDUCTPRIORITY_COL = "IgnoreAdductPriority";
        public const string PROJ_SAMPLE_INTRODUCTION_METHOD_COL = "SampleIntroductionMethod";
        /// <summary>
        /// The constant says MULTICOMPOUNDRUN, but the stored column is "MultiCompoundMRMChecked".
        /// </summary>
        public const string PROJ_MULTICOMPOUNDRUN_COL = "MultiCompoundMRMChecked";
        public const string PROJ_RUNMRMOPTION_COL = "RunMRMOption";
        public const string PROJ_LOWMASSCUTOFF_CHECKED_COL = "MinLowMassCutOffChecked";
        public const string PROJ_INSTRUMENT_STANDBY_COL = "InstrumentStandByChecked";

        public const string PROJ_TRANS_TOBE_STORED = "TransitionsTobeStored"; //Column Name to store the preset stored in Settings for number of transitions to be stored for each compound after optimization.

        public const string PROJ_TRANS_FOR_METHODCREATION = "TransitionsForMethodCreation"; //Column Name to store the preset stored in the project for number of transitions to be used for method creation

        /// <summary>
        /// This is the last Project column listed here.
        /// </summary>
        public const string PROJ_FIXEDCELLACCELV_COL = "FixedCellAcceleratorVoltage";

        //
        //List of columns in Compound Table
        //
        public const string COMP_COMPID_COL = "CompoundID";
        /// <summary>
        /// The compound ID column comes first in this group. The same "CompoundID" string also
        /// appears in the result, fragmentor, collision energy and project-compound groups.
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
        /// The constant is named COMMENTS, but the column value is "UserNote".
        /// </summary>
        public const string COMP_COMMENTS_COL = "UserNote";
        public const string COMP_TRADENAME_COL = "TradeName";
        public const string COMP_OTHERNAMES_COL = "OtherNames";
        public const string COMP_REFERENCE_COL = "Reference";
        public const string COMP_CHEMSPIDER_COL = "ChemSpider";
        /// <summary>
        /// These two values contain a space, unlike every other column name here, so any text that
        /// embeds them as identifiers must delimit them.
        /// </summary>
        public const string COMP_IUPACNAME_COL = "IUPAC Name";
        public const string COMP_AGILENTID_COL = "Agilent ID";        
        
        //
        //List of columns on CompoundResult Table
        //
        public const string COMPRESULT_COMPID_COL = "CompoundID";
        /// <summary>
        /// "ProjectMethodID" is also the value of METHOD_METHODID_COL and of each result group's
        /// METHODID constant.
        /// </summary>
        public const string COMPRESULT_METHODID_COL = "ProjectMethodID";
        /// <summary>
        /// Flagged and FlagID are two separate columns.
        /// </summary>
        public const string COMPRESULT_FLAGGED_COL = "Flagged";
        public const string COMPRESULT_FLAGID_COL = "FlagID";
        public const string COMPRESULT_DATEOPTIMIZED_COL = "DateOptimized";
        public const string COMPRESULT_INSTRUMENTID_COL = "InstrumentID";
        public const string COMPRESULT_INSTRUMENTMODEL_COL = "InstrumentModel";
        public const string COMPRESULT_RETTIME_COL = "RetentionTime";
        public const string COMPRESULT_RTWINDOW_COL = "RTWindow";
        public const string COMPRESULT_AMOUNT_COL = "Amount";
        public const string COMPRESULT_REGMETHOD_COL = "RegMethod";
        
        //
        //List of columns on MSResult Table
        //
        public const string MSRESULT_COMPID_COL = "CompoundID";
        /// <summary>
        /// MSResult repeats the compound and method ID strings, then adds precursor, abundance,
        /// fragmentor, charge and ion species columns.
        /// </summary>
        public const string MSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSRESULT_ABUNDANCE_COL = "Abundance";
        public const string MSRESULT_FRAGMENTOR_COL = "Fragmentor";
        public const string MSRESULT_PRECIONCHARGE_COL = "PrecursorIonCharge";
        public const string MSRESULT_IONSPECIES_COL = "IonSpecies";

        //
        //List of columns on MSFragmentor Table
        //
        public const string MSFRAGMENTOR_COMPID_COL = "CompoundID";
        /// <summary>
        /// MSFragmentor holds abundance per precursor ion and fragmentor value, keyed by the same
        /// compound and method ID strings.
        /// </summary>
        public const string MSFRAGMENTOR_METHODID_COL = "ProjectMethodID";
        public const string MSFRAGMENTOR_PRECURSORION_COL = "PrecursorIon";
        public const string MSFRAGMENTOR_FRAGMENTOR_COL = "Fragmentor";
        public const string MSFRAGMENTOR_ABUNDANCE_COL = "Abundance";

        //
        //List of columns on MSMSResult Table
        //
        public const string MSMSRESULT_COMPID_COL = "CompoundID";
        public const string MSMSRESULT_METHODID_COL = "ProjectMethodID";
        public const string MSMSRESULT_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSRESULT_PRODUCTION_COL = "ProductIon";
        public const string MSMSRESULT_CE_COL = "CollisionEnergy";
        public const string MSMSRESULT_ABUNDANCE_COL = "Abundance";
        /// <summary>
        /// This and MSMSRESULT_CELLACCEVOL_COL further down are distinct columns:
        /// "CellAcceleratorVoltage" and "CellAccVoltage".
        /// </summary>
        public const string MSMSRESULT_CELLACCELV_COL = "CellAcceleratorVoltage";
        /// <summary>
        /// Primary and trigger MRM each have an Is flag and a threshold column. The trigger also
        /// has entrance delay, delay and window columns.
        /// </summary>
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
        /// The constant has an AAC_ prefix, but its value is the plain "ProductFormula".
        /// </summary>
        public const string MSMSRESULT_AAC_PRODUCTFORMULA_COL = "ProductFormula";

        //
        //List of columns on MSMSCollisionEnergy Table
        //
        public const string MSMSCOLLISIONENERGY_COMPID_COL = "CompoundID";
        /// <summary>
        /// MSMSCollisionEnergy reuses the MSMSResult strings for compound, method, precursor,
        /// product, collision energy and abundance.
        /// </summary>
        public const string MSMSCOLLISIONENERGY_METHODID_COL = "ProjectMethodID";
        public const string MSMSCOLLISIONENERGY_PRECURSORION_COL = "PrecursorIon";
        public const string MSMSCOLLISIONENERGY_PRODUCTION_COL = "ProductIon";
        public const string MSMSCOLLISIONENERGY_CE_COL = "CollisionEnergy";
        public const string MSMSCOLLISIONENERGY_ABUNDANCE_COL = "Abundance";
 

        //
        //List of columns on ExclusionTable
        //
        public const string EXCLUSION_ID_COL = "ExclusionID";
        /// <summary>
        /// This group mixes _COL and suffix-free constants; EXCLUSION_TYPE's value is the short
        /// "EType".
        /// </summary>
        public const string EXCLUSION_NAME_COL = "ExclusionName";
        public const string EXCLUSION_FORMULA_COL = "ExclusionFormula";
        public const string EXCLUSION_MASS_COL = "ExclusionMass";
        public const string EXCLUSION_THRESABUNDANCE = "ExclusionThresholdAbundance";
        public const string EXCLUSION_TYPE = "EType";

        //
        //List of columns on Adduct Table
        //
        public const string ADDUCT_ID_COL = "AdductId";
        /// <summary>
        /// ADDUCT_SYSTEMDEFAULT has no _COL suffix but is also an Adduct column.
        /// </summary>
        public const string ADDUCT_NAME_COL = "AdductName";
        public const string ADDUCT_MASS_COL = "AdductMass";
        /// <summary>
        /// "Polarity" is also the value of METHOD_POLARITY_COL, so the Adduct and Method tables
        /// share this column name.
        /// </summary>
        public const string ADDUCT_POLARITY_COL = "Polarity";
        public const string ADDUCT_SYSTEMDEFAULT = "SystemDefault";

        //
        //List of columns on ProjectCompound and Method Tables
        //
        public const string PROJCOMP_PROJNAME_COL = "ProjectName";
        /// <summary>
        /// ProjectCompound reuses the Project and Compound name strings and adds a vial number.
        /// </summary>
        public const string PROJCOMP_COMPID_COL = "CompoundID";
        public const string PROJCOMP_VIALNUM_COL = "VialNumber";
        /// <summary>
        /// The Method table constants start here.
        /// </summary>
        public const string METHOD_METHODID_COL = "ProjectMethodID";
        public const string METHOD_METHODNAME_COL = "MethodName";
        public const string METHOD_POLARITY_COL = "Polarity";
        public const string METHOD_IONSOURCE_COL = "IonSource";
        public const string METHOD_IONMODE_COL = "IonMode";
        /// <summary>
        /// The Method fragmentor and CE range strings are identical to the Project ones, but the
        /// Method table has no fine-step or Checked columns.
        /// </summary>
        public const string METHOD_FRAGFROM_COL = "FragmentorFrom";
        public const string METHOD_FRAGTO_COL = "FragmentorTo";
        public const string METHOD_FRAGSTEP_COL = "FragmentorStep";
        public const string METHOD_CEFROM_COL = "CEFrom";
        public const string METHOD_CETO_COL = "CETo";
        public const string METHOD_CESTEP_COL = "CEStep";
        /// <summary>
        /// The constant is singular, but the column value is "Comments".
        /// </summary>
        public const string METHOD_COMMENT_COL = "Comments";

        
    
    }
}
