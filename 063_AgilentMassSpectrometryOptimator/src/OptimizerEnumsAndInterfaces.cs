using System;
using System.Collections.Generic;
using System.Resources;

using SIGNALBUFFERSERVICELib;
using AgtQQQTestPeakFinderVC7;
using Agilent.MassSpectrometry.Optimator.Shared;
using AGTQQQSHAREDTYPESLib;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Xml.XmlConfiguration;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;


namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// QQQ Method Type definition
    /// </summary>
    public enum QQQMethodType
    {
        /// <summary>
        /// The order of members sets their integer values. Values stored or exchanged as numbers
        /// would shift if members were inserted or reordered.
        /// </summary>
        MS2SIM,
        PISCAN,
        MRM,
        DYNAMICMRM,
        PISCAN_NARROW
    }

    /// <summary>
    /// Each phase is one step of a run. The _FINE and _NARROW entries are the refinement passes
    /// tied to the fine ranges in SetFragmentorRange and SetCollisionEnergyRange.
    /// </summary>
    public enum OPTIMATOR_PHASE
    {
        MS2SIM_PHASE,
        MS2SIM_FINE_PHASE,
        PISCAN_PHASE,
        MRM_PHASE,
        DYNAMICMRM_PHASE,
        MRM_KNOWN_IONS_PHASE,
        PISCAN_NARROW_PHASE,
        ALL_PHASES
    }

    /// <summary>
    /// Acquisition resource state
    /// </summary>
    public enum ACQ_ResourceState
    {
        /// <summary>
        /// The integer values follow declaration order. If they are matched against numbers from
        /// the acquisition engine, the order must stay fixed.
        /// </summary>
        ACQRS_BUSY,
        ACQRS_IDLE,
        ACQRS_PRERUN,
        ACQRS_STANDBY,
        ACQRS_OFFLINE,
        ACQRS_POWER_OFF,
        ACQRS_ABORTED,
        ACQRS_WAITING,
        ACQRS_PREPARING,
        ACQRS_POSTRUN,
        ACQRS_RUN,
        ACQRS_INJECTING,
        ACQRS_POWER_ON,
        ACQRS_INITIALIZING
    }

    /// <summary>
    /// Criterion used to calculate the dwell time
    /// </summary>
    public enum DwellTimeCriterion
    {
        /// <summary>
        /// This selects which of CompoundPeakWidth with MinimumDataPointsAcrossCompoundPeak,
        /// CycleTimeConstant or DwellTimeConstant drives the dwell calculation.
        /// </summary>
        UsePeakWidth,
        UseConstantCycleTime,
        UseConstantDwellTime
    }

    public enum IonSource
    {
        ESI,
        XESI,
        APCI,
        APPI,
        MMI,
        CHIP,
        MALDI
    }

    /// <summary>
    /// Status types reported by the optimator
    /// </summary>
    public enum OPTIMATOR_STATUS_TYPE
    {
        /// <summary>
        /// IDLE is 0, so it is the default value of an uninitialized status.
        /// </summary>
        IDLE,
        BEGIN,
        PROGRESS_UPDATE,
        DONE,
        ERROR,
        NEW_COMPOUND_BEGIN,
        RESULTS_READY,
        GENERATING_REPORT,
        STOPPED,
        ENGINE_SHUTDOWNED
    }

    public enum OPT_ERROR_FLAG_ID
    {
        /// <summary>
        /// Each flag names the missing item, either no precursor ion, no product ion or no result,
        /// that stopped a compound.
        /// </summary>
        NO_PRECURSOR,
        NO_PRODUCT,
        NO_RESULT,
        MSMS_HIGH_MASS
    }

    public enum OPT_TRIGGER_LOGIC_TYPE
    {
        /// <summary>
        /// TLT_RATIO compares one signal against another rather than combining them with AND or OR.
        /// </summary>
        TLT_AND,
        TLT_OR,
        TLT_RATIO
    }

    /// <summary>
    /// How the sample is introduced into the instrument
    /// </summary>
    public enum SampleIntroductionMethod
    {
        ManualInfusion,
        LoopInjection,
        ChromatographicInjection
    }

    /// <summary>
    /// Callback raised after the worklist engine has been shut down. It takes no arguments, so
    /// handlers must query state themselves.
    /// </summary>
    public delegate void EventAfterWklEngineKilled();

    /// <summary>
    /// Main Optimizer interface which acts as programming API
    /// to run the optimization, query results etc.
    /// </summary>
    interface IOptOptimizer
    {
        /// <summary>
        /// call to initialize the optimator engine.
        /// </summary>
        /// <param name="optimizerMode"></param>
        void Init(Optimator.Shared.OPTIMIZER_APPMODE optimizerMode);

        /// <summary>
        /// call to initialize the optimator engine in offline mode
        /// </summary>
        /// <param name="optimizerMode"></param>
        void InitOffline(OPTIMIZER_APPMODE optimizerMode);

        /// <summary>
        /// Returns the optimator run data object. This interface is used to
        /// set the run parameters like fragmentor etc.
        /// </summary>
        /// <returns>IOptRunData interface</returns>
        IOptRunData GetOptimatorRunDataObject();

        /// <summary>
        /// Validates the scan segments for optimisation run.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        bool ValidateScanSegments(out string error);

        /// <summary>
        /// call to kickoff the optimizer run
        /// </summary>
        void Optimize();

        /// <summary>
        /// Returns the Voyager Adapter interface - this interface provides information
        /// about communicating with the Voyager ACQ engine.
        /// </summary>
        /// <returns></returns>
        IOptVoyagerAdapter GetVoyagerAdapter();

        /// <summary>
        /// Runs the ion breakdown profiling run.
        /// </summary>
        void IonBreakdownProfile();

        /// <summary>
        /// call for stop the optimizer run
        /// </summary>
        void Stop();
        /// <summary>
        /// Pause, Abort and Restart carry no documented contract here, so implementations define
        /// their effect on a running optimization.
        /// </summary>
        void Pause();
        void Abort();
        void Restart();

        /// <summary>
        /// A few properties supported by the interface
        /// </summary>
        int MaxFragmentorSteps { get;}
        /// <summary>
        /// These limits bound the steps made by the ranges passed to SetFragmentorRange and
        /// SetCollisionEnergyRange. For example, from 0 to 40 in steps of 5 gives 9 steps.
        /// </summary>
        int MaxCESteps { get;}
        int MaxScanSegmentsAllowed { get;}
        bool IsOptimizationRunning { get;}
    }

    /// <summary>
    /// Provides the interface for Optimator client to populate the
    /// optimation run parameters.
    /// </summary>
    public interface IOptRunData
    {
        /// <summary>
        /// Both arguments are XML strings. Compounds and methods are parsed together, so call this
        /// before Optimize.
        /// </summary>
        void SetCompoundsInfo(string xmlCompoundInfo, string xmlMethodInfo);
        /// <summary>
        /// Positive and negative adducts are passed separately, and the run uses the list matching
        /// PolarityMode.
        /// </summary>
        void SetAdductIons(float[] posIons, float[] NegIons);
        void SetChargeStates(float[] chargeStates);

        void SetExclusionMasses(bool bExludePrecursorIons,
                                       float[] precursorMassList,
                                       bool bExcludeProductIons,
                                       float[] productMassList);

        void SetPrecExclusionDetails(bool bExcludeMasses, bool bExcludeAbundance);
        void SetProdExclusionDetails(bool bExcludeMasses, bool bExcludeAbundance, bool bExcludeLosses);
        /// <summary>
        /// These are parallel arrays: the range at index i runs from precFrom[i] to precTo[i], so
        /// each pair of arrays must have equal length.
        /// </summary>
        void SetExclusionRanges(float[] precFrom, float[] precTo, float[] productFrom, float[] productTo);
        void SetNeutralLosses(float[] massList);
        /// <summary>
        /// The fine values define a second, narrower sweep that applies only when
        /// EnableFineFragOptimization is set. bUseFragRange chooses the range over the fixed value.
        /// </summary>
        void SetFragmentorRange(float from, float to, float step, float fromFine, float toFine, float stepFine, bool bUseFragRange);
        void SetFixedFragmentor(float fixedFragmentor, bool useFixedFragmentor);
        void SetCollisionEnergyRange(float from, float to, float step, float fromFine, float toFine, float stepFine, bool bUseCERange);
        /// <summary>
        /// The collision energy is computed as slope times precursor m/z plus intercept. For
        /// example, 0.03 × 500 + 2 = 17, used when bUseCEFormula is set.
        /// </summary>
        void SetCEFormula(float slope, float intercept, bool bUseCEFormula);
        void SetFixedCellAccelV(float fixedCellAccelV);

        OptimizerResults GetResultsPtr();

        /// <summary>
        /// The out arrays are two-dimensional ramps, meaning parameter-step rows per ion, for the
        /// compound selected by methodID and cmpdID.
        /// </summary>
        void GetResults(string methodID, string cmpdID,
                                  out string cmpdResultsXMLString, 
                                  out float[,] precIonRamps,
                                  out float[,] productIonRamps);

        float GetFragCycleTime(string methodName, out int numberOfScanSegments);
        float GetFineFragCycleTime(string methodName, out int numberOfScanSegments);
        float GetProductScanCycleTime();
        /// <summary>
        /// The out counts report the product ions and segments that went into the returned cycle
        /// time.
        /// </summary>
        float GetCECycleTime(string methodName, out int numberOfProductIons, out int numberOfScanSegments);


        bool PerformMultiCompoundMRMRun { get;set;}
        bool RunMRMOption { get; set; }
        bool PerformMultiChargedOptimization { get;set;}
        bool IsMultiCompoundMRMRun { get; set;}
        string MultiCompoundMethodId { get; set;}
        bool EnableFineFragOptimization { get; set;}

        bool GoIntoStandbyModeAfterOptimization { get; set; }
        bool DetailedReport { get; set; }
        bool EnableFineCEOptimization { get; set; }

        


        bool MultiCompoundMultiMethodRun {get;set;}
        IonPolarity PolarityMode { get; set; }
        long MinimumPrecursorAbundance { get; set; }
        long MinimumProductAbundance { get; set; }
        string OptimatorMethod { get; set; }
        string OptimatorDataPath { get; set; }
        DwellTimeCriterion DwellCalculationMode { get; set; }
        int CompoundPeakWidth { get; set; }
        int MinimumDataPointsAcrossCompoundPeak { get; set; }
        int CycleTimeConstant { get; set; }
        int DwellTimeConstant { get; set; }

        SampleIntroductionMethod SampleIntroductionMethod { get; set; }
        bool KnownPrecursorIon { get; set; }
        bool KnownProductIons { get; set; }
        float MinimumScanMassAbsolute { get; set; }
        int MinimumScanMassPercent { get; set; }
        string ProjectName { get; set; }
        bool UseMostAbundantPrecursorIon { get; set; }
        float Hydrogen_mz { get; set; }
        bool RequireProductIonsGreaterThanPrecursor { get; set; }
        // MULTICOMPONENT MRM
        bool UseEstimatedProductIonMZ { set; }
        bool PrintDetailedReport { set; }
        bool PrintPreviewReport { get; set; }
        /// <summary>
        /// This is read-only. The location is decided by the implementation, not by the client.
        /// </summary>
        string ReportLocation { get; }
        Optimator.Shared.OPTIMIZER_PROJECT_TYPE ProjectType { get; set; }
    }

    /// <summary>
    /// Provides the interface for creating acquisition methods and
    /// submit samples using acquisition worklist
    /// </summary>
    public interface IOptVoyagerAdapter
    {
        /// <summary>
        /// This should be called to initialize the Voyager Adapter.
        /// </summary>
        void Init();

        //interface to get Mass hunter installation home
        string GetMHInstallHome();

        //interface to get Mass Hunter Customer home
        string GetMHCustomerHome();

        //interface to get Optimator installation home
        string GetOptimatorInstallHome();

        /// <summary>
        /// Returns the signal buffer service object
        /// </summary>
        /// <returns></returns>
        IChemSignalBuffer GetSBS();
        
        /// <summary>
        /// Validates the vial position
        /// </summary>
        /// <param name="posString"></param>
        /// <returns></returns>
        string ValidateVialPositionString(string posString);

        /// <summary>
        /// Returns the method information.
        /// </summary>
        /// <param name="methodFullPath"></param>
        /// <param name="methodInfo"></param>
        void GetMethodInfo(string methodFullPath, out METHOD_INFO methodInfo);
        
        /// <summary>
        /// Returns the parameter range for the current method
        /// </summary>
        /// <param name="paramID"></param>
        /// <returns></returns>
        SteppedRange GetParamRange(MSParameterType paramID);

        /// <summary>
        /// Returns the source info for the instrument
        /// </summary>
        /// <param name="arrTypeID"></param>
        /// <param name="arrNames"></param>
        void GetAvailableSourceInfo(out System.Array arrTypeID, out System.Array arrNames);

        /// <summary>
        /// For multi component mrm run,
        /// updating the worklist with selected methods for each sample group
        /// and adding blank samples after each pair of components
        /// </summary>
        /// <param name="worklistPath"></param>
        /// <param name="mapSampleGroupVsMethods"></param>
        /// <returns></returns>
        bool UpdateWorklist(string worklistPath, Dictionary<string, string> mapSampleGroupVsMethods);

        /// <summary>
        /// Indicates whether Tune mode is enabled
        /// </summary>
        /// <returns></returns>
        bool IsAcquisitionInTuneMode();

        /// <summary>
        /// call to get Mass Hunter Installation home
        /// </summary>
        string VoyagerHome { get;}

        /// <summary>
        /// call to get Voyager Customer home
        /// </summary>
        string VoyagerCustomerHome { get;}
        
        /// <summary>
        /// call to get Voyager Method home
        /// </summary>
        string VoyagerMethodHome { get;}
        
        /// <summary>
        /// call to get Voyager Data Home
        /// </summary>
        string VoyagerDataHome { get;}
        
        /// <summary>
        /// call to get MS Model
        /// </summary>
        string MSModel { get;}
        
        /// <summary>
        /// call to get Optimator Data home
        /// </summary>
        string OptimatorDataHome { get;}
        
        /// <summary>
        /// call to get Instrument Mass range
        /// </summary>
        SteppedRange InstrumentMassRange { get;}
        
        /// <summary>
        /// call to get Instrument Ready State
        /// </summary>
        bool InstrumentReadyState { get;}
        
        /// <summary>
        /// call to get Source Installed
        /// </summary>
        MSSourceType SourceInstalled { get;}
        
        /// <summary>
        /// call to get Engine Running status
        /// </summary>
        bool EnginesRunning { get;}
        
        /// <summary>
        /// call to get RunInProgress
        /// </summary>
        bool RunInProgress { get;}
    }


    /// <summary>
    /// Internal interface to manipulate Voyager worklist object
    /// </summary>
    interface IOptVoyagerWorklist
    {
        /// <summary>
        /// Call CreateNewWorklist before AddSample, and add samples before StartRun, because
        /// samples are added to the current worklist.
        /// </summary>
        void CreateNewWorklist();
        void AddSample(string acqMethod,
                                string dataFile,
                                string vialPos);
        void ClearWorklist();
        void StartRun();
        void StopRun();
        void AbortRun();
        bool MSOnlyRun {get;set;}
    }

    /// <summary>
    /// Provides the optimator status for client
    /// </summary>
    public interface IOptimatorStatus
    {
        /// <summary>
        /// There are two progress levels: the whole run and the active compound. Both are
        /// percentages from 0 to 100.
        /// </summary>
        int OptimatorProgressPercent { get;}
        int CompoundProgressPercent { get;}

        string OptimatorProgressText { get;}
        string CompoundProgressText { get;}
        string ErrorText { get;}
        OPTIMATOR_STATUS_TYPE StatusType { get;}

        /// <summary>
        /// EstimatedTime is meaningful only while StatusType reports progress. The units are set by
        /// the implementation.
        /// </summary>
        float EstimatedTime { get;}
        string ActiveCompoundName { get;}
        string ActiveCompoundID { get;}
        string ActiveMethodID { get;}
    }

    /// <summary>
    /// Result interface
    /// </summary>
    interface IOptimizerResults
    {
        void GetResults(out string cmpdResultsXMLString,
                                  out float[,] precIonRamps,
                                  out float[,] productIonRamps);
    }
}
