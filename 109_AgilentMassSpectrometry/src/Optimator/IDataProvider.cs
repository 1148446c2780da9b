/*
 * Declares what the optimizer needs from a project database without saying how it is read. A
 * provider lists project names for a project type, returns the rows of one table that match a
 * filter clause, and builds an IOptimizerProjectInfo for one named project. The database path is
 * passed on every call, so the path is not held as part of the provider's contract. Settings that
 * pair a value with a use flag or a second list are read and written through paired Get and Set
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// Because each member takes the database path, one provider can serve several databases; a
    /// project name only means something together with the path it was looked up in.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Get Project List based on the Project type
        /// </summary>
        /// <param name="projectType"></param>
        /// <returns></returns>
        List<string> GetProjectList(OPTIMIZER_PROJECT_TYPE projectType, string databasePath);

        /// <summary>
        /// Call to read the records from the database.
        /// </summary>
        /// <param name="dbTable"></param>
        /// <param name="filterClause"></param>
        /// <returns>Records that satisfy the criteria.</returns>
        DataTable GetRecordsFromDatabase(OPTIMIZER_DATABASE_TABLE dbTable
                                  , ITallalorFilterClause filterClause, string databasePath);

        /// <summary>
        /// Get Project Info.
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        IOptimizerProjectInfo GetProjectInfo(string projectName, string databasePath);
    }


    /// <summary>
    /// ProjectName and DatabaseName have no setter here, so callers cannot rename a project or move
    /// it to another database through this interface.
    /// </summary>
    public interface IOptimizerProjectInfo
    {

        //--------------Project Info table  Properties-----------------//
        string ProjectName { get;}
        string DatabaseName { get;}
        OPTIMIZER_PROJECT_TYPE ProjectType { get; set; }
        List<string> NegativeAdducts { get; set; }
        List<string> PositiveAdducts { get; set; }
        List<float> ChargeStates { get; set; }
        bool UseMostAbundantPrecursorIon { get; set; }
        float MinimumScanMassAbsolute { get; set; }
        int MinimumScanMassPercent { get; set; }
        int LowMassCutOffChecked { get; set; }    // 0 or 1 
        /// <summary>
        /// Excluded precursor masses are two parts, single masses and mass ranges, which are set
        /// and read together so that one part is never replaced without the other.
        /// </summary>
        void SetExcludePrecursorMasses(List<float> masses, List<Range> massRanges);
        void GetExcludePrecursorMasses(out  List<float> masses, out List<Range> massRanges);
        long PrecursorMinIonAbundance { get; set; }

        //--------------Method Optimizer Settings Table  Properties-----------------//

        void SetExcludeProductMasses(List<float> masses, List<Range> massRanges);
        void GetExcludeProductMasses(out List<float> masses, out List<Range> massRanges);
        long ProductMinIonAbundance { get; set; }
        List<string> NeutralLosses { get; set; }
        Range FragmentorRange { get; set; }
        /// <summary>
        /// Each of these Set and Get pairs carries a value with the flag that decides whether it is
        /// used, and the value is passed even when the flag is false.
        /// </summary>
        void SetFineFragmentor(float fineStepFrag, bool bDoFineFrag);
        void GetFineFragmentor(out float fineStepFrag, out bool bDoFineFrag);

        void SetFixedFragmentor(float fixedFrag, bool bUseFixedFrag);
        void GetFixedFragmentor(out float fixedFrag, out bool bUseFixedFrag);
        Range CERange { get; set; }


        /// <summary>
        /// The slope and intercept are stored with the flag that switches the formula on.
        /// </summary>
        void SetCEFormula(float slope, float intercept, bool bUseCEFormula);
        void GetCEFormula(out float slope, out float intercept, out bool bUseCEFormula);

        void GetFineCE(out float fineStepCE, out bool bDoFineCE);
        void SetFineCE(float fineStepCE, bool bDoFineCE);

        void SetFixedCellAccelVoltage(float fixedCellAccelV, bool useCellAccelValue);
        void GetFixedCellAccelVoltage(out float fixedCellAccelV, out bool useCellAccelValue);


        /// <summary>
        /// Methods and Compounds are exposed as whole DataTables, and their setters replace the
        /// table reference.
        /// </summary>
        DataTable Methods { get; set; }

        DataTable Compounds { get; set; }

        bool PerformMultiCompoundMRMRun { get; set; }

        bool RunMRMOption { get; set; }
        bool PerformMultiChargedOptimization { get; set; }

        string OptimizerDataOutputPath { get; set; }

        bool InstrumentStandByMode { get; set; }

        string SampleIntroductionMethod { get; set; }

        int OptimizationDwellTime { get; set; }

        bool ReOptimizeCompounds { get; set; }

        /// <summary>
        /// These are two separate counts: how many transitions are kept, and how many are used when
        /// a method is created.
        /// </summary>
        int TransitionsTobeStored { get; set; }

        int TransitionsForMethodCreation { get; set; }
    }
}
