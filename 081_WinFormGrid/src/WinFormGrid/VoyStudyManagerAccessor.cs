/*
 * Turns a worklist into a new study for the study engine, and brings up or starts the study
 * manager application. The study engine reference and the initialized and launched flags are
 * static, so whichever of SubmitWorklistToStudyManager, LaunchStudyManager or StartStudyRun runs
 * first in the process fetches the engine. Plate location and wait time are per instance and must
 * be set before submission to reach the study info. StartStudyRun starts the queue only after
 * LaunchStudyManager has run in this process.
 */
using System;

using System.Xml;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Configuration;

using Microsoft.Win32;
using AgtVoyEngLauncherLib;
using AgtVoyWklsEngLib;
using TelriVio;
using AgtStudyEng = TelriVio.TallalorStudyEng;
using AGTPICWORKLISTLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace WinFormGrid
{
    public class VoyStudyManagerAccessor
    {
        private const string acqOperation = "ACQUISITION";
        private const string stydyType = "TobeDecided";
        /// <summary>
        /// Set by SubmitWorklistToStudyManager and written to the study's SampleCount field.
        /// </summary>
        private int totalSamplesInWorklist;
        // Static like the flags below: Initialize runs once a process, and later instances use the same engine.
        private static AgtStudyEng m_studyEng = null;
        private IAgtStudyInfoRW pStudyInfoRW = null;
        private const int SW_NORMAL = 1;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// Set by LaunchStudyManager; StartStudyRun starts the queue only when it is true.
        /// </summary>
        private static bool bStudyLaunched = false;
        /// <summary>
        /// Set by the public entry points after they call Initialize, which does not set it itself.
        /// </summary>
        private static bool bInitialized = false;
        /// <summary>
        /// Numbers the event files written by m_studyEng_NotifyChanged across all instances.
        /// </summary>
        private static int eventCount = 0;
	    private String studyDir = string.Empty;
        /// <summary>
        /// Text before the first '-' of the last location given to SetSamplePlateLocation; written
        /// to the PlateLocation field.
        /// </summary>
        private String sPlateLocation = string.Empty;

        private System.Runtime.InteropServices.GCHandle studyHandle;
        /// <summary>
        /// Added to the estimated run time; it is 0 unless SetWaitTineInWorklist received a
        /// positive value.
        /// </summary>
        private double dWaitTime;

        public VoyStudyManagerAccessor()
        {
        }
        /// <summary>
        /// Fetches the study engine from the shared engine manager, whose first use starts the
        /// engines.
        /// </summary>
        public void Initialize()
        {           
            if(!bInitialized)
            {
                VoyEngineManager EM = VoyEngineManager.GetEngineManager();
                m_studyEng = EM.GetStudyEngine();
            }
        }

        /// <summary>
        /// Writes each status XML that has an EventType element anywhere to c:\temp\Event{n}.xml,
        /// with n counting up from 1. Status without that element is not saved, though the counter
        /// still advances. Parse or save failures, such as a missing c:\temp folder, are rethrown
        /// as a plain Exception with the same message.
        /// </summary>
        private void m_studyEng_NotifyChanged(string bstrStatusXML)
        {
            eventCount++;
            string eventPath = String.Format(@"c:\temp\Event{0}.xml", eventCount.ToString());
            
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(bstrStatusXML);
                XmlNode presentationNode = xmlDoc.SelectSingleNode("//EventType");
                if (presentationNode == null) return;
                string sEventType = presentationNode.InnerText;
                
                xmlDoc.Save(eventPath);
           }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Checks that the study folder and the worklist file exist, using the paths as given,
        /// before writing the study. Every failure, including the missing-path one, reaches the
        /// caller with the prefix "UpdateOperationInSampleInfoRW: ".
        /// </summary>
        public void SubmitWorklistToStudyManager(String studyDir, String worklistfileName, int sampleCount)
        {
            try
            {
                TraceMe.Entry(7, "VoyStudyManagerAccessor::SubmitWorklistToStudyManager");
                if (!bInitialized)
                {
                    Initialize();
                    bInitialized = true;
                }
                totalSamplesInWorklist = sampleCount;
                if (!Directory.Exists(studyDir) || !File.Exists(worklistfileName))
                {
                    string info = string.Format("Cannot find directory {0} or file {1}", studyDir, worklistfileName);
                    throw new Exception(info);
                }


                UpdateOperationInSampleInfoRW(studyDir, acqOperation, worklistfileName);
                TraceMe.Exit(7, "VoyStudyManagerAccessor::SubmitWorklistToStudyManager");
            }
            catch(Exception e)
            {
                throw new Exception("UpdateOperationInSampleInfoRW: " + e.Message);
            }
        }

        /// <summary>
        /// Creates and saves a fresh study info in the folder, fills its fields and adds one
        /// operation for the worklist. It then saves again and hands the folder to the study
        /// engine. The second save comes before SubmitToStudyManager, so the engine receives the
        /// folder with its fields already written.
        /// </summary>
        private void UpdateOperationInSampleInfoRW(string sStudyFolderName, string action, string WKFile)
        {
            double dEstimatedRunTime = 2.0;
            string sWorklistFullPath = sStudyFolderName;           
            
            
            try
            {
                TraceMe.Entry(7, "VoyStudyManagerAccessor::UpdateOperationInSampleInfoRW");
                CommonItems objCI = CommonItems.GetInstance();
                string sStudyCreatorsPath = Path.Combine(objCI.customerHome, @"Configuration\study_creators");
                sWorklistFullPath = Path.Combine(sWorklistFullPath, CommonItems.GetInstance().studySYSTEM);

                string sSamplePosition = string.Empty;
                string sQExactiveMethod = string.Empty;

                pStudyInfoRW = new Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.AgtStudyInfoRW();
                pStudyInfoRW.CreateStudy();
                pStudyInfoRW.SaveStudy(sStudyFolderName);

                #region Write values for sample info
                Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator.IAgtSampleRuntimeEstimator iSREstimator;
                
                try
                {
                    iSREstimator = new Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator.SampleRunTimeEstimator();
                    
                    // On success the wait time is added: an estimate of 10.4 with a wait of 1.5
                    // gives 11.9. On failure the default of 2.0 stays, and the wait time is not
                    // added.
                    dEstimatedRunTime = iSREstimator.GetEstSampleRuntimeFromWorklist(WKFile);
                    dEstimatedRunTime += dWaitTime;
                }
                catch (Exception exSRTEx)
                {
                    string caller = "VoyStudyManagerAccessor::GetEstSampleRuntimeFromWorklist";

                    TraceMe.TraceException(7, caller, exSRTEx.Message);

                    string sMode = System.Configuration.ConfigurationManager.AppSettings["IsSimilatorMode"];
                    if (!string.IsNullOrEmpty(sMode))
                    {
                        if (0 == string.Compare(sMode, "No", true))
                        {
                            
                        }

                    }
                }

                pStudyInfoRW.SetStudyInfoField("SampleCount", this.totalSamplesInWorklist.ToString());
                // For a study folder ...\Proj\Run1, StudyName is Run1 and StudyPath is ...\Proj.
                pStudyInfoRW.SetStudyInfoField("StudyName", Path.GetFileName(sStudyFolderName));
                pStudyInfoRW.SetStudyInfoField("StudyPath", Path.GetDirectoryName(sStudyFolderName));
                // The field gets the truncated whole number (11.9 becomes "11"), while
                // AddStudyOperation below receives the full 11.9.
                pStudyInfoRW.SetStudyInfoField("EstimatedRunTime", ((int)dEstimatedRunTime).ToString());
                pStudyInfoRW.SetStudyInfoField("StudyCreatorPath", Path.Combine(sStudyCreatorsPath, stydyType));
                pStudyInfoRW.SetStudyInfoField("StudyType", "WorklistOnly");
                pStudyInfoRW.SetStudyInfoField("PlateLocation", sPlateLocation);

                //Add User information
                string user = System.Environment.UserName;
                pStudyInfoRW.SetStudyInfoField("Submitter", user);
                #endregion 


                // If WKFile is an absolute path, Path.Combine returns it unchanged. Otherwise the
                // operation points at WKFile inside the studySYSTEM folder under the study folder.
                pStudyInfoRW.AddStudyOperation(action, Path.Combine(sWorklistFullPath, WKFile),
                    dEstimatedRunTime, -1);
                

                pStudyInfoRW.SaveStudy(sStudyFolderName);
                this.SubmitToStudyManager(sStudyFolderName, WKFile);
                TraceMe.Exit(7, "VoyStudyManagerAccessor::UpdateOperationInSampleInfoRW");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Brings an existing study manager window forward if a process with that name and a main
        /// window is running. Otherwise it starts the executable from the bin folder under the Home
        /// value read from the registry. In both cases the launched flag is set, which enables
        /// StartStudyRun.
        /// </summary>
        public void LaunchStudyManager()
        {
            bool bExist = false;
            string sStudyMgrFullPath = string.Empty;
            TraceMe.Entry(7, "VoyStudyManagerAccessor::LaunchStudyManager");
            try
            {
                if (!bInitialized)
                {
                    Initialize();
                    bInitialized = true;
                }
                foreach (Process p in System.Diagnostics.Process.GetProcesses())
                {                    
                    if (0 == String.Compare("AgtStudyManager", p.ProcessName, true))
                    {                        
                        int procHandle = p.Handle.ToInt32();
                        int processId = p.MainWindowHandle.ToInt32();
                        // A process without a main window has handle 0 and is skipped, so a
                        // windowless instance leads to a new one being started.
                        if (processId > 0)
                        {
                            ShowWindow(processId, SW_NORMAL);
                            bExist = true;
                            break;
                        }
                    }
                }
                if (!bExist)
                {
                    // When the key is absent, GetValue returns null and Path.Combine throws; the
                    // catch rethrows that with the LaunchStudyManager prefix. When only the value
                    // is absent, the empty default gives a path relative to the current folder.
                    string sWSHome = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Agilent\MassHunter\Workstation\Acq", "Home", "") as string;

                    sStudyMgrFullPath = Path.Combine(sWSHome, "bin");
                    sStudyMgrFullPath = Path.Combine(sStudyMgrFullPath, "AgtStudyManager.exe");
                    Process pProcess = new Process();
                    pProcess.StartInfo.UseShellExecute = false;
                    pProcess.StartInfo.FileName = sStudyMgrFullPath;
                    pProcess.Start();
                }


                bStudyLaunched = true;
            }
            catch (Exception e)
            {
                throw new Exception("LaunchStudyManager: " + e.Message);
            }
            TraceMe.Exit(7, "VoyStudyManagerAccessor::LaunchStudyManager");
        }

        /// <summary>
        /// Does nothing unless the study engine exists and LaunchStudyManager has run in this
        /// process. After starting the queue, it blocks the calling thread for 3000 ms before
        /// returning.
        /// </summary>
        public void StartStudyRun()
        {
            try
            {
                if (!bInitialized)
                {
                    Initialize();
                    bInitialized = true;
                }
                if (m_studyEng != null)
                {
                    if (bStudyLaunched)
                    {
                       this.StartStudyQueue();
                       System.Threading.Thread.Sleep(3000);
                       if (this.studyHandle.IsAllocated)
                       {
                           this.studyHandle.Free();
                       }
                    }
                   
                }
            }
            catch (Exception e)
            {
                throw new Exception("StartStudyRun: " + e.Message);
            }
        }

        /// <summary>
        /// Adds only the study folder to the engine; without an engine it returns silently.
        /// </summary>
        private void SubmitToStudyManager(String userStudyDir, String sWkName)
        {
            
            try
            {
                TraceMe.Entry(7, "VoyStudyManagerAccessor::SubmitToStudyManager");
                if (m_studyEng != null)
                {                   
                    string sWkFullPath = Path.Combine(userStudyDir, CommonItems.GetInstance().studySYSTEM);
                    sWkFullPath = Path.Combine(sWkFullPath, sWkName);
                    m_studyEng.AddStudy(userStudyDir);
                   
                }
            }
            catch (Exception e)
            {
                throw new Exception("SubmitToStudyManager: " + e.Message);
            }         
            
            TraceMe.Exit(7, "VoyStudyManagerAccessor::SubmitToStudyManager");
        }

        /// <summary>
        /// Calls StartStudyQueue only when the queue is neither running nor starting its next
        /// sample run, so the call is skipped while the queue is active.
        /// </summary>
        private void StartStudyQueue()
        {
            if (m_studyEng != null && (m_studyEng.QueueStatus != EnumQueueStatus.QueueStatus_Running && m_studyEng.QueueStatus != EnumQueueStatus.QueueStatus_StartNextSampleRun)
                )
            {
                m_studyEng.StartStudyQueue(EnumQueueStartType.QueueStartType_Manual);
            }
        }

        /// <summary>
        /// Keeps the text before the first '-': "P1-A1" gives "P1", a value with no '-' is kept
        /// whole, and a null or empty value leaves the previous location.
        /// </summary>
        public void SetSamplePlateLocation(string sLocation)
        {
            string s = sLocation;
            try
            {
                char[] splitch = { '-' };                
                if (!string.IsNullOrEmpty(s))
                {
                    string[] sLists = s.Split(splitch);
                    sPlateLocation = sLists[0];
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Zero or negative times become 0, so -5 gives 0 and 1.5 stays 1.5.
        /// </summary>
        public void SetWaitTineInWorklist(double dTime)
        {
             dWaitTime = 0;
             if (dTime > 0)
             {
                 dWaitTime = dTime;
             }
        }

        /// <summary>
        /// Fills two arrays from the engine's queue and searches the second. The match is a
        /// case-sensitive substring test, so "Run1" also matches an entry containing "Run10".
        /// Returns false without an engine.
        /// </summary>
        public bool IsStudyExisted(string studyName)
        {
            bool bRes = false;
            if (m_studyEng != null)
            {
                Array s = null;
                Array sStudies = null;
                m_studyEng.GetStudyQueue(ref s, ref sStudies);
                foreach (string server in sStudies)
                {
                    if (server.Contains(studyName))
                    {
                        bRes = true;
                        break;
                    }
                } 

            }
            return bRes;
        }
    }
}
