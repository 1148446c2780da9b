/*
 * Declares a dispatch-only COM event interface and one managed delegate per event, each delegate
 * having the same parameters as its event so .NET handlers can match them. Calls arrive through
 * IDispatch and are matched by DispId 1 to 8, so those numbers, not the order of the methods, pick
 * which method runs. The delegates are hidden from COM.
 */
namespace REALTIMEPLOTLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The COM side finds this sink by its Guid, so the Guid has to match the outgoing interface
    /// that the component fires on. InterfaceIsIDispatch means every call comes through
    /// IDispatch::Invoke rather than through a vtable.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2EFFC0D5-C21A-11D1-BE61-0080AD109687"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IChemRealtimePlotEvents
    {
        /// <summary>
        /// bShowRootMenu is passed by reference so that a handler can write a value back to the
        /// caller. When a call omits it, it defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void OnShowContextMenu(int hWnd, int hRootMenu, int lXPos, int lYPos, [Optional, DefaultParameterValue(0)] ref int bShowRootMenu);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void OnChangeFreezeState(bool bFreeze);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void OnUIItemEnableState(E_UI_ITEM eUIItem, bool bEnable);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        void OnClickLeft(int XPos, int YPos);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void OnClickRight(int XPos, int YPos);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        void OnLMouseButtonDown(int XPos, int YPos);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        void OnVScroll();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void OnHScroll();
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of the exported type library. Only managed code
    /// uses them.
    /// </summary>
    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnChangeFreezeStateEventHandler(bool bFreeze);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnClickLeftEventHandler(int XPos, int YPos);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnClickRightEventHandler(int XPos, int YPos);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnHScrollEventHandler();

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnLMouseButtonDownEventHandler(int XPos, int YPos);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnShowContextMenuEventHandler(int hWnd, int hRootMenu, int lXPos, int lYPos, [Optional, DefaultParameterValue(0)] ref int bShowRootMenu);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnUIItemEnableStateEventHandler(E_UI_ITEM eUIItem, bool bEnable);

    [ComVisible(false)]
    public delegate void IChemRealtimePlotEvents_OnVScrollEventHandler();
}
