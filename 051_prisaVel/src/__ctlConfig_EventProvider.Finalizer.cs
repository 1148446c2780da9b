// The event provider's other half, which the type library's import holds and the first commit's files lack: its
// finalizer, which Dispose runs, unadvises the sinks still connected and releases the connection point.
namespace prisaVel
{
    internal sealed partial class __ctlConfig_EventProvider
    {
        ~__ctlConfig_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (__ctlConfig_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
