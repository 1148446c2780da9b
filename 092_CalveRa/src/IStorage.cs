namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The OLE structured storage that IPersistStorage is handed, which the type library's import carries and the
    /// part's files lack. It is only passed through here; no member is called, so none is declared.
    /// </summary>
    [ComImport]
    [Guid("0000000B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage {
    }
}
