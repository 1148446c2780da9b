/*
 * Keeps an ordered list of TraceInfo entries and a run-complete flag for each, addressed by
 * position in that list. Indexes follow insertion order from AddTrace. Both flag methods tolerate
 * an index past the end: the setter ignores it, and the getter reports that trace as complete.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public class ModuleTraces
    {
        private List<TraceInfo> m_TraceInfos = new List<TraceInfo>();        
        public void AddTrace(TraceInfo ti)
        {
            try
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, "ModuleTraces::AddTrace");
                // Entries are not checked for null or duplicates, and each one takes the next
                // index.
                m_TraceInfos.Add(ti);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "ModuleTraces::AddTrace", ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, "ModuleTraces::AddTrace");
            }
        }    
  

        public void GetTraceInfo(out List<TraceInfo> traceInfoCollection)
        {
            // Returns the live list, not a copy, so caller changes alter the entries and the order
            // that indexes refer to.
            traceInfoCollection = m_TraceInfos;
        }

        public void SetTraceInfoRunCompleted(int traceIdx, bool isRunCompleted)
        {
            try
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, "ModuleTraces::SetTraceInfoRunCompleted");
                // Only the upper bound is checked. A negative index makes the List indexer throw,
                // and that exception is traced and rethrown.
                if (traceIdx < m_TraceInfos.Count)
                {
                   m_TraceInfos[traceIdx].RunComplete = isRunCompleted;
                   string message = string.Format("Set RUN Complete for device: {0} traceName: {1} to RunComplete: {2}",
                       m_TraceInfos[traceIdx].DetectorName,
                       m_TraceInfos[traceIdx].TraceName, isRunCompleted);
                   LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(5, "ModuleTraces::SetTraceInfoRunCompleted", message);
                }
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "ModuleTraces::SetTraceInfoRunCompleted", ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, "ModuleTraces::SetTraceInfoRunCompleted");
            }
        
        }

        public int GetTotTraces()
        {
            return m_TraceInfos.Count;
        }

        public bool GetTraceInfoRunCompleted(int traceIdx)
        {
            try
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(5, "ModuleTraces::GetTraceInfoRunCompleted");
                if (traceIdx < m_TraceInfos.Count)
                {
                    return m_TraceInfos[traceIdx].RunComplete;
                }
                // An index at or past Count reads as completed. With 3 traces, index 5 returns
                // true, and with no traces every non-negative index does.
                return true;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "ModuleTraces::GetTraceInfoRunCompleted", ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(5, "ModuleTraces::GetTraceInfoRunCompleted");
            }
        }
     }
}
