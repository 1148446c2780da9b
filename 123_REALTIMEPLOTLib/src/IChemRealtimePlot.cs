/*
 * Declares a second COM interface to a native plotting object with largely the same operations as
 * the dual declaration, except that every member carries PreserveSig. The native status therefore
 * comes back as the method's int result instead of being turned into an exception. Callers must
 * test each returned status themselves, because a failed call otherwise returns normally and the
 * program carries on.
 */
namespace REALTIMEPLOTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Unlike the dual declaration, this one sets InterfaceType explicitly, so the dispatch
    /// mechanism comes from that attribute rather than from the default. The GUID is what the
    /// runtime uses to bind the interface to the native object.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1010), Guid("2EFFC0D4-C21A-11D1-BE61-0080AD109687"), InterfaceType((short) 2)]
    public interface IChemRealtimePlot
    {
        /// <summary>
        /// Because of PreserveSig, the bool is the raw native return value rather than an
        /// out-value, and no status code is checked. The bool is the only sign of success this call
        /// gives.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        bool ConnectToSignalBuffer([MarshalAs(UnmanagedType.IUnknown)] object pSignalBuffer);
        /// <summary>
        /// MarshalAs(Error) marks the int as a status code: a negative value means failure, zero or
        /// positive means success. Nothing throws, so ignoring the result silently drops the error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        int StartInstrumentRun(double MarkerPosition);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        int StartNextSignalInjection([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        int SignalOnline([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        int SignalOffline([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// Takes the same thirteen positional arguments as the dual interface, with the flags and
        /// the color sent as plain ints. A status comes back instead of an exception, so an
        /// argument the native side refuses is visible only in the return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        int DefineSignal([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, [MarshalAs(UnmanagedType.BStr)] string SignalTitle, [MarshalAs(UnmanagedType.BStr)] string SignalUnit, int SignalType, double YMinOrOffset, double YMaxOrRange, [MarshalAs(UnmanagedType.BStr)] string ButtonText, int EnableButton, int ShowButton, int AutoAddValue, int SignalColor);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        int RemoveSignal([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// Both arrays are marshaled as VARIANTs, so a managed array travels as a SAFEARRAY and
        /// nothing here checks its element type or length. The returned status is the only report
        /// of a refused call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        int AddSignalXYData([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, [MarshalAs(UnmanagedType.Struct)] object DataXArray, [MarshalAs(UnmanagedType.Struct)] object DataYArray);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
        int CorrectXAxis(double AdjustValue);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10)]
        int StopInstrumentRun();
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
        int SetMaxSignalSelections([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short MaxSignalSelections);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)]
        int AddDevice([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
        int GiveSignOfLife();
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
        int ClearSignal([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// Like ConnectToSignalBuffer, this returns the native bool directly with no status code,
        /// so a false result is the only failure signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
        bool DisconnectFromCurrentSignalBuffer();
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12)]
        int CreateWMF([MarshalAs(UnmanagedType.BStr)] string pFile, int Dx, int Dy);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x13)]
        int CreatePrinterWMF(int hPrintDC, [MarshalAs(UnmanagedType.BStr)] string pFile, int Dx, int Dy);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(20)]
        int UserConfigurationDialog();
        [return: MarshalAs(UnmanagedType.Error)]
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int AdjustCurrentSignal();
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x16)]
        int EnableContextMenu(bool Enable);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x17)]
        int ZoomOut();
        /// <summary>
        /// Takes an int rather than a bool, and the declaration does not fix which values suspend
        /// or resume. Only the returned status reports a value the native side refuses.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x18)]
        int SuspendSignals(int Suspend);
        [return: MarshalAs(UnmanagedType.Error)]
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int ScaleYAxis(E_SCALE_MODE ScaleMode);
        [return: MarshalAs(UnmanagedType.Error)]
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int ScaleXAxis(E_SCALE_MODE ScaleMode);
        [return: MarshalAs(UnmanagedType.Error)]
        [DispId(0x1b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int StartNextSignalInjection2([MarshalAs(UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition, [MarshalAs(UnmanagedType.BStr)] string MarkerText);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        int SetZoomRange(double XStart, double XEnd, double YPercentStart, double YPercentEnd);
        /// <summary>
        /// The parameters are ref rather than out, so the caller must initialise all four variables
        /// before the call. Their values are sent in and then overwritten with what the native
        /// object writes back, so check the status before using them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetZoomRange(ref double XStart, ref double XEnd, ref double YPercentStart, ref double YPercentEnd);
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(30)]
        int StartInstrumentRun2(double MarkerPosition, [MarshalAs(UnmanagedType.BStr)] string MarkerText);
        /// <summary>
        /// This method returns void under PreserveSig, so no status reaches the caller from this
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        void AboutBox();
    }
}
