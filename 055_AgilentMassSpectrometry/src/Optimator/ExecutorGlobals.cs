using System;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// Internal class that defines String constants for the events sent to the COM client.
    /// Each event in this class has two parts.
    /// - <event_name>_EventType which is the variable name in the EventMessage XML that faciliates
    /// client to idenitfy the event/event_handler
    /// - <event_name>_<message> where message will be the string that will be added to the 
    /// variable declared in "<event_name>_EventType" to identity the status of the "event"
    /// </summary>
    internal class Globals
    {
        /// <summary>
        /// Module name handed to TraceMe.TR_SET_MODULE, so it is the label under which this
        /// component's native trace lines are grouped.
        /// </summary>
        internal const string TRACEKEY_OPTEXECUTOR = "OptExecutor";

        /// <summary>
        /// Name of the node to read the status (STOPPED, ERROR, COMPLETED) from the 
        /// StatusChanged event.
        /// </summary>
        internal const string XMLNODE_EVENTMSG_EventType = "EventType";
        /// <summary>
        /// Node name in the event message XML that holds the value accompanying the EventType, such
        /// as one of the StatusChanged values below.
        /// </summary>
        internal const string XMLNODE_EVENTMSG_Parameter = "Parameter";

        /// <summary>
        /// EventType values let the client route a NotifyChanged message to its handler, so
        /// renaming one breaks clients that match on the literal text.
        /// </summary>
        internal const string EventType_StudyOperationStarted = "StudyOperationStarted";
        internal const string EventType_StudyOperationEnded = "StudyOperationEnded";
        internal const string EventType_StatusChanged = "StatusChanged";

        //StatusChanged enum..
        internal const string EventParameter_Optimization = "Optimization";
        /// <summary>
        /// Error, Completed and Stopped are the end states a StatusChanged event reports;
        /// Optimization covers the run while it is still in progress.
        /// </summary>
        internal const string EventParameter_Error = "Error";
        internal const string EventParameter_Completed = "Completed";
        internal const string EventParameter_Stopped = "Stopped";

        /// <summary>
        /// Name of the sub-folder where the generated method xml files will be stored.
        /// </summary>
        internal const string STUDY_METHOD_FOLDER = "OptMethods";

        /// <summary>
        /// File name of the optimization log.
        /// </summary>
        internal const string OPT_LOGFILE = "OptLog.txt";

        /// <summary>
        /// Top N transition(s) to be stored in optimizer database.
        /// </summary>
        internal const int TOP_N_TRANSITION = 1;

        /// <summary>
        /// Element name in the Optimizer settings file that presets how many transitions are stored
        /// per compound.
        /// </summary>
        internal const string XMLNODE_CONFIG_DEFAULT_TRANSITIONS_TOBE_STORED = "DefaultTransitionsTobeStored";

        /// <summary>
        /// Name of the Optimator Config Setting file path
        /// </summary>
        internal const string OPTIMATOR_CONFIG_SETTINGS_FILE_PATH = "Configuration\\Optimizer\\OptSettings.xml";

        /// <summary>
        /// Static and writable rather than const, so callers read the value current at run time and
        /// not a copy baked in at compile time.
        /// </summary>
        internal static int MASS_DECIMALPRECISION = 2;

        /// <summary>
        /// Fallback count of transitions stored per compound.
        /// </summary>
        internal static int TRANS_TOBE_STORED_DEFAULT = 4;
    }

    /// <summary>
    /// Exception thrown by the Optimator when an unexpected error occurs while the execution of optimization run.
    /// This exception supports the standard definition of Exception.Message which constitutes of the captured callstack
    /// until the exception is thrown. OptExceptionHandler class defined in the DataProvider.dll layer pushes this error to this module
    /// as a reason (string) along with the complete stack of execeptions. The reason and rest of the part of the error stack will be
    /// combined to form the Message of the Exception.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class OptExecutorException : System.Exception
    {
        /// <summary>
        /// Holds the description of the error. This part of the descriptio (string) is pushed at the begining
        /// of whole error stack which forms the complete Message of the exception.
        /// </summary>
        private string strReason;

        /// <summary>
        /// Default constructor
        /// </summary>
        public OptExecutorException() { }
        
        /// <summary>
        /// OptExecutorException constructor to initialize only the Exception Message.
        /// </summary>
        /// <param name="Message">Message of the Exception</param>
        public OptExecutorException(string Message) : base(Message){ }
       
        /// <summary>
        /// OptExecutorException to initialize the exception message and the inner exception.
        /// </summary>
        /// <param name="Message">Message of the Exception</param>
        /// <param name="innerException">Inner exception thrown while the execution of task/call flow started by Optimator run.</param>
        public OptExecutorException(string Message, Exception innerException) : base(Message, innerException) { }
        
        /// <summary>
        /// Creates a new OptExecutorException instance with specified Exception Message and the specified Reason.
        /// </summary>
        /// <param name="message">Message of the Exception</param>
        /// <param name="reason">Description of the error that is passed along with the whole stack of errors from all the depending modules.</param>
        public OptExecutorException(string message,string reason) : base(message)
        {
            // Only this constructor sets the reason; with the other constructors it stays null.
            this.strReason = reason;
        }

        /// <summary>
        /// Overridden Message property to construct a complete Message, from the Exception message and the description of the error.
        /// </summary>
        public override string Message
        {
            get
            {
                // The full message is the base message, a newline, then the reason, for example
                // "Run failed" + NewLine + "Mandatory Data fields missing.".
                string strFullMsg = base.Message;
                // Appending a null reason adds nothing, so without a reason the message still ends
                // in a trailing newline.
                strFullMsg += System.Environment.NewLine + this.strReason;
                return strFullMsg;
            }
        }
    }
}
