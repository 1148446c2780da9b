/*
 * Estimates how long a worklist will take to run. GetWorklistEstimatedTime loads the worklist
 * through a COM data manager. CountRuntimeFromJob then walks each batch's jobs and tallies, per
 * method folder, how many samples of runnable jobs use it. CalculateWKEstimateRuntime reads each
 * method's own estimate with GetRuntimeFromXmlFile, adds estimate times count, and raises
 * isNoLimit if any method reports zero. The private methods depend on fields that only
 * GetWorklistEstimatedTime sets, so it is the one entry point. Each step traces entry, exit and
 * exceptions before rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;

using AGTPICWORKLISTLib;
using AGTPICSYSSERVICESLib;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// Exposed to COM under a fixed GUID; the instance fields are overwritten by each estimate, so
    /// one object holds the state of only one run at a time.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("58DC7123-1AF4-4622-B3FD-967A3457FF09")]
    public class WorklistRunTimeEstimator : IWKTimeEstimator
    {
        /// <summary>
        /// One entry per distinct method path with its sample count; cleared at the start of each
        /// estimate so an earlier worklist adds nothing to the total.
        /// </summary>
        private List<WKTimeItem> m_jobRuntimeList = new List<WKTimeItem>();
        /// <summary>
        /// Filled by LoadWorklist; its m_bstrAcqMethodPath is the base folder for relative method
        /// names.
        /// </summary>
        private SWkl_WorklistExecutionInfo m_wklstExecInfo;
        /// <summary>
        /// Created for each estimate and released in the finally block of GetWorklistEstimatedTime.
        /// </summary>
        private IAgtPicWklDataManager m_wdm;

        /// <summary>
        /// Get the estimated worklist run time.
        /// </summary>
        /// <param name="swkFilePath">A worklist full file path.</param>
        /// <param name="isNoLimit">Whether the worklist run time is unlimted.</param>
        /// <returns>the estimated run time of worklist.</returns>
        public double GetWorklistEstimatedTime(string swkFilePath, out bool isNoLimit)
        {
            isNoLimit = false;
            double totalWKTime = (double)0;
            const string functionName = "WorklistRunTimeEstimator::GetWorklistEstimatedTime";
            AgtVoyTrace.TraceMe.Entry(1, functionName);

            try
            {
                //Clear the memory before calculating.
                m_jobRuntimeList.Clear();
                
                // Checked before the COM manager is created, so a missing file fails at once with
                // a localized message naming the path.
                if (!File.Exists(swkFilePath))
                {
                    throw new SampleRuntimeEstException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_WORKLIST_DOES_NOT_EXIST, swkFilePath));
                }

                m_wdm = new AgtPicWklDataManagerClass();
                m_wdm.Initialize();
                // LoadWorklist fills m_wklstExecInfo, which CountRuntimeFromJob reads to resolve
                // relative method paths, so it has to come before any counting.
                m_wdm.LoadWorklist(swkFilePath, out m_wklstExecInfo);
                
                Array arrBatchIDs;
                m_wdm.GetAllBatchIDs(out arrBatchIDs);

                // A null batch list is handled by counting batch 0 alone; an empty array counts
                // nothing and gives a total of 0.
                if (arrBatchIDs == null)
                {
                    CountRuntimeFromJob(0);
                }
                else
                {
                    int batchID;
                    bool success;
                    foreach (object objBatchID in arrBatchIDs)
                    {
                        // IDs come back as untyped objects, so each is parsed from its text; a
                        // single non-integer ID aborts the whole estimate.
                        success = int.TryParse(objBatchID.ToString(), out batchID);
                        if (!success)
                        {
                            throw new SampleRuntimeEstException(Properties.Resources.IDS_INVALID_BATCHID);
                        }
                        
                        CountRuntimeFromJob(batchID);
                    }
                }
                // Runs only after every batch is tallied, so each method is read once however many
                // samples use it.
                totalWKTime = CalculateWKEstimateRuntime(out isNoLimit);
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(1, functionName, "Exception:- " + ex.ToString());
                // Rethrowing with a bare throw keeps the original exception and its stack for the
                // caller.
                throw;
            }
            finally
            {
                // Released even on failure; the IsComObject check skips the release when the
                // manager is not a COM wrapper.
                if (m_wdm != null && Marshal.IsComObject(m_wdm))
                {
                    Marshal.ReleaseComObject(m_wdm);
                }
                AgtVoyTrace.TraceMe.Exit(1, functionName);
            }

            return totalWKTime;
        }
        #region Private Methods
        /// <summary>
        /// Count each method's running time.
        /// </summary>
        /// <param name="batchID">the ID of batch.</param>
        private void CountRuntimeFromJob(int batchID)
        {
            const string functionName = "WorklistRunTimeEstimator::CountRuntimeFromJob";
            AgtVoyTrace.TraceMe.Entry(3, functionName);

            try
            {
                if (m_wdm == null)
                {
                    throw new SampleRuntimeEstException(Properties.Resources.IDS_NULL_WDM);
                }
                // Find the Job(s) in the Batch
                int iJobCount = m_wdm.GetJobCount(batchID);
                // Job IDs are 1-based and run up to the count inclusive.
                for (int jobID = 1; jobID <= iJobCount; jobID++)
                {
                    SWkl_JobData job;
                    job = m_wdm.get_Job(batchID, jobID);
                    // if job is valid
                    if (job.m_pSampleInfo != null)
                    {
                        // Jobs with no sample array or with run status false are skipped and add
                        // no time.
                        bool bJobStatus = m_wdm.get_JobRunStatus(batchID, jobID);

                        // if status == 1 (run) 
                        if (bJobStatus==true)
                        {
                            // - Find each sample (row) in each Job 
                            Array arrSampleInfo = job.m_pSampleInfo;
                            foreach (object objSampleInfo in arrSampleInfo)
                            {
                                SWkl_SampleInfo sampleInfo = (SWkl_SampleInfo)objSampleInfo;												
                                // Find Method(s) for each sample. Get the method full path.
                                // if the method file path isn't a full path.
                                string methodPath = string.Empty;
                                string bstrAcqMethod = sampleInfo.m_bstrAcqMethod;
                                // A rooted method name is used as it is; others are joined to the
                                // worklist's method folder, e.g. "Test.m" with base "Methods"
                                // becomes "Methods\Test.m".
                                if (Path.IsPathRooted(bstrAcqMethod))
                                {
                                    methodPath = bstrAcqMethod;
                                }
                                else
                                {
                                    methodPath = Path.Combine(m_wklstExecInfo.m_bstrAcqMethodPath, bstrAcqMethod);
                                }

                                // A method is a folder, so Directory.Exists is the check; a
                                // missing one stops the estimate instead of counting as 0.
                                if (!Directory.Exists(methodPath))
                                {
                                    throw new SampleRuntimeEstException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_METHOD_DOES_NOT_EXIST, methodPath));
                                }

                                //find teh m_jobRuntimeList in order meethod name.
                                WKTimeItem wkItem = m_jobRuntimeList.Find(m => string.Equals(m.MethodName, methodPath, StringComparison.OrdinalIgnoreCase));           
                                // Paths compare case-insensitively and the first spelling is kept.
                                // E.g. samples using "A.m", "a.M" and "B.m" give A with count 2
                                // and B with count 1.
                                if (wkItem != null)
                                {
                                    wkItem.RepeatTime ++;
                                }
                                else
                                {
                                    WKTimeItem wkTimeItem = new WKTimeItem();
                                    wkTimeItem.MethodName = methodPath;
                                    wkTimeItem.RepeatTime = 1;                        
                                    m_jobRuntimeList.Add(wkTimeItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(3, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(3, functionName);
            }
        }

        /// <summary>
        /// Sums the run time of each method multiplied by its repeat count.
        /// </summary>
        /// <returns>The total run time of the job runtime list.</returns>
        private double CalculateWKEstimateRuntime(out bool isNoLimit)
        {
            double totalWKTime = (double)0;
            isNoLimit = false;

            const string functionName = "WorklistRunTimeEstimator::CalculateWKEstimateRuntime";
            AgtVoyTrace.TraceMe.Entry(3, functionName);

            try
            {
                foreach (WKTimeItem wkItem in m_jobRuntimeList)
                {
                    // isNoLimit stays true once any method in the list has no time limit.
                    bool methodNoLimit;
                    // Example: A with estimate 10 and count 2, plus B with estimate 0, gives a
                    // total of 20 with isNoLimit true, because the no-limit method adds nothing to
                    // the sum.
                    double WKRuntime = GetRuntimeFromXmlFile(wkItem.MethodName, out methodNoLimit);
                    isNoLimit = isNoLimit || methodNoLimit;
                    if(!methodNoLimit)
                    {
                        WKRuntime *= wkItem.RepeatTime;
                        totalWKTime += WKRuntime;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Uses TraceException, which tags the line "#Exception: ", where the other methods
                // here use TracePrint.
                AgtVoyTrace.TraceMe.TraceException(3, functionName, ex.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(3, functionName);
            }

            return totalWKTime;
        }

        /// <summary>
        /// Get the estimated method run time from xml file.
        /// </summary>
        /// <param name="method">full method path.</param>
        /// <returns>estimated method run time.</returns>
        private double GetRuntimeFromXmlFile(string method, out bool isNoLimit)
        {          
            double runTime = (double)0;
            isNoLimit = false;
            const string functionName = "WorklistRunTimeEstimator::GetRunTimeFromXmlFile";
            AgtVoyTrace.TraceMe.Entry(5, functionName);
            try
            {
                // Each call loads the method afresh; CalculateWKEstimateRuntime calls this once
                // per distinct method.
                IDravoViaRW methodInfo =  new DravoViaRW();
                methodInfo.LoadMethodInfo(method);
                IDravoVia imo = methodInfo.GetMethodInfo();
                // A null info object returns 0 with isNoLimit still false, so that method adds
                // nothing and does not mark the worklist unlimited.
                if (imo != null)
                {
                    runTime = imo.EstimateSampleRuntime;
                    // A stored estimate of exactly 0 is read as no time limit.
                    if (runTime == 0)
                        isNoLimit = true;                    
                }
            }
            catch (System.Exception ex)
            {
                AgtVoyTrace.TraceMe.TracePrint(5, functionName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(5, functionName);
            }

            return runTime;
        }

        #endregion
    }
}
