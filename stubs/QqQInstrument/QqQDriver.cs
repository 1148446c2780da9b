// Stand-in for the triple quadrupole's driver (the COM server behind 073's TallalorQqQDriverClass), reached through its instrument
// object (QqQDDIMO): a connected, idle QQQ with an ESI source. It keeps the driver mode it is set (starting in acquisition mode)
// and reports its mass range and parameter ranges, the instrument's fixed capabilities; it hands on the scans its instrument object
// acquires (QqQDDIMO.Acquire) as data atoms.
using System;
using System.Collections.Generic;
using AGTQQQSHAREDTYPESLib;

namespace QqQInstrument
{
    public class QqQDriver : DalneRix.TallalorQqQDriver, AGTQQQDEVICEINFOLib.IAgtQqQInfo, AGTQQQDEVICEINFOLib.IAgtMSParamsInfo, AGTQQQDEVICEINFOLib.IAgtMSSourcesInfo
    {
        readonly string name;
        DalneRix.DriverMode mode = DalneRix.DriverMode.DriverMode_Acquisition;

        /// <summary>The ranges the instrument accepts: fragmentor (V), collision energy (V), delta EMV (V).</summary>
        static readonly Dictionary<MSParameterType, SteppedRange> ranges = new Dictionary<MSParameterType, SteppedRange>
        {
            { MSParameterType.PARAM_FRAGMENTOR, new SteppedRange { low = 0, high = 400, step = 1 } },
            { MSParameterType.PARAM_COLLENERGY, new SteppedRange { low = 0, high = 200, step = 1 } },
            { MSParameterType.PARAM_DELTAEMV, new SteppedRange { low = -2500, high = 2500, step = 1 } },
        };

        public QqQDriver(string name) { this.name = name; }

        public event DalneRix._ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler OnDataAtomAvailable;

        /// <summary>Hands on a centroid scan of one peak: its header (at the driver's byte offsets: spectrum type 12, scan segment
        /// 24, ion of interest 28, base peak 44 and 48, retention time 80, TIC 88, collision energy 108, fragmentor 116) and peak.</summary>
        internal void Scan(int segment, long time, float mz, int abundance, float fragmentor, float collisionEnergy)
        {
            byte[] header = new byte[120];
            Action<int, byte[]> put = (offset, bytes) => bytes.CopyTo(header, offset);
            put(12, BitConverter.GetBytes(1));
            put(24, BitConverter.GetBytes(segment));
            put(28, BitConverter.GetBytes(mz));
            put(44, BitConverter.GetBytes(mz));
            put(48, BitConverter.GetBytes(abundance));
            put(80, BitConverter.GetBytes(time));
            put(88, BitConverter.GetBytes((long)abundance));
            put(108, BitConverter.GetBytes(collisionEnergy));
            put(116, BitConverter.GetBytes(fragmentor));
            Array scan = header, mzs = new[] { mz }, abundances = new[] { abundance };
            DalneRix._ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler handler = OnDataAtomAvailable;
            if (handler != null)
                handler(ref scan, ref mzs, ref abundances);
        }

        public DalneRix.DriverMode DriverMode { get { return mode; } set { mode = value; } }

        public MSSourceType SourceInstalled { get { return MSSourceType.ESI_TBA_Source; } }

        public string InstrumentName { get { return name; } }

        public SteppedRange MzRange { get { return new SteppedRange { low = 5, high = 1400, step = 0.1f }; } }

        public object IAgtMSParamsInfo { get { return this; } }

        public object IAgtMSSourcesInfo { get { return this; } }

        public SteppedRange get_Range(MSParameterType paramID) { return ranges[paramID]; }

        public void GetAllSources(ref Array typeIds, ref Array enabledStatus, ref Array names)
        {
            typeIds = new[] { SourceInstalled };
            enabledStatus = new[] { 1 };
            names = new[] { "ESI" };
        }

        /// <summary>
        /// Every ITallalorQqQDriver command below throws the NotSupportedException built here. A
        /// call such as GoOnline, StartAcq or LoadXmlFile therefore fails at once in this stub,
        /// whereas the instrument's driver carries the command out on the instrument.
        /// </summary>
        static NotSupportedException NotCalled() { return new NotSupportedException("Not called by the optimizer."); }

        void DalneRix.ITallalorQqQDriver.LoadXmlFile(string filename) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SaveXmlFile(string filename) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GoOnline() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GoOffline() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.PumpDown() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.Vent() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ReadQuadFrequency(AGTQQQSHAREDTYPESLib.MassFilterStage n) { throw NotCalled(); }
        float DalneRix.ITallalorQqQDriver.get_SourceActualValue(AGTQQQSHAREDTYPESLib.MSActualType paramID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetAllSourceActualValues(out System.Array psaIDArray, out System.Array psaValueArray) { throw NotCalled(); }
        float DalneRix.ITallalorQqQDriver.get_ActualValue(AGTQQQSHAREDTYPESLib.MSActualType paramID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetAllActualValues(out System.Array psaIDArray, out System.Array psaValueArray) { throw NotCalled(); }
        float DalneRix.ITallalorQqQDriver.get_SourceParamSettingFromFW(AGTQQQSHAREDTYPESLib.MSParameterType paramID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetAllSourceParamSettingsFromFW(out System.Array psaIDArray, out System.Array psaValueArray) { throw NotCalled(); }
        float DalneRix.ITallalorQqQDriver.get_ParamSettingFromFW(AGTQQQSHAREDTYPESLib.MSParameterType paramID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetAllParamSettingsFromFW(out System.Array psaIDArray, out System.Array psaValueArray) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.LoadLPFile() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SaveLPFile() { throw NotCalled(); }
        DalneRix.LinearParameters DalneRix.ITallalorQqQDriver.get_LinearParameters(AGTQQQSHAREDTYPESLib.MSParameterType paramID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.set_LinearParameters(AGTQQQSHAREDTYPESLib.MSParameterType paramID, ref DalneRix.LinearParameters pVal) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendSimpleParameterAtom(AGTQQQSHAREDTYPESLib.MSSourceType sourceID, AGTQQQSHAREDTYPESLib.MSIonMode mode, AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, ref System.Array psaSourceParamIDs, ref System.Array psaSettings) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendNullParameterAtom() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendMultipleParameterAtom(AGTQQQSHAREDTYPESLib.MSSourceType sourceID, AGTQQQSHAREDTYPESLib.MSIonMode mode, AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, ref System.Array psaSourceParamIDs, ref System.Array psaSettings, ref System.Array psaMzs, ref System.Array psaDwells) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.MSOn() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.MSOff() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.Ramp(ref AGTQQQSHAREDTYPESLib.RampParameters pRampParams) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.Capture(ref AGTQQQSHAREDTYPESLib.CaptureParameters pCaptureParams) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.OpenDataFile() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.OpenDataFile2(int flag) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.CloseDataFile() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.StartAcq(int nScans) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.StopAcq() { throw NotCalled(); }
        AGTQQQSHAREDTYPESLib.MSStatusReg DalneRix.ITallalorQqQDriver.get_ShutdownMaskRegister() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.set_ShutdownMaskRegister(ref AGTQQQSHAREDTYPESLib.MSStatusReg pVal) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ReadInstrumentStatus() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.StartupCommunication() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ShutdownCommunication() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.InitializeDevice() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.CommunicationProc() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendMultipleMRMParameterAtom(AGTQQQSHAREDTYPESLib.MSSourceType sourceID, AGTQQQSHAREDTYPESLib.MSIonMode mode, AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, ref System.Array psaSourceParamIDs, ref System.Array psaSettings, ref System.Array psaMs1Mzs, ref System.Array psaMs2Mzs, ref System.Array psaDwells) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ConnectSBS(object pIUnkSBS, int deviceID) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.DisconnectSBS() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.RegisterSignalsWithSBS() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.RemoveSignalsFromSBS() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.RegisterSpectraWithSBS() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.RemoveSpectraFromSBS() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SetStopRunParameters(AGTQQQSHAREDTYPESLib.MSStopMode mode, double time) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SetTimeFilter(int bEnable, double peakWidth) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GoOnline2(int bCreateSBS) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendAcqParamsToFW(int bSendFirstTimeSegmentOnly) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.MSStandby() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ArmAPGRemote() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.StartAcqBackground() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetAllSourceParamSettings(int timeSegmentID, int scanSegmentID, out System.Array psaIDsOut, out System.Array psaSettingsOut) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.MSEPeek(ref System.Array psaAddresses) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.MSEPoke(ref System.Array psaAddresses, ref System.Array psaSettings) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ClearSignals() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ClearSpectra() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendQQQHWParams() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.OpenDataFile1(int bWriteContentsDotXmlFile, int bCopyTuneFile) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendRunTimeChanges(string changeMethodXmlString) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.CalculateScanCycleTime(ref System.Array ppsaScanPoints, ref System.Array ppsaScanTimes, int bPolaritySwitch, out float pCycleTime) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.CalculateSIMCycleTime(ref System.Array ppsaDwellTimes, int bPolaritySwitch, out float pCycleTime) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.ClearInstrumentFaults() { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.GetConfiguration(string bstrIPAddress, short nPort) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendSampleInfo(string bstrMethod, string bstrSamplePosition, string bstrBarcode) { throw NotCalled(); }
        void DalneRix.ITallalorQqQDriver.SendMSParamChange(ref System.Array ppsaIDs, ref System.Array ppsaSettings) { throw NotCalled(); }
    }
}
