namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    // using TallalorVoySamInfoRW = Agilent.MassSpectrometry.LCMSAcquisition.agtsampleinforw.TallalorVoySamInfoRw; (unused here; the driver library it names is outside and not present)
    using CommonEnum = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum;
    // using DriverAdapter = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySCICDriverAdapter.SCICDriverAdapter; (unused here; the driver library it names is outside and not present)
    using EDeviceConnectionStates = Agilent.RapidControl.Types.EDeviceConnectionStates;
    // using EDeviceCustomerData = Agilent.RapidControl.Types.EDeviceCustomerData; (unused here; the driver library it names is outside and not present)
    using EDeviceErrorStates = Agilent.RapidControl.Types.EDeviceErrorStates;
    using EDeviceReadyStates = Agilent.RapidControl.Types.EDeviceReadyStates;
    using EDeviceRunStates = Agilent.RapidControl.Types.EDeviceRunStates;
    using ELogErrorCodes = Agilent.RapidControl.Types.ELogErrorCodes;
    using EventRW = Agilent.MassSpectrometry.LCMSAcquisition.LCDataWriter.EventRW;
    // using Globals = ...TallalorVoySystemHelper.Globals; (this namespace holds Globals itself)
    // using IBDCAutoSample = Agilent.RapidControl.Interface.IBDCAutoSample; (unused here; the driver library it names is outside and not present)
    // using IBDCAutoSecSys = Agilent.RapidControl.Interface.GenericIB.IBDCAutoSecSys; (unused here; the driver library it names is outside and not present)
    // using IBDCCommon = Agilent.RapidControl.Interface.IBDCCommon; (unused here; the driver library it names is outside and not present)
    // using IBDCDegasser = Agilent.RapidControl.Interface.IBDCDegasser; (unused here; the driver library it names is outside and not present)
    // using IBDCIsoPump = Agilent.RapidControl.Interface.IBDCIsoPump; (unused here; the driver library it names is outside and not present)
    // using IBDCQabPump = Agilent.RapidControl.Interface.IBDCQabPump; (unused here; the driver library it names is outside and not present)
    // using IBDCScmPump = Agilent.RapidControl.Interface.IBDCScmPump; (unused here; the driver library it names is outside and not present)
    // using IBDCThermo = Agilent.RapidControl.Interface.IBDCThermo; (unused here; the driver library it names is outside and not present)
    // using IBDCVlvDetectorCell = Agilent.RapidControl.Interface.IBDCVlvDetectorCell; (unused here; the driver library it names is outside and not present)
    // using IClientAutoSampleEvents_Event = Agilent.RapidControl.Interface.IClientAutoSampleEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientAutoSecSysEvents_Event = Agilent.RapidControl.Interface.GenericIB.IClientAutoSecSysEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientCommonEvents_Event = Agilent.RapidControl.Interface.IClientCommonEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientDegasserEvents_Event = Agilent.RapidControl.Interface.IClientDegasserEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientIsoPumpEvents_Event = Agilent.RapidControl.Interface.IClientIsoPumpEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientQabPumpEvents_Event = Agilent.RapidControl.Interface.IClientQabPumpEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientScmPumpEvents_Event = Agilent.RapidControl.Interface.IClientScmPumpEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientThermoEvents_Event = Agilent.RapidControl.Interface.IClientThermoEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IClientVlvDetectorCellEvents_Event = Agilent.RapidControl.Interface.IClientVlvDetectorCellEvents_Event; (unused here; the driver library it names is outside and not present)
    // using IRapidControlMgr = Agilent.RapidControl.Interface.IRapidControlMgr; (unused here; the driver library it names is outside and not present)
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

    /// <summary>
    /// defines states and methods to control state transitions.
    /// </summary>
    public class StateHandler
    {
        // *********************************************************************
        //                           fields
        // *********************************************************************

        /// <summary>
        /// connection state of the device.
        /// </summary>
        protected CommonEnum.DeviceConnectionStates m_CurrConnectionStates;

        /// <summary>
        /// error state of the device.
        /// </summary>
        protected CommonEnum.DeviceErrorStates m_CurrDeviceErrorStates;

        /// <summary>
        /// ready state of the device.
        /// </summary>
        protected CommonEnum.DeviceReadyStates m_CurrDeviceReadyStates;

        /// <summary>
        /// run state of the device.
        /// </summary>
        protected CommonEnum.DeviceRunStates m_CurrDeviceRunStates;

        /// <summary>
        /// raw data state of the device.
        /// </summary>
        protected CommonEnum.RawDataStates m_CurrRawDataStates;

        /// <summary>
        /// OutGoingEvent object.
        /// </summary>
        protected OutGoingEvent m_OutGoingEvent;

        /// <summary>
        /// LogHandler object.
        /// </summary>
        protected LogHandler m_LogHandler;

        /// <summary>
        /// the list of the connection state of each device.
        /// </summary>
        protected List<CommonEnum.DeviceConnectionStates> m_DeviceConnectionStateList = new List<CommonEnum.DeviceConnectionStates>();

        /// <summary>
        /// the list of the error state of each device.
        /// </summary>
        protected List<CommonEnum.DeviceErrorStates> m_DeviceErrorSateList = new List<CommonEnum.DeviceErrorStates>();

        /// <summary>
        /// the list of the ready state of each device.
        /// </summary>
        protected List<CommonEnum.DeviceReadyStates> m_DeviceReadyStateList = new List<CommonEnum.DeviceReadyStates>();

        /// <summary>
        /// the list of the run state of each device.
        /// </summary>
        protected List<CommonEnum.DeviceRunStates> m_DeviceRunStateList = new List<CommonEnum.DeviceRunStates>();

        /// <summary>
        /// the list of the raw data state of each device.
        /// </summary>
        protected List<CommonEnum.RawDataStates> m_DeviceRawDataStateList = new List<CommonEnum.RawDataStates>();

        /// <summary>
        /// the list of the connection state of each unified device.
        /// </summary>
        protected List<CommonEnum.DeviceConnectionStates> m_UnifiedDeviceConnectionStateList = new List<CommonEnum.DeviceConnectionStates>();

        /// <summary>
        /// the list of the error state of each unified device.
        /// </summary>
        protected List<CommonEnum.DeviceErrorStates> m_UnifiedDeviceErrorSateList = new List<CommonEnum.DeviceErrorStates>();

        /// <summary>
        /// the list of the ready state of each unified device.
        /// </summary>
        protected List<CommonEnum.DeviceReadyStates> m_UnifiedDeviceReadyStateList = new List<CommonEnum.DeviceReadyStates>();

        /// <summary>
        /// the list of the run state of each unified device.
        /// </summary>
        protected List<CommonEnum.DeviceRunStates> m_UnifiedDeviceRunStateList = new List<CommonEnum.DeviceRunStates>();

        /// <summary>
        /// contains raw data state of each SCIC.
        /// </summary>
        protected SortedList m_SCICRawDataStateList = new SortedList();

        /// <summary>
        /// stores the raw data state from RC cache.
        /// </summary>
        protected CommonEnum.RawDataStates m_RCRawDataState = CommonEnum.RawDataStates.NotAcquiring;

        /// <summary>
        /// the list of the raw data state of each unified device.
        /// </summary>
        protected List<CommonEnum.RawDataStates> m_UnifiedDeviceRawDataStateList = new List<CommonEnum.RawDataStates>();

        /// <summary>
        /// indicate if the raw data object is participate in a run.
        /// </summary>
        protected bool m_RCParticipateInRun = true;

        /// <summary>
        /// indicate if any SCIC participate in a run.
        /// </summary>
        protected bool m_SCICParticipateInRun = true;

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockRunStateObject = new Object();

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockRawDataStateObject = new Object();

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockConnectStateObject = new Object();

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockErrorStateObject = new Object();

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockReadyStateObject = new Object();

        /// <summary>
        /// lock object.
        /// </summary>
        protected Object m_lockLogErrorObject = new Object();

        /// <summary>
        /// to save SCIC raw when raw is done
        /// </summary>
        public delegate void TimeToSaveSCICDataHandler();
        public event TimeToSaveSCICDataHandler FireTimeToSaveSCICData;

        // *********************************************************************
        //                           constructors\destructors
        // *********************************************************************

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="logHandler">log handler.</param>
        public StateHandler(LogHandler logHandler)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::StateHandler");

                m_OutGoingEvent = new OutGoingEvent();
                // The outgoing event object gets the log handler before any state event can be
                // raised through it.
                m_OutGoingEvent.SetLogHandlerObj(logHandler);
                //initialize state to every object names
                setDefaultState();

                // These overwrite part of what setDefaultState just set. A new handler starts with
                // error DeviceAnyError and ready DeviceNotReady, not DeviceNoError and
                // DeviceInError.
                m_CurrConnectionStates = CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                m_CurrDeviceErrorStates = CommonEnum.DeviceErrorStates.DeviceAnyError;
                m_CurrDeviceReadyStates = CommonEnum.DeviceReadyStates.DeviceNotReady;
                m_CurrDeviceRunStates = CommonEnum.DeviceRunStates.DeviceIsUnknown;
                m_CurrRawDataStates = CommonEnum.RawDataStates.NotAcquiring;

                m_LogHandler = logHandler;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in constructor of the StateHandler.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::StateHandler", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::StateHandler");
            }
        }

        #region public and protected methods
        /// <summary>
        /// get the OuntGoingEvent object.
        /// </summary>
        /// <returns>OutgoingEvent object.</returns>
        public OutGoingEvent GetOutGoingEventObj()
        {
            return m_OutGoingEvent;
        }

        /// <summary>
        /// set SCIC participate the run.
        /// </summary>
        /// <param name="SCICParticipateInRun">true:participate the run. false: not participate the run.</param>
        public void SetSCICParticipateInRun(bool SCICParticipateInRun)
        {
            m_SCICParticipateInRun = SCICParticipateInRun;
        }

        /// <summary>
        /// set RC participate the run.
        /// </summary>
        /// <param name="RCParticipateInRun">true:participate the run. false: not participate the run.</param>
        public void SetRCParticipateInRun(bool RCParticipateInRun)
        {
            m_RCParticipateInRun = RCParticipateInRun;
        }

        /// <summary>
        /// set raw data state of RC device cache.
        /// </summary>
        /// <param name="eState">raw data state.</param>
        public void SetRCDeviceRawDataState(CommonEnum.RawDataStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetRCDeviceRawDataState");
                // The cache is updated before the recompute, so the consensus check compares
                // against the new RC state.
                m_RCRawDataState = eState;
                RecomputeRawDataState(eState);
                string strLog = string.Format("RawDataState change from the RC device, RawDataState = {0}\n", eState);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetRCDeviceRawDataState", strLog);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetRCDeviceRawDataState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetRCDeviceRawDataState");
            }
        }

        /// <summary>
        /// set raw data state of SCIC device cache.
        /// </summary>
        /// <param name="resourceName">device resouce name.</param>
        /// <param name="eState">raw data state.</param>
        public void SetSCICDeviceRawDataState(string resourceName, CommonEnum.RawDataStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetSCICDeviceRawDataState");
                // The SortedList indexer adds a new key or replaces an existing one, so an
                // unregistered resource name is added here too. A null name throws.
                m_SCICRawDataStateList[resourceName] = eState;
                RecomputeRawDataState(eState);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetSCICDeviceRawDataState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetSCICDeviceRawDataState");
            }
        }

        /// <summary>
        /// add SCIC to the SCIC data states list.
        /// </summary>
        /// <param name="resouceName">SCIC resource name.</param>
        public void SetupSCICRawDataStateList(string resouceName, CommonEnum.RawDataStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetupSCICRawDataStateList");
                // Add throws ArgumentException for a duplicate resource name, so each SCIC can be
                // set up only once. It also throws for a null name.
                m_SCICRawDataStateList.Add(resouceName, eState);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetupSCICRawDataStateList", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetupSCICRawDataStateList");
            }
        }

        /// <summary>
        /// Add device into four state lists (unified).
        ///     connection state
        ///     error state
        ///     ready state
        ///     run state
        /// </summary>
        public void AddUnifiedDevice()
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::AddUnifiedDevice");
                // This appends one entry to each of the four unified lists. The new device's index
                // is its position in the order it was added. All four lists must stay the same
                // length for the Set methods to use one index. Raw data state is not tracked here.
                CommonEnum.DeviceConnectionStates connectionState = CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                m_UnifiedDeviceConnectionStateList.Add(connectionState);

                CommonEnum.DeviceErrorStates errorState = CommonEnum.DeviceErrorStates.DeviceAnyError;
                m_UnifiedDeviceErrorSateList.Add(errorState);

                CommonEnum.DeviceReadyStates readyState = CommonEnum.DeviceReadyStates.DeviceNotReady;
                m_UnifiedDeviceReadyStateList.Add(readyState);

                CommonEnum.DeviceRunStates runState = CommonEnum.DeviceRunStates.DeviceIsUnknown;
                m_UnifiedDeviceRunStateList.Add(runState);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::AddUnifiedDevice", e.Message);
                m_LogHandler.Trace("There is an exception catched in AddUnifiedDevice.\n");
                m_LogHandler.Trace(e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::AddUnifiedDevice");
            }
        }

        /// <summary>
        /// Add device into four state lists.
        ///     connection state
        ///     error state
        ///     ready state
        ///     run state
        /// </summary>
        public void AddDevice()
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::AddDevice");
                // These are the same starting values as for unified devices. A new device blocks
                // Ready, Connected and NoError consensus until it reports.
                CommonEnum.DeviceConnectionStates connectionState = CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                m_DeviceConnectionStateList.Add(connectionState);

                CommonEnum.DeviceErrorStates errorState = CommonEnum.DeviceErrorStates.DeviceAnyError;
                m_DeviceErrorSateList.Add(errorState);

                CommonEnum.DeviceReadyStates readyState = CommonEnum.DeviceReadyStates.DeviceNotReady;
                m_DeviceReadyStateList.Add(readyState);

                CommonEnum.DeviceRunStates runState = CommonEnum.DeviceRunStates.DeviceIsUnknown;
                m_DeviceRunStateList.Add(runState);
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in AddDevice.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::AddDevice", e.Message);
                throw e;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::AddDevice");
            }
        }

        /// <summary>
        /// Initialize state handler.
        /// </summary>
        public void Initialize()
        {
            string strFName = "StateHandler.Initialize";
            TraceMe.Entry((int)RapidControlMgr.TraceComponent.General, strFName);

            try
            {
                // This clears every device's error entry to DeviceNoError without raising an event
                // or recomputing. The combined error state changes only on the next
                // RecomputeErrorState call.
                for (int i = 0; i < m_DeviceErrorSateList.Count; i++)
                {
                    m_DeviceErrorSateList[i] = CommonEnum.DeviceErrorStates.DeviceNoError;
                }

                for (int i = 0; i < m_UnifiedDeviceErrorSateList.Count; i++)
                {
                    m_UnifiedDeviceErrorSateList[i] = CommonEnum.DeviceErrorStates.DeviceNoError;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)RapidControlMgr.TraceComponent.General, strFName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.General, strFName);
            }
        }

        /// <summary>
        /// set all state to default.
        /// </summary>
        public void setDefaultState()
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::setDefaultState");

                m_CurrConnectionStates = CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                // These defaults differ from the constructor's: error is DeviceNoError and ready
                // is DeviceInError. No event is raised, and the per-device lists are left
                // unchanged.
                m_CurrDeviceErrorStates = CommonEnum.DeviceErrorStates.DeviceNoError;
                m_CurrDeviceReadyStates = CommonEnum.DeviceReadyStates.DeviceInError;
                m_CurrRawDataStates = CommonEnum.RawDataStates.NotAcquiring;
                m_CurrDeviceRunStates = CommonEnum.DeviceRunStates.DeviceIsUnknown;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in setDefaultState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::setDefaultState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::setDefaultState");
            }
        }

        /// <summary>
        /// current connection state.
        /// </summary>
        public CommonEnum.DeviceConnectionStates CurrConnectionStates
        {
            get { return m_CurrConnectionStates; }
            set { m_CurrConnectionStates = value; }
        }

        /// <summary>
        /// current error state.
        /// </summary>
        public CommonEnum.DeviceErrorStates CurrDeviceErrorStates
        {
            get { return m_CurrDeviceErrorStates; }
            set { m_CurrDeviceErrorStates = value; }
        }

        /// <summary>
        /// current ready state.
        /// </summary>
        public CommonEnum.DeviceReadyStates CurrDeviceReadyStates
        {
            get { return m_CurrDeviceReadyStates; }
            set { m_CurrDeviceReadyStates = value; }
        }

        /// <summary>
        /// current run state.
        /// </summary>
        public CommonEnum.DeviceRunStates CurrDeviceRunStates
        {
            get { return m_CurrDeviceRunStates; }
            set { m_CurrDeviceRunStates = value; }
        }

        /// <summary>
        /// current raw data state.
        /// </summary>
        public CommonEnum.RawDataStates CurrRawDataStates
        {
            get { return m_CurrRawDataStates; }
            set { m_CurrRawDataStates = value; }
        }

        /// <summary>
        /// get advance reference number from device run-state.
        /// </summary>
        /// <param name="state">device run-state.</param>
        /// <returns> advance reference number form device runState. </returns>
        private int GetRunStateAdvanceRefNumber(CommonEnum.DeviceRunStates state)
        {
            string strFName = "StateHandler.GetRunStateAdvanceRefNumber";
            TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName);

            try
            {
                // This ranks run states by how far a run has advanced: Prep 0, NotReady 1, Run 2,
                // Post 3, RunBunch 4, PostBunch 5. Unknown and unlisted states are -1.
                // RecomputeRunState keeps the highest rank across all devices. For example,
                // devices in Prep, Run and NotReady rank 0, 2 and 1, so the overall state is Run.
                switch (state)
                {
                    case CommonEnum.DeviceRunStates.DevicePrep:
                        return 0;
                    case CommonEnum.DeviceRunStates.DevicePost:
                        return 3;
                    case CommonEnum.DeviceRunStates.DevicePostBunch:
                        return 5;
                    case CommonEnum.DeviceRunStates.DeviceRun:
                        return 2;
                    case CommonEnum.DeviceRunStates.DeviceRunBunch:
                        return 4;
                    case CommonEnum.DeviceRunStates.DeviceNotReady:
                        return 1;
                    case CommonEnum.DeviceRunStates.DeviceIsUnknown:
                        return -1;
                    default:
                        return -1;
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName);
            }
        }
        #endregion

        #region Convert the RC states to  LI "common state"
        /// <summary>
        /// convert device connection-state to logic instrument connection-state.
        /// </summary>
        /// <param name="eState">device connection-state passes from device.</param>
        /// <returns>logic instrument connection-state. </returns>
        public CommonEnum.DeviceConnectionStates ConvertConnectionState(EDeviceConnectionStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertConnectionState");
                switch (eState)
                {
                    case EDeviceConnectionStates.DeviceCommunicationFailure:
                        return CommonEnum.DeviceConnectionStates.DeviceCommunicationFailure;
                    case EDeviceConnectionStates.DeviceConnectionIsConnected:
                        return CommonEnum.DeviceConnectionStates.DeviceConnectionIsConnected;
                    case EDeviceConnectionStates.DeviceConnectionIsConnecting:
                        return CommonEnum.DeviceConnectionStates.DeviceConnectionIsConnecting;
                    case EDeviceConnectionStates.DeviceConnectionIsDisconnected:
                        return CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                    // Unrecognized connection values are treated as disconnected.
                    default:
                        return CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ConvertConnectionState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertConnectionState");
            }
        }

        /// <summary>
        /// convert device run-state to logic instrument run-state.
        /// </summary>
        /// <param name="eState">device run-state passes from device.</param>
        /// <returns>logic instrument run-state. </returns>
        public CommonEnum.DeviceRunStates ConvertRunState(EDeviceRunStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertRunState");
                switch (eState)
                {
                    case EDeviceRunStates.DevicePost:
                        return CommonEnum.DeviceRunStates.DevicePost;
                    case EDeviceRunStates.DevicePostBunch:
                        return CommonEnum.DeviceRunStates.DevicePostBunch;
                    case EDeviceRunStates.DevicePrep:
                        return CommonEnum.DeviceRunStates.DevicePrep;
                    case EDeviceRunStates.DeviceRun:
                        return CommonEnum.DeviceRunStates.DeviceRun;
                    case EDeviceRunStates.DeviceRunBunch:
                        return CommonEnum.DeviceRunStates.DeviceRunBunch;
                    case EDeviceRunStates.DeviceNotReady:
                        return CommonEnum.DeviceRunStates.DeviceNotReady;
                    case EDeviceRunStates.DeviceIsUnknown:
                        return CommonEnum.DeviceRunStates.DeviceIsUnknown;
                    default:
                        // Unrecognized run values map to DeviceIsUnknown, which ranks lowest when
                        // run states are combined.
                        return CommonEnum.DeviceRunStates.DeviceIsUnknown;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ConvertRunState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertRunState");
            }
        }

        /// <summary>
        /// convert device ready-state to logic instrument ready-state.
        /// </summary>
        /// <param name="eState">device ready-state passes from device.</param>
        /// <returns>logic instrument ready-state.</returns>
        public CommonEnum.DeviceReadyStates ConvertReadyState(EDeviceReadyStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertReadyState");
                switch (eState)
                {
                    case EDeviceReadyStates.DeviceInError:
                        return CommonEnum.DeviceReadyStates.DeviceInError;
                    case EDeviceReadyStates.DeviceNotReady:
                        return CommonEnum.DeviceReadyStates.DeviceNotReady;
                    case EDeviceReadyStates.DeviceReady:
                        return CommonEnum.DeviceReadyStates.DeviceReady;
                    default:
                        // Unrecognized ready values map to DeviceNotReady, which blocks nothing
                        // but never counts as ready.
                        return CommonEnum.DeviceReadyStates.DeviceNotReady;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ConvertReadyState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertReadyState");
            }
        }

        /// <summary>
        /// Convert device error-state to logic instrument error-state.
        /// </summary>
        /// <param name="eState">device error-state passes from device.</param>
        /// <returns>logic instrument error-state.</returns>
        public CommonEnum.DeviceErrorStates ConvertErrorState(EDeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertErrorState");
                switch (eState)
                {
                    case EDeviceErrorStates.DeviceAnyError:
                        return CommonEnum.DeviceErrorStates.DeviceAnyError;
                    case EDeviceErrorStates.DeviceInError:
                        return CommonEnum.DeviceErrorStates.DeviceInError;
                    case EDeviceErrorStates.DeviceNoError:
                        return CommonEnum.DeviceErrorStates.DeviceNoError;
                    default:
                        // Unrecognized error values map to DeviceAnyError.
                        return CommonEnum.DeviceErrorStates.DeviceAnyError;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ConvertErrorState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ConvertErrorState");
            }
        }
        #endregion

        #region re-compute run state, error state, ready state, connection state, and raw data state.
        /// <summary>
        /// re-compute the device run-state.
        /// </summary>
        /// <param name="eState">the run state.</param>
        public void RecomputeRunState(CommonEnum.DeviceRunStates eState)
        {
            string strFName = "StateHandler.RecomputeRunState";
            TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName);
            try
            {
                CommonEnum.DeviceRunStates curDeviceRunState = CommonEnum.DeviceRunStates.DeviceIsUnknown;
                int UnifiedDeviceRunStateCount = m_UnifiedDeviceRunStateList.Count;
                int DeviceRunStateCount = m_DeviceRunStateList.Count;

                // The search starts from the first unified device, or the first plain device when
                // there are no unified devices. All later states are compared against that seed by
                // rank.
                if (m_UnifiedDeviceRunStateList != null && m_UnifiedDeviceRunStateList.Count > 0)
                {
                    curDeviceRunState = m_UnifiedDeviceRunStateList[0];
                }
                else if (m_DeviceRunStateList != null && m_DeviceRunStateList.Count > 0)
                {
                    curDeviceRunState = m_DeviceRunStateList[0];
                }
                else
                {
                    // With no devices in either list there is nothing to combine. The current run
                    // state stays as it is and no event is raised.
                    TraceMe.TraceWarning((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName, "Device list is empty. No computation of run state needed");
                    return;
                }

                for (int i = 0; i < m_UnifiedDeviceRunStateList.Count; ++i)
                {
                    CommonEnum.DeviceRunStates deviceRunStateCmp = m_UnifiedDeviceRunStateList[i];
                    int nCmp = GetRunStateAdvanceRefNumber(deviceRunStateCmp);
                    int nRef = GetRunStateAdvanceRefNumber(curDeviceRunState);
                    // Only a strictly higher rank replaces the current pick. When ranks are equal,
                    // the earlier device wins, and unified devices come before plain ones.
                    if (nCmp > nRef)
                    {
                        curDeviceRunState = deviceRunStateCmp;
                    }
                }

                for (int i = 0; i < m_DeviceRunStateList.Count; ++i)
                {
                    CommonEnum.DeviceRunStates deviceRunStateCmp = m_DeviceRunStateList[i];
                    int nCmp = GetRunStateAdvanceRefNumber(deviceRunStateCmp);
                    int nRef = GetRunStateAdvanceRefNumber(curDeviceRunState);
                    if (nCmp > nRef)
                    {
                        curDeviceRunState = deviceRunStateCmp;
                    }
                }

                // The run state event fires only when the combined state actually changes.
                // Repeated updates with the same result stay silent.
                if (curDeviceRunState != m_CurrDeviceRunStates)
                {
                    m_CurrDeviceRunStates = curDeviceRunState;

                    //If the incoming run state is DeviceRunBunch, we need to put the logical instrument back to no error state so that the LabInfoRW can start
                    //The reason why we need to do this is because the LabInfoRW subscribes only to the logical instrument and does not subscribe to individual devices
                    if (eState == CommonEnum.DeviceRunStates.DeviceRunBunch)
                    {
                        // This takes the error lock and may raise OnErrorStateChanged before the
                        // run state event. It resets only if every device's error entry is already
                        // DeviceNoError.
                        RecomputeErrorState(CommonEnum.DeviceErrorStates.DeviceNoError);    
                    }

                    string strLog = string.Format("New Run state = {0}", m_CurrDeviceRunStates);
                    TraceMe.TraceInfo((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName, strLog);
                    // This is raised without holding any state lock.
                    m_OutGoingEvent.OnRunStateChanged(m_CurrDeviceRunStates);
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in RecomputeRunState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TraceException((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, strFName);
            }
        }

        /// <summary>
        /// re-compute the device error-state.
        /// </summary>
        /// <param name="eState">the error state.</param>
        public void RecomputeErrorState(CommonEnum.DeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeErrorState");
                bool states_has_consensus = true;
                lock (m_lockErrorStateObject)
                {
                    switch (eState)
                    {
                        // DeviceAnyError is adopted unless the current state is DeviceInError. An
                        // InError state is not downgraded to AnyError.
                        case CommonEnum.DeviceErrorStates.DeviceAnyError:
                            if (m_CurrDeviceErrorStates == CommonEnum.DeviceErrorStates.DeviceInError)
                                states_has_consensus = false;
                            break;

                        // Posting device-no-error state only if there is a consensus of error state
                        case CommonEnum.DeviceErrorStates.DeviceNoError:
                            // DeviceNoError is posted only when every entry in both error lists is
                            // DeviceNoError. When both lists are empty, this counts as consensus.
                            for (int i = 0; i < m_DeviceErrorSateList.Count; i++)
                            {
                                if (m_DeviceErrorSateList[i] != eState)
                                {
                                    states_has_consensus = false;
                                    break;
                                }
                            }
                            for (int i = 0; i < m_UnifiedDeviceErrorSateList.Count; i++)
                            {
                                if (m_UnifiedDeviceErrorSateList[i] != eState)
                                {
                                    states_has_consensus = false;
                                    break;
                                }
                            }

                            break;

                        // Don't do much for now when reporting device is already in error.      
                        case CommonEnum.DeviceErrorStates.DeviceInError:
                            // DeviceInError becomes current whenever it differs, with no consensus
                            // check.
                            break;

                        default:
                            states_has_consensus = false;
                            break;
                    }

                    if (states_has_consensus)
                    {
                        // The event fires only on an actual change, so repeated reports of the
                        // same state produce one event.
                        if (m_CurrDeviceErrorStates != eState)
                        {
                            m_CurrDeviceErrorStates = eState;
                            m_OutGoingEvent.OnErrorStateChanged(eState);

                            string strLog = string.Format("Current Error State = {0}", eState);
                            TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::RecomputeErrorState", strLog);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in RecomputeErrorSate.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::RecomputeErrorState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeErrorState");
            }
        }

        /// <summary>
        ///  re-compute the device ready-state.
        /// </summary>
        /// <param name="eReadyState">the ready state.</param>
        public void RecomputeReadyState(CommonEnum.DeviceReadyStates eReadyState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeReadyState");
                bool states_has_consensus = true;

                // Notify that logic instrument is ready only when consensus is reached;
                // otherwise, do nothing.
                lock (m_lockReadyStateObject)
                {
                    // Only DeviceReady needs every device and unified device to agree.
                    // DeviceNotReady and DeviceInError are adopted right away from any single
                    // report.
                    if (eReadyState == CommonEnum.DeviceReadyStates.DeviceReady)
                    {
                        for (int i = 0; i < m_DeviceReadyStateList.Count; i++)
                        {
                            if (m_DeviceReadyStateList[i] != eReadyState)
                            {
                                states_has_consensus = false;
                                break;
                            }
                        }
                        for (int i = 0; i < m_UnifiedDeviceReadyStateList.Count; i++)
                        {
                            if (m_UnifiedDeviceReadyStateList[i] != eReadyState)
                            {
                                states_has_consensus = false;
                                break;
                            }
                        }
                    }

                    if (states_has_consensus)
                    {
                        if (m_CurrDeviceReadyStates != eReadyState)
                        {
                            if (eReadyState == CommonEnum.DeviceReadyStates.DeviceReady)
                            {
                                // The no-error check runs before the ready event. It takes the
                                // error lock while the ready lock is held, so these two locks are
                                // always entered in the order ready, then error.
                                RecomputeErrorState(CommonEnum.DeviceErrorStates.DeviceNoError);    // Make sure to generate a no-error event first.
                            }
                            m_CurrDeviceReadyStates = eReadyState;
                            m_OutGoingEvent.OnReadyStateChanged(eReadyState);

                            string strLog = string.Format("Current Ready State = {0}", m_CurrDeviceReadyStates);
                            TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeReadyState", strLog);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in RecomputeReadyState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::RecomputeReadyState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeReadyState");
            }
        }

        /// <summary>
        /// re-compute the device connection-state.
        /// </summary>
        /// <param name="eConnectionState">the connection state.</param>
        public void RecomputeConnectionState(CommonEnum.DeviceConnectionStates eConnectionState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeConnectionState");
                bool states_has_consensus = true;

                lock (m_lockConnectStateObject)
                {
                    switch (eConnectionState)
                    {
                        // Notify that logic instrument is connected only there is a consensus;
                        // otherwise, do nothing.
                        case CommonEnum.DeviceConnectionStates.DeviceConnectionIsConnected:
                        // Connected and Connecting are each posted only when every entry in both
                        // connection lists holds that exact value. A mix of Connected and
                        // Connecting posts neither.
                        case CommonEnum.DeviceConnectionStates.DeviceConnectionIsConnecting:
                            for (int i = 0; i < m_DeviceConnectionStateList.Count; i++)
                            {
                                if (m_DeviceConnectionStateList[i] != eConnectionState)
                                {
                                    states_has_consensus = false;
                                    break;
                                }
                            }
                            for (int i = 0; i < m_UnifiedDeviceConnectionStateList.Count; i++)
                            {
                                if (m_UnifiedDeviceConnectionStateList[i] != eConnectionState)
                                {
                                    states_has_consensus = false;
                                    break;
                                }
                            }
                            break;

                        // Posting device-disconnected state only if
                        // the new state is different from current state.
                        case CommonEnum.DeviceConnectionStates.DeviceConnectionIsDisconnected:
                        case CommonEnum.DeviceConnectionStates.DeviceCommunicationFailure:
                            // Disconnected and CommunicationFailure are posted from a single
                            // device's report, as long as they differ from the current state. A
                            // repeat is suppressed through the consensus flag.
                            if (m_CurrConnectionStates != eConnectionState)
                            {
                                m_CurrConnectionStates = eConnectionState;
                            }
                            else
                                states_has_consensus = false;
                            break;

                        default:
                            states_has_consensus = false;
                            break;
                    }

                    // Connected or Connecting are re-sent every time consensus holds, even if they
                    // are already current. Only the disconnect and failure cases filter out
                    // repeats.
                    if (states_has_consensus)
                    {
                        m_CurrConnectionStates = eConnectionState;
                        m_OutGoingEvent.OnConnectionStateChanged(m_CurrConnectionStates);

                        string strLog = string.Format("Current Connection State = {0}", m_CurrConnectionStates);
                        TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeConnectionState", strLog);
                    }
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in RecomputeConnectionState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::RecomputeConnectionState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeConnectionState");
            }
        }

        /// <summary>
        /// re-compute the device raw data state.
        /// </summary>
        /// <param name="eRawDataState">the raw data state.</param>
        public void RecomputeRawDataState(CommonEnum.RawDataStates eRawDataState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeRawDataState");
                bool states_has_consensus = true;
                lock (m_lockRawDataStateObject)
                {
                    string strLog = string.Format("in coming state = {0}", eRawDataState);
                    TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeRawDataState", strLog);

                    switch (eRawDataState)
                    {
                        // RawDataUnknown skips every consensus check. It becomes the current state
                        // as soon as it differs, and listeners are notified.
                        case CommonEnum.RawDataStates.RawDataUnknown:
                            break;
                        // Notify that logic instrument changes only there is a consensus;
                        // otherwise, do nothing.
                        case CommonEnum.RawDataStates.Acquiring:
                        case CommonEnum.RawDataStates.NotAcquiring:
                            // The RC cache counts toward consensus only while RC takes part in the
                            // run. With m_RCParticipateInRun false, a differing m_RCRawDataState
                            // is ignored.
                            if (m_RCParticipateInRun && m_RCRawDataState != eRawDataState)
                            {
                                states_has_consensus = false;
                                break;
                            }

                            // SCIC entries are compared only while SCICs take part in the run. An
                            // empty SCIC list passes, so consensus can then rest on the RC state
                            // alone.
                            if (m_SCICParticipateInRun)
                            {
                                foreach (String key in m_SCICRawDataStateList.Keys)
                                {
                                    // Values come out of the non-generic SortedList as object and
                                    // are unboxed here. Each entry must have been stored as a
                                    // CommonEnum.RawDataStates.
                                    if ((CommonEnum.RawDataStates)m_SCICRawDataStateList[key] != eRawDataState)
                                    {
                                        states_has_consensus = false;
                                        break;
                                    }
                                }
                            }
                            break;

                        // Any other raw data value is never adopted.
                        default:
                            states_has_consensus = false;
                            break;
                    }

                    if (states_has_consensus)
                    {
                        if (m_CurrRawDataStates != eRawDataState)
                        {
                            // Check for a NotAcquiring -> Acquiring transition
                            // Because if one module is late, the consensus raw state will be
                            // waiting for the next shot...But let's not take a chance
                            // Conseqence: Clients might be sending events to this module with new
                            // sample info unexpectedly.
                            if (m_CurrRawDataStates == CommonEnum.RawDataStates.Acquiring || m_CurrRawDataStates == CommonEnum.RawDataStates.RawDataUnknown)
                            {
                                if (eRawDataState == CommonEnum.RawDataStates.NotAcquiring)
                                {
                                    m_CurrRawDataStates = eRawDataState;
                                    // This runs while m_lockRawDataStateObject is held, so
                                    // handlers run under the raw data lock.
                                    FireTimeToSaveSCICData();
                                    return;
                                }
                            }

                            m_CurrRawDataStates = eRawDataState;
                            m_OutGoingEvent.OnRawDataStateChanged(eRawDataState);

                            string strLog2 = string.Format("Current Raw Data State = {0}", m_CurrRawDataStates);
                            TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeRawDataState", strLog2);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in RecomputeRawDataState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::RecomputeRawDataState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeRawDataState");
            }
        }

        /// <summary>
        /// Fire the Logical Instrument level Raw data stopped event
        /// </summary>
        public void FireRawDataNotAcquiring()
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::FireRawDataNotAcquiring");
                // This bypasses the raw data lock and the consensus check. It always raises
                // NotAcquiring, even when that state is already current.
                m_CurrRawDataStates = CommonEnum.RawDataStates.NotAcquiring;
                m_OutGoingEvent.OnRawDataStateChanged(CommonEnum.RawDataStates.NotAcquiring);
                string strLog2 = string.Format("Current Raw Data State = {0}", CommonEnum.RawDataStates.NotAcquiring);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::RecomputeRawDataState", strLog2);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::FireRawDataNotAcquiring", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::FireRawDataNotAcquiring");
            }
        }
        # endregion

        #region set unified device state
        /// <summary>
        /// set the unified device ready-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the ready state.</param>
        public void SetUnifiedDeviceReadyState(int deviceIdx, CommonEnum.DeviceReadyStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceReadyState");
                // An index outside the list throws ArgumentOutOfRangeException, which is logged
                // and rethrown. This only stores the value. The caller must call the matching
                // Recompute method for it to take effect.
                m_UnifiedDeviceReadyStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetUnifiedDeviceReadyState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetUnifiedDeviceReadyState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceReadyState");
            }
        }

        /// <summary>
        /// set the unified device run-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the run state.</param>
        public void SetUnifiedDeviceRunState(int deviceIdx, CommonEnum.DeviceRunStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceRunState");
                m_UnifiedDeviceRunStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetUnifiedDeviceRunState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetUnifiedDeviceRunState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceRunState");
            }
        }

        /// <summary>
        /// set the unified device error-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the error state.</param>
        public void SetUnifiedDeviceErrorState(int deviceIdx, CommonEnum.DeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceErrorState");
                m_UnifiedDeviceErrorSateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetUnifiedDeviceErrorState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetUnifiedDeviceErrorState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceErrorState");
            }
        }

        /// <summary>
        /// set the unified device connection-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the connection state.</param>
        public void SetUnifiedDeviceConnectionState(int deviceIdx, CommonEnum.DeviceConnectionStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceConnectionState");
                m_UnifiedDeviceConnectionStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetUnifiedDeviceConnectionState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetUnifiedDeviceConnectionState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetUnifiedDeviceConnectionState");
            }
        }

        #endregion

        #region set device state
        /// <summary>
        /// set device ready-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the ready state.</param>
        public void SetDeviceReadyState(int deviceIdx, CommonEnum.DeviceReadyStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceReadyState");
                // This only stores the value; the combined state is not recomputed here. An
                // out-of-range index throws after being logged.
                m_DeviceReadyStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetDeviceReadyState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetDeviceReadyState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetDeviceReadyState");
            }
        }

        /// <summary>
        /// set device run-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the run state.</param>
        public void SetDeviceRunState(int deviceIdx, CommonEnum.DeviceRunStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceRunState");
                m_DeviceRunStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetDeviceRunState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetDeviceRunState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceRunState");
            }
        }

        /// <summary>
        /// set device error-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the error state.</param>
        public void SetDeviceErrorState(int deviceIdx, CommonEnum.DeviceErrorStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceErrorState");
                m_DeviceErrorSateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetDeviceErrorState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetDeviceErrorState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceErrorState");
            }
        }

        /// <summary>
        /// set device connection-state.
        /// </summary>
        /// <param name="deviceIdx">the device id.</param>
        /// <param name="eState">the connection state.</param>
        public void SetDeviceConnectionState(int deviceIdx, CommonEnum.DeviceConnectionStates eState)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceConnectionState");
                m_DeviceConnectionStateList[deviceIdx] = eState;
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in SetDeviceConnectionState.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::SetDeviceConnectionState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::SetDeviceConnectionState");
            }
        }
        #endregion

        #region Error handling related state handle
        /// <summary>
        /// process log error event from RC.
        /// </summary>
        /// <param name="devName">device name.</param>
        /// <param name="errorCode">error code.</param>
        /// <param name="errorMessage">error message.</param>
        /// <param name="ENerrorMessage">error message in English (ERA2)</param>
        public void ProcessLogError(string devName, ELogErrorCodes errorCode, string errorMessage, string ENerrorMessage)
        {
            bool lockSuccess = false;
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessLogError");
                // lockSuccess records whether the lock was taken, so that finally releases only a
                // lock this call holds.
                lockSuccess = Globals.AcquireLock(m_lockLogErrorObject);

                // Only these warning codes reach listeners. Every other code is dropped silently.
                switch (errorCode)
                {
                    case ELogErrorCodes.WarmingUpPump:
                    case ELogErrorCodes.WarmingUpThermostat:
                    case ELogErrorCodes.WarmingUpThermostatCOM:
                    case ELogErrorCodes.WarmingUpThermostatCOM1:
                    case ELogErrorCodes.WarmingUpThermostatCOM2:
                    case ELogErrorCodes.EmptyEluentBottle:
                    case ELogErrorCodes.CheckSamplePlacement: // e.g. Carousel lid not closed
                        m_OutGoingEvent.OnFireLogErrorEvent(devName, errorCode, errorMessage, ENerrorMessage);
                        string strLog = string.Format(" fire log error: devName={0}, errorCode={1}, errorMsg={2}", devName, errorCode, errorMessage);
                        TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ProcessLogError", strLog);
                        break;
                }
            }
            catch (Exception e)
            {
                m_LogHandler.Trace("There is an exception catched in ProcessLogError.\n");
                m_LogHandler.Trace(e.Message);
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ProcessLogError", e.Message);
                throw;
            }
            finally
            {
                if (lockSuccess)
                {
                    Globals.ReleaseLock(m_lockLogErrorObject);
                }
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessLogError");
            }

        }
        #endregion

        #region run state related
        /// <summary>
        /// get the index of the device which is in the target run-state.
        /// </summary>
        /// <param name="targetRunState">target run state.</param>
        /// <param name="indexList">contains the index of the device.</param>
        public void GetIndexListForDeviceInThisRunState(CommonEnum.DeviceRunStates targetRunState, ref List<int> indexList)
        {
            // Matching indices are appended to the caller's list, which is never cleared here.
            // Passing a list that already has items keeps those items.
            for (int i = 0; i < this.m_DeviceRunStateList.Count; i++)
            {
                if (m_DeviceRunStateList[i] == targetRunState)
                {
                    indexList.Add(i);
                }
            }
        }

        /// <summary>
        /// get the index of the unified device which is in the target run-state.
        /// </summary>
        /// <param name="targetRunState">target run state.</param>
        /// <param name="indexList">contains the index of the device.</param>
        public void GetIndexListForUnifiedDeviceInThisRunState(CommonEnum.DeviceRunStates targetRunState, ref List<int> indexList)
        {
            // These indices refer to the unified lists and cannot be used with the plain device
            // lists.
            for (int i = 0; i < this.m_UnifiedDeviceRunStateList.Count; i++)
            {
                if (m_UnifiedDeviceRunStateList[i] == targetRunState)
                {
                    indexList.Add(i);
                }
            }
        }
        #endregion

        #region event processing related
        /// <summary>
        /// Call Fire config changed event function.
        /// </summary>
        /// <param name="deviceID">config changed device id.</param>
        /// <param name="newConfigXML">new config xml.</param>
        public void ProcessConfigChanged(string deviceID, string newConfigXML)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessConfigChanged");
                m_OutGoingEvent.OnFireSingleDeviceConfigChanged(deviceID, newConfigXML);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ProcessConfigChanged", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessConfigChanged");
            }
        }

        /// <summary>
        /// Call Fire method changed event function.
        /// </summary>
        /// <param name="deviceID">method changed device id.</param>
        /// <param name="newMethodXML">new method xml.</param>
        public void ProcessMethodChanged(string deviceID, string newMethodXML)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessMethodChanged");
                m_OutGoingEvent.OnFireSingleDeviceMethodChanged(deviceID, newMethodXML);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ProcessMethodChanged", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessMethodChanged");
            }
        }

        /// <summary>
        /// Call Fire pretreat method changed event function.
        /// </summary>
        /// <param name="deviceID">pretreat method changed device id.</param>
        /// <param name="newPretreatmentXML">new pretreat method xml.</param>
        public void ProcessPretreatmentChanged(string deviceID, string newPretreatmentXML)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessPretreatmentChanged");
                m_OutGoingEvent.OnFireSingleDevicePretreatMethodChanged(deviceID, newPretreatmentXML);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ProcessPretreatmentChanged", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ProcessPretreatmentChanged");
            }
        }

        /// <summary>
        /// Call FireMassIonStateChanged event on SCIC changed
        /// </summary>
        /// <param name="deviceID">SCIC device id.</param>
        /// <param name="state">0 == enabled, 1 = standby</param>
        public void OnFireMassIonStateChanged(string deviceID, int state)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::OnFireMassIonStateChanged");
                m_OutGoingEvent.OnFireMassIonStateChanged(deviceID, state);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::OnFireMassIonStateChanged", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::OnFireMassIonStateChanged");
            }
        }

        /// <summary>
        /// Fire when SCIC config change event.
        /// </summary>
        /// <param name="deviceID">device ID.</param>
        /// <param name="name">SCIC config name.</param>
        /// <param name="value">SCIC config value.</param>
        public void FireSCICConfigChange(string deviceID, string name, string value)
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::FireSCICConfigChange");
                m_OutGoingEvent.FireSCICConfigChanged(deviceID, name, value);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::FireSCICConfigChange", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::FireSCICConfigChange");
            }
        }

        /// <summary>
        /// force send current run-state.
        /// Used when FireAll events bean received.
        /// </summary>
        public void ForceSendCurrentRunState()
        {
            try
            {
                TraceMe.Entry((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ForceSendCurrentRunState");
                // The current run state is re-sent even when it has not changed, so newly attached
                // listeners get it.
                m_OutGoingEvent.OnRunStateChanged(m_CurrDeviceRunStates);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((int)RapidControlMgr.TraceComponent.General, "StateHandler::ForceSendCurrentRunState", e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.LogicalInstrument, "StateHandler::ForceSendCurrentRunState");
            }
        }
        #endregion events processing

        #region device notification event
        /// <summary>
        /// Fire device notification - managed by
        ///     CamDevice  - when the Device Bucket is updated
        ///     SCICBase   - when the SCIC triggers a notification
        /// </summary>
        /// <param name="resourceName">Device resource name</param>
        /// <param name="eventData">Event data (must be in XML format).</param>
        internal void OnDeviceNotification(string resourceName, string eventData)
        {
            string strFName = "StateHandler.OnDeviceNotification";
            TraceMe.Entry((int)RapidControlMgr.TraceComponent.Events, strFName);
            try
            {
                // eventData is passed through unchanged; it is expected to be XML.
                m_OutGoingEvent.FireDeviceNotificationEvent(resourceName, eventData);
            }
            catch (Exception e)
            {
                TraceMe.TraceException((int)RapidControlMgr.TraceComponent.Events, strFName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)RapidControlMgr.TraceComponent.Events, strFName);
            }
        }
        #endregion
    }
}
