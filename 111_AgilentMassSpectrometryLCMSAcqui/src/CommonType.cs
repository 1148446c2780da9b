using System;
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BralaLix
{
    #region "Enums"
    public class CommonEnum
    {
        /// <summary>
        /// API Type
        /// </summary>
        public enum APIType
        {
            eLoadMethod,
            eGetDeviceInconsistent              
        }

        /// <summary>
        /// Component's current connection state
        /// </summary>
        public enum DeviceConnectionStates
        {
            /// <summary>
            /// Initial connection state. 
            /// </summary>
            eNotInitialized = 0,
            /// <summary>
            /// Component is ready and connected.
            /// </summary>
            eOnline,
            /// <summary>
            /// Component is disconnected but can be reconnected.
            /// </summary>
            eOffline,
            eMonitor,
            // The names the logical instrument (014) uses for these states.
            DeviceConnectionIsConnecting = eNotInitialized,
            DeviceConnectionIsConnected = eOnline,
            DeviceConnectionIsDisconnected = eOffline,
            Initializing = eNotInitialized,
            Connected = eOnline,
            DeviceConnectionStateConnected = eOnline,
            Connecting = 11,
            Unknown = 12,
            DeviceCommunicationFailure = 10,
            Disconnected = eOffline,
            // The engine core's (006) name.
            CONNECTED = eOnline
        }
        /// <summary>
        /// Component's current success state.
        /// </summary>
        public enum DeviceErrorStates
        {
            /// <summary>
            /// Error state initialized. Denotes that no assignment as of yet.
            /// </summary>
            eUnknown = 0,
            eError,
            eNoError,
            // The names the logical instrument (014) uses for these states.
            DeviceNoError = eNoError,
            Ok = eNoError,
            DeviceErrorStateStickyError = 14,
            DeviceError = eError,
            DeviceAnyError = 10,
            DeviceInError = 11,
            NonRecoverableError = 12,
            RecoverableError = 13,
            NoError = eNoError
        }

        /// <summary>
        /// Component's current "intention" - a high-level overview of the component's 
        /// ability to match it's current asset.
        /// </summary>
        public enum DeviceReadyStates
        {
            /// <summary>
            /// Ready state initialized. Denotes no assignment, as of yet.
            /// </summary>
            eUnknow = 0,
            /// <summary>
            /// Component is ready to operate.
            /// </summary>
            eReady,
            /// <summary>
            /// Component is not ready to operate.
            /// </summary>
            eNotReady,
            // The names the logical instrument (014) uses for these states.
            DeviceReady = eReady,
            DeviceNotReady = eNotReady,
            DeviceInError = 10,
            NotReady = eNotReady,
            Standby = 11,
            Ready = eReady,
            ReadyForAcq = eReady,
            DeviceReadyStateNotReady = eNotReady
        }
        /// <summary>
        /// Component's current run state.
        /// </summary>
        public enum DeviceRunStates
        {
            eUnknown = 0,
            /// <summary>
            /// eRStandby is 1 and eRIdle is 2 by implicit numbering.
            /// </summary>
            eRStandby, // Ready:S
            eRIdle,  //Ready:I
            eRPrerun,
            /// <summary>
            /// The values here are not in declaration order. eRPrerun is 3, eRInjecting is 4, eRRun
            /// is 5 and eRPostrun is 6, so sorting or comparing by number does not follow the order
            /// written. New members need explicit values so they do not collide.
            /// </summary>
            eRRun = 5,
            eRPostrun,
            eRInjecting = 4,
            /// <summary>
            /// Kept far from the other values, so a range check such as "state &lt;= eRPostrun"
            /// leaves it out.
            /// </summary>
            eAborted = 200,
            // The names the logical instrument (014) uses for these states.
            DeviceIsUnknown = eUnknown,
            RunNotInitialized = eUnknown,
            DeviceNotReady = 211,
            DeviceRunStateStandby = eRStandby,
            PreRun = eRPrerun,
            DevicePrep = eRPrerun,
            DeviceRun = eRRun,
            DeviceRunning = eRRun,
            DeviceRunBunch = 212,
            DevicePost = eRPostrun,
            DevicePostBunch = 213,
            Aborted = eAborted,
            DeviceRunStateReady = eRIdle,
            deviceStateReady = eRIdle,
            Ready = eRIdle,
            DeviceRunStatePrerun = eRPrerun,
            DeviceRunStateInjecting = eRInjecting,
            DeviceRunStateRunning = eRRun,
            Running = eRRun,
            DeviceRunStatePostrun = eRPostrun,
            PostRun = eRPostrun,
            Aborting = 220,
            DeviceRunStatePreparing = 221,
            Preparing = 221,
            None = 222,
            Starting = 223,
            ReadingData = 224,
            // The engine core's (006) names.
            UNKNOWN = eUnknown,
            DEVICE_READY = eRIdle,
            RUNNING_SAMPLE = eRRun,
            STOPPING_RUNNING = eRPostrun,
            OFFLINE = 300,
            STOPPING_MOB_RUNNING = 101
            
        }
        /// <summary>
        /// RawData state.
        /// </summary>
        public enum RawDataStates
        {
            /// <summary>
            /// Acquiring is 0, which is also the default value. An unset field therefore reads as
            /// acquiring rather than not acquiring.
            /// </summary>
            eRawDataAcquiring = 0,
            eRawDataNotAcquiring,
            eRawDataPending,
            // The names the logical instrument (014) uses for these states.
            Acquiring = eRawDataAcquiring,
            rawDataAvailable = eRawDataAcquiring,
            NotAcquiring = eRawDataNotAcquiring,
            RawNotAcquiring = eRawDataNotAcquiring,
            NonUsing = eRawDataNotAcquiring,
            Created = eRawDataPending,
            RawDataUnknown = eRawDataPending,
            // The engine core's (006) names: no data streaming (the idle state a run ends in), data streaming.
            UNKNOWN = eRawDataNotAcquiring,
            RAW_DATA_NONE = eRawDataNotAcquiring,
            STREAM_IN_PROGRESS = eRawDataAcquiring
        }

        /// <summary>
        /// Method type.
        /// </summary>
        public enum MethodType
        {
            eMethod = 0,
            ePretreatment,
            eMethodMetaData,
            METHOD_TYPE_DATAFILE = eMethod,
            METHOD_TYPE_PRETREATMENT = ePretreatment
        }
        #endregion

        #region ComponentInterface.OpCode
        /// <summary>
        /// The values are implicit, starting at 0. Inserting or reordering members shifts every
        /// number after that point, which would break any party that stores or sends them as
        /// integers.
        /// </summary>
        public enum OpCode
        {
            ACQO_Init,
            ACQO_PrepareRun,
            ACQO_StartRun,
            ACQO_StopRun,
            ACQO_Abort,
            ACQO_Offline,
            ACQO_Online,
            ACQO_ExtendedCommand,
            ACQO_SetInjectorInfo,
            ACQO_DeviceInput,
            ACQO_SetDataFile,
            ACQO_GotoStandby,
            ACQO_DownloadMethodSettings,        // Setup only, and migrating the Comp uptodate
            ACQO_UploadMethodSettings,
            ACQO_DownloadPretreatMethodSettings,
            ACQO_UploadPretreatMethodSettings,
            ACQO_SendModul,
            ACQO_GetSignalBufferObj,
            ACQO_DoDirectControl,
            ACQO_DoRequestResponse,
            ACQO_GetDeviceStatus,
            ACQO_PreSequence,
            ACQO_PostSequence,
            ACQO_RunParameter,
            ACQO_Reset,
            ACQO_GetResourceProperties,
            ACQO_GetActualItems,
            ACQO_GetActualValues,
            ACQO_GetDeviceResourceProperty,
            ACQO_SetDeviceResourceProperty,
            ACQO_GetCombinedInstrStatus,
            // The names the logical instrument (014) switches on, for the operations above.
            LI_INITIALIZATION = ACQO_Init,
            LI_GET_SIGNAL_BUFFER = ACQO_GetSignalBufferObj,
            LI_PREPARERUN = ACQO_PrepareRun,
            LI_STARTRUN = ACQO_StartRun,
            LI_STARTRUN_WITH_INJECTION_INFO = ACQO_SetInjectorInfo,
            LI_DOWNLOAD_METHOD = ACQO_DownloadMethodSettings,
            LI_UPLOAD_METHOD = ACQO_UploadMethodSettings,
            LI_DOWNLOAD_PRETREATMENT = ACQO_DownloadPretreatMethodSettings,
            LI_UPLOAD_PRETREATMENT = ACQO_UploadPretreatMethodSettings,
            LI_SET_DATA_FILE_PATH = ACQO_SetDataFile,
            LI_ABORT = ACQO_Abort,
            LI_DIRECT_CONTROL = ACQO_DoDirectControl,
            LI_REQUEST_RESPONSE = ACQO_DoRequestResponse,
            LI_GET_INSTRUMENT_STATUS = ACQO_GetDeviceStatus,
            LI_PRESEQUENCE = ACQO_PreSequence,
            LI_POSTSEQUENCE = ACQO_PostSequence,
            LI_TERMINATE = ACQO_Offline,
            LI_DO_RUN_PARAMETER = ACQO_RunParameter,
            LI_GET_RESOURCE_PROPERTIES = ACQO_GetResourceProperties,
            LI_GET_DEVICE_ACTUALITEMS = ACQO_GetActualItems,
            LI_GET_DEVICE_ACTUALVALUES = ACQO_GetActualValues,
            LI_WPT_GET_DEVICE_RESOURCE_PROPERTY = ACQO_GetDeviceResourceProperty,
            LI_WPT_SET_DEVICE_RESOURCE_PROPERTY = ACQO_SetDeviceResourceProperty,
            LI_GET_COMBINEDINSTRUMENT_STATUS = ACQO_GetCombinedInstrStatus,
            // The names the engine core (006) sends these operations under.
            INIT_OPCODE = LI_INITIALIZATION,
            CDown_LoadMethod = LI_DOWNLOAD_METHOD,
            O_SetSetPoint = LI_DOWNLOAD_METHOD,
            OpCode_InstrumentMethodDownload = LI_DOWNLOAD_METHOD,
            CUp_UploadMethod = LI_UPLOAD_METHOD,
            O_GetSetPoint = LI_UPLOAD_METHOD,
            CDown_LoadPretreatment = LI_DOWNLOAD_PRETREATMENT,
            CUp_UploadPretreatment = LI_UPLOAD_PRETREATMENT,
            SET_DATAFILEPATH = LI_SET_DATA_FILE_PATH,
            SET_RUNSPARAMETER = LI_DO_RUN_PARAMETER,
            INJECT = LI_STARTRUN_WITH_INJECTION_INFO,
            PREPARE = LI_PREPARERUN,
            CExec_Prepare = LI_PREPARERUN,
            CExec_Repare = LI_PREPARERUN,
            START = LI_STARTRUN,
            RUN_SAMPLE = LI_STARTRUN,
            CExec_StartRun = LI_STARTRUN,
            ABORTRUN = LI_ABORT,
            ABORT = LI_ABORT,
            STOP = ACQO_StopRun,
            STOP_RUN = ACQO_StopRun,
            SHUTDOWN = LI_TERMINATE,
            PRE_SEQUENCE = LI_PRESEQUENCE,
            POST_SEQUENCE = LI_POSTSEQUENCE,
            OP_SLF_STRING_DIRECTCTRL = LI_DIRECT_CONTROL,
            OP_SLF_STRING_REQUESTRESPONSEDATA = LI_REQUEST_RESPONSE,
            OP_SLF_STRING_GETDEVICESTATUS = LI_GET_INSTRUMENT_STATUS,
            GETINSTRSTATUS = LI_GET_COMBINEDINSTRUMENT_STATUS,
            OP_BASE_GETINSTRUMSTATUS = LI_GET_COMBINEDINSTRUMENT_STATUS,
            CUp_InstrumentState = LI_GET_COMBINEDINSTRUMENT_STATUS,
            CUp_PlateInfo = LI_GET_RESOURCE_PROPERTIES,
            CUpActualInfo = LI_GET_DEVICE_ACTUALITEMS,
            CUpActualValues = LI_GET_DEVICE_ACTUALVALUES,
            CGet_SignalBufferService = LI_GET_SIGNAL_BUFFER,
            CGetDeviceResourceProperty = LI_WPT_GET_DEVICE_RESOURCE_PROPERTY,
            CSetDeviceResourceProperty = LI_WPT_SET_DEVICE_RESOURCE_PROPERTY
        }
        #endregion

        /// <summary>How a run ended, as the engine core's (006) RUN_COMPLETE reports it.</summary>
        public enum RunState
        {
            STATE_FINISHED_FAIL = 0,
            STATE_FINISHED_OK = 1,
            STATE_FINISHED_ABORT = 2,
            STATE_FINISHED_OFFLINE = 3
        }

        /// <summary>Event types of the engine core's run events.</summary>
        public enum EventType
        {
            CONSTANT_RUN_STATE = BralaLix.eventTypes.eRunComplete
        }

        /// <summary>The slots of the engine core's status array: one per kind of device state event.</summary>
        public enum eventTypes
        {
            DEVICE_CONN_STATUS = BralaLix.eventTypes.eDeviceConnectionStates,
            DEVICE_ERROR_STATUS = BralaLix.eventTypes.eDeviceErrorStates,
            DEVICE_READY_STATUS = BralaLix.eventTypes.eDeviceReadyStates,
            DEVICE_RUN_STATUS = BralaLix.eventTypes.eDeviceRunStates,
            DEVICE_RAWDATA_STATUS = BralaLix.eventTypes.eRawDataStates
        }
    }

    #region "Event Types"
    /// <summary>
    /// Component event notification types.
    /// </summary>
    public enum eventTypes
    {
        /// <summary>
        /// Indicates a change in the connection state of a component. 
        /// </summary>
        eDeviceConnectionStates,

        /// <summary>
        /// Notification event
        /// </summary>
        eDeviceNotification,

        /// <summary>
        /// Saves JOB task error prompt
        /// </summary>
        eLogErrorCodes,
        /// <summary>
        /// Indicates a change in the current error state of a component.
        /// </summary>
        eDeviceErrorStates,
        /// <summary>
        /// Indicates a change in the current readiness state of a component.
        /// </summary>
        eDeviceReadyStates,
        /// <summary>
        /// Indicates a change in the current run state of a component.
        /// </summary>
        eDeviceRunStates,

        /// <summary>
        /// Indicates the start of raw data acquisition operation in the detector.
        /// </summary>
        eRawDataStates,

        /// <summary>
        /// Indicates the conclusion of a run series or experiment. This event can 
        /// be triggered by a successful run completion, abort or cancellation. Since it is the 
        /// caller's responsibility to call the CompleteRunEvent for the detector (i.e. at the conclusion of a 
        /// datafile containing multiple segments), the chromatogram component is reponsible
        /// for accepting the variations described above. 
        /// </summary>
        eRunComplete,
        /// <summary>
        /// Indicates an existing method was updated.
        /// </summary>
        /// <returns>
        /// The argument is the MethodProcessReadyEventType.  
        /// </returns>
        /// Specifies that a method was updated, does not contain any method data
        eMethodUpdated,
        /// <summary>
        /// Indicates an existing device method was updated.
        /// </summary>
        /// <returns>
        /// The argument is the MethodProcessReadyEventType.  
        /// </returns>
        /// Specifies that a device method was updated, does not contain any method data
        eDeviceMethodUpdated,
        /// <summary>
        /// Indicates an existing device pretreatment method was updated.
        /// </summary>
        /// <returns>
        /// The argument is the MethodProcessReadyEventType.  
        /// </returns>
        /// Specifies that a device pretreatment method was updated, does not contain any method data
        eDevicePretreatmentUpdated,
        /// <summary>
        /// Indicates that some method information such as injection volume, inlet path, or vessel position has been updated.
        /// </summary>
        /// <returns>
        /// The argument is the MethodProcessReadyEventType.  
        /// </returns>
        /// Specifies that a method was updated, containing method info
        eMethodInfoUpdated,
        /// <summary>
        /// Indicates that a device configuration was updated.
        /// </summary>
        /// <returns>
        /// The argument is the MethodProcessReadyEventType.  
        /// </returns>
        /// Specifies that a device configuration was updated,contain the updated information.
        eDeviceConfigUpdated,
        /// <summary>
        /// These last members have no doc comments. Their values follow on implicitly from
        /// eDeviceConfigUpdated.
        /// </summary>
        eSampleRunStarted,
        eWorklistRunStarted,
        eRefMassListIonsFound,
        /// <summary>The acquisition thread stopped: the instrument went offline (the method pane (120) reads it).</summary>
        eAcqThreadStopped,
        // The names the engine core (006) raises and tests these events under.
        DEVICE_RUN_STATUS = eDeviceRunStates,
        AQUADEVRUNSTATE_EVENT = eDeviceRunStates,
        DEVICE_RAWDATA_STATUS = eRawDataStates,
        RAWDATA_STATUS_EVENT = eRawDataStates,
        RUN_STARTED_EVENT = eSampleRunStarted,
        PICEVENT_RUN_BEGUN = eSampleRunStarted,
        WORKLIST_RUN_STARTED_EVENT = eWorklistRunStarted,
        PICEVENT_RUN_INJECTED = eWorklistRunStarted,
        PICEVENT_METHOD_LOADED = eMethodUpdated,
        PICEVENT_METHODPRETREATMENT_LOADED = eDevicePretreatmentUpdated,
        ev_PretreatChanged = eDevicePretreatmentUpdated,
        ev_stateChanges = eDeviceConnectionStates
    }

    /// <summary>
    /// Event message carrying its source, type, state and text. It converts to XML with Serialize
    /// and back with Deserialize, using XmlSerializer.
    /// </summary>
    public class TallalorVoyEvents : ICloneable
    {
        /// <summary>Event types of run execution, as their listeners compare EventType.</summary>
        public enum EventTypes
        {
            evnType_StudyComplete
        }

        /// <summary>Event states of run execution, as their listeners compare EventState (the property holds the name).</summary>
        public enum EventStates
        {
            evnStateCompleted
        }

        private string sEventSourceID;
        /// <summary>
        /// Stored as an int rather than eventTypes, so the XML holds a number. Nothing stops a
        /// value that is not a defined member.
        /// </summary>
        private int iEventType;
        private int iEventState;
        private string sEventMsg;
        

        public string EventSourceID
        {
            get { return sEventSourceID; }
            set { sEventSourceID = value; }
        }

        public int EventType
        {
            get { return iEventType; }
            set { iEventType = value; }
        }

        public int EventState
        {
            get { return iEventState; }
            set { iEventState = value; }
        }

        public string EventMsg
        {
            get { return sEventMsg; }
            set { sEventMsg = value; }
        }

        public string Serialize()
        {
            
            string xmlString = null;
            // The XmlSerializer constructor builds a serialization assembly for the type on first
            // use per process, so the first call is slower.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(TallalorVoyEvents));
            XmlWriterSettings settings = new XmlWriterSettings();
            // The text goes to a StringBuilder, which is UTF-16, so the XML declaration reports
            // utf-16 whatever Encoding is set to here.
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.CloseOutput = true;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, settings);
            // The writer is never flushed or closed before ToString, so buffered output may still
            // be missing from stringBuilder at this point.
            xmlSerializer.Serialize(xmlWriter, this);
            
            try
            {
                xmlString = stringBuilder.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }

            return xmlString;
        }
        /// <summary>
        /// Instance method that ignores this object's state and returns a new instance built from
        /// eventXml. A null eventXml makes the StringReader throw.
        /// </summary>
        public TallalorVoyEvents Deserialize(string eventXml)
        {
            
            TallalorVoyEvents ObjectInstance = null;
            XmlSerializer serializer = null;
            System.IO.StringReader strRdr = null;
            XmlTextReader reader = null;

            serializer = new XmlSerializer(typeof(TallalorVoyEvents));
            strRdr = new System.IO.StringReader(eventXml);
            reader = new XmlTextReader(strRdr);
            // A null resolver stops the reader from fetching external entities or DTDs named in
            // the input.
            reader.XmlResolver = null;

            try
            {
                ObjectInstance = (TallalorVoyEvents)serializer.Deserialize(reader);
            }
            catch (Exception e)
            {
                // Both readers are closed on failure too, before the exception is rethrown.
                reader.Close();
                strRdr.Close();
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }

            reader.Close();
            strRdr.Close();

            return ObjectInstance;
        }
        #region ICloneable Members

        /// <summary>
        /// Shallow field copy. The strings are immutable, so the clone shares nothing that can
        /// change.
        /// </summary>
        public object Clone()
        {
            TallalorVoyEvents cloneObj = new TallalorVoyEvents();
            cloneObj.iEventState = this.iEventState;
            cloneObj.iEventType = this.iEventType;
            cloneObj.sEventMsg = this.sEventMsg;
            cloneObj.sEventSourceID = this.sEventSourceID;
            return cloneObj;
        }

        #endregion
    }
    

    #endregion
}
