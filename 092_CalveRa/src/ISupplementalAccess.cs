/*
 * Declares an imported COM interface that maps a SuppIfcID to an IDispatch object, which can be
 * read or handed over.
 */
namespace CalveRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibTypeAttribute(((short)(4160)))]
    [GuidAttribute("1BFF9B54-F4FC-11D9-9496-00E08161165F")]
    [ComImportAttribute()]
    public interface ISupplementalAccess {
        
        /// <summary>
        /// The object comes back through the out parameter rather than as a return value.
        /// </summary>
        [DispId(1)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetSupplementalInterface([In] SuppIfcID id, [MarshalAs(UnmanagedType.IDispatch)] out object ppValue);
        
        [DispId(2)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetSupplementalInterface([In] SuppIfcID id, [In] [MarshalAs(UnmanagedType.IDispatch)] object pNewValue);
    }
}
