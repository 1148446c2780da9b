using System;
using System.Collections.Generic;

using System.Threading;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry.Optimator.Shared;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Holds acquisition data handed from one thread to another in first-in, first-out order. init
    /// must be called before Read, Write or Clear, because both the queue and the lock are null
    /// until then.
    /// </summary>
    class DataBuffer
    {
        #region private members. 
        /// <summary>
        /// Timeout for taking the writer lock. If the lock is not granted within this time,
        /// AcquireWriterLock throws and the item is not enqueued or the buffer is not cleared.
        /// </summary>
        private const int WAIT_TIME = 100; // in milliseconds.
        private Queue<QQQData> dBuffer = null;
        private ReaderWriterLock rwLock = null;
        #endregion

        #region constructor and destructor
        /// <summary>
        /// Creates the data queue and its lock.
        /// </summary>
        public void init()
        {
            string msgLabel = "DataBuffer.init";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                dBuffer = new Queue<QQQData>();
                rwLock = new ReaderWriterLock();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        #endregion

        #region data buffer access methods

        /// <summary>
        /// Read the next data item from the buffer
        /// </summary>
        /// <returns>The next data item from the buffer. Null if 
        /// the buffer is empty</returns>
        public QQQData Read()
        {
            try
            {
                // The count is read before any lock is taken. Returns null right away when the
                // buffer is empty, so callers poll and never block here.
                if (dBuffer.Count <= 0)
                {
                    return null;
                }

                // Dequeue changes the queue, so the writer lock is taken and concurrent Read, Write
                // and Clear calls exclude each other. A timeout of -1 waits forever.
                rwLock.AcquireWriterLock(-1);
                try
                {
                    if (dBuffer.Count <= 0)
                    {
                        return null;
                    }
                    QQQData data = dBuffer.Dequeue();
                    return data;
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Add data to the buffer. This is a thread-safe operation
        /// </summary>
        /// <param name="data">the data to add to the buffer</param>
        public void Write(QQQData data)
        {
            string msgLabel = "DataBuffer.Write";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel);
            try
            {
                // If this lock throws, the catch block logs the error and rethrows it to the
                // caller.
                rwLock.AcquireWriterLock(WAIT_TIME);
                dBuffer.Enqueue(data);
                rwLock.ReleaseWriterLock();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel);
            }
        }


        /// <summary>
        /// Clear the buffer
        /// </summary>
        public void Clear()
        {
            string msgLabel = "DataBuffer.Clear";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel);
            try
            {
                rwLock.AcquireWriterLock(WAIT_TIME);
                dBuffer.Clear();
                rwLock.ReleaseWriterLock();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.VERBOSE, msgLabel);
            }
        }

        #endregion
    }
}
