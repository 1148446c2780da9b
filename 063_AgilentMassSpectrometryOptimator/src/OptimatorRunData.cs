/*
 * Holds the settings of one optimization run and turns worklist XML into per-method compound
 * entries. From those entries it works out the scan-segment counts, cycle times, parameter step
 * arrays and ion accept/reject decisions that the optimizer reads compound by compound. Settings
 * arrive through setters for adducts, charge states, exclusions, fragmentor and CE ranges, and
 * fixed values. They must be in place before SetCompoundsInfo, because GenerateCompoundInfo reads
 * the fixed-fragmentor, CE-formula and cell-voltage flags and may call GeneratePrecursorIons,
 * which needs the adduct arrays. Fine-step arrays are cached on first use for each compound and
 * cleared by PrepareStructuresForNextCompound, while the coarse steps persist for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.Optimator;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// The setters copy incoming arrays into new private arrays, and GetAdductIons,
    /// GetChargeStates, GetFragSteps and GetCESteps hand back fresh copies. Callers can therefore
    /// change their own arrays afterwards without altering the stored settings.
    /// </summary>
    public class OptimatorRunData : IOptRunData
    {
        /// <summary>
        /// This value has three jobs: the number of scans counted per product ion whose CE is known
        /// or comes from the CE formula, the divisor that turns the fragmentor range into a step
        /// size, and the smallest column count of the fine CE step array.
        /// </summary>
        private const int FINE_STEPS_FOR_KNOWN_CE = 5;

        /// <summary>
        /// Lower bound, inclusive, on the m/z of candidate precursors built from adducts or charge
        /// states; maxMass is the matching upper bound.
        /// </summary>
        float minMass;
        /// <summary>
        /// Adduct masses that getValidAdducts adds to a compound's mz to form candidate precursors.
        /// They are set by SetAdductIons and must be set before any compound without a known
        /// precursor is processed, since GetAdductIons reads their Length.
        /// </summary>
        float[] arrPosAdductIons;
        float[] arrNegAdductIons;
        /// <summary>
        /// Null when SetChargeStates received an empty array, so GetChargeStates then returns null
        /// as well.
        /// </summary>
        float[] arrChargeStates;
        /// <summary>
        /// Exclusion mass lists are non-null only when their flag was true in SetExclusionMasses;
        /// the selection rules index them only while the matching exclusion flags are on.
        /// </summary>
        float[] arrExclPrecIons;
        float[] arrExclProductIons;
        /// <summary>
        /// Parallel arrays: index i of From and To form one range. Precursor ranges are tested with
        /// exclusive bounds, product ranges with inclusive bounds.
        /// </summary>
        float[] arrExclPrecFrom;
        float[] arrExclPrecTo;
        float[] arrExclProductFrom;
        float[] arrExclProductTo;
        /// <summary>
        /// Masses subtracted from the selected precursor to predict product ions that
        /// ApplyProductSelectionRules rejects when loss exclusion is on.
        /// </summary>
        float[] arrNeutralLosses;
        /// <summary>
        /// Count of distinct compound keys built by GenerateCompoundInfo. A compound copied into
        /// several methods, or listed with several precursors, counts once per key, not once per
        /// XML node.
        /// </summary>
        int numCompounds;
        /// <summary>
        /// Master switches: when bExclPrecIons or bExclProductIons is false, the selection rules
        /// skip every abundance, mass, range and loss check on that side.
        /// </summary>
        bool bExclPrecIons;
        bool bExclProductIons;
        bool bExclPrecMasses;
        bool bExclPrecAbundance;
        bool bExclProdMasses;
        bool bExclProdAbundance;
        bool bExclProdLosses;

        /// <summary>
        /// Read by GenerateCompoundInfo to decide, per compound, whether the fixed fragmentor is
        /// applied and whether the CE formula is used. They are set by SetFixedFragmentor,
        /// SetFragmentorRange, SetCEFormula and SetCollisionEnergyRange.
        /// </summary>
        internal bool bUseFixedFragmentor;
        internal bool bUseFragmentorRange;
        internal bool bUseCEFormula;
        internal bool bUseCERange;

        /// <summary>
        /// Overhead added for every ion or segment in CalculateCycleTime, on top of the dwell time.
        /// </summary>
        float simOverheadTime;

        IonPolarity optPolarity;
        long minPrecursorAbundance;
        long minProductAbundance;
        float absoluteScanMass;
        int percentScanMass;

        /// <summary>
        /// Gates the charge-state precursor calculation and the product-above-precursor check. It
        /// is a separate field from bMultiChargedOptimization behind
        /// PerformMultiChargedOptimization.
        /// </summary>
        bool bMultiChargeOptimization;
        bool bGoIntoStandbyModeAfterOptimization;
        bool bRequireProductIonsGreaterThanPrecursor;
        bool bPerformMultiSIMMultiMRMRun;

        /// <summary>
        /// int.MaxValue converted to float, so there is in effect no upper m/z limit until MaxMass
        /// is set.
        /// </summary>
        float maxMass = int.MaxValue;
        /// <summary>
        /// Hydrogen m/z used when converting a neutral mass into a charged precursor m/z in
        /// GeneratePrecursorIons.
        /// </summary>
        float H_mz;

        //Sample introduction method : Lc or Mi
        SampleIntroductionMethod sampleMethod;

        /// <summary>
        /// arrFragmentorSteps and arrCESteps are the coarse steps and live for the whole run. The
        /// two fine arrays are filled by the first fine-step call for a compound and reset by
        /// PrepareStructuresForNextCompound.
        /// </summary>
        internal float[] arrFragmentorSteps;
        internal float[] arrFragmentorFineSteps;
        internal float[] arrCESteps;
        /// <summary>
        /// Rows are product ions and columns are CE steps; unused cells hold -1.
        /// </summary>
        internal float[,] arrCEFineSteps;
        /// <summary>
        /// Values copied into a compound by GenerateCompoundInfo when the fixed fragmentor or a
        /// known cell accelerator voltage applies.
        /// </summary>
        internal float fixedFragmentor;
        internal float fixedCellAccelV;

        // Fine fragmentor option
        bool bFineFragOpt;

        //multi compound run
        bool bMultiCompoundMRM;
        bool bRunMRMOption;

        //multi charged compound run
        bool bMultiChargedOptimization;

        // Fine CE option
        bool bFineCEOpt;

        /// <summary>
        /// fineFragStep sets both the spacing and the span of the fine fragmentor window.
        /// fineCEStep is set to 2 by GetCEFineStepsForAllProductIons when it is not positive.
        /// </summary>
        float fineFragStep;//fine frag step size
        float fineCEStep;//fine CE step size

        // Detailed report option
        bool bDetailedReport;

        // multi compound run type false for simple multiple compound run and true for
        // multi compoungd MRM run
        bool m_multiCompoundRunType;
        /// <summary>
        /// When set, this id is used for all compounds of a multi-compound run.
        /// </summary>
        string m_multiCompoundMethodId;
        bool m_multiCompoundMultiMethodRun;

        //name of the method being optimized
        string optMethodName;

        // data path name
        string optDataPath;

        // optimator run data directory
        string optRunDataDirectory;

        //name of the run_type being optimized
        DwellTimeCriterion dwellMode;   // criteria on which cycle time calculation is done

        // peak width
        int peakWidth;

        // minimum number of data points
        int minDataPoints;

        // constant cycle time or dwell time
        int constCycleTime;
        /// <summary>
        /// A positive DwellTimeConstant replaces the configured dwell time in CalculateCycleTime;
        /// zero or negative falls back to the configuration.
        /// </summary>
        int constDwellTime;

        bool bKnownPrecIon;
        bool bKnownProductIon;

        bool bUseMostAbundPrecIon;
        bool bUseEstimatedProductIonMZ;

        // Report location
        internal string strReportPath = string.Empty;
        // print preview report
        bool bPrintPreviewReport;

        // print detailed report
        bool bPrintDetailedReport;

        /// <summary>
        /// When false, GenerateCompoundInfo zeroes every compound's cellAccelV; SetFixedCellAccelV
        /// turns it on.
        /// </summary>
        bool m_knownCellAccelVoltage;
        //this project
        string strProject;

        /// <summary>
        /// Static, so its value is shared by every instance in the process and reached through
        /// IsOptimizerWorklistRun.
        /// </summary>
        static bool optimizerWorklistRun;

        //reference to results object
        OptimizerResults pResults;

        // active phase
        OPTIMATOR_PHASE activePhase;
        // datetime
        internal DateTime dateOptimized;

        // Collection of Methods associated with this project
        MethodInfoList m_MethodInfoList;

        List<string> m_MethodIDs = new List<string>();
        List<string> m_AllCompoundIDs = new List<string>();

        // XCT2: scan No,compound ID mapping
        public Dictionary<int, string> m_mapScanNoVsCmpdID = new Dictionary<int, string>();
        /// <summary>
        /// Filled by GenerateCompoundInfo. Each MethodInfo owns the CompoundInfo entries of that
        /// method, and the active method and compound are tracked inside this list.
        /// </summary>
        internal MethodInfoList Methods
        {
            get { return m_MethodInfoList; }
        }

        internal float SIMOverheadTime
        {
            get { return simOverheadTime; }
            set { simOverheadTime = value; }
        }

        // returns total number of methods to be optimized
        internal int MethodCount
        {
            // Depends on Methods, so it reads zero until SetCompoundsInfo has loaded methods.
            get { return Methods.Count; }
        }

        // retrieves the total number of compounds
        internal int CompoundCount
        {
            // Reflects only the last successful GenerateCompoundInfo pass.
            get { return numCompounds; }
        }

        // Active phase of optimizer
        internal OPTIMATOR_PHASE ActivePhase
        {
            get { return activePhase; }
            set { activePhase = value; }
        }

        internal bool MultiChargeOptimization
        {
            get { return bMultiChargeOptimization; }
            set { bMultiChargeOptimization = value; }
        }

        internal bool PerformMultiSIMMultiMRMRun
        {
            get { return bPerformMultiSIMMultiMRMRun; }
            set { bPerformMultiSIMMultiMRMRun = value; }
        }

        #region IOptRunData Members

        // maximum mass
        public float MaxMass
        {
            get { return maxMass; }
            set { maxMass = value; }
        }


        // minimum mass
        public float MinMass
        {
            get { return minMass; }
            set { minMass = value; }
        }

        //multi compound run
        public bool PerformMultiCompoundMRMRun
        {
            get { return bMultiCompoundMRM; }
            set { bMultiCompoundMRM = value; }
        }

        public bool RunMRMOption
        {
            get { return bRunMRMOption; }
            set { bRunMRMOption = value; }
        }

        public bool IsMultiCompoundMRMRun
        {
            get { return m_multiCompoundRunType; }
            set { m_multiCompoundRunType = value; }
        }

        // multi compound method id which is the sole method id for all compounds
        public string MultiCompoundMethodId
        {
            get { return m_multiCompoundMethodId; }
            set { m_multiCompoundMethodId = value; }
        }

        // multi charged compound run
        public bool PerformMultiChargedOptimization
        {
            get { return bMultiChargedOptimization; }
            set { bMultiChargedOptimization = value; }
        }


        // Go into Standby Mode After Optimization
        public bool GoIntoStandbyModeAfterOptimization
        {
            get { return bGoIntoStandbyModeAfterOptimization; }
            set { bGoIntoStandbyModeAfterOptimization = value; }
        }

        // fine tune fragmentor optimization
        public bool EnableFineFragOptimization
        {
            get { return bFineFragOpt; }
            set { bFineFragOpt = value; }
        }

        // detailed optimizer report
        public bool DetailedReport
        {
            get { return bDetailedReport; }
            set { bDetailedReport = value; }
        }


        // fine tune CE optimization
        public bool EnableFineCEOptimization
        {
            get { return bFineCEOpt; }
            set { bFineCEOpt = value; }
        }

        // polarity mode for optimization
        public IonPolarity PolarityMode
        {
            get { return optPolarity; }
            set { optPolarity = value; }
        }

        // minimum precursor ion abundance
        public long MinimumPrecursorAbundance
        {
            get { return minPrecursorAbundance; }
            set { minPrecursorAbundance = value; }
        }

        // minimum product ion abundance
        public long MinimumProductAbundance
        {
            get { return minProductAbundance; }
            set { minProductAbundance = value; }
        }

        // optimator method name
        public string OptimatorMethod
        {
            get { return optMethodName; }
            set { optMethodName = value; }
        }

        // optimator data path
        public string OptimatorDataPath
        {
            get { return optDataPath; }
            set { optDataPath = value; }
        }

        // dwell mode
        public DwellTimeCriterion DwellCalculationMode
        {
            get { return dwellMode; }
            set { dwellMode = value; }
        }

        // peak width
        public int CompoundPeakWidth
        {
            get { return peakWidth; }
            set { peakWidth = value; }
        }
        // minimum data points
        public int MinimumDataPointsAcrossCompoundPeak
        {
            get { return minDataPoints; }
            set { minDataPoints = value; }
        }

        // known cycle time in sec
        public int CycleTimeConstant
        {
            get { return constCycleTime; }
            set { constCycleTime = value; }
        }

        public int DwellTimeConstant
        {
            get { return constDwellTime; }
            set { constDwellTime = value; }
        }

        public string ProjectName
        {
            get { return strProject; }
            set { strProject = value; }
        }

        // known precursor ion mass
        public bool KnownPrecursorIon
        {
            get { return bKnownPrecIon; }
            set { bKnownPrecIon = value; }
        }

        // known product ion mass
        public bool KnownProductIons
        {
            get { return bKnownProductIon; }
            set { bKnownProductIon = value; }
        }

        public SampleIntroductionMethod SampleIntroductionMethod
        {
            get { return sampleMethod; }
            set { sampleMethod = value; }
        }


        // known cell accelerator voltage
        public bool KnownCellAccelVoltage
        {
            get { return m_knownCellAccelVoltage; }
            set { m_knownCellAccelVoltage = value; }
        }


        // multi-compound MRM run with multiple method
        public bool MultiCompoundMultiMethodRun
        {
            get { return m_multiCompoundMultiMethodRun; }
            set { m_multiCompoundMultiMethodRun = value; }
        }

        // absolute scan mass value
        public float MinimumScanMassAbsolute
        {
            get { return absoluteScanMass; }
            set { absoluteScanMass = value; }
        }

        // percent scan mass value
        public int MinimumScanMassPercent
        {
            get { return percentScanMass; }
            set { percentScanMass = value; }
        }

        // Use most abundant precursor ion rather than the first one to pass through exclusion
        public bool UseMostAbundantPrecursorIon
        {
            get { return bUseMostAbundPrecIon; }
            set { bUseMostAbundPrecIon = value; }
        }

        // hydrogen mz for multicharged optimization
        public float Hydrogen_mz
        {
            get { return H_mz; }
            set { H_mz = value; }
        }

        // Require that all product ions are greater than difference between adduct and last optimized precursor
        // Useful for Small Molecule identification runs
        public bool RequireProductIonsGreaterThanPrecursor
        {
            get { return bRequireProductIonsGreaterThanPrecursor; }
            set { bRequireProductIonsGreaterThanPrecursor = value; }
        }

        public bool UseEstimatedProductIonMZ
        {
            set { bUseEstimatedProductIonMZ = value; }
        }

        // True to create a report
        public bool PrintPreviewReport
        {
            get { return bPrintPreviewReport; }
            set { bPrintPreviewReport = value; }
        }

        public bool PrintDetailedReport
        {
            set { bPrintDetailedReport = value; }
        }

        // return report location
        public string ReportLocation
        {
            get { return strReportPath; }
        }

        // return optimator run data directory
        internal string OptimatorRunDataDirectory
        {
            get
            {
                // The directory name is generated on first read when the field is null or an
                // empty string.
                if (string.IsNullOrEmpty(optRunDataDirectory))
                    optRunDataDirectory = GenerateOptRunDirectory();
                return optRunDataDirectory;
            }
            // Storing null or an empty string makes the next read build a new directory name and
            // restamp dateOptimized.
            set
            {
                optRunDataDirectory = value;
            }
        }

        /// <summary>
        /// Static backing field: setting ProjectType on any instance changes it for all instances.
        /// </summary>
        static OPTIMIZER_PROJECT_TYPE projectType = OPTIMIZER_PROJECT_TYPE.NORMAL; // is the type of Project

        // SRM or GENERAL Project
        public OPTIMIZER_PROJECT_TYPE ProjectType
        {
            get
            {
                return projectType;
            }
            set
            {
                projectType = value;
            }
        }

        public static bool IsOptimizerWorklistRun
        {
            get
            {
                return optimizerWorklistRun;
            }
            set
            {
                optimizerWorklistRun = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Follows the active method to its active compound and returns that compound's results; it
        /// depends on both active selections having been set in Methods.
        /// </summary>
        public OptimizerResults GetResultsPtr()
        {
            return Methods.GetActiveMethodInfo().Compounds.GetActiveCompoundInfo().OptResults;
        }

        /// <summary>
        /// The method list is created with a reference back to this run data object.
        /// </summary>
        public OptimatorRunData()
        {
            m_MethodInfoList = new MethodInfoList(this);
        }

        // Get results pointer handle from Compound info structure

        public void GetResults(string methodID, string cmpdID, out string cmpdResultsXMLString,
                                out float[,] precIonRamps, out float[,] productIonRamps)
        {
            // Any failure, including an unknown method or compound id, is rethrown as an
            // OptimizerException that carries the original message.
            try
            {
                MethodInfo methodInfo = Methods.GetMethodInfo(methodID);
                CompoundInfo compInfo = methodInfo.Compounds.GetCompoundInfo(cmpdID);
                compInfo.OptResults.GetResults(out cmpdResultsXMLString, out precIonRamps, out productIonRamps);
            }
            catch (XmlException ex)
            {
                throw new OptimizerException(ex.Message + "SetCompoundsInfo failed with xml exception");
            }
            catch (Exception e)
            {
                throw new OptimizerException(e.Message);
            }
        }

        // this function reads the compounds from the worklist based on method ID
        private bool GenerateCompoundInfo(string xmlCompoundInfo, string xmlMethodInfo)
        {
            // Runs in two passes. The first pass builds a dictionary of CompoundInfo entries keyed
            // by compound id, method id and, when given, precursor text. The second pass attaches
            // each entry to its method. Any exception, such as a Compound node missing one of the
            // child elements read below, makes SelectSingleNode return null, is traced, and yields
            // false.
            const string TRACE_METHOD_NAME = @"OptimatorRunData.GenerateCompoundInfo";
            TraceMe.Entry((int)TracingAreas.WorkList, TRACE_METHOD_NAME);
            try
            {
                string strCmpd, methodID;
                float masstemp = -1.0f,
                    prodMasstemp = -1.0f,
                    eneryTemp = -1.0f;
                string compID = string.Empty;

                string strPrecIonMass = string.Empty;

                Dictionary<string, CompoundInfo> cmpdList = new Dictionary<string, CompoundInfo>();
                XmlDocument xmlDoc = new XmlDocument();

                // An empty compound list returns false before the method XML is read, so Methods
                // stays as the caller left it.
                if (string.IsNullOrEmpty(xmlCompoundInfo)) { return false; }
                // The method XML is loaded first, because the compound pass below needs
                // Methods.MethodMapping and Methods.GetMethodInfo.
                xmlDoc.LoadXml(xmlMethodInfo);
                Methods.Clear();
                foreach (XmlNode xNode in xmlDoc.SelectNodes("//Method"))
                {
                    Methods.Add(xNode);
                }

                xmlDoc.LoadXml(xmlCompoundInfo);

                foreach (XmlNode Node in xmlDoc.SelectNodes("//Compound"))
                {
                    // CompoundID and ProjectMethodID are read as raw text; ProjectMethodID may be
                    // empty, which selects the copy-into-every-method branch below.
                    strCmpd = Node.SelectSingleNode("CompoundID").InnerText;
                    methodID = Node.SelectSingleNode("ProjectMethodID").InnerText;
                    TraceMe.TraceInfo((int)TracingAreas.WorkList, TRACE_METHOD_NAME, String.Format("CompoundId : {0} , MethodId : {1}", strCmpd, methodID));

                    bool bKnownPrecursor = false;
                    // The precursor counts as known only when its text parses as a float. The
                    // parsed value's ToString form, not the raw text, later goes into the compound
                    // key, so "250.10" and "250.1" give the same key.
                    if (Single.TryParse(Node.SelectSingleNode("PrecursorIon").InnerText, out masstemp))
                    {
                        bKnownPrecursor = true;
                        strPrecIonMass = masstemp.ToString();
                    }
                    else strPrecIonMass = string.Empty;

                    bool bKnownProduct = false;
                    // Product and CE values are parsed only to learn whether they were given; the
                    // parsed numbers themselves are not stored here.
                    if (Single.TryParse(Node.SelectSingleNode("ProductIon").InnerText, out prodMasstemp))
                    {
                        bKnownProduct = true;
                    }

                    bool bKnownCE = false;
                    if (Single.TryParse(Node.SelectSingleNode("CollisionEnergy").InnerText, out eneryTemp))
                    {
                        bKnownCE = true;
                    }

                    // One compound with an empty Fragmentor element switches the whole run to a
                    // multi-SIM multi-MRM run. The flag is never cleared in this method, so it
                    // stays on for every later compound.
                    if (!PerformMultiSIMMultiMRMRun
                        && string.IsNullOrEmpty(Node.SelectSingleNode("Fragmentor").InnerText))
                    {
                        PerformMultiSIMMultiMRMRun = true;
                    }

                    // With no method id, the compound is copied into every method in
                    // MethodMapping, keyed as "compound|method".
                    if (string.IsNullOrEmpty(methodID))
                    {
                        // for each method in MethodMapping create a new compound object
                        foreach (KeyValuePair<string, MethodInfo> kvp in Methods.MethodMapping)
                        {
                            CompoundInfo compInfo = new CompoundInfo(Node);
                            // Only for a compound with neither precursor nor product given while
                            // the fixed fragmentor is on: candidate precursors are generated, and
                            // when exactly one survives the mass window it becomes the known
                            // precursor at the fixed fragmentor. With two or more candidates the
                            // fixed fragmentor is only recorded, and GetSIMScanSegmentCount later
                            // counts one segment per candidate.
                            if (!bKnownPrecursor && !bKnownProduct && bUseFixedFragmentor)
                            {
                                float[] arrIons;
                                int numPrecIons;
                                GeneratePrecursorIons(out numPrecIons, out arrIons, compInfo);
                                if (bUseFixedFragmentor)
                                {
                                    compInfo.CompInfo.bUseFixedFragmentor = true;
                                    compInfo.CompInfo.fixedFragmentor = fixedFragmentor;

                                    if (numPrecIons == 1)
                                    {
                                        compInfo.CompInfo.bKnownPrecursorIon = true;
                                        compInfo.CompInfo.precIon = arrIons[0];
                                        compInfo.CompInfo.bKnownFragmentor = true;
                                        compInfo.CompInfo.fragmentor = fixedFragmentor;
                                    }
                                }
                            }
                            else if (bKnownPrecursor)
                            {
                                // A given precursor without its own fragmentor takes the fixed
                                // fragmentor, but only when no fragmentor range is in use.
                                if (!compInfo.CompInfo.bKnownFragmentor && bUseFixedFragmentor && !bUseFragmentorRange)
                                {
                                    compInfo.CompInfo.bKnownFragmentor = true;
                                    compInfo.CompInfo.fragmentor = fixedFragmentor;
                                }
                            }
                            if (bKnownProduct)
                            {
                                // A given product ion with no CE uses the CE formula only when the
                                // formula is on and the CE range is off.
                                if (!bKnownCE && bUseCEFormula && !bUseCERange)
                                {
                                    compInfo.CompInfo.bUseCEFormula = true;
                                }
                            }

                            // Without a known cell accelerator voltage every compound is set to 0.
                            // With one, a compound keeps its own value and only a missing value is
                            // filled from fixedCellAccelV.
                            if (!KnownCellAccelVoltage)
                                compInfo.CompInfo.cellAccelV = 0;
                            else if (!compInfo.CompInfo.bKnownCellAccelV)
                            {
                                compInfo.CompInfo.cellAccelV = fixedCellAccelV;
                                compInfo.CompInfo.bKnownCellAccelV = true;
                            }

                            compInfo.CompInfo.projectMethodID = kvp.Value.Method.methodID;
                            // A repeat of the same compound and method adds the node's product
                            // ions to the existing entry instead of creating a second compound.
                            compID = strCmpd + @"|" + compInfo.CompInfo.projectMethodID;
                            if (cmpdList.ContainsKey(compID))
                                cmpdList[compID].AddProductIons(Node);
                            else
                                cmpdList.Add(compID, compInfo);
                        }
                    }
                    else
                    {
                        // if method ID is not empty the consider the method also for distinguishing compound
                        if (string.IsNullOrEmpty(strPrecIonMass))
                        {
                            // With a method id the key also carries the precursor when one was
                            // given. For example "A|M1|250.1" and "A|M1|300.2" stay separate
                            // compounds, while two rows "A|M1" merge their product ions.
                            compID = strCmpd + @"|" + methodID;
                        }
                        else
                        {
                            compID = strCmpd + "|" + methodID + "|" + strPrecIonMass;
                        }
                        if (cmpdList.ContainsKey(compID))
                            cmpdList[compID].AddProductIons(Node);
                        else
                        {
                            CompoundInfo compInfo = new CompoundInfo(Node);
                            if (!bKnownPrecursor && !bKnownProduct && bUseFixedFragmentor)
                            {
                                float[] arrIons;
                                int numPrecIons;
                                GeneratePrecursorIons(out numPrecIons, out arrIons, compInfo);
                                if (bUseFixedFragmentor)
                                {
                                    compInfo.CompInfo.bUseFixedFragmentor = true;
                                    compInfo.CompInfo.fixedFragmentor = fixedFragmentor;
                                    if (numPrecIons == 1)
                                    {
                                        compInfo.CompInfo.bKnownPrecursorIon = true;
                                        compInfo.CompInfo.precIon = arrIons[0];
                                        compInfo.CompInfo.bKnownFragmentor = true;
                                        compInfo.CompInfo.fragmentor = fixedFragmentor;
                                    }
                                }
                            }
                            else if (bKnownPrecursor)
                            {
                                if (!compInfo.CompInfo.bKnownFragmentor && bUseFixedFragmentor && !bUseFragmentorRange)
                                {
                                    compInfo.CompInfo.bKnownFragmentor = true;
                                    compInfo.CompInfo.fragmentor = fixedFragmentor;
                                }
                            }
                            if (!KnownCellAccelVoltage)
                                compInfo.CompInfo.cellAccelV = 0;
                            else
                                if (!compInfo.CompInfo.bKnownCellAccelV)
                                {
                                    compInfo.CompInfo.cellAccelV = fixedCellAccelV;
                                    compInfo.CompInfo.bKnownCellAccelV = true;
                                }
                            if (bKnownProduct)
                            {
                                if (!bKnownCE && bUseCEFormula && !bUseCERange)
                                {
                                    compInfo.CompInfo.bUseCEFormula = true;
                                }
                            }
                            cmpdList.Add(compID, compInfo);
                        }
                    }
                }
                // numCompounds counts dictionary keys, so merged rows count once.
                numCompounds = cmpdList.Count;

                MethodInfo info = null;
                foreach (KeyValuePair<string, CompoundInfo> kvp in cmpdList)
                {
                    methodID = kvp.Value.CompInfo.projectMethodID;
                    // Method name and polarity come from the owning method. The polarity text is
                    // compared case-insensitively with "Positive", and any other value, including
                    // empty, maps to Negative.
                    info = Methods.GetMethodInfo(methodID);
                    // Set the method name and polarity, if not the rest of the UI fails.
                    kvp.Value.CompInfo.methodName = info.Method.methodName;

                    if (String.Compare(info.Method.polarity, "Positive", true) == 0)
                        kvp.Value.CompInfo.polarity = IonPolarity.Positive;
                    else
                        kvp.Value.CompInfo.polarity = IonPolarity.Negative;

                    info.Compounds.Add(kvp.Value);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)TracingAreas.WorkList, TRACE_METHOD_NAME, ex);
                return false;
            }
            finally
            {
                TraceMe.Exit((int)TracingAreas.WorkList, TRACE_METHOD_NAME);
            }
        }

        //This function parses the xml string and populates the object with info
        public void SetCompoundsInfo(string xmlCompoundInfo, string xmlMethodInfo)
        {
            // Compound lists are cleared before the method list so no compounds are left attached
            // to dropped methods. A compound list that fails to parse throws, so no run goes on
            // with no or part of the compounds.
            for (int i = Methods.Count - 1; i >= 0; i--)
            {
                Methods.GetMethodInfo(i).Compounds.Clear();
            }
            Methods.Clear();
            if (!GenerateCompoundInfo(xmlCompoundInfo, xmlMethodInfo))
                throw new OptimizerException("SetCompoundsInfo failed");
        }

        /// <summary>
        /// Counts SIM scan segments for one compound. Coarse pass: a known precursor needs one
        /// segment per coarse fragmentor step, or 0 when the fragmentor is also known. Otherwise
        /// the count is candidate precursors times coarse steps, or the candidate count alone under
        /// a fixed fragmentor without a range, with a single candidate giving 0. Fine pass: the
        /// configured fine step count unless the fragmentor is known or fine optimization is off.
        /// Any exception yields 0.
        /// </summary>
        internal int GetSIMScanSegmentCount(CompoundInfo pCmpdInfo, bool bFineFragmentor)
        {
            try
            {
                if (!bFineFragmentor)
                {
                    if (pCmpdInfo.CompInfo.bKnownPrecursorIon)
                    {
                        if (pCmpdInfo.CompInfo.bKnownFragmentor)
                            return 0;
                        else
                        {
                            if (arrFragmentorSteps == null)
                                return 0;
                            else
                                return arrFragmentorSteps.Length;
                        }
                    }

                    int unused;
                    float[] ions;
                    // The count returned in unused is the candidate precursor count.
                    // GeneratePrecursorIons can throw, for example when no adduct survives the
                    // mass window, and the catch below then turns that into 0 segments.
                    GeneratePrecursorIons(out unused, out ions, pCmpdInfo);

                    if (pCmpdInfo.CompInfo.bUseFixedFragmentor && !pCmpdInfo.CompInfo.bUseFragRange)
                    {
                        if (unused == 1)
                            return 0;
                        else
                            return unused;
                    }

                    // Example: 3 candidate precursors with 6 coarse fragmentor steps give 18
                    // segments.
                    return unused * arrFragmentorSteps.Length;
                }

                if (pCmpdInfo.CompInfo.bKnownFragmentor || !EnableFineFragOptimization)
                    return 0;

                return Optimizer.pConfig.numFineFragmentorSteps;

            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Builds a per-name total, because entries with the same compound name, for example one
        /// per precursor, add together. The result is the sum of all names for a multi-compound
        /// run, or the largest single name otherwise. Example: A has entries of 4 and 6 and B has
        /// 7, so a multi-compound run gets 17 and a single-compound run gets 10. A null method or
        /// any exception returns false with 0.
        /// </summary>
        internal bool GetMaxSIMScanSegmentCount(ref MethodInfo methodInfo, bool fineFrag, bool bMultiCompoundRun, out int maxScanSegments)
        {
            maxScanSegments = 0;
            try
            {
                if (methodInfo == null)
                    return false;

                CompoundInfo cmpdInfo;
                Dictionary<string, int> compoundSegmentCountMap = new Dictionary<string, int>();

                // create a map of compound name and total scan segments required
                // by counting (1 for each fixed fragmentor) or (number of sample ions for a Range) 
                for (int i = methodInfo.Compounds.Count - 1; i >= 0; i--)
                {
                    cmpdInfo = methodInfo.Compounds.GetCompoundInfo(i);

                    if (!compoundSegmentCountMap.ContainsKey(cmpdInfo.CompInfo.name))
                    {
                        compoundSegmentCountMap.Add(cmpdInfo.CompInfo.name, GetSIMScanSegmentCount(cmpdInfo, fineFrag));
                    }
                    else
                    {
                        compoundSegmentCountMap[cmpdInfo.CompInfo.name] += GetSIMScanSegmentCount(cmpdInfo, fineFrag);
                    }
                }

                // reset max scan segments count
                maxScanSegments = 0;

                //  if multi compound run then add all scan segments of each compound 
                if (bMultiCompoundRun)
                {
                    foreach (KeyValuePair<string, int> kvp in compoundSegmentCountMap)
                        maxScanSegments += kvp.Value;
                }
                else
                {
                    // if not multi compound, get the compound with max scan segments
                    foreach (KeyValuePair<string, int> kvp in compoundSegmentCountMap)
                    {
                        if (kvp.Value > maxScanSegments)
                            maxScanSegments = kvp.Value;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                maxScanSegments = 0;
                return false;
            }

        }
        /// <summary>
        /// Same per-name totalling as the SIM version, but using MRM segment counts. There is no
        /// null check: a null methodInfo throws inside the try and returns false with 0.
        /// </summary>
        internal bool GetMaxMRMScanSegmentCount(ref MethodInfo methodInfo, bool bMultiCompoundRun, out int maxScanSegments)
        {
            maxScanSegments = 0;
            try
            {
                CompoundInfo cmpdInfo = null;
                Dictionary<string, int> compoundsMap = new Dictionary<string, int>();
                for (int i = methodInfo.Compounds.Count - 1; i >= 0; i--)
                {
                    cmpdInfo = methodInfo.Compounds.GetCompoundInfo(i);
                    if (!compoundsMap.ContainsKey(cmpdInfo.CompInfo.name))
                    {
                        compoundsMap.Add(cmpdInfo.CompInfo.name, GetMRMScanSegmentCount(cmpdInfo));
                    }
                    else
                    {
                        compoundsMap[cmpdInfo.CompInfo.name] += GetMRMScanSegmentCount(cmpdInfo);
                    }
                }
                maxScanSegments = 0;

                if (bMultiCompoundRun)
                {
                    foreach (KeyValuePair<string, int> kvp in compoundsMap)
                        maxScanSegments += kvp.Value;
                }
                else
                {
                    foreach (KeyValuePair<string, int> kvp in compoundsMap)
                    {
                        if (kvp.Value > maxScanSegments)
                            maxScanSegments = kvp.Value;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For each product ion, 5 scans when the CE formula is on or a positive CE is listed at
        /// that index; otherwise one scan per coarse CE step between the first and last entries of
        /// arrCESteps, spaced by the configured MRM step. With no product ions yet, the configured
        /// product ion count is assumed. Example: 3 ions, only the first with a CE, and 9 coarse
        /// steps give 5+9+9=23. Exceptions are written to the console and rethrown.
        /// </summary>
        internal int GetMRMScanSegmentCount(CompoundInfo pCmpdInfo)
        {
            try
            {
                int totalProdIons = pCmpdInfo.CompInfo.prodIons.Count;
                if (totalProdIons == 0)
                    totalProdIons = Optimizer.pConfig.numProductIons;

                float startCE, endCE;
                AGTQQQSHAREDTYPESLib.SteppedRange qqqRange;
                try
                {
                    // The CE span is clipped to the instrument's CE range. If the range query
                    // fails, the unclipped span from arrCESteps is used instead, so
                    // SetCollisionEnergyRange must have run first.
                    qqqRange = Optimizer.pAdapter.GetParamRange(AGTQQQSHAREDTYPESLib.MSParameterType.MP_CE_R);
                    startCE = arrCESteps[0];
                    endCE = arrCESteps[arrCESteps.Length - 1];

                    // if the parameter falls out of QQQ limits, adjust
                    if (startCE < qqqRange.low)
                        startCE = qqqRange.low;
                    if (endCE > qqqRange.high) endCE = qqqRange.high;
                }
                catch (Exception)
                {
                    startCE = arrCESteps[0];
                    endCE = arrCESteps[arrCESteps.Length - 1];
                }

                float[] coarseSteps;
                Utilities.GenerateSteps(startCE, endCE, Optimizer.pConfig.MRMStepSize, out coarseSteps);
                long scans = 0;
                int cntCoarseSteps = coarseSteps.Length;
                for (int i = 0; i < totalProdIons; i++)
                {
                    if (pCmpdInfo.CompInfo.bUseCEFormula ||
                        (pCmpdInfo.CompInfo.collisionEnergy.Count > i &&
                           pCmpdInfo.CompInfo.collisionEnergy[i] > 0))
                    {
                        scans += FINE_STEPS_FOR_KNOWN_CE;
                    }
                    else
                    {
                        scans += cntCoarseSteps;
                    }
                }
                return (int)scans;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Cycle time is (dwell + overhead) multiplied by the ion count. Example: dwell 20,
        /// overhead 5 and 10 segments give 250. Zero segments give 0.
        /// </summary>
        private float CalculateCycleTime(int totalIons)
        {
            if (DwellTimeConstant > 0)
                return (float)(DwellTimeConstant * totalIons + simOverheadTime * totalIons);
            else
                return (float)(Optimizer.pConfig.dwellTime * totalIons + simOverheadTime * totalIons);
        }

        // Calculates cycle time for the given method
        public float GetFragCycleTime(string methodName, out int numberOfScanSegments)
        {
            // The method is matched by name case-insensitively, scanning from the end of the list,
            // and only the first match is used. An unknown name leaves 0 segments and returns a
            // cycle time of 0.
            MethodInfo methodInfo;
            CompoundInfo compInfo;
            numberOfScanSegments = 0;

            for (int i = Methods.Count - 1; i >= 0; i--)
            {
                methodInfo = Methods.GetMethodInfo(i);
                if (String.Compare(methodName, methodInfo.Method.methodName, true) == 0)
                {
                    // calculate number of SIM ions/scan segments needed for this method
                    for (int j = methodInfo.Compounds.Count - 1; j >= 0; j--)
                    {
                        compInfo = methodInfo.Compounds.GetCompoundInfo(j);
                        // Coarse counts only (bFineFragmentor false); GetFineFragCycleTime below
                        // does the same with fine counts.
                        numberOfScanSegments += GetSIMScanSegmentCount(compInfo, false);
                    }
                    break;
                }
            }
            return CalculateCycleTime(numberOfScanSegments);
        }
        // Calculates cycle time for the given method
        public float GetFineFragCycleTime(string methodName, out int numberOfScanSegments)
        {
            MethodInfo methodInfo;
            CompoundInfo compInfo;
            numberOfScanSegments = 0;

            for (int i = Methods.Count - 1; i >= 0; i--)
            {
                methodInfo = Methods.GetMethodInfo(i);
                if (String.Compare(methodName, methodInfo.Method.methodName, true) == 0)
                {
                    // calculate number of SIM ions/scan segments needed for this method
                    for (int j = methodInfo.Compounds.Count - 1; j >= 0; j--)
                    {
                        compInfo = methodInfo.Compounds.GetCompoundInfo(j);
                        // Fine counts: each compound contributes the configured fine step count
                        // unless its fragmentor is known or fine optimization is off.
                        numberOfScanSegments += GetSIMScanSegmentCount(compInfo, true);
                    }
                    break;
                }
            }
            return CalculateCycleTime(numberOfScanSegments);
        }

        public float GetProductScanCycleTime()
        {
            return 0;
        }

        // Returns cycle time for given method and number of product ions

        public float GetCECycleTime(string methodName, out int numberOfProductIons, out int numberOfScanSegments)
        {
            numberOfProductIons = 0;
            numberOfScanSegments = 0;

            MethodInfo methodInfo;
            CompoundInfo compInfo;
            for (int i = Methods.Count - 1; i >= 0; i--)
            {
                methodInfo = Methods.GetMethodInfo(i);
                if (String.Compare(methodName, methodInfo.Method.methodName, true) == 0)
                {
                    // Get total number of product ions for the specified method
                    for (int j = methodInfo.Compounds.Count - 1; j >= 0; j--)
                    {
                        compInfo = methodInfo.Compounds.GetCompoundInfo(j);
                        numberOfProductIons = compInfo.CompInfo.prodIons.Count;
                        // Cycle time is based on MRM segments summed over all compounds of the
                        // matched method.
                        numberOfScanSegments += GetMRMScanSegmentCount(compInfo);
                    }
                    break;
                }
            }
            return CalculateCycleTime(numberOfScanSegments);
        }

        //This function sets the list of adduct ions
        public void SetAdductIons(float[] posIons, float[] NegIons)
        {
            // Both arrays are copied. A null argument throws here and is rethrown, leaving the
            // earlier adduct arrays in place when posIons is null.
            try
            {
                arrPosAdductIons = new float[posIons.Length];
                arrNegAdductIons = new float[NegIons.Length];
                posIons.CopyTo(arrPosAdductIons, 0);
                NegIons.CopyTo(arrNegAdductIons, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // method to return a unique key for a compound corresponding to the optimizer scan no
        // the key in turn maps to results, info objects
        internal string GetCmpdKeyForScanNo(int scanNo)
        {
            // Returns an empty string for scan numbers with no recorded compound, so callers must
            // treat empty as "not found".
            if (m_mapScanNoVsCmpdID.ContainsKey(scanNo))
                return m_mapScanNoVsCmpdID[scanNo];

            return string.Empty;
        }

        /// <summary>
        /// Returns copies of both adduct arrays. It throws when SetAdductIons has not been called,
        /// because the stored arrays are still null.
        /// </summary>
        internal void GetAdductIons(out float[] posIons, out float[] negIons)
        {
            try
            {
                int size = arrPosAdductIons.Length;
                posIons = new float[size];
                arrPosAdductIons.CopyTo(posIons, 0);
                size = arrNegAdductIons.Length;
                negIons = new float[size];
                arrNegAdductIons.CopyTo(negIons, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //This function saves the charge states 
        public void SetChargeStates(float[] chargeStates)
        {
            // An empty array stores null rather than an empty copy; GeneratePrecursorIons with
            // MultiChargeOptimization on then reads Length of that null.
            if (chargeStates.Length > 0)
            {
                arrChargeStates = new float[chargeStates.Length];
                chargeStates.CopyTo(arrChargeStates, 0);
            }
            else
                arrChargeStates = null;
        }

        /// <summary>
        /// chargeStates is null when no charge states were stored, and otherwise a fresh copy.
        /// </summary>
        internal void GetChargeStates(out float[] chargeStates)
        {
            try
            {
                chargeStates = null;
                if (arrChargeStates != null)
                {
                    chargeStates = new float[arrChargeStates.Length];
                    arrChargeStates.CopyTo(chargeStates, 0);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //This function sets the exclusion masses for precursor and product ions
        public void SetExclusionMasses(bool bExcludePrecursorIons, float[] precursorMassList, 
            bool bExcludeProductIons, float[] productMassList)
        {
            try
            {
                // The flags are stored even when the matching list is not copied. A list is copied
                // only when its flag is true, and otherwise reset to null.
                bExclPrecIons = bExcludePrecursorIons;
                bExclProductIons = bExcludeProductIons;

                if (bExclPrecIons)
                {
                    arrExclPrecIons = new float[precursorMassList.Length];
                    precursorMassList.CopyTo(arrExclPrecIons, 0);
                }
                else
                    arrExclPrecIons = null;

                if (bExclProductIons)
                {
                    arrExclProductIons = new float[productMassList.Length];
                    productMassList.CopyTo(arrExclProductIons, 0);
                }
                else
                    arrExclProductIons = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //This function sets the exclusion mass ranges for precursor and product
        public void SetExclusionRanges(float[] precFrom, float[] precTo, float[] productFrom,
           float[] productTo)
        {
            // Both pairs must have matching lengths; a mismatch throws before any stored range is
            // replaced, so the earlier ranges stay.
            try
            {
                //Init
                if (precFrom.Length != precTo.Length || productFrom.Length != productTo.Length)
                    throw new Exception("Invalid input for SetExclusionRanges");

                // The To arrays are sized from the From lengths, which the length check above
                // makes equal to the To lengths.
                arrExclPrecFrom = new float[precFrom.Length];
                arrExclPrecTo = new float[precFrom.Length];

                // save precursor exclusion range
                int i = 0;
                for (i = 0; i < precFrom.Length; i++)
                {
                    arrExclPrecFrom[i] = precFrom[i];
                    arrExclPrecTo[i] = precTo[i];
                }

                arrExclProductFrom = new float[productFrom.Length];
                arrExclProductTo = new float[productFrom.Length];

                // save product exclusion range
                for (i = 0; i < productFrom.Length; i++)
                {
                    arrExclProductFrom[i] = productFrom[i];
                    arrExclProductTo[i] = productTo[i];
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //This function saves the neutral losses
        public void SetNeutralLosses(float[] massList)
        {
            // A null list throws; an empty list stores an empty array, so loss exclusion then
            // rejects nothing.
            arrNeutralLosses = new float[massList.Length];
            massList.CopyTo(arrNeutralLosses, 0);
        }

        //Precursor ions exclusion options
        public void SetPrecExclusionDetails(bool bExcludeMasses, bool bExcludeAbundance)
        {
            try
            {
                // These two flags only take effect while bExclPrecIons, set by SetExclusionMasses,
                // is true.
                bExclPrecMasses = bExcludeMasses;
                bExclPrecAbundance = bExcludeAbundance;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // product ion exclusion options
        public void SetProdExclusionDetails(bool bExcludeMasses, bool bExcludeAbundance,
            bool bExcludeLosses)
        {
            try
            {
                // These flags only take effect while bExclProductIons is true; loss exclusion also
                // needs SetNeutralLosses to have run.
                bExclProdMasses = bExcludeMasses;
                bExclProdAbundance = bExcludeAbundance;
                bExclProdLosses = bExcludeLosses;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // set the fragmentor values, also calculates the fragmentor steps
        public void SetFragmentorRange(float from, float to, float step, float fromFine,
            float toFine, float stepFine, bool bUseFragRange)
        {
            // Only from, to, stepFine and bUseFragRange are stored; the fine range bounds are not
            // kept here.
            try
            {
                // The coarse step is computed from the range rather than taken from the step
                // argument. Example: 60 to 160 gives (160-60)/5 = 20. Equal from and to give a
                // step of 0, and that value goes to GenerateSteps.
                step = (to - from) / FINE_STEPS_FOR_KNOWN_CE;
                Utilities.GenerateSteps(from, to, step, out arrFragmentorSteps);
                fineFragStep = stepFine;
                bUseFragmentorRange = bUseFragRange;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetFixedFragmentor(float fixedFragmentor, bool useFixedFragmentor)
        {
            this.fixedFragmentor = fixedFragmentor;
            bUseFixedFragmentor = useFixedFragmentor;
        }

        // sets the Collision energy values, calculates the coarse and fine collision energy steps
        public void SetCollisionEnergyRange(float from, float to, float step,
            float fromFine, float toFine, float stepFine, bool bUseCERange)
        {
            // The fine range bounds are not kept; only the fine step size and the range flag are
            // stored.
            try
            {
                this.bUseCERange = bUseCERange;
                // A span of exactly 5 is widened to 6 before the step is taken. Example: 10 to 15
                // becomes 10 to 16 with step 1.5; 0 to 40 gives step 10.
                if (to - from == 5)
                    to = to + 1;

                step = (to - from) / 4;
                Utilities.GenerateSteps(from, to, step, out arrCESteps);
                int total = arrCESteps.Length;

                // If GenerateSteps produced more than five values, only the first five are kept
                // and the last of them is replaced by the range end. This keeps the top CE in the
                // coarse list.
                if (total > 5)
                {
                    float[] coarseSteps = new float[arrCESteps.Length];
                    for (int i = 0; i < arrCESteps.Length; i++)
                        coarseSteps[i] = arrCESteps[i];

                    arrCESteps = new float[5];
                    for (int i = 0; i < arrCESteps.Length; i++)
                        arrCESteps[i] = coarseSteps[i];

                    arrCESteps[arrCESteps.Length - 1] = to;
                }
                fineCEStep = stepFine;
            }
            catch (Exception)
            {
                throw;
            }
        }

        // sets th CE formula slope and intercept values
        public void SetCEFormula(float slope, float intercept, bool bUseCEFormula)
        {
            // Only the flag is stored; slope and intercept are not kept in this class.
            this.bUseCEFormula = bUseCEFormula;
        }

        public void SetFixedCellAccelV(float fixedCellAccelV)
        {
            this.fixedCellAccelV = fixedCellAccelV;
            // Setting a fixed voltage also turns KnownCellAccelVoltage on, so compounds without
            // their own voltage get this one in GenerateCompoundInfo.
            KnownCellAccelVoltage = true;
        }

        /// <summary>
        /// Builds "&lt;project&gt;_&lt;timestamp&gt;" under OptimatorDataPath, with spaces in the
        /// project name replaced by underscores. Biomarker discovery projects use the timestamp
        /// alone. The timestamp is also stored in dateOptimized, so each regeneration restamps the
        /// run date.
        /// </summary>
        private string GenerateOptRunDirectory()
        {
            string optFullPath = "";
            dateOptimized = System.DateTime.Now;
            // Two-digit day, abbreviated month name, two-digit year, then hours, minutes and
            // seconds. The month abbreviation comes from the current culture.
            string optDate = dateOptimized.ToString("ddMMMyy_HHmmss");

            string strProj = ProjectName.Replace(" ", "_");

            if (ProjectType == OPTIMIZER_PROJECT_TYPE.BIOMARKER_DISCOVERY)
            {
                optFullPath = optDate;
            }
            else
            {
                optFullPath = strProj + "_" + optDate;
            }
            optFullPath = Path.Combine(OptimatorDataPath, optFullPath);

            return optFullPath;
        }

        // Gets the fragmentor steps arry
        internal void GetFragSteps(ref CompoundInfo cmpdInfo, ref MethodInfo methodInfo, out float[] steps)
        {
            // Priority order: the compound's own fragmentor, then the fixed fragmentor when no
            // range is used, then a copy of the coarse steps. steps stays null when none of these
            // applies and no coarse steps exist.
            steps = null;
            if (cmpdInfo.CompInfo.bKnownFragmentor)
            {
                steps = new float[1];
                steps[0] = cmpdInfo.CompInfo.fragmentor;
            }
            else
                if (cmpdInfo.CompInfo.bUseFixedFragmentor && !cmpdInfo.CompInfo.bUseFragRange)
                {
                    steps = new float[1];
                    steps[0] = cmpdInfo.CompInfo.fixedFragmentor;
                }
                else
                    if (arrFragmentorSteps != null)
                    {
                        steps = new float[arrFragmentorSteps.Length];
                        arrFragmentorSteps.CopyTo(steps, 0);
                    }
        }

        // Gets the collision energies steps array
        internal void GetCESteps(out float[] steps)
        {
            // A copy of the coarse CE steps, or null before SetCollisionEnergyRange has run.
            if (arrCESteps != null)
            {
                steps = new float[arrCESteps.Length];
                arrCESteps.CopyTo(steps, 0);
            }
            else
            {
                steps = null;
            }
        }

        /// <summary>
        /// Builds a window of fine fragmentor values around the fragmentor selected in the
        /// compound's results, clipped to the instrument range. Example: selected 120, 5 steps,
        /// step 5 gives a start of 120-12.5=107.5 and an end of 107.5+20=127.5. Instrument limits
        /// can shift the start up or the end down, which narrows the window.
        /// </summary>
        internal void GetFragmentorFineSteps(out float[] fineSteps, CompoundInfo pCmpdInfo)
        {
            try
            {
                int steps = Optimizer.pConfig.numFineFragmentorSteps;
                AGTQQQSHAREDTYPESLib.SteppedRange qqqRange = Optimizer.pAdapter.GetParamRange(AGTQQQSHAREDTYPESLib.MSParameterType.MP_FRAG_R);

                // create an array having numFineFragmentorSteps
                fineSteps = new float[steps];

                // center around the selected fragmentor
                float fragSelected = pCmpdInfo.OptResults.selectedFragmentor;

                // When fineFragStep is not positive, fineSteps stays the preallocated array of
                // zeros whose length is the configured step count.
                if (fineFragStep > 0)
                {
                    float fromFine = fragSelected - (steps * fineFragStep / 2);

                    if (fromFine < qqqRange.low)
                        fromFine = qqqRange.low;

                    float toFine = fromFine + (steps - 1) * fineFragStep;
                    if (toFine > qqqRange.high)
                        toFine = qqqRange.high;
                    Utilities.GenerateSteps(fromFine, toFine, fineFragStep, out fineSteps);
                }
                // Only the first call after PrepareStructuresForNextCompound caches the result;
                // later calls for the same compound return new arrays but leave the cache as it
                // was.
                if (arrFragmentorFineSteps == null)
                {
                    arrFragmentorFineSteps = new float[fineSteps.Length];
                    fineSteps.CopyTo(arrFragmentorFineSteps, 0);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        // this function generates collision energy steps for each product ion of the given compound
        internal void GetCEFineStepsForAllProductIons(out float[,] fineSteps, CompoundInfo pCmpdInfo)
        {
            try
            {
                // A compound with a known CE uses the separate configured step size for known CE,
                // so the coarse grid here can differ from the one GetMRMScanSegmentCount counted.
                int stepSize;
                // set step size for coarse steps
                if (pCmpdInfo.CompInfo.bKnownCollisionEnergy)
                {
                    stepSize = Optimizer.pConfig.MRMStepSizeForKnownCE;
                }
                else
                {
                    stepSize = Optimizer.pConfig.MRMStepSize;
                }

                // The row count comes from the product ions selected in the results, not from the
                // compound's own product ion list.
                int totalProdIons = pCmpdInfo.OptResults.arrSelectedProductIons.GetLength(0);
                float startCE, endCE;
                AGTQQQSHAREDTYPESLib.SteppedRange qqqRange;
                qqqRange = Optimizer.pAdapter.GetParamRange(AGTQQQSHAREDTYPESLib.MSParameterType.MP_CE_R);
                startCE = arrCESteps[0];

                if (startCE < qqqRange.low)
                    startCE = qqqRange.low;

                endCE = arrCESteps[arrCESteps.Length - 1];

                if (endCE > qqqRange.high)
                    endCE = qqqRange.high;

                float[] coarseSteps;
                Utilities.GenerateSteps(startCE, endCE, stepSize, out coarseSteps);
                int cntCoarseSteps = coarseSteps.Length;
                fineSteps = null;             
                // The column count is the larger of the coarse step count and five, so both the
                // coarse copy and the five centered fine values below fit in every row.
                if (coarseSteps.Length > FINE_STEPS_FOR_KNOWN_CE)
                {
                    //create an array to hold cntCoarseSteps collision energies for the number of product ions
                    fineSteps = new float[totalProdIons, cntCoarseSteps];
                }
                else
                {
                    //create an array to hold FINE_STEPS_FOR_KNOWN_CE collision energies for the number of product ions
                    fineSteps = new float[totalProdIons, FINE_STEPS_FOR_KNOWN_CE];
                }

                // Every cell starts at -1, which marks slots a row does not use: coarse rows
                // shorter than the column count, and fine rows cut short near zero.
                for (int i = 0; i < fineSteps.GetLength(0); i++)
                {
                    for (int j = 0; j < fineSteps.GetLength(1); j++)
                    {
                        fineSteps[i, j] = -1;
                    }
                }
                // The compound records the column count so later code knows how many CE slots each
                // row has.
                pCmpdInfo.CompInfo.cntCESteps = fineSteps.GetLength(1);
                // center fine steps around known CE
                for (int i = 0; i < totalProdIons; i++)
                {
                    // Known CE values are used only when their count equals the selected product
                    // ion count; otherwise every row gets the coarse steps.
                    if (pCmpdInfo.CompInfo.collisionEnergy.Count == totalProdIons)
                    {
                        float ceSelected = pCmpdInfo.CompInfo.collisionEnergy[i];
                        if (ceSelected > 0)
                        {
                            //left margin
                            float cemargin = (int)(ceSelected - stepSize * 2);
                            if (cemargin < 0)
                                cemargin = 0;
                            for (int j = 0; (j < FINE_STEPS_FOR_KNOWN_CE) && ((j * stepSize) + cemargin <= ceSelected + stepSize * 2); j++)
                            {
                                fineSteps[i, j] = (j * stepSize) + cemargin;
                            }

                            continue;
                        }
                    }
                    for (int j = 0; j < cntCoarseSteps; j++)
                    {
                        fineSteps[i, j] = coarseSteps[j];
                    }
                }

                // The fine CE step is given a default of 2 here when it was not positive.
                if (fineCEStep <= 0)
                {
                    fineCEStep = 2;
                }

                // As with the fragmentor, the copy is cached only on the first call after
                // PrepareStructuresForNextCompound.
                if (arrCEFineSteps == null)
                {
                    int rowSize = fineSteps.GetLength(0);
                    int colsize = fineSteps.GetLength(1);

                    arrCEFineSteps = new float[rowSize, colsize];
                    for (int i = 0; i < rowSize; i++)
                    {
                        for (int j = 0; j < colsize; j++)
                        {
                            arrCEFineSteps[i, j] = fineSteps[i, j];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        // function to return valid adduct ions for the given compound
        private void getValidAdducts(float[] posIons, float mz, out List<float> validAdducts)
        {
            // Each candidate is the adduct mass plus the compound mz, kept only inside the
            // inclusive [minMass, maxMass] window. Example: mz 300 with adducts 1.007 and 22.989
            // and maxMass 310 keeps 301.007 and drops 322.989.
            try
            {
                validAdducts = new List<float>();
                for (int i = 0; i < posIons.Length; i++)
                {
                    float mass = posIons[i] + mz;
                    if (mass <= maxMass && mass >= minMass)
                        validAdducts.Add(mass);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        //  This function generates precursor ions for the given compound based on the
        //  result of worklist reader process and the masswindow set
        internal void GeneratePrecursorIons(out int numIons, out float[] arrIons, CompoundInfo cmpdInfo)
        {
            // Returns the compound's own precursor when it is known. Otherwise candidates come
            // from charge states when MultiChargeOptimization is on, or from the adducts of the
            // compound's polarity. Any polarity other than Positive or Negative throws an
            // OptimizerException naming the compound.
            try
            {
                numIons = 0;
                if (cmpdInfo.CompInfo.bKnownPrecursorIon)
                {
                    // user knows the precursor, just return the array
                    arrIons = new float[1];
                    arrIons[0] = cmpdInfo.CompInfo.precIon;
                    numIons = 1;
                }
                else
                {
                    float[] posAdducts = null;
                    float[] negAdducts = null;
                    // This local shadows the field of the same name and receives a copy through
                    // GetChargeStates.
                    float[] arrChargeStates = null;
                    float mz = cmpdInfo.CompInfo.mz;
                    GetAdductIons(out posAdducts, out negAdducts);
                    GetChargeStates(out arrChargeStates);
                    if (cmpdInfo.CompInfo.polarity == IonPolarity.Positive)
                    {
                        if (MultiChargeOptimization)
                        {
                            numIons = arrChargeStates.Length;
                            List<float> tempIons = new List<float>();

                            for (int i = 0; i < arrChargeStates.Length; i++)
                            {
                                // (m/z charged * z + hydrogen mass) / z = M              
                                float ionMZ = (mz + arrChargeStates[i] * Hydrogen_mz) / arrChargeStates[i];
                                if (ionMZ <= maxMass && ionMZ >= minMass)
                                    tempIons.Add(ionMZ);
                            }
                            arrIons = tempIons.ToArray();
                        }
                        else
                        {
                            int unused;
                            numIons = GetIonsFromAdducts(cmpdInfo, posAdducts, out arrIons, out unused);
                        }
                    }
                    else if (cmpdInfo.CompInfo.polarity == IonPolarity.Negative)
                    {
                        if (MultiChargeOptimization)
                        {
                            numIons = arrChargeStates.Length;
                            List<float> tempIons = new List<float>();

                            for (int i = 0; i < arrChargeStates.Length; i++)
                            {
                                //(m/z charged * z - hydrogen mass) / z = M              
                                float ionMZ = (mz - arrChargeStates[i] * Hydrogen_mz) / arrChargeStates[i];
                                if (ionMZ <= maxMass && ionMZ >= minMass)
                                    tempIons.Add(ionMZ);
                            }
                            arrIons = tempIons.ToArray();
                        }
                        else
                        {
                            int unused;
                            numIons = GetIonsFromAdducts(cmpdInfo, negAdducts, out arrIons, out unused);
                        }
                    }
                    else
                    {
                        throw new OptimizerException("Invalid polarity for compound : "
                                                         + cmpdInfo.CompInfo.name);
                    }
                }
            }
            catch (OptimizerException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the number of adducts that land inside the mass window and copies those masses
        /// into arrIons in adduct order. unusedIndex receives the last valid index. A null adduct
        /// array gives 0 and an empty array; a non-null array with no valid adduct throws "too few
        /// adduct ions".
        /// </summary>
        private int GetIonsFromAdducts(CompoundInfo cmpdInfo, float[] ions, out float[] arrIons, out int unusedIndex)
        {
            int validAdducts = 0;
            if (ions != null)
            {
                List<float> tempIons;
                getValidAdducts(ions, cmpdInfo.CompInfo.mz, out tempIons);
                validAdducts = tempIons.Count;
                if (validAdducts == 0)
                    throw new OptimizerException("too few adduct ions");
                arrIons = new float[validAdducts];
                // get the precursor masses corresponding to valid adducts
                for (int i = 0; i < tempIons.Count; i++)
                    arrIons[i] = tempIons[i];
                unusedIndex = tempIons.Count - 1;
            }
            else
            {
                unusedIndex = 0;
                arrIons = new float[0];
            }
            return validAdducts;
        }

        //This function applies precursor selection rule based on excl masses and abundances
        internal void ApplyPrecursorSelectionRules(float[] ions, float[] abunds, out int selectedIndex)
        {
            // Marks each candidate precursor as excluded or kept, then picks one. selectedIndex
            // stays -1 when every ion is excluded or ions is empty. abunds must be at least as
            // long as ions.
            bool[] bExclude = new bool[ions.Length];
            selectedIndex = -1;
            try
            {
                float lowMargin = Optimizer.pConfig.lowMassMargin;
                float highMargin = Optimizer.pConfig.highMassMargin;

                for (int i = 0; i < ions.Length; i++)
                {
                    // Any ion below the configured product ion abundance threshold is dropped,
                    // even when exclusion is switched off.
                    if (abunds[i] < Optimizer.pConfig.productIonAbundThreshold)
                    {
                        // ion not present, exclude it from valid precursor ions
                        bExclude[i] = true;
                        continue;
                    }

                    // With precursor exclusion off, every ion that passed the threshold is kept
                    // without further checks.
                    if (!bExclPrecIons)
                        continue;

                    if (bExclPrecAbundance && abunds[i] < MinimumPrecursorAbundance)
                    {
                        bExclude[i] = true;
                        continue;
                    }

                    // Mass and range checks both depend on bExclPrecMasses. They need
                    // arrExclPrecIons from SetExclusionMasses with precursor exclusion on, and the
                    // range arrays from SetExclusionRanges.
                    if (bExclPrecMasses)
                    {
                        // compare against all precursor exclusion masses
                        for (int j = 0; j < arrExclPrecIons.Length; j++)
                        {
                            // An open window around each exclusion mass. Example: mass 200 with
                            // margins of 0.5 excludes 199.6 and 200.4 but keeps 199.5 and 200.5.
                            if (ions[i] > (arrExclPrecIons[j] - lowMargin) &&
                                ions[i] < (arrExclPrecIons[j] + highMargin))
                            {
                                bExclude[i] = true;
                                break;
                            }
                        }

                        if (bExclude[i])
                            continue;

                        // compare against all precursor exclusion ranges
                        for (int j = 0; j < arrExclPrecFrom.Length; j++)
                        {
                            // Range bounds are exclusive: an ion exactly at a From or To value is
                            // not excluded.
                            if (ions[i] > arrExclPrecFrom[j] && ions[i] < arrExclPrecTo[j])
                            {
                                bExclude[i] = true;
                                break;
                            }
                        }
                        if (bExclude[i])
                            continue;
                    }
                }

                // Now select the precursor ion
                if (!bUseMostAbundPrecIon)
                {
                    // Pick the first one that is not excluded
                    for (int i = 0; i < ions.Length; i++)
                    {
                        if (!bExclude[i])
                        {
                            selectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    // Pick the most abundant one
                    float maxAbundance = 0;
                    // Only a strictly larger abundance replaces the current pick, so among equal
                    // abundances the earliest ion wins. An ion with abundance 0 is never picked
                    // here.
                    for (int i = 0; i < ions.Length; i++)
                    {
                        if (!bExclude[i] && abunds[i] > maxAbundance)
                        {
                            maxAbundance = abunds[i];
                            selectedIndex = i;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        //This function applies product selection rule based on excl masses and abundances
        internal void ApplyProductSelectionRules(float mz, long maxAb, out bool bValid)
        {
            // Judges one product ion m/z against the active compound of the active method. The
            // tests run in order: above precursor, abundance, exclusion masses, exclusion ranges,
            // neutral losses. The first failing test sets bValid false and returns.
            try
            {
                bValid = true;

                float lowMargin = Optimizer.pConfig.lowMassMargin;
                float highMargin = Optimizer.pConfig.highMassMargin;

                MethodInfo methodInfo = Methods.GetActiveMethodInfo();
                CompoundInfo compInfo = methodInfo.Compounds.GetActiveCompoundInfo();
                // Only when both multi-charge optimization and the option are on: a product at or
                // below the selected precursor m/z is rejected.
                if (bMultiChargeOptimization && RequireProductIonsGreaterThanPrecursor)
                {
                    // Make sure Product Ion is greater than precursor!   
                    if (mz <= compInfo.OptResults.SelectedPrecursor)
                    {
                        bValid = false;
                        return;

                    }
                }

                // if not specified exclude ions but has high abundance, dont need to check in detail
                if (!bExclProductIons)
                    return;

                // maxAb is compared with the minimum product abundance only when abundance
                // exclusion is on.
                if (bExclProdAbundance && maxAb < MinimumProductAbundance)
                {
                    bValid = false;
                    return;
                }

                if (bExclProdMasses)
                {
                    // compare against all product exclusion masses
                    for (int j = 0; j < arrExclProductIons.Length; j++)
                    {
                        // Same open margin window as for precursors, around each product exclusion
                        // mass.
                        if (mz > (arrExclProductIons[j] - lowMargin) && mz < (arrExclProductIons[j] + highMargin))
                        {
                            bValid = false;
                            return;
                        }
                    }

                    // compare against all product exclusion ranges
                    for (int j = 0; j < arrExclProductFrom.Length; j++)
                    {
                        // Unlike the precursor ranges, product range bounds are inclusive. The
                        // ranges are checked only while mass exclusion is on, and need
                        // SetExclusionRanges to have run.
                        if (mz >= arrExclProductFrom[j] && mz <= arrExclProductTo[j])
                        {
                            bValid = false;
                            return;
                        }
                    }
                }

                if (bExclProdLosses)
                {
                    // find the neutral losses
                    // product = precursor - losses
                    // losses = precursor - product
                        for (int i = 0; i < arrNeutralLosses.Length; i++)
                        {
                            // Predicted product = selected precursor minus loss. Example:
                            // precursor 300 and loss 18 give 282, so with margins of 0.5 any m/z
                            // strictly between 281.5 and 282.5 is rejected.
                            float prod = compInfo.OptResults.SelectedPrecursor - arrNeutralLosses[i];

                            if (mz > prod - lowMargin && mz < prod + highMargin)
                            {
                                bValid = false;
                                return;
                            }
                        }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        // This function destroys old data and prepares the structure for next compound
        internal void PrepareStructuresForNextCompound()
        {
            // Clearing the caches lets the next compound's first fine-step calls store fresh
            // copies; coarse fragmentor and CE steps are kept for the whole run.
            try
            {
                // FragSteps will be reused in next compound
                
                arrFragmentorFineSteps = null;
                arrCEFineSteps = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
} 
