// The rest of _ITallalorQqQDriverEvents_EventProvider, which the part's file declares partial: the finalizer that
// Dispose ran, written as a method both call (C# calls no Finalize directly). It unadvises every sink still connected
// and releases the connection point; and the events of _ITallalorQqQDriverEvents_Event, joined to the add_/remove_ methods.
namespace DalneRix {


    internal sealed partial class _ITallalorQqQDriverEvents_EventProvider
    {
        event _ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler _ITallalorQqQDriverEvents_Event.OnDataAtomAvailable
        {
            add { add_OnDataAtomAvailable(value); }
            remove { remove_OnDataAtomAvailable(value); }
        }

        ~_ITallalorQqQDriverEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ITallalorQqQDriverEvents_SinkHelper sink in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
                // The source may already be gone; nothing is left to disconnect then.
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
