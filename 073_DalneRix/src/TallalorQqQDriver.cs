namespace DalneRix
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    
    
    /// <summary>
    /// Peak-finding choice shared with native code as an integer. Apex is 0, so an unset value
    /// selects Apex.
    /// </summary>
    [Guid("6B515137-4252-11DA-94FA-00E08161165F")]
    public enum PFAlgorithm
    {
        
        // Values: 0
        PFAlgorithm_Apex = 0,
        
        // Values: 1
        PFAlgorithm_GaussianFit = 1,
    }
    
    /// <summary>
    /// Blittable value type passed across COM by value and by reference. Sequential layout with
    /// Pack=4 keeps four consecutive 4-byte floats at offsets 0, 4, 8 and 12, 16 bytes in all.
    /// Reordering, adding or widening a field changes what the native side reads for every member
    /// after it.
    /// </summary>
    [Guid("4723AD3A-C8AA-11D9-9461-00E08161165F")]
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct LinearParameters
    {
        
        /// <summary>
        /// Field order is part of the binary layout. The positive-mode slope and offset come first,
        /// then the negative-mode pair, and get_LinearParameters and set_LinearParameters both move
        /// the struct with exactly this order.
        /// </summary>
        public float posModeSlope;
        
        public float posModeOffset;
        
        public float negModeSlope;
        
        public float negModeOffset;
    }
    
    /// <summary>
    /// The numbering is fixed by the COM type and travels as a plain integer. Zero is Unknown, so a
    /// default-initialised or cleared value reads as Unknown, not Off. Renumbering or inserting
    /// members would shift every state after it.
    /// </summary>
    [Guid("D48AEB26-D56E-11DA-95BD-00E08161165F")]
    public enum QQQState
    {
        
        // Values: 0
        QQQState_Unknown = 0,
        
        // Values: 1
        QQQState_Off = 1,
        
        // Values: 2
        QQQState_Standby = 2,
        
        // Values: 3
        QQQState_On = 3,
        
        // Values: 4
        QQQState_Venting = 4,
        
        // Values: 5
        QQQState_Vented = 5,
        
        // Values: 6
        QQQState_PumpingDown = 6,
        
        // Values: 7
        QQQState_BackgroundAcq = 7,
        
        // Values: 8
        QQQState_Run = 8,
    }
    
    /// <summary>
    /// Dispatch interface for driving the instrument. FDual plus FDispatchable means calls can bind
    /// through the vtable or through IDispatch by DispId. The DispIds have gaps and are not in
    /// declaration order, so a member's DispId must never be renumbered or reused. Both the Guid
    /// and the member order must stay as they are, or late-bound and early-bound callers stop
    /// finding the members they expect.
    /// </summary>
    [ComImport]
    [Guid("1A0D2949-0D79-4784-87CD-C00B8A2C6DD8")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITallalorQqQDriver
    {
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( BSTR)
        // Parameter names: [In] filename
        [DispId(1)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void LoadXmlFile([In] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( BSTR)
        // Parameter names: [In] filename
        [DispId(2)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SaveXmlFile([In] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(9)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GoOnline();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(10)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GoOffline();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(11)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void PumpDown();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(12)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Vent();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void (MassFilterStage)
        // Parameter names: [In] n
        [DispId(14)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ReadQuadFrequency([In] AGTQQQSHAREDTYPESLib.MassFilterStage n);
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: float ( MSActualType)
        // Parameter names: paramID
        [DispId(20)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        float get_SourceActualValue(AGTQQQSHAREDTYPESLib.MSActualType paramID);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] ( MSActualType)*, [SAFEARRAY] (I4)*)
        // Parameter names: [Out] psaIDArray, [Out] psaValueArray
        [DispId(21)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllSourceActualValues([Out()] out System.Array psaIDArray, [Out()] out System.Array psaValueArray);
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: float ( MSActualType)
        // Parameter names: paramID
        [DispId(22)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        float get_ActualValue(AGTQQQSHAREDTYPESLib.MSActualType paramID);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] ( MSActualType)*, [SAFEARRAY] (I4)*)
        // Parameter names: [Out] psaIDArray, [Out] psaValueArray
        [DispId(23)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllActualValues([Out()] out System.Array psaIDArray, [Out()] out System.Array psaValueArray);
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: float ( MSParameterType)
        // Parameter names: [In] paramID
        [DispId(25)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        float get_SourceParamSettingFromFW([In] AGTQQQSHAREDTYPESLib.MSParameterType paramID);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] ( MSParameterType)*, [SAFEARRAY] (I4)*)
        // Parameter names: [Out] psaIDArray, [Out] psaValueArray
        [DispId(26)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllSourceParamSettingsFromFW([Out()] out System.Array psaIDArray, [Out()] out System.Array psaValueArray);
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: float ( MSParameterType)
        // Parameter names: [In] paramID
        [DispId(27)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        float get_ParamSettingFromFW([In] AGTQQQSHAREDTYPESLib.MSParameterType paramID);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] ( MSParameterType)*, [SAFEARRAY] (I4)*)
        // Parameter names: [Out] psaIDArray, [Out] psaValueArray
        [DispId(28)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllParamSettingsFromFW([Out()] out System.Array psaIDArray, [Out()] out System.Array psaValueArray);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(30)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void LoadLPFile();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(31)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SaveLPFile();
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: ( LinearParameters)
        // Parameter names: [In] paramID
        [DispId(32)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        LinearParameters get_LinearParameters([In] AGTQQQSHAREDTYPESLib.MSParameterType paramID);
        
        // Member/invoke kind: DISPATCH_PROPERTYPUT
        // Types: void ( MSParameterType, LinearParameters*)
        // Parameter names: [In] paramID, [In] pVal
        [DispId(32)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void set_LinearParameters([In] AGTQQQSHAREDTYPESLib.MSParameterType paramID, [In] ref LinearParameters pVal);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( MSSourceType, MSIonMode, MSPolarityFlags, [SAFEARRAY] ( MSParameterType)*, [SAFEARRAY] (I4)*)
        // Parameter names: [In] sourceID, [In] mode, [In] polarity, [In] psaSourceParamIDs, [In] psaSettings
        [DispId(33)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendSimpleParameterAtom([In] AGTQQQSHAREDTYPESLib.MSSourceType sourceID, [In] AGTQQQSHAREDTYPESLib.MSIonMode mode, [In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(34)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendNullParameterAtom();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( MSSourceType, MSIonMode, MSPolarityFlags, [SAFEARRAY] ( MSParameterType)*, [SAFEARRAY] (I4)*, [SAFEARRAY] (R8)*, [SAFEARRAY] (R8)*)
        // Parameter names: [In] sourceID, [In] mode, [In] polarity, [In] psaSourceParamIDs, [In] psaSettings, [In] psaMzs, [In] psaDwells
        [DispId(35)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendMultipleParameterAtom([In] AGTQQQSHAREDTYPESLib.MSSourceType sourceID, [In] AGTQQQSHAREDTYPESLib.MSIonMode mode, [In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings, [In] ref System.Array psaMzs, [In] ref System.Array psaDwells);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(36)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void MSOn();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(37)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void MSOff();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( RampParameters*)
        // Parameter names: [In] pRampParams
        [DispId(38)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Ramp([In] ref AGTQQQSHAREDTYPESLib.RampParameters pRampParams);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( CaptureParameters*)
        // Parameter names: [In] pCaptureParams
        [DispId(39)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Capture([In] ref AGTQQQSHAREDTYPESLib.CaptureParameters pCaptureParams);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(41)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void OpenDataFile();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void (I4)
        // Parameter names: [In] flag
        [DispId(42)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void OpenDataFile2([In] int flag);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(43)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CloseDataFile();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void (I4)
        // Parameter names: [In] nScans
        [DispId(44)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void StartAcq([In] int nScans);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(45)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void StopAcq();
        
        // Member/invoke kind: DISPATCH_PROPERTYGET
        // Types: ( MSStatusReg)
        [DispId(46)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        AGTQQQSHAREDTYPESLib.MSStatusReg get_ShutdownMaskRegister();
        
        // Member/invoke kind: DISPATCH_PROPERTYPUT
        // Types: void ( MSStatusReg*)
        // Parameter names: [In] pVal
        [DispId(46)]
        [SpecialName]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void set_ShutdownMaskRegister([In] ref AGTQQQSHAREDTYPESLib.MSStatusReg pVal);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(47)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ReadInstrumentStatus();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(50)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void StartupCommunication();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(51)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ShutdownCommunication();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(52)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void InitializeDevice();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(53)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CommunicationProc();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( MSSourceType, MSIonMode, MSPolarityFlags, [SAFEARRAY] ( MSParameterType)*, [SAFEARRAY] (I4)*, [SAFEARRAY] (R8)*, [SAFEARRAY] (R8)*, [SAFEARRAY] (R8)*)
        // Parameter names: [In] sourceID, [In] mode, [In] polarity, [In] psaSourceParamIDs, [In] psaSettings, [In] psaMs1Mzs, [In] psaMs2Mzs, [In] psaDwells
        [DispId(54)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendMultipleMRMParameterAtom([In] AGTQQQSHAREDTYPESLib.MSSourceType sourceID, [In] AGTQQQSHAREDTYPESLib.MSIonMode mode, [In] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [In] ref System.Array psaSourceParamIDs, [In] ref System.Array psaSettings, [In] ref System.Array psaMs1Mzs, [In] ref System.Array psaMs2Mzs, [In] ref System.Array psaDwells);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( IUnknown*, I4)
        // Parameter names: [In] pIUnkSBS, deviceID
        [DispId(55)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ConnectSBS([In] [MarshalAs(UnmanagedType.IUnknown)] object pIUnkSBS, int deviceID);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(56)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DisconnectSBS();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(57)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void RegisterSignalsWithSBS();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(58)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void RemoveSignalsFromSBS();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(59)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void RegisterSpectraWithSBS();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(60)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void RemoveSpectraFromSBS();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( MSStopMode, R8)
        // Parameter names: [In] mode, [In] time
        [DispId(62)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetStopRunParameters([In] AGTQQQSHAREDTYPESLib.MSStopMode mode, [In] double time);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( I4, R8)
        // Parameter names: [In] bEnable, [In] peakWidth
        [DispId(64)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SetTimeFilter([In] int bEnable, [In] double peakWidth);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( I4)
        // Parameter names: [In] bCreateSBS
        [DispId(69)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GoOnline2([In] int bCreateSBS);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( I4)
        // Parameter names: [In] bSendFirstTimeSegmentOnly
        [DispId(70)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendAcqParamsToFW([In] int bSendFirstTimeSegmentOnly);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(73)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void MSStandby();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(77)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ArmAPGRemote();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(78)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void StartAcqBackground();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( I4, I4, [SAFEARRAY] (I4)*, [SAFEARRAY] (I4)*)
        // Parameter names: [In] timeSegmentID, [In] scanSegmentID, [Out] psaIDsOut, [Out] psaSettingsOut
        [DispId(80)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetAllSourceParamSettings([In] int timeSegmentID, [In] int scanSegmentID, [Out()] out System.Array psaIDsOut, [Out()] out System.Array psaSettingsOut);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] (R8)*)
        // Parameter names: [In] psaAddresses
        [DispId(81)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void MSEPeek([In] ref System.Array psaAddresses);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] (R8)*, [SAFEARRAY] (I4)*)
        // Parameter names: [In] psaAddresses, [In] psaSettings
        [DispId(82)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void MSEPoke([In] ref System.Array psaAddresses, [In] ref System.Array psaSettings);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(83)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ClearSignals();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(84)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ClearSpectra();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(99)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendQQQHWParams();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( I4, I4)
        // Parameter names: [In] bWriteContentsDotXmlFile, [In] bCopyTuneFile
        [DispId(101)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void OpenDataFile1([In] int bWriteContentsDotXmlFile, [In] int bCopyTuneFile);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( BSTR)
        // Parameter names: [In] changeMethodXmlString
        [DispId(104)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendRunTimeChanges([In] [MarshalAs(UnmanagedType.BStr)] string changeMethodXmlString);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] (R8)*, [SAFEARRAY] (R8)*, I4, R4*)
        // Parameter names: [In] ppsaScanPoints, [In, Out] ppsaScanTimes, [In] bPolaritySwitch, [Out] pCycleTime
        [DispId(107)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CalculateScanCycleTime([In] ref System.Array ppsaScanPoints, [In] [Out()] ref System.Array ppsaScanTimes, [In] int bPolaritySwitch, [Out()] out float pCycleTime);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] (R8)*, I4, R4*)
        // Parameter names: [In] ppsaDwellTimes, [In] bPolaritySwitch, [Out] pCycleTime
        [DispId(108)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CalculateSIMCycleTime([In] ref System.Array ppsaDwellTimes, [In] int bPolaritySwitch, [Out()] out float pCycleTime);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ()
        [DispId(110)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void ClearInstrumentFaults();
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( BSTR, I2)
        // Parameter names: [In] bstrIPAddress, [In] nPort
        [DispId(118)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetConfiguration([In] [MarshalAs(UnmanagedType.BStr)] string bstrIPAddress, [In] short nPort);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( BSTR, BSTR, BSTR)
        // Parameter names: [In] bstrMethod, [In] bstrSamplePosition, [In] bstrBarcode
        [DispId(121)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendSampleInfo([In] [MarshalAs(UnmanagedType.BStr)] string bstrMethod, [In] [MarshalAs(UnmanagedType.BStr)] string bstrSamplePosition, [In] [MarshalAs(UnmanagedType.BStr)] string bstrBarcode);
        
        // Member/invoke kind: DISPATCH_METHOD
        // Types: void ( [SAFEARRAY] (I4)*, [SAFEARRAY] (I4)*)
        // Parameter names: [In] ppsaIDs, [In] ppsaSettings
        [DispId(125)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void SendMSParamChange([In] ref System.Array ppsaIDs, [In] ref System.Array ppsaSettings);
        // The driver's mode, installed source and instrument name, which the optimizer (part 063) reads and sets.
        DriverMode DriverMode { get; set; }
        AGTQQQSHAREDTYPESLib.MSSourceType SourceInstalled { get; }
        string InstrumentName { get; }
    }
}
