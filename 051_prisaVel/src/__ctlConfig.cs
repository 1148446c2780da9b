// The configuration control's event interface, which the type library's import holds and the first commit's files
// lack: its one event as the sink helper and the wrapper's multicaster receive it.
namespace prisaVel
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("4B6507EB-9839-4DCC-98AF-954BDCEBE0F2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __ctlConfig
    {
        [PreserveSig, DispId(1)]
        void ConfigError([In] int Severity, [In, MarshalAs(UnmanagedType.BStr)] string ErrorMessage, [In, MarshalAs(UnmanagedType.BStr)] string SourceFile, [In, MarshalAs(UnmanagedType.BStr)] string ErrorLocation, [In, MarshalAs(UnmanagedType.BStr)] string ErrorSource, [In] short EnabledSetting);
    }
}
