/*
 * Declares the dispatch event interface the COM control calls back on. It has seven callbacks,
 * each identified by DispId.
 */
namespace TITERPLATELib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// InterfaceIsIDispatch means events arrive through IDispatch::Invoke by DispId rather than by
    /// vtable slot, so these DispIds must match the ones the control raises.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C41CD953-C921-11D5-BD42-0090278FB3CE")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _ITiterPlateControlEvents {
        
        /// <summary>
        /// PreserveSig means HRESULTs are not converted to exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnZoomLevelChanged([In] int zoomLevel);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnSelectionChanged([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uid);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void OnShowPopupMenu([In] int vid, [In] int x, [In] int y, [In] int hRootMenu, [In] int hwnd);
        
        /// <summary>
        /// A no-argument variant of OnSelectionChanged. OnSelectionStop and OnSelectionStopVoid
        /// form the same kind of pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void OnSelectionChangedVoid();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void OnSelectionStart([In] int vid);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void OnSelectionStop([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uids);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void OnSelectionStopVoid();
    }
}
