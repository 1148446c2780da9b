/*
 * Exposes two events, raw-data state changes and error log messages, and raises them for other
 * parts of the acquisition code. Subscribing and unsubscribing go through custom accessors marked
 * Synchronized, so those changes lock the instance. Each raiser checks for subscribers first and
 * does nothing when there are none. A failure in a raw-data handler is traced and passed on as a
 * log-error event. A failure in a log-error handler is only traced, so neither raiser lets a
 * handler exception escape to its caller.
 */
using System;
using System.Runtime.CompilerServices;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public class OutgoingEvent
    {
        public delegate void RawDataEventHandler(CommonEnum.RawDataStates rawDataState);
        public delegate void LogErrorEventHandler(string source, string errMsg);

        /// <summary>
        /// Backing delegates for the events; they are null while there are no subscribers.
        /// </summary>
        private RawDataEventHandler FireRawDataEventHandler;
        private LogErrorEventHandler FireLogErrorHandler;

        public event RawDataEventHandler FireRawDataEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FireRawDataEventHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FireRawDataEventHandler -= value;
            }
        }

        public event LogErrorEventHandler FireLogErrorEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FireLogErrorHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FireLogErrorHandler -= value;
            }
        }

        /// <summary>
        /// If one handler in the chain throws, the handlers after it do not run for that call; the
        /// error goes to the log-error event instead.
        /// </summary>
        public void OnFireRawDataEvent(CommonEnum.RawDataStates rawDataState)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "OutgoingEvent::OnFireRawDataEvent");
                if (FireRawDataEventHandler != null)
                    FireRawDataEventHandler(rawDataState);
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "OutgoingEvent::OnFireRawDataEvent", error.Message);
                OnFireLogErrorEvent(global::SelleDor.Properties.Resources.IDS_TRACE_EVENT_THREAD, error.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "OutgoingEvent::OnFireRawDataEvent");
            }
        }

        /// <summary>
        /// Catches handler exceptions without raising another event, so an error while logging
        /// cannot loop back into itself.
        /// </summary>
        public void OnFireLogErrorEvent(string source, string errMsg)
        {
            try
            {
                TraceMe.Entry((int)TraceLevels.FuncArgs, "OutgoingEvent::OnFireLogErrorEvent");
                if (FireLogErrorHandler != null)
                    FireLogErrorHandler(source, errMsg);
            }
            catch (Exception error)
            {
                TraceMe.TracePrint((int)TraceLevels.Error, "OutgoingEvent::OnFireLogErrorEvent", error.Message);
            }
            finally
            {
                TraceMe.Exit((int)TraceLevels.FuncArgs, "OutgoingEvent::OnFireLogErrorEvent");
            }
        }
    }
}
