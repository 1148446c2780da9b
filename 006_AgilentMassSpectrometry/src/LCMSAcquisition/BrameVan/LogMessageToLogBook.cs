#region Using
using System;
using AgtPicLogbookLib;
using AgtpicLogbookData;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
#endregion
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// Writes log messages of the Engine Core to the system logbook.
    /// </summary>
    public class LogMessageToLogBook
    {
        //for write
        private static LogEnumObj m_logObj = new LogEnumObj();
        /// <summary>
        /// The COM logbook writer is created lazily on first use and then reused. The static fields
        /// are not locked, so concurrent first calls may each create one.
        /// </summary>
        private static IAgtPicLogbookWrite m_logPtr = null;

        /// The LogMessage function will log massage to the rapidcontrol logbook.
        /// The function's input parameter is a LogEnumObj structure.
        public static void  LogMessage(LogEnumObj itemObj)
        {
            const string methodName = "LogMessageToLogBook.LogMessage";
            TraceMe.Entry(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            try
            {
                // The caller's object is stored by reference, not copied.
                m_logObj = itemObj;

                //ptr to write log
                if (m_logPtr == null)
                {
                    //in case the writer is not created yet, create it here
                    m_logPtr = new AgtpicLogbookWriteClass();
                }
                /**
                 * This method will invoke the IAgtPicLogbookWrite wrapper interface,
                 * the arguments should be passed are LogType, Log Message, EventSource, EventCategory,
                 * Help ID, and Operator.
                 */
                IAgtPicLogbookWrite logWriter = m_logPtr;
                logWriter.AppendSystemLog(m_logObj.logType, m_logObj.Msg, m_logObj.logSource, m_logObj.logCateg, m_logObj.helpID, m_logObj.eventUser);
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceingEnable.ENABLE_TIME_ENTRY, methodName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceingEnable.ENABLE_TIME_ENTRY, methodName);
            }
        }
    }
}
