namespace CalveRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The OLE structured-storage persistence interface, which the type library's import carries and the part's files
    /// lack, with the members the coclasses implement for it, in their order.
    /// </summary>
    [ComImport]
    [Guid("0000010A-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersistStorage {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetClassID(out System.Guid pClassID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void IsDirty();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void InitNew([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Load([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Save([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgSave, [In] int fSameAsLoad);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SaveCompleted([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgNew);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void HandsOffStorage();
    }
}
