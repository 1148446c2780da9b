/*
 * Holds plate assignment entries in a public list that other code reads directly, and Add appends
 * an entry between trace entry and exit records.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    public class DataSource
    {
        /// <summary>
        /// Public and mutable, and null or duplicate entries are accepted as given.
        /// </summary>
        public List<PlateAssignmentInfo> mDataList;

        public DataSource()
        {
            mDataList = new List<PlateAssignmentInfo>();
        }

        public void Add(PlateAssignmentInfo plateAssignmentInfo )
        {
            const string methodName = "DataSource.Add";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);
            try
            {
                mDataList.Add(plateAssignmentInfo);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                // Any failure is traced and then rethrown unchanged, so the caller still sees it.
                throw;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
    }
}
