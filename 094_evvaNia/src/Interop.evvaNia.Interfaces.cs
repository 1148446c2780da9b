/*
 * Declares COM interop contracts for a native zoom stack and a spectrum plot control, plus the
 * event interface the control raises and matching .NET delegate types. Calls on _CStack and
 * _SpectrumPlot go to the COM object through a dual interface, so member order sets the vtable
 * slots and each DispId must match the native type library. __SpectrumPlot is dispatch-only: the
 * control invokes its methods by DispId. Each event method has a delegate below with the same
 * parameter list, so a handler can receive the call unchanged.
 */
namespace evvaNia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual interface (FDual plus FDispatchable): early-bound calls use the vtable in declaration
    /// order, so inserting or reordering members here shifts every later slot and calls would land
    /// on the wrong native method.
    /// </summary>
    [Guid("8B8DE70A-2770-4F91-BEAB-AA9A3C0A1E31"), ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface _CStack
    {
        /// <summary>
        /// MarshalAs Struct returns a VARIANT, which arrives as a boxed object whose runtime type
        /// depends on what the native side stores in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050001)][return: MarshalAs(UnmanagedType.Struct)]
        object Init();
        [DispId(0x60050002), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
        object Push([In, Out] ref DATA_BOUNDS ZoomData);
        [DispId(0x60050003), MethodImpl(MethodImplOptions.InternalCall)]
        bool Pop([In, Out] ref DATA_BOUNDS LastZoom, [In, Out] ref DATA_BOUNDS CurrentZoom);
        [DispId(0x60050004), MethodImpl(MethodImplOptions.InternalCall)]
        bool IsEmpty();
        [DispId(0x60050005), MethodImpl(MethodImplOptions.InternalCall)]
        bool Flush();
    }

    /// <summary>
    /// The same vtable-order rule as _CStack applies here; the DispIds skip values, so each one
    /// must be copied as it stands rather than inferred from its neighbour.
    /// </summary>
    [Guid("72F04D82-7E68-47FD-93E3-7851672F5427"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _SpectrumPlot
    {
        [DispId(0x60050053), MethodImpl(MethodImplOptions.InternalCall)]
        void NotifyEnableSpectrumPlot();
        /// <summary>
        /// The BStr key is marshaled in and back out, so the caller's string variable may be
        /// replaced after the call.
        /// </summary>
        [DispId(0x60050054), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        CSpectrumStream GetSpectrumStream([MarshalAs(UnmanagedType.BStr), In, Out] ref string szStreamKey);
        [return: MarshalAs(UnmanagedType.Interface)][DispId(0x60050055), MethodImpl(MethodImplOptions.InternalCall)]
        CSpectrumStream GetSpectrumStream1([In] int lDeviceId, [In] int sStreamId);
        /// <summary>
        /// Window handles come back as a 32-bit int, not an IntPtr.
        /// </summary>
        [DispId(0x60050057), MethodImpl(MethodImplOptions.InternalCall)]
        int GetHWnd();
        [DispId(0x60050058), MethodImpl(MethodImplOptions.InternalCall)]
        int GetHWndContainer();
        /// <summary>
        /// The X, Y and notes arrays cross as VARIANTs (boxed objects), so the native side decides
        /// which array element types it accepts; the peak list crosses as a COM interface pointer.
        /// </summary>
        [DispId(0x60050067), MethodImpl(MethodImplOptions.InternalCall)]
        void AddSpectrumXYData([In] int lDeviceId, [In] short sStreamId, [MarshalAs(UnmanagedType.Struct), In] object DataXArray, [MarshalAs(UnmanagedType.Struct), In] object DataYArray, [MarshalAs(UnmanagedType.Struct), In] object NotesArray, [MarshalAs(UnmanagedType.Interface), In] RTCSpecificationsLib.IRTCPeakList pPeakList, [In] int NumRawDataPoints);
        /// <summary>
        /// Takes the same argument list as AddSpectrumXYData.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050068)]
        void SetFrozenData([In] int lDeviceId, [In] short sStreamId, [MarshalAs(UnmanagedType.Struct), In] object DataXArray, [MarshalAs(UnmanagedType.Struct), In] object DataYArray, [MarshalAs(UnmanagedType.Struct), In] object NotesArray, [MarshalAs(UnmanagedType.Interface), In] RTCSpecificationsLib.IRTCPeakList pPeakList, [In] int NumRawDataPoints);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050069)]
        void EnableHelpForControl();
        [DispId(0x6005006A), MethodImpl(MethodImplOptions.InternalCall)]
        void DisableHelpForControl();
        [DispId(0x6005006C), MethodImpl(MethodImplOptions.InternalCall)]
        bool WindowValuesWithinWindowSelection([In] double dblXLow, [In] double dblXHigh);
        [DispId(0x6005006D), MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateFilterSelection([In] int lDeviceId);
    }

    /// <summary>
    /// Dispatch-only source interface: the control calls these methods through IDispatch by DispId,
    /// so the DispId values, not the declaration order, tie each method to its event.
    /// </summary>
    [Guid("1E845C50-ED01-40F7-80EE-D2635384803B"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface __SpectrumPlot
    {
        /// <summary>
        /// PreserveSig keeps the signature void, with no HRESULT-to-exception translation; the ref
        /// arguments let a handler write sStreamId and lNumPixels back to the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1)]
        void OnSpectrumStreamSelected([In] int lDeviceId, [Out, In] ref short sStreamId, [In, Out] ref int lNumPixels);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnGraphPixelsChange([In] int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref double dblXMin, [In, Out] ref double dblXMax, [Out, In] ref int lNumPixels);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnFreezeSpectrumStream([In, Out] ref int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref bool bFreeze);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        void OnEnableSpectrumStream([In, Out] ref int lDeviceId, [Out, In] ref short sStreamId, [In, Out] ref bool bEnable);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnDeviceAxisMode([In, Out] ref int lDeviceId, [In, Out] ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eMode);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(6)]
        void OnSelectTOFLinePeak([In] int lDeviceId, [In] short sStreamId, [In] double dblXVal, [Out, In] ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eAxisMode);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnUpdateDynButtonStatus([In] int m_buttonID, [In] int nStatus);
        /// <summary>
        /// The status array is passed by reference in both directions, so a handler may replace the
        /// array the control reads back.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void OnUpdateEditButtonStatus([Out, In] ref System.Array psaButtonStatus);
    }
    /// <summary>
    /// Each delegate below copies the parameter list of the __SpectrumPlot method with the matching
    /// name, keeping its ref arguments so handlers can write values back. ComVisible(false) keeps
    /// these delegate types out of COM exposure.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnDeviceAxisModeEventHandler([In, Out] ref int lDeviceId, [In, Out] ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eMode);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnEnableSpectrumStreamEventHandler([In, Out] ref int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref bool bEnable);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnFreezeSpectrumStreamEventHandler([In, Out] ref int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref bool bFreeze);

    /// <summary>
    /// Here lDeviceId is input-only, unlike the handlers above, matching OnGraphPixelsChange.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnGraphPixelsChangeEventHandler([In] int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref double dblXMin, [In, Out] ref double dblXMax, [In, Out] ref int lNumPixels);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnSelectTOFLinePeakEventHandler([In] int lDeviceId, [In] short sStreamId, [In] double dblXVal, [In, Out] ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eAxisMode);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnSpectrumStreamSelectedEventHandler([In] int lDeviceId, [In, Out] ref short sStreamId, [In, Out] ref int lNumPixels);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnUpdateDynButtonStatusEventHandler([In] int m_buttonID, [In] int nStatus);

    [ComVisible(false)]
    public delegate void __SpectrumPlot_OnUpdateEditButtonStatusEventHandler([In, Out] ref System.Array psaButtonStatus);
}
