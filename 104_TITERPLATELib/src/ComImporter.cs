/*
 * Exposes a COM class to managed code: `new TiterPlateControlClass()` makes the runtime create the
 * COM object registered under the Guid, and every member is an extern that the runtime forwards to
 * that object, so no state lives on the managed side. Wells are addressed by int vid and result
 * entries by int uid. Single targets go as int and groups as VARIANT-marshalled object values.
 * Queries hand results back through ref parameters rather than return values, and layout and
 * colours are read and written through properties. The delegates at the end give handler
 * signatures that match the control's outgoing event interface method for method.
 */
namespace TITERPLATELib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport on a class means construction is done by the COM runtime for the CLSID in Guid,
    /// not by managed code. ClassInterfaceType.None adds no class interface of its own, so callers
    /// reach the object through the interfaces listed or through these members. ComSourceInterfaces
    /// names the outgoing event interface as a null-separated list ended by a double null, and
    /// FCanCreate marks the coclass as creatable.
    /// </summary>
    [ComImport()]
    [ComSourceInterfaces("TITERPLATELib._ITiterPlateControlEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("C41CD952-C921-11D5-BD42-0090278FB3CE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TiterPlateControlClass : ITiterPlateControl, TiterPlateControl, _ITiterPlateControlEvents_Event {
        /// <summary>
        /// Like every member here, the body is extern with InternalCall, so the runtime routes the
        /// call through COM to the native object. PreserveSig is not set, so a failing HRESULT
        /// surfaces as a COMException. The method takes no arguments, and which settings it
        /// restores is decided inside the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void resetSettings();
        
        /// <summary>
        /// This opens a family (DispIds 2–8) whose members differ only in how targets are given:
        /// none, one int vid, one int uid, a VARIANT of vids, a VARIANT of uids, a vid and uid
        /// pair, or a vid with a VARIANT of uids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void clearAllResultInfos();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void clearResultInfo([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void clearResultInfoForUID([In] int uid);
        
        /// <summary>
        /// MarshalAs(UnmanagedType.Struct) sends the object as a VARIANT, so the native side
        /// receives whatever the caller boxes. For example, an int[] arrives as a SAFEARRAY of
        /// VT_I4 inside the VARIANT, while a lone int arrives as VT_I4. Which shapes the control
        /// accepts is decided natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void clearResultInfos([In, MarshalAs(UnmanagedType.Struct)] object vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void clearResultInfoForUIDs([In, MarshalAs(UnmanagedType.Struct)] object uid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void clearResultInfoOfWellWithUID([In] int vid, [In] int uid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void clearResultInfoOfWellForUIDs([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uid);
        
        /// <summary>
        /// Counterpart of the result family for well data (DispIds 9–11): all wells, one vid, or a
        /// VARIANT of vids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void clearAllWellInfos();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void clearWellInfo([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void clearWellInfos([In, MarshalAs(UnmanagedType.Struct)] object VIDS);
        
        /// <summary>
        /// The selection-clearing family (DispIds 12–16) mirrors the target forms of the result
        /// family. The set family at DispIds 18–22 matches it one for one, so each clear call has a
        /// set call with the same parameter shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void clearSelectionOfWell([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void clearSelectionOfResultInfo([In] int uid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void clearSelectionOfWells([In, MarshalAs(UnmanagedType.Struct)] object VIDS);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void clearSelectionForResultInfos([In, MarshalAs(UnmanagedType.Struct)] object uids);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void clearSelectionOfWellForResultInfos([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uids);
        
        /// <summary>
        /// Takes no targets. Compare clearSelection (DispId 129), which is likewise argument-free.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void selectAll();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void setSelectionOfWell([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern void setSelectionOfResultInfo([In] int uid);
        
        /// <summary>
        /// The object parameter is a VARIANT, even though it is named vid like the single-int
        /// overload above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void setSelectionOfWells([In, MarshalAs(UnmanagedType.Struct)] object vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void setSelectionOfResultInfos([In, MarshalAs(UnmanagedType.Struct)] object uid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void setSelectionOfWellForResultInfos([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uid);

        /// <summary>
        /// Result data is attached per vid and passed as a VARIANT, so its internal layout is
        /// whatever the native side expects. getResultInfoCount and getResultInfos read results per
        /// vid, and getUID returns uids for a vid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void addResultInfo([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object ResultInfos);

        /// <summary>
        /// Well data goes in as a VARIANT here and comes back as a VARIANT through getWellInfo
        /// (DispId 43).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void setWellInfo([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object wellInfo);

        /// <summary>
        /// The label comes back through a ref BStr marked In and Out. The caller's string is sent
        /// to the control and replaced by the control's value on return, so C# requires the
        /// variable to be assigned before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void getWellShortLabel([In] int vid, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void setWellShortLabel([In] int vid, [In, MarshalAs(UnmanagedType.BStr)] string newVal);
        
        /// <summary>
        /// Well and result colours travel here as signed int, while the colour properties below use
        /// uint OLE_COLOR. Converting between them is a bit reinterpretation, so use unchecked
        /// casts: for example, unchecked((int)0x80000000u) gives -2147483648, while 0x0000FF stays
        /// 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void getSurfaceColorOfWell([In] int vid, [In, Out] ref int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void setSurfaceColorOfWell([In] int vid, [In] int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern void getResultInfoColor([In] int uid, [In, Out] ref int color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void setResultInfoColor([In] int uid, [In] int color);
        
        /// <summary>
        /// Fills two outputs in one call. The zoom level uses the same int type as the zoomLevel
        /// argument of the OnZoomLevelChanged event, so a handler's value can be compared directly
        /// with what this getter returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern void getZoomQuadrant([In, Out] ref int quadrant, [In, Out] ref int zoomLevel);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern void setZoomQuadrant([In] int quadrant, [In] int zoomLevel);
        
        /// <summary>
        /// The percentage is exchanged as an int through the get/set pair; no range is enforced on
        /// the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void getWellPercentArea([In, Out] ref int percentage);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern void setWellPercentArea([In] int percentage);
        
        /// <summary>
        /// Maps a uid to exactly one int vid, while getUID (DispId 36) goes the other way and
        /// returns a VARIANT, so one vid can yield several uids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern void getVID([In] int uid, [In, Out] ref int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern void getUID([In] int vid, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object uids);
        
        /// <summary>
        /// Returns through a ref VARIANT whose contents are chosen natively. Check the runtime
        /// type, for example with `is int[]`, before casting the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern void getSelectedResultInfosOfWell([In] int vid, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object uids);
        
        /// <summary>
        /// getSelection returns uids, while getSelectionByVID (DispId 46) and getSelectionByStrings
        /// (DispId 116) give the same selection in other forms. All three refill the caller's
        /// object variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern void getSelection([In, Out, MarshalAs(UnmanagedType.Struct)] ref object uids);
        
        /// <summary>
        /// Per-well flags are exchanged as int through get/set pairs keyed by vid. The plate-wide
        /// BlinkFlag property (DispId 78) is a separate member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern void getBlinkFlagOfWell([In] int vid, [In, Out] ref int pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern void setBlinkFlagOfWell([In] int vid, [In] int newVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        public virtual extern void getSelectFlagOfWell([In] int vid, [In, Out] ref int pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern void setSelectFlagOfWell([In] int vid, [In] int newVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern void getWellInfo([In] int vid, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object wellInfo);
        
        /// <summary>
        /// The count and getResultInfos (DispId 45) are both keyed by vid. The count is an int
        /// output, and the data is a VARIANT output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern void getResultInfoCount([In] int vid, [In, Out] ref int pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern void getResultInfos([In] int vid, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object resultInfoData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        public virtual extern void getSelectionByVID([In, Out, MarshalAs(UnmanagedType.Struct)] ref object VIDS);
        
        /// <summary>
        /// A no-argument method, separate from the Navigator property at DispId 79.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern void showNavigator();
        
        /// <summary>
        /// Write-only: no getter exists for this flag or for the read-only mode below, so the
        /// caller must track the last value it set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        public virtual extern void setRedrawFlag([In] int newVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        public virtual extern void setReadOnlyMode([In] int newVal);

        /// <summary>
        /// The check family (DispIds 50–56) mirrors the selection API: groups of uids as a VARIANT,
        /// single wells by vid, a VARIANT query, and plate-wide checkAll and unCheckAll.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void setCheckOfResultInfos([In, MarshalAs(UnmanagedType.Struct)] object uid);
        
        /// <summary>
        /// Unlike its neighbours, this parameter carries no [In] attribute. For a by-value
        /// parameter the marshaller passes it in only either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void clearCheckOfResultInfos([MarshalAs(UnmanagedType.Struct)] object uids);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern void setCheckedOfWell([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern void clearCheckedOfWell([In] int vid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern void getChecked([In, Out, MarshalAs(UnmanagedType.Struct)] ref object uids);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void checkAll();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void unCheckAll();

        /// <summary>
        /// Each property pairs an InternalCall getter and setter under one DispId. Short-typed
        /// properties hold small codes whose meanings are defined natively, and a setter whose
        /// value the control rejects with a failing HRESULT throws COMException.
        /// </summary>
        [DispId(57)]
        public virtual extern short PlateSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(58)]
        public virtual extern short MasterPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(59)]
        public virtual extern short SelectionPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// OLE_COLOR is carried as uint, with RGB packed as 0x00BBGGRR. Pure red is 0x000000FF and
        /// pure blue is 0x00FF0000. System.Drawing.ColorTranslator.ToOle gives an int that can be
        /// cast unchecked to uint for these setters.
        /// </summary>
        [DispId(60), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint ControlBackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(61), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint TooltipBackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(62), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint TooltipTextColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(63), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint FocusColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(64), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint SelectionColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(65), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint LineColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(66), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint DefaultSurfaceColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(67), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint DefaultWellColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(68), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint DefaultFrameColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(69), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint PlateColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(70), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint LabelColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(71), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint WellFrameColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(72), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint MasterColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// These switches are typed int rather than short, so pass them as int, not as C# bool.
        /// </summary>
        [DispId(73)]
        public virtual extern int ToolTip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(74)]
        public virtual extern int SampleInfo { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(75)]
        public virtual extern short WellShape { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(76)]
        public virtual extern short MinWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(77)]
        public virtual extern short MinHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(78)]
        public virtual extern int BlinkFlag { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(79)]
        public virtual extern int Navigator { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(80)]
        public virtual extern int WellTooltipCoordinates { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(81)]
        public virtual extern int WellTooltipLongLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(82)]
        public virtual extern int WellTooltipResultColorLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(83)]
        public virtual extern int WellTooltipResultColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(84)]
        public virtual extern int WellTooltipComment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(85)]
        public virtual extern int WellToolTipSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(86)]
        public virtual extern int SurfaceTooltipCoordinates { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(87)]
        public virtual extern int SurfaceTooltipColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(88)]
        public virtual extern int SurfaceTooltipColorLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Typed short, unlike the int vid parameters used by the methods, so values assigned here
        /// must fit in −32768..32767.
        /// </summary>
        [DispId(89)]
        public virtual extern short MasterWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(90)]
        public virtual extern short FocusWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(91)]
        public virtual extern int SurfaceTooltip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(92)]
        public virtual extern int WellTooltip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(93)]
        public virtual extern int WellColorVisibility { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(94)]
        public virtual extern int SurfaceColorVisibility { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(95)]
        public virtual extern short LabelingScheme { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(96)]
        public virtual extern short CutOutEdge { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(97)]
        public virtual extern short Orientation { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(98)]
        public virtual extern int WellTooltipChecked { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(99)]
        public virtual extern int ContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(100), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint TooltipSelectionHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(101), ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint BlinkColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Marshalled as a COM interface pointer of type stdole.IFontDisp, so a managed caller
        /// needs a COM font object, not a System.Drawing.Font, for the setter.
        /// </summary>
        [DispId(102), ComAliasName("stdole.IFontDisp")]
        public virtual extern stdole.IFontDisp LabelFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(103), ComAliasName("stdole.IFontDisp")]
        public virtual extern stdole.IFontDisp SampleInfoFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(104), ComAliasName("stdole.IFontDisp")]
        public virtual extern stdole.IFontDisp ToolTipFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Shares DispId 102 with the LabelFont property, so both reach the same dispatch member.
        /// SpecialName marks it as a property accessor rather than an ordinary method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(102)]
        public virtual extern void let_LabelFont([In, MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(103)]
        public virtual extern void let_SampleInfoFont([In, MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(104)]
        public virtual extern void let_ToolTipFont([In, MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);
        
        /// <summary>
        /// Write-only: the font size has no getter here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(105)]
        public virtual extern void setLabelFontSize([In] int newVal);

        [DispId(106)]
        public virtual extern short PlateMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(107)]
        public virtual extern short SipperType { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(108)]
        public virtual extern int AllowDuplicatesInSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(109)]
        public virtual extern short RowRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(110)]
        public virtual extern short ColumnRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(111)]
        public virtual extern int RowLabelVisiblity { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(112)]
        public virtual extern int ColumnLabelVisiblity { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Rows and columns are set as separate short properties, independent of PlateSize at
        /// DispId 57.
        /// </summary>
        [DispId(113)]
        public virtual extern short NumberOfRows { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(114)]
        public virtual extern short NumberOfColumns { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(115)]
        public virtual extern short LabelOrigin { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Fills the caller's object with a VARIANT of selection strings. Its element type is
        /// chosen natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(116)]
        public virtual extern void getSelectionByStrings([In, Out, MarshalAs(UnmanagedType.Struct)] ref object STRING);

        [DispId(117)]
        public virtual extern short XLabelIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(118)]
        public virtual extern short YLabelIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(119)]
        public virtual extern short XStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(120)]
        public virtual extern short YStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A BStr property: strings are converted to and from BSTR on each get and set.
        /// </summary>
        [DispId(121)]
        public virtual extern string LabelPrefixString { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(122)]
        public virtual extern int XAxisPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(123)]
        public virtual extern int YAxisPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(124)]
        public virtual extern short SelectionReturnPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Works as a pair with getVIDfromDisplayString: one turns a vid into a BStr, the other
        /// turns a string back into an int vid through a ref output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(125)]
        public virtual extern void getDisplayStringForVID([In] int vid, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(126)]
        public virtual extern void getVIDfromDisplayString([In, MarshalAs(UnmanagedType.BStr)] string displayString, [In, Out] ref int pVal);

        [DispId(127)]
        public virtual extern short InterLeavePercentage { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(128)]
        public virtual extern short InterLeaveDirection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Takes no targets, unlike the clearSelectionOf… calls above, which need a vid, a uid or a
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(129)]
        public virtual extern void clearSelection();

        [DispId(130)]
        public virtual extern int viewSurfaceAreaOfWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(131)]
        public virtual extern short SampleRowNumberOffset { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(132)]
        public virtual extern short OptimzationPercentage { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(133)]
        public virtual extern int BorderAroundFrameLessView { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(134)]
        public virtual extern int ViewSampleRowNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Stores one int for a given index, and getTagValueOfWell reads it back for the same
        /// index. The parameter is named index, not vid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(135)]
        public virtual extern void setTagValueOfWell([In] int index, [In] int pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(136)]
        public virtual extern void getTagValueOfWell([In] int index, [In, Out] ref int pVal);

        [DispId(137)]
        public virtual extern short HorizontalAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(138)]
        public virtual extern short VerticalAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(139)]
        public virtual extern short SelectionDrawMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(140)]
        public virtual extern int EnableSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(141)]
        public virtual extern int Stretched { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Another BStr property, marshalled the same way as LabelPrefixString.
        /// </summary>
        [DispId(142)]
        public virtual extern string PlateLabel { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Takes the x and y directions as two separate ints in one call, with no matching getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(143)]
        public virtual extern void setSelectionXYDirection([In] int lXDirection, [In] int lYDirection);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM type information. Each one mirrors a
    /// method of _ITiterPlateControlEvents with the same parameter types, so a handler matching it
    /// gets exactly the arguments the control passes.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnZoomLevelChangedEventHandler([In] int zoomLevel);
    
    /// <summary>
    /// The uid argument arrives as a VARIANT-marshalled object, so check its runtime type in the
    /// handler before using it.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnSelectionChangedEventHandler([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uid);
    
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnSelectionChangedVoidEventHandler();
    
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnSelectionStartEventHandler([In] int vid);
    
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnSelectionStopEventHandler([In] int vid, [In, MarshalAs(UnmanagedType.Struct)] object uids);
    
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnSelectionStopVoidEventHandler();
    
    /// <summary>
    /// Receives the menu and window handles as plain int values. Convert them with new IntPtr(...)
    /// before passing them to Win32 APIs.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITiterPlateControlEvents_OnShowPopupMenuEventHandler([In] int vid, [In] int x, [In] int y, [In] int hRootMenu, [In] int hwnd);
}
