// Stand-in for the LC driver framework's change event lock (outside code): holds a business object's change events back while it lives.
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public sealed class ObjectChangedLock : IDisposable
    {
        private BusinessObject m_businessObject;

        public ObjectChangedLock(BusinessObject businessObject)
        {
            m_businessObject = businessObject;
            m_businessObject.SuspendObjectChangedEvents();
        }

        public void Dispose()
        {
            if (m_businessObject != null)
            {
                m_businessObject.ResumeObjectChangedEvents();
                m_businessObject = null;
            }
        }
    }
}
