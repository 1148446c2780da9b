/*
 * Wraps a second creatable COM class with the same location-based data access and IPersistStorage
 * members as TallalorQqQDDIMOClass. It adds the IInstrumentXmlStore calls for XML strings, ion
 * source and tune file name. It has no instrument operations, no supplemental lookups and only the
 * OnChange notification. Every member is extern, so calls reach the COM object directly and a
 * failing HRESULT is raised as an exception. Storage must be supplied through InitNew or Load
 * before Save, and each Save is followed by SaveCompleted.
 */
namespace CalveRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    ///Class: TallalorQqQSPIMOClass - CoClass
    ///</summary>
    [GuidAttribute("E52BE7AE-F4FB-11D9-9496-00E08161165F")]
    [ComSourceInterfaces(typeof(HpChemIfc.IChemNotifySink))]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class TallalorQqQSPIMOClass : HpChemIfc.IChemDataAccess, TallalorQqQSPIMO, IChemNotifySink_Event, IPersistStorage, IInstrumentXmlStore {
        
        /// <summary>
        /// Both strings are sent as BSTRs, and the returned VARIANT is unwrapped into object. The
        /// DispIds here match those of the other coclass, one per member in order.
        /// </summary>
        [DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern object Get([In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string format, [In] int wait);

        /// <summary>
        /// pValue is by reference but marked In, so the caller should not rely on seeing changes
        /// the COM side makes to it.
        /// </summary>
        [DispId(1610743809)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Set([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string format, [In] int wait, [In] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

        /// <summary>
        /// Add, Set and Delete each take a cookie as their first argument; Get and the descriptor
        /// queries do not.
        /// </summary>
        [DispId(1610743810)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string type, [In] int bAfter);

        [DispId(1610743811)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Delete([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location);

        /// <summary>
        /// Returns a runtime-wrapped COM interface for the location; Formats and SubStructureTypes
        /// work the same way.
        /// </summary>
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern HpChemIfc.IChemLocKeywords LocKeywords([In] [MarshalAs(UnmanagedType.BStr)] string location);

        [DispId(1610743813)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern HpChemIfc.IChemFormatDesc Formats([In] [MarshalAs(UnmanagedType.BStr)] string location);

        [DispId(1610743814)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern HpChemIfc.IChemSubStructureTypes SubStructureTypes([In] [MarshalAs(UnmanagedType.BStr)] string location);

        /// <summary>
        /// The type comes back through an out BSTR rather than as the method result.
        /// </summary>
        [DispId(1610743815)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureType([In] [MarshalAs(UnmanagedType.BStr)] string location, [In] int wait, [MarshalAs(UnmanagedType.BStr)] out string pType);

        [DispId(1610743816)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureDescription([In] [MarshalAs(UnmanagedType.BStr)] string type, [MarshalAs(UnmanagedType.BStr)] out string pDescription);

        /// <summary>
        /// This member and all those after it have no DispId, so they are matched through the
        /// implemented interfaces.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);

        /// <summary>
        /// The return is void, so only a failing HRESULT is seen, and it surfaces as an exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty();

        /// <summary>
        /// Either InitNew or Load must give the object its storage before Save is used.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InitNew([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Load([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);

        /// <summary>
        /// fSameAsLoad is an integer flag. SaveCompleted must follow before the object writes to
        /// storage again.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgSave, [In] int fSameAsLoad);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompleted([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgNew);

        /// <summary>
        /// Releases the object's hold on its storage until SaveCompleted gives it back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void HandsOffStorage();

        /// <summary>
        /// Reads the XML string that SetSPXmlString replaces; both cross as BSTRs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern string GetSPXmlString();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetSPXmlString([In] [MarshalAs(UnmanagedType.BStr)] string newValue);

        /// <summary>
        /// Returns an MSSourceType value directly, with no string marshaling.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern MSSourceType GetIonSource();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern string GetChangeXmlString();

        /// <summary>
        /// Pairs with GetChangeXmlString, in the same way as the SP pair above.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetChangeXmlString([In] [MarshalAs(UnmanagedType.BStr)] string newValue);

        /// <summary>
        /// Returns the tune file name as a BSTR; the interface has no matching setter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern string GetTuneFileName();
    
        /// <summary>
        /// The value notifications (IChemNotifySink_Event).
        /// </summary>
        public virtual extern event HpChemIfc.IChemNotifySink_OnChangeEventHandler OnChange;
    }
}
