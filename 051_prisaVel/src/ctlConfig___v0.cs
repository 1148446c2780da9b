/*
 * Declares a versioned form of the control's interface under its own IID. It has the same members,
 * DispIds and declaration order as _ctlConfig. It has no ComInterfaceType attribute, so the
 * runtime treats it as dual and binds its members by vtable slot as well as by DispId. Besides
 * Config, the ConfigChanged getter and both DestPathName accessors are also flagged non-browsable
 * here.
 */
#pragma warning disable CS1591

namespace prisaVel
{
    /// <summary>
    /// ComImport with this GUID ties the interface to its COM IID. Calls can go by slot, so moving
    /// or inserting a member here shifts every later slot.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [global::System.Runtime.InteropServices.GuidAttribute("5151AE9F-37E7-4AA8-A2E5-850BF2AD267A")]
    public interface ctlConfig___v0
    {
        [global::System.Runtime.InteropServices.DispId(1745027074)]
        bool ConfigChanged
        {
            // 1024 is 0x400, TypeLibFuncFlags.FNonBrowsable, written in decimal. Since the getter
            // is the only accessor, ConfigChanged stays read-only.
            [global::System.Runtime.InteropServices.DispId(1745027074)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The ref document parameter rules out a C# property setter, so this SpecialName method is
        /// paired with get_Config through DispId 1745027073.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        void set_Config([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref global::MSXML2.IXMLDOMDocument2 config);

        /// <summary>
        /// Returns the current document as an interface pointer. Its slot follows set_Config,
        /// matching the order in _ctlConfig.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::MSXML2.IXMLDOMDocument2 get_Config();

        [global::System.Runtime.InteropServices.DispId(1745027072)]
        string DestPathName
        {
            // The DestPathName getter returns a BSTR converted to a .NET string and is hidden from
            // browsers.
            [global::System.Runtime.InteropServices.DispId(1745027072)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter takes the string in only and sends it as a BSTR, with the same
            // non-browsable flag as the getter.
            [global::System.Runtime.InteropServices.DispId(1745027072)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        [global::System.Runtime.InteropServices.DispId(1745027075)]
        bool ReadOnly
        {
            // ReadOnly has only a setter and no TypeLibFunc flag, so unlike the members above it
            // stays browsable.
            [global::System.Runtime.InteropServices.DispId(1745027075)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }
        [global::System.Runtime.InteropServices.DispId(1745027076)]
        int ComPort
        {
            // The ComPort accessors pass a plain 32-bit int and carry no marshalling or browsing
            // attributes.
            [global::System.Runtime.InteropServices.DispId(1745027076)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            [global::System.Runtime.InteropServices.DispId(1745027076)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }
    }
}
