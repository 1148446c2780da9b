/*
 * Connects a COM connection point to .NET delegates for the ConfigError event. The constructor
 * keeps the control as an IConnectionPointContainer, and the first add_ConfigError calls Init to
 * look up the connection point. Each add then advises a new sink helper and stores it with its
 * cookie, and each remove unadvises one helper. Both methods lock on the provider instance around
 * these shared fields.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace prisaVel
{
    internal sealed partial class __ctlConfig_EventProvider : __ctlConfig_Event, System.IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;

        private ArrayList m_aEventSinkHelpers;

        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint iConnectionPoint = null;
            // The container looks up its connection point by this interface identifier, which is
            // passed by reference to FindConnectionPoint.
            System.Guid riid = new System.Guid(new byte[]
            {
                235,
                7,
                101,
                75,
                57,
                152,
                204,
                77,
                152,
                175,
                149,
                75,
                220,
                235,
                224,
                242
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out iConnectionPoint);
            m_ConnectionPoint = iConnectionPoint;
            // Init also replaces the helper list, so it must run only while no helpers are
            // advised. The null check on m_ConnectionPoint in add_ConfigError enforces this.
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_ConfigError(__ctlConfig_ConfigErrorEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __ctlConfig_SinkHelper sinkHelper = new __ctlConfig_SinkHelper();
                int cookie;
                // Advise registers the helper with the control and returns the cookie that
                // Unadvise later needs. The cookie is kept on the helper so that removal can pass
                // it back.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ConfigErrorDelegate = value;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public void remove_ConfigError(__ctlConfig_ConfigErrorEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        do
                        {
                            __ctlConfig_SinkHelper sinkHelper = (__ctlConfig_SinkHelper)m_aEventSinkHelpers[i];
                            // Only the first helper whose delegate equals value is removed, so a
                            // handler added twice needs two removals. A value that was never added
                            // changes nothing.
                            if (sinkHelper.m_ConfigErrorDelegate != null && sinkHelper.m_ConfigErrorDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count was read before RemoveAt, so a count of 1 means the list
                                // is now empty. In that case the connection point is released and
                                // both fields are reset, so the next add goes through Init again.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                        }
                        while (i < count);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public __ctlConfig_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        public void Dispose()
        {
			// C# can't call Finalize directly: invoked through reflection, it runs the finalizer in the other half.
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			// Stops the garbage collector from running the finalizer again after it has just been
			// run here.
			System.GC.SuppressFinalize(this);
        }
    }
}
