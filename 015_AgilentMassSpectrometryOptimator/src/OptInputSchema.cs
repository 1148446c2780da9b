/*
 * Defines string constants for the names of three tables (OptParams, Method and Compound) and of
 * the columns in each, so code that builds or reads these tables can share one spelling. The class
 * holds no state and has no methods; every member is a public const string. Column constants carry
 * a prefix naming their table. The Fragmentor and CE range constants near the end also use the
 * OptParams prefix, even though they come after the Compound block.
 */
using System.Xml.Serialization;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// A static class cannot be instantiated, so members are reached as OptInputSchema.TABLE_... .
    /// C# copies const values into each calling assembly at compile time, so a changed value only
    /// reaches other assemblies once they are rebuilt.
    /// </summary>
    static public class OptInputSchema
    {
                  
        /// <summary>
        /// Table names; each value equals the suffix of its constant name.
        /// </summary>
        public const string TABLE_OptParams = "OptParams";
        public const string TABLE_Method = "Method";
        public const string TABLE_Compound = "Compound";

        /// <summary>
        /// Column names for the OptParams table; each value in this block matches the text after
        /// TABLE_OptParams_.
        /// </summary>
        public const string TABLE_OptParams_InputFrom = "InputFrom";
        public const string TABLE_OptParams_OptimizerDatabasePath = "OptimizerDatabasePath";
        public const string TABLE_OptParams_ProjectName = "ProjectName";
        public const string TABLE_OptParams_ProjectType = "ProjectType";
        public const string TABLE_OptParams_StudyName = "StudyName";
        public const string TABLE_OptParams_OptimizerDataOutputPath = "OptimizerDataOutputPath";
        public const string TABLE_OptParams_WorkListPath = "WorkListPath";
        public const string TABLE_OptParams_AcqMethod = "AcqMethod";
        public const string TABLE_OptParams_ReOptimizeCompounds = "ReOptimizeCompounds";
        public const string TABLE_OptParams_ReOptimizeDays = "ReOptimizeDays";

        /// <summary>
        /// Only the column names are fixed here; nothing in this class records the type or allowed
        /// range of the values stored under them.
        /// </summary>
        public const string TABLE_OptParams_PerformMultiCompoundRun = "PerformMultiCompoundRun";
        public const string TABLE_OptParams_PerformMultiChargedOptimization = "PerformMultiChargedOptimization";
        public const string TABLE_OptParams_PositiveAdducts = "PositiveAdducts";
        public const string TABLE_OptParams_NegativeAdducts = "NegativeAdducts";
        public const string TABLE_OptParams_ChargeState = "ChargeState";
        public const string TABLE_OptParams_UseMostAbundantPrecursorIon = "UseMostAbundantPrecursorIon";
        public const string TABLE_OptParams_ExcludePrecursorIons = "ExcludePrecursorIons";
        public const string TABLE_OptParams_ExcludeProductIons = "ExcludeProductIons";
        public const string TABLE_OptParams_NeutralLosses = "NeutralLosses";
        public const string TABLE_OptParams_MinimumPrecursorAbundance = "MinimumPrecursorAbundance";
        public const string TABLE_OptParams_MinimumProductAbundance = "MinimumProductAbundance";
        public const string TABLE_OptParams_MinimumScanMassAbsolute = "MinimumScanMassAbsolute";
        public const string TABLE_OptParams_MinimumScanMassPercent = "MinimumScanMassPercent";

        public const string TABLE_OptParams_SampleIntroductionMethod = "SampleIntroductionMethod";
        public const string TABLE_OptParams_OptimizationDwellTime = "OptimizationDwellTime";
        public const string TABLE_OptParams_AnalyticalMethodsDwellTime = "AnalyticalMethodsDwellTime";
        public const string TABLE_OptParams_InstrumentStandByMode = "InstrumentStandByMode";

        public const string TABLE_OptParams_TransitionsTobeStored = "TransitionsTobeStored";
        public const string TABLE_OptParams_TransitionsForMethodCreation = "TransitionsForMethodCreation";


        /// <summary>
        /// Column names for the Method table.
        /// </summary>
        public const string TABLE_Method_ProjectMethodID = "ProjectMethodID";
        public const string TABLE_Method_MethodName = "MethodName";
        public const string TABLE_Method_Polarity = "Polarity";
        public const string TABLE_Method_IonSource = "IonSource";
        public const string TABLE_Method_IonMode = "IonMode";
        public const string TABLE_Method_Comments = "Comments";

        public const string TABLE_Compound_CompoundName = "CompoundName";
        public const string TABLE_Compound_CompoundID = "CompoundID";
        public const string TABLE_Compound_ChemSpider = "ChemSpider";
        public const string TABLE_Compound_IUPACName = "IUPACName";
        public const string TABLE_Compound_AgilentID = "AgilentID";
        /// <summary>
        /// These two values are the same strings as TABLE_Method_ProjectMethodID and
        /// TABLE_Method_MethodName, so Compound and Method share identically named columns for
        /// these fields. Changing one value without the other makes the names diverge.
        /// </summary>
        public const string TABLE_Compound_ProjectMethodID = "ProjectMethodID";
        public const string TABLE_Compound_MethodName = "MethodName";
        public const string TABLE_Compound_RetentionTime = "RetentionTime";
        public const string TABLE_Compound_RTWindow = "RTWindow";
        public const string TABLE_Compound_Formula = "Formula";
        public const string TABLE_Compound_NominalMass = "NominalMass";
        public const string TABLE_Compound_VialNumber = "VialNumber";
        public const string TABLE_Compound_StudyGroups = "StudyGroups";
        public const string TABLE_Compound_PrecursorIon = "PrecursorIon";
        public const string TABLE_Compound_Fragmentor = "Fragmentor";

        public const string TABLE_Compound_ProductIon = "ProductIon";
        public const string TABLE_Compound_CollisionEnergy = "CollisionEnergy";


        public const string TABLE_Compound_ISTDFlag = "ISTDFlag";
        public const string TABLE_Compound_QC = "QC";

        /// <summary>
        /// Here the value differs from the constant's suffix: FragFrom maps to "FragmentorFrom".
        /// Searching by column text must therefore use the full word. The same holds for the
        /// fine-range constants and FixedFrag below.
        /// </summary>
        public const string TABLE_OptParams_FragFrom = "FragmentorFrom";
        public const string TABLE_OptParams_FragTo = "FragmentorTo";
        public const string TABLE_OptParams_FragStep = "FragmentorStep";
        public const string TABLE_OptParams_FragFineFrom = "FragmentorFineFrom";
        public const string TABLE_OptParams_FragFineTo = "FragmentorFineTo";
        public const string TABLE_OptParams_FragFineStep = "FragmentorFineStep";
        public const string TABLE_OptParams_FixedFrag = "FixedFragmentor";
  
        /// <summary>
        /// The CE constants follow the Fragmentor pattern: a From/To/Step range and a Fine
        /// From/To/Step range. Unlike the Fragmentor ones, their values equal their suffixes.
        /// </summary>
        public const string TABLE_OptParams_CEFrom = "CEFrom";
        public const string TABLE_OptParams_CETo = "CETo";
        public const string TABLE_OptParams_CEStep = "CEStep";
        public const string TABLE_OptParams_CEFineFrom = "CEFineFrom";
        public const string TABLE_OptParams_CEFineTo = "CEFineTo";
        public const string TABLE_OptParams_CEFineStep = "CEFineStep";
        public const string TABLE_OptParams_CESlope = "CESlope";
        public const string TABLE_OptParams_CEIntercept = "CEIntercept";
        /// <summary>
        /// The value "CellAccelVoltage" differs from the suffix FixedCellAccelV. It also drops the
        /// "Fixed" prefix that "FixedFragmentor" keeps.
        /// </summary>
        public const string TABLE_OptParams_FixedCellAccelV = "CellAccelVoltage";
    }
}
