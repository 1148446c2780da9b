/*
 * Passes events raised by an OutgoingEvent source on to a StateHandler. The constructor subscribes
 * two handlers: raw data state changes go to SetRCDeviceRawDataState, and logged errors go to
 * ProcessLogError. Each handler traces its entry and exit. An exception inside a handler is traced
 * and reported through ProcessLogError rather than rethrown to the code that raised the event.
 * UnRegisterEvents detaches both handlers; until then, the subscriptions keep this object
 * referenced by the event source.
 */
using System;
// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
// using Agilent.RapidControl.Interface; (nothing of this outside namespace is used here, and it is not present)
using Agilent.RapidControl.Types;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
 
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.SelleDor;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public class InComingEvent
    {
        private OutgoingEvent m_ModuleTraceProcEvent; //this will get access of ModuleTraceProc 
        private StateHandler m_StateHandler;

        /// <summary>
        /// A null ModuleTraceProcEvent fails at the first subscription, and that exception is
        /// traced and rethrown, so no object is created.
        /// </summary>
        public InComingEvent(StateHandler StateHandler, OutgoingEvent ModuleTraceProcEvent)
        {
            try
            {
                TraceMe.Entry(TraceMe.Categories.RCIF,
                    "InComingEvent::InComingEvent");

                m_ModuleTraceProcEvent = ModuleTraceProcEvent;
                m_ModuleTraceProcEvent.FireRawDataEvent += new OutgoingEvent.RawDataEventHandler(SetRawDataState);
                m_ModuleTraceProcEvent.FireLogErrorEvent += new OutgoingEvent.LogErrorEventHandler(SetLogError);
                m_StateHandler = StateHandler;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Categories.Error, "InComingEvent::InComingEvent", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Categories.RCIF, "InComingEvent::InComingEvent");
            }
        }

        public void SetRawDataState(CommonEnum.RawDataStates rawDataState)
        {
            try
            {
                TraceMe.Entry(TraceMe.Categories.RCIF,
                    "InComingEvent::SetRawDataState");              
                m_StateHandler.SetRCDeviceRawDataState(rawDataState);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Categories.Error, "InComingEvent::SetRawDataState", ex.Message);
                // A failure while applying the state is reported with an empty source and the
                // KoneNoError code, with the message passed as both text arguments.
                m_StateHandler.ProcessLogError("", ELogErrorCodes.KoneNoError, ex.Message,  ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Categories.RCIF,
                    "InComingEvent::SetRawDataState");
            }
        }

        public void SetLogError(string source, string errMsg)
        {
            try
            {
                TraceMe.Entry(TraceMe.Categories.RCIF,
                    "InComingEvent::SetLogError");

                // The incoming message is passed twice, as both text arguments, together with the
                // fixed KoneNoError code.
                m_StateHandler.ProcessLogError(source, ELogErrorCodes.KoneNoError, errMsg, errMsg);
                TraceMe.TracePrint(TraceMe.Categories.Error, "InComingEvent::SetLogError", errMsg);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Categories.Error, "InComingEvent::SetLogError", ex.Message);
                m_StateHandler.ProcessLogError("", ELogErrorCodes.KoneNoError, ex.Message, ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Categories.RCIF,
                   "InComingEvent::SetLogError");
            }
        }

        public void UnRegisterEvents()
        {
            // Removing a newly built delegate works because delegates compare equal when they name
            // the same method on the same target. Calling this twice does no harm, since removing
            // a handler that is not attached does nothing.
            m_ModuleTraceProcEvent.FireRawDataEvent -= new OutgoingEvent.RawDataEventHandler(SetRawDataState);
            m_ModuleTraceProcEvent.FireLogErrorEvent -= new OutgoingEvent.LogErrorEventHandler(SetLogError);
        }
    }
}
