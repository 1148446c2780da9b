// Stand-in for the LC driver framework's read lock scope (outside code): holds a read lock on the lock it is given until disposed.
using System;
using System.Threading;

namespace Agilent.DriverBase.DriverLibrary
{
    public sealed class LockedReadAccess : IDisposable
    {
        private readonly ReaderWriterLockSlim m_lock;

        public LockedReadAccess(ReaderWriterLockSlim dataLock)
        {
            m_lock = dataLock;
            m_lock.EnterReadLock();
        }

        public void Dispose()
        {
            m_lock.ExitReadLock();
        }
    }
}
