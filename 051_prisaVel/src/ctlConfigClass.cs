/*
 * Declares the creatable COM class of the control. ComImport with the class GUID means that
 * constructing ctlConfigClass creates the COM object, and every extern member is forwarded by the
 * runtime to that object. The class implements _ctlConfig, ctlConfig and __ctlConfig_Event. It
 * names __ctlConfig, the interface the sink helper derives from, as its event source. Its members
 * repeat _ctlConfig with the same DispIds, so callers using the class or the interface reach the
 * same COM entries.
 */
#pragma warning disable CS1591

namespace prisaVel
{
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("prisaVel.__ctlConfig\0\0")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute((short)0x0)]
    [global::System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(_ctlConfig))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x20)]
    [global::System.Runtime.InteropServices.GuidAttribute("BC9BA022-545E-449F-9FAE-4D33B7EAD730")]
    public class ctlConfigClass : _ctlConfig, ctlConfig, __ctlConfig_Event
    {
        // The control's other properties, as its versioned interfaces (ctlConfig___v0/v1) declare them, in their order.
        [global::System.Runtime.InteropServices.DispId(1745027074)]
        public virtual extern bool ConfigChanged
        {
            [global::System.Runtime.InteropServices.DispId(1745027074)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get;
        }

        /// <summary>
        /// Same DispId as get_Config below, so the two methods act as one property. The setter is a
        /// method because its value is passed by ref.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public virtual extern void set_Config([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref global::MSXML2.IXMLDOMDocument2 config);

        [global::System.Runtime.InteropServices.DispId(1745027073)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute((short)0x400)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MSXML2.IXMLDOMDocument2 get_Config();

        [global::System.Runtime.InteropServices.DispId(1745027072)]
        public virtual extern string DestPathName
        {
            // The BStr marshalling must match _ctlConfig's DestPathName, since both describe the
            // same COM property.
            [global::System.Runtime.InteropServices.DispId(1745027072)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.InteropServices.DispId(1745027072)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispId(1745027075)]
        public virtual extern bool ReadOnly
        {
            // Only a setter, matching the write-only ReadOnly of _ctlConfig.
            [global::System.Runtime.InteropServices.DispId(1745027075)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In] set;
        }

        [global::System.Runtime.InteropServices.DispId(1745027076)]
        public virtual extern int ComPort
        {
            // ComPort keeps DispId 1745027076 here and in every interface, which is how late-bound
            // callers find it.
            [global::System.Runtime.InteropServices.DispId(1745027076)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get;
            [global::System.Runtime.InteropServices.DispId(1745027076)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In] set;
        }
    }
}
