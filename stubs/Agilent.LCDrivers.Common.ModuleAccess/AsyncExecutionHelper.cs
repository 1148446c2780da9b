// Stand-in for the LC driver framework's background runner (outside code): runs an action on a worker
// thread; a request while it runs makes it run once more afterwards.
using System;
using System.Threading;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public sealed class AsyncExecutionHelper : IDisposable
    {
        private readonly Action m_action;
        private readonly object m_lock = new object();
        private readonly ManualResetEvent m_idle = new ManualResetEvent(true);
        private bool m_running;
        private bool m_pending;
        private bool m_disposed;

        public AsyncExecutionHelper(Action action)
        {
            m_action = action;
        }

        public void AsyncExecute()
        {
            lock (m_lock)
            {
                if (m_disposed)
                    return;
                if (m_running)
                {
                    m_pending = true;
                    return;
                }
                m_running = true;
                m_idle.Reset();
            }
            ThreadPool.QueueUserWorkItem(Run);
        }

        private void Run(object state)
        {
            while (true)
            {
                try
                {
                    m_action();
                }
                catch (Exception e)
                {
                    CustomLogger.AddExceptionLog(e, LoggingPriorities.Medium);
                }
                lock (m_lock)
                {
                    if (!m_pending || m_disposed)
                    {
                        m_running = false;
                        m_idle.Set();
                        return;
                    }
                    m_pending = false;
                }
            }
        }

        /// <summary>Waits until no run is under way; false when the time ran out.</summary>
        public bool WaitIdle(TimeSpan timeout)
        {
            return m_idle.WaitOne(timeout);
        }

        public void Dispose()
        {
            lock (m_lock)
                m_disposed = true;
        }
    }
}
