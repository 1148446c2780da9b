/*
 * Exposes a COM spectrum-plot control to managed code as an imported coclass. Every member is an
 * extern stub marked InternalCall, so each call goes to the COM object and no method body runs in
 * C#. The class implements several plot interfaces at once, covering stream lookup, data loading,
 * help settings, toolbar buttons, view configuration, scaling, zoom and annotation queries. Most
 * data, selection and removal methods take the same device id and stream id pair, which is how a
 * caller names one plotted stream. Arrays and settings cross as VARIANTs, and parameters marked In
 * and Out are copied both ways, so the caller's variables can hold new values after the call.
 */
namespace evvaNia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using RTCSpecificationsLib;
    using stdole;

    /// <summary>
    /// ClassInterfaceType.None gives the class no automatic class interface, so late-bound clients
    /// reach members only through the listed interfaces. Because the class is ComImport with a
    /// Guid, creating it with new activates the COM class registered under that identifier. The
    /// ComSourceInterfaces string is a null-separated list of event interface names ended by a
    /// second null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2B80321D-40B3-4C7A-8CFE-5E2771A57141")]
    [TypeLibType(TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("evvaNia.__SpectrumPlot\x0\x0")]
    [ComImport]
    public class SpectrumPlotClass : _SpectrumPlot, SpectrumPlot, __SpectrumPlot_Event, IRTCDynamicToolbarButton, SpectrumControl.IChemSpectrumPlotContainer, SpectrumControl.IChemSpectrumPlot, SpectrumControl.IChemSpectrumPlotConfig, SpectrumControl.IChemSpectrumPlotCustom {
        
        /// <summary>
        /// DispId attributes fix the dispatch identifiers that IDispatch callers use for these
        /// members. Members further down carry no DispId attribute in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030053)]
        public virtual extern void NotifyEnableSpectrumPlot();
        
        /// <summary>
        /// The stream key travels as a BSTR by reference in both directions, so the caller's string
        /// may be replaced when the call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030054)]
        public virtual extern CSpectrumStream GetSpectrumStream([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szStreamKey);
        
        /// <summary>
        /// Looks up the same kind of stream by device and stream id instead of by key. The stream
        /// id here is an int, while the other methods in this class take it as a short, so callers
        /// convert between the two.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030055)]
        public virtual extern CSpectrumStream GetSpectrumStream1([In] int lDeviceId, [In] int sStreamId);
        
        /// <summary>
        /// The window handle comes back as a plain int rather than an IntPtr, so it has to be
        /// wrapped before use with Win32 calls that expect a handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030057)]
        public virtual extern int GetHWnd();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030058)]
        public virtual extern int GetHWndContainer();
        
        /// <summary>
        /// This overload takes a peak list and a raw point count, while the overload further down
        /// takes filter, ion and polarity arguments instead. X, Y and notes are each marshalled as
        /// a VARIANT that holds an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030067)]
        public virtual extern void AddSpectrumXYData([In] int lDeviceId, [In] short sStreamId, [In, MarshalAs(UnmanagedType.Struct)] object DataXArray, [In, MarshalAs(UnmanagedType.Struct)] object DataYArray, [In, MarshalAs(UnmanagedType.Struct)] object NotesArray, [In, MarshalAs(UnmanagedType.Interface)] IRTCPeakList pPeakList, [In] int NumRawDataPoints);
        
        /// <summary>
        /// Takes exactly the same argument shape as the first AddSpectrumXYData overload, so data
        /// prepared for one call can be passed to the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030068)]
        public virtual extern void SetFrozenData([In] int lDeviceId, [In] short sStreamId, [In, MarshalAs(UnmanagedType.Struct)] object DataXArray, [In, MarshalAs(UnmanagedType.Struct)] object DataYArray, [In, MarshalAs(UnmanagedType.Struct)] object NotesArray, [In, MarshalAs(UnmanagedType.Interface)] IRTCPeakList pPeakList, [In] int NumRawDataPoints);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030069)]
        public virtual extern void EnableHelpForControl();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006a)]
        public virtual extern void DisableHelpForControl();
        
        /// <summary>
        /// Returns a bool for the X range passed in as a low and a high bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006c)]
        public virtual extern bool WindowValuesWithinWindowSelection([In] double dblXLow, [In] double dblXHigh);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006d)]
        public virtual extern void UpdateFilterSelection([In] int lDeviceId);

        /// <summary>
        /// The result is a SAFEARRAY of SRTCPaneDynToolbarButton records. Both the bitmap path and
        /// the button count are passed by reference in both directions, so the control can change
        /// either one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(SRTCPaneDynToolbarButton))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Array AddDynToolbarButton([In, Out, MarshalAs(UnmanagedType.BStr)] ref string bstrBMPFilePath, [In, Out] ref int nNumButton);

        
        /// <summary>
        /// The button record is passed by reference in both directions, so its fields may hold new
        /// values after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectPaneDynButton([In, Out] ref SRTCPaneDynToolbarButton sButtonInfo);

        
        /// <summary>
        /// The argument is marshalled as IDispatch, so whatever object is passed must expose that
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectToSignalBuffer([In, MarshalAs(UnmanagedType.IDispatch)] object pIDispSBS);
        
        /// <summary>
        /// This public Disconnect is the one a SpectrumPlotClass reference calls. The explicit one
        /// further down is reached only through an IChemSpectrumPlot reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Disconnect();
        
        /// <summary>
        /// Property accessors such as this are written as plain get_ and set_ methods marked
        /// SpecialName rather than as a C# property.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_HelpFile();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_HelpFile([In, MarshalAs(UnmanagedType.BStr)] string pbstrFilePath);
        
        /// <summary>
        /// HelpID and PropertyTabHelpID are separate integer values, each with its own getter and
        /// setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern int get_HelpID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_HelpID([In] int plHelpId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern int get_PropertyTabHelpID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PropertyTabHelpID([In] int plHelpId);
        
        /// <summary>
        /// Omitting dblXLow or dblXHigh passes -1 for it. The X-axis mode goes both ways, so the
        /// caller's enum variable may change on return. The explicit IChemSpectrumPlotCustom
        /// version further down has the same signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ZoomPeak([In] int lDeviceId, [In] short sStreamId, [In] double dblXVal, [In, Out] [ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")] ref ERTC_XAXIS_MODE pEMode, [In] double dblXLow = -1d, [In] double dblXHigh = -1d);
        
        /// <summary>
        /// The printer device context is passed as an int. Both annotation VARIANTs are passed by
        /// reference in both directions, so they carry results back to the caller. Omitting the
        /// extents passes 600 by 400.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetReportInfo([In] int lPrinterDC, [In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayMetafile, [In, MarshalAs(UnmanagedType.BStr)] string bstrPrinterMetafile, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarWindowAnns, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarSpectrumAnns, [In] int lXExt = 600, [In] int lYExt = 400);

        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDefaultSpectrumType([In, ComAliasName("RTCSpecificationsLib.ERTC_SPECTRUM_TYPE")] ERTC_SPECTRUM_TYPE eSpectrumType, [In, ComAliasName("RTCSpecificationsLib.ERTC_STREAM_DATA_TYPE")] ERTC_STREAM_DATA_TYPE eStreamDataType);
        
        /// <summary>
        /// Sets the view item and view mode for a single spectrum type. SetInitialViewItem below
        /// takes a view mode of the same enum type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSingleSpectrumViewStyle([In, ComAliasName("RTCSpecificationsLib.ERTC_SPECTRUM_TYPE")] ERTC_SPECTRUM_TYPE eSpectrumType, [In] SpectrumControl.VIEW_ITEM eViewType, [In] SpectrumControl.VIEW_MODE eViewMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInitialViewItem([In] SpectrumControl.INITIAL_VIEW_ITEM eInitialViewItem, [In] SpectrumControl.VIEW_MODE eViewMode);
        
        /// <summary>
        /// The user configuration is read and written as an opaque VARIANT through the get and set
        /// pair.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern object get_UserConfiguration();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_UserConfiguration([In, MarshalAs(UnmanagedType.Struct)] object pvarUserConfiguration);
        
        /// <summary>
        /// The filter selection is stored per device id and passed as a VARIANT.
        /// UpdateFilterSelection above takes only the device id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFilterSelection([In] int lDeviceId, [In, MarshalAs(UnmanagedType.Struct)] object varFilterSelection);
        
        /// <summary>
        /// EnablePlot is an extern property whose two accessors are each marked InternalCall,
        /// rather than a pair of get_ and set_ methods.
        /// </summary>
        public virtual extern bool EnablePlot
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Omitting either bound passes -1 for it, the same default ZoomPeak uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetWindowSelection([In] double dblXLow = -1d, [In] double dblXHigh = -1d);
        
        /// <summary>
        /// DefaultXAxisMode is its own property, separate from the GetXAxisMode and SetXAxisMode
        /// methods further down.
        /// </summary>
        [ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")]
        public virtual extern ERTC_XAXIS_MODE DefaultXAxisMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The device id given here is the lDeviceId that the stream, filter, axis and data methods
        /// take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSpectrumDevice([In, MarshalAs(UnmanagedType.BStr)] string bstrDeviceName, [In] short sModuleNumber, [In] int lDeviceId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSpectrumDevice([In] int lDeviceId);
        
        /// <summary>
        /// The filter types for one device are passed as a single VARIANT array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSpectrumFilterTypes([In] int lDeviceId, [In, MarshalAs(UnmanagedType.Struct)] object varFilterTypeArray);
        
        /// <summary>
        /// The X-axis mode is an enum, while the X and Y settings cross as opaque VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDeviceAxisData([In] int lDeviceId, [In, ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")] ERTC_XAXIS_MODE eXAxisMode, [In, MarshalAs(UnmanagedType.Struct)] object varXAxisSettings, [In, MarshalAs(UnmanagedType.Struct)] object varYAxisSettings);
        
        /// <summary>
        /// Registers a stream under a device id and stream id pair, along with its spectrum type,
        /// data type, title and plotting style.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSpectrumStream([In] int lDeviceId, [In] short sStreamId, [In, ComAliasName("RTCSpecificationsLib.ERTC_SPECTRUM_TYPE")] ERTC_SPECTRUM_TYPE eSpectrumType, [In, ComAliasName("RTCSpecificationsLib.ERTC_STREAM_DATA_TYPE")] ERTC_STREAM_DATA_TYPE eStreamDataType, [In, MarshalAs(UnmanagedType.BStr)] string bstrStreamTitle, [In, ComAliasName("RTCSpecificationsLib.ERTC_PLOTTING_STYLE")] ERTC_PLOTTING_STYLE ePlottingStyle);
        
        /// <summary>
        /// RemoveSpectrumStream and ClearStreamData, just below, take the same id pair. One removes
        /// the stream and the other clears its data.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSpectrumStream([In] int lDeviceId, [In] short sStreamId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearStreamData([In] int lDeviceId, [In] short sStreamId);
        
        /// <summary>
        /// This overload adds filter, ion-of-interest and miscellaneous VARIANTs plus a polarity
        /// enum, and it has no raw point count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSpectrumXYData([In] int lDeviceId, [In] short sStreamId, [In, MarshalAs(UnmanagedType.Struct)] object varDataXArray, [In, MarshalAs(UnmanagedType.Struct)] object varDataYArray, [In, MarshalAs(UnmanagedType.Struct)] object varNotesArray, [In, MarshalAs(UnmanagedType.Struct)] object varFilterArray, [In, MarshalAs(UnmanagedType.Struct)] object varIonOfInterestArray, [In, MarshalAs(UnmanagedType.Interface)] IRTCPeakList pRTCPeakList, [In, ComAliasName("RTCSpecificationsLib.ERTC_STREAM_DATA_POLARITY")] ERTC_STREAM_DATA_POLARITY eStreamDataPolarity, [In, MarshalAs(UnmanagedType.Struct)] object varMiscParam);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSpectrumStreamOperations([In] int lDeviceId, [In] short sStreamId, [In, MarshalAs(UnmanagedType.Struct)] object varOperations);
        
        /// <summary>
        /// Takes two calculator objects, one for the positive direction and one for the negative,
        /// for the same stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMassTimeCoefficients([In] int lDeviceId, [In] short sStreamId, [In, MarshalAs(UnmanagedType.Interface)] RTCMTCalc pIRTCMTCalcPos, [In, MarshalAs(UnmanagedType.Interface)] RTCMTCalc pIRTCMTCalcNeg);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GiveSignOfLife();
        
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IChemSpectrumPlot reference and not through a SpectrumPlotClass reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void SpectrumControl.IChemSpectrumPlot.Disconnect();
        
        /// <summary>
        /// OLE_COLOR is carried as a uint, and set_BackColor takes the same type.
        /// </summary>
        [return: ComAliasName("stdole.OLE_COLOR")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern uint get_BackColor();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_BackColor([In, ComAliasName("stdole.OLE_COLOR")] uint pVal);
        
        /// <summary>
        /// AnnSize and NotesSize are short values, each with its own getter and setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern short get_AnnSize();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_AnnSize([In] short psAnnSize);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern short get_NotesSize();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_NotesSize([In] short psNotesSize);
        
        /// <summary>
        /// The font is read and written as a BSTR string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_Font();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_Font([In, MarshalAs(UnmanagedType.BStr)] string pbstrFont);
        
        public virtual extern int DecimalPrecision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// All four bounds go both ways, so the caller's variables hold the control's scale after
        /// the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetUserScale([In, Out] ref double pdblXMin, [In, Out] ref double pdblXMax, [In, Out] ref double pdblYMin, [In, Out] ref double pdblYMax);

        /// <summary>
        /// Each bound passes -1 when it is omitted, so calling it with no arguments sends -1 for
        /// all four.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetUserScale([In] double dblXMin = -1d, [In] double dblXMax = -1d, [In] double dblYMin = -1d, [In] double dblYMax = -1d);

        [return: ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ERTC_XAXIS_MODE GetXAxisMode();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetXAxisMode([In, ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")] ERTC_XAXIS_MODE eXAxisMode);
        
        /// <summary>
        /// This is reached only through an IChemSpectrumPlotCustom reference. It has the same
        /// parameters and -1 defaults as the public ZoomPeak above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void SpectrumControl.IChemSpectrumPlotCustom.ZoomPeak([In] int lDeviceId, [In] short sStreamId, [In] double dblXVal, [In, Out] [ComAliasName("RTCSpecificationsLib.ERTC_XAXIS_MODE")] ref ERTC_XAXIS_MODE pEMode, [In] double dblXLow = -1d, [In] double dblXHigh = -1d);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ZoomOut();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableUserInteraction([In] bool bEnable);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectSpectrum([In] int lDeviceId, [In] short sStreamId);
        
        /// <summary>
        /// FreezeSpectrum and UnfreezeSpectrum take no arguments, unlike SetFrozenData, which
        /// passes in the data itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FreezeSpectrum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnfreezeSpectrum();
        
        /// <summary>
        /// The four values are written back through references to the caller's variables: device
        /// id, stream id, spectrum type and stream data type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetActiveSpectrumInfo([In, Out] ref int plDeviceId, [In, Out] ref short psStreamId, [In, Out] [ComAliasName("RTCSpecificationsLib.ERTC_SPECTRUM_TYPE")] ref ERTC_SPECTRUM_TYPE pESpectrumType, [In, Out] [ComAliasName("RTCSpecificationsLib.ERTC_STREAM_DATA_TYPE")] ref ERTC_STREAM_DATA_TYPE pESpectrumSubType);
        
        /// <summary>
        /// The peak attribute struct is passed by reference in both directions and may be filled on
        /// return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetExtPeakAnnotation([In, Out] ref RTC_PFSPeakAttributes psExtPeakAnnotation);
        
        /// <summary>
        /// SetAutoScaleX and SetAutoScaleY each work on one axis, while SetUserScale sets bounds on
        /// both axes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetAutoScaleX();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetAutoScaleY();
        
        /// <summary>
        /// Takes one annotation kind together with a bool that either shows or hides it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowExtPeakAnnotations([In] SpectrumControl.EExtPeakAnn eExtPeakAnnParam, [In] bool bShow);
        
        /// <summary>
        /// The attribute struct is passed by reference in both directions, so the caller receives
        /// the filled fields in its own variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSpectrumAnnotations([In, Out] ref SpectrumControl.SSpectrumAttributes psSpecAttributes);
    }
}
