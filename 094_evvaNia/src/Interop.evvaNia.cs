/*
 * Bridges COM connection-point events from a spectrum-plot source to .NET delegates, and also
 * declares a zoom-stack COM class, a bounds struct and an error-code enum. The event provider is
 * given a connection-point container. On the first handler added, it finds one connection point
 * and starts a list of sink helpers. Each add creates a fresh sink holding only that delegate,
 * advises it on the connection point and stores the returned cookie in the sink; each remove
 * unadvises the first matching sink and, when it was the last, releases the connection point so
 * the next add starts over. When the source calls a sink method, the sink forwards the call to its
 * delegate and passes ref arguments straight through.
 */
namespace evvaNia
{
    /// <summary>
    /// Hidden in the type library and with no class interface, so COM sees this sink only through
    /// the __SpectrumPlot interface it implements.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __SpectrumPlot_SinkHelper : __SpectrumPlot
    {
        /// <summary>
        /// The provider's matching add_ method sets one of these eight delegate fields on each
        /// sink. The rest stay null, so when the source calls this sink for any other event, the
        /// call does nothing.
        /// </summary>
        public __SpectrumPlot_OnSpectrumStreamSelectedEventHandler m_OnSpectrumStreamSelectedDelegate;
        public __SpectrumPlot_OnGraphPixelsChangeEventHandler m_OnGraphPixelsChangeDelegate;
        public __SpectrumPlot_OnFreezeSpectrumStreamEventHandler m_OnFreezeSpectrumStreamDelegate;
        public __SpectrumPlot_OnEnableSpectrumStreamEventHandler m_OnEnableSpectrumStreamDelegate;
        public __SpectrumPlot_OnDeviceAxisModeEventHandler m_OnDeviceAxisModeDelegate;
        public __SpectrumPlot_OnSelectTOFLinePeakEventHandler m_OnSelectTOFLinePeakDelegate;
        public __SpectrumPlot_OnUpdateDynButtonStatusEventHandler m_OnUpdateDynButtonStatusDelegate;
        public __SpectrumPlot_OnUpdateEditButtonStatusEventHandler m_OnUpdateEditButtonStatusDelegate;
        /// <summary>
        /// Cookie that Advise returned for this sink; the provider passes it to Unadvise on remove
        /// or Dispose. It stays zero until the provider sets it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// streamIndex and selection are ref, so any value the handler writes goes back to the
        /// caller. With no delegate, the call returns and leaves them as they came in.
        /// </summary>
        public void OnSpectrumStreamSelected(int deviceId, ref short streamIndex, ref int selection)
        {
            if (m_OnSpectrumStreamSelectedDelegate != null)
            {
                m_OnSpectrumStreamSelectedDelegate(deviceId, ref streamIndex, ref selection);
                return;
            }
        }

        /// <summary>
        /// Same forwarding pattern; all four ref values can be overwritten by the handler before
        /// they return to the caller, while deviceId is a copy.
        /// </summary>
        public void OnGraphPixelsChange(int deviceId, ref short streamIndex, ref double xValue, ref double yValue, ref int pixels)
        {
            if (m_OnGraphPixelsChangeDelegate != null)
            {
                m_OnGraphPixelsChangeDelegate(deviceId, ref streamIndex, ref xValue, ref yValue, ref pixels);
                return;
            }
        }

        /// <summary>
        /// Unlike the two methods above, deviceId is also by ref here, so the handler can change
        /// all three values.
        /// </summary>
        public void OnFreezeSpectrumStream(ref int deviceId, ref short streamIndex, ref bool freeze)
        {
            if (m_OnFreezeSpectrumStreamDelegate != null)
            {
                m_OnFreezeSpectrumStreamDelegate(ref deviceId, ref streamIndex, ref freeze);
                return;
            }
        }
        /// <summary>
        /// Same shape as OnFreezeSpectrumStream: all three arguments are by ref and can be replaced
        /// by the handler.
        /// </summary>
        public void OnEnableSpectrumStream(ref int deviceId, ref short streamIndex, ref bool enable)
        {
            if (m_OnEnableSpectrumStreamDelegate != null)
            {
                m_OnEnableSpectrumStreamDelegate(ref deviceId, ref streamIndex, ref enable);
                return;
            }
        }

        /// <summary>
        /// axisMode is a type from RTCSpecificationsLib passed by ref, so the handler may both read
        /// it and replace it for the caller.
        /// </summary>
        public void OnDeviceAxisMode(ref int deviceId, ref global::RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 axisMode)
        {
            if (m_OnDeviceAxisModeDelegate != null)
            {
                m_OnDeviceAxisModeDelegate(ref deviceId, ref axisMode);
                return;
            }
        }

        /// <summary>
        /// Only axisMode is by ref here; deviceId, streamIndex and peakPosition are copies, so
        /// changes to them inside the handler never reach the caller.
        /// </summary>
        public void OnSelectTOFLinePeak(int deviceId, short streamIndex, double peakPosition, ref global::RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 axisMode)
        {
            if (m_OnSelectTOFLinePeakDelegate != null)
            {
                m_OnSelectTOFLinePeakDelegate(deviceId, streamIndex, peakPosition, ref axisMode);
                return;
            }
        }

        /// <summary>
        /// Both arguments are by value, so nothing flows back to the caller from this handler.
        /// </summary>
        public void OnUpdateDynButtonStatus(int buttonId, int status)
        {
            if (m_OnUpdateDynButtonStatusDelegate != null)
            {
                m_OnUpdateDynButtonStatusDelegate(buttonId, status);
                return;
            }
        }

        /// <summary>
        /// The array reference itself is by ref, so the handler may hand back a different array,
        /// not only change elements of the one it got.
        /// </summary>
        public void OnUpdateEditButtonStatus(ref global::System.Array buttonStatus)
        {
            if (m_OnUpdateEditButtonStatusDelegate != null)
            {
                m_OnUpdateEditButtonStatusDelegate(ref buttonStatus);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly creates sinks. Every field starts at zero or
        /// null, and the provider sets the cookie and exactly one delegate right after Advise.
        /// </summary>
        internal __SpectrumPlot_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnSpectrumStreamSelectedDelegate = null;
            m_OnGraphPixelsChangeDelegate = null;
            m_OnFreezeSpectrumStreamDelegate = null;
            m_OnEnableSpectrumStreamDelegate = null;
            m_OnDeviceAxisModeDelegate = null;
            m_OnSelectTOFLinePeakDelegate = null;
            m_OnUpdateDynButtonStatusDelegate = null;
            m_OnUpdateEditButtonStatusDelegate = null;
        }
    }

    /// <summary>
    /// Holds the state that all the add_/remove_ pairs share: the container given at construction,
    /// the one connection point that Init finds, and the list of advised sinks. Every public method
    /// locks on this instance, so adds, removes and Dispose on one provider run one at a time.
    /// </summary>
    internal sealed class __SpectrumPlot_EventProvider : __SpectrumPlot_Event, global::System.IDisposable
    {
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One entry per add whose Advise succeeded, kept in add order; a handler added twice has
        /// two entries, each with its own cookie.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;

        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from the add_ methods, inside their lock, when no connection point is held.
        /// Asks the container for the connection point of the interface ID built below, then starts
        /// an empty sink list. If the lookup throws, neither field is assigned and the calling add
        /// fails too.
        /// </summary>
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            // Guid(byte[]) takes exactly 16 bytes in the Guid's internal field order, which for
            // its first three fields is not the byte order of the usual text form.
            global::System.Guid tmp2 = new global::System.Guid(new byte[] { 0x50, 0x5C, 0x84, 0x1E, 0x01, 0xED, 0xF7, 0x40, 0x80, 0xEE, 0xD2, 0x63, 0x53, 0x84, 0x80, 0x3B });
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp2, out tmp);
            m_ConnectionPoint = (global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
            m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a new sink, even for a handler already added, so the same delegate
        /// added twice is registered twice under two cookies.
        /// </summary>
        public void add_OnSpectrumStreamSelected(__SpectrumPlot_OnSpectrumStreamSelectedEventHandler handler)
        {
            lock (this)
            {
                // Lazy setup: the first add, or the first add after the last remove or after
                // Dispose, runs Init and finds the connection point again.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                // If Advise throws, the new sink is dropped and the list is unchanged; only a sink
                // that Advise accepted is stored, together with its cookie.
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnSpectrumStreamSelectedDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes at most one registration: the first sink, in add order, whose delegate for this
        /// event equals handler. Delegate equality compares target and method, so a new delegate
        /// for the same method on the same object matches. An unknown handler leaves everything as
        /// it is.
        /// </summary>
        public void remove_OnSpectrumStreamSelected(__SpectrumPlot_OnSpectrumStreamSelectedEventHandler handler)
        {
            lock (this)
            {
                // A null list means nothing has been added since the last release, so there is
                // nothing to remove.
                if (m_aEventSinkHelpers == null)
                    return;

                // Count taken before removal; the loop returns right after RemoveAt, so it never
                // reads the shifted indices.
                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnSpectrumStreamSelectedDelegate != null) && (tmp.m_OnSpectrumStreamSelectedDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // The cookie stored at add time tells the connection point which sink to
                        // drop.
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        // cnt is the count before RemoveAt, so cnt <= 1 means the list is now
                        // empty. Example: with two sinks, removing one gives cnt = 2 and keeps the
                        // connection point; removing the other gives cnt = 1 and releases it, so
                        // the next add runs Init again.
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as add_OnSpectrumStreamSelected, but the new sink carries only the
        /// graph-pixels delegate.
        /// </summary>
        public void add_OnGraphPixelsChange(__SpectrumPlot_OnGraphPixelsChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnGraphPixelsChangeDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Same search and release rules as remove_OnSpectrumStreamSelected, matched on the
        /// graph-pixels delegate.
        /// </summary>
        public void remove_OnGraphPixelsChange(__SpectrumPlot_OnGraphPixelsChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnGraphPixelsChangeDelegate != null) && (tmp.m_OnGraphPixelsChangeDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same advise-then-store steps; the sink carries only the freeze delegate.
        /// </summary>
        public void add_OnFreezeSpectrumStream(__SpectrumPlot_OnFreezeSpectrumStreamEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnFreezeSpectrumStreamDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose freeze delegate equals handler, and releases the connection
        /// point if that sink was the last one.
        /// </summary>
        public void remove_OnFreezeSpectrumStream(__SpectrumPlot_OnFreezeSpectrumStreamEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnFreezeSpectrumStreamDelegate != null) && (tmp.m_OnFreezeSpectrumStreamDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same advise-then-store steps; the sink carries only the enable delegate.
        /// </summary>
        public void add_OnEnableSpectrumStream(__SpectrumPlot_OnEnableSpectrumStreamEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnEnableSpectrumStreamDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose enable delegate equals handler, and releases the connection
        /// point when the list becomes empty.
        /// </summary>
        public void remove_OnEnableSpectrumStream(__SpectrumPlot_OnEnableSpectrumStreamEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnEnableSpectrumStreamDelegate != null) && (tmp.m_OnEnableSpectrumStreamDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps; the sink carries only the axis-mode delegate.
        /// </summary>
        public void add_OnDeviceAxisMode(__SpectrumPlot_OnDeviceAxisModeEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnDeviceAxisModeDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose axis-mode delegate equals handler, following the same cnt
        /// &lt;= 1 release rule.
        /// </summary>
        public void remove_OnDeviceAxisMode(__SpectrumPlot_OnDeviceAxisModeEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnDeviceAxisModeDelegate != null) && (tmp.m_OnDeviceAxisModeDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps; the sink carries only the line-peak delegate.
        /// </summary>
        public void add_OnSelectTOFLinePeak(__SpectrumPlot_OnSelectTOFLinePeakEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnSelectTOFLinePeakDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose line-peak delegate equals handler, following the same
        /// release rule.
        /// </summary>
        public void remove_OnSelectTOFLinePeak(__SpectrumPlot_OnSelectTOFLinePeakEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnSelectTOFLinePeakDelegate != null) && (tmp.m_OnSelectTOFLinePeakDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps; the sink carries only the dynamic-button delegate.
        /// </summary>
        public void add_OnUpdateDynButtonStatus(__SpectrumPlot_OnUpdateDynButtonStatusEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnUpdateDynButtonStatusDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose dynamic-button delegate equals handler, following the same
        /// release rule.
        /// </summary>
        public void remove_OnUpdateDynButtonStatus(__SpectrumPlot_OnUpdateDynButtonStatusEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnUpdateDynButtonStatusDelegate != null) && (tmp.m_OnUpdateDynButtonStatusDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps; the sink carries only the edit-button delegate.
        /// </summary>
        public void add_OnUpdateEditButtonStatus(__SpectrumPlot_OnUpdateEditButtonStatusEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                __SpectrumPlot_SinkHelper tmp = new __SpectrumPlot_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnUpdateEditButtonStatusDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Removes the first sink whose edit-button delegate equals handler, following the same
        /// release rule.
        /// </summary>
        public void remove_OnUpdateEditButtonStatus(__SpectrumPlot_OnUpdateEditButtonStatusEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;

                for (int index = 0; index < cnt; index++)
                {
                    __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                    if ((tmp.m_OnUpdateEditButtonStatusDelegate != null) && (tmp.m_OnUpdateEditButtonStatusDelegate.Equals(handler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                        if (cnt <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// When pContainer is a COM object, the cast queries it for IConnectionPointContainer and
        /// throws InvalidCastException if that interface is not supported. No connection point is
        /// looked up until the first handler is added.
        /// </summary>
        public __SpectrumPlot_EventProvider(object pContainer)
        {
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pContainer;
        }
        /// <summary>
        /// Unadvises every sink still advised, releases the connection point and suppresses
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // No connection point means no sink is advised, so there is nothing to unadvise or
                // release.
                if (m_ConnectionPoint != null)
                {
                    // Unlike the remove_ methods, this loop unadvises every cookie in the list and
                    // then drops the whole list at once instead of removing entries one by one.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cnt; index++)
                    {
                        __SpectrumPlot_SinkHelper tmp = (__SpectrumPlot_SinkHelper)m_aEventSinkHelpers[index];
                        m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                    }
                    // Drops this provider's reference to the connection point wrapper. Nulling
                    // both fields lets a later add run Init again.
                    global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            // Runs outside the lock, and also when nothing was ever advised.
            global::System.GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Because of ComImport with this class GUID, new CStackClass() makes the runtime create the
    /// registered COM object. The extern InternalCall methods are then dispatched to that object
    /// through its interfaces, not run as managed code.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("85ABDCFB-1465-4DF6-889D-B2A0A4AD3815")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CStackClass : _CStack, CStack
    {
        /// <summary>
        /// The returned object is marshaled from a VARIANT, because UnmanagedType.Struct on an
        /// object return means VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.InteropServices.DispId(1610809345)]
        public virtual extern object Init();
        /// <summary>
        /// ZoomData is marshaled in and back out, so the COM object can change the caller's struct;
        /// the result comes back as a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.InteropServices.DispId(1610809346)]
        public virtual extern object Push([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] ref global::evvaNia.DATA_BOUNDS ZoomData);
        /// <summary>
        /// Both structs are marshaled in and out, so the COM object may write to either one before
        /// it returns its bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809347)]
        public virtual extern bool Pop([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] ref global::evvaNia.DATA_BOUNDS LastZoom, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Out] ref global::evvaNia.DATA_BOUNDS CurrentZoom);
        /// <summary>
        /// The DispIds run consecutively from Init, one per method in declared order.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809348)]
        public virtual extern bool IsEmpty();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610809349)]
        public virtual extern bool Flush();
    }
    /// <summary>
    /// Sequential layout puts the four doubles at offsets 0, 8, 16 and 24, for 32 bytes in all.
    /// With Pack = 4 and only 8-byte fields, no padding is added, so the field order must stay as
    /// it is to match the layout the COM methods above exchange by ref.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    [global::System.Runtime.InteropServices.GuidAttribute("99DF1104-7219-4CBE-B600-97D65C40610E")]
    public struct DATA_BOUNDS
    {
        /// <summary>
        /// Nothing here requires XMin &lt;= XMax or YMin &lt;= YMax; the struct holds whatever the
        /// caller or the COM object writes into it.
        /// </summary>
        public double XMin;
        public double XMax;
        public double YMin;
        public double YMax;
    }
    /// <summary>
    /// Members rise by one from E_SPECCTRL_BASE, so E_SPECCTRL_NLSLOADFAIL is base + 1 and
    /// E_SPECCTRL_SPECTRUMEXISTS is base + 9. All the values are negative, so read as HRESULTs each
    /// one has the failure bit set.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("B1EBD43A-7109-4DF4-9658-3130086247F4")]
    public enum SPECCTRL_ERRORS
    {
        E_SPECCTRL_BASE = -2147155968,
        E_SPECCTRL_NLSLOADFAIL = -2147155967,
        E_SPECCTRL_DEVICENOTEXIST = -2147155966,
        E_SPECCTRL_SPECTRUMNOTEXIST = -2147155965,
        E_SPECCTRL_INVALIDDATA = -2147155964,
        E_SPECCTRL_INVALIDPARAM = -2147155963,
        E_SPECCTRL_LOWMWMORY = -2147155962,
        E_SPECCTRL_METHODFAILED = -2147155961,
        E_SPECCTRL_DEVICEEXISTS = -2147155960,
        E_SPECCTRL_SPECTRUMEXISTS = -2147155959,
    }
}
