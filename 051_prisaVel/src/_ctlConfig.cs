/*
 * Declares the control's default dual interface as .NET sees it, with every member bound by the
 * runtime to the COM object rather than given a managed body. Each member carries a DispId shared
 * with ctlConfigClass and the versioned interfaces, so late-bound and vtable callers reach the
 * same property. Config is an XML document reference reached through two explicit accessor
 * methods. ConfigChanged is read-only, ReadOnly is write-only, and DestPathName and ComPort are
 * read-write.
 */
#pragma warning disable CS1591

namespace prisaVel
{
    /// <summary>
    /// ComImport with this GUID makes the runtime treat the interface as the COM interface with
    /// that IID. The flags include FDual, so calls can go through vtable slots, and the declaration
    /// order here must match the COM layout.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)((global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden) 
        | (global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual)
        | (global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)
        | (global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)))]
    [global::System.Runtime.InteropServices.GuidAttribute("D54998DE-8A9D-4B78-B58B-2C894FA3910F")]
    public interface _ctlConfig
    {
        // The control's other properties, as its versioned interfaces (ctlConfig___v0/v1) declare them, in their order.
        [global::System.Runtime.InteropServices.DispId(1745027074)]
        bool ConfigChanged
        {
            [global::System.Runtime.InteropServices.DispId(1745027074)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get;
        }

        /// <summary>
        /// C# properties cannot take a ref value, so the Config setter is declared as a SpecialName
        /// method. With ref plus In and Out, the callee can hand back a different document
        /// reference through the same argument.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        void set_Config([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref global::MSXML2.IXMLDOMDocument2 config);

        /// <summary>
        /// The getter shares DispId 1745027073 with set_Config, so dispatch callers see one Config
        /// property. The document is returned as a COM interface pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::MSXML2.IXMLDOMDocument2 get_Config();

        [global::System.Runtime.InteropServices.DispId(1745027072)]
        string DestPathName
        {
            // MarshalAs BStr converts between .NET strings and COM BSTRs in both directions, for
            // the getter's return value and the setter's argument.
            [global::System.Runtime.InteropServices.DispId(1745027072)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.InteropServices.DispId(1745027072)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispId(1745027075)]
        bool ReadOnly
        {
            // Only a setter is declared, so ReadOnly can be written but not read through this
            // interface.
            [global::System.Runtime.InteropServices.DispId(1745027075)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In] set;
        }

        [global::System.Runtime.InteropServices.DispId(1745027076)]
        int ComPort
        {
            // A 32-bit int crosses the COM boundary unchanged, so no MarshalAs is needed on either
            // accessor.
            [global::System.Runtime.InteropServices.DispId(1745027076)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get;
            [global::System.Runtime.InteropServices.DispId(1745027076)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In] set;
        }
    }
}
