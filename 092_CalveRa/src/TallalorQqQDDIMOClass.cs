/*
 * Wraps a creatable COM class so .NET code can build it with new and reach all of its interfaces
 * through one object. These cover data access by location and format, instrument operations,
 * IPersistStorage persistence and supplemental IDispatch lookups. Every member is extern, so the
 * runtime forwards each call to the COM object and turns a failing HRESULT into an exception.
 * Persistence follows the IPersistStorage order: InitNew or Load comes first, and each Save is
 * closed with SaveCompleted. Notifications arrive as OnEvent, OnError and OnChange events, which
 * come from the two source interfaces.
 */
namespace CalveRa {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    ///Class: TallalorQqQDDIMOClass - CoClass
    ///</summary>
    [GuidAttribute("B93DB35C-F4FB-11D9-9496-00E08161165F")]
    [ComSourceInterfaces(typeof(HpChemIfc.IChemNotifySink), typeof(INSTIFACETYPELIBLib.IChemNotifyDevice))]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class TallalorQqQDDIMOClass : HpChemIfc.IChemDataAccess, TallalorQqQDDIMO, IChemNotifySink_Event, INSTIFACETYPELIBLib.IChemInstrumentComponent, IPersistStorage, ISupplementalAccess, IChemNotifyDevice_Event {
        
        /// <summary>
        /// The location and format strings go out as BSTRs, and the result comes back as a VARIANT
        /// unwrapped into object. DispIds rise by one per member, so late-bound callers reach the
        /// same entries.
        /// </summary>
        [DispId(1610743808)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern object Get([In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string format, [In] int wait);

        /// <summary>
        /// pValue is passed by reference but is marked In only, so the caller should not rely on
        /// seeing changes the COM side makes to it.
        /// </summary>
        [DispId(1610743809)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Set([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string format, [In] int wait, [In] [MarshalAs(UnmanagedType.Struct)] ref object pValue);

        [DispId(1610743810)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location, [In] [MarshalAs(UnmanagedType.BStr)] string type, [In] int bAfter);

        /// <summary>
        /// Set, Add and Delete take a cookie as their first argument, and the read members do not.
        /// </summary>
        [DispId(1610743811)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Delete([In] int cookie, [In] [MarshalAs(UnmanagedType.BStr)] string location);

        /// <summary>
        /// LocKeywords, Formats and SubStructureTypes each return a COM interface for the given
        /// location, wrapped by the runtime.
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
        /// The type string is returned through an out BSTR instead of as the method result.
        /// </summary>
        [DispId(1610743815)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureType([In] [MarshalAs(UnmanagedType.BStr)] string location, [In] int wait, [MarshalAs(UnmanagedType.BStr)] out string pType);

        [DispId(1610743816)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubStructureDescription([In] [MarshalAs(UnmanagedType.BStr)] string type, [MarshalAs(UnmanagedType.BStr)] out string pDescription);

        /// <summary>
        /// The four param arguments are VARIANTs marshaled both ways, so values the COM side writes
        /// are copied back to the caller. This member and those after it have no DispId, so they
        /// are matched through the interfaces the class implements.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int DoOperation([In] [MarshalAs(UnmanagedType.BStr)] string resourceName, [In] INSTIFACETYPELIBLib.ACQ_OpCodes opcode, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object param1, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object param2, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object param3, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object param4);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Abort();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Reset();

        /// <summary>
        /// Returns three DateTime values: the result plus pOptimistic and pPessimistic. Each is
        /// converted from the COM DATE type.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern System.DateTime GetEstimatedDuration([In] [MarshalAs(UnmanagedType.BStr)] string resourceName, [In] INSTIFACETYPELIBLib.ACQ_OpCodes opcode, out System.DateTime pOptimistic, out System.DateTime pPessimistic);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);

        /// <summary>
        /// The return is void, so only a failing HRESULT is visible, and it surfaces as an
        /// exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty();

        /// <summary>
        /// InitNew gives a fresh object its IStorage, while Load gives it one that already holds
        /// saved state.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void InitNew([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Load([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStg);

        /// <summary>
        /// fSameAsLoad is an integer flag. After Save, the caller sends SaveCompleted so the object
        /// may write to storage again.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgSave, [In] int fSameAsLoad);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompleted([In] [MarshalAs(UnmanagedType.Interface)] IStorage pStgNew);

        /// <summary>
        /// Asks the object to release its storage; it must not touch it again until SaveCompleted
        /// hands storage back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void HandsOffStorage();

        /// <summary>
        /// id selects the supplemental interface, and the IDispatch result comes back through
        /// ppValue, as in ISupplementalAccess.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void GetSupplementalInterface([In] SuppIfcID id, [MarshalAs(UnmanagedType.IDispatch)] out object ppValue);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetSupplementalInterface([In] SuppIfcID id, [In] [MarshalAs(UnmanagedType.IDispatch)] object pNewValue);

        /// <summary>
        /// The device notifications (IChemNotifyDevice_Event).
        /// </summary>
        public virtual extern event IChemNotifyDevice_OnEventEventHandler OnEvent;

        /// <summary>
        /// Uses the same IDispatch argument type as OnEvent, and both belong to the
        /// IChemNotifyDevice source interface. OnChange belongs to IChemNotifySink.
        /// </summary>
        public virtual extern event IChemNotifyDevice_OnErrorEventHandler OnError;
    
        /// <summary>
        /// The value notifications (IChemNotifySink_Event).
        /// </summary>
        public virtual extern event HpChemIfc.IChemNotifySink_OnChangeEventHandler OnChange;
    }
}
