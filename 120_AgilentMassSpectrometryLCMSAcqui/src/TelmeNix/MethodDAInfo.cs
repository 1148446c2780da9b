/*
 * Wraps a method DA UI object and, when the instrument is online, an acquisition engine, so that
 * callers can initialize, reset, load, save, check and shut down a method through one object. Each
 * public method wraps its work in trace entry and exit calls and logs then rethrows any exception;
 * only the private background loader swallows them. SetAcqEngDetails has to run before
 * LoadMethodFromAcqEng or Shutdown, because it stores the instrument mode and the engine they
 * read. LoadMethodFromAcqEng reads the current method from the engine on a new thread and loads
 * its path into the UI object, guarding the engine read and the UI load with two separate lock
 * objects.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using IAgtMethodDAUI = Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions.ITallalorMethodDAUI;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using AgtVoyAcgEngLib;
using AgtVoyCoreDefinitions = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using System.Threading;
namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    /// <summary>
    /// Instances start with no UI object and no engine, so the MethodDAUI property and
    /// SetAcqEngDetails supply them before the other members are used.
    /// </summary>
    internal class MethodDAInfo
    {
        /// <summary>
        /// Taken only in the background loader, around the m_MethodDAUI.LoadMethodInfo call.
        /// </summary>
        private Object m_lockObj = new Object();
        /// <summary>
        /// Taken only in the background loader, around the engine's GetMethodScriptInfo call and
        /// the clearing of SaveDirty; being separate from m_lockObj, the engine read and the UI
        /// load are locked independently.
        /// </summary>
        private Object m_ThreadLock = new Object();
        /// <summary>
        /// UI-side method object that does the real work; it is read without a null check by
        /// ReadOnlyMode and every forwarding method, so it has to be assigned first.
        /// </summary>
        private IAgtMethodDAUI m_MethodDAUI;
        /// <summary>
        /// Stored only when SetAcqEngDetails runs in Online mode; Shutdown releases it and sets it
        /// back to null.
        /// </summary>
        private IAgtVoyAcqEng m_AcqEng;
        /// <summary>
        /// Last mode passed to SetAcqEngDetails; Shutdown touches the engine only when this is
        /// Online.
        /// </summary>
        private AgtVoyCoreDefinitions.InstrumentMode m_instrMode;
        private Boolean m_readOnlyMode;
        public IAgtMethodDAUI MethodDAUI
        {
            get { return m_MethodDAUI; }
            set { m_MethodDAUI = value; }
        }
        /// <summary>
        /// Write-only: each assignment is passed straight on to the UI object through
        /// NotifyRunState, so the UI is told of the run state at the moment it is set.
        /// </summary>
        public Boolean ReadOnlyMode
        {
            set
            {
                m_readOnlyMode = value;
                m_MethodDAUI.NotifyRunState(m_readOnlyMode);
            }
        }   
        public  void Init()
        {
            String MethodName = "MethodDAInfo::Init";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                m_MethodDAUI.Init();
            }
            catch (Exception iExp)
            {

                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + iExp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }
        
        /// <summary>
        /// Records the instrument mode and, in Online mode only, the engine. In any other mode the
        /// engine argument is ignored and a previously stored engine is kept; a null engine in
        /// Online mode is traced at level 3 and thrown as a NullReferenceException with the
        /// resource message.
        /// </summary>
        public void SetAcqEngDetails( IAgtVoyAcqEng  acqEng, InstrumentMode instrMode)
        {
            String MethodName = "MethodDAInfo::SetAcqEngDetails";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                // The mode is stored before the null check, so a failed Online call still leaves
                // m_instrMode set to Online.
                m_instrMode = instrMode;
                if (instrMode == AgtVoyCoreDefinitions.InstrumentMode.Online)
                {
                    if (acqEng == null)
                    {
                        TraceMe.TracePrint(
                                            3,
                                            "MethodDAInfo:SetAcqEng",
                                            Resource1.IDS_ACQENG_NULL);
                        throw new System.NullReferenceException(Resource1.IDS_ACQENG_NULL);
                    }
                    m_AcqEng = acqEng;
                }
            }
            catch (Exception iExp)
            {

                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + iExp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

        public void Reset()
        {
            String MethodName = "MethodDAInfo.Reset";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                m_MethodDAUI.Reset();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

        
        /// <summary>
        /// Loads from an explicit path on the calling thread, without the m_lockObj lock that the
        /// background loader takes around the same UI call.
        /// </summary>
        public void LoadMethodInfo(String methodPath)
        {
            String MethodName = "MethodDAInfo::LoadMethodInfo";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                m_MethodDAUI.LoadMethodInfo(methodPath);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

        /// <summary>
        /// Starts OnLoadMethodFromAcqEng on a new thread and returns at once; the catch here sees
        /// only errors from creating or starting the thread, since errors during the load stay on
        /// that thread.
        /// </summary>
        public void LoadMethodFromAcqEng()
        {
            String MethodName = "MethodDAInfo::LoadMethodFromAcqEng";
            Int32 ivbNo = LCLCTDetails.nTraceFlag;
            TraceMe.Entry(ivbNo, MethodName);

            try
            {
                // The thread object is neither kept nor joined, so the caller gets no signal when
                // the load finishes or fails.
                Thread loadThread = new Thread(new ThreadStart(OnLoadMethodFromAcqEng));
                loadThread.Start();

            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(ivbNo, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(ivbNo, MethodName);
            }
        }

        /// <summary>
        /// Runs on the thread started by LoadMethodFromAcqEng. First it asks the engine for its
        /// method script info under m_ThreadLock and clears the UI's SaveDirty flag; then, if the
        /// result is an IDravoVia, it loads that object's MethodPath into the UI under m_lockObj.
        /// </summary>
        private void OnLoadMethodFromAcqEng()
        {
            String MethodName = "MethodDAInfo::OnLoadMethodFromAcqEng";
            Int32 ivbNo = LCLCTDetails.nTraceFlag;
            TraceMe.Entry(ivbNo, MethodName);
            
            try
            {
                // Declared outside the inner try so the finally block can tell whether there is a
                // lock to release.
                Boolean lockAcquired = false;
                object methodScriptInfo = null;

                try
                {
                    // When AcquireLock reports false, the engine call still goes ahead and only a
                    // warning is traced.
                    lockAcquired = Globals.AcquireLock(m_ThreadLock);
                    if (!lockAcquired)
                    {
                        TraceMe.TraceWarning(LCLCTDetails.nTraceFlag, MethodName, "Unable to acquire lock for call to m_AcqEng.GetMethodScriptInfo, attemting to continue without lock.");
                    }
                    // The engine fills methodScriptInfo through the ref argument; if it writes
                    // nothing, the value stays null.
                    m_AcqEng.GetMethodScriptInfo(ref methodScriptInfo);
                    // Reached only when GetMethodScriptInfo returns normally; if it throws,
                    // SaveDirty keeps its old value.
                    m_MethodDAUI.SaveDirty = false;                  
                }
                finally
                {
                    // Only a lock that was actually obtained is released.
                    if (lockAcquired)
                    {
                        Globals.ReleaseLock(m_ThreadLock);
                    }
                }

                // The as cast gives null for a null result or any other type, and the load step is
                // then skipped without error.
                AgtVoyCoreDefinitions.IDravoVia voyMethodInfo = methodScriptInfo as AgtVoyCoreDefinitions.IDravoVia;
                if (voyMethodInfo != null)
                {
                    Boolean lockAcquired2 = false;

                    try
                    {
                        lockAcquired2 = Globals.AcquireLock(m_lockObj);
                        if (!lockAcquired2)
                        {
                            TraceMe.TraceWarning(LCLCTDetails.nTraceFlag, MethodName, "Unable to acquire lock for call to m_MethodDAUI.LoadMethodInfo, attemting to continue without lock.");
                        }
                        m_MethodDAUI.LoadMethodInfo(voyMethodInfo.MethodPath);
                   }
                    finally
                    {
                        if (lockAcquired2)
                        {
                            Globals.ReleaseLock(m_lockObj);
                        }
                    }
                }

               

            }
            catch (Exception exp)
            {
                TraceMe.TraceException(ivbNo, MethodName, exp.ToString());
                //Swallow since there is no way to let the user know
            }
            finally
            {
                TraceMe.Exit(ivbNo, MethodName);
            }
          
        }

        public void SaveMethodInfo(String methodPath)
        {
            String MethodName = "MethodDAInfo::SaveMethodInfo";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                m_MethodDAUI.SaveMethodInfo(methodPath);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

        /// <summary>
        /// Named IsSaveDirty, but it returns m_MethodDAUI.IsDirty() rather than the SaveDirty
        /// property that the background loader writes.
        /// </summary>
        public Boolean IsSaveDirty()
        {
            String MethodName = "MethodDAInfo::IsSaveDirty";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                return m_MethodDAUI.IsDirty();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

		public Boolean IsConsistent()
		{
			String MethodName = "MethodDAInfo::IsConsistent";
			TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
			try
			{
				return m_MethodDAUI.IsConsistent();
			}
			catch (Exception exp)
			{
				TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
				throw;
			}
			finally 
			{
				TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
			}
		}

		public void ShowInConsistentField()
		{
			String MethodName = "MethodDAInfo::ShowInConsistentField";
			TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
			try
			{
				m_MethodDAUI.ShowInConsistentField();
			}
			catch (Exception exp)
			{
				TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
				throw;
			}
			finally 
			{
				TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
			}
		}

        /// <summary>
        /// Hands the context to the UI object through its IAgtVoyContext interface, which the UI
        /// object is expected to implement.
        /// </summary>
        public void ApplyContext(IAgtVoyContextInfo contextInfo)
        {
            String MethodName = "MethodDAInfo::ApplyContext";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                IAgtVoyContext contextSource = m_MethodDAUI as IAgtVoyContext;
                contextSource.SetContext(contextInfo);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }

        /// <summary>
        /// Acts only in Online mode and only while an engine is held; the field is cleared whether
        /// or not it was a COM object, so a second call does nothing.
        /// </summary>
        public void Shutdown()
        {
            String MethodName = "MethodDAInfo::Shutdown";
            TraceMe.Entry(LCLCTDetails.nTraceFlag, MethodName);
            try
            {
                if (m_instrMode == AgtVoyCoreDefinitions.InstrumentMode.Online)
                {
                    if (m_AcqEng != null)
                    {
                        // ReleaseComObject accepts only COM objects and throws ArgumentException
                        // for others, hence the IsComObject test.
                        if (System.Runtime.InteropServices.Marshal.IsComObject(m_AcqEng))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_AcqEng);
                        }
                        m_AcqEng = null;
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(LCLCTDetails.nTraceFlag, MethodName, "Exception:- " + exp.ToString() );
                throw;
            }
            finally
            {
                TraceMe.Exit(LCLCTDetails.nTraceFlag, MethodName);
            }
        }
    }
}
