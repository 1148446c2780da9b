/*
 * Holds the settings of one optimizer project: its name and database, adduct and charge-state
 * lists, precursor and product exclusion masses, fragmentor and collision energy ranges, the
 * methods and compounds tables, and run options. Nearly all members are explicit implementations
 * of IOptimizerProjectInfo and are plain field reads and writes. Paired Set/Get methods keep a
 * value and its on/off flag together. The static Copy method moves settings from one project to
 * another through the interface, building a fresh target object. It also decides whether the
 * methods and compounds tables bring their rows along or only their columns.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using Agilent.MassSpectrometry.Optimator.Shared;


namespace Agilent.MassSpectrometry.Optimator
{
    #region OptimizerProjectInfo
    /// <summary>
    /// This class encapsulates the project level information of an Optimizer project
    /// </summary>
    public class OptimizerProjectInfo : IOptimizerProjectInfo
    {
        #region Class Constructor
        /// <summary>
        /// Constructor for Optimizer project setup; It requires a valid project name
        /// </summary>
        /// <param name="projectName">Name of the project for creation/deletion</param>
        public OptimizerProjectInfo(string projectName, string databaseName)
        {
            // Only the project name is validated; databaseName is stored as given, even if null or
            // empty. Copy depends on this check too, because it rebuilds the target from the
            // target's own ProjectName.
            if (string.IsNullOrEmpty(projectName))
            {
                throw new Exception("Project Name is empty/null");
            }

            m_projectName = projectName;
            m_databaseName = databaseName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The members below are explicit interface implementations, so they can be reached only
        /// through a reference typed as IOptimizerProjectInfo. ProjectName and DatabaseName have no
        /// setter and stay as the constructor left them.
        /// </summary>
        string IOptimizerProjectInfo.ProjectName
        {
            get { return m_projectName; }
        }
        Shared.OPTIMIZER_PROJECT_TYPE IOptimizerProjectInfo.ProjectType
        {
            get { return m_projectType; }
            set { m_projectType = value; }
        }
        string IOptimizerProjectInfo.DatabaseName
        {
            get { return m_databaseName; }
        }
        /// <summary>
        /// The adduct and charge-state properties hand out and store the list object itself, so a
        /// caller who edits the returned list changes this project. A null that is set is stored
        /// as-is, and Copy will then throw when it calls ToArray on it.
        /// </summary>
        List<string> IOptimizerProjectInfo.NegativeAdducts
        {
            get { return m_negativeAdducts; }
            set { m_negativeAdducts = value; }
        }
        List<string> IOptimizerProjectInfo.PositiveAdducts
        {
            get { return m_positiveAdducts; }
            set { m_positiveAdducts = value; }
        }
        List<float> IOptimizerProjectInfo.ChargeStates
        {
            get { return m_chargeStates; }
            set { m_chargeStates = value; }
        }
        bool IOptimizerProjectInfo.UseMostAbundantPrecursorIon
        {
            set { m_bUseMostAbundantPrecursorIon = value; }
            get { return m_bUseMostAbundantPrecursorIon; }
        }
        float IOptimizerProjectInfo.MinimumScanMassAbsolute
        {
            set { m_minimumScanMassAbsolute = value; }
            get { return m_minimumScanMassAbsolute; }
        }
        int IOptimizerProjectInfo.MinimumScanMassPercent
        {
            set { m_minimumScanMassPercent = value; }
            get { return m_minimumScanMassPercent; }
        }
        /// <summary>
        /// Held as an int, not a bool; any value the caller sets is stored unchanged, and it starts
        /// at 0.
        /// </summary>
        int IOptimizerProjectInfo.LowMassCutOffChecked
        {
            set { m_lowMassCutOffChecked = value; }
            get { return m_lowMassCutOffChecked; }
        }
        /// <summary>
        /// Builds new lists from the arguments, so later edits to the caller's lists do not reach
        /// this project; the Range items themselves are carried over unchanged. If massRanges is
        /// null, the masses field has already been replaced before the NullReferenceException.
        /// </summary>
        void IOptimizerProjectInfo.SetExcludePrecursorMasses(List<float> masses, List<Range> massRanges)
        {
            m_excludePrecursorMasses = new List<float>(masses.ToArray());
            m_excludePrecursorMassRanges = new List<Range>(massRanges.ToArray());
        }
        /// <summary>
        /// Returns new lists on every call, so a caller who edits them leaves the stored exclusions
        /// untouched. Before any Set call, both come back empty rather than null, because the
        /// fields start as empty lists.
        /// </summary>
        void IOptimizerProjectInfo.GetExcludePrecursorMasses(out List<float> masses, out List<Range> massRanges)
        {
            masses = new List<float>(m_excludePrecursorMasses.ToArray());
            massRanges = new List<Range>(m_excludePrecursorMassRanges.ToArray());
        }
        long IOptimizerProjectInfo.PrecursorMinIonAbundance
        {
            get { return m_precursorMinIonAbundance; }
            set { m_precursorMinIonAbundance = value; }
        }
        /// <summary>
        /// Same copying rule as the precursor exclusions, new lists in and new lists out, applied
        /// here to the product-ion exclusions.
        /// </summary>
        void IOptimizerProjectInfo.SetExcludeProductMasses(List<float> masses, List<Range> massRanges)
        {
            m_excludeProductMasses = new List<float>(masses.ToArray());
            m_excludeProductMassRanges = new List<Range>(massRanges.ToArray());
        }
        void IOptimizerProjectInfo.GetExcludeProductMasses(out List<float> masses, out List<Range> massRanges)
        {
            masses = new List<float>(m_excludeProductMasses.ToArray());
            massRanges = new List<Range>(m_excludeProductMassRanges.ToArray());
        }
        long IOptimizerProjectInfo.ProductMinIonAbundance
        {
            get { return m_productMinIonAbundance; }
            set { m_productMinIonAbundance = value; }
        }
        /// <summary>
        /// Same sharing rule as the adduct lists: the stored list is the caller's own object.
        /// </summary>
        List<string> IOptimizerProjectInfo.NeutralLosses
        {
            set { m_neutralLosses = value; }
            get { return m_neutralLosses; }
        }
        /// <summary>
        /// Stores the given Range reference; Copy builds a new Range from it for the target instead
        /// of sharing it. It starts as a 0 to 0 range.
        /// </summary>
        Range IOptimizerProjectInfo.FragmentorRange
        {
            set { m_fragmentorRange = value; }
            get { return m_fragmentorRange; }
        }
        /// <summary>
        /// Keeps the fine step and its flag together. The step is stored even when the flag is
        /// false, and GetFineFragmentor returns both exactly as last set.
        /// </summary>
        void IOptimizerProjectInfo.SetFineFragmentor(float fineStepFrag, bool bDoFineFrag)
        {
            m_fineStepFrag = fineStepFrag;
            m_bDoFineFrag = bDoFineFrag;
        }
        void IOptimizerProjectInfo.GetFineFragmentor(out float fineFrag, out bool bDoFineFrag)
        {
            fineFrag = m_fineStepFrag;
            bDoFineFrag = m_bDoFineFrag;
        }
        /// <summary>
        /// Both parts are replaced on every call, and the flag cannot be changed on its own. To
        /// toggle it, a caller must pass the current fixed value back in.
        /// </summary>
        void IOptimizerProjectInfo.SetFixedFragmentor(float fixedFrag, bool bUseFixedFrag)
        {
            m_fixedFrag = fixedFrag;
            m_bUseFixedFrag = bUseFixedFrag;
        }
        void IOptimizerProjectInfo.GetFixedFragmentor(out float fixedFrag, out bool bUseFixedFrag)
        {
            fixedFrag = m_fixedFrag;
            bUseFixedFrag = m_bUseFixedFrag;
        }
        Range IOptimizerProjectInfo.CERange
        {
            set { m_CERange = value; }
            get { return m_CERange; }
        }
        /// <summary>
        /// Slope, intercept and the flag that turns the formula on are replaced together; all three
        /// start at zero or false.
        /// </summary>
        void IOptimizerProjectInfo.SetCEFormula(float slope, float intercept, bool bUseCEFormula)
        {
            m_CESlope = slope;
            m_CEIntercept = intercept;
            m_bUseCEFormula = bUseCEFormula;
        }
        void IOptimizerProjectInfo.GetCEFormula(out float slope, out float intercept, out bool bUseCEFormula)
        {
            slope = m_CESlope;
            intercept = m_CEIntercept;
            bUseCEFormula = m_bUseCEFormula;
        }
        /// <summary>
        /// Counterpart of SetFineCE below; it returns 0 and false until SetFineCE has been called.
        /// </summary>
        void IOptimizerProjectInfo.GetFineCE(out float fineStepCE, out bool bDoFineCE)
        {
            fineStepCE = m_fineStepCE;
            bDoFineCE = m_bDoFineCE;
        }
        void IOptimizerProjectInfo.SetFineCE(float fineStepCE, bool bDoFineCE)
        {
            m_fineStepCE = fineStepCE;
            m_bDoFineCE = bDoFineCE;
        }
        /// <summary>
        /// Both tables start null and are never created in this class. Copy dereferences them, so a
        /// source project must have Methods and Compounds set before it is copied.
        /// </summary>
        DataTable IOptimizerProjectInfo.Methods
        {
            get { return m_dtMethods; }
            set { m_dtMethods = value; }
        }
        DataTable IOptimizerProjectInfo.Compounds
        {
            get { return m_dtCompounds; }
            set { m_dtCompounds = value; }
        }
        bool IOptimizerProjectInfo.PerformMultiCompoundMRMRun
        {
            set { m_bPerformMultiCompoundMRMRun = value; }
            get { return m_bPerformMultiCompoundMRMRun; }
        }
        /// <summary>
        /// Unlike the other run flags, this one defaults to true.
        /// </summary>
        bool IOptimizerProjectInfo.RunMRMOption
        {
            set { m_bRunMRMOption = value; }
            get { return m_bRunMRMOption; }
        }
        bool IOptimizerProjectInfo.PerformMultiChargedOptimization
        {
            set { m_bPerformMultiChargedOptimization = value; }
            get { return m_bPerformMultiChargedOptimization; }
        }
        string IOptimizerProjectInfo.OptimizerDataOutputPath
        {
            set { m_optimizerDataOutputPath = value; }
            get { return m_optimizerDataOutputPath; }
        }
        bool IOptimizerProjectInfo.InstrumentStandByMode
        {
            set { m_bInstrumentStandByMode = value; }
            get { return m_bInstrumentStandByMode; }
        }
        string IOptimizerProjectInfo.SampleIntroductionMethod
        {
            set { m_sampleIntroductionMethod = value; }
            get { return m_sampleIntroductionMethod; }
        }
        int IOptimizerProjectInfo.OptimizationDwellTime
        {
            set { m_optimizationDwellTime = value; }
            get { return m_optimizationDwellTime; }
        }
        bool IOptimizerProjectInfo.ReOptimizeCompounds
        {
            set { m_bReOptimizeCompounds = value; }
            get { return m_bReOptimizeCompounds; }
        }
        int IOptimizerProjectInfo.TransitionsTobeStored
        {
            set { m_TransitionsTobeStored = value; }
            get { return m_TransitionsTobeStored; }
        }
        int IOptimizerProjectInfo.TransitionsForMethodCreation
        {
            set { m_TransitionsForMethodCreation = value; }
            get { return m_TransitionsForMethodCreation; }
        }
        /// <summary>
        /// These two are public class members rather than explicit interface members, so they are
        /// reached through an OptimizerProjectInfo reference. Copy works only through
        /// IOptimizerProjectInfo and does not carry them over, so a copied target holds 0 and
        /// false.
        /// </summary>
        public void SetFixedCellAccelVoltage(float fixedCellAccelV, bool useCellAccelValue)
        {
            m_fixedCellAccelVoltage = fixedCellAccelV;
            m_useCellAccelValue = useCellAccelValue;
        }
        public void GetFixedCellAccelVoltage(out float fixedCellAccelV, out bool useCellAccelValue)
        {
            fixedCellAccelV = m_fixedCellAccelVoltage;
            useCellAccelValue = m_useCellAccelValue;
        }

        /// <summary>
        /// Returns false and leaves pTargetProjectInfo untouched when either argument is null;
        /// otherwise it returns true after replacing the target. bOnlyProjectLevelInformation only
        /// decides whether the Methods and Compounds tables keep their rows.
        /// </summary>
        public static bool Copy(ref IOptimizerProjectInfo pSourceProjectInfo, ref IOptimizerProjectInfo pTargetProjectInfo, bool bOnlyProjectLevelInformation)
        {
            if (pSourceProjectInfo == null || pTargetProjectInfo == null)
                return false;
            // The caller's old target object is not changed. Instead the ref variable is pointed
            // at a new instance that keeps only the old target's name and database, and every
            // other setting comes from the source. The constructor throws here if the old target's
            // ProjectName is null or empty.
            pTargetProjectInfo = new OptimizerProjectInfo(pTargetProjectInfo.ProjectName, pTargetProjectInfo.DatabaseName);

            pTargetProjectInfo.ProjectType = pSourceProjectInfo.ProjectType;
            // List settings are copied into new lists, so source and target do not share list
            // objects. A null list on the source throws at these lines.
            pTargetProjectInfo.NegativeAdducts = new List<string>(pSourceProjectInfo.NegativeAdducts.ToArray());
            pTargetProjectInfo.PositiveAdducts = new List<string>(pSourceProjectInfo.PositiveAdducts.ToArray());
            pTargetProjectInfo.ChargeStates = new List<float>(pSourceProjectInfo.ChargeStates.ToArray());
            pTargetProjectInfo.UseMostAbundantPrecursorIon = pSourceProjectInfo.UseMostAbundantPrecursorIon;
            pTargetProjectInfo.MinimumScanMassAbsolute = pSourceProjectInfo.MinimumScanMassAbsolute;
            pTargetProjectInfo.MinimumScanMassPercent = pSourceProjectInfo.MinimumScanMassPercent;
            pTargetProjectInfo.LowMassCutOffChecked = pSourceProjectInfo.LowMassCutOffChecked;

            List<float> masses;
            List<Range> massRanges;
            // The same pair of locals carries the precursor exclusions and then the product
            // exclusions from source to target. The setters copy again, so the target's lists stay
            // independent of these locals. Example: two source masses, 100.5 and 200.1, become a
            // separate two-item list in the target.
            pSourceProjectInfo.GetExcludePrecursorMasses(out masses, out massRanges);
            pTargetProjectInfo.SetExcludePrecursorMasses(masses, massRanges);
            pTargetProjectInfo.PrecursorMinIonAbundance = pSourceProjectInfo.PrecursorMinIonAbundance;

            pSourceProjectInfo.GetExcludeProductMasses(out masses, out massRanges);
            pTargetProjectInfo.SetExcludeProductMasses(masses, massRanges);
            pTargetProjectInfo.ProductMinIonAbundance = pSourceProjectInfo.ProductMinIonAbundance;

            pTargetProjectInfo.NeutralLosses = new List<string>(pSourceProjectInfo.NeutralLosses.ToArray());

            // Builds a new Range from the source's range, so the target does not hold the source's
            // reference.
            pTargetProjectInfo.FragmentorRange = new Range(pSourceProjectInfo.FragmentorRange);
            float fineStepFrag = 0.0f;
            bool bDoFineFrag = false;
            pSourceProjectInfo.GetFineFragmentor(out fineStepFrag, out bDoFineFrag);
            pTargetProjectInfo.SetFineFragmentor(fineStepFrag, bDoFineFrag);

            // The fine-fragmentor locals are reset and reused to carry the fixed fragmentor value
            // and its use flag.
            fineStepFrag = 0.0f;
            bDoFineFrag = false;
            pSourceProjectInfo.GetFixedFragmentor(out fineStepFrag, out bDoFineFrag);
            pTargetProjectInfo.SetFixedFragmentor(fineStepFrag, bDoFineFrag);

            pTargetProjectInfo.CERange = new Range(pSourceProjectInfo.CERange);
            float Slope = 0.0f;
            float Intercept = 0.0f;
            bool bUseCEFormula = false;
            pSourceProjectInfo.GetCEFormula(out Slope, out Intercept, out bUseCEFormula);
            pTargetProjectInfo.SetCEFormula(Slope, Intercept, bUseCEFormula);

            float fineStepCE = 0.0f;
            bool bDoFineCE = false;
            pSourceProjectInfo.GetFineCE(out fineStepCE, out bDoFineCE);
            pTargetProjectInfo.SetFineCE(fineStepCE, bDoFineCE);

            // DataTable.Clone copies only the column structure, while DataTable.Copy copies the
            // structure and the rows. Example: a source Compounds table with 12 rows gives an
            // empty table with the same columns when the flag is true, and a 12-row table when it
            // is false.
            if (bOnlyProjectLevelInformation)
            {
                pTargetProjectInfo.Methods = pSourceProjectInfo.Methods.Clone();
                pTargetProjectInfo.Compounds = pSourceProjectInfo.Compounds.Clone();
            }
            else
            {
                pTargetProjectInfo.Methods = pSourceProjectInfo.Methods.Copy();
                pTargetProjectInfo.Compounds = pSourceProjectInfo.Compounds.Copy();
            }
            // The remaining settings are plain assignments of values and strings; strings cannot
            // change in place, so sharing them links nothing between the two projects.
            pTargetProjectInfo.PerformMultiCompoundMRMRun = pSourceProjectInfo.PerformMultiCompoundMRMRun;
            pTargetProjectInfo.RunMRMOption = pSourceProjectInfo.RunMRMOption;
            pTargetProjectInfo.PerformMultiChargedOptimization = pSourceProjectInfo.PerformMultiChargedOptimization;
            pTargetProjectInfo.OptimizerDataOutputPath = pSourceProjectInfo.OptimizerDataOutputPath;
            pTargetProjectInfo.InstrumentStandByMode = pSourceProjectInfo.InstrumentStandByMode;
            pTargetProjectInfo.OptimizationDwellTime = pSourceProjectInfo.OptimizationDwellTime;
            pTargetProjectInfo.SampleIntroductionMethod = pSourceProjectInfo.SampleIntroductionMethod;
            pTargetProjectInfo.TransitionsForMethodCreation = pSourceProjectInfo.TransitionsForMethodCreation;
            pTargetProjectInfo.TransitionsTobeStored = pSourceProjectInfo.TransitionsTobeStored;
            pTargetProjectInfo.ReOptimizeCompounds = pSourceProjectInfo.ReOptimizeCompounds;
            pTargetProjectInfo.PositiveAdducts = new List<string>(pSourceProjectInfo.PositiveAdducts.ToArray());

            return true;
        }
        #endregion

        #region Private Properties
        string m_projectName = string.Empty;
        /// <summary>
        /// A new project starts as NORMAL until ProjectType is set.
        /// </summary>
        Shared.OPTIMIZER_PROJECT_TYPE m_projectType = Shared.OPTIMIZER_PROJECT_TYPE.NORMAL;
        string m_databaseName = string.Empty;
		DataTable m_dtCompounds;
        DataTable m_dtMethods;
        List<string> m_negativeAdducts = new List<string>();
        List<string> m_positiveAdducts = new List<string>();
        List<float> m_chargeStates = new List<float>();
        List<float> m_excludePrecursorMasses = new List<float>();
        List<Range> m_excludePrecursorMassRanges = new List<Range>();
        List<float> m_excludeProductMasses = new List<float>();
        List<Range> m_excludeProductMassRanges = new List<Range>();
        bool m_bUseMostAbundantPrecursorIon = false;
        float m_minimumScanMassAbsolute = 0;
        int m_minimumScanMassPercent = 0;
        int m_lowMassCutOffChecked = 0;
        long m_precursorMinIonAbundance = 0;
        long m_productMinIonAbundance = 0;
        List<string> m_neutralLosses = new List<string>();
        Range m_fragmentorRange = new Range(0.0f, 0.0f);
        float m_fineStepFrag = 0.0f;
        bool m_bDoFineFrag = false;
        float m_fixedFrag = 0.0f;
        bool m_bUseFixedFrag = false;
        Range m_CERange = new Range(0.0f, 0.0f);
        float m_fineStepCE = 0.0f;
        bool m_bDoFineCE = false;
        float m_CESlope = 0.0f;
        float m_CEIntercept = 0;
        bool m_bUseCEFormula = false;
        bool m_bPerformMultiCompoundMRMRun = false;
        bool m_bRunMRMOption = true;
        bool m_bPerformMultiChargedOptimization = false;
        bool m_bInstrumentStandByMode = false;
        int m_optimizationDwellTime = 0;
        bool m_bReOptimizeCompounds = false;
        string m_optimizerDataOutputPath = string.Empty;
        string m_sampleIntroductionMethod = string.Empty;
        int m_TransitionsTobeStored = 0;
        int m_TransitionsForMethodCreation = 0;
        float m_fixedCellAccelVoltage = 0;
        bool m_useCellAccelValue = false;


        #endregion
    }

    #endregion
}
