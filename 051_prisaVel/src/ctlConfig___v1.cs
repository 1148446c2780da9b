/*
 * Declares a second versioned form of the control's interface, differing from ctlConfig___v0 only
 * in its IID. Members, DispIds, TypeLibFunc flags and declaration order all match. That lets a
 * caller holding either IID reach the same properties by the same DispIds and slots. It is also
 * hidden in the type library and is treated as dual by the runtime because it has no
 * ComInterfaceType attribute.
 */
#pragma warning disable CS1591

namespace prisaVel
{
    /// <summary>
    /// The GUID below is this interface's COM IID. The COM object must answer QueryInterface for it
    /// before a cast from ctlConfigClass to this interface can succeed.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [global::System.Runtime.InteropServices.GuidAttribute("62BA3EBE-E32E-4BB6-803D-CC103094DD33")]
    public interface ctlConfig___v1
    {
        [global::System.Runtime.InteropServices.DispId(1745027074)]
        bool ConfigChanged
        {
            // Read-only ConfigChanged, hidden from property browsers by flag 1024, the decimal
            // form of FNonBrowsable.
            [global::System.Runtime.InteropServices.DispId(1745027074)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Written as a method, not a property, because the document argument is ref with In and
        /// Out. The callee may therefore replace the caller's reference.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        void set_Config([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref global::MSXML2.IXMLDOMDocument2 config);

        /// <summary>
        /// Paired with set_Config by the shared DispId, and returns the document as an interface
        /// pointer.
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
            // Getter and setter both carry DispId 1745027072 and flag 1024, and both marshal the
            // value as a BSTR.
            [global::System.Runtime.InteropServices.DispId(1745027072)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is passed in only, so changes the callee makes to the string are not
            // copied back.
            [global::System.Runtime.InteropServices.DispId(1745027072)]
            [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)1024)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        [global::System.Runtime.InteropServices.DispId(1745027075)]
        bool ReadOnly
        {
            // Write-only with no browsing flag, the same as ReadOnly in ctlConfig___v0 and
            // _ctlConfig.
            [global::System.Runtime.InteropServices.DispId(1745027075)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }
        [global::System.Runtime.InteropServices.DispId(1745027076)]
        int ComPort
        {
            // ComPort is read-write as an unmarshalled int. It is the last slot, so any new member
            // added after it must come after these accessors.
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
