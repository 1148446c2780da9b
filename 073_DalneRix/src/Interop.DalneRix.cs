/*
 * Declares the managed face of a registered COM driver object, plus two enums that go with it.
 * Each member of TallalorQqQDriverClass is an extern stub with no managed body. The runtime
 * forwards every call to the native object through the interface the member implements. Strings
 * cross as BSTR or as null-terminated wide strings, and arrays cross as System.Array. The native
 * side sends data back through the OnDataAtomAvailable event. DriverMode supplies the values for
 * the DriverMode property, while FaultState is declared here but no member of the class refers to
 * it.
 */
namespace DalneRix
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    using AGTQQQSHAREDTYPESLib;

    /// <summary>
    /// A COM-imported class: `new TallalorQqQDriverClass()` creates the registered COM object with
    /// this CLSID, and every member below runs in that native object rather than in managed code.
    /// The event interface name in ComSourceInterfaces is ended by the double null the attribute's
    /// list format expects. Removing that entry cuts the link to the
    /// _ITallalorQqQDriverEvents_Event event sink.
    /// </summary>
    [ComImport]
    [Guid("85361E2E-F039-4C67-9C1D-F6965362D060")]
    [ComSourceInterfaces("DalneRix._ITallalorQqQDriverEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class TallalorQqQDriverClass : ITallalorQqQDriver, TallalorQqQDriver, _ITallalorQqQDriverEvents_Event, 
        AGTQQQDEVICEINFOLib.IPersistFile
    {
    
        /// <summary>
        /// DispId gives the dispatch identifier used for late-bound IDispatch calls, so each number
        /// must keep matching the native object. The filename is marshalled as a BSTR, and a null
        /// string arrives as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void LoadXmlFile([In, MarshalAs(UnmanagedType.BStr)] string filename);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SaveXmlFile([In, MarshalAs(UnmanagedType.BStr)] string filename);

        /// <summary>
        /// GoOnline takes no arguments. GoOnline2, further down, is the variant that takes an
        /// integer flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void GoOnline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void GoOffline();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void PumpDown();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Vent();

        /// <summary>
        /// The MassFilterStage value comes from the shared types library and is passed by value.
        /// This call returns nothing to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void ReadQuadFrequency([In] MassFilterStage n);

        /// <summary>
        /// SpecialName with the get_ prefix marks this as an accessor of an indexed property. No C#
        /// property wraps it here, so callers call get_SourceActualValue(id) by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(20)]
        public virtual extern float get_SourceActualValue(MSActualType paramID);

        /// <summary>
        /// Both arrays are created on the native side and handed back through out parameters as
        /// SAFEARRAYs, so callers don't allocate or size them first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void GetAllSourceActualValues(out System.Array psaIDArray, out System.Array psaValueArray);

        /// <summary>
        /// Same shape as get_SourceActualValue, under its own DispId. The result is a
        /// single-precision float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(22)]
        public virtual extern float get_ActualValue(MSActualType paramID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void GetAllActualValues(out System.Array psaIDArray, out System.Array psaValueArray);

        /// <summary>
        /// Reads one setting by MSParameterType rather than MSActualType. FW is a name used as it
        /// stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(25)]
        public virtual extern float get_SourceParamSettingFromFW([In] MSParameterType paramID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void GetAllSourceParamSettingsFromFW(out System.Array psaIDArray, out System.Array psaValueArray);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(27)]
        public virtual extern float get_ParamSettingFromFW([In] MSParameterType paramID);

        /// <summary>
        /// Like GetAllSourceParamSettingsFromFW, this returns two native-created arrays through out
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void GetAllParamSettingsFromFW(out System.Array psaIDArray, out System.Array psaValueArray);

        /// <summary>
        /// LoadLPFile and SaveLPFile take no file name, so the native object chooses the file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void LoadLPFile();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern void SaveLPFile();

        /// <summary>
        /// The getter and setter below share DispId 32, which makes them the two halves of one
        /// indexed property keyed by MSParameterType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(32)]
        public virtual extern LinearParameters get_LinearParameters([In] MSParameterType paramID);

        /// <summary>
        /// pVal is passed by ref, so the native side gets a pointer to the caller's
        /// LinearParameters value and not a by-value struct argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(32)]
        public virtual extern void set_LinearParameters([In] MSParameterType paramID, [In] ref LinearParameters pVal);

        /// <summary>
        /// The arrays are ref but marked In only, so the marshaler doesn't copy native changes back
        /// into the caller's arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void SendSimpleParameterAtom([In] MSSourceType sourceID, [In] MSIonMode mode, [In] MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern void SendNullParameterAtom();

        /// <summary>
        /// Takes the same first five arguments as SendSimpleParameterAtom, plus two more In-only
        /// arrays, psaMzs and psaDwells.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern void SendMultipleParameterAtom([In] MSSourceType sourceID, [In] MSIonMode mode, [In] MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings, [In] ref System.Array psaMzs, [In] ref System.Array psaDwells);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern void MSOn();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern void MSOff();

        /// <summary>
        /// RampParameters is passed by ref, In only, so the native side reads the caller's struct
        /// through a pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern void Ramp([In] ref RampParameters pRampParams);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern void Capture([In] ref CaptureParameters pCaptureParams);

        /// <summary>
        /// The data file can be opened three ways: OpenDataFile with no arguments, OpenDataFile2
        /// with one int flag, and OpenDataFile1 with two int flags. Each has its own DispId, 41, 42
        /// or 101.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        public virtual extern void OpenDataFile();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern void OpenDataFile2([In] int flag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern void CloseDataFile();

        /// <summary>
        /// nScans is a signed 32-bit count passed straight through. This declaration does no range
        /// check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern void StartAcq([In] int nScans);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern void StopAcq();

        /// <summary>
        /// The getter and setter share DispId 46 and form one property. The setter passes
        /// MSStatusReg by ref, In only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(46)]
        public virtual extern MSStatusReg get_ShutdownMaskRegister();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(46)]
        public virtual extern void set_ShutdownMaskRegister([In] ref MSStatusReg pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern void ReadInstrumentStatus();

        /// <summary>
        /// StartupCommunication, ShutdownCommunication, InitializeDevice and CommunicationProc are
        /// all argument-free, void calls into the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void StartupCommunication();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void ShutdownCommunication();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern void InitializeDevice();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern void CommunicationProc();

        /// <summary>
        /// Like SendMultipleParameterAtom, except it takes two m/z arrays, psaMs1Mzs and psaMs2Mzs,
        /// in place of one. All arrays are In only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern void SendMultipleMRMParameterAtom([In] MSSourceType sourceID, [In] MSIonMode mode, [In] MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings, [In] ref System.Array psaMs1Mzs, [In] ref System.Array psaMs2Mzs, [In] ref System.Array psaDwells);

        /// <summary>
        /// pIUnkSBS is marshalled as a raw IUnknown pointer, so any COM-visible object can be
        /// passed. deviceID is a plain by-value int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void ConnectSBS([In, MarshalAs(UnmanagedType.IUnknown)] object pIUnkSBS, int deviceID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void DisconnectSBS();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern void RegisterSignalsWithSBS();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern void RemoveSignalsFromSBS();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern void RegisterSpectraWithSBS();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern void RemoveSpectraFromSBS();

        /// <summary>
        /// MSStopMode and the double time are passed by value. The declaration doesn't constrain
        /// either one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern void SetStopRunParameters([In] MSStopMode mode, [In] double time);

        /// <summary>
        /// bEnable is an int, not a bool, so callers pass an explicit integer such as 0 or 1.
        /// peakWidth is a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern void SetTimeFilter([In] int bEnable, [In] double peakWidth);

        /// <summary>
        /// bCreateSBS is an int flag passed by value, as with the other b-prefixed parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern void GoOnline2([In] int bCreateSBS);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern void SendAcqParamsToFW([In] int bSendFirstTimeSegmentOnly);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(73)]
        public virtual extern void MSStandby();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern void ArmAPGRemote();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(78)]
        public virtual extern void StartAcqBackground();

        /// <summary>
        /// The two segment IDs pick which settings come back. The ID and setting arrays are
        /// returned through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(80)]
        public virtual extern void GetAllSourceParamSettings([In] int timeSegmentID, [In] int scanSegmentID, out System.Array psaIDsOut, out System.Array psaSettingsOut);

        /// <summary>
        /// The address array is passed ref, In only. This declaration returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(81)]
        public virtual extern void MSEPeek([In] ref System.Array psaAddresses);
        
        /// <summary>
        /// The addresses and settings arrays both go in as In-only refs, and nothing is copied
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(82)]
        public virtual extern void MSEPoke([In] ref System.Array psaAddresses, [In] ref System.Array psaSettings);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(83)]
        public virtual extern void ClearSignals();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(84)]
        public virtual extern void ClearSpectra();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(99)]
        public virtual extern void SendQQQHWParams();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        public virtual extern void OpenDataFile1([In] int bWriteContentsDotXmlFile, [In] int bCopyTuneFile);
        
        /// <summary>
        /// The whole change set crosses as one BSTR string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        public virtual extern void SendRunTimeChanges([In, MarshalAs(UnmanagedType.BStr)] string changeMethodXmlString);

        /// <summary>
        /// ppsaScanTimes is the only array here marked both In and Out, so whatever array the
        /// native side leaves in it replaces the caller's reference. The cycle time comes back
        /// through the out float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        public virtual extern void CalculateScanCycleTime([In] ref System.Array ppsaScanPoints, [In, Out] ref System.Array ppsaScanTimes, [In] int bPolaritySwitch, out float pCycleTime);
        
        /// <summary>
        /// The cycle time is computed from dwell times alone. The int polarity flag is passed as in
        /// CalculateScanCycleTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(108)]
        public virtual extern void CalculateSIMCycleTime([In] ref System.Array ppsaDwellTimes, [In] int bPolaritySwitch, out float pCycleTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        public virtual extern void ClearInstrumentFaults();
        
        /// <summary>
        /// nPort is a signed 16-bit short. A port above 32767 can only be given as its bit pattern,
        /// for example unchecked((short)50000), which is -15536.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(118)]
        public virtual extern void GetConfiguration([In, MarshalAs(UnmanagedType.BStr)] string bstrIPAddress, [In] short nPort);

        /// <summary>
        /// Three separate BSTR strings. A null string in any of them arrives as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(121)]
        public virtual extern void SendSampleInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrMethod, [In, MarshalAs(UnmanagedType.BStr)] string bstrSamplePosition, [In, MarshalAs(UnmanagedType.BStr)] string bstrBarcode);

        /// <summary>
        /// Both arrays are In-only refs, and the native side's changes are not copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(125)]
        public virtual extern void SendMSParamChange([In] ref System.Array ppsaIDs, [In] ref System.Array ppsaSettings);

        /// <summary>
        /// These properties have no DispId attribute. Each accessor maps onto the matching member
        /// of the interface the class implements.
        /// </summary>
        public virtual extern DriverMode DriverMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern MSSourceType SourceInstalled { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The returned BSTR is copied into a managed string by the marshaler, which then frees the
        /// native string.
        /// </summary>
        public virtual extern string InstrumentName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The driver's scan data atoms (_ITallalorQqQDriverEvents_Event).
        /// </summary>
        public virtual extern event _ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler OnDataAtomAvailable;

        /// <summary>
        /// The members from here on come from IPersistFile. They carry no DispId and use LPWStr,
        /// null-terminated UTF-16, strings instead of BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out Guid pClassID);

        /// <summary>
        /// Declared void, so any failure HRESULT becomes an exception, and every success code
        /// returns normally with no value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty();

        /// <summary>
        /// dwMode carries STGM access-mode flags as an unsigned 32-bit value, following
        /// IPersistFile.Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Load([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [In] uint dwMode);

        /// <summary>
        /// fRemember is an int flag passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName, [In] int fRemember);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveCompleted([In, MarshalAs(UnmanagedType.LPWStr)] string pszFileName);

        /// <summary>
        /// The marshaler copies the returned wide string into a managed string and frees the native
        /// buffer with CoTaskMemFree.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCurFile([MarshalAs(UnmanagedType.LPWStr)] out string ppszFileName);
    }

    /// <summary>
    /// The Guid attribute names this enum in the type library. The numeric values must match the
    /// native numbering, so setting DriverMode to DriverMode_Tune sends 1.
    /// </summary>
    [Guid("F7F08F8A-C8A9-11D9-9461-00E08161165F")]
    public enum DriverMode
    {

        DriverMode_Acquisition = 0,

        DriverMode_Tune = 1,

        DriverMode_Diag = 2,

        DriverMode_Optimator = 3,
    }

    /// <summary>
    /// FaultState_Cleared is 0, FaultState_NonSevere is 1 and FaultState_Severe is 2. No member of
    /// the driver class above takes or returns this enum.
    /// </summary>
    [Guid("FD5C626C-A988-11DA-9584-00E08161165F")]
    public enum FaultState
    {

        FaultState_Cleared = 0,

        FaultState_NonSevere = 1,

        FaultState_Severe = 2,
    }
}
