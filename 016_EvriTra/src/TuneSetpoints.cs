/*
 * Declares COM interop types for a licensed control: a coclass whose methods the runtime forwards
 * to the registered component, its dual interface, an event sink helper, and a connection-point
 * event provider. The provider keeps the object's connection point container from its constructor.
 * Its Init looks up the connection point for a fixed interface id and creates the sink helper
 * list, so Init must run before either is used.
 */
namespace EvriTra {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// ComImport with this Guid makes constructing TuneSetpointsClass create the registered COM
    /// object, and the extern InternalCall methods have no managed body but are dispatched to it.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("EvriTra.__TuneSetpoints\0\0")]
    [Guid("420DE459-AED4-4D55-8BF0-E1A0B235C55C")]
    [TypeLibType(TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    public class TuneSetpointsClass : _TuneSetpoints, TuneSetpoints, __TuneSetpoints_Event, AGTPICAPPPLUGINIFCLib.IAgtPicContext {
        /// <summary>
        /// These DispIds match those in _TuneSetpoints, so late-bound callers reach the same
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030044)]
        public virtual extern void Init();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030046)]
        public virtual extern void Apply();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030048)]
        public virtual extern void LoadData();
        /// <summary>
        /// pbReady and pbstrReason go both in and out, so the component can report whether
        /// switching to pNextContextInfo may proceed and give a reason as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsReadyToSwitch([In, MarshalAs(UnmanagedType.Interface)] AGTPICAPPPLUGINIFCLib.IApplicationContextInfo pNextContextInfo, [In, Out] ref bool pbReady, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string pbstrReason);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetContext([In, MarshalAs(UnmanagedType.Interface)] AGTPICAPPPLUGINIFCLib.IApplicationContextInfo pContextInfo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreSetContext([In, MarshalAs(UnmanagedType.Interface)] AGTPICAPPPLUGINIFCLib.IApplicationContextInfo pNextContextInfo);
    }

    /// <summary>
    /// FDual lets callers bind through the vtable or through IDispatch with the DispIds.
    /// </summary>
    [ComImport()]
    [Guid("95830646-1CEE-4F87-8387-97711B446D07")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _TuneSetpoints {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030044)]
        void Init();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030046)]
        void Apply();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030048)]
        void LoadData();
    }

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __TuneSetpoints_SinkHelper : __TuneSetpoints {
        /// <summary>
        /// Holds the connection cookie; the constructor starts it at 0.
        /// </summary>
        public Int32 m_dwCookie;

        internal __TuneSetpoints_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class __TuneSetpoints_EventProvider : __TuneSetpoints_Event, IDisposable {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;

        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The constructor leaves m_ConnectionPoint and m_aEventSinkHelpers null until this runs.
        /// </summary>
        private void Init() {
            IConnectionPoint tmp = null;
            Guid g = new Guid(new byte[] { 0xF7, 0x25, 0x12, 0xC3, 0x2D, 0xA6, 0xAF, 0x41, 0xA7, 0xAE, 0xCE, 0x02, 0x79, 0xE2, 0x8B, 0xD2 });
            // Through this interop definition, a failing HRESULT from FindConnectionPoint surfaces
            // as a COMException.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
            m_ConnectionPoint = tmp;
            m_aEventSinkHelpers = new ArrayList();
        }

        public __TuneSetpoints_EventProvider(object container) {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose() {
            // C# can't call Finalize directly: it is invoked through reflection.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Stops the GC from running the finalizer again after Dispose has already invoked it.
            System.GC.SuppressFinalize(this);
        }
    }
}
