using System;
using System.Windows.Forms;
using System.Resources;
using W = System.Windows.Forms;
using System.Threading;
using AIP = Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;
using ITallalorSampleRuntimeEstimator = Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator.IAgtSampleRuntimeEstimator;
using ITallalorVoyAcqEng = AgtVoyAcgEngLib.IAgtVoyAcqEng;
using Agilent.DataStore;




namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    /// <summary>
    /// This class gets initialized in the OnViewActivate method to reduce the overhead
    /// Contains the implementation to handle methodinfo OLE interface
    /// </summary>
    internal class MethodInfo  : IDisposable
    {
        ///<summary>
        /// The object used to access the methodinfo       
        /// </summary>       
        IDravoViaRW m_MethodInfoRW;
        ///<summary>
        /// The UI object used to display, access the methodinfo
        /// </summary>
        IDravoViaUI m_MethodInfoUI;

        ///<summary>
        /// Reference to the instrument object (AcqEng COM server) from the MethodPane
        /// </summary>
        ITallalorVoyAcqEng m_AcqEng;

        ///<summary>
        /// Ensures the UI awareness is maintained
        /// </summary>
        private bool m_readOnlyMode = false;

        ///<summary>
        /// temporary reference to methodinfo
        /// </summary>
        IDravoVia m_tempMethInfo;

        ///<summary>
        /// Interface for SampleRuntimeEstimator
        /// </summary>
        private ITallalorSampleRuntimeEstimator m_sampleRuntimeEstimator;

        /// <summary>
        /// Instrument mode variable
        /// </summary>
        private InstrumentMode m_instrMode;

        /// <summary>
        /// MethodInfoUI property accessor
        /// </summary>        
        public IDravoViaUI MethodInfoUI
        {
            set
            {
                /// <remarks>Trace enabled in all methods</remarks>
                string funcName = "MethodInfo.MethodInfoUI";
                TraceMe.Entry(3, funcName);
                try
                {
                    m_MethodInfoUI = value;

                    // Setting the UI resets it to a fresh default method info, which replaces
                    // whatever it showed before, and marks it clean. Assigning null only clears
                    // the field.
                    if (m_MethodInfoRW != null && m_MethodInfoUI != null)
                    {
                     
                        /// initialize default method information in UI
                        m_MethodInfoRW.NewMethodInfo();
                        IDravoVia methodInfo = m_MethodInfoRW.GetMethodInfo();

                        if (methodInfo != null)
                        {
                            m_MethodInfoUI.SetMethodInfoEx(methodInfo);
                            m_MethodInfoUI.SaveDirty(false);
                        }
                        else
                        {
                            TraceMe.TraceWarning(3, funcName, "Could not load default method info for MethodInfoUI init...");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    TraceMe.TraceException(3, funcName, ex);
                    throw;
                }
                finally
                {

                    TraceMe.Exit(3, funcName);
                }

            }

            get
            {
                return m_MethodInfoUI;
            }
        }

        /// <summary>
        /// Sets the ReadOnlyMode 
        /// </summary>
        public bool ReadOnlyMode
        {
            set
            {
                // m_MethodInfoUI must already be set; this setter has no null check. The stored
                // flag also suppresses later NotifyRunState calls.
                m_readOnlyMode = value;
                m_MethodInfoUI.NotifyRunState(m_readOnlyMode);
            }
        }
        private object m_lockObj = new Object();

        ///<summary>
        /// Constructor to start initializations.
        /// Instantiates an object of DravoViaRW class,
        /// which is used to read/write methodinfo from/to hardware and file if required.
        /// </summary>
        public MethodInfo()
        {
            /// <remarks>Init trace handles</remarks>
            TraceMe.TR_SET_MODULE("MethodPane");

            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(1, "MethodInfo::MethodInfo");

            try
            {
                /// Create RW instance
                m_MethodInfoRW = new DravoViaRW();
                //Default value for sampleruntimeestimator
                m_sampleRuntimeEstimator = new SampleRunTimeEstimator.SampleRunTimeEstimator();
                
            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(1, "MethodInfo", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MethodInfo::MethodInfo");
            }

        }

        public void Init( ITallalorVoyAcqEng acqEng, InstrumentMode instrMode) {
            string funcName = "MethodInfo.SetAcqEng";
            TraceMe.Entry(3, funcName);

            
            try
            {
                m_instrMode = instrMode; //Keep track of online vs offline

                // m_AcqEng is set only in LC mode. Paths that use it without checking the mode,
                // such as ApplyMethodInfo and OnLoadMethodInfo, need LC mode with a non-null
                // engine.
                if (instrMode == InstrumentMode.Online)
                {

                    // A null engine in LC mode is rejected here at setup, so later instrument
                    // calls never dereference null in LC mode.
                    if (acqEng == null) {
                        TraceMe.TracePrint(3, funcName, Resource1.IDS_ACQENG_NULL);
                        throw new System.NullReferenceException(Resource1.IDS_ACQENG_NULL);
                    }

                    m_AcqEng = acqEng;
                }

            }
            finally
            {
                TraceMe.Exit(3, funcName);
            }
        
        }

        /// <summary>
        /// Triggers the methodinfo load operation
        /// </summary>
        public void LoadMethodInfo()
        {
            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(3, "MethodInfo::LoadMethodInfo");

            try
            {
                /// Create a new thread for OnLoadMethodInfo thread procedure invocation
                ThreadStart callOnLoadInfoMethod = new ThreadStart(this.OnLoadMethodInfo);
                // The load runs on a separate thread so the calling thread does not wait for the
                // instrument. LoadMethodInfo returns before the UI has been filled in.
                Thread callOnLoadInfoMethodThread = new Thread(callOnLoadInfoMethod);
                callOnLoadInfoMethodThread.Start();

            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(3, "LoadMethodInfo", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodInfo::LoadMethodInfo");
            }

        }

        /// <summary>
        /// This method is the thread procedure which actually loads the methodinfo
        /// </summary>
        private void OnLoadMethodInfo()
        {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo::OnLoadMethodInfo";
            TraceMe.Entry(5, funcName);

            try
            {
                // A load requested before MethodInfoUI is set returns silently after a trace,
                // unlike the save and load paths, which throw.
                if (m_MethodInfoUI == null)
                {
                    TraceMe.TracePrint(3, "LoadMethodInfo", "Exception: " + Resource1.IDS_METHODINFO_UC_NULL);
                    return;
                }
                //Get the MethodInfo using the interface from AcqEng
                //m_AcqEng.GetMethodScriptInfo is already called in the main Ui thread hence no need for Invoke as of today
                bool lockResult = false;
                object methodInfoRaw = null;
                try
                {
                    // If the lock cannot be taken, the call to GetMethodScriptInfo still goes
                    // ahead without it; only a warning is traced, and the release below runs only
                    // when the lock was taken.
                    lockResult = Globals.AcquireLock(m_lockObj);
                    if (lockResult == false) {
                        TraceMe.TraceWarning(1, funcName, "Unable to acquire lock for call to m_AcqEng.GetMethodScriptInfo, attemting to continue without lock.");
                    }
                    m_AcqEng.GetMethodScriptInfo(ref methodInfoRaw);
                }
                finally {
                    if (lockResult) {
                        Globals.ReleaseLock(m_lockObj);
                    }
                }
                //Converting the raw object to properly typed variable
                IDravoVia methodInfo = methodInfoRaw as IDravoVia;
                // A null or wrongly typed result from the instrument leaves the UI untouched, and
                // nothing is traced or thrown for it.
                if (methodInfo != null)
                {
                    lockResult = false;
                    try {

                        // The UI object itself serves as the lock key here, not m_lockObj, so this
                        // lock orders work only against other callers that lock on the same UI
                        // instance.
                        lockResult = Globals.AcquireLock((object)m_MethodInfoUI);
                        if (lockResult == false) {
                            TraceMe.TraceWarning(1, funcName, "Unable to acquire lock for call to m_MethodInfoUI.SetMethodInfoEx/SaveDirty, attemting to continue without lock.");
                        }
                        //Updating the MethodInfo in UI
                        m_MethodInfoUI.SetMethodInfoEx(methodInfo);
                        m_MethodInfoUI.SaveDirty(false);
                        
                    }
                    finally {
                        if (lockResult) {
                            Globals.ReleaseLock((object)m_MethodInfoUI);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(5, funcName, ex.ToString());

            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(5, funcName);
            }
        }

        /// <summary>
        /// This method triggers the methodinfosave
        /// </summary>
        public void SaveMethodInfo(string methodPath)
        {
            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(3, "MethodInfo::SaveMethodInfo");

            try
            {
                if (m_MethodInfoUI == null)
                {
                    TraceMe.TracePrint(3, "SaveMethodInfo", "Exception: " + Resource1.IDS_METHODINFO_UC_NULL);
                    throw new System.NullReferenceException(Resource1.IDS_METHODINFO_UC_NULL);
                }

                IDravoVia methodInfo = m_MethodInfoUI.GetMethodInfoEx();
                // The path is written into the info and sent back to the UI before saving, so the
                // UI and the saved file agree on the method path.
                methodInfo.MethodPath = methodPath;
                m_MethodInfoUI.SetMethodInfoEx(methodInfo);

                // In LC mode the edited values are pushed to the instrument before the file is
                // written. In any other mode, the run time estimate is refreshed first, and the UI
                // is read again so the saved info carries the new estimate.
                if (m_instrMode == InstrumentMode.Online)
                {
                    m_AcqEng.SetMethodScriptInfo(methodInfo);
                }
                else
                {
                    // This call can throw, and that exception is caught by the handler below, so
                    // the file is then never saved.
                    EstimateSampleRuntimeAndUpdatePropertiesTab();
                    methodInfo = m_MethodInfoUI.GetMethodInfoEx();
                }

                ///Get MethodInfo object from UI and save it in method
                m_MethodInfoRW.SaveMethodInfoEx(methodInfo);

                //Reset the save dirty flag
                 m_MethodInfoUI.SaveDirty(false);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(3, "SaveMethodInfo", "Exception:-" + exc.Message);
                throw;

            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(3, "MethodInfo::SaveMethodInfo");
            }
        }

        /// <summary>
        /// This method PaneHost and OnViewActivate(CMethodInfoPane::HandleFileOpen)
        /// </summary>
        public void LoadMethodInfoFromMethod(string methodPath)
        {
            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(3, "MethodInfo::LoadMethodInfoFromMethod");

            try
            {
                if (m_MethodInfoUI == null)
                {
                    TraceMe.TracePrint(3, "LoadMethodInfoFromMethod", "Exception: " + Resource1.IDS_METHODINFO_UC_NULL);
                    throw new System.NullReferenceException(Resource1.IDS_METHODINFO_UC_NULL);
                }

                if (m_MethodInfoRW == null)
                {
                    TraceMe.TracePrint(3, "LoadMethodInfoFromMethod", "Exception: " + Resource1.IDS_METHODINFORW_NULL);
                    throw new System.NullReferenceException(Resource1.IDS_METHODINFORW_NULL);
                }

                m_MethodInfoRW.LoadMethodInfo(methodPath);
                IDravoVia methodInfo = m_MethodInfoRW.GetMethodInfo();
                methodInfo.MethodPath = methodPath;
                m_MethodInfoUI.SetMethodInfoEx(methodInfo);
                m_MethodInfoUI.SaveDirty(false);


            }
            catch (System.Exception ex)
            {
                TraceMe.TracePrint(3, "LoadMethodInfoFromMethod", ex.Message);
                throw;
            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(3, "MethodInfo::LoadMethodInfoFromMethod");
            }
        }

        /// <summary>
        /// This method IsSaveDirty
        /// </summary>
        public bool IsSaveDirty()
        {
            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(3, "MethodInfo::IsSaveDirty");

            try
            {
              // This reads the flag from the UI, and it throws if MethodInfoUI was never set.
              return m_MethodInfoUI.SaveDirty();

            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(3, "MethodInfo::IsSaveDirty");
            }
        }

        /// <summary>
        /// This method triggers the methodinfoapply
        /// </summary>
        public void ApplyMethodInfo()
        {
            /// <remarks>Tracing enabled in all methods</remarks>
            TraceMe.Entry(3, "MethodInfo::ApplyMethodInfo()");

            try
            {
                if (m_MethodInfoUI == null)
                {
                    TraceMe.TracePrint(3, "ApplyMethodInfo", "Exception: " + Resource1.IDS_METHODINFO_UC_NULL);
                    throw new System.NullReferenceException(Resource1.IDS_METHODINFO_UC_NULL);
                }
                
                /// Get Uesr entered uiParams from methodInfo UC
                IDravoVia methodInfo = m_MethodInfoUI.GetMethodInfoEx();            
                    
                //Applying changes to Instrument   
                m_AcqEng.SetMethodScriptInfo(methodInfo);

                // Only the apply flag is cleared; the save flag stays as it was, so the method can
                // still need saving after an apply.
                m_MethodInfoUI.ApplyDirty(false);

            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(3, "ApplyMethodInfo", "Exception:-" + exc.Message);
                throw;

            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(3, "MethodInfo::ApplyMethodInfo()");
            }
        }

        public void ApplyContext(ITallalorVoyContextInfo contextInfo)
        {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo::ApplyContext";
            TraceMe.Entry(1, funcName);

            try
            {
                // A UI that does not implement ITallalorVoyContext is skipped with a warning and
                // no exception.
                ITallalorVoyContext contextUI = m_MethodInfoUI as ITallalorVoyContext;
                if (contextUI != null)
                {
                    contextUI.SetContext(contextInfo);
                }
                else
                {
                    TraceMe.TracePrint(1, funcName, "Warning!!! Failed to apply context on Method Properties tab");
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(1, funcName, "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                // <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(1, funcName);
            }
        }

        public void EstimateSampleRuntimeAndUpdatePropertiesTab()
        {
            string funcName = "MethodInfo::EstimateSampleRuntimeAndUpdatePropertuiesTab";
            TraceMe.Entry(1, funcName);
            try
            {
                IDravoVia methodInfo = null;
                if (m_instrMode == InstrumentMode.Online)
                {
                    object methodInfoRaw = null;
                    m_AcqEng.GetMethodScriptInfo(ref methodInfoRaw);
                    methodInfo = methodInfoRaw as IDravoVia;
                    // m_tempMethInfo keeps a second reference that Reset restores later. In the
                    // offline branch it comes from a second GetMethodInfoEx call, which may return
                    // a separate object from methodInfo, so both get the estimate below.
                    m_tempMethInfo = methodInfoRaw as IDravoVia;
                    if (methodInfo == null)
                    {
                        throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.Method_Info_Null_From_AcqEng));
                    }
                }
                else
                {
                    methodInfo = m_MethodInfoUI.GetMethodInfoEx();
                    m_tempMethInfo = m_MethodInfoUI.GetMethodInfoEx();
                    if (methodInfo == null)
                    {
                        throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, Resource1.Method_Info_Null_Offline));
                    }
                }
                double estimatedSampleRunTime = 0;
                ///Get the instrument mode
                if (m_instrMode == InstrumentMode.Online)
                {
                    //Get the Estimated sample runtime value from the hardware
                    estimatedSampleRunTime = m_sampleRuntimeEstimator.GetEstSampleRuntimeFromDevices();

                }
                else
                {
                    // Offline, the estimate is taken from the method file at the path held in the
                    // UI's info; in LC mode it comes from the connected devices.
                    estimatedSampleRunTime = m_sampleRuntimeEstimator.GetEstSampleRuntimeFromMethod(methodInfo.MethodPath);
                }

                    methodInfo.EstimateSampleRuntime = estimatedSampleRunTime;
                    m_tempMethInfo.EstimateSampleRuntime = estimatedSampleRunTime;
                    m_MethodInfoUI.SetMethodInfoEx(methodInfo);
                    // The estimate is stored through SetMethodInfoEx, and the dirty flag is
                    // cleared so that updating it does not prompt for a save.
                    m_MethodInfoUI.SaveDirty(false);

                // In LC mode the updated info is also applied to the instrument; ApplyMethodInfo
                // reads it back from the UI and clears the apply dirty flag.
                if (m_instrMode == InstrumentMode.Online)
                {
                   ApplyMethodInfo();
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(1, funcName, "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                // <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(1, funcName);
            }
        }

        public void Reset() {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo.Reset";
            TraceMe.Entry(1, funcName);
            try
            {
                // Reset does nothing until an estimate has stored m_tempMethInfo. It restores the
                // info captured by the most recent estimate, not the last saved file.
                if (m_MethodInfoUI != null && m_tempMethInfo != null)
                {
                    m_MethodInfoUI.SetMethodInfoEx(m_tempMethInfo);
                    m_MethodInfoUI.SaveDirty(false);
                }

            }
            catch (System.Exception exc)
            {
                TraceMe.TraceException(1, funcName, exc.ToString());
                throw;
            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(1, funcName);
            }

        }

        /// <summary>
        /// Loading of method when offline
        /// </summary>
        /// <param name="methodInfo"></param>
        public void LoadMethodInfoOffline(IDravoVia methodInfo)
        {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo::LoadMethodInfoOffline";
            TraceMe.Entry(1, funcName);

            try
            {
                // A null info is ignored, and the UI keeps its current contents.
                if (methodInfo != null)
                {
                    m_MethodInfoUI.SetMethodInfoEx(methodInfo);
                    m_MethodInfoUI.SaveDirty(false);
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(1, funcName, "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(1, funcName);
            }

        }

        /// <summary>
        /// Methos to return ReadOnly status of a method (Locked method)
        /// </summary>
        /// <param name="methodPath"></param>
        /// <returns></returns>
        internal bool IsMethodReadOnly(string methodPath)
        {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo::IsMethodReadOnly";
            TraceMe.Entry(1, funcName);
            try
            {
                // A null or empty path is treated as read-only, so a method with no file path
                // cannot be edited.
                if (string.IsNullOrEmpty(methodPath))
                {
                    return true;
                }
                
                //// Check if method is research locked or diagnostic locked
                return m_MethodInfoRW.IsMethodReadOnly(methodPath);
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(1, funcName, "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                /// <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(1, funcName);
            }
        }

        internal void NotifyRunState(bool runState)
        {
            /// <remarks>Trace Init</remarks>
            string funcName = "MethodInfo.NotifyRunState";
            TraceMe.Entry(3, funcName);
            try
            {
                // If action is performed while instrument is offline, nothing should be done
                if (m_instrMode == InstrumentMode.Offline)
                {
                    TraceMe.TracePrint(3, funcName, "Instrument mode is offline");
                    return;
                }

                // While read-only mode is set, run state notifications are ignored, so the UI
                // stays in the state that ReadOnlyMode gave it.
                if (m_readOnlyMode == false)
                {
                    m_MethodInfoUI.NotifyRunState(runState);
                }
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(3, funcName, exc.ToString());
                throw;
            }
            finally
            {
                // <remarks>Trace exit. Nothing is returned. Log message if any exception occurs</remarks>
                TraceMe.Exit(3, funcName);
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // Only the estimator is released here; the other references are left to their owners.
            IDisposable check = m_sampleRuntimeEstimator as IDisposable;
            if (check != null)
            {
                check.Dispose();
            }
        }

        #endregion
    }
}
