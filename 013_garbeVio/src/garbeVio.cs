/*
 * Exposes a COM component that converts, loads, saves, copies and prints XML documents, and routes
 * its BlobError event to .NET delegates. Callers invoke the component's methods through
 * cxmlHandlerClass, whose members the runtime forwards to the COM object. For events, the provider
 * looks up the component's connection point for the __cxmlHandler interface on the first
 * subscription. It then creates one sink per subscribed delegate and registers it with Advise, and
 * the component calls BlobError on each sink, which passes the arguments to its delegate. Removing
 * the last handler releases the connection point, so the next subscription looks it up again.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace garbeVio {
    /// <summary>
    /// Receives BlobError calls from the COM component. add_BlobError creates one instance per
    /// subscription, so a handler subscribed twice gets two independent sinks. It exposes no class
    /// interface, so COM sees only __cxmlHandler on it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class __cxmlHandler_SinkHelper : __cxmlHandler {
        /// <summary>
        /// Both fields start empty; add_BlobError fills them only after Advise has returned.
        /// </summary>
        internal __cxmlHandler_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_BlobErrorDelegate = null;
        }

        /// <summary>
        /// Target of forwarded events; remove_BlobError finds a sink by comparing this delegate
        /// with Equals.
        /// </summary>
        public __cxmlHandler_BlobErrorEventHandler m_BlobErrorDelegate;

        /// <summary>
        /// Registration cookie returned by Advise; Unadvise needs it to detach exactly this sink
        /// and no other.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the COM component when it reports an error. A sink whose delegate is still
        /// null drops the call silently, as happens between Advise and the delegate assignment in
        /// add_BlobError.
        /// </summary>
        public void BlobError(int lngError, string strError, string strApplication, string strModule, string strProcedure, short intLineNumber) {
            if ((this.m_BlobErrorDelegate != null)) {
                this.m_BlobErrorDelegate(lngError, strError, strApplication, strModule, strProcedure, intLineNumber);
            }
        }
    }

    internal sealed partial class __cxmlHandler_EventProvider : __cxmlHandler_Event, System.IDisposable {

        /// <summary>
        /// One entry per live subscription, in subscription order; null before the first add and
        /// again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected: add_BlobError tests it to decide whether to call Init, and
        /// remove_BlobError clears it once the last sink is gone.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Set once by the constructor and kept for the provider's lifetime, so Init can run again
        /// after the connection point was released.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Only called from add_BlobError with the monitor held and no connection point present; it
        /// replaces the sink list, which would drop tracked subscriptions if a connection were
        /// still live.
        /// </summary>
        private void Init() {

            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Same identifier as the Guid on __cxmlHandler, so the connection point found is the
            // one that calls that interface.
            System.Guid g = new System.Guid("8F1C3BA2-D06F-4786-A0A5-27FCD2409BD2");

            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = pCP;

            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Event add accessor: every call registers a new sink, even for a delegate that is already
        /// subscribed.
        /// </summary>
        public void add_BlobError(__cxmlHandler_BlobErrorEventHandler eventHandler) {

            // Same monitor as remove_BlobError, so the list, the connection point and the lazy
            // Init never change under a concurrent caller.
            System.Threading.Monitor.Enter(this);
            try {
                // Connects lazily on the first subscription, or on the first one after everything
                // was removed.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }

                __cxmlHandler_SinkHelper rSink = new __cxmlHandler_SinkHelper();
                int cookie = 0;

                // If Advise throws, the sink is never added to the list, and the finally block
                // still releases the lock.
                this.m_ConnectionPoint.Advise(rSink, out cookie);
                rSink.m_dwCookie = cookie;
                rSink.m_BlobErrorDelegate = eventHandler;

                // Recorded so remove_BlobError can later find the sink and its cookie.
                this.m_aEventSinkHelpers.Add(rSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Event remove accessor: detaches only the first sink whose delegate equals eventHandler,
        /// so a handler added twice must be removed twice. An unknown handler or an empty list
        /// leaves everything unchanged.
        /// </summary>
        public void remove_BlobError(__cxmlHandler_BlobErrorEventHandler eventHandler) {

            System.Threading.Monitor.Enter(this);
            try {
                // The list is null before any subscription and after the last removal, so removing
                // at those times does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    // Count is taken before any removal; the loop exits right after a removal, so
                    // it never visits the shifted indices.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;

                    if ((0 < cnt)) {
                        do {
                            __cxmlHandler_SinkHelper rSink = ((__cxmlHandler_SinkHelper)(this.m_aEventSinkHelpers[index]));

                            if (((rSink.m_BlobErrorDelegate != null)
                                        && (rSink.m_BlobErrorDelegate.Equals(eventHandler) != false))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The sink leaves the list before Unadvise runs, so if Unadvise
                                // throws, it is already untracked.
                                this.m_ConnectionPoint.Unadvise(rSink.m_dwCookie);
                                // cnt is the count before RemoveAt, so cnt <= 1 means the removed
                                // sink was the last one. Example: with one subscription, cnt = 1,
                                // the connection point is released and both fields are cleared.
                                // With cnt = 3, only that sink goes.
                                if ((cnt <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Returning to the unconnected state makes the next
                                    // add_BlobError call Init again.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }

                                break;
                            }

                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The wrapped object must implement IConnectionPointContainer; otherwise the cast throws
        /// InvalidCastException here rather than at the first subscription.
        /// </summary>
        public __cxmlHandler_EventProvider(object RCWObjWithSink) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(RCWObjWithSink));
        }

        public void Dispose() {
            // C# can't call Finalize directly: invoked through reflection, it runs the finalizer in the other half.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Keeps the garbage collector from running the same finalizer a second time after the
            // reflective call.
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Its parameters match __cxmlHandler.BlobError one for one, so a sink passes its arguments
    /// straight through. It is not visible to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void __cxmlHandler_BlobErrorEventHandler([In()] [MarshalAs(UnmanagedType.I4)] int lngError, [In()] [MarshalAs(UnmanagedType.BStr)] string strError, [In()] [MarshalAs(UnmanagedType.BStr)] string strApplication, [In()] [MarshalAs(UnmanagedType.BStr)] string strModule, [In()] [MarshalAs(UnmanagedType.BStr)] string strProcedure, [In()] [MarshalAs(UnmanagedType.I2)] short intLineNumber);

    /// <summary>
    /// Outgoing interface the component calls to raise events. Because it is IDispatch-based, each
    /// call arrives by dispatch identifier, here 1 for BlobError.
    /// </summary>
    [ComImport()]
    [Guid("8F1C3BA2-D06F-4786-A0A5-27FCD2409BD2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(((short)(4240)))]
    public interface __cxmlHandler {
        [PreserveSig()]
        [DispId(1)]
        void BlobError([In()] [MarshalAs(UnmanagedType.I4)] int lngError, [In()] [MarshalAs(UnmanagedType.BStr)] string strError, [In()] [MarshalAs(UnmanagedType.BStr)] string strApplication, [In()] [MarshalAs(UnmanagedType.BStr)] string strModule, [In()] [MarshalAs(UnmanagedType.BStr)] string strProcedure, [In()] [MarshalAs(UnmanagedType.I2)] short intLineNumber);
    }

    /// <summary>
    /// Default interface of the component. docType selects which kind of document ConvertToXML,
    /// GetXML and SaveXML work on.
    /// </summary>
    [ComImport()]
    [Guid("67EEFACB-0FCC-47B1-9A68-26E8B067D293")]
    [TypeLibType(((short)(4304)))]
    public interface _cxmlHandler {
        /// <summary>
        /// Parameters marked Optional may be omitted by callers, so only TypeXML is required; each
        /// string crosses the boundary as a COM BSTR.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 ConvertToXML([In()] docType TypeXML, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethod);

        [DispId(1610809345)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 GetXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath);

        /// <summary>
        /// DomXml is passed by reference in both directions, so the component may replace the
        /// caller's document object; strMethodName may be left out.
        /// </summary>
        [DispId(1610809355)]
        void SaveXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref MSXML2.IXMLDOMDocument2 DomXml, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName);

        [DispId(1610809356)]
        void CopyFiles([In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strEx);

        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDelimitedData([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 docMethod);

        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintFile([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);

        [DispId(1610809384)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintCycleHTML([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);
    }

    /// <summary>
    /// Creating an instance activates the COM object registered under this Guid.
    /// ComSourceInterfaces names __cxmlHandler as the interface the object raises events on.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9C48306F-F132-4B4A-9D5E-EB3D84FC4A00")]
    [ComSourceInterfaces(typeof(__cxmlHandler))]
    [TypeLibType(((short)(2)))]
    public class cxmlHandlerClass : _cxmlHandler, cxmlHandler, __cxmlHandler_Event {
        /// <summary>
        /// There is no managed body: the runtime forwards each call to the COM object, and the
        /// DispIds match those on _cxmlHandler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MSXML2.IXMLDOMDocument2 ConvertToXML([In()] docType TypeXML, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethod);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MSXML2.IXMLDOMDocument2 GetXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        public virtual extern void SaveXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref MSXML2.IXMLDOMDocument2 DomXml, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809356)]
        public virtual extern void CopyFiles([In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strEx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDelimitedData([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 docMethod);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string PrintFile([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809384)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string PrintCycleHTML([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);
    }

    /// <summary>
    /// Same members, parameter lists and DispIds as _cxmlHandler, under a separate interface
    /// identifier.
    /// </summary>
    [ComImport()]
    [Guid("D97E93EF-2BC3-41C9-9623-9331D4A469A0")]
    [TypeLibType(((short)(0x10)))]
    public interface cxmlHandler___v1 {
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 ConvertToXML([In()] docType TypeXML, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethod);

        [DispId(1610809345)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 GetXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath);

        [DispId(1610809355)]
        void SaveXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref MSXML2.IXMLDOMDocument2 DomXml, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName);

        [DispId(1610809356)]
        void CopyFiles([In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strEx);

        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDelimitedData([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 docMethod);

        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintFile([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);

        [DispId(1610809384)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintCycleHTML([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);
    }

    /// <summary>
    /// Same member list again, under yet another interface identifier.
    /// </summary>
    [ComImport()]
    [Guid("CE65714B-F742-4646-8E05-66438F010F6C")]
    [TypeLibType(((short)(16)))]
    public interface cxmlHandler___v0 {
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 ConvertToXML([In()] docType TypeXML, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethod);

        [DispId(1610809345)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSXML2.IXMLDOMDocument2 GetXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath);

        [DispId(1610809355)]
        void SaveXML([In()] docType TypeXML, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref MSXML2.IXMLDOMDocument2 DomXml, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string strMethodName);

        [DispId(1610809356)]
        void CopyFiles([In()] [MarshalAs(UnmanagedType.BStr)] string strFromPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strToPath, [In()] [MarshalAs(UnmanagedType.BStr)] string strEx);

        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDelimitedData([In()] [MarshalAs(UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 docMethod);

        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintFile([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);

        [DispId(1610809384)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintCycleHTML([In()] [MarshalAs(UnmanagedType.BStr)] string strXML);
    }

    /// <summary>
    /// Passed as TypeXML. The numeric values 0 to 3 cross the COM boundary unchanged, so
    /// renumbering a member changes what the component receives.
    /// </summary>
    [Guid("26C17960-8549-427B-A554-C42B572FBBD4")]
    public enum docType {

        docTypeMethod = 0,

        docTypeMacro = 1,

        docTypeConfig = 2,

        docTypeLatestPal = 3,
    }
}
