/*
 * Builds an acquisition worklist from a list of sample rows and reports timing figures for it.
 * WkSampleInfo carries one row. CreateWorklistFromWkInfoList resets the wait total, gets the data
 * manager from the engine manager, initializes it, loads the default template and sets execution
 * info. AddSmaplesInWDM then turns each row into either a load-method-plus-wait script pair or a
 * sample, appends one final script taking the study folder, saves the file and records its path
 * and job count. GetTotalScriptWaitTimeinWorklist and GetWorklistSampleRunEstimatedTime read that
 * stored state, so their values reflect the last successful create call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using AGTPICWORKLISTLib;

using AgtVoyAcgEngLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;


namespace WinFormGrid
{
    /// <summary>
    /// Plain data for one worklist row; the generator reads dPreWaitTime and dWaitTime to decide
    /// whether the row becomes wait scripts or a sample.
    /// </summary>
    public class WkSampleInfo : ICloneable
    {
        private bool m_bPumpOff;
        private double m_dWaitTime;
        private double m_dPreWaitTime;
        private string m_sSampleName = string.Empty;
        private string m_sSamplePos = string.Empty;
        private string m_sMethod = string.Empty;
        private string m_sDataFile = string.Empty;
        private string m_sSampleType = string.Empty;
        private string m_sComments = string.Empty;
        private string m_sCalibLevel = string.Empty;
        public WkSampleInfo()
        {
        }
        public string sSampleName
        {
            get { return m_sSampleName; }
            set { m_sSampleName = value; }
        }
        public string sSamplePos
        {
            get { return m_sSamplePos; }
            set { m_sSamplePos = value; }
        }
        public string sMethod
        {
            get { return m_sMethod; }
            set { m_sMethod = value; }
        }
        public string sSampleType
        {
            get { return m_sSampleType; }
            set { m_sSampleType = value; }
        }
        public string sComments
        {
            get { return m_sComments; }
            set { m_sComments = value; }
        }
        public string sDataFile
        {
            get { return m_sDataFile; }
            set { m_sDataFile = value; }
        }
        public string sCalibLevel
        {
            get { return m_sCalibLevel; }
            set { m_sCalibLevel = value; }
        }
        public bool bPumpOff
        {
            get { return m_bPumpOff; }
            set { m_bPumpOff = value; }
        }
        public double dWaitTime
        {
            get { return m_dWaitTime; }
            set { m_dWaitTime = value; }
        }
        public double dPreWaitTime
        {
            get { return m_dPreWaitTime; }
            set { m_dPreWaitTime = value; }
        }
        /// <summary>
        /// Copies all ten fields. Because .NET strings are immutable, no deeper copy is needed, and
        /// the clone can be edited without affecting the original.
        /// </summary>
        public object Clone()
        {
            WkSampleInfo cloneObj = new WkSampleInfo();
            cloneObj.m_sComments = this.m_sComments;
            cloneObj.m_sDataFile = this.m_sDataFile;
            cloneObj.m_sMethod = this.m_sMethod;
            cloneObj.m_sSampleName = this.m_sSampleName;
            cloneObj.m_sSamplePos = this.m_sSamplePos;
            cloneObj.m_sSampleType = this.m_sSampleType;
            cloneObj.m_sCalibLevel = this.m_sCalibLevel;
            cloneObj.bPumpOff = this.bPumpOff;
            cloneObj.dWaitTime = this.dWaitTime;
            cloneObj.dPreWaitTime = this.dPreWaitTime;
            return cloneObj;
        }
    }

    public partial class WorklistGenerator
    {
        /// <summary>
        /// Every worklist is saved under this fixed name in the study's system folder, so each
        /// create call for the same study overwrites the previous file.
        /// </summary>
        private const string wkFileName = "Worklist.wkl";
        private int m_numSamplesInWorklist;
        private string m_savedWorklistName = string.Empty;
        public int numSamplesInWorklist
        {
            get { return m_numSamplesInWorklist; }
            set { m_numSamplesInWorklist = value; }
        }
        public string savedWorklistName
        {
            get { return m_savedWorklistName; }
            set { m_savedWorklistName = value; }
        }
        /// <summary>
        /// Data manager obtained in CreateWorklistFromWkInfoList and used by every Add method; the
        /// script helpers return without adding anything while it is null.
        /// </summary>
        private AgtPicWklDataManager WkDM;
        private string studyDir = string.Empty;
        private string scriptExe = "MH_Acq_Scripts.exe";
        /// <summary>
        /// Appended to every script display string; for example a wait of 2 shows as
        /// "SCP_Opt_Wait(2){MH_Acq_Scripts.exe}".
        /// </summary>
        private string scriptExeDisp = "{MH_Acq_Scripts.exe}";
        private string loadmethodScript = "SCP_LoadIdleMethod";
        private string waitScript = "SCP_Opt_Wait";
        private string quantScript = "SCP_Opt_Quant";
        /// <summary>
        /// Running sum of the wait values written as scripts; reset to 0 at the start of each
        /// create call and returned by GetTotalScriptWaitTimeinWorklist.
        /// </summary>
        private double dWaitTime;

        public WorklistGenerator()
        {
        }
        public void CreateWorklistFromWkInfoList(string cusHome, string studyFolder, List<WkSampleInfo> wkInfoList)
        {
            studyDir = studyFolder;
            string configPath = cusHome;
            // The reset happens before the early-return checks, so a call that builds nothing
            // still reports a total of 0.
            dWaitTime = 0;
       
            TraceMe.Entry(7, "WorklistGenerator::CreateWorklistFromWkInfoList");
            try
            {
                string wkTempFile = Path.Combine(configPath, "Worklist Templates\\default.wkt");
                // A missing study folder or an empty list leaves the data manager untouched and
                // saves nothing, so savedWorklistName keeps its earlier value; a null list throws
                // inside the try and is rethrown wrapped.
                if (!Directory.Exists(studyDir) || wkInfoList.Count < 1)
                    return;
                VoyEngineManager vManager = VoyEngineManager.GetEngineManager();
                WkDM = vManager.GetWkWDM();
                WkDM.Initialize();
                
                SWkl_WorklistExecutionInfo x = new SWkl_WorklistExecutionInfo();
                WkDM.LoadWorklistTemplate(wkTempFile, ref x);
                SetWorklistExeInfo(studyDir);
                AddSmaplesInWDM(wkInfoList);
            }
            catch (Exception ex)
            {
                // Only the message text is carried into the new exception, prefixed with the
                // method name, so the original exception type and stack trace are not kept.
                throw new Exception("CreateWorklistFromWkInfoList: " + ex.Message);
            }
            TraceMe.Exit(7, "WorklistGenerator::CreateWorklistFromWkInfoList");
        }
        /// <summary>
        /// The total "Wait until " time in the worklist. It is used to calculate the time of "Job Queue is Completed.." in the property window.
        /// </summary>
        /// <returns></returns>
        public double GetTotalScriptWaitTimeinWorklist()
        {
            return dWaitTime;
        }

        /// <summary>
        /// Returns 0 when no worklist has been saved, when the saved file no longer exists, or when
        /// the estimator throws; the exception is traced and not rethrown.
        /// </summary>
        public double GetWorklistSampleRunEstimatedTime()
        {
            double estimatedRunTime = 0;
            TraceMe.Entry(7, "WorklistGenerator::GetWorklistSampleRunEstimatedTime");
            if (!string.IsNullOrEmpty(m_savedWorklistName) && File.Exists(m_savedWorklistName))
            {
                try
                {
                    IAgtSampleRuntimeEstimator estimator = new SampleRunTimeEstimator();
                    estimatedRunTime = estimator.GetEstSampleRuntimeFromWorklist(m_savedWorklistName);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(7, "WorklistGenerator::GetEstSampleRuntimeFromWorklist", ex.Message);
                    string simulatorMode = ConfigurationManager.AppSettings["IsSimilatorMode"];
                    if (!string.IsNullOrEmpty(simulatorMode))
                    {
                        string.Compare(simulatorMode, "No", true);
                    }
                }
            }
            TraceMe.Exit(7, "WorklistGenerator::GetWorklistSampleRunEstimatedTime");
            return estimatedRunTime;
        }

        private void AddSmaplesInWDM(List<WkSampleInfo> sampleInfoList)
        {
            // estimatedScriptSet ensures only the first row with a pre-wait produces the pre-wait
            // scripts; estimatedFirstDone records that at least one row has already been added as
            // a sample.
            bool estimatedScriptSet = false;
            bool estimatedFirstDone = false;
            try
            {
                string configPath = Path.Combine(studyDir, CommonItems.GetInstance().studySYSTEM);
                string savedWorklistName = Path.Combine(configPath, wkFileName);
                // For rows (pre 3, wait 0), (pre 3, wait 0), (pre 0, wait 2), (pre 3, wait 4): the
                // first adds load-method and wait(3) scripts, total 3; the second falls to the
                // else branch and becomes a sample; the third adds wait(2), total 5; the fourth,
                // now that a sample exists, adds wait(4), total 9.
                for (int i = 0; i < sampleInfoList.Count; i++)
                {
                    if ((sampleInfoList[i].dPreWaitTime > 0) && (!estimatedScriptSet))
                    {
                        AddeParameterWaitScripts(sampleInfoList[i]);
                        estimatedScriptSet = true;
                        dWaitTime += sampleInfoList[i].dPreWaitTime;
                    }
                    else if ((sampleInfoList[i].dWaitTime > 0) && (sampleInfoList[i].dPreWaitTime == 0))
                    {
                        AddeWKScripts(sampleInfoList[i]);
                        dWaitTime += sampleInfoList[i].dWaitTime;
                    }
                    else if ((sampleInfoList[i].dWaitTime > 0) && (sampleInfoList[i].dPreWaitTime > 0) && (estimatedFirstDone != false))
                    {
                        AddeWKScripts(sampleInfoList[i]);
                        dWaitTime += sampleInfoList[i].dWaitTime;
                    }
                    else
                    {
                        // Every row not matched above becomes a sample. This includes rows with no
                        // waits, later pre-wait rows with wait 0, and pre-wait rows with wait
                        // above 0 that come before any sample exists.
                        estimatedFirstDone = true;
                        AddSampleinfo(sampleInfoList[i]);
                    }
                }
                // The final script is appended only after every row has been processed, and it
                // receives the study folder as its parameter.
                AddeQuantScripts(studyDir);
                WkDM.SaveWorklist(savedWorklistName);
                // The count and path are set only if the save has not thrown, so a failed build
                // leaves the previous path and count in place.
                m_numSamplesInWorklist = WkDM.GetJobCount(0);
                m_savedWorklistName = savedWorklistName;
            }
            catch (Exception ex)
            {
                throw new Exception("AddSmaplesInWDM: " + ex.Message);
            }
        }
        /// <summary>
        /// Adds two scripts: load the row's method, then wait for dWaitTime. The same script
        /// variable is reused, so the project name set for the first script carries into the
        /// second.
        /// </summary>
        private void AddeWKScripts(WkSampleInfo whInfo)
        {
            WkSampleInfo wkSampleInfo = whInfo;
            SWkl_ScriptInfo wklScriptInfo;
            wklScriptInfo = new SWkl_ScriptInfo();
            if(WkDM == null)
                return;

            //add LoadIdleMethod script
            wklScriptInfo.m_bstrProjectName = scriptExe;
            wklScriptInfo.m_bstrProcedureName = loadmethodScript;
            wklScriptInfo.m_bstrInParameter = wkSampleInfo.sMethod;
            wklScriptInfo.m_bstrDisplayString = loadmethodScript + "(" + wklScriptInfo.m_bstrInParameter
                + ")" + scriptExeDisp;
            WkDM.AddScript(0, ref wklScriptInfo);

            //add Wait script
            wklScriptInfo.m_bstrProcedureName = waitScript;
            // double.ToString() uses the current culture's number format, so for example 2.5 may
            // be written as "2,5".
            wklScriptInfo.m_bstrInParameter = wkSampleInfo.dWaitTime.ToString();
            wklScriptInfo.m_bstrDisplayString = waitScript + "(" + wklScriptInfo.m_bstrInParameter
                + ")" + scriptExeDisp;
            WkDM.AddScript(0, ref wklScriptInfo);

        }
       
        /// <summary>
        /// Adds one script whose parameter is the given folder path; the caller passes the study
        /// folder.
        /// </summary>
        private void AddeQuantScripts(string sResultsDir)
        {
            SWkl_ScriptInfo wklScriptInfo;
            wklScriptInfo = new SWkl_ScriptInfo();
            if (WkDM == null)
                return;
            wklScriptInfo.m_bstrProjectName = scriptExe;
	        wklScriptInfo.m_bstrProcedureName = quantScript;
		    wklScriptInfo.m_bstrInParameter = sResultsDir;
            wklScriptInfo.m_bstrDisplayString = quantScript + "(" + wklScriptInfo.m_bstrInParameter
                + ")" + scriptExeDisp;
            WkDM.AddScript(0,ref wklScriptInfo);          
            
        }

        /// <summary>
        /// Same two scripts as AddeWKScripts, but the wait uses dPreWaitTime.
        /// </summary>
        private void AddeParameterWaitScripts(WkSampleInfo whInfo)
        {
            WkSampleInfo wkSampleInfo = whInfo;
            SWkl_ScriptInfo wklScriptInfo;
            wklScriptInfo = new SWkl_ScriptInfo();
            if (WkDM == null)
                return;

            //add LoadIdleMethod script
            wklScriptInfo.m_bstrProjectName = scriptExe;
            wklScriptInfo.m_bstrProcedureName = loadmethodScript;
            wklScriptInfo.m_bstrInParameter = wkSampleInfo.sMethod;
            wklScriptInfo.m_bstrDisplayString = loadmethodScript + "(" + wklScriptInfo.m_bstrInParameter
                + ")" + scriptExeDisp;
            WkDM.AddScript(0, ref wklScriptInfo);

            //add Wait script
            wklScriptInfo.m_bstrProcedureName = waitScript;
            wklScriptInfo.m_bstrInParameter = wkSampleInfo.dPreWaitTime.ToString();
            wklScriptInfo.m_bstrDisplayString = waitScript + "(" + wklScriptInfo.m_bstrInParameter
                + ")" + scriptExeDisp;
            WkDM.AddScript(0, ref wklScriptInfo);

        }

        /// <summary>
        /// Starts from the manager's default sample values and overrides method, data file, name,
        /// position, type and calibration level. Unlike the script helpers it has no null check, so
        /// WkDM must already be set, as it is when called from AddSmaplesInWDM.
        /// </summary>
        private void AddSampleinfo(WkSampleInfo wkInfo)
        {
            SWkl_SampleInfo sampleInfo = WkDM.GetSampleInfoDefaultValue();
            sampleInfo.m_bstrAcqMethod = wkInfo.sMethod;
            // if the sample method lies in the study folder, only the data file name is used.
            if (!sampleInfo.m_bstrAcqMethod.Contains(studyDir))
            {
                // The Contains test is case-sensitive. For example, with study folder C:\S, method
                // C:\S\m.m and data file C:\D\x.d, only x.d is stored; with a method outside C:\S
                // the full data file path is kept.
                sampleInfo.m_bstrDataFileName = wkInfo.sDataFile;
            }
            else
            {
                sampleInfo.m_bstrDataFileName = Path.GetFileName(wkInfo.sDataFile);
            }
            sampleInfo.m_bstrSampleName = wkInfo.sSampleName;
            sampleInfo.m_bstrSamplePosition = wkInfo.sSamplePos;
            sampleInfo.m_bstrSampleType = wkInfo.sSampleType;
            sampleInfo.m_bstrPlateCode = "PlateOrVial";
            sampleInfo.m_bstrCalibLevelName = wkInfo.sCalibLevel;
            WkDM.AddSample(0, ref sampleInfo);
        }
    }
}
