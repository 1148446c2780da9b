/*
 * Binds managed code to a COM coclass. The class has no managed bodies, so the runtime passes
 * every method call and event hookup to the COM object created from the CLSID below. The members
 * fall into four groups: a device collection (enumerate, add, remove, enable, set-point dirty
 * checks), instrument control (DoOperation, Abort, Reset, duration estimates), a database-backed
 * device collection (get, add, remove, save) and initialization calls. Notifications flow the
 * other way, from the object's IChemNotifyDevice source into the four events at the end.
 * Variant-typed parameters carry whatever values the COM side accepts, and nothing here checks
 * them.
 */
namespace INSTIFACETYPELIBLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means `new _InstIfaceTlbClass()` activates the COM class registered under the GUID
    /// below. The runtime wraps it in a runtime callable wrapper that forwards each call.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(((short)(0)))]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("INSTIFACETYPELIBLib.IChemNotifyDevice\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("205934BC-7436-4AFC-BB3C-220AA6D58ACE")]
    public class _InstIfaceTlbClass : INSTIFACETYPELIBLib.IChemInstDummy, INSTIFACETYPELIBLib._InstIfaceTlb, INSTIFACETYPELIBLib.IChemNotifyDevice_Event, INSTIFACETYPELIBLib.IChemDevices, INSTIFACETYPELIBLib.IChemInstrumentComponent, INSTIFACETYPELIBLib.IChemLogicalInstrument, INSTIFACETYPELIBLib.IChemInstrumentControlCallBackClient, INSTIFACETYPELIBLib.IChemInstrumentControl {
        /// <summary>
        /// Extern with InternalCall gives no managed body. The runtime turns the call into a call
        /// on the matching COM interface method, and the same holds for every member below. The
        /// Dummy methods only take enum arguments and return nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Dummy(INSTIFACETYPELIBLib.ACQ_OpCodes a0);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Dummy2([System.Runtime.InteropServices.ComAliasNameAttribute("INSTIFACETYPELIBLib.ENUM_COPYCONFIG_RESULTCODE")] INSTIFACETYPELIBLib.ENUM_COPYCONFIG_RESULTCODE code);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Dummy3([System.Runtime.InteropServices.ComAliasNameAttribute("INSTIFACETYPELIBLib.ACQ_ResourceState")] INSTIFACETYPELIBLib.ACQ_ResourceState a0, [System.Runtime.InteropServices.ComAliasNameAttribute("INSTIFACETYPELIBLib.ACQ_RawDataState")] INSTIFACETYPELIBLib.ACQ_RawDataState a1);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Dummy4([System.Runtime.InteropServices.ComAliasNameAttribute("INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS")] INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS ExtComm);
        
        /// <summary>
        /// The COM method returns an IEnumVARIANT. EnumeratorToEnumVariantMarshaler wraps it as an
        /// IEnumerator so foreach can walk the device collection. TypeLibFunc flag 1 is
        /// FRestricted, which hides the member from type-library browsers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, " +
            "CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50" +
            "a3a")]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(1)))]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The device is passed as a COM interface pointer of type _ComstubDLL, not as a managed
        /// object copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] HpChemIfc._ComstubDLL pDev);
        
        /// <summary>
        /// The name is sent as a BSTR, so a null string arrives on the COM side as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// In COM interop a bool parameter marshals by default as VARIANT_BOOL, so true becomes -1
        /// on the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Enable([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string resourceName, [System.Runtime.InteropServices.InAttribute()] bool bEnableDevice);
        
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT. A boxed int or a
        /// string can be passed, and the COM side decides which kinds it accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsDeviceEnabled([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndexOrResourceName);
        
        /// <summary>
        /// The bool result and the out VARIANT come back together. The out value is whatever the
        /// COM side stores, possibly empty, which arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsSetPointDirty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string resourceName, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pDeviceICDA);
        
        /// <summary>
        /// The enum argument selects which devices are considered. The matching devices come back
        /// in one VARIANT whose layout is defined by the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetSetPointDirtyDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("INSTIFACETYPELIBLib.ENUM_SETPOINTDIRTY")] INSTIFACETYPELIBLib.ENUM_SETPOINTDIRTY DeviceStateMode, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object vDirtyDevices);
        
        /// <summary>
        /// The four parameters are ref VARIANTs marked In and Out, so values are sent in and may be
        /// replaced when the call returns. Their meaning depends on the opcode, and the int result
        /// is returned as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int DoOperation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string resourceName, [System.Runtime.InteropServices.InAttribute()] INSTIFACETYPELIBLib.ACQ_OpCodes opcode, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OutAttribute()] ref object param1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OutAttribute()] ref object param2, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OutAttribute()] ref object param3, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OutAttribute()] ref object param4);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Abort();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Reset();
        
        /// <summary>
        /// DateTime marshals by default as an OLE DATE, so the returned value and both out values
        /// are converted from DATE to DateTime on the way back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.DateTime GetEstimatedDuration([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string resourceName, [System.Runtime.InteropServices.InAttribute()] INSTIFACETYPELIBLib.ACQ_OpCodes opcode, out System.DateTime pOptimistic, out System.DateTime pPessimistic);
        
        /// <summary>
        /// The result is a raw IUnknown surfaced as object. The caller must cast it to the expected
        /// interface, which triggers QueryInterface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetDBCollection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string collection);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ModifyInstrumentAbstractionString([System.Runtime.InteropServices.InAttribute()] bool clearValue);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void NotifyRunState();
        
        /// <summary>
        /// The model and serial input is sent by reference as a VARIANT. The created device returns
        /// in a separate out VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CreateDiscoveredDevices([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pvarModelSerial, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pVarCreatedDevice);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddDeviceToDBCollection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] HpChemIfc._ComstubDLL pItem);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveDeviceFromDBCollection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] HpChemIfc._ComstubDLL pItem);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCollection();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Initialize();
        
        /// <summary>
        /// The device list is passed both ways as one VARIANT, so the caller's value can be
        /// replaced on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void InitializeDevices([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.OutAttribute()] ref object pvarDeviceList);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetSignalBufferService([System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pvarSignalBuffer);
        
        /// <summary>
        /// The device notifications (IChemNotifyDevice_Event), joined through the event provider.
        /// </summary>
        public virtual extern event INSTIFACETYPELIBLib.IChemNotifyDevice_OnErrorEventHandler OnError;
        
        /// <summary>
        /// When a handler is added to any of these events, the runtime's event provider connects a
        /// sink to the COM object. Each notification from the COM side then invokes the handlers on
        /// the thread the COM side calls back on.
        /// </summary>
        public virtual extern event INSTIFACETYPELIBLib.IChemNotifyDevice_OnEventEventHandler OnEvent;
        
        public virtual extern event INSTIFACETYPELIBLib.IChemNotifyDevice_OnOpcodeDoneEventHandler OnOpcodeDone;
        
        public virtual extern event INSTIFACETYPELIBLib.IChemNotifyDevice_OnDataReadyEventHandler OnDataReady;
    }
}
