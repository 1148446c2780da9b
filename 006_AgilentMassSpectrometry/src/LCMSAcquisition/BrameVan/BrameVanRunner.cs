/*
 * Runs mass spectrometer acquisitions through one shared runner object. Each run request becomes
 * an ordered series of opcodes sent through the IOpcodeParser given to SetLogicalCtrl: data file
 * path, run parameters, injection, prepare, then start. Stop, abort and shutdown requests go
 * through the same parser. Queued RunnerItemObj work reaches these methods through ThreadItemProc,
 * which chooses single-sample or worklist handling from ERunMode. Device and raw-data state arrays
 * arrive in OnStateChanges, which updates the shared run flags under m_lockStateChangeObject and,
 * once a completion test passes, clears them and raises RunEvent with a RUN_COMPLETE status code.
 * SetMethodMetaData and doneEvent must be supplied before runs and stops; without a controller, no
 * opcodes are sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using OpCode = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.OpCode;
using DeviceRunStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceRunStates;
using RawDataStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.RawDataStates;
using DeviceErrorStates = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.DeviceErrorStates;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using ITallalorVoySampleDataMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr.IAgtVoySampleDataMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Reflection;
using System.IO;


using SC.CommonEnums;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;


using Agilent.MSAcquisition.SampleInfoRW;
using TallalorVoyScriptExecutor = Agilent.MassSpectrometry.LCMSAcquisition.BrameVan.AgtVoyScriptExecutor;


namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
using Agilent.LCDrivers.RapidControl.DataHelper;
    // Inside the namespace: Agilent.MassSpectrometry.Properties (another part) would hide it outside.
    using Properties = global::BrameVan.Properties;
	/// <summary>
	/// Singleton reached only through Instance, because the constructor is private. Its fields
	/// describe the one run in progress and are shared between the methods that start a run and
	/// OnStateChanges, which decides when that run has finished.
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class BrameVanRunner : ISingleton
	{
        private BrameVanRunner()
        {
        }

		/// <summary>
		/// Scratch ref slots for DoOperation in Stop, AbortRun and ShutDown; each of those nulls
		/// all four before sending its opcode, so nothing left by an earlier operation reaches the
		/// parser.
		/// </summary>
		private object opObj1, opObj2, opObj3, opObj4;
		/// <summary>
		/// Holds the opcode most recently sent by Stop, AbortRun or ShutDown; the run methods pass
		/// their opcodes directly instead.
		/// </summary>
		private OpCode enumOpcode;
		/// <summary>
		/// Sample info XML of the current run; SetAcquisitionStateAndTime reads its Data File field
		/// when the device reports RUNNING_SAMPLE.
		/// </summary>
		private string sSampleInfoXml;
		private string sExecInfoXml;
		/// <summary>
		/// Info XML of the next worklist sample; when it is non-null, DoWorklistSampleRun compares
		/// its Method with the current one to decide on an overlapped injection.
		/// </summary>
		private string sNextSampInfoXml;
		private bool m_bIsRunning;
		private bool m_bRunAborted;
		private bool m_bRunDone;
		private DeviceRunStates m_currentState;
		private DeviceRunStates m_newState;
		/// <summary>
		/// Starts as UNKNOWN. OnStateChanges uses UNKNOWN both to skip repeated raw-data events and
		/// as part of its run-complete test.
		/// </summary>
		private RawDataStates m_rawDataState = RawDataStates.UNKNOWN;
		// IDravoVia //
		private IDravoVia m_MethodInfo = new DravoVia.DravoVia();
		/// <summary>
		/// Read by ThreadItemProc to route a START item and passed to
		/// CommRunParamHelper.GetRunParams when building run parameters.
		/// </summary>
		private ENUM_RUN_MODE m_ERunMode;
		private EnumRunType m_ERunType;
		/// <summary>
		/// Receives every opcode. When null, run requests, Stop, AbortRun and ShutDown send
		/// nothing, while IsInstrumentInError throws.
		/// </summary>
		private IOpcodeParser logicalCtrl;
		private string m_complianceUserName = string.Empty;
		private string m_expectedMethodPath = string.Empty;
		/// <summary>
		/// Marked volatile so that the unlocked first check in Instance cannot observe a partly
		/// constructed runner.
		/// </summary>
		private static volatile BrameVanRunner instance;
		private static object syncRunner = new object();
		private static object syncInstance = new object();
		/// <summary>
		/// True after AbortRun(false). It selects completion status 2 and lets OnStateChanges
		/// complete a run that was requested but never reported as started.
		/// </summary>
		public bool bUserAborted;
		/// <summary>
		/// Becomes true when AbortRun sends ABORTRUN for a system abort. While it stays true, later
		/// AbortRun calls return early and OnStateChanges treats the run as aborted.
		/// </summary>
		private bool bSystemAborted;
		/// <summary>
		/// Default completion event for queued items: ThreadItemProc uses it for items that carry
		/// none, and Stop sets it.
		/// </summary>
		private ManualResetEvent m_doneEvent;
		/// <summary>
		/// Module method entries that are scanned for UseInjectorProgram before every INJECT; it
		/// must be set before any run is requested.
		/// </summary>
		private List<ModuleMethod> mMethodMetaDataList;
		/// <summary>
		/// Written only through SetRunHasStarted; it is one of the gates on the raw-data completion
		/// test in OnStateChanges.
		/// </summary>
		private bool m_bRunHasStarted;
		/// <summary>
		/// Set true just before PREPARE is sent, so it stays true even if PREPARE or START then
		/// fails; the done-and-aborted completion path fires only when it is true.
		/// </summary>
		private bool m_bRunStartedOnInstrument;
		/// <summary>
		/// Set by the run methods and cleared on completion. If the device reports RUNNING_SAMPLE
		/// or OFFLINE while it is false, OnStateChanges aborts.
		/// </summary>
		private bool m_runHasBeenRequested;
		/// <summary>
		/// Set from outside through ErrorOccurredBeforeStartingRun and cleared at the start of each
		/// run method. It is checked before PREPARE, and in worklist runs also right after the
		/// LOAD_METHOD event, throwing with m_errorMessageBeforeStartingRun.
		/// </summary>
		private bool m_errorOccurredBeforeStartingRun;
		private string m_errorMessageBeforeStartingRun;
		private InstrumentMethod m_currentMethodForRun;
		/// <summary>
		/// True only between finding that the next worklist sample uses the same method and writing
		/// the overlap logbook entry, which resets it.
		/// </summary>
		private bool m_overlappedInjectionNextRun;
		/// <summary>
		/// Last write time of the method's info.xml, taken when an overlapped injection was
		/// scheduled; the next worklist run compares against it while m_expectedMethodPath is
		/// non-empty.
		/// </summary>
		private DateTime m_expectTimeStamp;
        /// <summary>
        /// Guards the body of OnStateChanges and SetRunHasStarted, so completion decisions see a
        /// consistent set of flags.
        /// </summary>
        protected object m_lockStateChangeObject = new object();

		public ManualResetEvent doneEvent
		{
			get { return m_doneEvent; }
			set
			{
				// The outgoing event is set before being replaced, so anything waiting on the old
				// event is released rather than left blocked.
				if (m_doneEvent != null)
				{
					m_doneEvent.Set();
				}
				m_doneEvent = value;
			}
		}

		public event RunnerEventHandler RunEvent;

		public bool RunStartedOnInstrument
		{
			get { return m_bRunStartedOnInstrument; }
		}

		public bool RunHasBeenRequested
		{
			get { return m_runHasBeenRequested; }
		}

		public bool ErrorOccurredBeforeStartingRun
		{
			set { m_errorOccurredBeforeStartingRun = value; }
		}

		public string ErrorMessageBeforeStartingRun
		{
			set { m_errorMessageBeforeStartingRun = value; }
		}

		/// <summary>
		/// The delegate is copied to a local first, so a handler unsubscribing between the null
		/// test and the call cannot cause a null invocation. Handler exceptions are traced and
		/// rethrown, so they end the caller's run request or state handling.
		/// </summary>
		protected virtual void OnRunEvent(RunnerEventArgs e) 
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::OnRunEvent");
				RunnerEventHandler handler = RunEvent;
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::OnRunEvent", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::OnRunEvent");
			}
		}

		public void SetRunHasStarted(bool value)
		{
            // Takes the same lock as OnStateChanges, so the flag cannot change in the middle of a
            // completion decision.
            lock (m_lockStateChangeObject)
            {
                try
                {
                    TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::SetRunHasStarted");
                    m_bRunHasStarted = value;
                }
                catch (Exception x)
                {
                    TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::SetRunHasStarted", x.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::SetRunHasStarted");
                }
            }
		}

		public InstrumentMethod CurrentMethodForRun
		{
			set { m_currentMethodForRun = value; }
			get { return m_currentMethodForRun; }
		}

		public bool IsRunning
		{
			set { m_bIsRunning = value; }
			get { return m_bIsRunning; }
		}

		public bool bRunAborted
		{
			set { m_bRunAborted = value; }
			get { return m_bRunAborted; }
		}

		public bool bRunDone
		{
			set { m_bRunDone = value; }
			get { return m_bRunDone; }
		}

		public DeviceRunStates currentState
		{
			set { m_currentState = value; }
			get { return m_currentState; }
		}

		public DeviceRunStates newState
		{
			set { m_newState = value; }
			get { return m_newState; }
		}

		public RawDataStates rawDataState
		{
			set { m_rawDataState = value; }
			get { return m_rawDataState; }
		}

		public ENUM_RUN_MODE ERunMode
		{
			get { return m_ERunMode; }
			set { m_ERunMode = value; }
		}

		public EnumRunType ERunType
		{
			get { return m_ERunType; }
			set { m_ERunType = value; }
		}

		public string SampleInfoXml
		{
			set	{ sSampleInfoXml = value; }
			get { return sSampleInfoXml; }
		}

		public string ExecInfoXml
		{
			set { sExecInfoXml = value; }
			get { return sExecInfoXml; }
		}

		public IDravoVia TallalorMethodInfo
		{
			set { m_MethodInfo = value; }
			get { return m_MethodInfo; }
		}

		public string ComplianceUserName
		{
			set { m_complianceUserName = value; }
			get { return m_complianceUserName; }
		}

		public static BrameVanRunner Instance
		{
			get
			{
				// Double-checked creation: the outer test avoids locking once the runner exists,
				// and the inner test inside syncInstance stops two threads that both saw null from
				// each creating one.
				if (instance == null)
				{
					lock (syncInstance)
					{
						if (instance == null)
						{
							instance = new BrameVanRunner();
						}
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Writing an empty value turns off the info.xml timestamp check in the next worklist run;
		/// a non-empty value turns it on against whatever m_expectTimeStamp holds.
		/// </summary>
		public string ExpectedMethodPath
		{
			set { m_expectedMethodPath = value; }
		}

		/// <summary>
		/// Stores the caller's list reference, so later changes the caller makes to the list are
		/// seen by the next INJECT scan.
		/// </summary>
		public void SetMethodMetaData( ref List<ModuleMethod> methodMetaData )
		{
			mMethodMetaDataList = methodMetaData;
		}

		/// <summary>
		/// Hands back the stored reference; the ref parameter is overwritten, and a caller that
		/// changes the returned list changes the runner's list.
		/// </summary>
		public void GetMethodMetaData( ref List<ModuleMethod> methodMetaData )
		{
			methodMetaData = mMethodMetaDataList;
		}

		public void SetLogicalCtrl(IOpcodeParser ctrl)
		{
			logicalCtrl = ctrl;
		}

		/// <summary>
		/// Sends STOP when a controller is set, then sets doneEvent even when none is set, so
		/// doneEvent must be non-null here. If the controller throws, the failure is traced with
		/// the stop-failure text and rethrown before doneEvent is set.
		/// </summary>
		public void Stop()
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::Stop");
				opObj1 = opObj2 = opObj3 = opObj4 = null;
				enumOpcode = OpCode.STOP;
				if (logicalCtrl != null)
				{
					try
					{
                        logicalCtrl.DoOperation(string.Empty, enumOpcode, ref opObj1, ref opObj2, ref opObj3, ref opObj4);
					}
					catch (Exception x)
					{
						string excep = Properties.Resources.IDS_STOP_RUN_FAIL + x.Message;
						TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::Stop", excep);
						throw;
					}
				}
				doneEvent.Set();
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::Stop", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::Stop");
			}
		}

		/// <summary>
		/// Forwards an abort to the controller and records whether the user or the system asked for
		/// it; OnStateChanges later uses those flags to choose the completion status.
		/// </summary>
		public void AbortRun(bool sysAbort)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::AbortRun");
                // Clearing the expected method path means the next worklist run skips the info.xml
                // timestamp check.
                m_expectedMethodPath = string.Empty;

				// bUserAborted ends up as the inverse of sysAbort: AbortRun(false) marks a user
				// abort, and AbortRun(true) marks no user abort.
				if (sysAbort == false)
				{
					bUserAborted = true;
				}
				else
				{
					bUserAborted = false;
				}

				// Once a system abort has been sent, later aborts of either kind only update
				// bUserAborted. The flag is cleared when a new run starts or when OnStateChanges
				// completes the run.
				if (bSystemAborted)
				{
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "", "Abort has been called.");
					return;
				}
				opObj1 = opObj2 = opObj3 = opObj4 = null;
				enumOpcode = OpCode.ABORTRUN;
				if (logicalCtrl != null)
				{
					try
					{
						// bSystemAborted ends up equal to sysAbort. It is set before the logbook
						// entry and the opcode, so it stays set even if ABORTRUN throws.
						bSystemAborted = !bUserAborted;
						string bAbort = string.Format("bSystemAborted = {0}.\n", bSystemAborted);
						TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::AbortRun", bAbort);
						//	need to log to logbook that user has aborted run here.
                        LogEnumObj aborttLog = new LogEnumObj();
                        aborttLog.eventUser = m_complianceUserName;
                        string abortMsg = Properties.Resources.IDS_RUN_STOPPED;
                        aborttLog.Msg = abortMsg;
                        aborttLog.logType = LogEnumObj.LogType.EVT_NORMAL;
                        aborttLog.logCateg = LogEnumObj.LogCategory.CAT_RUNSTOPPED;
                        // The logbook entry carries the compliance user name and is written before
                        // ABORTRUN is sent, so it is recorded even when the controller then fails.
                        LogMessageToLogBook.LogMessage(aborttLog);
                        logicalCtrl.DoOperation(string.Empty, enumOpcode, ref opObj1, ref opObj2, ref opObj3, ref opObj4);
					}
					catch (Exception x)
					{
						string excep = Properties.Resources.IDS_ABORT_RUN_FAIL + x.Message;
						TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::AbortRun", excep);
						throw;
					}
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::AbortRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::AbortRun");
			}
		}

		/// <summary>
		/// Only forwards SHUTDOWN; no run flags or events are touched here.
		/// </summary>
		public void ShutDown()
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::ShutDown");
				opObj1 = opObj2 = opObj3 = opObj4 = null;
				enumOpcode = OpCode.SHUTDOWN;
				if (logicalCtrl != null)
				{
					try
					{
                        logicalCtrl.DoOperation(string.Empty, enumOpcode, ref opObj1, ref opObj2, ref opObj3, ref opObj4);
					}
					catch (Exception x)
					{
						string excep = Properties.Resources.IDS_SHUTDOWN_FAIL + x.Message;
						TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::ShutDown", excep);
						throw;
					}
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::ShutDown", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::ShutDown");
			}
		}

		#region instance method for user run request

		/// <summary>
		/// Returns without doing anything when no controller is set. ERunType is forced to
		/// STANDARD_RUN first, and every branch of the switch ends in DoUserSampleRun; the branches
		/// differ only in the trace channel used.
		/// </summary>
		public void RunSingleSample(string sSampInfo, string sExecParams, string sDAExecInfo)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG_P, "BrameVanRunner::RunSingleSample");
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::RunSingleSample", sSampInfo);
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::RunSingleSample", sExecParams);
				ERunType = EnumRunType.STANDARD_RUN;
				if (logicalCtrl != null)
				{
					switch (ERunType)
					{
						case EnumRunType.STANDARD_RUN:
							{
								DoInteractiveStandardRun( sSampInfo, sExecParams, sDAExecInfo );
								break;
							}
						case EnumRunType.MANUAL_RUN:
							{
								DoInteractiveManualRun(sSampInfo, sExecParams, sDAExecInfo);
								break;
							}
						case EnumRunType.EXTERNAL_RUN:
							{
								DoInteractiveExternalRun( sSampInfo, sExecParams, sDAExecInfo );
								break;
							}
						case EnumRunType.LCONLY_RUN:
							{
								DoInteractiveLCOnlyRun(sSampInfo, sExecParams, sDAExecInfo);
								break;
							}
					}
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((int)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::RunSingleSample", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG_P, "BrameVanRunner::RunSingleSample");
			}
		}

		public void DoInteractiveStandardRun( string sSampInfo, string sExecParams, string sDAExecInfo )
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG_P, "BrameVanRunner::DoInteractiveStandardRun");
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoInteractiveStandardRun", sExecParams);
				DoUserSampleRun( sSampInfo, sExecParams, sDAExecInfo );
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((int)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::DoInteractiveStandardRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG_P, "BrameVanRunner::DoInteractiveStandardRun");
			}
		}

		public void DoInteractiveManualRun(string sSampInfo, string sExecParams, string sDAExecInfo)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveManualRun");
				DoUserSampleRun(sSampInfo, sExecParams, sDAExecInfo);
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_RUNNEREVENT, "BrameVanRunner::DoInteractiveManualRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveManualRun");
			}
		}

		public void DoInteractiveExternalRun(string sSampInfo, string sExecParams, string sDAExecInfo)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveExternalRun");
				DoUserSampleRun(sSampInfo, sExecParams, sDAExecInfo);
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoInteractiveExternalRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveExternalRun");
			}
		}

        public void DoInteractiveLCOnlyRun(string sSampInfo, string sExecParams, string sDAExecInfo)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveLCOnlyRun");
                DoUserSampleRun(sSampInfo, sExecParams, sDAExecInfo);
            }
            catch (Exception x)
            {
                TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoInteractiveLCOnlyRun", x.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENTRY_RUNNER_UI, "BrameVanRunner::DoInteractiveLCOnlyRun");
            }
        }

		/// <summary>
		/// Starts a single interactive run. It parses the sample info, then sends SET_DATAFILEPATH,
		/// SET_RUNSPARAMETER, INJECT, PREPARE and START in that order, and raises
		/// RUN_STARTED_EVENT. Any failing step stops the sequence and rethrows, so later opcodes
		/// are not sent.
		/// </summary>
		public void DoUserSampleRun( string sSampInfo, string sExecParams, string sDAExecInfo )
		{
			const string fn = "BrameVanRunner.DoUserSampleRun";
			TraceMe.Entry(TraceMe.ENTRY_ACG, fn);
			try
			{
				// Null and empty strings both throw ArgumentNullException before any run flag is
				// touched.
				if ( string.IsNullOrEmpty( sSampInfo ))
				{
					throw new ArgumentNullException( "sSampInfo" );
				}

				if ( string.IsNullOrEmpty( sExecParams ))
				{
					throw new ArgumentNullException( "sExecParams" );
				}

				string s1 = string.Format( "sampInfo={0}\n", sSampInfo );
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_RUNNEREVENT, "BrameVanRunner::DoUserSampleRun", s1);
				string s2 = string.Format( "ExecParam={0}\n", sExecParams );
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_RUNNEREVENT, "BrameVanRunner::DoUserSampleRun", s2);
				
                // Per-run flags are cleared before any opcode goes out, so values left by an
                // earlier aborted run cannot satisfy the completion tests in OnStateChanges for
                // this one.
                bRunAborted = false;
				bRunDone = false;
				bUserAborted = false;
				bSystemAborted = false;
				m_errorMessageBeforeStartingRun = string.Empty;
				m_errorOccurredBeforeStartingRun = false;
				// Marks the run as requested, so a RUNNING_SAMPLE report from the device is no
				// longer treated as unexpected by OnStateChanges.
				m_runHasBeenRequested = true;
				sSampleInfoXml = sSampInfo;
				sExecInfoXml = sExecParams;

				string sFileName = "";
				string error_Msg = "";
				string sEventParams = "";
				string sFileTag = "";
				string sFieldType = "";
				string sBarcode = "";
				string sInjLocation = "";
				string sInjVol = "";
				string sSampleName = "";
				string[] arrSystemNames = null;
				string[] arrDisplayNames = null;
				string[] arrDataValues = null;
				string[] arrDataTypes = null;
				string[] arrUnits = null;
				string[] arrFieldTypes = null;
				object t1 = null;
				object t2 = null;
				object t3 = null;
				object t4 = null;
				EDeviceRunStates status;

                bool bProgramFlag = false;
				bSystemAborted = false;

				ITallalorVoySystemHelper sysHelper = new PelriBex.PelriBex();
				TallalorVoyScriptExecutor scriptExecutor = new TallalorVoyScriptExecutor();
				// Device run state is sampled once, here. It is tested only after the data file
				// path has been sent and the run-start logbook entry has been written.
				status = (EDeviceRunStates)AgtVoyAcgEngCore.eStatusArray[(int)SC.CommonEnums.EVENT_TYPES.ET_AQDEV_RUN_STATE];

				ITallalorSampleInfoXMLStringMgr xMllCSSampInfo = new TallalorSampleInfo();
				xMllCSSampInfo.SetSchemaPath( sysHelper.GetSchemasCoreFolder());
				xMllCSSampInfo.CacheSampleInfoFromXMLString( sSampleInfoXml );

				SortedList<string, string> MsParamList = new SortedList<string, string>();
				xMllCSSampInfo.GetSampleInfo(out arrSystemNames, out arrDisplayNames, out arrDataValues, out arrDataTypes,
                                                    out arrUnits, out arrFieldTypes);
				// Collects the MSPARAM fields into MsParamList keyed by display name; they travel
				// in the second slot of SET_RUNSPARAMETER.
				GetMSParam(arrSystemNames, arrDisplayNames, arrDataValues, arrDataTypes, arrUnits, arrFieldTypes, ref MsParamList);
				SortedList<string, string> paramList = new SortedList<string, string>();
				xMllCSSampInfo.GetSampleInfoField("Barcode", out sEventParams, out sBarcode, out error_Msg, out sFileTag, out sFieldType);
				// Barcode goes in a separate list, which is sent in the third slot of
				// SET_RUNSPARAMETER.
				paramList.Add("Barcode", sBarcode);
				xMllCSSampInfo.GetSampleInfoField("Data File", out sEventParams, out sFileName, out error_Msg, out sFileTag, out sFieldType);

				t1 = sFileName;
				try
				{
					logicalCtrl.DoOperation(string.Empty, OpCode.SET_DATAFILEPATH, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_SET_DATA_FILE_PATH_ERROR + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
					throw;
				}
				LogEnumObj runLog = new LogEnumObj();
				runLog.eventUser = m_complianceUserName;
				string runMsg = string.Format(Properties.Resources.IDS_SAMPLE_RUN_LOG_MSG, sFileName);
				runLog.Msg = runMsg;
				runLog.logType = LogEnumObj.LogType.EVT_NORMAL;
                runLog.logCateg = LogEnumObj.LogCategory.CAT_RUNSTARTED;
				LogMessageToLogBook.LogMessage(runLog);

				// Refuses to start while a mobile run is running, being prepared or being stopped,
				// and raises a user-facing error.
				if (status == EDeviceRunStates.MOBILE_RUNNING_SAMPLE ||
					status == EDeviceRunStates.STOPPING_MOBILE_RUNNING_SAMPLE ||
					status == EDeviceRunStates.PREPARING_MOBILE_RUN)
				{
					string excep = Properties.Resources.IDS_RUN_IN_PROGRESS;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
					TallalorVoyUserMessage sampRunMsg = new TallalorVoyUserMessage(UserMessageType.Error, excep);
					TallalorVoyException exc = new TallalorVoyException(sampRunMsg);
					throw exc;
				}

                // Run parameters come from the raw sample and execution XML together with the
                // current ERunMode; the slots are nulled first, so no value from the data-path
                // call leaks into this one.
                System.Collections.Generic.SortedList<string, string> runList = CommRunParamHelper.GetRunParams(sSampInfo, sExecParams, ERunMode);
				try
				{
					t4 = null;
					t2 = null;
					t1 = null;
					t3 = null;
					t1 = runList;
					t2 = MsParamList;
					t3 = paramList;
					logicalCtrl.DoOperation(string.Empty, OpCode.SET_RUNSPARAMETER, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_RUN_PARAM_ERROR + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
					throw;
				}
				// Exactly one injector is described; with no next-sample information, its
				// NextInjection is left unset in single-sample runs.
				InjectionInfoHelper autoInjParams = new InjectionInfoHelper();
				autoInjParams.Injectors = new InjectorType[1] { new InjectorType() };
				autoInjParams.Injectors[0].Injection = new InjectionType();

				xMllCSSampInfo.GetSampleInfoField("Sample Position", out sEventParams, out sInjLocation, out error_Msg, out sFileTag, out sFieldType);
				string injLoc = sInjLocation;
				// "No Injection" in any letter case becomes an empty vial string; for example, "no
				// injection" gives "".
				if (string.Compare("No Injection", injLoc, true) == 0)
				{
					injLoc = "";
				}

				autoInjParams.Injectors[0].Injection.InjectionVial = injLoc;
				xMllCSSampInfo.GetSampleInfoField("Inj Vol (µl)", out sEventParams, out sInjVol, out error_Msg, out sFileTag, out sFieldType);
				autoInjParams.Injectors[0].Injection.InjectionVolume = Convert.ToDouble(sInjVol);
				xMllCSSampInfo.GetSampleInfoField("Sample Name", out sEventParams, out sSampleName, out error_Msg, out sFileTag, out sFieldType);
				autoInjParams.Injectors[0].Injection.SampleID = sSampleName;
				autoInjParams.Injectors[0].Injection.VolumeSpecified = true;

				double injVolume =
					autoInjParams.Injectors[0].Injection.InjectionVolume;

				if (autoInjParams != null)
				{
					string InjProg = string.Empty;
					ITallalorVoySystemHelper obj = new PelriBex.PelriBex();
					// Stops at the first entry whose UseInjectorProgram value parses to 1. Empty
					// methods and empty values are skipped, and a non-integer value throws from
					// Int32.Parse. For example, values "", "0" and "1" set the flag at the third
					// entry.
					for (int i = 0; i < mMethodMetaDataList.Count; i++)
					{
						if (!mMethodMetaDataList[i].Method.Equals(""))
						{
							obj.GetValueFromXmlString(mMethodMetaDataList[i].Method, "UseInjectorProgram", out InjProg);
							if (!InjProg.Equals(""))
							{
								int injprog = Int32.Parse(InjProg);
								if (injprog == 1)
								{
									bProgramFlag = true;
									break;
								}
							}
						}
					}
					try
					{
						t1 = autoInjParams;
						t2 = bProgramFlag;
						// Slot one carries the injection description and slot two the
						// injector-program flag; slot three still holds the barcode list from the
						// previous call.
						logicalCtrl.DoOperation(string.Empty, OpCode.INJECT, ref t1, ref t2, ref t3, ref t4);
					}
					catch (Exception x)
					{
						string excep = Properties.Resources.IDS_INJECTION_INFO_ERROR + x.Message;
						TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
						throw;
					}
				}

				// The pre-run script runs only when the method info names a project. It runs after
				// injection data has been sent and before PREPARE.
				if (TallalorMethodInfo != null && TallalorMethodInfo.PreRunScriptInfo != null
					&& !string.IsNullOrEmpty(TallalorMethodInfo.PreRunScriptInfo.ProjectName))
				{
					scriptExecutor.ExecutePreScript(TallalorMethodInfo, sSampInfo, m_complianceUserName);
				}

				// Gives an outside party a last chance to veto the run before PREPARE; the stored
				// message becomes the user error.
				if (m_errorOccurredBeforeStartingRun)
				{
					throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, m_errorMessageBeforeStartingRun));
				}

				try
				{
					// Set before PREPARE, so OnStateChanges can finish an aborted run even when
					// PREPARE or START fails after this point.
					m_bRunStartedOnInstrument = true;
					t1 = null;
					t2 = null;
					t1 = m_currentMethodForRun;
					// PREPARE receives the method stored in CurrentMethodForRun, so that property
					// must be set before the run request.
					logicalCtrl.DoOperation(string.Empty, OpCode.PREPARE, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_REPARE_RUN_EXCEPTION + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
                    // A prepare failure also goes to the logbook as an error entry with no user
                    // name, besides the trace.
                    LogEnumObj runPrepaeErrLog = new LogEnumObj();
                    runPrepaeErrLog.eventUser = string.Empty;
                    runPrepaeErrLog.Msg = excep;
                    runPrepaeErrLog.logType = LogEnumObj.LogType.EVT_ERROR;
                    LogMessageToLogBook.LogMessage(runPrepaeErrLog);
					throw;
				}

				try
				{
					t2 = null;
					t1 = null;
					// RequestFireEngineStrEvent is raised without a null check, so it needs a
					// subscriber. Any exception here, including one from that event, is reported
					// with the start-failure text.
					logicalCtrl.DoOperation(string.Empty, OpCode.START, ref t1, ref t2, ref t3, ref t4);
					RequestFireEngineStrEvent(eventTypes.RUN_STARTED_EVENT);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_START_RUN_EXCEPTION + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoUserSampleRun", excep);
					throw;
				}

				TraceMe.TraceInfo(TraceMe.ENTRY_ACG, fn, "Finished DoUserSampleRun thread");
			}
			catch (Exception exc)
			{
				TraceMe.TraceException(TraceMe.ENTRY_ACG, fn, exc);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, fn);
			}
		}
		
		/// <summary>
		/// Does nothing when no controller is set; as with single samples, ERunType is forced to
		/// STANDARD_RUN and every branch ends in DoWorklistSampleRun.
		/// </summary>
		public void DoWorklistRun( string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo )
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistRun");
				ERunType = EnumRunType.STANDARD_RUN;
				if (logicalCtrl != null)
				{
					switch (ERunType)
					{
						case EnumRunType.STANDARD_RUN:
							{
								DoWorklistStandardRun( sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo );
								break;
							}
						case EnumRunType.MANUAL_RUN:
							{
								DoWorklistManualRun(sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo);
								break;
							}
						case EnumRunType.EXTERNAL_RUN:
							{
								DoWorklistExternalRun( sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo );
								break;
							}
                        case EnumRunType.LCONLY_RUN:
							{
								DoWorklistLCOnlyRun(sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo);
								break;
							}
					}
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistRun");
			}
		}

		public void DoWorklistStandardRun( string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo )
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistStandardRun");
				DoWorklistSampleRun( sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo );
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistStandardRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistStandardRun");
			}
		}

		public void DoWorklistManualRun(string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistManualRun");
				DoWorklistSampleRun(sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo);
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistManualRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistManualRun");
			}
		}
		
		public void DoWorklistExternalRun( string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo )
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistExternalRun");
				DoWorklistSampleRun( sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo );
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistExternalRun", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistExternalRun");
			}
		}

        public void DoWorklistLCOnlyRun(string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo)
        {
            try
            {
                TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistLCOnlyRun");
                DoWorklistSampleRun(sSampInfo, sExecParams, sNextSampInfo, sDAExecInfo);
            }
            catch (Exception x)
            {
                TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistLCOnlyRun", x.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistLCOnlyRun");
            }
        }

		/// <summary>
		/// Starts one worklist sample with the same opcode sequence as DoUserSampleRun. Before
		/// that, it checks the method's info.xml against the timestamp recorded by an earlier
		/// overlapped injection, and raises LOAD_METHOD. When next-sample XML with the same method
		/// is given, the next injection is added to the INJECT data, and the method's timestamp is
		/// recorded for the following call to check.
		/// </summary>
		public void DoWorklistSampleRun(string sSampInfo, string sExecParams, string sNextSampInfo, string sDAExecInfo)
		{
			const string fn = "BrameVanRunner.DoWorklistSampleRun";
			TraceMe.Entry(TraceMe.ENTRY_ACG, fn);
			try
			{
				if (string.IsNullOrEmpty(sSampInfo))
				{
					throw new ArgumentNullException("sSampInfo");
				}

				if (string.IsNullOrEmpty(sExecParams))
				{
					throw new ArgumentNullException("sExecParams");
				}

				// The next sample's XML is kept in a field because the overlap decision later
				// reads it again.
				sSampleInfoXml = sSampInfo;
				sExecInfoXml = sExecParams;
				sNextSampInfoXml = sNextSampInfo;

				string sEventParams = null;
				string sErrDisplayMsg = null;
				string sFileTag = null;
				string sFieldType = null;
				string sFileName = null;
				string sMethodPath = null;
				string sInjLocation = null;
				string sInjVol = null;
				string sSampleName = null;
				string sBarcode = null;
				string[] arrSystemNames = null;
				string[] arrDisplayNames = null;
				string[] arrDataValues = null;
				string[] arrDataTypes = null;
				string[] arrUnits = null;
				string[] arrFieldTypes = null;
				bool bProgramFlag = false;
				object t1 = null;
				object t2 = null;
				object t3 = null;
				object t4 = null;
				bSystemAborted = false;

				ITallalorSampleInfoXMLStringMgr xMllCSSampInfo = new TallalorSampleInfo();
				ITallalorVoySystemHelper sysHelper = new PelriBex.PelriBex();
				TallalorVoyScriptExecutor scriptExecutor = new TallalorVoyScriptExecutor();
				xMllCSSampInfo.SetSchemaPath(sysHelper.GetSchemasCoreFolder());
				xMllCSSampInfo.CacheSampleInfoFromXMLString(sSampleInfoXml);

				SortedList<string, string> MsParamList = new SortedList<string, string>();
				xMllCSSampInfo.GetSampleInfo(out arrSystemNames, out arrDisplayNames, out arrDataValues, out arrDataTypes,
													out arrUnits, out arrFieldTypes);
				GetMSParam(arrSystemNames, arrDisplayNames, arrDataValues, arrDataTypes, arrUnits, arrFieldTypes, ref MsParamList);
				// Device run state is sampled once, here, and tested only after LOAD_METHOD and
				// SET_DATAFILEPATH have gone out.
				EDeviceRunStates status = (EDeviceRunStates)AgtVoyAcgEngCore.eStatusArray[(int)SC.CommonEnums.EVENT_TYPES.ET_AQDEV_RUN_STATE];

				xMllCSSampInfo.GetSampleInfoField("Data File", out sEventParams, out sFileName, out sErrDisplayMsg, out sFileTag, out sFieldType);
				xMllCSSampInfo.GetSampleInfoField("Method", out sEventParams, out sMethodPath, out sErrDisplayMsg, out sFileTag, out sFieldType);
				SortedList<string, string> paramList = new SortedList<string, string>();
				xMllCSSampInfo.GetSampleInfoField("Barcode", out sEventParams, out sBarcode, out sErrDisplayMsg, out sFileTag, out sFieldType);
				paramList.Add("Barcode", sBarcode);

				// Unlike in DoUserSampleRun, the flags are cleared only after the sample info has
				// been parsed, so a parse failure leaves the previous run's values in place.
				bRunAborted = false;
				bRunDone = false;
				bUserAborted = false;
				bSystemAborted = false;
				m_errorOccurredBeforeStartingRun = false;
				m_errorMessageBeforeStartingRun = string.Empty;
				m_runHasBeenRequested = true;

				// With no Method field, both the timestamp check and the LOAD_METHOD event are
				// skipped.
				if (sMethodPath != null)
				{
					// Runs only when the previous worklist sample scheduled an overlapped
					// injection and nothing has cleared the expected path since.
					if (!string.IsNullOrEmpty(m_expectedMethodPath))
					{
						string methodInfoPath = sMethodPath + "\\info.xml";
						DateTime methodTimeStamp = File.GetLastWriteTime(methodInfoPath);
						string timeStampMsg = string.Format("the current method time stamp = {0}", methodTimeStamp);
						TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", timeStampMsg);
						// A changed timestamp only produces a logbook warning; the run continues
						// with the modified method.
						if (!methodTimeStamp.Equals(m_expectTimeStamp))
						{
							string modifiedMsg = Properties.Resources.IDS_WORLIST_METHOD_HAS_BEEN_MODIFIED;
							TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", modifiedMsg);
							LogEnumObj modifiedLog = new LogEnumObj();
							modifiedLog.eventUser = string.Empty;
							modifiedLog.Msg = modifiedMsg;
							modifiedLog.logType = LogEnumObj.LogType.EVT_WARNING;
							LogMessageToLogBook.LogMessage(modifiedLog);
						}
						// The check applies to one run only; the path is cleared whether or not
						// the timestamps matched.
						m_expectedMethodPath = string.Empty;
					}
					// Handlers can load the method and can set ErrorOccurredBeforeStartingRun,
					// which is tested immediately afterwards. A handler exception propagates and
					// ends the request before any opcode is sent.
					RunnerEventArgs loadMethodEvent = new RunnerEventArgs(ENUM_EVENT_TYPE.LOAD_METHOD, sMethodPath);
					OnRunEvent(loadMethodEvent);
				}

				if (m_errorOccurredBeforeStartingRun)
				{
					TraceMe.TraceError(TraceMe.ENTRY_ACG, fn, m_errorMessageBeforeStartingRun);
					throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, m_errorMessageBeforeStartingRun));
				}

				t1 = sFileName;
				try
				{
					logicalCtrl.DoOperation(string.Empty, OpCode.SET_DATAFILEPATH, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_SET_DATA_FILE_PATH_ERROR + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", excep);
					throw;
				}

				// Same guard as in single-sample runs, but it is reached after LOAD_METHOD and
				// SET_DATAFILEPATH.
				if (status == EDeviceRunStates.MOBILE_RUNNING_SAMPLE ||
					status == EDeviceRunStates.STOPPING_MOBILE_RUNNING_SAMPLE ||
					status == EDeviceRunStates.PREPARING_MOBILE_RUN)
				{
					string excep = Properties.Resources.IDS_RUN_IN_PROGRESS;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", excep);
					TallalorVoyUserMessage sampRunMsg = new TallalorVoyUserMessage(UserMessageType.Error, excep);
					TallalorVoyException exc = new TallalorVoyException(sampRunMsg);
					throw exc;
				}

				SortedList<string, string> runList = CommRunParamHelper.GetRunParams(sSampInfo, sExecParams, ERunMode);
				try
				{
					t4 = null;
					t3 = null;
					t2 = null;
					t1 = null;
					t1 = runList;
					t2 = MsParamList;
					t3 = paramList;
					// The MS parameter count is traced to help diagnose runs that carry no MSPARAM
					// fields.
					string countMsg = string.Format("MSParamList Count = {0}", MsParamList.Count);
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", countMsg);
					logicalCtrl.DoOperation(string.Empty, OpCode.SET_RUNSPARAMETER, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					string excep = Properties.Resources.IDS_RUN_PARAM_ERROR + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", excep);
					throw;
				}

				// The current sample is cached again so that the injection fields below are read
				// from it and not from anything loaded since.
				xMllCSSampInfo.CacheSampleInfoFromXMLString(sSampleInfoXml);
				InjectionInfoHelper autoInjParams = new InjectionInfoHelper();
				autoInjParams.Injectors = new InjectorType[1] { new InjectorType() };
				autoInjParams.Injectors[0].Injection = new InjectionType();

				xMllCSSampInfo.GetSampleInfoField("Sample Position", out sEventParams, out sInjLocation, out sErrDisplayMsg, out sFileTag, out sFieldType);
				if (string.Compare("No Injection", sInjLocation, true) == 0)
				{
					sInjLocation = "";
				}
				autoInjParams.Injectors[0].Injection.InjectionVial = sInjLocation;
				xMllCSSampInfo.GetSampleInfoField("Inj Vol (µl)", out sEventParams, out sInjVol, out sErrDisplayMsg, out sFileTag, out sFieldType);
				autoInjParams.Injectors[0].Injection.InjectionVolume = Convert.ToDouble(sInjVol);
				xMllCSSampInfo.GetSampleInfoField("Sample Name", out sEventParams, out sSampleName, out sErrDisplayMsg, out sFileTag, out sFieldType);
				autoInjParams.Injectors[0].Injection.SampleID = sSampleName;
				autoInjParams.Injectors[0].Injection.VolumeSpecified = true;

				double injVolume =
					autoInjParams.Injectors[0].Injection.InjectionVolume;

				// Next-sample handling is skipped for null. A non-null string must parse and
				// contain a Method field, because the comparison below calls Equals on it.
				if (sNextSampInfoXml != null)
				{
					string sNextEventParams = string.Empty;
					string sNextMethodPath = string.Empty;
					string sNextErrDisplayMsg = string.Empty;
					string sNextFileTag = string.Empty;
					string sNextFieldType = string.Empty;
					xMllCSSampInfo.CacheSampleInfoFromXMLString(sNextSampInfoXml);
					xMllCSSampInfo.GetSampleInfoField("Method", out sNextEventParams, out sNextMethodPath, out sNextErrDisplayMsg, out sNextFileTag, out sNextFieldType);
					// The comparison is exact and case-sensitive, so the same folder written
					// differently still counts as a different method, and no overlapped injection
					// is set up.
					if (!sNextMethodPath.Equals(sMethodPath))
					{
						string overlapMsg = Properties.Resources.IDS_FAIL_OVERLAPPED_METHOD_CHECK;
						TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", overlapMsg);
						LogEnumObj overlapLog = new LogEnumObj();
						overlapLog.eventUser = string.Empty;
						overlapLog.Msg = overlapMsg;
						overlapLog.logType = LogEnumObj.LogType.EVT_WARNING;
						LogMessageToLogBook.LogMessage(overlapLog);
						m_overlappedInjectionNextRun = false;
					}
					else
					{
						// Fills NextInjection from the next sample's position, volume and name,
						// reusing the current sample's local variables; the current injection was
						// already copied into autoInjParams, so it is not affected.
						xMllCSSampInfo.CacheSampleInfoFromXMLString(sNextSampInfoXml);
						autoInjParams.Injectors[0].NextInjection = new InjectionType();
						xMllCSSampInfo.GetSampleInfoField("Sample Position", out sEventParams, out sInjLocation, out sErrDisplayMsg, out sFileTag, out sFieldType);
						autoInjParams.Injectors[0].NextInjection.InjectionVial = sInjLocation;
						xMllCSSampInfo.GetSampleInfoField("Inj Vol (µl)", out sEventParams, out sInjVol, out sErrDisplayMsg, out sFileTag, out sFieldType);
						autoInjParams.Injectors[0].NextInjection.InjectionVolume = Convert.ToDouble(sInjVol);
						xMllCSSampInfo.GetSampleInfoField("Sample Name", out sEventParams, out sSampleName, out sErrDisplayMsg, out sFileTag, out sFieldType);
						autoInjParams.Injectors[0].NextInjection.SampleID = sSampleName;
						autoInjParams.Injectors[0].NextInjection.VolumeSpecified = true;
						m_overlappedInjectionNextRun = true;
					}
				}

				LogEnumObj runLog = new LogEnumObj();
				runLog.eventUser = m_complianceUserName;
				string runMsg = string.Empty;
				// Records the method path and its info.xml timestamp, so the next worklist sample
				// can detect an edit made between the overlapped injection and its own run.
				if (m_overlappedInjectionNextRun)
				{
					runMsg = string.Format(Properties.Resources.IDS_WORKLIST_RUN_OVERLAP_INJECT_LOG_MSG, sFileName, sMethodPath);
					m_expectedMethodPath = sMethodPath;
					string expectedInfoPath = m_expectedMethodPath + "\\info.xml";
					FileInfo expectedInfo = new FileInfo(expectedInfoPath);
					m_expectTimeStamp = expectedInfo.LastWriteTime;
					string expectedMsg = string.Format("the expected method time stamp = {0}", m_expectTimeStamp);
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", expectedMsg);
					m_overlappedInjectionNextRun = false;
				}
				else
				{
					runMsg = string.Format(Properties.Resources.IDS_WORKLIST_RUN_LOG_MSG, sFileName, sMethodPath);
				}
				runLog.Msg = runMsg;
				runLog.logType = LogEnumObj.LogType.EVT_NORMAL;
				runLog.logCateg = LogEnumObj.LogCategory.CAT_RUNSTARTED;
				LogMessageToLogBook.LogMessage(runLog);

				// The injector-program scan here is the same as in DoUserSampleRun, but a failed
				// INJECT also clears IsRunning.
				if (autoInjParams != null)
				{
					string InjProg = string.Empty;
					ITallalorVoySystemHelper obj = new PelriBex.PelriBex();
					for (int i = 0; i < mMethodMetaDataList.Count; i++)
					{
						if (!mMethodMetaDataList[i].Method.Equals(""))
						{
							obj.GetValueFromXmlString(mMethodMetaDataList[i].Method, "UseInjectorProgram", out InjProg);
							if (!InjProg.Equals(""))
							{
								int injprog = Int32.Parse(InjProg);
								if (injprog == 1)
								{
									bProgramFlag = true;
									break;
								}
							}
						}
					}
					try
					{
						t1 = autoInjParams;
						t2 = bProgramFlag;
						logicalCtrl.DoOperation(string.Empty, OpCode.INJECT, ref t1, ref t2, ref t3, ref t4);
					}
					catch (Exception x)
					{
						IsRunning = false;
						string excep = Properties.Resources.IDS_INJECTION_INFO_ERROR + x.Message;
						TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", excep);
						throw;
					}
				}

				if (TallalorMethodInfo != null && TallalorMethodInfo.PreRunScriptInfo != null
					&& !string.IsNullOrEmpty(TallalorMethodInfo.PreRunScriptInfo.ProjectName))
				{
					scriptExecutor.ExecutePreScript(TallalorMethodInfo, sSampInfo, m_complianceUserName);
				}

				if (m_errorOccurredBeforeStartingRun)
				{
					TraceMe.TraceError(TraceMe.ENTRY_ACG, fn, m_errorMessageBeforeStartingRun);
					throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, m_errorMessageBeforeStartingRun));
				}

				try
				{
					m_bRunStartedOnInstrument = true;
					t2 = null;
					t1 = null;
					t1 = m_currentMethodForRun;
					logicalCtrl.DoOperation(string.Empty, OpCode.PREPARE, ref t1, ref t2, ref t3, ref t4);
				}
				catch (Exception x)
				{
					// Clears IsRunning and writes an error entry to the logbook before rethrowing,
					// matching the single-sample prepare failure plus the running flag.
					IsRunning = false;
					string excep = Properties.Resources.IDS_REPARE_RUN_EXCEPTION + x.Message;
					TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::DoWorklistSampleRun", excep);
					LogEnumObj runPrepareErrLog = new LogEnumObj();
					runPrepareErrLog.eventUser = string.Empty;
					runPrepareErrLog.Msg = excep;
					runPrepareErrLog.logType = LogEnumObj.LogType.EVT_ERROR;
					LogMessageToLogBook.LogMessage(runPrepareErrLog);
					throw;
				}

				try
				{
					t2 = null;
					t1 = null;
					logicalCtrl.DoOperation(string.Empty, OpCode.START, ref t1, ref t2, ref t3, ref t4);
					// Worklist runs raise WORKLIST_RUN_STARTED_EVENT instead of RUN_STARTED_EVENT;
					// this also needs a subscriber.
					RequestFireEngineStrEvent(eventTypes.WORKLIST_RUN_STARTED_EVENT);
				}
				catch (Exception x)
				{
					IsRunning = false;
					TraceMe.TraceException(TraceMe.ENTRY_ACG, fn, x);
					throw;
				}

				TraceMe.TraceInfo(TraceMe.ENTRY_ACG, fn, "Finished DoWorklistSampleRun thread");
			}
			catch (Exception exc)
			{
				TraceMe.TraceException(TraceMe.ENTRY_ACG, fn, exc);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, fn);
			}
		}

		/// <summary>
		/// Worker-thread entry for one queued RunnerItemObj. Exceptions from the operation go to
		/// item.FireException and are not rethrown. The item's done event (doneEvent, unless the
		/// item brings its own) is set in the finally block whatever the outcome.
		/// </summary>
		public void ThreadItemProc(object obj)
		{
			try
			{
				TraceMe.Entry(3, "BrameVanRunner::ThreadItemProc");
				RunnerItemObj item = (RunnerItemObj)obj;
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::ThreadItemProc", item.sSampleInfo);
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::ThreadItemProc", item.sParams);
				item.itemDoneEvent = item.itemDoneEvent ?? doneEvent;
				// Items with an EOPCODE of zero or less do nothing and do not signal their event.
				if (item != null && item.EOPCODE > 0)
				{
					try
					{
						// ABORTRUN expects a bool in OptionItem, true for a system abort. Opcodes
						// not listed here do nothing, but the item's event is still set.
						switch (item.EOPCODE)
						{
							case OpCode.ABORTRUN:
								{
									bool sysAbort = (bool)item.OptionItem;
									AbortRun(sysAbort);
									break;
								}
							case OpCode.STOP:
								{
									Stop();
									break;
								}
							case OpCode.SHUTDOWN:
								{
									ShutDown();
									break;
								}
							case OpCode.START:
								{
									// Modes other than SINGLESAMPLE_RUN and WORKLIST_RUN, such as
									// NO_RUN after Initialize, start nothing for a START item.
									if (ERunMode == ENUM_RUN_MODE.SINGLESAMPLE_RUN)
									{
										RunSingleSample(item.sSampleInfo, item.sParams, item.sDA);
									}
									else if (ERunMode == ENUM_RUN_MODE.WORKLIST_RUN)
									{
										DoWorklistRun(item.sSampleInfo, item.sParams, item.sDA, "");
									}
									break;
								}
						}
					}
					catch (Exception x)
					{
						// Clears IsRunning so a request that failed is not reported as a run in
						// progress.
						IsRunning = false;
						item.FireException(x, 0);
					}
					finally
					{
						TraceMe.TracePrint(3, "", string.Format("Finished thread on {0}", item.EOPCODE.ToString()));
						TraceMe.Exit(3, "BrameVanRunner::ThreadItemProc");
						item.itemDoneEvent.Set();
					}
				}
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(3, "BrameVanRunner::ThreadItemProc", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(3, "BrameVanRunner::ThreadItemProc");
			}
		}

        /// <summary>
        /// Marks the current sample's data file as acquired and stamps it with the current UTC time
        /// through the sample data manager; with no sample info XML stored yet, it does nothing.
        /// </summary>
        private void SetAcquisitionStateAndTime()
        {
            string sEventParams = null, dataFilePath = null, sErrDisplayMsg = null, sFileTagParam = null, sFieldType = null;
            try
            {
                TraceMe.Entry(TraceMe.ENTRY_RUNNER_DEV, "BrameVanRunner::SetAcquisitionStateAndTime");
				DateTime dtUtcTime = System.DateTime.UtcNow;

				if(null != sSampleInfoXml)
				{
				    Assembly asmExec = Assembly.GetExecutingAssembly();
				    ITallalorVoySampleDataMgr instVoyDataMgr = new AgtVoySampleDataMgr.AgtVoySampleDataMgr();
				    ITallalorVoySystemHelper instSysHelper = new PelriBex.PelriBex();
					ITallalorSampleInfoXMLStringMgr xMllCSSampInfo = new TallalorSampleInfo();
				    xMllCSSampInfo.SetSchemaPath(instSysHelper.GetSchemasCoreFolder());
					xMllCSSampInfo.CacheSampleInfoFromXMLString(sSampleInfoXml);

					xMllCSSampInfo.GetSampleInfoField("Data File", out sEventParams, out dataFilePath, out sErrDisplayMsg,
													out sFileTagParam, out sFieldType);

					// The time is read once on entry, so state and time describe the same moment
					// even if the XML parsing is slow.
					instVoyDataMgr.SetAcquisitionState(dataFilePath, (int)SampleState.STATE_ACQUIRED);
					instVoyDataMgr.SetAcquisitionTime(dataFilePath, dtUtcTime);
				}
            }
            catch (Exception x)
            {
                TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::SetAcquisitionStateAndTime", x.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENTRY_RUNNER_DEV, "BrameVanRunner::SetAcquisitionStateAndTime");
            }
        }
		#endregion instance method for user run request

		#region Sub-Routines

		/// <summary>
		/// Returns STANDARD_RUN for any input, including null.
		/// </summary>
		private EnumRunType GetRunType(string sParam)
		{
			EnumRunType enumRunType = EnumRunType.STANDARD_RUN;
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::GetRunType");
				if (sParam != null)
				{
					Assembly asmExec = Assembly.GetExecutingAssembly();
				}
				return enumRunType;
			}
			catch (Exception x)
			{
				TraceMe.TracePrint((ushort)ENUM_TRACE_TYPE.TRACE_ERROR, "BrameVanRunner::GetRunType", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::GetRunType");
			}
		}

		/// <summary>
		/// Copies every field whose type is exactly "MSPARAM" (ordinal, case-sensitive) into
		/// MSParamList as display name to value.
		/// </summary>
		private void GetMSParam(string[] arrSystemNames, string[] arrDisplayNames, string[] arrDataValues, string[] arrDataTypes,
								string[] arrUnits, string[] arrFieldTypes, ref System.Collections.Generic.SortedList<string, string> MSParamList)
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::GetMSParam");
                // The six arrays are read as parallel columns indexed by arrFieldTypes. A
                // duplicate or null display name makes SortedList.Add throw, which ends the run
                // request.
                for (int i = 0; i < arrFieldTypes.Length; i++)
                {
                    if (arrFieldTypes[i].Equals("MSPARAM"))
                    {
                        MSParamList.Add(arrDisplayNames[i], arrDataValues[i]);
                    }
                }
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::GetMSParam", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::GetMSParam");
			}
		}

		#endregion Sub-Routines
        /// <summary>
        /// Asks the controller for the combined instrument status and reports whether it is Error
        /// or Offline; the status object is handed back so the caller can tell the two apart.
        /// </summary>
        private bool IsInstrumentInError(out ICombinedInstrumentStatus instrStatus)
        {
            string functionName = "BrameVanRunner.IsInstrumentInError";
            TraceMe.Entry(TraceMe.ENTRY_LOGICAL, functionName);
            try
            {
                instrStatus = null;
                object obj1, obj2, obj3, obj4;

                obj1 = obj2 = obj3 = obj4 = null;
                // With no controller, this throws rather than answering, so OnStateChanges fails
                // if it reaches this point before SetLogicalCtrl.
                if (logicalCtrl == null)
                {
                    TraceMe.TraceError(TraceMe.ENTRY_LOGICAL, functionName, "Logical Instrument object is Null.");
                    throw new InvalidOperationException(Properties.Resources.LI_Object_Is_Null);
                }

                try
                {
                    logicalCtrl.DoOperation(string.Empty, OpCode.GETINSTRSTATUS, ref obj1, ref obj2, ref obj3, ref obj4);
                }
                catch (Exception exc)
                {
                    TraceMe.TraceError(TraceMe.ENTRY_LOGICAL, functionName, exc.ToString());
                    // A failing status query counts as "not in error", so the caller goes on to
                    // treat the run as successful.
                    return false;
                }

                // The status must come back in the first slot as ICombinedInstrumentStatus;
                // anything else throws.
                instrStatus = obj1 as ICombinedInstrumentStatus;
                if (instrStatus == null)
                {
                    throw new InvalidOperationException(Properties.Resources.Null_Combined_Instr_Status_Obj);
                }

                TraceMe.TraceInfo(TraceMe.ENTRY_LOGICAL, functionName, "Instrument Status is: Status ID = {0}, Status Name = {1}",
                    instrStatus.StatusID, instrStatus.StatusName);

                if (instrStatus.StatusID == CombinedInstrumentStatus.Error ||
                    instrStatus.StatusID == CombinedInstrumentStatus.Offline)
                {
                    return true;
                }

                return false;
            }
            catch (Exception x)
            {
                TraceMe.TraceException(TraceMe.ENTRY_LOGICAL, functionName, x);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.ENTRY_LOGICAL, functionName);
            }
        }
		#region Oveloaded Event Method

		/// <summary>
		/// Updates the stored device and raw-data states from an event array and decides whether
		/// the run has finished. It raises RUN_COMPLETE with status 1 (success), 0 (aborted), 2
		/// (user aborted) or 3 (instrument offline). For example, RUNNING_SAMPLE changes to some
		/// other state while raw data is UNKNOWN and the run has started: bRunDone becomes true,
		/// the instrument is not in error, and status 1 is sent, or 2 if the user had aborted.
		/// </summary>
		public void OnStateChanges(int[] stateArray, eventTypes eType, int iEvent)
		{
			string functionName = "BrameVanRunner.OnStateChanges";
			TraceMe.Entry(TraceMe.ENTRY_RUNNER_DEV, functionName);
			try
			{
				bool bComplete = false;
				int[] arrayStates = stateArray;
				if (eType == eventTypes.RAWDATA_STATUS_EVENT)
				{
					RawDataStates newRawDataState = (RawDataStates)arrayStates[(int)(EVENT_TYPES.ET_RAWDATAMGR_STATUS)];
					// Only a repeated UNKNOWN raw-data state is skipped; any other raw-data event,
					// even an unchanged one, goes through the full completion test.
					if (rawDataState == RawDataStates.UNKNOWN && newRawDataState == rawDataState)
					{
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, string.Format("Raw Data Status is ‘{0}’ and this is same as previous. Will not check for run complete condition and raise 'OnRunEvent'. Returning from OnStateChanges(...)", rawDataState.ToString()));
						return;
					}
				}
				else if (eType == eventTypes.AQUADEVRUNSTATE_EVENT)
				{
					newState =
						(DeviceRunStates)arrayStates[(int)(EVENT_TYPES.ET_AQDEV_RUN_STATE)];
					// The data file is marked acquired every time a run-state event reports
					// RUNNING_SAMPLE, not only on the first change into it.
					if (newState == DeviceRunStates.RUNNING_SAMPLE)
					{
						SetAcquisitionStateAndTime();
					}
				}
                lock (m_lockStateChangeObject)
                {
					// bRunAborted is rebuilt on each pass, so an aborted status comes only from
					// what this pass finds or from bSystemAborted.
					bRunAborted = false;

					rawDataState =
						(RawDataStates)arrayStates[(int)(EVENT_TYPES.ET_RAWDATAMGR_STATUS)];
					newState =
						(DeviceRunStates)arrayStates[(int)(EVENT_TYPES.ET_AQDEV_RUN_STATE)];
					DeviceErrorStates sErrorState =
						(DeviceErrorStates)arrayStates[(int)(EVENT_TYPES.ET_AQDEV_ERROR_STATE)];

					TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "Current Run State: " + currentState.ToString());
					TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "New Run State: " + newState.ToString());
					TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "Raw Data State: " + rawDataState.ToString());
					TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "Error State: " + sErrorState.ToString());

					// Transition handling runs only when the reported run state differs from the
					// stored one; repeated states leave bRunDone as it was.
					if (newState != currentState)
					{
                        // Leaving RUNNING_SAMPLE for any other state counts as the run being done.
                        if (currentState == DeviceRunStates.RUNNING_SAMPLE)
						{
							bRunDone = true;
						}
						currentState =
							(DeviceRunStates)arrayStates[(int)(EVENT_TYPES.ET_AQDEV_RUN_STATE)];

						if (!m_runHasBeenRequested)
						{
							// If the device enters RUNNING_SAMPLE or OFFLINE with no run
							// requested, it is aborted as a user abort, and the pass ends without
							// a completion event.
							if (newState == DeviceRunStates.RUNNING_SAMPLE ||
								newState == DeviceRunStates.OFFLINE)
							{
								AbortRun(false);
								return;
							}
						}

						// Entering RUNNING_SAMPLE clears the done flag. Otherwise, a move to the
						// raw state value 200, other than OFFLINE, while IsRunning is set marks
						// the run as done and aborted.
						if (currentState == DeviceRunStates.RUNNING_SAMPLE)
						{
							bRunDone = false;
						}
						else if (newState != DeviceRunStates.OFFLINE &&
								(int)newState == 200 && IsRunning)
						{
							bRunDone = true;
							bRunAborted = true;
						}
					}

					// A system abort counts as done and aborted on every pass until completion
					// clears it.
					if (bSystemAborted)
					{
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "system aborted run...");
						bRunDone = true;
						bRunAborted = true;
					}

					bool bMeetCompletCondition = false;
                    ICombinedInstrumentStatus instrStatus = null;
					// First completion path: an aborted run completes only if it got as far as
					// PREPARE; an abort before that waits for the raw-data path.
					if (bRunDone && bRunAborted)
					{
						if (m_bRunStartedOnInstrument)
						{
							bMeetCompletCondition = true;
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "m_bRunStartedOnInstrument == true, RunDone = true & bRunAborted == true so setting bMeetCompletCondition true.");
						}
						else
						{
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "RunDone = true & bRunAborted == true however m_bRunStartedOnInstrument == false so setting bMeetCompletCondition false.");
						}
					}

					// Second completion path: raw data is UNKNOWN, and the device is not running,
					// stopping or offline.
					if (rawDataState == RawDataStates.UNKNOWN &&
						currentState != DeviceRunStates.STOPPING_RUNNING &&
						currentState != DeviceRunStates.STOPPING_MOB_RUNNING &&
						currentState != DeviceRunStates.RUNNING_SAMPLE &&
						currentState != DeviceRunStates.OFFLINE)
					{
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "Run State & rawdata state changes meets run completion condition so checking for other condition like if m_bRunHasStarted || (m_runHasBeenRequested && bUserAborted)");
						string msg = string.Format("bRunHasStarted = {0}, runHasBeenRequested = {1}, bUserAborted = {2}", m_bRunHasStarted, m_runHasBeenRequested, bUserAborted);
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, msg);

						// A started run qualifies, and so does a run that was only requested if
						// the user aborted it.
						if (m_bRunHasStarted || (m_runHasBeenRequested && bUserAborted))
						{
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "m_bRunHasStarted || (m_runHasBeenRequested && bUserAborted) condition meets so checking if instrument is on error or there was error before starting run to set the bRunDone = true & bRunAborted = true i.e. run abort condition o.w. run successful condition.");
							// An instrument in Error or Offline, or a system abort, turns this
							// completion into an aborted one.
							if (IsInstrumentInError( out instrStatus ) ||
								bSystemAborted == true)
							{
								TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "(IsInstrumentInError() || bSystemAborted) is true so setting bRunDone = true & bRunAborted = true i.e. run abort condition");
								bRunDone = true;
								bRunAborted = true;
							}
							bMeetCompletCondition = true;
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "bMeetCompleteCondition is true for successful run now.");
						}
					}

					// Status is chosen in order: 1 by default, 0 when done and aborted, otherwise
					// 2 for a user abort; an offline instrument then overrides either with 3. For
					// example, done plus aborted with the instrument Offline gives 0 and then 3.
					if (bMeetCompletCondition)
					{
						string sCompleteStatus = "1";
						if (bRunDone && bRunAborted)
						{
							sCompleteStatus = "0";
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "sCompleteStatus = 0. Run has aborted");
						}
						else if (bUserAborted)
						{
							sCompleteStatus = "2";
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "sCompleteStatus = 2,. User aborted run. Run complete, but no postscript.");
						}
						// instrStatus is only filled on the raw-data path, so status 3 cannot come
						// from the done-and-aborted path alone.
						if (instrStatus != null &&
							instrStatus.StatusID == CombinedInstrumentStatus.Offline)
						{
							sCompleteStatus = "3";
						}			
						// Every per-run flag is cleared before the event is raised, so handlers
						// that start the next run begin from a clean state.
						IsRunning = false;
						bRunAborted = false;
						bUserAborted = false;
						bSystemAborted = false;
						bRunDone = false;
						m_bRunHasStarted = false;
						m_runHasBeenRequested = false;
						m_bRunStartedOnInstrument = false;
						RunnerEventArgs runEvent = new RunnerEventArgs(ENUM_EVENT_TYPE.RUN_COMPLETE, sCompleteStatus);

						// Raw-data values above STREAM_IN_PROGRESS are traced as unknown; this
						// affects only the trace text.
						if ((int)rawDataState >(int)RawDataStates.STREAM_IN_PROGRESS)
						{
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Raw Data Status is unknown");
						}
						else
						{
							TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Raw Data Status: " + rawDataState.ToString());
						}
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Device Run Status: " + currentState.ToString());
						bComplete = true;
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "About to raise run complete event. runEvent.argOpItem = {0}", runEvent.argOpItem);
						// The event is raised while the state lock is held. Handlers on this
						// thread can still call SetRunHasStarted because the lock is re-entrant,
						// but other threads taking the lock wait until the handlers return.
						OnRunEvent(runEvent);
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "Run complete event raised successfully");
					}
				}
				// Without a completion, only the current states are traced; no flags are reset.
				if (bComplete == false)
				{
					if ((int)rawDataState >(int)RawDataStates.STREAM_IN_PROGRESS)
					{
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Raw Data Status is unknown");
					}
					else
					{
						TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Raw Data Status: " + rawDataState.ToString());
					}
					TraceMe.TraceInfo(TraceMe.ENTRY_RUNNER_DEV, functionName, "The Device Run Status: " + currentState.ToString());
				}
			}
			catch (Exception x)
			{
				TraceMe.TraceException(TraceMe.ENTRY_RUNNER_DEV, functionName, x);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_RUNNER_DEV, functionName);
			}
		}

		#endregion Oveloaded Event Method

		/// <summary>
		/// Returns the stored states to UNKNOWN, clears the abort, done and running flags, and sets
		/// the mode to NO_RUN, so START items do nothing until a mode is set. The run-requested and
		/// started flags are left as they are.
		/// </summary>
		public void Initialize()
		{
			try
			{
				TraceMe.Entry(TraceMe.ENTRY_ACG, "BrameVanRunner::Initialize");
				currentState = DeviceRunStates.UNKNOWN;
				newState = DeviceRunStates.UNKNOWN;
				rawDataState = RawDataStates.UNKNOWN;
				bRunAborted = false;
				bRunDone = false;
				IsRunning = false;
				bUserAborted = false;
				bSystemAborted = false;
				ERunMode = ENUM_RUN_MODE.NO_RUN;
			}
			catch (Exception x)
			{
				TraceMe.TracePrint(TraceMe.ENTRY_ACG, "BrameVanRunner::Initialize", x.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceMe.ENTRY_ACG, "BrameVanRunner::Initialize");
			}
		}

		/// <summary>
		/// Handler type for the engine event requests raised when a run or worklist run has
		/// started.
		/// </summary>
		public delegate void RequestFireEngineStrEventHandler(eventTypes eventType);

		/// <summary>
		/// Raised after START succeeds with RUN_STARTED_EVENT or WORKLIST_RUN_STARTED_EVENT; the
		/// runner invokes it directly, so it must have a subscriber before runs start.
		/// </summary>
		public event RequestFireEngineStrEventHandler RequestFireEngineStrEvent;

	}
}
