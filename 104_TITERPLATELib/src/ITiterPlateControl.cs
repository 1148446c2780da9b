/*
 * Declares the managed view of a COM plate control so that .NET code can drive it through a
 * runtime callable wrapper. A COM object cast to ITiterPlateControl is reached by QueryInterface
 * on the Guid, and every member is an InternalCall with no managed body. The members fall into
 * scoped clear, select and check operations keyed by int vid or uid, given singly or as a VARIANT.
 * Per-well and per-uid getters follow, which return through ref parameters, then a long run of
 * properties and a few write-only setters. No state lives on the managed side, so every value read
 * back comes from the control.
 */
namespace TITERPLATELib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interop-type für ITiterPlateControl
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(((short)(4160)))]
    [System.Runtime.InteropServices.Guid("C41CD951-C921-11D5-BD42-0090278FB3CE")]
    [System.Runtime.InteropServices.ComImport()]
    public interface ITiterPlateControl
    {
        
        /// <summary>
        /// Members bind by DispId as well as by vtable order, so each DispId and the member order
        /// must match the control's type library. Renumbering a member or moving it makes calls
        /// reach a different method of the control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void resetSettings();

        /// <summary>
        /// Takes no argument, so no vid or uid narrows it. The variants that follow clear by vid,
        /// by uid, by sets of either, or by one vid together with uids.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearAllResultInfos();

        /// <summary>
        /// The vid crosses as a by-value int marked In only, so nothing comes back. To clear
        /// several vids in one call, use clearResultInfos with a VARIANT instead of looping here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfo([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// Both vid and uid are plain int, so the compiler cannot tell them apart. A vid passed
        /// here is sent unchanged as a uid, and the mix-up shows only in how the control responds.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfoForUID([System.Runtime.InteropServices.In()] int uid);

        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT. A managed array of ints crosses
        /// as a SAFEARRAY inside it, and a boxed single int as a scalar VARIANT. Whatever shape the
        /// control accepts is decided on its side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfos([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vid);

        /// <summary>
        /// A null reference crosses as an empty VARIANT, while a zero-length int[] crosses as an
        /// empty SAFEARRAY. These are two distinct inputs to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfoForUIDs([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uid);

        /// <summary>
        /// Clears only the pairing of this vid with this uid, not the other result infos of the
        /// well.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfoOfWellWithUID([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] int uid);

        /// <summary>
        /// Mixes the two shapes: the vid is a scalar int while the uids share one VARIANT. Clearing
        /// uids across several wells therefore takes one call per vid.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearResultInfoOfWellForUIDs([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uid);

        /// <summary>
        /// Has its own DispId and no argument. Nothing in this interface combines it with
        /// clearAllResultInfos, so clearing both kinds takes two calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearAllWellInfos();

        /// <summary>
        /// Single-vid form of clearWellInfos. The scalar int avoids building a VARIANT when only
        /// one vid is affected.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearWellInfo([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// The parameter is named VIDS here but vid in clearResultInfos and setSelectionOfWells, so
        /// C# named arguments must use each member's own spelling.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearWellInfos([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object VIDS);

        /// <summary>
        /// The vid-keyed counterpart of clearSelectionOfResultInfo. Swapping the two still compiles
        /// because both take int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelectionOfWell([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// Keyed by uid. Its set-side mirror is setSelectionOfResultInfo at DispId 19.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelectionOfResultInfo([System.Runtime.InteropServices.In()] int uid);

        /// <summary>
        /// The object that getSelectionByVID fills can be passed straight in, since both sides are
        /// VARIANTs. Whether its contents suit this member is decided by the control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelectionOfWells([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object VIDS);

        /// <summary>
        /// Named ForResultInfos rather than OfResultInfos, unlike its set-side mirror
        /// setSelectionOfResultInfos, so callers must use the spelling shown.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelectionForResultInfos([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uids);

        /// <summary>
        /// Combines a scalar vid with a uid VARIANT. Its mirror setSelectionOfWellForResultInfos
        /// names the second parameter uid rather than uids.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelectionOfWellForResultInfos([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uids);

        /// <summary>
        /// The no-argument select counterpart of clearSelection, which sits much further down at
        /// DispId 129.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void selectAll();

        /// <summary>
        /// Takes only the vid and no value. setSelectFlagOfWell further down takes the vid plus an
        /// explicit int, so the two differ in shape.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionOfWell([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// Single-uid form. For several uids, setSelectionOfResultInfos crosses the COM boundary
        /// once for the whole set instead of once per uid.
        /// </summary>
        [System.Runtime.InteropServices.DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionOfResultInfo([System.Runtime.InteropServices.In()] int uid);

        /// <summary>
        /// The parameter name is singular but the VARIANT holds a set. A selection object saved
        /// from getSelectionByVID has the same marshalling kind and can be passed back here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionOfWells([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vid);

        /// <summary>
        /// Same naming pattern as setSelectionOfWells: the parameter is called uid, but the VARIANT
        /// carries the whole set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionOfResultInfos([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uid);

        /// <summary>
        /// The types guard the argument order: an object cannot go into the int vid slot without a
        /// cast. Any int, however, can be boxed into the second slot without complaint.
        /// </summary>
        [System.Runtime.InteropServices.DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionOfWellForResultInfos([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uid);

        /// <summary>
        /// Adds one or more result infos to the well given by vid. They are packed in a single
        /// VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void addResultInfo([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ResultInfos);

        /// <summary>
        /// The well info is passed as a VARIANT. getWellInfo returns it in the same form.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setWellInfo([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object wellInfo);

        /// <summary>
        /// The string is an [In][Out] ref BSTR. Whatever the caller passes in is marshalled to the
        /// control too, and the result replaces the caller's variable.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getWellShortLabel([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pVal);

        /// <summary>
        /// An input-only BSTR, so a null string reaches the control as a null BSTR. Nothing is
        /// returned through this parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setWellShortLabel([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

        /// <summary>
        /// The colour travels as a plain int through an [In][Out] ref, so the caller's variable is
        /// overwritten with the control's value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSurfaceColorOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int color);

        /// <summary>
        /// Takes the colour as a signed int, while the plate-wide colour properties use uint with
        /// the OLE_COLOR alias. Moving a value between them needs a cast; for example,
        /// unchecked((int)0x80000005u) is -2147483643.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSurfaceColorOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] int color);

        /// <summary>
        /// Reads by uid through a ref int. C# requires the variable to be assigned before a ref
        /// call, so initialise it (for example to 0) even though the result overwrites it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getResultInfoColor([System.Runtime.InteropServices.In()] int uid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int color);

        /// <summary>
        /// The uid-keyed colour setter. It uses the same signed-int colour form as
        /// setSurfaceColorOfWell, not the uint of the colour properties.
        /// </summary>
        [System.Runtime.InteropServices.DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setResultInfoColor([System.Runtime.InteropServices.In()] int uid, [System.Runtime.InteropServices.In()] int color);

        /// <summary>
        /// Returns quadrant and zoom level together in one call. Both variables are overwritten, so
        /// initial values passed in have no meaning for the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getZoomQuadrant([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int quadrant, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int zoomLevel);

        /// <summary>
        /// Takes the same pair of values that getZoomQuadrant reports. Reading and then writing
        /// them back restores the zoom state.
        /// </summary>
        [System.Runtime.InteropServices.DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setZoomQuadrant([System.Runtime.InteropServices.In()] int quadrant, [System.Runtime.InteropServices.In()] int zoomLevel);

        /// <summary>
        /// The well area is exchanged as an int percentage. setWellPercentArea takes the same unit.
        /// </summary>
        [System.Runtime.InteropServices.DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getWellPercentArea([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int percentage);

        /// <summary>
        /// Takes no vid, so the percentage is set for the control as a whole, unlike the per-well
        /// colour and label setters.
        /// </summary>
        [System.Runtime.InteropServices.DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setWellPercentArea([System.Runtime.InteropServices.In()] int percentage);

        /// <summary>
        /// Maps a result-info uid back to exactly one vid, while getUID returns a VARIANT for a
        /// vid. So a well can hold several result infos, but each uid belongs to one well. Callers
        /// going from uid to well need no array handling; going the other way they do.
        /// </summary>
        [System.Runtime.InteropServices.DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getVID([System.Runtime.InteropServices.In()] int uid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int vid);

        /// <summary>
        /// The VARIANT filled here is the uid set for one well, in the same form the plural clear
        /// and set methods take. It can be passed back to them without repacking.
        /// </summary>
        [System.Runtime.InteropServices.DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getUID([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object uids);

        /// <summary>
        /// On return the object holds whatever VARIANT came back. An empty VARIANT becomes null, a
        /// SAFEARRAY of 4-byte ints becomes int[], and a SAFEARRAY of VARIANTs becomes object[], so
        /// test with is before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSelectedResultInfosOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object uids);

        /// <summary>
        /// Reports the selection as a uid VARIANT. getSelectionByVID gives it per well, and
        /// getSelectionByStrings as display strings.
        /// </summary>
        [System.Runtime.InteropServices.DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSelection([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object uids);

        /// <summary>
        /// Flags are exchanged as int rather than bool, so the caller reads the raw value the
        /// control returns.
        /// </summary>
        [System.Runtime.InteropServices.DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getBlinkFlagOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pVal);

        /// <summary>
        /// A per-well int flag, separate from the plate-wide BlinkFlag property at DispId 78.
        /// Nothing in this interface links the two.
        /// </summary>
        [System.Runtime.InteropServices.DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setBlinkFlagOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] int newVal);

        /// <summary>
        /// The vid is In only and the result comes back through the ref int. That int must be
        /// assigned before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSelectFlagOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pVal);

        /// <summary>
        /// Takes an explicit value, so one member can write either state. setSelectionOfWell and
        /// clearSelectionOfWell each carry only the vid.
        /// </summary>
        [System.Runtime.InteropServices.DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectFlagOfWell([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] int newVal);

        /// <summary>
        /// Reads back the VARIANT that setWellInfo stores for the well.
        /// </summary>
        [System.Runtime.InteropServices.DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getWellInfo([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object wellInfo);

        /// <summary>
        /// Gives the count without fetching the data, so the size is known before calling
        /// getResultInfos.
        /// </summary>
        [System.Runtime.InteropServices.DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getResultInfoCount([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pVal);

        /// <summary>
        /// Size any loop by the length of the array actually returned here, not by the result of
        /// getResultInfoCount, because the two come from separate calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getResultInfos([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object resultInfoData);

        /// <summary>
        /// The VIDS VARIANT is [In][Out], so whatever object the caller passes is marshalled to the
        /// control before the result replaces it. Passing null sends an empty VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSelectionByVID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object VIDS);

        /// <summary>
        /// Takes no argument and returns nothing. The Navigator property at DispId 79 is a separate
        /// member, and how the two relate is up to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void showNavigator();

        /// <summary>
        /// Takes an int flag. Pairing an off value before many per-well calls with an on value
        /// afterwards is the usual use of a redraw flag; the meaning of each value lies with the
        /// control.
        /// </summary>
        [System.Runtime.InteropServices.DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setRedrawFlag([System.Runtime.InteropServices.In()] int newVal);

        /// <summary>
        /// Write-only: the interface has no matching getter. A caller that needs the current mode
        /// must keep its own copy of the last value set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setReadOnlyMode([System.Runtime.InteropServices.In()] int newVal);

        /// <summary>
        /// Unlike its neighbours, clearCheckOfResultInfos carries no In attribute. A by-value
        /// VARIANT is marshalled in only either way, so both members behave alike.
        /// </summary>
        [System.Runtime.InteropServices.DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setCheckOfResultInfos([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uid);

        /// <summary>
        /// The parameter is named uids here but uid in setCheckOfResultInfos, so named arguments
        /// differ between the pair.
        /// </summary>
        [System.Runtime.InteropServices.DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearCheckOfResultInfos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object uids);

        /// <summary>
        /// Checks all result infos of one well by vid. setCheckOfResultInfos does the same for
        /// individual uids.
        /// </summary>
        [System.Runtime.InteropServices.DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setCheckedOfWell([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// The vid-keyed uncheck. The uid-keyed form is clearCheckOfResultInfos, and unCheckAll
        /// takes no argument at all.
        /// </summary>
        [System.Runtime.InteropServices.DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearCheckedOfWell([System.Runtime.InteropServices.In()] int vid);

        /// <summary>
        /// Collects the checked result infos as uids, not vids.
        /// </summary>
        [System.Runtime.InteropServices.DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getChecked([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object uids);

        /// <summary>
        /// Takes no argument. getChecked, called afterwards, reports the checked set as a uid
        /// VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void checkAll();

        /// <summary>
        /// Spelled unCheckAll with a capital C, unlike checkAll. The spelling matters only to
        /// managed callers, because the COM side is reached through DispId 56.
        /// </summary>
        [System.Runtime.InteropServices.DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void unCheckAll();

        /// <summary>
        /// From here on, members are mostly properties. A property's get and set share one DispId
        /// and are sent as property-get and property-put, and a short maps to a 2-byte VT_I2 value.
        /// </summary>
        [DispId(57)]
        short PlateSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Policy values are plain shorts with no enum declared in this interface, so the valid
        /// values are known only to the control.
        /// </summary>
        [DispId(58)]
        short MasterPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Same bare-short form as MasterPolicy. SelectionReturnPolicy at DispId 124 is a separate
        /// property.
        /// </summary>
        [DispId(59)]
        short SelectionPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// OLE_COLOR is carried as uint. ColorTranslator.ToOle(Color.Red) gives 255 because the low
        /// byte holds red, and it returns int, so cast the result to uint before assigning.
        /// </summary>
        [DispId(60), ComAliasName("stdole.OLE_COLOR")]
        uint ControlBackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Paired in name with TooltipTextColor, but each is a separate property with its own put.
        /// </summary>
        [DispId(61), ComAliasName("stdole.OLE_COLOR")]
        uint TooltipBackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A system colour in OLE_COLOR form has the high byte 0x80, as in 0x80000005. Such a value
        /// fits uint directly but turns negative if routed through the int colour methods.
        /// </summary>
        [DispId(62), ComAliasName("stdole.OLE_COLOR")]
        uint TooltipTextColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// FocusColor is a colour and FocusWell at DispId 90 is a short. Nothing here ties them
        /// together, so they are set independently.
        /// </summary>
        [DispId(63), ComAliasName("stdole.OLE_COLOR")]
        uint FocusColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Uses the same uint OLE_COLOR form. Reading it returns the raw stored number, not a
        /// System.Drawing.Color.
        /// </summary>
        [DispId(64), ComAliasName("stdole.OLE_COLOR")]
        uint SelectionColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(65), ComAliasName("stdole.OLE_COLOR")]
        uint LineColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A plate-wide uint, while setSurfaceColorOfWell takes a per-well signed int, so
        /// converting between them needs an unchecked cast.
        /// </summary>
        [DispId(66), ComAliasName("stdole.OLE_COLOR")]
        uint DefaultSurfaceColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// WellFrameColor at DispId 71 is a separate property despite the similar name of
        /// DefaultFrameColor.
        /// </summary>
        [DispId(67), ComAliasName("stdole.OLE_COLOR")]
        uint DefaultWellColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(68), ComAliasName("stdole.OLE_COLOR")]
        uint DefaultFrameColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(69), ComAliasName("stdole.OLE_COLOR")]
        uint PlateColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(70), ComAliasName("stdole.OLE_COLOR")]
        uint LabelColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(71), ComAliasName("stdole.OLE_COLOR")]
        uint WellFrameColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A colour only. The short MasterWell property at DispId 89 is a different member.
        /// </summary>
        [DispId(72), ComAliasName("stdole.OLE_COLOR")]
        uint MasterColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int rather than bool, so C# needs an explicit value such as 1 or 0. Which non-zero
        /// values count is left to the control.
        /// </summary>
        [DispId(73)]
        int ToolTip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int. The related font is the separate IFontDisp property SampleInfoFont at DispId
        /// 103.
        /// </summary>
        [DispId(74)]
        int SampleInfo { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short with no enum declared in this interface.
        /// </summary>
        [DispId(75)]
        short WellShape { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Values outside -32768..32767 need an explicit cast. unchecked((short)40000) wraps to
        /// -25536, and the control then receives a negative number.
        /// </summary>
        [DispId(76)]
        short MinWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Same short range limit as MinWidth.
        /// </summary>
        [DispId(77)]
        short MinHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A plate-wide int flag. The per-well counterparts are getBlinkFlagOfWell and
        /// setBlinkFlagOfWell, and BlinkColor at DispId 101 is a separate uint colour.
        /// </summary>
        [DispId(78)]
        int BlinkFlag { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int property, separate from the showNavigator method at DispId 47.
        /// </summary>
        [DispId(79)]
        int Navigator { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The WellTooltip members through DispId 85 are individual int toggles, each with its own
        /// get and put, so switching several takes several COM calls.
        /// </summary>
        [DispId(80)]
        int WellTooltipCoordinates { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(81)]
        int WellTooltipLongLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(82)]
        int WellTooltipResultColorLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(83)]
        int WellTooltipResultColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(84)]
        int WellTooltipComment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Written ToolTip with a capital T, unlike the neighbouring WellTooltip names. Managed
        /// code must use this exact spelling, while the COM side goes by DispId 85.
        /// </summary>
        [DispId(85)]
        int WellToolTipSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The SurfaceTooltip ints are individual toggles like the WellTooltip group.
        /// SurfaceTooltip at DispId 91 is a separate property.
        /// </summary>
        [DispId(86)]
        int SurfaceTooltipCoordinates { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(87)]
        int SurfaceTooltipColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(88)]
        int SurfaceTooltipColorLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// MasterWell and FocusWell are short, while the vid parameters of the methods are int. Any
        /// int above 32767 cast into them wraps; for example, 40000 becomes -25536.
        /// </summary>
        [DispId(89)]
        short MasterWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Same short range as MasterWell.
        /// </summary>
        [DispId(90)]
        short FocusWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(91)]
        int SurfaceTooltip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(92)]
        int WellTooltip { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A separate int property from SurfaceColorVisibility. These names end in Visibility,
        /// while the row and column label properties are written Visiblity.
        /// </summary>
        [DispId(93)]
        int WellColorVisibility { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(94)]
        int SurfaceColorVisibility { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short. LabelOrigin, the increments, XStart and YStart further down are further
        /// shorts, each set on its own.
        /// </summary>
        [DispId(95)]
        short LabelingScheme { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short with no enum in this interface.
        /// </summary>
        [DispId(96)]
        short CutOutEdge { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short with no enum in this interface.
        /// </summary>
        [DispId(97)]
        short Orientation { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Sits apart from the WellTooltip ints at DispIds 80 to 85 but has the same int toggle
        /// form.
        /// </summary>
        [DispId(98)]
        int WellTooltipChecked { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int property, not a menu object; the interface exposes no menu type.
        /// </summary>
        [DispId(99)]
        int ContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Another uint OLE_COLOR, placed after DispId 99 rather than among the colours at 60 to
        /// 72.
        /// </summary>
        [DispId(100), ComAliasName("stdole.OLE_COLOR")]
        uint TooltipSelectionHighlightColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(101), ComAliasName("stdole.OLE_COLOR")]
        uint BlinkColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Shares DispId 102 with let_LabelFont. Through IDispatch the same id is told apart by
        /// invoke kind, while in the vtable each member is its own slot, so neither may be moved.
        /// </summary>
        [DispId(102), ComAliasName("stdole.IFontDisp")]
        stdole.IFontDisp LabelFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Same shared-DispId arrangement as LabelFont, this time with let_SampleInfoFont.
        /// </summary>
        [DispId(103), ComAliasName("stdole.IFontDisp")]
        stdole.IFontDisp SampleInfoFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(104), ComAliasName("stdole.IFontDisp")]
        stdole.IFontDisp ToolTipFont { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Declared as a method with SpecialName rather than as a C# property. It is a put-by-value
        /// accessor for the label font and takes an OLE font through IFontDisp. The font object is
        /// passed as an interface reference.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_LabelFont([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);

        /// <summary>
        /// Same put-by-value accessor shape as let_LabelFont, applied to the sample info font.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_SampleInfoFont([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);

        /// <summary>
        /// Same put-by-value accessor shape as let_LabelFont, applied to the tool tip font.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_ToolTipFont([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] stdole.IFontDisp pVal);

        /// <summary>
        /// Write-only int with no getter, so a caller that needs the size back must track the last
        /// value it set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setLabelFontSize([System.Runtime.InteropServices.In()] int newVal);

        /// <summary>
        /// A bare short with no enum declared for it in this interface.
        /// </summary>
        [DispId(106)]
        short PlateMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short; no enum is declared for it here.
        /// </summary>
        [DispId(107)]
        short SipperType { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int flag rather than bool, like the other toggles.
        /// </summary>
        [DispId(108)]
        int AllowDuplicatesInSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// RowRatio and ColumnRatio are separate shorts with no joint setter, so each put changes
        /// only one of them.
        /// </summary>
        [DispId(109)]
        short RowRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(110)]
        short ColumnRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Written Visiblity, as is ColumnLabelVisiblity, so managed code must use this exact
        /// spelling.
        /// </summary>
        [DispId(111)]
        int RowLabelVisiblity { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(112)]
        int ColumnLabelVisiblity { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// NumberOfRows and NumberOfColumns are separate shorts, and PlateSize at DispId 57 is a
        /// third property. Nothing in this interface sets them together.
        /// </summary>
        [DispId(113)]
        short NumberOfRows { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(114)]
        short NumberOfColumns { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short.
        /// </summary>
        [DispId(115)]
        short LabelOrigin { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The out VARIANT holds the selection as strings, in the display form that
        /// getVIDfromDisplayString converts back to a vid.
        /// </summary>
        [System.Runtime.InteropServices.DispId(116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getSelectionByStrings([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object STRING);

        /// <summary>
        /// The X and Y increments and starts are four independent shorts, each set by its own
        /// property put.
        /// </summary>
        [DispId(117)]
        short XLabelIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(118)]
        short YLabelIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(119)]
        short XStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(120)]
        short YStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The returned BSTR is converted to a managed string, and a null string set here crosses
        /// as a null BSTR.
        /// </summary>
        [DispId(121)]
        string LabelPrefixString { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// XAxisPresent and YAxisPresent are int toggles, not bool.
        /// </summary>
        [DispId(122)]
        int XAxisPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(123)]
        int YAxisPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// None of the getSelection members takes a policy argument. This property is the only
        /// place in the interface where a return policy is set.
        /// </summary>
        [DispId(124)]
        short SelectionReturnPolicy { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Together with getVIDfromDisplayString this gives a round trip from vid to display string
        /// and back.
        /// </summary>
        [System.Runtime.InteropServices.DispId(125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getDisplayStringForVID([System.Runtime.InteropServices.In()] int vid, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pVal);

        /// <summary>
        /// The display string goes in as an In-only BSTR, and the vid comes back through the
        /// [In][Out] int, which must be assigned before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getVIDfromDisplayString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string displayString, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pVal);

        /// <summary>
        /// A short, while the well area percentage methods use int, so the two are separate values
        /// of different widths.
        /// </summary>
        [DispId(127)]
        short InterLeavePercentage { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bare short. setSelectionXYDirection at DispId 143 takes its directions as two ints
        /// instead.
        /// </summary>
        [DispId(128)]
        short InterLeaveDirection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Takes no argument and has its own DispId 129, apart from the scoped selection clears and
        /// from selectAll at DispId 17.
        /// </summary>
        [System.Runtime.InteropServices.DispId(129)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void clearSelection();

        /// <summary>
        /// Starts with a lower-case v, unlike the other properties. Managed code must use this
        /// spelling, while the COM side goes by DispId 130.
        /// </summary>
        [DispId(130)]
        int viewSurfaceAreaOfWell { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A short offset, while ViewSampleRowNumber at DispId 134 is an int toggle.
        /// </summary>
        [DispId(131)]
        short SampleRowNumberOffset { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Written OptimzationPercentage; a short, like InterLeavePercentage.
        /// </summary>
        [DispId(132)]
        short OptimzationPercentage { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int toggle, not bool.
        /// </summary>
        [DispId(133)]
        int BorderAroundFrameLessView { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(134)]
        int ViewSampleRowNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The first parameter is named index here rather than vid, though the member name refers
        /// to a well.
        /// </summary>
        [System.Runtime.InteropServices.DispId(135)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setTagValueOfWell([System.Runtime.InteropServices.In()] int index, [System.Runtime.InteropServices.In()] int pVal);

        /// <summary>
        /// Getter counterpart of setTagValueOfWell, keyed by the same index parameter. The int
        /// passes through [In][Out], so it must be assigned before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void getTagValueOfWell([System.Runtime.InteropServices.In()] int index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pVal);

        /// <summary>
        /// HorizontalAlignment and VerticalAlignment are bare shorts with no enum declared here.
        /// </summary>
        [DispId(137)]
        short HorizontalAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(138)]
        short VerticalAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A short, separate from SelectionColor and SelectionPolicy.
        /// </summary>
        [DispId(139)]
        short SelectionDrawMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Both readable and writable, whereas setReadOnlyMode at DispId 49 has no getter.
        /// </summary>
        [DispId(140)]
        int EnableSelection { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// An int toggle.
        /// </summary>
        [DispId(141)]
        int Stretched { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A BSTR property whose getter hands back a managed string, while a null string set
        /// crosses as a null BSTR, as with LabelPrefixString.
        /// </summary>
        [DispId(142)]
        string PlateLabel { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The two directions are passed as separate ints in a single call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(143)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setSelectionXYDirection([System.Runtime.InteropServices.In()] int lXDirection, [System.Runtime.InteropServices.In()] int lYDirection);
    }
}
