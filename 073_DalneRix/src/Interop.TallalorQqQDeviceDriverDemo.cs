#pragma warning disable 1591

namespace DalneRix {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    ///_ITallalorQqQDriverEvents Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("D054CB97-8C04-48E0-804A-7EECE51EE831")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ITallalorQqQDriverEvents {
        
        /// <summary>
        /// Because the interface is InterfaceIsIDispatch, calls are matched by DispId and not by
        /// member order, so reordering members is harmless but changing a DispId breaks delivery.
        /// Both arrays arrive as SAFEARRAYs by reference with [In], so reassigning them inside the
        /// handler is not sent back to the caller. The declaration does not fix their element type
        /// or length, so a handler must check these before indexing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnDataRecordAvailable(double time, double tic, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray, int isPeakDetected, float basePeakMz, int basePeakAbundance);
        
        /// <summary>
        /// Pairs one ion mass and the parameter being ramped with two arrays. Whether the two
        /// arrays line up index by index is not enforced by this signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void OnRampDataAvailable(float ionMass, AGTQQQSHAREDTYPESLib.MSParameterType paramID, [In] ref System.Array psaParamValueArray, [In] ref System.Array psaAbundanceArray);
        
        /// <summary>
        /// Has the same signature as OnMSSourceActualChanged below, so the two callbacks are told
        /// apart only by their DispIds, 3 and 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void OnMSActualChanged(AGTQQQSHAREDTYPESLib.MSActualType id, float value);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void OnMSSourceActualChanged(AGTQQQSHAREDTYPESLib.MSActualType id, float value);
        
        /// <summary>
        /// Also mirrors the source variant at DispId 6 exactly. The float setting is keyed by
        /// MSParameterType rather than MSActualType.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void OnMSSettingFromFWChanged(AGTQQQSHAREDTYPESLib.MSParameterType id, float setting);
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void OnMSSourceSettingFromFWChanged(AGTQQQSHAREDTYPESLib.MSParameterType id, float setting);
        
        /// <summary>
        /// The samples count and the abundance array come in as separate arguments, so a handler
        /// should not assume they agree without checking the array's length.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void OnCaptureDataAvailable(AGTQQQSHAREDTYPESLib.QQQScanType scanType, float ms1Mz, float ms2Mz, float dwell, int samples, [In] ref System.Array psaAbundanceArray);
        
        /// <summary>
        /// The flag is typed int rather than bool, so the handler receives the raw integer.
        /// OnErrorStateChanged, by contrast, declares its flag as bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void OnCommunicationChanged(int bCommunicationUp);
        
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void OnRunStateChanged(int bRunStarted);
        
        /// <summary>
        /// Takes no arguments, so the handler learns only that the event was raised.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void OnRemoteShutdown();
        
        /// <summary>
        /// The description is marshaled as a BSTR into a managed string alongside a bool state
        /// flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void OnErrorStateChanged(bool bErrorState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void OnRunTimeChanged(double time);
        
        /// <summary>
        /// Carries only the new segment identifier, not the previous one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void OnTimeSegmentChanged(int newTimeSegmentID);
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void OnSourceChanged(AGTQQQSHAREDTYPESLib.MSSourceType id);
        
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void OnIonModeChanged(AGTQQQSHAREDTYPESLib.MSIonMode id);
        
        /// <summary>
        /// Takes a MSPolarityFlags value, while the neighbouring callbacks take plain state enums
        /// from the same shared-types library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void OnIonPolarityChanged(AGTQQQSHAREDTYPESLib.MSPolarityFlags id);
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void OnDiverterValveStateChanged(AGTQQQSHAREDTYPESLib.DiverterValveState id);
        
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void OnCDSValveStateChanged(AGTQQQSHAREDTYPESLib.CDSValveState id);
        
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void OnCollisionGasStateChanged(AGTQQQSHAREDTYPESLib.ControlState id);
        
        /// <summary>
        /// Has the same int-flag shape as OnAnalyzerZonesInToleranceChanged at DispId 29, so the
        /// two are distinguished only by DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void OnZonesInToleranceChanged(int bInTolerance);
        
        /// <summary>
        /// Delivers two SAFEARRAYs by reference. Any correspondence between the addresses and the
        /// readings is up to the caller, not this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void OnMSEPeekDataAvailable([In] ref System.Array psaAddresses, [In] ref System.Array psaReadings);
        
        /// <summary>
        /// FaultState is resolved from this namespace rather than AGTQQQSHAREDTYPESLib. The
        /// parameter shares its type's name, so inside an implementation the identifier refers to
        /// the parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void OnFaultState(FaultState FaultState, bool bInFaultState, bool bInSevereFaultState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);
        
        /// <summary>
        /// This and OnCCGasNotReadyChanged use the same int not-ready flag shape as the APPI lamp
        /// callback at DispId 32.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void OnCDSValveNotReadyChanged(int bNotReady);
        
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void OnCCGasNotReadyChanged(int bNotReady);
        
        /// <summary>
        /// Like FaultState, QQQState is a type from this namespace, not from the shared-types
        /// library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void OnQQQStateChanged(QQQState newState);

        /// <summary>
        /// Each argument is a VARIANT (UnmanagedType.Struct) passed by reference and surfaced as
        /// object. The handler must therefore inspect the runtime type of each value before
        /// casting; nothing here fixes whether it holds an array or a scalar.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        void OnMSActualsChanged(
            [MarshalAs(UnmanagedType.Struct)][In] ref object pvToStrings,
            [MarshalAs(UnmanagedType.Struct)][In] ref object pvIds,
            [MarshalAs(UnmanagedType.Struct)][In] ref object pvValues);

        /// <summary>
        /// the arg is BSTR
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        void OnFirmwareVersionAvailable(
            [MarshalAs(UnmanagedType.BStr)][In] string bstrVersionID);

        /// <summary>
        /// Mirrors OnZonesInToleranceChanged at DispId 20 with an identical signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        void OnAnalyzerZonesInToleranceChanged(int bInTolerance);

        /// <summary>
        /// Like OnErrorIssued at DispId 33, this carries only a BSTR description with no
        /// accompanying state flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        void OnWarningIssued([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

        [System.Runtime.InteropServices.DispIdAttribute(31)]
        void OnAPPILampStateChanged(AGTQQQSHAREDTYPESLib.ControlState id);

        [System.Runtime.InteropServices.DispIdAttribute(32)]
        void OnAPPILampNotReadyChanged(int bNotReady);

        [System.Runtime.InteropServices.DispIdAttribute(33)]
        void OnErrorIssued([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

        /// <summary>
        /// Takes the same seven parameters as OnDataRecordAvailable in the same order, followed by
        /// two extra floats. A handler for both can share code for the common leading arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        void OnDataRecordAvailable2(double time, double tic, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray, int isPeakDetected, float basePeakMz, int basePeakAbundance, float Fragmentor, float CollisionEnergy);

        /// <summary>
        /// Receives three SAFEARRAYs by reference, with no scalar arguments. Their shapes and
        /// element types must be checked at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        void OnDataAtomAvailable([In] ref System.Array psaScan, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray);

        /// <summary>
        /// The information arrives as a single BSTR string. Any structure inside it is not
        /// described by this signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        void OnScheduleMRMInfoAvailable([In][MarshalAs(UnmanagedType.BStr)] string bstrSMRMInfo);

    }
    
    /// <summary>
    /// ComVisible(false) keeps this delegate out of COM type export. Its parameter list must stay
    /// identical to OnDataRecordAvailable, including ref, [In] and MarshalAs, so that the
    /// callback's arguments can be passed straight through to it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnDataRecordAvailableEventHandler(double time, double tic, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray, int isPeakDetected, float basePeakMz, int basePeakAbundance);

    /// <summary>
    /// Matches OnRampDataAvailable parameter for parameter, with both arrays passed by ref.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnRampDataAvailableEventHandler(float ionMass, AGTQQQSHAREDTYPESLib.MSParameterType paramID, [In] ref System.Array psaParamValueArray, [In] ref System.Array psaAbundanceArray);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSActualChangedEventHandler(AGTQQQSHAREDTYPESLib.MSActualType id, float value);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSSourceActualChangedEventHandler(AGTQQQSHAREDTYPESLib.MSActualType id, float value);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSSettingFromFWChangedEventHandler(AGTQQQSHAREDTYPESLib.MSParameterType id, float setting);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSSourceSettingFromFWChangedEventHandler(AGTQQQSHAREDTYPESLib.MSParameterType id, float setting);

    /// <summary>
    /// Keeps the [In] ref array of OnCaptureDataAvailable, so a handler receives the same array
    /// reference the callback got.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCaptureDataAvailableEventHandler(AGTQQQSHAREDTYPESLib.QQQScanType scanType, float ms1Mz, float ms2Mz, float dwell, int samples, [In] ref System.Array psaAbundanceArray);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCommunicationChangedEventHandler(int bCommunicationUp);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnRunStateChangedEventHandler(int bRunStarted);

    /// <summary>
    /// Has an empty parameter list to match OnRemoteShutdown.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnRemoteShutdownEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnRunTimeChangedEventHandler(double time);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnTimeSegmentChangedEventHandler(int newTimeSegmentID);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnSourceChangedEventHandler(AGTQQQSHAREDTYPESLib.MSSourceType id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnIonModeChangedEventHandler(AGTQQQSHAREDTYPESLib.MSIonMode id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnIonPolarityChangedEventHandler(AGTQQQSHAREDTYPESLib.MSPolarityFlags id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnDiverterValveStateChangedEventHandler(AGTQQQSHAREDTYPESLib.DiverterValveState id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCDSValveStateChangedEventHandler(AGTQQQSHAREDTYPESLib.CDSValveState id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCollisionGasStateChangedEventHandler(AGTQQQSHAREDTYPESLib.ControlState id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnZonesInToleranceChangedEventHandler(int bInTolerance);

    /// <summary>
    /// Mirrors OnMSEPeekDataAvailable with both arrays by ref.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSEPeekDataAvailableEventHandler([In] ref System.Array psaAddresses, [In] ref System.Array psaReadings);

    /// <summary>
    /// Uses the QQQState type from this namespace, as the interface method does.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnQQQStateChangedEventHandler(QQQState newState);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnAnalyzerZonesInToleranceChangedEventHandler(int bInTolerance);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnAPPILampStateChangedEventHandler(AGTQQQSHAREDTYPESLib.ControlState id);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnAPPILampNotReadyChangedEventHandler(int bNotReady);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCDSValveNotReadyChangedEventHandler(int bNotReady);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnCCGasNotReadyChangedEventHandler(int bNotReady);

    /// <summary>
    /// Carries the nine-parameter signature of OnDataRecordAvailable2, not the seven-parameter one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnDataRecordAvailable2EventHandler(double time, double tic, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray, int isPeakDetected, float basePeakMz, int basePeakAbundance, float Fragmentor, float CollisionEnergy);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler([In] ref System.Array psaScan, [In] ref System.Array psaMzArray, [In] ref System.Array psaAbundanceArray);

    /// <summary>
    /// Keeps the BStr marshaling on the description so the delegate and the callback agree on
    /// string handling.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnErrorStateChangedEventHandler(bool bErrorState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

    /// <summary>
    /// Repeats the parameter named like its FaultState type, as declared on the interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnFaultStateEventHandler(FaultState FaultState, bool bInFaultState, bool bInSevereFaultState, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

    /// <summary>
    /// The three ref object VARIANT parameters are kept so a handler sees the same boxed values as
    /// the callback.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnMSActualsChangedEventHandler([MarshalAs(UnmanagedType.Struct)][In] ref object pvToStrings, [MarshalAs(UnmanagedType.Struct)][In] ref object pvIds, [MarshalAs(UnmanagedType.Struct)][In] ref object pvValues);

    /// <summary>
    /// Single BSTR parameter, matching OnFirmwareVersionAvailable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnFirmwareVersionAvailableEventHandler([MarshalAs(UnmanagedType.BStr)][In] string bstrVersionID);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnWarningIssuedEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnErrorIssuedEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDescription);

    /// <summary>
    /// Matches OnScheduleMRMInfoAvailable, the last callback, with its BSTR argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _ITallalorQqQDriverEvents_OnScheduleMRMInfoAvailableEventHandler([In][MarshalAs(UnmanagedType.BStr)] string bstrSMRMInfo);
}

#pragma warning restore 1591
