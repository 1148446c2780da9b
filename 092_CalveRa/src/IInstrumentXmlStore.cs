/*
 * Declares an imported COM interface for reading and replacing two XML strings, reading the ion
 * source type and reading a tune file name. The runtime forwards each call to the COM object
 * behind the interface.
 */
namespace CalveRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// 4160 is FDual (64) plus FDispatchable (4096), so the interface can be called both through
    /// its vtable and through IDispatch.
    /// </summary>
    [TypeLibTypeAttribute(((short)(4160)))]
    [GuidAttribute("6A76C706-351D-11DA-94E8-00E08161165F")]
    [ComImportAttribute()]
    public interface IInstrumentXmlStore {
        
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        string GetSPXmlString();
        
        /// <summary>
        /// Pairs with GetSPXmlString at DispId 1, in the same way as DispIds 4 and 5.
        /// </summary>
        [DispId(2)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetSPXmlString([In] [MarshalAs(UnmanagedType.BStr)] string newValue);
        
        [DispId(3)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        MSSourceType GetIonSource();
        
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        string GetChangeXmlString();
        
        [DispId(5)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetChangeXmlString([In] [MarshalAs(UnmanagedType.BStr)] string newValue);
        
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        string GetTuneFileName();
    }
}
