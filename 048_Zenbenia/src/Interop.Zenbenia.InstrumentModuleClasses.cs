/*
 * Declares two COM-imported coclasses whose extern members have no managed body; the runtime
 * forwards each call through the COM wrapper, converting strings to and from BSTRs and returned
 * objects from interface pointers. The instrument class connects to an address, lists or looks up
 * modules by index or ID, exposes trace and timeout settings through a second interface, and
 * declares an event source. Modules it returns give access to channels by index or name, so
 * control passes from instrument to module to channel.
 */
namespace Zenbenia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event source string is a null-separated list of interface names, ended by a double null
    /// as the attribute's string form requires. With ClassInterfaceType.None no class interface is
    /// generated, so members are reached through the listed interfaces; ComImport with this Guid
    /// makes a plain constructor call create the COM object by this CLSID.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Zenbenia.IZenbeniaInstrumentEvents\0\0"), Guid("A0380D3E-CC36-4DF6-9D1A-CFE6D4D78395"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ZenbeniaInstrumentClass : IZenbeniaInstrument, ZenbeniaInstrument, IZenbeniaInstrumentEvents_Event, IInstrumentNotify, IZenbeniaInstrument2
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime supplies the body; the DispId
        /// is the member number used for late-bound IDispatch calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern bool Connect([In, MarshalAs(UnmanagedType.BStr)] string Address);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        public virtual extern bool Disconnect();
        /// <summary>
        /// Index goes across as a plain int with no range check on the managed side.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetModuleID([In] int Index);
        /// <summary>
        /// The returned interface pointer is wrapped as a ZenbeniaModule and can be queried for
        /// that module's channels.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ZenbeniaModule GetModule([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ZenbeniaModule FindModule([In, MarshalAs(UnmanagedType.BStr)] string ModuleID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void FireError([In] ZenbeniaError ErrorCode);
        /// <summary>
        /// Reason crosses as the enum's integer value and ModuleID as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void FireConfigChange([In] ConfigChangeReason Reason, [In, MarshalAs(UnmanagedType.BStr)] string ModuleID);
        /// <summary>
        /// IZenbeniaInstrument2 members are implemented explicitly, so callers must cast to that
        /// interface to read them.
        /// </summary>
        extern int IZenbeniaInstrument2.NumModules { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Connected and Address have only getters, so state changes go through the connect and
        /// disconnect methods.
        /// </summary>
        extern bool IZenbeniaInstrument2.Connected { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        extern string IZenbeniaInstrument2.Address { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// This overload reports failure details through ErrorCode and Info as well as its bool
        /// result; Info is converted from a BSTR on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool Connect([In, MarshalAs(UnmanagedType.BStr)] string Address, out ConnectError ErrorCode, [MarshalAs(UnmanagedType.BStr)] out string Info);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IZenbeniaInstrument2.Disconnect();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern string IZenbeniaInstrument2.GetModuleID([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        extern ZenbeniaModule IZenbeniaInstrument2.GetModule([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        extern ZenbeniaModule IZenbeniaInstrument2.FindModule([In, MarshalAs(UnmanagedType.BStr)] string ModuleID);
        /// <summary>
        /// TraceFile is marshaled as a BSTR in both directions.
        /// </summary>
        extern string IZenbeniaInstrument2.TraceFile { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        extern int IZenbeniaInstrument2.TraceLevel { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Timeout and TraceLevel are plain ints with no unit or range check on this side.
        /// </summary>
        extern int IZenbeniaInstrument2.Timeout { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// No ComSourceInterfaces attribute is given, so this class declares no event source.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("7CC29699-BAFC-4613-96C8-E83C3CE91AF7")]
    [ComImport]
    public class ZenbeniaModuleClass : IZenbeniaModule, ZenbeniaModule
    {
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetChannelName([In] int Index);
        /// <summary>
        /// GetChannel takes an index and FindChannel a name; both return the channel as a COM
        /// interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern ZenbeniaChannel GetChannel([In] int Index);
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern ZenbeniaChannel FindChannel([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
