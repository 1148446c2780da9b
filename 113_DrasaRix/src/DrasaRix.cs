/*
 * Wraps a COM type library for .NET. Two creatable COM classes hold extern methods that the
 * runtime forwards to the native object, and three pairs of event providers and sink helpers cover
 * the library's event interfaces. Each provider wraps an object that must implement
 * IConnectionPointContainer. Its Init asks that container for the connection point that matches a
 * fixed 16-byte interface id, then starts an empty list of sink helpers. The constructor sets only
 * the container, so Init must run before the connection point or the helper list is read.
 */
namespace DrasaRix
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    // This file names the type library's interfaces by their other names (Interop.DrasaRix.cs defines them).
    using IAgtQqQTune = ITallalorQqQTune;
    using IAgtQqQTuneParamSet = ITallalorQqQTuneParamSet;
    using AgtQuadSetup = TallalorQuadSetup;
    using _IAgtQuadSetupEvents = _ITallalorQuadSetupEvents;
    using _IAgtQuadSetupEvents_Event = _ITallalorQuadSetupEvents_Event;

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM reaches
    /// this helper only through the event interface it implements; FHidden keeps it out of type
    /// browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAgtQqQTuneParamSetEvents_SinkHelper : _IAgtQqQTuneParamSetEvents
    {
        /// <summary>
        /// Starts at 0; being a public field, any code holding the helper can read or overwrite it.
        /// </summary>
        public int m_dwCookie = 0;

        /// <summary>
        /// Internal, so only code in this assembly can create helpers.
        /// </summary>
        internal _IAgtQqQTuneParamSetEvents_SinkHelper()
        {
        }
    }

    /// <summary>
    /// Holds three pieces of state filled in order: the container from the constructor, then the
    /// connection point found in it and a list for sink helpers, both set by Init.
    /// </summary>
    internal sealed class _IAgtQqQTuneParamSetEvents_EventProvider : _IAgtQqQTuneParamSetEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// An untyped ArrayList, so it accepts any object; it stays null until Init replaces it
        /// with a new empty list, and each later Init call discards the previous list.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Builds the event interface id, asks the container for that connection point, stores it,
        /// then creates the helper list. If FindConnectionPoint throws, the list is not created and
        /// m_ConnectionPoint keeps its old value.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The Guid(byte[]) constructor needs exactly 16 bytes. It reads the first four as a
            // little-endian int and the next two pairs as little-endian shorts, so the array order
            // differs from the id's usual text form.
            System.Guid temp = new System.Guid(new byte[] { 12, 150, 201, 85, 98, 66, 70, 74, 158, 180, 146, 149, 96, 94, 143, 55 });
            // The ComTypes declaration of FindConnectionPoint turns a failing HRESULT, such as the
            // container having no connection point for this id, into a COMException rather than
            // returning it.
            m_ConnectionPointContainer.FindConnectionPoint(ref temp, out pCP);
            this.m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// The cast throws InvalidCastException when the object does not implement
        /// IConnectionPointContainer. A null argument passes the cast and then makes Init throw
        /// NullReferenceException.
        /// </summary>
        public _IAgtQqQTuneParamSetEvents_EventProvider(object pointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) pointContainer;
        }

        public void Dispose()
        {
            // Tells the garbage collector not to run a finalizer for this object.
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the quad setup event interface, with the same attributes, cookie field and internal
    /// constructor as the param-set helper above.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAgtQuadSetupEvents_SinkHelper : _IAgtQuadSetupEvents
    {
        public int m_dwCookie = 0;

        internal _IAgtQuadSetupEvents_SinkHelper()
        {
        }
    }

    /// <summary>
    /// Same pattern as the param-set provider above, but Init looks up the connection point for the
    /// quad setup event interface using its own 16-byte id.
    /// </summary>
    internal sealed class _IAgtQuadSetupEvents_EventProvider : _IAgtQuadSetupEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            System.Guid temp = new System.Guid(new byte[] { 226, 12, 55, 180, 50, 250, 114, 69, 157, 239, 67, 150, 184, 216, 5, 12 });
            m_ConnectionPointContainer.FindConnectionPoint(ref temp, out pCP);
            this.m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _IAgtQuadSetupEvents_EventProvider(object pointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) pointContainer;
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the tune's own event interface, built like the two helpers above.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAgtQqQTuneEvents_SinkHelper : _IAgtQqQTuneEvents
    {
        public int m_dwCookie = 0;

        internal _IAgtQqQTuneEvents_SinkHelper()
        {
        }
    }

    /// <summary>
    /// Same pattern again for the tune's event interface; only the id bytes in Init differ.
    /// </summary>
    internal sealed class _IAgtQqQTuneEvents_EventProvider : _IAgtQqQTuneEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            System.Guid temp = new System.Guid(new byte[] { 222, 221, 103, 155, 235, 115, 71, 68, 135, 8, 31, 81, 92, 153, 27, 79 });
            m_ConnectionPointContainer.FindConnectionPoint(ref temp, out pCP);
            this.m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _IAgtQqQTuneEvents_EventProvider(object pointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) pointContainer;
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// ComImport with a Guid makes this class the managed face of the COM class with that CLSID, so
    /// `new AgtQqQTuneClass()` asks COM to create the native object and method calls go to it.
    /// ComSourceInterfaces takes a null-separated list ending in a double null, which here names
    /// one event interface.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("A4437EC4-FCA3-46A3-848A-3A2277B47E94"), ComSourceInterfaces("DrasaRix._IAgtQqQTuneEvents\x0\x0"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AgtQqQTuneClass : AgtQqQTune, IAgtQqQTune, _IAgtQqQTuneEvents_Event, AGTQQQDEVICEINFOLib.IPersistFile
    {
        /// <summary>
        /// InternalCall on an extern method means the runtime supplies the body and forwards the
        /// call to the COM object. DispId gives the dispatch id used for late-bound calls. The out
        /// parameter receives an interface pointer, which the runtime wraps as AgtQqQTuneParamSet.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void CreateTuneParamSet([In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [In] int noDelete, [Out, MarshalAs(UnmanagedType.Interface)] out AgtQqQTuneParamSet ppIQQQTuneParamSet);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void CopyTuneParamSet([In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [In] int noDelete, [Out, MarshalAs(UnmanagedType.Interface)] out AgtQqQTuneParamSet ppIQQQTuneParamSet);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void DeleteTuneParamSet([In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);
        /// <summary>
        /// MarshalAs Interface on the return means the native side hands back an interface pointer,
        /// which the runtime wraps as AgtQuadSetup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AgtQuadSetup get_ITallalorQuadSetup(AGTQQQSHAREDTYPESLib.MassFilterStage n);
        /// <summary>
        /// get_ScanSettings and set_ScanSettings share DispId 11, which makes them the getter and
        /// setter of one property. The setter takes the struct by ref, so it crosses as a pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern AGTQQQSHAREDTYPESLib.ScanSettings get_ScanSettings();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void set_ScanSettings([In] ref AGTQQQSHAREDTYPESLib.ScanSettings pVal);
        /// <summary>
        /// The same getter and setter pairing as above, on DispId 12.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern AGTQQQSHAREDTYPESLib.ProfileSettings get_ProfileSettings();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void set_ProfileSettings([In] ref AGTQQQSHAREDTYPESLib.ProfileSettings pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void CreateDefaultTune([In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);
        /// <summary>
        /// 0x10 is 16, so this follows CreateDefaultTune at 15. The int result is returned as it
        /// is, with no conversion to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
        public virtual extern int get_IsTuneFileValid([In, MarshalAs(UnmanagedType.BStr)] string MSModel, [In] float ms1Frequency, [In] float ms2Frequency);
        /// <summary>
        /// LoadXmlFile and SaveXmlFile pass the path as a BSTR, a length-prefixed COM string. Load
        /// and Save below pass a null-terminated wide string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
        public virtual extern void LoadXmlFile([In, MarshalAs(UnmanagedType.BStr)] string filename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern void SaveXmlFile([In, MarshalAs(UnmanagedType.BStr)] string filename);
        /// <summary>
        /// From here on the methods carry no DispId and follow IPersistFile's layout, starting with
        /// IPersist's GetClassID. They are reached through that interface's vtable rather than by
        /// dispatch id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty();
        /// <summary>
        /// dwMode takes the STGM access and sharing flags defined for IPersistFile.Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Load([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [In] uint dwMode);
        /// <summary>
        /// fRemember is an integer flag. Nonzero asks the object to take the saved name as its
        /// current file; zero leaves the current file unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [In] int fRemember);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompleted([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName);
        /// <summary>
        /// The string is marshaled from a native wide-string pointer, and the runtime frees that
        /// native buffer after copying it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
    }

    /// <summary>
    /// The second creatable COM class, for a parameter set. ComSourceInterfaces again names a
    /// single event interface, and unlike the tune class it does not implement IPersistFile.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("0C3F4AB9-9618-4884-A9DD-BFE2C3182ADA"), ComSourceInterfaces("DrasaRix._IAgtQqQTuneParamSetEvents\x0\x0"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AgtQqQTuneParamSetClass : AgtQqQTuneParamSet, IAgtQqQTuneParamSet, _IAgtQqQTuneParamSetEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void SetAutotuneDateTime();
        /// <summary>
        /// The System.Array parameters carry no element type, so the caller must build arrays of
        /// the types the COM object expects. [In] with ref passes the array by reference, but
        /// nothing is copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void SetTuneMasses([In] ref System.Array psaIsActiveArray, [In] ref System.Array psaMzArray);
        /// <summary>
        /// Both arrays come back through out parameters; the caller supplies no arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void GetTuneMasses(out System.Array psaIsActiveArray, out System.Array psaMzArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void SetHWParamsToDefault();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void SetAllParamSettings([In] ref System.Array psaIdArray, [In] ref System.Array psaSettingArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void GetAllParamSettings(out System.Array psaIdArray, out System.Array psaSettingArray);
        /// <summary>
        /// get_ParamRamp and set_ParamRamp share DispId 13 and form one indexed property keyed by
        /// the parameter id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern AGTQQQSHAREDTYPESLib.Ramp get_ParamRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern void set_ParamRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id, [In] ref AGTQQQSHAREDTYPESLib.Ramp pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void DisableDynamicRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        /// <summary>
        /// 0x10 is 16. The two arrays are passed in the same [In] ref way as in SetTuneMasses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
        public virtual extern void EnableDynamicRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id, [In] ref System.Array psaMzArray, [In] ref System.Array psaSettingArray);
        /// <summary>
        /// Returns the native int unchanged, not a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern int get_IsDynRampEnabled([In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
        public virtual extern void GetDynamicRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id, out System.Array psaMzArray, out System.Array psaSettingArray);
        /// <summary>
        /// An indexed property on DispId 19, keyed by stage and resolution mode; the setter takes
        /// the calibration struct by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        public virtual extern AGTQQQSHAREDTYPESLib.MSQCalibration get_MassAxisCalibration([In] AGTQQQSHAREDTYPESLib.MassFilterStage n, [In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        public virtual extern void set_MassAxisCalibration([In] AGTQQQSHAREDTYPESLib.MassFilterStage n, [In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] ref AGTQQQSHAREDTYPESLib.MSQCalibration pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        public virtual extern int get_IsResModeValid([In] AGTQQQSHAREDTYPESLib.MassFilterStage n, [In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode);
        /// <summary>
        /// Unlike the tune class's IsDirty, this one has DispId 24, so it belongs to the param
        /// set's own interface rather than to IPersistFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
        public virtual extern void IsDirty();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        public virtual extern void ClearDirty();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        public virtual extern void CreateDefault([In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
        public virtual extern void ClearAutotuneDateTime();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
        public virtual extern void ClearCollisionEnergyOffset();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        public virtual extern void GetAllDynRampedParams([In] AGTQQQSHAREDTYPESLib.QResolutionMode ms1Res, [In] AGTQQQSHAREDTYPESLib.QResolutionMode ms2Res, out System.Array psaIdArray);
        /// <summary>
        /// Returns three arrays through out parameters in one call, where GetAllParamSettings
        /// returns two.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        public virtual extern void GetAllParamSettings2(out System.Array psaIdArray, out System.Array psaSettingArray, out System.Array psaDynRampEnabledArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
        public virtual extern void DisableMassAxisDynamicRamp([In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        public virtual extern void EnableMassAxisDynamicRamp([In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] AGTQQQSHAREDTYPESLib.MSParameterType id, [In] ref System.Array psaMzArray, [In] ref System.Array psaSettingArray);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
        public virtual extern int get_IsMassAxisDynRampEnabled([In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(36)]
        public virtual extern void GetMassAxisDynamicRamp([In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] AGTQQQSHAREDTYPESLib.MSParameterType id, out System.Array psaMzArray, out System.Array psaSettingArray);
        /// <summary>
        /// mz crosses as a 32-bit float, as it does in CalculateTuneParamDynamicRampSetting below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        public virtual extern AGTQQQSHAREDTYPESLib.MSQCalibration CalculateMassAxisCalibration([In] AGTQQQSHAREDTYPESLib.MassFilterStage n, [In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] float mz);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
        public virtual extern void ClearDynamicRamp([In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
        public virtual extern void ClearMassAxisDynamicRamp([In] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [In] AGTQQQSHAREDTYPESLib.MSParameterType id);
        /// <summary>
        /// DispId 40 is the highest in this class. The method returns a single float for one
        /// parameter id at the given mz.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
        public virtual extern float CalculateTuneParamDynamicRampSetting([In] AGTQQQSHAREDTYPESLib.MSParameterType id, [In] float mz);
    }
}
