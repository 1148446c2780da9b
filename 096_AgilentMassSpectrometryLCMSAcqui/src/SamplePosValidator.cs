/*
 * Validates sample positions and injection volumes for the one sampler picked from the current
 * instrument configuration. Each request goes either to a process interface loaded from a module
 * assembly or to a TELBEZO driver object obtained from the acquisition engine. FillDeviceData
 * picks the sampler ID, chooses between the two paths and sets the flags that ValidateObjectState
 * later checks; the public validators and DriverObject then branch on _isRCDeviceSampler. The
 * process interface is created on first use and cached, and its driver-data events are forwarded
 * to a new RCDataStore per call. Configuration-change notifications are handled on a thread-pool
 * thread and copied into the matching configured module's ConfigXML. Public members other than
 * Dispose and IsDisposed throw before initialization and after disposal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator.Properties;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.DriverStorageInterfaces;
using Agilent.RapidControl.ProcessInterfaces;

using AgtVoyAcgEngLib;
using HpChemIfc;
using INSTIFACETYPELIBLib;
using Path = System.IO.Path;


namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator {
    /// <summary>
    /// SamplerManager useful to get more information and validate SamplePosition
    /// </summary>
    [Guid("1C372BC6-A79F-4d6e-8788-F8A1B2FE7387")]
    [ComDefaultInterface(typeof (ISamplerInfoManager))]
    [ComVisible(true)]
    public partial class SamplePosValidator : ISamplePosValidator, ISamplerInfoManager, IDisposable {
        #region Constants
        /// <summary>
        /// Passed as the object name of every ObjectDisposedException thrown here, so callers see
        /// the same name from each member.
        /// </summary>
        private const string ObjectName = "SamplerInfoManager";
        /// <summary>
        /// The only notification source ID the handler acts on; the comparison ignores case, so
        /// "config" and "CONFIG" also match.
        /// </summary>
        private const string AcqEngNotifyMsgChanges_SourceId_Config = "Config";
        /// <summary>
        /// These XPath expressions start with "//", so each picks the first element with that name
        /// anywhere in the message, however deeply nested.
        /// </summary>
        private const string XPathEventType = "//EventType";
        private const string XPathEventMessage = "//EventMsg";
        private const string XPathName = "//Name";
        private const string XPathEventSourceId = "//EventSourceID";
        /// <summary>
        /// Not compared as a number: FillDeviceData turns it into text and compares that with the
        /// invariant-culture text of the driver's ObjType value.
        /// </summary>
        private const int TELBEZODeviceDriver = 446;

        //TELBEZO Commands
        private const int CmdSamplePos = 1001;
        /// <summary>
        /// These opcodes are boxed and passed as the first ref argument of DoOperation, after the
        /// kOpDeviceSpec operation code; CmdSamplePos goes with a position string,
        /// CmdInjectionVolume with a boxed double.
        /// </summary>
        private const int CmdInjectionVolume = 1002;
        /// <summary>
        /// Property name and type name handed to the TELBEZO driver's Get call when FillDeviceData
        /// reads the object type.
        /// </summary>
        private const string ObjType = "ObjType";
        private const string Variant = "VARIANT";
        private const string TraceKey = "SamplePosValidator";

        #endregion

        #region Private Members
        /// <summary>
        /// Maps a sampler device ID to its module type, which DeafultSamplerProcessIF needs for the
        /// assembly path and the type name to create; a missing or null entry for the chosen ID
        /// makes that property throw.
        /// </summary>
        private Dictionary<string, IVoyRCModuleType> _moduleTypes = new Dictionary<string, IVoyRCModuleType>();
        /// <summary>
        /// Configuration reader used for the sampler device IDs, the RC-or-not check, the
        /// configured module list and the RC configuration XML.
        /// </summary>
        private FensaVanRW _instConfigRW;

        /// <summary>
        /// TELBEZO driver object for the sampler, set by FillDeviceData only when the engine
        /// returns one that implements IChemDataAccess; both TELBEZO validators cast it to
        /// IChemInstrumentComponent before calling DoOperation.
        /// </summary>
        private IChemDataAccess _ifcCDA;

        /// <summary>
        /// Acquisition engine used to fetch the TELBEZO object, to read device status before RC
        /// position checks, and as the source of configuration notifications.
        /// </summary>
        private AgtVoyAcqEng _acqEng;
        //Cache RC process plugin which will be used for to ValidateVial method call.
        private IRCProcessIFBase _samplerProcessIF;
        /// <summary>
        /// Minimum interval between two device-status pushes to the RC sampler;
        /// ValidateSamplePositionRC compares the stopwatch against it.
        /// </summary>
        private readonly TimeSpan _maxWaitTime = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Created stopped in the constructor; ValidateSamplePositionRC starts it on demand and
        /// resets it after each status push.
        /// </summary>
        private Stopwatch _statusUpdateTimer;
        //Indicates whether current sampler is RC sampler or TELBEZO sampler
        private bool _isRCDeviceSampler;
        //Indicates whether any sampler is configured or not.
        private bool _isDeviceSamplerFound;
        //Indicates if configuration has TELBEZO sampler and validation is pending
        private bool _isTELBEZOSamplerConfigured;
        //Indicates whether current sampler needs to validate vial based on online/offline mode
        private bool _isOnline;
        //Cache SamplerDeviceId.
        private string _samplerDeviceID;
        //Indicates whether this object is initialized or not
        private bool _isInitialized;
        //Indicates whether this object is already disposed or not
        private bool _isDisposed;
        #endregion
        
        #region Ctor/Dtor
        /// <summary>
        /// Creates instance of type SamplerManager
        /// </summary>
        public SamplePosValidator() {
            // The trace module is set before anything else so that every later TraceMe call from
            // this object is tagged with TraceKey.
            TraceMe.TR_SET_MODULE(TraceKey);
            _statusUpdateTimer = new Stopwatch();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SamplePosValidator() {
            // Runs only when Dispose was not called, because Dispose suppresses finalization;
            // false tells the overload it is running from the finalizer.
            Dispose(false);
        }
        #endregion

        #region Public Methods
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets whether sampler is confiugured or not
        /// </summary>
        public bool IsSamplerConfigured {
            // Unlike ValidateObjectState, this getter does not require a sampler to have been
            // found, so callers can ask whether one exists without getting an exception; it still
            // needs initialization first, and that check runs before the disposal check.
            get {
                const string tme = "SamplePosValidator.Init";
                TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
                try {
                    if (!_isInitialized) {
                        throw new InvalidOperationException(Resource.
                            Error_MethodOrProperty_Call_Before_Initialization);
                    }
                    if (_isDisposed) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                            "SamplerManager object being used is already disposed.");
                        throw new ObjectDisposedException(ObjectName);
                    }
                    return _isDeviceSamplerFound;
                } catch (Exception e) {
                    TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, e);
                    throw;
                } finally {
                    TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
                }
            }
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Handles AcqEng Notification Messages.
        /// </summary>
        /// <param name="sSourceID"></param>
        /// <param name="sMsgXML"></param>
        void m_acqEng_NotifyMsgChanges(String sSourceID, String sMsgXML) {
            // The work is queued to the thread pool, so the engine's callback returns at once and
            // parsing and module updates happen later on another thread; both arguments travel in
            // an object array because the callback takes a single state object.
            ThreadPool.QueueUserWorkItem(param => {
                const string meth = "SamplePosValidator.m_acqEng_NotifyMsgChanges";

                var sourceId = (param as object[])[0] as string;
                var msgXml = (param as object[])[1] as string;
                try {
                    // A null or empty source ID or message ends the work item after tracing; no
                    // exception reaches the engine.
                    if (String.IsNullOrEmpty(sourceId)) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                                "Null or empty SourceID from AcqEngine. MsgXml: {0}", sourceId);
                        return;
                    }
                    if (String.IsNullOrEmpty(msgXml)) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                                "Null or empty MsgXML from AcqEngine. MsgXml: {0}", msgXml);
                        return;
                    }
                    // Only handle Config Event
                    if (!String.Equals(sourceId, AcqEngNotifyMsgChanges_SourceId_Config,
                        StringComparison.OrdinalIgnoreCase)) {
                        TraceMe.TraceInfo(TraceKeys.TraceLowLevelKey, meth,
                            "AcqEngine Notification has been ignored for SourceID: {0}, XML: {1}",
                            sourceId,
                            msgXml);
                        return;
                    }
                    var xmlDocument = new XmlDocument();
                    // LoadXml throws on malformed XML; the catch below traces the exception and
                    // the notification is dropped.
                    xmlDocument.LoadXml(msgXml);
                    var eventTypeNode = xmlDocument.SelectSingleNode(XPathEventType);
                    var eventMsgNode = xmlDocument.SelectSingleNode(XPathEventMessage);
                    var eventSourceIdNode = xmlDocument.SelectSingleNode(XPathEventSourceId);

                    // All three nodes must exist, even for event types that are later ignored, or
                    // the whole message is rejected.
                    if (eventTypeNode == null || eventMsgNode == null || eventSourceIdNode == null) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                            "Invalid MsgXML from AcqEngine, it has either missng eventTypeNode, " +
                            "or eventMsgNode or eventSourceIdNode. MsgXml: {0}", msgXml);
                        return;
                    }
                    int eventType;
                    // The event type must be plain integer text; for example "7" parses, but "abc"
                    // or an empty node is traced as an error and ends processing.
                    if (!int.TryParse(eventTypeNode.InnerText, out eventType)) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                            "Failed to convert eventtypeId '{0}' to integer value. " +
                            "Invalid event type in event xml from AcqEngine.",
                            eventTypeNode.InnerText);
                        return;
                    }
                    var eventMsg = eventMsgNode.InnerText;
                    // An empty EventMsg is rejected because it would be written over the module's
                    // ConfigXML below.
                    if (String.IsNullOrEmpty(eventMsg)) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                            "Event message is null or empty. " +
                            "Invalid event type in event xml from AcqEngine.");
                        return;
                    }
                    // Only a device configuration change is acted on; every other event type in a Config
                    // notification is dropped without a trace.
                    switch ((eventTypes)eventType) {
                        case eventTypes.eDeviceConfigUpdated: {
                                // The device ID is trimmed, so padding around the ID in the XML
                                // still matches a configured module ID; the match ignores case and
                                // null modules in the list are skipped.
                                var devId = (eventSourceIdNode.InnerText ?? string.Empty).Trim();
                                TraceMe.TraceInfo(7, meth,
                                    "DevID '{0}': Updating config setting in SampleRunPane for device.",
                                    devId);
                                // The module list is read again on every notification rather than
                                // cached, so it reflects the configuration at the time the event
                                // is handled.
                                var moduleList = _instConfigRW.GetConfiguredModule();
                                if ((moduleList != null) && (moduleList.Length > 0)) {
                                    var voyModule = moduleList
                                        .Where(m => m != null && string.Equals(m.DevID, devId,
                                                    StringComparison.OrdinalIgnoreCase))
                                            .FirstOrDefault();
                                    // Only the first module whose DevID matches gets the new
                                    // configuration XML; an unknown device ID is only traced.
                                    if (voyModule != null) {
                                        voyModule.ConfigXML = eventMsg;
                                        TraceMe.TraceInfo(7, meth,
                                            "DevID '{0}': Updated config setting in SampleRunPane finished.",
                                            devId);
                                    } else {
                                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                                            "DevID '{0}': Failed to update config setting in SampleRunPane. " +
                                            "No such device.", devId);
                                    }
                                } else {
                                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, meth,
                                        "DevID '{0}': Failed to update config setting in SampleRunPane. " +
                                        "No modules found.", devId);
                                }
                                break;
                            }
                        default:
                            break;
                    }
                } catch (Exception ex) {
                    TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, meth, ex);
                } finally {
                    TraceMe.Exit(TraceKeys.TraceLowLevelKey, meth);
                }
            }, new object[] { sSourceID, sMsgXML });
        }
        #endregion
        
        #region private Methods
        /// <summary>
        /// Validates sample position string against RC sampler
        /// based on current sampler configuration.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="errorString"></param>
        /// <param name="formatedPosString"></param>
        /// <returns></returns>
        bool ValidateSamplePositionRC(string position, out string errorString, 
            out string formatedPosString) {
            const string tme = "SamplePosValidator.ValidateSamplePositionRC";
            TraceMe.Entry(3, tme);
            bool validated = false;
            try {
                // The formatted output starts as the input; RC validation never rewrites the
                // position.
                formatedPosString = position;
                // The device ID set by FillDeviceData is required because it is passed to the
                // status request and to ValidateVial.
                if (string.IsNullOrEmpty(_samplerDeviceID)) {
                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                        "Internal error: Sampler deviceID is not set.");
                    throw new InvalidOperationException(
                        "Internal error: Sampler deviceID is not set.");
                }
                // DeafultSamplerProcessIF returns null when no RC sampler was found or it is
                // TELBEZO-based, and a loaded object that is not an autosampler also gives null
                // here; either way an InvalidOperationException naming IRCProcessIFAutosampler is
                // thrown.
                var samplerIF = DeafultSamplerProcessIF as IRCProcessIFAutosampler;
                if (samplerIF == null) {
                    TraceMe.TraceError(2, tme,
                        "Unable to cast object to IRCProcessIFAutosampler type");
                    throw new InvalidOperationException(
                        string.Format(Resource.Error_UnsupportedProcessIF,
                        typeof(IRCProcessIFAutosampler).FullName));
                }
                // Device status is pushed to the sampler only when online, and only when it also
                // implements IRCProcessIFControl; a sampler without that interface is still
                // validated, just without status.
                if (_isOnline) {
                    var controlIF = samplerIF as IRCProcessIFControl;
                    if (controlIF == null) {
                        //Acceptable meaning sampler may not implement IRCProcessIFControl interface
                        TraceMe.TraceInfo(2, tme,
                            "DeviceID '{0}': Sampler does not implement " +
                            "IRCProcessIFControl interface. Status will not be set.",
                            _samplerDeviceID);
                    } else if (controlIF != null) {
                        // The stopwatch is started on the first online call and the push happens
                        // only once more than _maxWaitTime has passed. For example, calls at 0 s
                        // and 5 s push nothing; a call at 25 s sees 25 > 20, resets the stopwatch,
                        // fetches and pushes status, and the next call starts a new 20-second
                        // window.
                        if (!_statusUpdateTimer.IsRunning) {
                            _statusUpdateTimer.Start();
                        }
                        if (_statusUpdateTimer.Elapsed > _maxWaitTime) {
                            // Reset stops and zeroes the stopwatch before the engine call, so a
                            // failed status request still starts a new window on the next call.
                            _statusUpdateTimer.Reset();
                            string deviceConfigXml = string.Empty;
                            try {
                                // A failure to read status is traced and rethrown, so the position
                                // is not validated when the engine cannot report status.
                                _acqEng.GetDeviceStatus(_samplerDeviceID, ref deviceConfigXml);
                            } catch (Exception) {
                                TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                                    "DeviceID '{0}': Failed to get device status from " +
                                    "AcqEngine (m_acqEng.GetDeviceStatus ) for sampler.",
                                     _samplerDeviceID);
                                throw;
                            }
                            // An empty status string is not sent to the sampler; validation still
                            // goes on with whatever status the sampler already holds.
                            if (!string.IsNullOrEmpty(deviceConfigXml)) {
                                controlIF.SetDeviceStatus(deviceConfigXml);
                            } else {
                                TraceMe.TraceWarning(TraceKeys.TraceGeneralLevelKey, tme, 
                                    "DeviceID '{0}': AcqEngine did not provide device status " +
                                    "hence not sent on sampler.", _samplerDeviceID);
                            }
                        }
                    }
                }
                // A FormatException from the sampler is turned into the standard invalid-position
                // message and validated stays false; other exceptions go on to the outer catch and
                // are rethrown.
                try {
                    validated = samplerIF.ValidateVial(_samplerDeviceID, position,
                        out errorString);
                } catch (FormatException) {
                    errorString = string.Format(Resource.Msg_SamplePositionInvalid,
                        position);
                }
                return validated;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(3, tme);
            }
        }

        /// <summary>
        /// Validates vial volume vial based on RC sampler as current sampler.
        /// </summary>
        /// <param name="vialVolume"></param>
        /// <param name="vial"></param>
        /// <param name="errorString"></param>
        /// <returns></returns>
        private bool ValidateInjectionRC(double vialVolume, string vial,
            out string errorString) {
            const string tme = "SamplePosValidator.ValidateInjectionRC";
            TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
            var result = false;
            try {
                // The same cast as in position validation; the sampler's check gets an empty
                // string when no vial is given, never null.
                var samplerIF = DeafultSamplerProcessIF as IRCProcessIFAutosampler;
                result = samplerIF.ValidateInjectionVolume(_samplerDeviceID, vialVolume, 
                                vial ?? string.Empty, out errorString);
                return result;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
            }
        }

        /// <summary>
        /// Gets module assembly DLL configured in voyager module type.
        /// </summary>
        /// <param name="devModule"></param>
        /// <returns></returns>
        private static string GetAssemblyName(IVoyRCModuleType devModule) {
            const string tme = "SamplePosValidator.GetAssemblyName";
            TraceMe.Entry(3, tme);
            try {
                // A rooted path is returned unchanged; only a relative path is resolved against a
                // base directory.
                string assemblyPath = devModule.ProcessIFAsm;

                string retVal = assemblyPath;
                if (!System.IO.Path.IsPathRooted(assemblyPath)) {
                    // With InstallHome set, a relative name such as Drv.dll is tried first as
                    // <InstallHome>\Bin\Drv.dll; if no such file exists, or InstallHome is unset
                    // or empty, it is combined with the directory of the entry assembly, else the
                    // calling assembly, else this assembly.
                    string installHome = Environment.GetEnvironmentVariable("InstallHome",
                        EnvironmentVariableTarget.Process);
                    if (string.IsNullOrEmpty(installHome)) {
                        var dirName = System.IO.Path.GetDirectoryName(
                            (Assembly.GetEntryAssembly() ??
                             Assembly.GetCallingAssembly() ??
                             Assembly.GetExecutingAssembly()).Location);
                        retVal = System.IO.Path.Combine(dirName, assemblyPath);
                    } else {
                        var dirName = installHome;
                        retVal = System.IO.Path.Combine(dirName, "Bin");
                        retVal = System.IO.Path.Combine(retVal, assemblyPath);
                        if (!File.Exists(retVal)) {
                            dirName = System.IO.Path.GetDirectoryName(
                            (Assembly.GetEntryAssembly() ??
                             Assembly.GetCallingAssembly() ??
                             Assembly.GetExecutingAssembly()).Location);
                            retVal = System.IO.Path.Combine(dirName, assemblyPath);
                        }
                    }
                }
                // A missing file is only traced as a warning and the path is still returned; the
                // failure surfaces later when the type is created from it.
                if (!File.Exists(retVal)) {
                    TraceMe.TraceWarning(TraceKeys.TraceGeneralLevelKey, tme,
                        "Dll '{0}' does not exists. This may lead to enexpected errors.",
                        retVal);
                }
                return retVal;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(3, tme);
            }
        }

        /// <summary>
        /// Validates sample position agianst TELBEZO sampler 
        /// based on current sampler configuration.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="formatedPosString"></param>
        /// <returns></returns>
        bool ValidateSamplePositionTELBEZO(string position, out string formatedPosString) {
            const string tme = "SamplePosValidator.ValidateSamplePositionTELBEZO";
            TraceMe.Entry(2, tme);
            try {
                if (_ifcCDA == null) {
                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                        "Internal error: TELBEZO driver object is not set.");
                    throw new InvalidOperationException("Internal error: TELBEZO driver " +
                                                        "object is not set.");
                }
                // The input is kept as the formatted position unless the driver returns a non-null
                // parsed value.
                formatedPosString = position;
                object opCode, samplePos, parsedPos, success;
                var isSamplePosValid = false;
                // The four values are boxed into objects because DoOperation takes them by
                // reference: the opcode and position go in, and the driver can write the parsed
                // position into parsedPos.
                opCode = CmdSamplePos;
                samplePos = position;
                parsedPos = string.Empty;
                success = null;
                var chemInstrComponent = _ifcCDA as IChemInstrumentComponent;

                // A return value of zero from DoOperation counts as a valid position; any other
                // value gives false with the input left as the formatted position.
                if (chemInstrComponent.DoOperation(string.Empty,
                    ACQ_OpCodes.kOpDeviceSpec, ref
                    opCode, ref samplePos, ref parsedPos, ref success) == 0) {
                    if (parsedPos != null)
                        formatedPosString = parsedPos.ToString();
                    isSamplePosValid = true;
                }
                return isSamplePosValid;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(2, tme);
            }
        }


        /// <summary>
        /// Validates viol volume vial against TELBEZO sampler 
        /// configured in current configuration.
        /// </summary>
        /// <param name="vialVolume"></param>
        /// <returns></returns>
        bool ValidateVolumeTELBEZO(double vialVolume) {
            const string tme = "SamplePosValidator.ValidateVolumeTELBEZO";
            TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
            // The locals are declared before the try so they are in scope for the whole call;
            // result and val are filled by the driver but never read here.
            object opCode = null, volume = null, result = null, val = null;
            try {
                if (_ifcCDA == null) {
                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                        "Internal error: TELBEZO driver object is not set.");
                    throw new InvalidOperationException("Internal error: TELBEZO driver " +
                                                        "object is not set.");
                }
                bool validated = false;
                opCode = CmdInjectionVolume;
                // The volume is passed as a boxed double; the invariant culture has no effect when
                // converting a double to a double.
                volume = Convert.ToDouble(vialVolume, CultureInfo.InvariantCulture);
                result = string.Empty;
                var chemInstrComponent = _ifcCDA as IChemInstrumentComponent;

                // As with positions, a zero return from DoOperation means the volume is accepted;
                // no driver error text is collected, so the caller gets the generic message.
                if (chemInstrComponent.DoOperation(string.Empty, ACQ_OpCodes.kOpDeviceSpec,
                    ref opCode, ref volume, ref result, ref val) == 0) {
                    validated = true;
                }
                return validated;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceLowLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
            }
        }
        /// <summary>
        /// Validates position string for current sampler
        /// </summary>
        /// <param name="position">Position to validate</param>
        /// <param name="formatedPosition">if format does not match then returns formated position</param>
        /// <returns></returns>
        public bool ValidateSamplePosition(string position,
                          out string formatedPosition) {
            const string tme = "SamplePosValidator.ValidateSamplePosition(Obsolete)";
            TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
            try {
                String err;
                // Delegates to the three-argument overload and throws away its error string, so
                // this form reports only true or false and the formatted position.
                return ValidateSamplePosition(position, out err, out formatedPosition);
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex.ToString());
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
            }
        }
        #endregion
        /// <summary>
        /// Fills up required information for currently selected device.
        /// </summary>
        void FillDeviceData() {
            const string tme = "SamplePosValidator.FillDeviceData";
            TraceMe.Entry(3, tme);
            try {
                string[] samplerDeviceIds;
                // With no sampler ID the method returns early and leaves every sampler flag false,
                // so later validation calls fail in ValidateObjectState with the not-configured
                // error.
                _instConfigRW.GetSamplerDeviceIDs(out samplerDeviceIds);
                if (samplerDeviceIds == null || samplerDeviceIds.Length < 1) {
                    TraceMe.TraceInfo(TraceKeys.TraceGeneralLevelKey, tme,
                        "Sampler is not found in current configuration.");
                    return;
                }
                // When several samplers are configured, all IDs are traced and only the first is
                // used; for IDs S1 and S2 the trace reads "S1,S2," and _samplerDeviceID becomes
                // S1.
                if (samplerDeviceIds.Length > 1) {
                    var sb = new StringBuilder(20);
                    foreach (var deviceId in samplerDeviceIds) {
                        sb.Append(deviceId).Append(",");
                    }
                    TraceMe.TraceInfo(TraceKeys.TraceGeneralLevelKey, tme,
                        "Multiple samplers found in current configuration. SamplerIDs: {0}",
                        sb);
                }
                _samplerDeviceID = samplerDeviceIds[0];
                TraceMe.TraceInfo(TraceKeys.TraceGeneralLevelKey, tme,
                                    "Sampler deviceID '{0}' from current " +
                                    "configuration will be used.", _samplerDeviceID);
                // An RC device counts as found at once; a non-RC device only marks TELBEZO as
                // configured, and it counts as found only if the driver object passes the type
                // check below.
                if (_instConfigRW.IsRCConfigDevice(_samplerDeviceID)) {
                    _isRCDeviceSampler = true;
                    _isDeviceSamplerFound = true;
                } else {
                    _isTELBEZOSamplerConfigured = true;
                }
                //Get TELBEZO object for sampler.
                if (_isTELBEZOSamplerConfigured && (_acqEng != null)) {
                    object telbezoObject = _acqEng.GetSCICDDIMO(_samplerDeviceID);
                    if (telbezoObject == null) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                            "TELBEZO IMO is null");
                        return;
                    }
                    _ifcCDA = telbezoObject as IChemDataAccess;
                    // Found is cleared first and set again only when the driver's ObjType text
                    // equals the text of TELBEZODeviceDriver; a null ObjType or any other value
                    // leaves the sampler unusable for validation.
                    if (_ifcCDA != null) {
                        _isDeviceSamplerFound = false;
                        // The object type is compared as invariant-culture text against the driver
                        // number held in TELBEZODeviceDriver.
                        var objType = _ifcCDA.Get(ObjType, Variant, 0);
                        if ((objType != null) && (
                            string.Equals(Convert.ToString(objType, 
                            CultureInfo.InvariantCulture), 
                            TELBEZODeviceDriver.ToString(), StringComparison.OrdinalIgnoreCase)
                            )) {
                            _isDeviceSamplerFound = true;
                        }
                    }

                }

            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex.ToString());
                throw;
            } finally {
                TraceMe.Exit(3, tme);
            }
        }

        #region Private/Protected Properties
        /// <summary>
        /// Creates the RC sampler's process interface on first use and caches it, so the assembly
        /// is loaded, the events are subscribed and the configuration is pushed only once per
        /// created instance; it returns null without a found sampler or for a TELBEZO sampler.
        /// </summary>
        private IRCProcessIFBase DeafultSamplerProcessIF {
            get {
                const string tme = "SamplePosValidator.SamplerProcessIF";
                TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
                try {
                    // A cached instance is returned before any flag is checked.
                    if (_samplerProcessIF != null) {
                        return _samplerProcessIF;
                    }
                    if (!_isDeviceSamplerFound) {
                        return null;
                    }
                    if (!_isRCDeviceSampler) {
                        //Since we don't have any other way to get access 
                        //to CentralizedDriverControl or kMsScanRpg_CtrlPlugin
                        //we have to put this code here. We don't allow process 
                        //interface using TELBEZO DLL.
                        //Meaning if all samplers have TELBEZO interface, 
                        //you can't call ValidateVial.
                        return null;  
                    }
                    // A missing device ID returns the field, which is still null at this point,
                    // instead of throwing.
                    if (string.IsNullOrEmpty(_samplerDeviceID)) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                            "Internal Error: Sampler device ID null or empty. "
                            + "Check if sampler device exists on configured LC stack.");
                        return _samplerProcessIF;
                    }
                    IVoyRCModuleType moduleType = null;
                    if (!_moduleTypes.TryGetValue(_samplerDeviceID, out moduleType) ||
                        moduleType == null) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                            "Sampler device module not found. "
                            + "Check if sampler device exists on configured LC stack.");
                        throw new InvalidOperationException(
                        "Sampler device module not found. "
                              + "Check if sampler device exists on configured LC stack.");
                    }
                    string pathString = GetAssemblyName(moduleType);
                    // The assembly is loaded from the resolved path and the type named by
                    // ProcessIFObj is created; Unwrap gives the object itself rather than its
                    // handle.
                    var newInstance = Activator.CreateInstanceFrom(
                        pathString, moduleType.ProcessIFObj).Unwrap();
                    // The created object is kept only through its autosampler interface; an object
                    // that does not implement it is stored as null.
                    _samplerProcessIF = (IRCProcessIFBase)
                                        (newInstance as IRCProcessIFAutosampler);
                    var events = _samplerProcessIF as IRCDriverDataEventsIF;

                    // Driver-data requests from the sampler are routed to the three handlers
                    // below, which pass them on to RCDataStore.
                    if (events != null) {
                        events.RequestDriverData +=
                            new RequestDriverDataEventHandler(
                                processIFEvents_RequestDriverData);
                        events.StoreDriverData +=
                            new StoreDriverDataEventHandler(
                                processIFEvents_StoreDriverData);
                        events.UnlockDriverData +=
                            new UnlockDriverDataEventHandler(
                                processIFEvents_UnlockDriverData);
                    }
                    String configXml;
                    // The current RC configuration XML for the device is handed to the new
                    // instance before it is returned, so the first validation sees the configured
                    // state.
                    _instConfigRW.GetRCConfigXML(_samplerDeviceID, out configXml);
                    _samplerProcessIF.SetConfigSettings(configXml);

                    return _samplerProcessIF;
                } catch (Exception ex) {
                    TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                    throw;
                } finally {
                    TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
                }
            }
        }

        /// <summary>
        /// Validates if object is in valid state or not.
        /// </summary>
        void ValidateObjectState() {
            const string tme = "SamplePosValidator.ValidateObjectState";
            TraceMe.Entry(3, tme);
            try {
                // The checks run in order: initialization, sampler found, then disposal, so a
                // disposed object with no usable sampler reports the not-configured error rather
                // than ObjectDisposedException.
                if (!_isInitialized) {
                    throw new InvalidOperationException(Resource.
                        Error_MethodOrProperty_Call_Before_Initialization);
                }
                if (!_isDeviceSamplerFound) {
                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                        "Sampler device not found in current configuration.");
                    throw new InvalidOperationException(Resource.
                        Error_Sampler_Not_Configured);
                }

                if (_isDisposed) {
                    TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                        "SamplerManager object being used is already disposed.");
                    throw new ObjectDisposedException(ObjectName);
                }
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(3, tme);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose() {
            const string tme = "SamplePosValidator.Dispose";
            TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
            try {
                // Passes true to the Dispose overload, then suppresses finalization so the
                // finalizer does not call Dispose(false) afterwards.
                Dispose(true);
                GC.SuppressFinalize(this);
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, 
                    tme, ex.Message);
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
            }
        }

        private void processIFEvents_UnlockDriverData(string ID,
            IRCDriverDataOptions options,
            int cookie) {
            const string tme = "SampleRunControl" +
                ".processIFEvents_UnlockDriverData";
            TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
            // A new RCDataStore is created for each event; its exceptions are traced and not
            // rethrown, so the sampler that raised the event does not see the failure.
            var dataStore = new RCDataStore();
            try {
                dataStore.UnlockDriverData(ID, options, cookie);
            } catch (Exception e) {
                TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                    "Failed to UnlockDriverData data for ID:" + ID);
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, 
                    tme, e);
            } finally {
                TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
            }
        }

        private void processIFEvents_StoreDriverData(
            string ID,
            IRCDriverDataOptions options,
            IRCDriverData data,
            int cookie) {
            const string tme = "SampleRunControl" +
                ".processIFEvents_StoreDriverData";
            TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
            // Like the unlock handler, the store call gets its own RCDataStore and failures are
            // only traced.
            var dataStore = new RCDataStore();
            try {
                dataStore.StoreDriverData(ID, options, data, cookie);
            } catch (Exception e) {
                TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                    "Failed to StoreDriverData data for ID:" + ID);
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, 
                    tme, e);
            } finally {
                TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
            }
        }

        private void processIFEvents_RequestDriverData(
            string ID,
            IRCDriverDataOptions options,
            ref IRCDriverData data,
            ref int cookie) {
            const string tme = "SampleRunControl" +
                ".processIFEvents_RequestDriverData";
            TraceMe.Entry(TraceKeys.TraceLowLevelKey, tme);
            // The data and cookie are passed by reference so RCDataStore can fill them for the
            // sampler; if the call throws, the exception is traced and swallowed and the sampler
            // gets whatever values those references hold afterwards.
            var dataStore = new RCDataStore();
            try {
                dataStore.RequestDriverData(ID, options, ref data, ref cookie);
            } catch (Exception e) {
                TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                    "Failed to Request data for ID:" + ID);
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, 
                    tme, e);
            } finally {
                TraceMe.Exit(TraceKeys.TraceLowLevelKey, tme);
            }
        }
        #endregion

        #region ISamplerInfoManager Members
        /// <summary>
        /// Validates position string for current sampler
        /// </summary>
        /// <param name="position">Position to validate</param>
        /// <param name="errorString"></param>
        /// <param name="formatedPosition">if format does not match
        /// then returns formated position</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">When vial/position string is null or empty</exception>
        /// <exception cref="FormatException">When string does not match 
        /// current sampler format</exception>
        /// <exception cref="InvalidOperationException">When sampler device
        /// is not available in configuration</exception>
        /// <exception cref="ObjectDisposedException">Caller is calling method after
        /// it is disposed</exception>
        public bool ValidateSamplePosition(string position,
            out string errorString,
            out string formatedPosition) {
            const string tme = "SamplePosValidator.ValidateSamplePosition";
            TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
            try {
                // State is checked before the argument, so on an uninitialized object or one
                // without a sampler an empty position gives InvalidOperationException rather than
                // ArgumentException.
                ValidateObjectState();
                if (string.IsNullOrEmpty(position)) {
                    throw new ArgumentException(Resource.
                        Msg_SamplePositionNullOrEmpty, "position");
                }
                var ret = false;
                if (_isRCDeviceSampler) {
                    ret = ValidateSamplePositionRC(position, out errorString,
                        out formatedPosition);
                } else {
                    // The TELBEZO path never supplies its own error text, so a rejected position
                    // always gets the generic message below.
                    errorString = string.Empty;
                    ret = ValidateSamplePositionTELBEZO(position, out formatedPosition);
                }
                // The generic message is used only when the sampler rejected the value without
                // explaining why; for example, an RC sampler returning false with an empty error
                // for "A1" gets the invalid-position message formatted with "A1".
                if (!ret && string.IsNullOrEmpty(errorString)) {
                    errorString = string.Format(Resource.Msg_SamplePositionInvalid,
                        position);
                }
                return ret;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
            }
        }

        /// <summary>
        /// Validates injection volume for current sampler
        /// </summary>
        /// <param name="vialVolume"></param>
        /// <param name="vial">Vial information to validate against</param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool ValidateInjectionVolume(string vialVolume, string vial, out string error) {
            const string tme = "SamplePosValidator.ValidateInjectionVolume";
            TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
            try {
                ValidateObjectState();
                if (string.IsNullOrEmpty(vialVolume)) {
                    throw new ArgumentException(Resource.
                        Msg_VialVolumeNullOrEmpty, "vialVolume");
                }
                double vialVolImpl;
                // With NumberStyles.Any and a null format provider, parsing uses the current
                // culture and allows signs, exponents, currency symbols and group separators; text
                // that does not parse returns false with the numeric-value message instead of
                // throwing.
                if (!Double.TryParse(vialVolume, NumberStyles.Any,null, out vialVolImpl)) {
                    error = Resource.Msg_VialVolumeShouldBeNumeric;
                    return false;
                }
                var ret = false;
                if (_isRCDeviceSampler) {
                    ret = ValidateInjectionRC(vialVolImpl, vial, out error);
                } else {
                    error = string.Empty;
                    ret = ValidateVolumeTELBEZO(vialVolImpl);
                }
                // As with positions, the generic message is formatted with the original volume
                // text rather than the parsed number.
                if (!ret && string.IsNullOrEmpty(error)) {
                    error = string.Format(Resource.Msg_Sampler_InjectionVolumeInvalid, vialVolume);
                }
                return ret;
            } catch (Exception ex) {
                TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                throw;
            } finally {
                TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
            }
        }

        /// <summary>
        /// Gets whether currently sampler is RCSampler or not
        /// </summary>
        public bool IsRCSampler {
            get {
                const string tme = "SamplePosValidator.IsRCSampler";
                TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
                try {
                    // Checks initialization before disposal and, like IsSamplerConfigured, does
                    // not require a sampler to have been found.
                    if (!_isInitialized) {
                        throw new InvalidOperationException(Resource.
                            Error_MethodOrProperty_Call_Before_Initialization);
                    }
                    if (_isDisposed) {
                        TraceMe.TraceError(TraceKeys.TraceGeneralLevelKey, tme,
                            "SamplerManager object being used is already disposed.");
                        throw new ObjectDisposedException(ObjectName);
                    }
                    return _isRCDeviceSampler;
                } catch (Exception ex) {
                    TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                    throw;
                } finally {
                    TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
                }
            }
        }

        /// <summary>
        /// Gets TELBEZO/RCInterface Object based on Influencing Variable defined.
        /// </summary>
        /// <exception cref="ObjectDisposedException"></exception>
        public object DriverObject {
            get {
                const string tme = "SamplePosValidator.GetDriverObject";
                TraceMe.Entry(TraceKeys.TraceGeneralLevelKey, tme);
                try {
                    // Requires a found sampler; for an RC sampler this may load and configure the
                    // process interface now, otherwise it returns the TELBEZO driver object.
                    ValidateObjectState();
                    if (_isRCDeviceSampler) {
                        return DeafultSamplerProcessIF;
                    }
                    //TELBEZO object
                    return _ifcCDA;
                } catch (Exception ex) {
                    TraceMe.TraceException(TraceKeys.TraceGeneralLevelKey, tme, ex);
                    throw;
                } finally {
                    TraceMe.Exit(TraceKeys.TraceGeneralLevelKey, tme);
                }
            }
        }

        /// <summary>
        /// Gets whether current object is alrady disposed.
        /// </summary>
        public bool IsDisposed {
            get {
                // Reads the flag with no state checks, so it can be queried before initialization
                // and after disposal.
                return _isDisposed;
            }
        }
        #endregion
    }
}
