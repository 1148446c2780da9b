/*
 * Reads optimizer projects from a database through a data source manager and turns the stored rows
 * into either a sorted list of project names or a filled project info object. Both lookups create
 * a fresh manager, remember the database path it already holds, switch it to the requested path,
 * query a view and put the remembered path back in a finally block. GetProjectInfo reads one
 * project row, then calls private helpers that turn comma-separated ID columns into quoted IN
 * filters to look up adducts, exclusions and methods in their own views. Text columns are parsed
 * leniently: numbers that fail to parse fall back to defaults or are skipped. Helper failures are
 * traced and rethrown wrapped in a new exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Shared;


namespace Agilent.MassSpectrometry.Optimator
{
    //Using the below interface name since there exists a class with name as IDataProvider inside Optimator.dll
    public class DataProvider : global::Agilent.MassSpectrometry.Optimator.IDataProvider
    {
        /// <summary>
        /// Module key passed to the tracing facility when an instance is built, so entry, exit and
        /// error traces from this class are grouped under one name.
        /// </summary>
        private const string TRACEKEY_DATAPROVIDER = "OptDataProvider";
        public DataProvider()
        {
            TraceMe.TR_SET_MODULE(TRACEKEY_DATAPROVIDER);
        }
        #region IDataProvider Members
        /// <summary>
        /// This function gets list of projects from the opt database for the passed project type
        /// </summary>
        /// <param name="projectType">Type<OPTIMIZER_PROJECT_TYPE>:project type</param>
        /// <param name="databasePath">String7:Database path used in the current optimizer session</param>
        List<string> IDataProvider.GetProjectList(OPTIMIZER_PROJECT_TYPE projectType, string databasePath)
        {
            // Entry and exit traces use the same method label; the exit trace is in the finally
            // block, so it is written on normal return, early return and exception alike.
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetProjectList");
            ITallalorFilterClause filter = null, exitFilter = null;
            ITallalorDataSourceManager dataSourceMgr = null;
            // Starts empty so the finally block can tell whether a previous path was read; the
            // first early return happens before the manager exists, and this empty value keeps the
            // finally block from touching a null manager.
            string databasePathInMemory = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(databasePath))
                {
                    return new List<string>();
                }
                int projType = (int)projectType;
                filter = new TallalorFilterClause();
                dataSourceMgr = new TallalorDataSourceManager();

                // The manager's current path is saved before any switch so it can be restored
                // afterwards; because it is read before validation, the restore also runs when the
                // requested path turns out to be invalid.
                databasePathInMemory = dataSourceMgr.GetDatabasePath();

                // An invalid database yields an empty list rather than an exception, the same as
                // an empty path.
                if (false == dataSourceMgr.ValidateDatabase(databasePath))
                {
                    return new List<string>();
                }

                dataSourceMgr.SetDatabasePath(databasePath);

                List<string> projectList = new List<string>();
                // The filter object is new and has no conditions added, so the project view is
                // requested unfiltered and type selection is done afterwards on the returned
                // DataView.
                ITallalorDataViewerObject resultViewerObj = dataSourceMgr.GetProjectView(filter);
                DataView filteredDataView = resultViewerObj.GetDataView();


                StringBuilder sbFilteredView;
                // When the requested type equals the three flags combined, every project is wanted
                // and no row filter is built; any other value builds an OR of the selected types
                // below.
                if ((OPTIMIZER_PROJECT_TYPE.NORMAL | OPTIMIZER_PROJECT_TYPE.PEPTIDE | OPTIMIZER_PROJECT_TYPE.STUDY) != projectType)
                {
                    sbFilteredView = new StringBuilder();
                    // Tracks whether a clause has already been written, so " OR " goes only
                    // between clauses. Example: projType 6 has bits 2 and 4 set and gives
                    // "ProjectType = 'Peptide'  OR ProjectType = 'Study' ".
                    bool bfirst = true;

                    // Bit 1 selects projects stored as 'None' and also rows whose ProjectType is
                    // null, so rows with no type recorded are treated as this kind.
                    if (1 == (projType & 1))
                    {
                        if (!bfirst)
                            sbFilteredView.Append(" OR ");
                        sbFilteredView.Append("ProjectType = 'None' OR ProjectType  is null ");
                        bfirst = false;
                    }
                    if (2 == (projType & 2))
                    {
                        if (!bfirst)
                            sbFilteredView.Append(" OR ");
                        sbFilteredView.Append("ProjectType = 'Peptide' ");
                        bfirst = false;
                    }

                    if (4 == (projType & 4)) //the enum value is STUDY, the stored string value 'Study'
                    {
                        if (!bfirst)
                            sbFilteredView.Append(" OR ");
                        sbFilteredView.Append("ProjectType = 'Study' ");
                        bfirst = false;
                    }

                    // If projType has none of bits 1, 2 or 4 set, the filter string is empty, and
                    // an empty RowFilter on a DataView applies no filter, so every project is
                    // returned.
                    filteredDataView.RowFilter = sbFilteredView.ToString();
                    // Rows are read from last to first, but the order does not matter because the
                    // list is sorted before it is returned.
                    for (int idx = filteredDataView.Count - 1; idx >= 0; idx--)
                    {
                        // Names are taken as stored; duplicate project names in the view appear
                        // more than once in the result.
                        projectList.Add(filteredDataView[idx]["ProjectName"].ToString());
                    }
                }
                else
                {
                    for (int idx = filteredDataView.Count - 1; idx >= 0; idx--)
                    {
                        projectList.Add(filteredDataView[idx]["ProjectName"].ToString());
                    }
                }

                // Uses the default string comparison, so the caller gets names in alphabetical
                // order whatever order the view returned.
                projectList.Sort();

                return projectList;
            }
            catch (Exception ex)
            {

                // The error is traced, then the bare throw rethrows the original exception
                // unchanged; the finally block still restores the path.
                TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetProjectList", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                // Restores the manager to the path it held before this call whenever one was read,
                // undoing the SetDatabasePath above.
                if (!string.IsNullOrEmpty(databasePathInMemory))
                    dataSourceMgr.SetDatabasePath(databasePathInMemory);
                TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetProjectList");
            }
        }

        /// <summary>
        /// This function returns the filtered records from the input database table
        /// if no filter is applied, returns all the records
        /// </summary>
        /// <param name="dbTable">Type OPTIMIZER_DATABASE_TABLE: database table</param>
        /// <param name="filterClause">Type ITallalorFilterClause: filters to be applied to the returned result view</param>
        /// <param name="databasePath">String: Database path used in the current optimzier session</param>
        /// <returns>Filtered result set in datatable</returns>
        DataTable IDataProvider.GetRecordsFromDatabase(OPTIMIZER_DATABASE_TABLE dbTable, ITallalorFilterClause filterClause,
            string databasePath)
        {
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetRecordsFromDatabase");
            TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetRecordsFromDatabase", "Error: Interface method is not yet implemented");
            TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetRecordsFromDatabase");
            return null;
        }
        /// <summary>
        /// Builds a project info object from the single project row whose name matches, then fills
        /// its adducts, exclusions and methods from their lookup views. It returns null for an
        /// empty name or path, an invalid database, a path the manager refuses, or a name with no
        /// matching row. Each setting is read from a named column of the first matching row.
        /// </summary>
        IOptimizerProjectInfo IDataProvider.GetProjectInfo(string projectName, string databasePath)
        {
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetProjectInfo");
            ITallalorFilterClause filter = null;
            ITallalorDataSourceManager dataSourceMgr = null;
            filter = new TallalorFilterClause();
            dataSourceMgr = new TallalorDataSourceManager();
            string databasePathInMemory = string.Empty;
            try
            {
                // Validation runs before the current path is saved, so these early returns leave
                // databasePathInMemory empty and the finally block restores nothing; no switch has
                // happened yet at that point.
                if (string.IsNullOrEmpty(projectName) || string.IsNullOrEmpty(databasePath) || false == dataSourceMgr.ValidateDatabase(databasePath))
                {
                    return null;
                }

                databasePathInMemory = dataSourceMgr.GetDatabasePath();

                // A failed switch returns null; the saved path is already set, so the finally
                // block still writes it back.
                if (false == dataSourceMgr.SetDatabasePath(databasePath))
                {
                    return null;
                }

                IOptimizerProjectInfo projectInfo = new OptimizerProjectInfo(projectName, databasePath);

                filter.ClearFilter();
                // Single quotes in the name are doubled and the value is wrapped in quotes for the
                // filter expression. Example: O'Neil becomes 'O''Neil'.
                filter.AddFilter("ProjectName", OperatorType.EQUAL,
                    "'" + projectName.Replace("'", "''") + "'", ClauseCombinationOperator.NONE);
                ITallalorDataViewerObject resultViewerObj = dataSourceMgr.GetProjectView(filter);
                DataView filteredDataView = resultViewerObj.GetDataView();

                // Only the first matching row is used below; any further rows with the same name
                // are ignored.
                if (filteredDataView.Count <= 0)
                    return null;

                // The match is exact and case-sensitive: only "Peptide" and "Study" map to their
                // types, and anything else, including 'None', other casing or an empty value,
                // becomes NORMAL.
                if (string.Compare(filteredDataView[0]["ProjectType"].ToString(), "Peptide") == 0)
                {
                    projectInfo.ProjectType = OPTIMIZER_PROJECT_TYPE.PEPTIDE;
                }
                else if (string.Compare(filteredDataView[0]["ProjectType"].ToString(), "Study") == 0)
                {
                    projectInfo.ProjectType = OPTIMIZER_PROJECT_TYPE.STUDY;
                }
                else
                {
                    projectInfo.ProjectType = OPTIMIZER_PROJECT_TYPE.NORMAL;
                }


                // The AdductList column holds comma-separated adduct IDs; the helper resolves them
                // into names split by polarity.
                string adductIDs = filteredDataView[0]["AdductList"].ToString();
                List<string> positiveAdducts;
                List<string> negativeAdducts;
                // The same manager, already switched to the requested database, is passed on so
                // the helper queries the same database.
                this.GetAdductIons(adductIDs, ref dataSourceMgr, out positiveAdducts, out negativeAdducts);
                projectInfo.PositiveAdducts = positiveAdducts;
                projectInfo.NegativeAdducts = negativeAdducts;
                // Entries are split on commas and empty entries are dropped. Example: "1,,2,x"
                // gives the entries 1, 2 and x; x fails to parse and is skipped, so the charge
                // states are 1 and 2.
                string[] chargeStates = filteredDataView[0]["ChargeState"].ToString()
                    .Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<float> projChagreStates = new List<float>();
                float tempValue;
                for (int idx = 0; idx < chargeStates.Length; idx++)
                {
                    if (float.TryParse(chargeStates[idx], out tempValue))
                    {
                        projChagreStates.Add(tempValue);
                    }
                }
                projectInfo.ChargeStates = projChagreStates;

                // Compares ignoring case against "True", so "true" and "TRUE" both switch the flag
                // on; any other value, including an empty or missing value, turns it off.
                if (0 == string.Compare(System.Boolean.TrueString, filteredDataView[0]["IgnoreAdductPriority"].ToString(), true))
                {
                    projectInfo.UseMostAbundantPrecursorIon = true;
                }
                else
                    projectInfo.UseMostAbundantPrecursorIon = false;
                //Get Exclusions
                List<float> excludePrecursorMasses;
                List<float> excludeProductMasses;
                List<Range> excludePrecursorRanges, excludeProductRanges;
                long precursorMinIonAbundance, productMinIonAbundance;
                List<string> neutralLosses;
                // The Exclusionlist column holds comma-separated exclusion IDs; the helper sorts
                // each resolved row into masses, ranges, abundance thresholds or neutral losses by
                // its type.
                string exclusionIDs = filteredDataView[0]["Exclusionlist"].ToString();
                this.GetExclusions(exclusionIDs, ref dataSourceMgr, out excludePrecursorMasses,
                    out excludeProductMasses, out excludePrecursorRanges, out excludeProductRanges,
                    out precursorMinIonAbundance, out productMinIonAbundance,
                    out neutralLosses);
                projectInfo.SetExcludePrecursorMasses(excludePrecursorMasses, excludePrecursorRanges);
                projectInfo.SetExcludeProductMasses(excludeProductMasses, excludeProductRanges);
                projectInfo.PrecursorMinIonAbundance = precursorMinIonAbundance;
                projectInfo.ProductMinIonAbundance = productMinIonAbundance;
                projectInfo.NeutralLosses = neutralLosses;

                int outVal;
                // TryParse writes 0 to outVal when parsing fails, so an empty or non-numeric
                // percentage is stored as 0.
                int.TryParse(filteredDataView[0]["MinLowMassInPercentage"].ToString(), out outVal);
                projectInfo.MinimumScanMassPercent = outVal;
                float outVal1;
                float.TryParse(filteredDataView[0]["MinLowMass"].ToString(), out outVal1);
                projectInfo.MinimumScanMassAbsolute = outVal1;
                // outVal is reused here; TryParse overwrites it whatever the result, so the
                // earlier percentage value does not carry over.
                int.TryParse(filteredDataView[0]["MinLowMassCutOffChecked"].ToString(), out outVal);
                projectInfo.LowMassCutOffChecked = outVal;

                // These start at 0, and TryParse also leaves 0 when a column fails to parse, so a
                // bad value becomes a bound of 0 rather than an error.
                float fFragFrom = 0, fFragTo = 0, fFragFineStep = 0, fFragFixed = 0;
                float.TryParse(filteredDataView[0]["FragmentorFrom"].ToString(), out fFragFrom);
                float.TryParse(filteredDataView[0]["FragmentorTo"].ToString(), out fFragTo);
                float.TryParse(filteredDataView[0]["FragmentorFineStep"].ToString(), out fFragFineStep);
                projectInfo.FragmentorRange = new Range(fFragFrom, fFragTo);
                // Unlike the other flag checks, this one uses == and is case-sensitive, so only
                // the exact text "True" turns fine stepping on; the step value is stored in both
                // cases.
                if (System.Boolean.TrueString == filteredDataView[0]["FragmentorFineStepChecked"].ToString())
                {
                    projectInfo.SetFineFragmentor(fFragFineStep, true);
                }
                else
                {
                    projectInfo.SetFineFragmentor(fFragFineStep, false);
                }
                float.TryParse(filteredDataView[0]["FixedFragmentor"].ToString(), out fFragFixed);
                // Case-insensitive like most flags; the fixed value is stored whether or not the
                // flag is set, so it is kept even while the option is off.
                if (string.Compare(System.Boolean.TrueString, filteredDataView[0]["FixedFragmentorChecked"].ToString(), true) == 0)
                {
                    projectInfo.SetFixedFragmentor(fFragFixed, true);
                }
                else
                {
                    projectInfo.SetFixedFragmentor(fFragFixed, false);
                }

                float fCEFrom = 0, fCETo = 0, fCESlope = 0, fCEIntercept = 0;
                float.TryParse(filteredDataView[0]["CEFrom"].ToString(), out fCEFrom);
                float.TryParse(filteredDataView[0]["CETo"].ToString(), out fCETo);
                float.TryParse(filteredDataView[0]["CESlope"].ToString(), out fCESlope);
                float.TryParse(filteredDataView[0]["CEIntercept"].ToString(), out fCEIntercept);
                projectInfo.CERange = new Range(fCEFrom, fCETo);
                // Slope and intercept are stored in both branches; the flag only records whether
                // the formula is turned on.
                if (string.Compare(System.Boolean.TrueString, filteredDataView[0]["CEFormulaChecked"].ToString(), true) == 0)
                {
                    projectInfo.SetCEFormula(fCESlope, fCEIntercept, true);
                }
                else
                {
                    projectInfo.SetCEFormula(fCESlope, fCEIntercept, false);
                }

                float fixedAccelerationVtg;
                // A parsed voltage also marks the setting as present; a failed parse stores 0 with
                // the flag off and writes a warning, so the caller can tell a stored zero from a
                // missing value.
                if (float.TryParse(filteredDataView[0]["FixedCellAcceleratorVoltage"].ToString(), out fixedAccelerationVtg))
                {
                    projectInfo.SetFixedCellAccelVoltage(fixedAccelerationVtg, true);
                }
                else
                {
                    projectInfo.SetFixedCellAccelVoltage(0, false);//Set value to default
                    TraceMe.TraceWarning(TraceCategory.Trace3F1, "DataProvider.GetProjectInfo",
                        "Failed to obtain cell accelerator voltage value");
                }

                projectInfo.SampleIntroductionMethod = filteredDataView[0]["SampleIntroductionMethod"].ToString();

                if (string.Compare(System.Boolean.TrueString, filteredDataView[0]["MultiCompoundMRMChecked"].ToString(), true) == 0)
                {
                    projectInfo.PerformMultiCompoundMRMRun = true;
                }
                else
                    projectInfo.PerformMultiCompoundMRMRun = false;
                //This column value will not be present in media optimization files created by version prior 
                //.NEt Optimizer framework 3.0, hence the surround with try catch. In such cases the default 
                //value will be used - this has to be handled for all other columns that match the pattern
                //in below:

                try
                {
                    // Reading a column the view does not have throws ArgumentException; that is
                    // caught below and the option defaults to true.
                    object value = filteredDataView[0]["RunMRMOption"];
                    // A null or empty value also defaults to true. A DBNull cell turns into an
                    // empty string through ToString, so a database null takes this branch too.
                    if ((value == null) || string.IsNullOrEmpty(value.ToString()))
                    {
                        projectInfo.RunMRMOption = true;
                    }
                    else if (0 == string.Compare(System.Boolean.TrueString, filteredDataView[0]["RunMRMOption"].ToString(), true))
                    {
                        projectInfo.RunMRMOption = true;
                    }
                    else
                        projectInfo.RunMRMOption = false;
                }
                catch (ArgumentException)
                {
                    projectInfo.RunMRMOption = true;
                }
                catch (Exception ex)
                {
                    // Any other failure is thrown again and reaches the outer catch, which traces
                    // it and rethrows.
                    throw ex;
                }

                if (0 == string.Compare(System.Boolean.TrueString, filteredDataView[0]["InstrumentStandByChecked"].ToString(), true))
                {
                    projectInfo.InstrumentStandByMode = true;
                }
                else
                    projectInfo.InstrumentStandByMode = false;
                // Unlike the other numeric columns, the dwell time is assigned only when it
                // parses, so a bad value leaves whatever the project info object already held.
                if (int.TryParse(filteredDataView[0]["OptDwellTime"].ToString(), out outVal))
                {
                    projectInfo.OptimizationDwellTime = outVal;
                }

                projectInfo.OptimizerDataOutputPath = filteredDataView[0]["DatafilePath"].ToString();

                // TryParse writes 0 on failure, so the explicit 0 and the later reset only make
                // that default visible; each count becomes 0 when its column does not parse.
                int numVal = 0;
                int.TryParse(filteredDataView[0]["TransitionsTobeStored"].ToString(), out numVal);
                projectInfo.TransitionsTobeStored = numVal;


                numVal = 0;
                int.TryParse(filteredDataView[0]["TransitionsForMethodCreation"].ToString(), out numVal);
                projectInfo.TransitionsForMethodCreation = numVal;

                // The MethodList column holds comma-separated method IDs; the helper returns null
                // when there are none, so Methods can be null.
                string methodIDs = filteredDataView[0]["MethodList"].ToString();
                projectInfo.Methods = this.GetMethods(methodIDs, projectName, ref dataSourceMgr);

                return projectInfo;
            }
            catch (Exception ex)
            {
                // Errors, including wrapped helper exceptions, are traced and rethrown unchanged;
                // the finally block restores the saved path first.
                TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetProjectInfo", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(databasePathInMemory))
                    dataSourceMgr.SetDatabasePath(databasePathInMemory);
                TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetProjectInfo");
            }
        }
        #endregion

        #region PRIVATE_HELPER
        /// <summary>
        /// Turns a comma-separated list of adduct IDs into two lists of adduct names, one for
        /// positive and one for negative polarity. Both out lists are created first, so callers
        /// always get lists, which stay empty when the input is empty, the manager is null or no
        /// IDs remain after splitting. Output order follows the order of IDs in the input, not the
        /// order of rows the view returns.
        /// </summary>
        private void GetAdductIons(string adductIDs, ref ITallalorDataSourceManager pDataSourceMgr,
                    out List<string> positiveAdducts, out List<string> negativeAdducts)
        {
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetAdductIons");

            positiveAdducts = new List<string>();
            negativeAdducts = new List<string>();

            try
            {
                if (string.IsNullOrEmpty(adductIDs) || null == pDataSourceMgr)
                {
                    return;
                }

                ITallalorFilterClause filter = new TallalorFilterClause();
                filter.ClearFilter();
                string[] arrIDs = adductIDs.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIDs.Length <= 0)
                    return;

                StringBuilder IDs = new StringBuilder();
                for (int idx = 0; idx < arrIDs.Length; idx++)
                {
                    // Each ID is quoted with inner quotes doubled and followed by a comma; the
                    // trailing comma is trimmed next. Example: "3,7" becomes '3','7' and then the
                    // filter value ('3','7').
                    IDs.Append(string.Format("'{0}',", arrIDs[idx].Replace("'", "''")));
                }
                IDs = new StringBuilder(IDs.ToString().TrimEnd(",".ToCharArray()));
                filter.AddFilter("AdductId", OperatorType.IN, "(" + IDs.ToString() + ")",
                    ClauseCombinationOperator.NONE);

                ITallalorDataViewerObject resultObj = pDataSourceMgr.GetAdductsView(filter);
                DataView displayView = resultObj.GetDataView();

                // Rows are indexed by AdductId for each polarity. Dictionary.Add throws if the
                // view returns two rows with the same ID and polarity; that is caught below and
                // rethrown wrapped.
                Dictionary<string, string> posAdductIDs = new Dictionary<string, string>();
                Dictionary<string, string> negAdductIDs = new Dictionary<string, string>();
                for (int idx = 0; idx < displayView.Count; idx++)
                {
                    // Polarity text must match the enum member name exactly, with the same case;
                    // rows with any other polarity are ignored.
                    if (string.Compare(IonPolarity.Positive.ToString(),
                        displayView[idx]["Polarity"].ToString()) == 0)
                    {
                        posAdductIDs.Add(displayView[idx]["AdductId"].ToString(),
                            displayView[idx]["AdductName"].ToString());

                    }
                    else if (string.Compare(IonPolarity.Negative.ToString(),
                         displayView[idx]["Polarity"].ToString()) == 0)
                    {
                        negAdductIDs.Add(displayView[idx]["AdductId"].ToString(),
                            displayView[idx]["AdductName"].ToString());
                    }
                }

                // Walking the input IDs rather than the view keeps the stored order. IDs with no
                // matching row are skipped, and an ID listed twice adds its name twice.
                for (int idx = 0; idx < arrIDs.Length; idx++)
                {
                    // The positive lookup is checked first, so an ID present under both polarities
                    // is returned only as positive.
                    if (posAdductIDs.ContainsKey(arrIDs[idx]))
                    {
                        positiveAdducts.Add(posAdductIDs[arrIDs[idx]]);
                    }
                    else if (negAdductIDs.ContainsKey(arrIDs[idx]))
                    {
                        negativeAdducts.Add(negAdductIDs[arrIDs[idx]]);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetAdductIons", "Error: " + ex.Message);
                // The original exception is kept as the inner exception, so its details reach the
                // caller's trace.
                throw new Exception("Error occured while retrieving adducts from the database. ", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetAdductIons");
            }
        }

        /// <summary>
        /// Resolves comma-separated exclusion IDs into precursor and product m/z exclusions,
        /// abundance thresholds and neutral loss names, choosing by each row's EType text. All
        /// outputs start as empty lists or 0, so an empty ID list returns them unchanged. The mass
        /// column of an m/z row may mix single values and low-high ranges separated by commas.
        /// </summary>
        private void GetExclusions(string exclusionIDs, ref ITallalorDataSourceManager pDataSourceMgr,
                    out List<float> excludePrecusorMasses,
                    out List<float> excludeProductMasses,
                    out List<Range> excludePrecursorRange,
                    out List<Range> excludeProductRange,
                    out long precursorMinIonAbundance,
                    out long productMinIonAbundance,
                    out List<String> neutralLosses)
        {
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetExclusions");

            excludePrecusorMasses = new List<float>();
            excludeProductMasses = new List<float>();
            excludePrecursorRange = new List<Range>();
            excludeProductRange = new List<Range>();
            neutralLosses = new List<string>();
            precursorMinIonAbundance = 0;
            productMinIonAbundance = 0;
            try
            {
                precursorMinIonAbundance = 0;
                productMinIonAbundance = 0;
                ITallalorFilterClause filter = new TallalorFilterClause();
                filter.ClearFilter();
                // There is no empty-string guard here; an empty string splits into zero entries
                // and the length check returns.
                string[] arrIDs = exclusionIDs.Split(",".ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries);
                if (arrIDs.Length <= 0)
                    return;

                StringBuilder IDs = new StringBuilder();
                for (int idx = 0; idx < arrIDs.Length; idx++)
                {
                    // Builds the same quoted, comma-trimmed IN list as the adduct helper; quotes
                    // inside IDs are doubled.
                    IDs.Append(string.Format("'{0}',", arrIDs[idx].Replace("'", "''")));
                }
                IDs = new StringBuilder(IDs.ToString().TrimEnd(",".ToCharArray()));
                filter.AddFilter("ExclusionID", OperatorType.IN, "(" + IDs.ToString() + ")",
                    ClauseCombinationOperator.NONE);

                ITallalorDataViewerObject resultObj = pDataSourceMgr.GetExclusionView(filter);
                DataView displayView = resultObj.GetDataView();
                float retValF;
                long retValL;
                for (int idx = 0; idx < displayView.Count; idx++)
                {
                    retValF = 0;
                    // The EType text must match an enum member name exactly with the same case;
                    // rows with any other type add nothing.
                    if (string.Compare(ExclusionType.PrecursorIonMz.ToString(),
                        displayView[idx]["EType"].ToString()) == 0)
                    {
                        string[] arrItems = displayView[idx]["ExclusionMass"].ToString()
                            .Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        for (int mIdx = 0; mIdx < arrItems.Length; mIdx++)
                        {
                            // An entry containing a hyphen is read as a range. Example:
                            // "100.5-200" gives Range(100.5, 200). Only the first two tokens are
                            // used, and the entry is dropped if either fails to parse.
                            if (arrItems[mIdx].Contains("-"))
                            {
                                string[] arrToken = arrItems[mIdx].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                float lowRange, highRange;
                                if (float.TryParse(arrToken[0], out lowRange) && float.TryParse(arrToken[1], out highRange))
                                {
                                    excludePrecursorRange.Add(new Range(lowRange, highRange));
                                }
                            }
                            else if (float.TryParse(arrItems[mIdx], out retValF))
                            {
                                excludePrecusorMasses.Add(retValF);
                            }
                        }
                    }
                    else if (string.Compare(ExclusionType.ProductIonMz.ToString(),
                        displayView[idx]["EType"].ToString()) == 0)
                    {
                        string[] arrItems = displayView[idx]["ExclusionMass"].ToString()
                            .Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        for (int mIdx = 0; mIdx < arrItems.Length; mIdx++)
                        {
                            // Product m/z entries follow the same single-value and low-high range
                            // rules as precursor entries, but fill the product lists.
                            if (arrItems[mIdx].Contains("-"))
                            {
                                string[] arrToken = arrItems[mIdx].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                float lowRange, highRange;
                                if (float.TryParse(arrToken[0], out lowRange) && float.TryParse(arrToken[1], out highRange))
                                {
                                    excludeProductRange.Add(new Range(lowRange, highRange));
                                }
                            }
                            else if (float.TryParse(arrItems[mIdx], out retValF))
                            {
                                excludeProductMasses.Add(retValF);
                            }
                        }
                    }
                    else if (string.Compare(ExclusionType.PrecursorIonAbd.ToString(),
                        displayView[idx]["EType"].ToString()) == 0)
                    {
                        // When several precursor abundance rows are present, the last one that
                        // parses sets the threshold; an unparseable value leaves the earlier one
                        // in place.
                        if (long.TryParse(displayView[idx]["ExclusionThresholdAbundance"].ToString(), out retValL))
                        {
                            precursorMinIonAbundance = retValL;
                        }
                    }
                    else if (string.Compare(ExclusionType.ProductIonAbd.ToString(),
                        displayView[idx]["EType"].ToString()) == 0)
                    {
                        // Same rule for product ions: the last parseable row wins, and with no
                        // such row the threshold stays 0.
                        if (long.TryParse(displayView[idx]["ExclusionThresholdAbundance"].ToString(), out retValL))
                        {
                            productMinIonAbundance = retValL;
                        }
                    }
                    else if (string.Compare(ExclusionType.NeutralLosses.ToString(),
                        displayView[idx]["EType"].ToString()) == 0)
                    {
                        // Neutral losses are recorded by name, one per row, in view order;
                        // duplicate names are kept.
                        neutralLosses.Add(displayView[idx]["ExclusionName"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetExclusions", "Error: " + ex.Message);
                // Wrapped with the original exception as inner so the caller's trace still shows
                // the underlying cause.
                throw new Exception("Error occured while retrieving exclusions from the database.", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetExclusions");
            }
        }

        /// <summary>
        /// Looks up the methods listed by ID for one project and returns them as a DataTable. It
        /// returns null, not an empty table, when the ID list or project name is empty or no IDs
        /// remain after splitting.
        /// </summary>
        private DataTable GetMethods(string methodIDs, string projectName, ref ITallalorDataSourceManager pDataSourceMgr)
        {
            TraceMe.Entry(TraceCategory.Trace1F1, "DataProvider::GetMethods");
            try
            {

                if (string.IsNullOrEmpty(methodIDs) || string.IsNullOrEmpty(projectName))
                {
                    return null;
                }

                string[] arrIDs = methodIDs.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIDs.Length <= 0)
                    return null;

                StringBuilder IDs = new StringBuilder();
                for (int idx = 0; idx < arrIDs.Length; idx++)
                {
                    IDs.Append(string.Format("'{0}',", arrIDs[idx].Replace("'", "''")));
                }
                IDs = new StringBuilder(IDs.ToString().TrimEnd(",".ToCharArray()));
                DataTable methodTable = null;
                ITallalorFilterClause filter = new TallalorFilterClause();
                filter.ClearFilter();
                // The method ID must be in the list and the project name must match, combined with
                // AND, so an ID stored under another project name is not returned. The name gets
                // the same quote doubling as in GetProjectInfo.
                filter.AddFilter("ProjectMethodID", OperatorType.IN, "(" + IDs.ToString() + ")",
                ClauseCombinationOperator.NONE);
                //Filter methods for current project
                filter.AddFilter("ProjectName", OperatorType.EQUAL, "'" + projectName.Replace("'", "''") + "'",
                    ClauseCombinationOperator.AND);
                ITallalorDataViewerObject resultObj = pDataSourceMgr.GetMethodView(filter);
                DataView displayView = resultObj.GetDataView();
                // Copy makes a detached DataTable with the view's underlying table schema and
                // rows, so the caller owns data that does not change with the manager's view.
                methodTable = displayView.Table.Copy();

                return methodTable;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceCategory.Trace1F1, "DataProvider::GetMethods", "Error: " + ex.Message);
                throw new Exception("Error occured while retrieving methods from the database.", ex);
            }
            finally
            {
                TraceMe.Exit(TraceCategory.Trace1F1, "DataProvider::GetMethods");
            }
        }
        #endregion
    }
}
