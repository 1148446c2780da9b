/*
 * Declares the managed face of a COM plotting control so that .NET code can create the native
 * object and call it directly. Every member is extern with InternalCall, so the runtime routes
 * each call through COM to the native object and no managed body ever runs. Most operations appear
 * twice: once as a public PreserveSig method that returns a status, and once as an explicit
 * IChemDualRealtimePlot member. Which error style a caller gets therefore depends on the static
 * type of the reference it holds. Per-signal calls share the device, module and signal triple, and
 * run, injection and zoom calls all act on the one control instance behind the object.
 */
namespace REALTIMEPLOTLib
{
    /// <summary>
    /// COM coclass for the plotting control; the runtime creates the native object through the
    /// class id, so the Guid must match the registered control exactly or creation fails. The
    /// licensed flag means creation can require a license from the control's registration, and the
    /// control flag marks it as something meant to be hosted in a window rather than used headless.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("2EFFC0D6-C21A-11D1-BE61-0080AD109687")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FLicensed | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ComSourceInterfaces("REALTIMEPLOTLib.IChemRealtimePlotEvents\0\0")]
    public class RealtimePlotClass : IChemRealtimePlot, RealtimePlot, IChemRealtimePlotEvents_Event, IChemDualRealtimePlot
    {
        /// <summary>
        /// Declared with PreserveSig, so a failure inside the control is not turned into an
        /// exception; the caller only sees the returned bool and must check it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ConnectToSignalBuffer([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pSignalBuffer);
        /// <summary>
        /// Every method on this class that returns int with UnmanagedType.Error hands back the raw
        /// HRESULT instead of throwing, because PreserveSig is set. Zero or a positive value means
        /// success and a negative value means failure, so callers must test the result themselves;
        /// ignoring it silently drops the error.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int StartInstrumentRun(double MarkerPosition);
        /// <summary>
        /// Signals are addressed by the triple of device name, module number and signal id, and the
        /// same triple is used by every per-signal call below, so a caller has to pass identical
        /// values to reach the same signal.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int StartNextSignalInjection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition);
        /// <summary>
        /// Takes only the addressing triple. ModuleNumber and SignalId are 16-bit, so an int cast
        /// down wraps: (short)40000 arrives as -25536 and would address a different signal.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int SignalOnline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// Mirror of SignalOnline under its own dispatch id 5, taking the same triple. What happens
        /// for a triple that was never defined is decided by the control and is visible only
        /// through the returned status.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int SignalOffline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// YMinOrOffset and YMaxOrRange are read as either an absolute min/max pair or an
        /// offset/range pair, depending on SignalType; the same two numbers mean different axes
        /// under each type. The int flags and the color are passed straight through as 32-bit
        /// values with no checking on this side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int DefineSignal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SignalTitle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SignalUnit, int SignalType, double YMinOrOffset, double YMaxOrRange, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ButtonText, int EnableButton, int ShowButton, int AutoAddValue, int SignalColor);
        /// <summary>
        /// Expects the triple given to DefineSignal. BSTR marshaling copies DeviceName exactly, so
        /// any difference in case or spacing reaches the control unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int RemoveSignal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// X and Y data travel as VARIANTs (UnmanagedType.Struct), so a managed array is wrapped
        /// into a SAFEARRAY on the way in. The element type and length of both arrays are checked,
        /// if at all, only by the control, so a mismatch shows up only as a failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int AddSignalXYData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DataXArray, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DataYArray);
        /// <summary>
        /// Takes a single double and no device, module or signal, so the adjustment is not tied to
        /// any one signal triple.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int CorrectXAxis(double AdjustValue);
        /// <summary>
        /// Takes no arguments and has its own dispatch id 10. Late-bound callers reach members by
        /// these numbers, so renumbering a DispId breaks them even though early-bound code still
        /// compiles.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int StopInstrumentRun();
        /// <summary>
        /// Addressed by device and module only, without SignalId, so the limit is set per module.
        /// The limit is a short, so no value above 32767 can be expressed.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int SetMaxSignalSelections([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short MaxSignalSelections);
        /// <summary>
        /// Takes a device name and module number pair, the same pair that forms the first two parts
        /// of the triple used by the per-signal calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int AddDevice([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber);
        /// <summary>
        /// Has no arguments, so the returned status is its only observable result on this side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GiveSignOfLife();
        /// <summary>
        /// Takes the same triple as RemoveSignal under a separate dispatch id. Neither call invokes
        /// the other on this side, so each goes to the control on its own.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int ClearSignal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId);
        /// <summary>
        /// Like ConnectToSignalBuffer, this reports through a plain bool under PreserveSig, not
        /// through an HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool DisconnectFromCurrentSignalBuffer();
        /// <summary>
        /// The file path is marshaled as a BSTR, and Dx and Dy are the requested size in whatever
        /// units the control uses.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int CreateWMF([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pFile, int Dx, int Dy);
        /// <summary>
        /// hPrintDC is a device-context handle squeezed into a 32-bit int, so it carries only the
        /// low 32 bits of a handle value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(19)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int CreatePrinterWMF(int hPrintDC, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pFile, int Dx, int Dy);
        /// <summary>
        /// Takes no arguments. Like every call here it is synchronous, so the caller waits until
        /// the control returns the status.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int UserConfigurationDialog();
        /// <summary>
        /// Takes no triple, so which signal it affects depends only on state held inside the
        /// control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int AdjustCurrentSignal();
        /// <summary>
        /// Enable is a managed bool. In COM interop the default marshaling for bool is
        /// VARIANT_BOOL, so true crosses as -1 and false as 0.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int EnableContextMenu(bool Enable);
        /// <summary>
        /// Takes no bounds. SetZoomRange and GetZoomRange are the calls that work with explicit
        /// range values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(23)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int ZoomOut();
        /// <summary>
        /// Suspend is an int flag rather than a bool, so any non-zero value is passed as-is to the
        /// control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int SuspendSignals(int Suspend);
        /// <summary>
        /// ScaleYAxis and ScaleXAxis take the same E_SCALE_MODE enum, which crosses the boundary as
        /// its underlying integer value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int ScaleYAxis(E_SCALE_MODE ScaleMode);
        /// <summary>
        /// Dispatch id 26, one past ScaleYAxis. An E_SCALE_MODE cast from an int that names no
        /// member still crosses unchanged, so only the control can reject it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int ScaleXAxis(E_SCALE_MODE ScaleMode);
        /// <summary>
        /// Same call as StartNextSignalInjection but with a label for the marker; the two are
        /// separate dispatch ids and cannot be merged without breaking callers bound to either one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int StartNextSignalInjection2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MarkerText);
        /// <summary>
        /// X bounds are plain values, while the y bounds are named as percentages, so the two pairs
        /// need not share units. Each pair is start then end, and nothing on this side checks that
        /// start is below end.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int SetZoomRange(double XStart, double XEnd, double YPercentStart, double YPercentEnd);
        /// <summary>
        /// The four values come back through ref parameters, so the caller's variables are
        /// overwritten only when the control writes them; check the HRESULT before trusting them.
        /// </summary>
        [System.Runtime.InteropServices.DispId(29)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetZoomRange(ref double XStart, ref double XEnd, ref double YPercentStart, ref double YPercentEnd);
        /// <summary>
        /// Adds MarkerText to StartInstrumentRun under its own dispatch id 30. The label is copied
        /// into a BSTR for the duration of the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(30)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Error)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int StartInstrumentRun2(double MarkerPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MarkerText);
        /// <summary>
        /// DispId -552 is the standard dispatch id for AboutBox, which is why this one returns void
        /// and carries no HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-552)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
        /// <summary>
        /// From here on are explicit implementations for the IChemDualRealtimePlot interface. They
        /// have no PreserveSig, so for these a failing HRESULT is thrown as a COMException instead
        /// of being returned, unlike the public methods above that point at the same native calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IChemDualRealtimePlot.ConnectToSignalBuffer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pSignalBuffer);
        /// <summary>
        /// Returns void, so a failing HRESULT surfaces only as the exception. The [In] on a
        /// by-value double only restates that the value travels toward the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.StartInstrumentRun([System.Runtime.InteropServices.In] double MarkerPosition);
        /// <summary>
        /// Takes the same triple and marker as the public version. It is reachable only through an
        /// IChemDualRealtimePlot reference, because an explicit implementation cannot be called on
        /// the class type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.StartNextSignalInjection([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId, [System.Runtime.InteropServices.In] double MarkerPosition);
        /// <summary>
        /// Through the class type SignalOnline yields an int status, but through the interface it
        /// yields void and may throw. Code that switches between the two must change its error
        /// handling as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.SignalOnline([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId);
        /// <summary>
        /// The marshaler allocates the BSTR copy of DeviceName before the call and frees it after
        /// the call returns, so the control cannot keep that pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.SignalOffline([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId);
        /// <summary>
        /// Takes the same thirteen arguments in the same order as the public DefineSignal. A
        /// rejected definition leaves no status to inspect here, only the HResult carried by the
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.DefineSignal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SignalTitle, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SignalUnit, [System.Runtime.InteropServices.In] int SignalType, [System.Runtime.InteropServices.In] double YMinOrOffset, [System.Runtime.InteropServices.In] double YMaxOrRange, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ButtonText, [System.Runtime.InteropServices.In] int EnableButton, [System.Runtime.InteropServices.In] int ShowButton, [System.Runtime.InteropServices.In] int AutoAddValue, [System.Runtime.InteropServices.In] int SignalColor);
        /// <summary>
        /// Throws instead of returning a status. A caller removing several signals through this
        /// interface needs a try block around each call to carry on past one failing triple.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.RemoveSignal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId);
        /// <summary>
        /// Both arrays go in as VARIANTs by value, and [In] means nothing the control does to them
        /// is copied back into the managed arrays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.AddSignalXYData([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DataXArray, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object DataYArray);
        /// <summary>
        /// Takes one double and no addressing, like the public form. Under this convention a
        /// failure becomes an exception rather than a returned status.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.CorrectXAxis([System.Runtime.InteropServices.In] double AdjustValue);
        /// <summary>
        /// Nothing on this side records whether a run was started through StartInstrumentRun or
        /// StartInstrumentRun2. How a stop without a run is answered is up to the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.StopInstrumentRun();
        /// <summary>
        /// MaxSignalSelections is a short, as in the public form. A value such as 70000 cast from
        /// int wraps to 4464 before it crosses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.SetMaxSignalSelections([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short MaxSignalSelections);
        /// <summary>
        /// Takes the device and module pair that per-signal calls extend with a SignalId. A
        /// repeated pair is sent as-is, and any rejection arrives as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.AddDevice([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber);
        /// <summary>
        /// Has no arguments and no return value, so under the throwing convention an exception is
        /// the only way it can report anything.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.GiveSignOfLife();
        /// <summary>
        /// Takes the same triple as RemoveSignal, but the two are distinct members that reach
        /// separate entry points on the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.ClearSignal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId);
        /// <summary>
        /// Keeps a bool result without PreserveSig, so the bool is the COM method's retval and a
        /// failing HRESULT throws. A caller gets either a value or an exception, never both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IChemDualRealtimePlot.DisconnectFromCurrentSignalBuffer();
        /// <summary>
        /// UserConfiguration is carried as a VARIANT in both directions, so its content is opaque
        /// on this side and only the control interprets it.
        /// </summary>
        extern object IChemDualRealtimePlot.UserConfiguration
        {
            // The getter converts the returned VARIANT to a managed object, so its runtime type
            // depends on what the control puts in it. Casts on the caller's side must check that
            // type.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // The setter wraps the assigned object into a VARIANT. An object with no VARIANT
            // mapping fails during marshaling, before the control sees it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// The path is copied as a BSTR and Dx and Dy go by value as 32-bit ints. Any failure the
        /// control reports becomes an exception here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.CreateWMF([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pFile, [System.Runtime.InteropServices.In] int Dx, [System.Runtime.InteropServices.In] int Dy);
        /// <summary>
        /// Takes the same file and size arguments as CreateWMF, preceded by the device-context
        /// handle, so the last three parameters line up for callers switching between the two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.CreatePrinterWMF([System.Runtime.InteropServices.In] int hPrintDC, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pFile, [System.Runtime.InteropServices.In] int Dx, [System.Runtime.InteropServices.In] int Dy);
        /// <summary>
        /// Void and synchronous. If the control reports failure, the exception is raised on the
        /// thread that made the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.UserConfigurationDialog();
        /// <summary>
        /// Acts on the control's current signal. Through this interface, anything the control
        /// rejects can come back only as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.AdjustCurrentSignal();
        /// <summary>
        /// Enable crosses as a VARIANT_BOOL by default, as in the public form. The [In] adds
        /// nothing beyond the by-value copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.EnableContextMenu([System.Runtime.InteropServices.In] bool Enable);
        /// <summary>
        /// Takes no bounds and returns void. A failure is raised as an exception rather than
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.ZoomOut();
        /// <summary>
        /// The parameter is named Enable here but Suspend in the public method. Names do not cross
        /// COM, only position and type, so both pass the same int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.SuspendSignals([System.Runtime.InteropServices.In] int Enable);
        /// <summary>
        /// The enum is passed as its underlying integer, so any E_SCALE_MODE value, named or not,
        /// reaches the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.ScaleYAxis([System.Runtime.InteropServices.In] E_SCALE_MODE ScaleMode);
        /// <summary>
        /// Uses the same enum and convention as ScaleYAxis, with a failing result raised as an
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.ScaleXAxis([System.Runtime.InteropServices.In] E_SCALE_MODE ScaleMode);
        /// <summary>
        /// Takes the triple, the marker position and MarkerText, in that order. A null MarkerText
        /// is marshaled as a null BSTR rather than an empty one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.StartNextSignalInjection2([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DeviceName, [System.Runtime.InteropServices.In] short ModuleNumber, [System.Runtime.InteropServices.In] short SignalId, [System.Runtime.InteropServices.In] double MarkerPosition, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MarkerText);
        /// <summary>
        /// Arguments are XStart, XEnd, YPercentStart, YPercentEnd, the same order GetZoomRange
        /// writes them. The four values read there can be passed straight back in here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.SetZoomRange([System.Runtime.InteropServices.In] double XStart, [System.Runtime.InteropServices.In] double XEnd, [System.Runtime.InteropServices.In] double YPercentStart, [System.Runtime.InteropServices.In] double YPercentEnd);
        /// <summary>
        /// Unlike the public GetZoomRange, this form uses out parameters, and all four are written
        /// on success.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.GetZoomRange(out double XStart, out double XEnd, out double YPercentStart, out double YPercentEnd);
        /// <summary>
        /// Starts a run with a marker label. The label is copied into a BSTR that the marshaler
        /// releases after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.StartInstrumentRun2([System.Runtime.InteropServices.In] double MarkerPosition, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MarkerText);
        /// <summary>
        /// An int property backed by two accessor entry points, so a read and a write are separate
        /// COM calls and each can throw on its own.
        /// </summary>
        extern int IChemDualRealtimePlot.HelpID
        {
            // Returns the int as the COM retval, and a failing HRESULT throws before any value is
            // produced.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Passes the assigned int by value. Nothing on this side stores it, so the next read
            // asks the control again.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// Separate from HelpID but with the same int get and set pattern. Both values live in the
        /// control, and neither accessor here touches the other.
        /// </summary>
        extern int IChemDualRealtimePlot.ConfigDialogHelpID
        {
            // Every read is a fresh call into the control, so any caching is up to the caller.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The value is sent as a plain 32-bit int with no range check on this side.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// Returns void like the public AboutBox but lacks PreserveSig. A failure here throws,
        /// while the public DispId -552 call has no way to report one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IChemDualRealtimePlot.AboutBox();
        /// <summary>
        /// The indexer maps to a parameterized COM property keyed by an int, and the range of valid
        /// indexes is enforced only by the control.
        /// </summary>
        extern int IChemDualRealtimePlot.this[[System.Runtime.InteropServices.In] int Index]
        {
            // Index goes in by value and the int comes back as the retval. An index the control
            // rejects raises an exception.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter sends both Index and the assigned value as ints to the control's property
            // put for the same key.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// A string property marshaled as a BSTR in both directions. Each read builds a new managed
        /// string, so comparing two results by reference never shows them equal.
        /// </summary>
        extern string IChemDualRealtimePlot.HelpFile
        {
            // The marshaler converts the BSTR the control returns into a managed string and frees
            // it. A null BSTR comes back as null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The assigned string is copied into a BSTR for the call, and a null string is sent as
            // a null BSTR.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// E_VIEW_STYLE crosses as its underlying integer, so any value cast to the enum is
        /// accepted here and only the control can reject it.
        /// </summary>
        extern E_VIEW_STYLE IChemDualRealtimePlot.ViewStyle
        {
            // The integer the control returns is turned into E_VIEW_STYLE without a check, so it
            // may be a value no member names.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The assigned enum is sent by value as its integer. As with the other setters,
            // failure surfaces as an exception on this call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
    }
}
