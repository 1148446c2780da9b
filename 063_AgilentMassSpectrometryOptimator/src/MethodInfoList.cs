using System.Xml;
using System.Collections.Generic;
using System;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Keeps the methods in the order they were added, with lookup by ID and a cursor to the active
    /// method.
    /// </summary>
    internal class MethodInfoList
    {
        /// <summary>
        /// The dictionary and m_MethodIDs must stay in step: each ID is added to both and cleared
        /// from both, and the IDs list gives the index order.
        /// </summary>
        Dictionary<string, MethodInfo> m_MethodList = new Dictionary<string, MethodInfo>();
        List<string> m_MethodIDs = new List<string>();
        /// <summary>
        /// A value of -1 means the list is empty and no method is active; the first successful Add
        /// sets it to 0.
        /// </summary>
        int m_ActiveMethodIndex = -1;
        OptimatorRunData m_OptRunData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="optRunData">OptimatorRunData class</param>
        public MethodInfoList(OptimatorRunData optRunData)
        {
            m_OptRunData = optRunData;
        }

        /// <summary>
        /// Clear all internal method info
        /// </summary>
        public void Clear()
        {
            const string FXN = "MethodInfoList.Clear";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TraceMe.TRACE_LEVEL_2, FXN);

            try
            {
                m_MethodList.Clear();
                m_MethodIDs.Clear();
                m_ActiveMethodIndex = -1;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_2, FXN, ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_2, FXN);
            }
        }

        /// <summary>
        /// Gets number of methods in the collection
        /// </summary>
        public int Count
        {
            get
            {
                return m_MethodList.Count;
            }
        }

        /// <summary>
        /// Gets the dictionary of methodID and MethodInfo
        /// </summary>
        public Dictionary<string, MethodInfo> MethodMapping
        {
            // Returns the live dictionary. If a caller adds to it directly, m_MethodIDs is not
            // updated and the index lookups no longer match.
            get
            {
                return m_MethodList;
            }
        }

        /// <summary>
        /// Add method info to collection
        /// </summary>
        /// <param name="methodInfo">MethodInfo class</param>
        public bool Add(MethodInfo methodInfo)
        {
            const string FXN = "MethodInfoList.Add";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TraceMe.TRACE_LEVEL_2, FXN);

            try
            {
                // Methods with an empty ID are skipped and reported as false rather than raising
                // an error.
                if (string.IsNullOrEmpty(methodInfo.Method.methodID))
                {
                    return false;
                }
                // A duplicate ID makes Dictionary.Add throw ArgumentException before the ID is
                // added to the list, so the two collections stay consistent.
                m_MethodList.Add(methodInfo.Method.methodID, methodInfo);
                m_MethodIDs.Add(methodInfo.Method.methodID);
                if (-1 == m_ActiveMethodIndex)
                {
                    m_ActiveMethodIndex = 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_2, FXN, ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_2, FXN);
            }
        }

        /// <summary>
        /// Construct a MethodInfo class from XmlNode
        /// </summary>
        /// <param name="nodeMethod">XmlNode contain method infomation</param>
        public bool Add(XmlNode nodeMethod)
        {
            const string FXN = "MethodInfoList.Add";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);
            
            try
            {
                if (null == nodeMethod)
                {
                    return false;
                }

                // A node missing any of the required child elements throws here, and the exception
                // passes on to the caller.
                MethodInfo methodInfo = new MethodInfo(m_OptRunData, nodeMethod);
                return this.Add(methodInfo);
            }
            catch (Exception ex)
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_1, FXN);
            }
        }

        /// <summary>
        /// Add method info from list of methods
        /// </summary>
        /// <param name="methodInfoList">List of method info</param>
        public bool Add(List<MethodInfo> methodInfoList)
        {
            const string FXN = "MethodInfoList.Add";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(TraceMe.TRACE_LEVEL_1, FXN);

            try
            {
                bool retVal = true;
                foreach (MethodInfo mi in methodInfoList)
                {
                    // Every method is attempted even after one has failed. The result is true only
                    // if all of them were added; an exception stops the loop partway through.
                    retVal &= this.Add(mi);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_1, FXN, ex.Message);
                throw;
            }
            finally
            {
                LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(LCMSAcquisition.AgtVoyTrace.TraceMe.TRACE_LEVEL_1, FXN);
            }
        }
        
        /// <summary>
        /// Defines the method list
        /// </summary>
        public List<MethodInfo> MethodList
        {
            set
            {
                // Replaces the whole list. If an Add throws during the set, the list is left
                // partly filled.
                Clear();
                this.Add(value);
            }
        }

        /// <summary>
        /// Indicates a change in active method
        /// </summary>
        internal void ResetActiveMethodInfo()
        {
            // Sets the cursor to 0 even when the list is empty. GetActiveMethodInfo still returns
            // null in that case, but GetNextActiveMethodInfo will then step forward once methods
            // are added.
            m_ActiveMethodIndex = 0;
        }

        /// <summary>
        /// Gets the info of the current active method
        /// </summary>
        internal MethodInfo GetActiveMethodInfo()
        {
            return GetMethodInfo(m_ActiveMethodIndex);
        }

        /// <summary>
        /// Moves to the next method and gets its info
        /// </summary>
        internal MethodInfo GetNextActiveMethodInfo()
        {
            // Returns null at the last method and leaves the cursor there. It does not wrap around
            // to the first method.
            if (0 > m_ActiveMethodIndex || m_ActiveMethodIndex + 1 >= m_MethodList.Count)
            {
                return null;
            }
            m_ActiveMethodIndex++;
            return GetActiveMethodInfo();
        }

        /// <summary>
        /// Gets the methodInfo for a given method index in the list
        /// </summary>
        /// <param name="methodIndex">method index</param>
        /// <returns>methodInfo</returns>
        internal MethodInfo GetMethodInfo(int methodIndex)
        {
            if (0 > methodIndex || methodIndex >= m_MethodList.Count)
            {
                return null;
            }
            return GetMethodInfo(GetMethodID(methodIndex));
        }

        /// <summary>
        /// Gets the methodInfo for a given method ID in the list
        /// </summary>
        /// <param name="methodID">method id</param>
        /// <returns>methodInfo</returns>
        internal MethodInfo GetMethodInfo(string methodID)
        {
            if (m_MethodList.ContainsKey(methodID))
            {
                return m_MethodList[methodID];
            }
            return null;
        }

        /// <summary>
        /// Gets the methodID for a given method index
        /// </summary>
        /// <param name="methodIndex">method index</param>
        /// <returns>method ID</returns>
        internal string GetMethodID(int methodIndex)
        {
            if (0 > methodIndex || methodIndex >= m_MethodList.Count)
            {
                // An out-of-range index returns an empty string, not null.
                return "";
            }
            return m_MethodIDs[methodIndex];
        }
    }
}
