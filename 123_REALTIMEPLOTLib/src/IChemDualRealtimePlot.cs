/*
 * Declares a COM interface that the runtime binds to a native plotting object. Its members take a
 * signal buffer, device and signal definitions, run and injection markers, X/Y data, zoom and
 * scale settings, and export targets. No member has a managed body, so each call is forwarded to
 * the COM object behind the reference. No member preserves the native status, so a failing status
 * from that object surfaces as a managed exception. Signals are addressed throughout by a device
 * name, module number and signal id triple.
 */
namespace REALTIMEPLOTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No InterfaceType is given, so the runtime treats the interface as dual and calls through the
    /// vtable. Each member's position in this declaration, not its DispId, picks the native slot,
    /// so reordering or inserting a member would send every later call to the wrong native
    /// function. Late-bound callers still reach members by their DispId values.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1040), Guid("3AB5C236-1CD0-11D2-BF92-004005511DAA")]
    public interface IChemDualRealtimePlot
    {
        /// <summary>
        /// The buffer is passed as a raw IUnknown. The bool result is the native out-value, and a
        /// failing status throws before any result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        bool ConnectToSignalBuffer([MarshalAs(UnmanagedType.IUnknown), In] object pSignalBuffer);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void StartInstrumentRun([In] double MarkerPosition);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void StartNextSignalInjection([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId, [In] double MarkerPosition);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void SignalOnline([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void SignalOffline([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId);
        /// <summary>
        /// All thirteen arguments are positional, and several neighbours share a type: two strings,
        /// two doubles and four ints sit in a row. Swapping two of them still compiles but sends
        /// the wrong values. The button and value flags travel as int rather than bool, and
        /// SignalType and SignalColor are plain ints with no enum to constrain them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void DefineSignal([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId, [MarshalAs(UnmanagedType.BStr), In] string SignalTitle, [MarshalAs(UnmanagedType.BStr), In] string SignalUnit, [In] int SignalType, [In] double YMinOrOffset, [In] double YMaxOrRange, [MarshalAs(UnmanagedType.BStr), In] string ButtonText, [In] int EnableButton, [In] int ShowButton, [In] int AutoAddValue, [In] int SignalColor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void RemoveSignal([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId);
        /// <summary>
        /// Both arrays are typed object and marshaled as VARIANTs, so nothing here checks their
        /// length or element type. A managed array travels as a SAFEARRAY inside the VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void AddSignalXYData([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId, [MarshalAs(UnmanagedType.Struct), In] object DataXArray, [MarshalAs(UnmanagedType.Struct), In] object DataYArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void CorrectXAxis([In] double AdjustValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void StopInstrumentRun();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void SetMaxSignalSelections([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short MaxSignalSelections);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void AddDevice([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void GiveSignOfLife();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void ClearSignal([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool DisconnectFromCurrentSignalBuffer();
        /// <summary>
        /// The value is read and written as a VARIANT. The getter converts whatever the native
        /// object puts there into a managed object (a SAFEARRAY, for example, becomes a managed
        /// array), and the setter converts the managed value back the same way.
        /// </summary>
        [DispId(0x10)]
        object UserConfiguration
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
            get;
            [param: MarshalAs(UnmanagedType.Struct), In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
        void CreateWMF([MarshalAs(UnmanagedType.BStr), In] string pFile, [In] int Dx, [In] int Dy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
        void CreatePrinterWMF([In] int hPrintDC, [MarshalAs(UnmanagedType.BStr), In] string pFile, [In] int Dx, [In] int Dy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        void UserConfigurationDialog();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)]
        void AdjustCurrentSignal();
        /// <summary>
        /// On a COM interface method a C# bool is marshaled by default as a VARIANT_BOOL, whereas
        /// SuspendSignals below takes a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x16)]
        void EnableContextMenu([In] bool Enable);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        void ZoomOut();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)]
        void SuspendSignals([In] int Enable);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
        void ScaleYAxis([In] E_SCALE_MODE ScaleMode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)]
        void ScaleXAxis([In] E_SCALE_MODE ScaleMode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)]
        void StartNextSignalInjection2([MarshalAs(UnmanagedType.BStr), In] string DeviceName, [In] short ModuleNumber, [In] short SignalId, [In] double MarkerPosition, [MarshalAs(UnmanagedType.BStr), In] string MarkerText);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c)]
        void SetZoomRange([In] double XStart, [In] double XEnd, [In] double YPercentStart, [In] double YPercentEnd);
        /// <summary>
        /// Returns the four values through out parameters in the same order SetZoomRange takes
        /// them, so the caller need not initialise the variables first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        void GetZoomRange(out double XStart, out double XEnd, out double YPercentStart, out double YPercentEnd);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)]
        void StartInstrumentRun2([In] double MarkerPosition, [MarshalAs(UnmanagedType.BStr), In] string MarkerText);
        [DispId(0x20)]
        int HelpID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
            set;
        }
        [DispId(0x21)]
        int ConfigDialogHelpID
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-552)]
        void AboutBox();
        /// <summary>
        /// This is an indexed property: C# reaches it as plot[index], while IndexerName sets the
        /// name SignalColor that the runtime and other languages see. The int index is passed
        /// straight to the native object.
        /// </summary>
        [IndexerName("SignalColor"), DispId(40)]
        int this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
            set;
        }
        /// <summary>
        /// The help file and the view style, which the chromatogram pane sets and the first commit's
        /// import lacks; appended after the last slot so the slots above keep their order.
        /// </summary>
        [DispId(0x22)]
        string HelpFile
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x22)]
            get;
            [param: MarshalAs(UnmanagedType.BStr), In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x22)]
            set;
        }
        [DispId(0x23)]
        E_VIEW_STYLE ViewStyle
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
            set;
        }
    }
}
