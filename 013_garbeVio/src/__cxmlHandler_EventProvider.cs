// The event provider's other half, which the type library's import holds and the first commit's file lacks: its
// finalizer, which Dispose runs, unadvises the sinks still connected and releases the connection point.
namespace garbeVio
{
    internal sealed partial class __cxmlHandler_EventProvider
    {
        ~__cxmlHandler_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (__cxmlHandler_SinkHelper rSink in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(rSink.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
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
