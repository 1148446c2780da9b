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
            eMonitor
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
            eAborted = 200
            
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
            eRawDataPending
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
            ACQO_GetCombinedInstrStatus
        }
        #endregion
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
        eRefMassListIonsFound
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
