/*
 * Abstract base of the trace engines. It keeps one trace list per module in
 * m_ModuleTracesCollection, indexed by device index, and implements the run-completion and
 * clearing parts of ITraceInterface over it. Derived engines set m_TraceType, register traces in
 * AddSignals and read data in CollectTraces. They mark finished traces with SetRunComplete so that
 * GetAllTraceRunComplete can report the end of a run. Helpers build packed signal ids, read a
 * device serial number from its XML database, and format byte counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using RapidCommon;


using Agilent.LC.SignalBuffer;
using Agilent.LCDrivers.RapidControl.Device.Interface;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyCommShare;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.Acquisition;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    abstract class TraceEnginBase : ITraceInterface
    {
        
        #region privat members
        protected InteractSignalBuffer m_InteractSignalBuffer;
        /// <summary>
        /// Set by each derived constructor. Its value becomes the low bits of every id from
        /// GetSignalID, so it must be set before AddSignals runs.
        /// </summary>
        protected int m_TraceType;//= 0 - Monitor Trace, 1 = AUX Trace, 2 = Chromatograms Trace, 3 = UV spectrum Trace, 4 = Monitor UV Spectrum Trace
        
        #endregion

        #region protected members
        protected object m_ifcRun;
        protected object m_ifcRead;
        protected object m_ifcConfigIF;
        protected object m_ifcConfigIFTestTrace;
        protected OutgoingEvent m_OutgoingEvent;
        
        /// <summary>
        /// Entry i holds the traces of device i. SetRunComplete, the completion methods and derived
        /// engines index it directly, so an entry must exist for every device index they use.
        /// </summary>
        protected List<ListofTraceInfo> m_ModuleTracesCollection = new List<ListofTraceInfo>();

        #endregion

        #region protected methods
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="InteractSignalBuffer"></param>
        protected TraceEnginBase(InteractSignalBuffer InteractSignalBuffer)
        {
            try
            {
                TraceMe.Entry(5, "TraceEnginBase::TraceEnginBase");
                m_InteractSignalBuffer = InteractSignalBuffer;
                m_ifcRun = m_ifcRead = m_ifcConfigIFTestTrace = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "TraceEnginBase::TraceEnginBase", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "TraceEnginBase::TraceEnginBase");
            }
        }


        //for getting unique signal id
        protected int GetSignalID(int deviceIdx, int traceIdx)
        {
            //device index, trace index and trace type are packed into separate bit ranges of the signal id.
            // This representation is intentionally avoid hashcode due to multithreading the 
            // previous implementation can result in duplicate id 
            int traceId = ((deviceIdx + 1) << 13) + ((traceIdx + 1) << 3) + m_TraceType;
            // Example: deviceIdx 1, traceIdx 2, type 3 gives (2<<13)+(3<<3)+3 = 16384+24+3 =
            // 16411. The type sits in the low 3 bits and traceIdx+1 in bits 3 to 12, so ids stay
            // distinct while traceIdx is below 1023 and the type below 8.
            return traceId;
            
        }

        //For getting serial number and model number from device database configuration file
        protected void GetSerialNumberNModelNumber(DeviceObj deviceObj, out string serial, out string model)
        {
            try
            {
                model = "";
                serial = "";

                XmlDocument xmlInstrumenConfigFile = new XmlDocument();
                // External resources referenced by the file are not resolved while it loads.
                xmlInstrumenConfigFile.XmlResolver = null;
                // A missing or malformed file throws here, and the exception reaches the caller
                // through the rethrow below.
                xmlInstrumenConfigFile.Load(deviceObj.TallalorDevicePath.DeviceDBPath);

                XmlNodeList instrumentModelList = xmlInstrumenConfigFile.SelectNodes("Instrument_Database");
                // Takes the Module/FirstSN text under a root element named Instrument_Database. If
                // either node is missing, Item(0) or SelectSingleNode gives null and the InnerText
                // access throws NullReferenceException.
                serial = instrumentModelList.Item(0).SelectSingleNode("Module/FirstSN").InnerText;
            }
            catch
            {
                throw;
            }
        }

        //convert actual data to number of bytes
        protected string ConvertUnit(int total)
        {
            // Picks the unit by size and divides as a double. Examples: 500 gives "500 byte", 1536
            // gives "1.5 Kb" and 3145728 gives "3 Mb".
            string output;
            if (total == 1)
            {
                output = string.Format("{0} byte", total);
            }
            else if ((total < 1024) && (total > 1))
            {
                output = string.Format("{0} byte", total);
            }
            else if ((total >= 1024) && (total < 1024 * 1024))
            {
                output = string.Format("{0} Kb", total / 1024.0);
            }
            else if (total == 1024 * 1024)
            {
                output = string.Format("{0} Mb", total / (1024.0 * 1024));
            }
            else if ((total > 1024 * 1024) && (total < 1000000000))
            {
                output = string.Format("{0} Mb", total / (1024.0 * 1024));
            }
            else
            {
                output = string.Format("{0} Gb", total / (1024.0 * 1024 * 1024));
            }
            return output;
        }
        #endregion

        #region Module Trace

        protected void SetRunComplete(int iModuleIdx, int iTraceIdx, bool bRunComplete)
        {
            // iTraceIdx is the position in the module's registered trace list, which can differ
            // from the driver's trace number when traces were skipped at registration.
            m_ModuleTracesCollection[iModuleIdx].SetRunCompleteFlag(iTraceIdx, bRunComplete);
        }

        #endregion

        #region ITraceInterface Members

        public abstract bool AddSignals(int deviceIdx, DeviceObj deviceObj);
        
        public void SetAllTraceRunComplete(bool isRunComplete)
        {
            // Sets or clears the flag on every trace of every module.
            for (int i = 0; i < m_ModuleTracesCollection.Count; ++i)
            {
                m_ModuleTracesCollection[i].SetAllRuncompleteFlags(isRunComplete);
            }
        }

        public bool GetAllTraceRunComplete()
        {
            try
            {
                // Stops at the first trace not yet complete. An empty collection, or modules with
                // no traces, count as complete and return true.
                TraceMe.Entry(5, "TraceEnginBase::GetAllTraceRunComplete");
                for (int i = 0; i < m_ModuleTracesCollection.Count; ++i)
                {
                    List<TraceInfo> moduleTraces;
                    m_ModuleTracesCollection[i].GetTraceInfo(out moduleTraces);

                    for (int j = 0; j < moduleTraces.Count; ++j)
                    {
                        if (moduleTraces[j].IsTraceRunComplete == false)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            finally
            {
                TraceMe.Exit(5, "TraceEnginBase::GetAllTraceRunComplete");
            }
        }
        public abstract bool CollectTraces(object[] ControlIFs, object[] ProcessIFs, ILCDataWriter lcwriter);

        public void ClearData()
        {
            try
            {
                TraceMe.Entry(5, "TraceEnginBase::ClearData");
                // After this, indexing the collection by device index fails until entries are
                // added again.
                m_ModuleTracesCollection.Clear();
            }
            finally
            {
                TraceMe.Exit(5, "TraceEnginBase::ClearData");
            }
        }
        #endregion
    }
}
