/*
 * Receives the event calls of the _ITallalorQqQDriverEvents interface and passes each one to a
 * matching public delegate field. Every event method has the same shape: it checks its own
 * delegate field for null and, if a handler is set, calls it with the arguments unchanged and
 * returns nothing. The fields are independent of each other. Handlers can therefore be assigned in
 * any order and at any time after construction, and setting one affects no other event. The
 * internal constructor clears every field, so a new instance does nothing until handlers are
 * assigned.
 */
using System;
using System.Runtime.InteropServices;
namespace DalneRix
{
    //
    // This Class is used for sinking events of interface type _ITallalorQqQDriverEvents.  To set up the sink helper do the following:
    //  1) Instantiate the sink helper: System.Object oSinkHelper = new _ITallalorQqQDriverEvents_SinkHelper();
    //  2) Setup the callback function delegate: _ITallalorQqQDriverEvents_SinkHelper.<interface_callback>Delegate = new _ITallalorQqQDriverEvents_On<interface_callback>EventHandler(<interface_callback>);
    //  3) Attach the sink helper to the connectable object.
    //
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ITallalorQqQDriverEvents_SinkHelper : _ITallalorQqQDriverEvents
    {
        /// <summary>
        /// Public integer that the constructor sets to 0. No event method in this class reads or
        /// writes it, so any value it holds comes from code outside this class.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// One delegate slot for each event of _ITallalorQqQDriverEvents. Only one handler per
        /// event is stored, so assigning a slot replaces the earlier handler rather than adding to
        /// it. A slot left null means that event is received and silently dropped.
        /// </summary>
        public _ITallalorQqQDriverEvents_OnDataRecordAvailable2EventHandler m_OnDataRecordAvailable2Delegate;
        /// <summary>
        /// Each delegate type matches the signature of the event method that calls it, including
        /// which parameters are passed by ref. Changing an event's parameter list means changing
        /// both the method and its delegate type.
        /// </summary>
        public _ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler m_OnDataAtomAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnScheduleMRMInfoAvailableEventHandler m_OnScheduleMRMInfoAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnDataRecordAvailableEventHandler m_OnDataRecordAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnRampDataAvailableEventHandler m_OnRampDataAvailableDelegate;
        /// <summary>
        /// Called by OnMSActualChanged. OnMSSourceActualChanged takes the same argument types but
        /// uses the next field. A handler assigned here does not receive source events unless it is
        /// also assigned there.
        /// </summary>
        public _ITallalorQqQDriverEvents_OnMSActualChangedEventHandler m_OnMSActualChangedDelegate;
        public _ITallalorQqQDriverEvents_OnMSSourceActualChangedEventHandler m_OnMSSourceActualChangedDelegate;
        /// <summary>
        /// Called by OnMSSettingFromFWChanged. The source variant on the next line has the same
        /// signature but its own slot, so the two events stay apart even if both get the same
        /// handler.
        /// </summary>
        public _ITallalorQqQDriverEvents_OnMSSettingFromFWChangedEventHandler m_OnMSSettingFromFWChangedDelegate;
        public _ITallalorQqQDriverEvents_OnMSSourceSettingFromFWChangedEventHandler m_OnMSSourceSettingFromFWChangedDelegate;
        public _ITallalorQqQDriverEvents_OnCaptureDataAvailableEventHandler m_OnCaptureDataAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnCommunicationChangedEventHandler m_OnCommunicationChangedDelegate;
        public _ITallalorQqQDriverEvents_OnRunStateChangedEventHandler m_OnRunStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnRemoteShutdownEventHandler m_OnRemoteShutdownDelegate;
        public _ITallalorQqQDriverEvents_OnErrorStateChangedEventHandler m_OnErrorStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnRunTimeChangedEventHandler m_OnRunTimeChangedDelegate;
        public _ITallalorQqQDriverEvents_OnTimeSegmentChangedEventHandler m_OnTimeSegmentChangedDelegate;
        public _ITallalorQqQDriverEvents_OnSourceChangedEventHandler m_OnSourceChangedDelegate;
        public _ITallalorQqQDriverEvents_OnIonModeChangedEventHandler m_OnIonModeChangedDelegate;
        public _ITallalorQqQDriverEvents_OnIonPolarityChangedEventHandler m_OnIonPolarityChangedDelegate;
        public _ITallalorQqQDriverEvents_OnDiverterValveStateChangedEventHandler m_OnDiverterValveStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnCDSValveStateChangedEventHandler m_OnCDSValveStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnCollisionGasStateChangedEventHandler m_OnCollisionGasStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnZonesInToleranceChangedEventHandler m_OnZonesInToleranceChangedDelegate;
        public _ITallalorQqQDriverEvents_OnMSEPeekDataAvailableEventHandler m_OnMSEPeekDataAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnFaultStateEventHandler m_OnFaultStateDelegate;
        public _ITallalorQqQDriverEvents_OnCDSValveNotReadyChangedEventHandler m_OnCDSValveNotReadyChangedDelegate;
        public _ITallalorQqQDriverEvents_OnCCGasNotReadyChangedEventHandler m_OnCCGasNotReadyChangedDelegate;
        public _ITallalorQqQDriverEvents_OnQQQStateChangedEventHandler m_OnQQQStateChangedDelegate;
        /// <summary>
        /// Plural counterpart of the single-value slot above. It takes three ref Object values
        /// instead of one type and value pair, so handlers for the two are not interchangeable.
        /// </summary>
        public _ITallalorQqQDriverEvents_OnMSActualsChangedEventHandler m_OnMSActualsChangedDelegate;
        public _ITallalorQqQDriverEvents_OnFirmwareVersionAvailableEventHandler m_OnFirmwareVersionAvailableDelegate;
        public _ITallalorQqQDriverEvents_OnAnalyzerZonesInToleranceChangedEventHandler m_OnAnalyzerZonesInToleranceChangedDelegate;
        public _ITallalorQqQDriverEvents_OnWarningIssuedEventHandler m_OnWarningIssuedDelegate;
        public _ITallalorQqQDriverEvents_OnAPPILampStateChangedEventHandler m_OnAPPILampStateChangedDelegate;
        public _ITallalorQqQDriverEvents_OnAPPILampNotReadyChangedEventHandler m_OnAPPILampNotReadyChangedDelegate;
        public _ITallalorQqQDriverEvents_OnErrorIssuedEventHandler m_OnErrorIssuedDelegate;
        
        /// <summary>
        /// Takes the same arguments as OnDataRecordAvailable plus two trailing float values. The
        /// two events have separate slots, so a handler set for one does not receive the other.
        /// </summary>
        public void OnDataRecordAvailable2(double RunTime, double StartTimeInMinutes, ref Array AverageSamples, ref Array Samples, int BaseSampleRate, float ScanDurationMSec, int TimeSegmentNumber, float ActualMS1DACValue, float ActualMS2DACValue)
        {
            // Without this check, calling a null delegate would throw NullReferenceException back
            // into whoever raised the event.
            if (m_OnDataRecordAvailable2Delegate != null)
            {
                // AverageSamples and Samples are passed by ref. If the handler assigns a new array
                // to either parameter, the caller of this method sees that new reference when the
                // call returns.
                this.m_OnDataRecordAvailable2Delegate(RunTime, StartTimeInMinutes, ref AverageSamples, ref Samples, BaseSampleRate, ScanDurationMSec, TimeSegmentNumber, ActualMS1DACValue, ActualMS2DACValue);
            }
        }
        
        /// <summary>
        /// All three arrays are passed on by ref. A handler may replace any of them, and the
        /// replacement reaches the caller.
        /// </summary>
        public void OnDataAtomAvailable(ref Array Intensity, ref Array Mass, ref Array MSStatus)
        {
            if (m_OnDataAtomAvailableDelegate != null)
            {
                this.m_OnDataAtomAvailableDelegate(ref Intensity, ref Mass, ref MSStatus);
            }
        }
        
        /// <summary>
        /// The string is passed through as received, including null or empty values. Any parsing is
        /// up to the handler.
        /// </summary>
        public void OnScheduleMRMInfoAvailable(string SchedulerMRM)
        {
            if (m_OnScheduleMRMInfoAvailableDelegate != null)
            {
                this.m_OnScheduleMRMInfoAvailableDelegate(SchedulerMRM);
            }
        }
        
        /// <summary>
        /// Its run-time and start-time values are doubles, the same as in the version with the two
        /// extra float values.
        /// </summary>
        public void OnDataRecordAvailable(double RunTime, double StartTimeInMinutes, ref Array AverageSamples, ref Array Samples, int BaseSampleRate, float ScanDurationMSec, int TimeSegmentNumber)
        {
            if (m_OnDataRecordAvailableDelegate != null)
            {
                this.m_OnDataRecordAvailableDelegate(RunTime, StartTimeInMinutes, ref AverageSamples, ref Samples, BaseSampleRate, ScanDurationMSec, TimeSegmentNumber);
            }
        }
        
        /// <summary>
        /// StartTimeInMinutes is a float here but a double in the data record events. The value is
        /// passed to the handler without conversion.
        /// </summary>
        public void OnRampDataAvailable(float StartTimeInMinutes, AGTQQQSHAREDTYPESLib.MSParameterType ID, ref Array YMSData, ref Array XParameterData)
        {
            if (m_OnRampDataAvailableDelegate != null)
            {
                this.m_OnRampDataAvailableDelegate(StartTimeInMinutes, ID, ref YMSData, ref XParameterData);
            }
        }
        
        /// <summary>
        /// The handler receives one type and value pair per call. A change to several values
        /// arrives as several calls, or through OnMSActualsChanged.
        /// </summary>
        public void OnMSActualChanged(AGTQQQSHAREDTYPESLib.MSActualType msActualType, float msActualValue)
        {
            if (m_OnMSActualChangedDelegate != null)
            {
                this.m_OnMSActualChangedDelegate(msActualType, msActualValue);
            }
        }
        
        public void OnMSSourceActualChanged(AGTQQQSHAREDTYPESLib.MSActualType msActualType, float msActualValue)
        {
            if (m_OnMSSourceActualChangedDelegate != null)
            {
                this.m_OnMSSourceActualChangedDelegate(msActualType, msActualValue);
            }
        }
        
        public void OnMSSettingFromFWChanged(AGTQQQSHAREDTYPESLib.MSParameterType msParameterType, float Value)
        {
            if (m_OnMSSettingFromFWChangedDelegate != null)
            {
                this.m_OnMSSettingFromFWChangedDelegate(msParameterType, Value);
            }
        }
        
        public void OnMSSourceSettingFromFWChanged(AGTQQQSHAREDTYPESLib.MSParameterType msParameterType, float Value)
        {
            if (m_OnMSSourceSettingFromFWChangedDelegate != null)
            {
                this.m_OnMSSourceSettingFromFWChangedDelegate(msParameterType, Value);
            }
        }
        
        /// <summary>
        /// MassArrayLength is forwarded alongside MassArrayData. Nothing here compares it with the
        /// array's real length, so a handler that relies on it should not assume the two match.
        /// </summary>
        public void OnCaptureDataAvailable(AGTQQQSHAREDTYPESLib.QQQScanType qqqScanType, float Parameter1, float Parameter2, float Parameter3, int MassArrayLength, ref Array MassArrayData)
        {
            if (m_OnCaptureDataAvailableDelegate != null)
            {
                this.m_OnCaptureDataAvailableDelegate(qqqScanType, Parameter1, Parameter2, Parameter3, MassArrayLength, ref MassArrayData);
            }
        }
        
        /// <summary>
        /// The state integer is passed through as received. This class gives it no meaning or
        /// range.
        /// </summary>
        public void OnCommunicationChanged(int State)
        {
            if (m_OnCommunicationChangedDelegate != null)
            {
                this.m_OnCommunicationChangedDelegate(State);
            }
        }
        
        public void OnRunStateChanged(int State)
        {
            if (m_OnRunStateChangedDelegate != null)
            {
                this.m_OnRunStateChangedDelegate(State);
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the handler learns only that the event happened.
        /// </summary>
        public void OnRemoteShutdown()
        {
            if (m_OnRemoteShutdownDelegate != null)
            {
                this.m_OnRemoteShutdownDelegate();
            }
        }
        
        /// <summary>
        /// The flag and its text arrive together in one call, so the handler sees them as a pair.
        /// </summary>
        public void OnErrorStateChanged(bool ErrorExists, string ErrorText)
        {
            if (m_OnErrorStateChangedDelegate != null)
            {
                this.m_OnErrorStateChangedDelegate(ErrorExists, ErrorText);
            }
        }
        
        /// <summary>
        /// The run time is forwarded as a double with no rounding or unit change.
        /// </summary>
        public void OnRunTimeChanged(double RunTime)
        {
            if (m_OnRunTimeChangedDelegate != null)
            {
                this.m_OnRunTimeChangedDelegate(RunTime);
            }
        }
        
        /// <summary>
        /// The segment number is passed through unchecked. Any validation belongs in the handler.
        /// </summary>
        public void OnTimeSegmentChanged(int TimeSegmentNumber)
        {
            if (m_OnTimeSegmentChangedDelegate != null)
            {
                this.m_OnTimeSegmentChangedDelegate(TimeSegmentNumber);
            }
        }
        
        /// <summary>
        /// This is one of several events that each carry a single AGTQQQSHAREDTYPESLib enum value.
        /// The enum is forwarded as is, even if its value is not one of the named members.
        /// </summary>
        public void OnSourceChanged(AGTQQQSHAREDTYPESLib.MSSourceType source)
        {
            if (m_OnSourceChangedDelegate != null)
            {
                this.m_OnSourceChangedDelegate(source);
            }
        }
        
        public void OnIonModeChanged(AGTQQQSHAREDTYPESLib.MSIonMode mode)
        {
            if (m_OnIonModeChangedDelegate != null)
            {
                this.m_OnIonModeChangedDelegate(mode);
            }
        }
        
        public void OnIonPolarityChanged(AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity)
        {
            if (m_OnIonPolarityChangedDelegate != null)
            {
                this.m_OnIonPolarityChangedDelegate(polarity);
            }
        }
        
        public void OnDiverterValveStateChanged(AGTQQQSHAREDTYPESLib.DiverterValveState state)
        {
            if (m_OnDiverterValveStateChangedDelegate != null)
            {
                this.m_OnDiverterValveStateChangedDelegate(state);
            }
        }
        
        public void OnCDSValveStateChanged(AGTQQQSHAREDTYPESLib.CDSValveState state)
        {
            if (m_OnCDSValveStateChangedDelegate != null)
            {
                this.m_OnCDSValveStateChangedDelegate(state);
            }
        }
        
        public void OnCollisionGasStateChanged(AGTQQQSHAREDTYPESLib.ControlState state)
        {
            if (m_OnCollisionGasStateChangedDelegate != null)
            {
                this.m_OnCollisionGasStateChangedDelegate(state);
            }
        }
        
        /// <summary>
        /// The flags arrive as one integer and are forwarded whole. Splitting them into individual
        /// bits is left to the handler.
        /// </summary>
        public void OnZonesInToleranceChanged(int MassSpecZoneFlags)
        {
            if (m_OnZonesInToleranceChangedDelegate != null)
            {
                this.m_OnZonesInToleranceChangedDelegate(MassSpecZoneFlags);
            }
        }
        
        /// <summary>
        /// Both arrays are passed by ref, so a handler that swaps either array changes what the
        /// caller holds afterwards.
        /// </summary>
        public void OnMSEPeekDataAvailable(ref Array data, ref Array Workbuff)
        {
            if (m_OnMSEPeekDataAvailableDelegate != null)
            {
                this.m_OnMSEPeekDataAvailableDelegate(ref data, ref Workbuff);
            }
        }
        
        /// <summary>
        /// FaultState is a type from the DalneRix namespace, unlike the AGTQQQSHAREDTYPESLib enums
        /// used by most other events. Its two reset flags and text are forwarded in the same call.
        /// </summary>
        public void OnFaultState(DalneRix.FaultState state, bool WarnReset, bool ErrorReset, string text)
        {
            if (m_OnFaultStateDelegate != null)
            {
                this.m_OnFaultStateDelegate(state, WarnReset, ErrorReset, text);
            }
        }
        
        /// <summary>
        /// Another flags integer forwarded whole, like the zone and gas not-ready events nearby.
        /// </summary>
        public void OnCDSValveNotReadyChanged(int CDSNotReadyFlags)
        {
            if (m_OnCDSValveNotReadyChangedDelegate != null)
            {
                this.m_OnCDSValveNotReadyChangedDelegate(CDSNotReadyFlags);
            }
        }
        
        public void OnCCGasNotReadyChanged(int CCGasNotReadyFlags)
        {
            if (m_OnCCGasNotReadyChangedDelegate != null)
            {
                this.m_OnCCGasNotReadyChangedDelegate(CCGasNotReadyFlags);
            }
        }
        
        /// <summary>
        /// QQQState is also a DalneRix namespace type, forwarded without conversion.
        /// </summary>
        public void OnQQQStateChanged(DalneRix.QQQState state)
        {
            if (m_OnQQQStateChangedDelegate != null)
            {
                this.m_OnQQQStateChangedDelegate(state);
            }
        }
        
        /// <summary>
        /// The parameters are ref Object rather than ref Array. The handler must cast them to use
        /// their contents, and any reassignment flows back to the caller.
        /// </summary>
        public void OnMSActualsChanged(ref Object ActualIDs, ref Object ActualValues, ref Object ActualStatuses)
        {
            if (m_OnMSActualsChangedDelegate != null)
            {
                this.m_OnMSActualsChangedDelegate(ref ActualIDs, ref ActualValues, ref ActualStatuses);
            }
        }
        
        /// <summary>
        /// The version string is passed as received, with no parsing or trimming.
        /// </summary>
        public void OnFirmwareVersionAvailable(string FirmwareVersion)
        {
            if (m_OnFirmwareVersionAvailableDelegate != null)
            {
                this.m_OnFirmwareVersionAvailableDelegate(FirmwareVersion);
            }
        }
        
        /// <summary>
        /// Kept separate from OnZonesInToleranceChanged. The two flag integers go to different
        /// slots even though both are plain ints.
        /// </summary>
        public void OnAnalyzerZonesInToleranceChanged(int AnalyzerZoneFlags)
        {
            if (m_OnAnalyzerZonesInToleranceChangedDelegate != null)
            {
                this.m_OnAnalyzerZonesInToleranceChangedDelegate(AnalyzerZoneFlags);
            }
        }
        
        /// <summary>
        /// Warnings and errors (OnErrorIssued) use separate slots. One handler sees both only if it
        /// is assigned to both fields.
        /// </summary>
        public void OnWarningIssued(string warningReason)
        {
            if (m_OnWarningIssuedDelegate != null)
            {
                this.m_OnWarningIssuedDelegate(warningReason);
            }
        }
        
        /// <summary>
        /// Uses the same ControlState enum as OnCollisionGasStateChanged but its own slot.
        /// </summary>
        public void OnAPPILampStateChanged(AGTQQQSHAREDTYPESLib.ControlState state)
        {
            if (m_OnAPPILampStateChangedDelegate != null)
            {
                this.m_OnAPPILampStateChangedDelegate(state);
            }
        }
        
        public void OnAPPILampNotReadyChanged(int NotReadyFlags)
        {
            if (m_OnAPPILampNotReadyChangedDelegate != null)
            {
                this.m_OnAPPILampNotReadyChangedDelegate(NotReadyFlags);
            }
        }
        
        /// <summary>
        /// Last of the event methods. Like the others, it does nothing when its slot is null.
        /// </summary>
        public void OnErrorIssued(string errorReason)
        {
            if (m_OnErrorIssuedDelegate != null)
            {
                this.m_OnErrorIssuedDelegate(errorReason);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create an instance. Outside code receives
        /// one already built.
        /// </summary>
        internal _ITallalorQqQDriverEvents_SinkHelper()
        {
            // These assignments repeat the default values that C# already gives fields. They do
            // not change the object's starting state.
            m_dwCookie = 0;
            m_OnDataRecordAvailable2Delegate = null;
            m_OnDataAtomAvailableDelegate = null;
            m_OnScheduleMRMInfoAvailableDelegate = null;
            m_OnDataRecordAvailableDelegate = null;
            m_OnRampDataAvailableDelegate = null;
            m_OnMSActualChangedDelegate = null;
            m_OnMSSourceActualChangedDelegate = null;
            m_OnMSSettingFromFWChangedDelegate = null;
            m_OnMSSourceSettingFromFWChangedDelegate = null;
            m_OnCaptureDataAvailableDelegate = null;
            m_OnCommunicationChangedDelegate = null;
            m_OnRunStateChangedDelegate = null;
            m_OnRemoteShutdownDelegate = null;
            m_OnErrorStateChangedDelegate = null;
            m_OnRunTimeChangedDelegate = null;
            m_OnTimeSegmentChangedDelegate = null;
            m_OnSourceChangedDelegate = null;
            m_OnIonModeChangedDelegate = null;
            m_OnIonPolarityChangedDelegate = null;
            m_OnDiverterValveStateChangedDelegate = null;
            m_OnCDSValveStateChangedDelegate = null;
            m_OnCollisionGasStateChangedDelegate = null;
            m_OnZonesInToleranceChangedDelegate = null;
            m_OnMSEPeekDataAvailableDelegate = null;
            m_OnFaultStateDelegate = null;
            m_OnCDSValveNotReadyChangedDelegate = null;
            m_OnCCGasNotReadyChangedDelegate = null;
            m_OnQQQStateChangedDelegate = null;
            m_OnMSActualsChangedDelegate = null;
            m_OnFirmwareVersionAvailableDelegate = null;
            m_OnAnalyzerZonesInToleranceChangedDelegate = null;
            m_OnWarningIssuedDelegate = null;
            m_OnAPPILampStateChangedDelegate = null;
            m_OnAPPILampNotReadyChangedDelegate = null;
            // Once this line runs, every event method is a no-op until its matching field is
            // assigned.
            m_OnErrorIssuedDelegate = null;
        }
    }
}
