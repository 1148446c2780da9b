/*
 * Gives a bounded wait on a Monitor lock and a matching release that tolerates a lock the calling
 * thread does not hold. AcquireLock calls Monitor.TryEnter repeatedly, tracing each failed
 * attempt, and reports the outcome as a bool instead of blocking forever. ReleaseLock reports
 * whether Monitor.Exit went through. A caller should release only after AcquireLock returned true,
 * and on the same thread, since Monitor ownership is per thread.
 */
using System;
using System.Threading;
using System.Timers;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    static class Globals
    {
        /// <summary>
        /// Counts retries after the first attempt. The loop runs while the count is at most this
        /// value, so there are 101 TryEnter calls in all.
        /// </summary>
        private const int LOCK_RETRY_COUNT = 100;

        internal static bool AcquireLock(object lockObj)
        {
            // With 200 ms per attempt and 101 attempts, a caller waits at most about 20.2 seconds
            // before getting false.
            return AcquireLock(lockObj, TimeSpan.FromMilliseconds(200));
        }

        internal static bool AcquireLock(object lockObj, TimeSpan retryTime)
        {
            const string methodName = "Globals.AcquireLock(2 args)";

            TraceMe.Entry(TraceMe.Categories.RCIF, methodName);

            try
            {
                int retryCount = 0;
                while (retryCount <= LOCK_RETRY_COUNT)
                {
                    if (Monitor.TryEnter(lockObj, retryTime))
                    {
                        return true;
                    }
                    retryCount++;
                    TraceMe.TraceInfo(TraceMe.Categories.Error, methodName, "Retrying to acquire lock: Retry Count: " + retryCount.ToString(CultureInfo.InvariantCulture));
                }

                TraceMe.TraceWarning(TraceMe.Categories.Error, methodName, "Failed to acquire lock because max retry count: " + LOCK_RETRY_COUNT.ToString(CultureInfo.InvariantCulture) + " reached.");
                return false;
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceMe.Categories.Error, methodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Categories.RCIF, methodName);
            }
        }

        internal static bool ReleaseLock(object lockObj)
        {
            const string methodName = "Globals.ReleaseLock";

            TraceMe.Entry(TraceMe.Categories.RCIF, methodName);
            bool lockReleased = false;

            try
            {
                // Monitor.Exit throws SynchronizationLockException when this thread does not own
                // the lock, and the method then returns false.
                Monitor.Exit(lockObj);
                lockReleased = true;
            }
            catch (SynchronizationLockException)
            {
                // lock was not acquired, do noting
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(TraceMe.Categories.Error, methodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Categories.RCIF, methodName);
            }

            return lockReleased;
        }
    }
}
