/*
 * Base class shared by the trace collectors. It holds the current device's config interface, one
 * ModuleTraces per registered device, the signal buffer and the error-event sink. Callers call
 * SetThisDevice and then AddSignals for each device; CollectTraces, ClearData and SaveData do
 * nothing here and are overridden by subclasses. GetSignalID combines device, trace type and trace
 * index into one integer, ProcessNSendData scales and time-converts a chunk of data and passes it
 * to the signal buffer with run start and stop markers, and the run-complete helpers keep a
 * completion flag per trace. OutgoingEvent must be set before any method whose catch block raises
 * an error event.
 */
using System;
using System.Collections.Generic;

using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;

using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.Acquisition;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    /// <summary>
    /// This class is the base class of all trace collectors
    /// </summary>
    public class TraceEnginBase: ITraceInterface
    {
        /// <summary>
        /// Config interface of the device passed to SetThisDevice most recently; each subclass's
        /// AddSignals casts it to its own config interface.
        /// </summary>
        protected IRCConfigIFBase m_ifcConfigIF;
        /// <summary>
        /// Set by each subclass constructor and used as the tens digit in GetSignalID.
        /// </summary>
        protected int m_TraceType;
        protected object m_ConfigIFObj;
        protected InteractSignalBuffer m_InteractSignalBuffer;
        /// <summary>
        /// Gains one ModuleTraces per accepted SetThisDevice call, in call order; subclasses index
        /// it by device index.
        /// </summary>
        protected List<ModuleTraces> m_ModuleTracesCollection;
        /// <summary>
        /// Error-event sink used in catch blocks; it is null until the OutgoingEvent setter is
        /// called.
        /// </summary>
        protected OutgoingEvent m_OutgoingEvent;

        /// <summary>
        /// Write-only property; the only way to supply the event sink.
        /// </summary>
        public OutgoingEvent OutgoingEvent
        {
            set
            {
                m_OutgoingEvent = value;
            }
        }

        public int GetTraceType()
        {
            return m_TraceType;
        }

      

        /// <summary>
        /// This constructor
        /// </summary>
        /// <param name="InteractSignalBuffer"></param>
        public TraceEnginBase(InteractSignalBuffer InteractSignalBuffer)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "TraceEnginBase::TraceEnginBase");
                /////////////////
                m_InteractSignalBuffer = InteractSignalBuffer;
                
                m_ConfigIFObj = null;

                /////////
                m_ModuleTracesCollection = new List<ModuleTraces>();
                
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::TraceEnginBase", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.CONSTRUCT, "TraceEnginBase::TraceEnginBase");
            }
        }

        /// <summary>
        /// Reads the serial number and module ID from the device's ConfigOption when it implements
        /// IRCConfigOptions, and returns empty strings otherwise. On an exception both values are
        /// set to empty strings before the rethrow.
        /// </summary>
        public void GetSerialNumberNModelNumber (DeviceObj deviceObj, out string serialNumber, out string modelNumber)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetSerialNumberNModelNumber");
                // A missing ConfigOption, or one of another type, gives null from the as cast
                // rather than an exception.
                IRCConfigOptions configOp = deviceObj.ConfigOption as IRCConfigOptions;
                if (configOp != null)
                {
                    serialNumber = configOp.SerialNumber;
                    modelNumber = configOp.ModuleID;
                }
                else
                {
                    serialNumber = "";
                    modelNumber = "";
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::GetSerialNumberNModelNumber", ex.Message);
                serialNumber = "";
                modelNumber = "";
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetSerialNumberNModelNumber");
            }
        }

        /// <summary>
        /// Returns false for null without adding a ModuleTraces, so the collection's positions then
        /// match device indices only if the caller also leaves that device out of later calls.
        /// </summary>
        public bool SetThisDevice(IRCConfigIFBase theConfigIFObj)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetThisDevice");
                if (theConfigIFObj == null)
                {
                    return false;
                }

                m_ifcConfigIF = theConfigIFObj as IRCConfigIFBase;
                // Added before AddSignals, which fills this entry through
                // m_ModuleTracesCollection[deviceIdx].
                ModuleTraces moduleTraces = new ModuleTraces();
                m_ModuleTracesCollection.Add(moduleTraces);
                return true;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::SetThisDevice", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetThisDevice");
            }
        }

        #region base virtual functions
        /// <summary>
        /// Scales the signal data, converts the time data into minutes and sends both to the signal buffer
        /// </summary>
        /// <param name="index"></param>
        /// <param name="signalID"></param>
        /// <param name="runStartIdx"></param>
        /// <param name="stopRunIdx"></param>
        /// <param name="TimeData"></param>
        /// <param name="SignalData"></param>
        /// <param name="YAxisMult"></param>
        public bool ProcessNSendData(int index,int signalID, int runStartIdx, int stopRunIdx, Double[] TimeData, Double[] SignalData, Double YAxisMult)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::ProcessNSendData");
                // totalSize stays 0 unless both arrays are non-null, so null or empty input
                // returns true without sending anything.
                int totalSize = 0;
                if ((SignalData != null) && (TimeData != null))
                {
                    totalSize = SignalData.Length;
                }

                if ((totalSize <= 0) || (TimeData == null) || (SignalData == null) || (TimeData.Length <= 0))
                {
                    return true;
                }

                // index selects the signal slot in the buffer; signalID is narrowed to Int16 in
                // every buffer call.
                int sigIDCnt = index;
                // A non-negative runStartIdx splits the chunk and must not exceed either array's
                // length. Earlier samples are sent as pre-run data, and later samples are sent
                // after StartSignalRun with times relative to the run-start sample. Example: times
                // 120, 180 and 240 s with runStartIdx 1 give pre-run [2.0] and run [0.0, 1.0]
                // minutes.
                if (runStartIdx >= 0)
                {
                    Double[] tmpTimeData1 = new Double[runStartIdx];
                    Double[] tmpTimeData2 = new Double[TimeData.Length - runStartIdx];
                    int kk;
                    for (kk = 0; kk < TimeData.Length; kk++)
                    {
                        // TimeData is divided in place, so the caller's array changes; because of
                        // the loop order, TimeData[runStartIdx] is already in minutes when later
                        // samples subtract it.
                        TimeData[kk] /= 60.0;  //convert time into minutes
                        if (kk < runStartIdx)
                        {
                            tmpTimeData1[kk] = TimeData[kk];
                        }
                        else
                        {
                            tmpTimeData2[kk-runStartIdx] = TimeData[kk] - TimeData[runStartIdx];
                        }

                    }

                    Double[] tmpSiganlData1 = new Double[runStartIdx];
                    Double[] tmpSiganlData2 = new Double[SignalData.Length - runStartIdx];
                    // In this branch the scaled values go into new arrays and SignalData is left
                    // unchanged.
                    for (int ll = 0; ll < SignalData.Length; ll++)
                    {
                        if (ll < runStartIdx)
                        {
                            tmpSiganlData1[ll] = SignalData[ll] * YAxisMult;
                        }
                        else
                        {
                            tmpSiganlData2[ll - runStartIdx] = SignalData[ll] * YAxisMult;
                        }
                    }

                    // With runStartIdx 0 the pre-run arrays are empty and are not sent.
                    if (runStartIdx > 0)             //data before run start
                    {
                        m_InteractSignalBuffer.AddSignalXYData(sigIDCnt, (Int16)signalID, tmpTimeData1, tmpSiganlData1);
                    }
                    //Start a run at time after the cumulative injection time 
                    m_InteractSignalBuffer.StartSignalRun(sigIDCnt, (Int16)signalID, 0);

                    m_InteractSignalBuffer.AddSignalXYData(sigIDCnt, (Int16)signalID, tmpTimeData2, tmpSiganlData2);
                }
                else
                {
                    //force them to do non-run data
                    for (int ll = 0; ll < SignalData.Length; ll++)
                    {
                        // Scales in place, so passing the same array twice multiplies it twice.
                        SignalData[ll] *= YAxisMult;
                    }
                    
                    for (int i = 0; i < TimeData.Length; i++)
                    {
                        TimeData[i] /= 60.0;  //convert time into minutes
                    }
                    m_InteractSignalBuffer.AddSignalXYData(sigIDCnt, (Int16)signalID, TimeData, SignalData);
                }

                // The stop is sent after the data, and only the sign of stopRunIdx matters; its
                // value does not split the chunk.
                if (stopRunIdx >= 0)
                {
                    m_InteractSignalBuffer.StopSignalRun(sigIDCnt, (Int16)signalID);
                }
 
                return true;

            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::ProcessNSendData", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                // Errors are reported through the event and turned into a false return.
                return false;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::ProcessNSendData");
            }
        }

        /// <summary>
        /// Example: device 3, trace type 2 and trace 5 give 300 + 20 + 5 = 325. IDs stay distinct
        /// only while traceIdx is below 10 and the trace type is below 10.
        /// </summary>
        public int GetSignalID(int deviceIdx, int traceIdx)
        {
            int signalID = -1;
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetSignalID");

                //Each trace has an id that is created by combining its device idx (hundreds), trace type (tens) and trace idx
                signalID = (deviceIdx * 100) + ((m_TraceType*10) + traceIdx);

                return signalID;
                
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::GetSignalID", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetSignalID");
            }
        }

        /// <summary>
        /// virtual method
        /// This method adds traces info to associated arrays and creates one signal for one trace
        /// for top-level device, this call is empty
        /// </summary>
        public virtual bool AddSignals(int deviceIdx, DeviceObj deviceObj)
        {
            return true;
        }

        /// <summary>
        /// virtual method
        /// This method collects trace info from all devices on associated arrays
        /// for top-level device, this call is empty
        /// </summary>
        public virtual bool CollectTraces(object[] ControlIFsusing, object[] ProcessIFsusing, ILCDataWriter lcwriter)
        {
            return true;
        }

        /// <summary>
        /// Ignores device indices beyond the collection; traceIdx is passed to ModuleTraces
        /// unchecked, and any exception is logged and raised as an event rather than thrown.
        /// </summary>
        public void SetRunComplete(int deviceIdx, int traceIdx, bool isRunComplete)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetRunComplete");
                if (deviceIdx < m_ModuleTracesCollection.Count)
                {
                    m_ModuleTracesCollection[deviceIdx].SetTraceInfoRunCompleted(traceIdx, isRunComplete);
                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::SetRunComplete", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetRunComplete");
            }
        }

        /// <summary>
        /// Sets the same flag on every registered trace of every device.
        /// </summary>
        public virtual void SetAllTraceRunComplete(bool isRunComplete)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetAllTraceRunComplete");
                int deviceIdx, traceIdx;

                for (deviceIdx = 0; deviceIdx < m_ModuleTracesCollection.Count; deviceIdx++)
                {
                    for (traceIdx = 0; traceIdx < m_ModuleTracesCollection[deviceIdx].GetTotTraces(); traceIdx++)
                    {
                        m_ModuleTracesCollection[deviceIdx].SetTraceInfoRunCompleted(traceIdx, isRunComplete);
                    }

                }
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::SetAllTraceRunComplete", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::SetAllTraceRunComplete");
            }
        }

        /// <summary>
        /// Returns the AND of all trace flags, and true when no traces are registered; after an
        /// exception it returns the AND of the flags read so far.
        /// </summary>
        public virtual bool GetAllTraceRunComplete()
        {
            bool isRunComplete;
            int deviceIdx, traceIdx;
            isRunComplete = true;
            try
            {
                TallalorVoyTrace.TraceMe.Entry((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetAllTraceRunComplete");

                for (deviceIdx = 0; deviceIdx < m_ModuleTracesCollection.Count; deviceIdx++)
                {
                    for (traceIdx = 0; traceIdx < m_ModuleTracesCollection[deviceIdx].GetTotTraces(); traceIdx++)
                    {
                        // The non-short-circuit & still reads every remaining trace after one flag
                        // is false.
                        isRunComplete = isRunComplete & m_ModuleTracesCollection[deviceIdx].GetTraceInfoRunCompleted(traceIdx);
                    }

                }
                return isRunComplete;
            }
            catch (Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint((int)TallalorVoyTrace.TraceFlags.ERROR, "TraceEnginBase::GetAllTraceRunComplete", ex.Message);
                m_OutgoingEvent.OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_TIMER_THREAD, ex.Message);
                return isRunComplete;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit((int)TallalorVoyTrace.TraceFlags.PUBLIC, "TraceEnginBase::GetAllTraceRunComplete");
            }
        }

        /// <summary>
        /// virtual method
        /// This method clears out all trace data from acquisition array so can collect next time
        /// </summary>
        public virtual void ClearData()
        {
            return;
        }

        /// <summary>
        /// virtual method
        /// This method save all traces data
        /// </summary>
        /// <param name="totDevice"></param>
        /// <param name="lcwriter"></param>
        public virtual void SaveData(int totDevice, ILCDataWriter lcwriter)
        {
            return;
        }
        #endregion

    }
}
