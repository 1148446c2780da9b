/*
 * Passes instrument state changes to any client that has subscribed to the public events, and logs
 * each one through a LogHandler and TraceMe. Aggregate changes (run, connection, ready, error, raw
 * data) and device log errors are delivered on a ThreadPool thread. The On... method logs the
 * change, checks for subscribers, queues a work item and returns, and the work item calls each
 * subscriber separately so that one failing handler does not stop the rest. Per-device changes,
 * mass ion state, SCIC configuration, run-started and device notifications are raised
 * synchronously on the caller's thread, and handler exceptions are traced as warnings rather than
 * passed back. SetLogHandlerObj must be called first, because the aggregate methods always write
 * to m_LogHandlerObj and the per-device methods do so whenever a subscriber is attached.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
	using System;
	using System.Threading;

	using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
	using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
	using Agilent.RapidControl.Types;

	/// <summary>
	/// Holds the events and the nested delegate types that define their signatures. Code outside
	/// the class names a delegate through the class, as in OutGoingEvent.RunStateEventHandler.
	/// </summary>
	public class OutGoingEvent
	{
		/// <summary>
		/// FireLogErrorEvent and the five aggregate state events on the next lines are raised
		/// asynchronously. Their handlers run on a ThreadPool thread and may run after the
		/// reporting method has already returned.
		/// </summary>
		public event LogErrorEventHandler FireLogErrorEvent;
		public event ConnectionStateEventHandler FireConnectionStateChanged;
		public event ErrorStateEventHandler FireErrorStateChanged;
		public event RunStateEventHandler FireRunStateChanged;
		public event DeviceReadyEventHandler FireDeviceReadyStateChanged;
		public event RawDataEventHandler FireRawDataStateChanged;
		/// <summary>
		/// The per-device events from here through FireSingleDeviceConfigChanged are raised
		/// synchronously. The reporting thread waits until the handlers return, and a handler that
		/// throws keeps the handlers after it in the list from running.
		/// </summary>
		public event SingleDeviceConnectionStateEventHandler FireSingleDeviceConnectionStateChanged;
		public event SingleDeviceErrorStateEventHandler FireSingleDeviceErrorStateChanged;
		public event SingleDeviceRunStateEventHandler FireSingleDeviceRunStateChanged;
		public event SingleDeviceReadyEventHandler FireSingleDeviceReadyStateChanged;
		public event SingleDeviceMethodChangedEventHandler FireSingleDeviceMethodChanged;
		public event SingleDevicePretreatMethodChangedEventHandler FireSingleDevicePretreatMethodChanged;
		public event SingleDeviceConfigChangedEventHandler FireSingleDeviceConfigChanged;
		/// <summary>
		/// Raised synchronously by OnFireMassIonStateChanged, with the int state passed through
		/// unchanged.
		/// </summary>
		public event FireMassIonStateChangeEventHandler FireMassIonStateChanged;
		// add event handler hook for  "device has start the run".
		public event FireDeviceHasStartedRunHandler FireDeviceHasStartedRun;
		/// <summary>
		/// Raised synchronously by FireSCICConfigChanged with a device id, a setting name and its
		/// value.
		/// </summary>
		public event SCICConfigChangeEventHandler SCICConfigChanged;
		/// <summary>
		/// Raised only by the internal FireDeviceNotificationEvent, so only code in this assembly
		/// can trigger it.
		/// </summary>
		public event DeviceNotificationEventHandler OnDeviceNotification;

		/// <summary>
		/// Stays null until SetLogHandlerObj runs. It is protected so that derived classes write to
		/// the same log.
		/// </summary>
		protected LogHandler m_LogHandlerObj;

		/// <summary>
		/// Leaves m_LogHandlerObj null, so SetLogHandlerObj has to be called before any state
		/// change is reported.
		/// </summary>
		public OutGoingEvent()
		{
		}

		/// <summary>
		/// Stores the log handler that the reporting methods write to. Calling it again replaces
		/// the handler for all later reports.
		/// </summary>
		public void SetLogHandlerObj(LogHandler logHandler)
		{
			string functionName = "OutGoingEvent.SetLogHandlerObj";
			// Each TraceMe.Entry in this class is matched by an Exit in a finally block, so the
			// trace shows an exit even when the method returns early or throws.
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				m_LogHandlerObj = logHandler;
			}
			catch (Exception exp)
			{
				m_LogHandlerObj.Trace("There is an exception catched in SetLogHandlerObj.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.INFO, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, "OutGoingEvent::SetLogHandlerObj");
			}
		}

		//	OnRunStateChanged()
		// This method is called when the run state changed (ready, run, not ready)
		public void OnRunStateChanged(
			CommonEnum.DeviceRunStates runState)
		{
			// functionName is captured by the work item below, so traces written on the pool
			// thread carry the same name as those written on the calling thread.
			string functionName = "OutGoingEvent.OnRunStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// The change is logged before the subscriber check, so every reported change
				// appears in the log even when no one is listening.
				string szTempMessage = String.Format("Fire LI Run State changed: New Run State= {0}\n", runState);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
				// With no subscribers the method returns here, and the finally block still traces
				// the exit.
				if (this.FireRunStateChanged == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireRunStateChanged event.");
					return;
				}

				// The anonymous method captures runState and this, so each queued work item
				// delivers the value from its own call. Its obj parameter is unused, and the
				// single-argument QueueUserWorkItem passes null for it.
				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// The event field is read when the work item runs, not when it was queued,
						// so the handlers called are the ones subscribed at that moment.
						// GetInvocationList splits the multicast delegate so that each handler can
						// be called and guarded on its own.
						Delegate[] allDele = this.FireRunStateChanged.GetInvocationList();

						// The foreach casts each Delegate to RunStateEventHandler, and every entry
						// has that type because the event accepts only that delegate.
						foreach (RunStateEventHandler dele in allDele)
						{
							try
							{
								// If this handler throws, the catch traces a warning and the loop
								// continues. With handlers A, B and C where B throws, A and C
								// still receive runState.
								dele(runState);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireRunStateChanged for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						// Reached only for failures outside a single handler call. The failure is
						// traced and not rethrown, because nothing on a pool thread would catch
						// it.
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Queues the delivery and returns at once, so exceptions from handlers never reach
				// this method's caller. The pool does not order work items, so two changes
				// reported in quick succession can reach a subscriber in either order.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				// Only failures on the calling thread, such as in formatting, logging or queuing,
				// land here. They are logged with the full exception text and rethrown to the
				// caller.
				m_LogHandlerObj.Trace("There is an exception catched in OnRunStateChanged.\n" + exp.ToString());
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnConnectionStateChanged()
		// This method is called when the connection state changed (online, offline)
		public void OnConnectionStateChanged(
			CommonEnum.DeviceConnectionStates connectionState)
		{
			// Follows the same asynchronous pattern as OnRunStateChanged and delivers
			// connectionState to each subscriber separately.
			string functionName = "OutGoingEvent.OnConnectionStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				string szTempMessage = String.Format("Fire LI Connection State changed: New Connection State= {0}\n", connectionState);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
				if (this.FireConnectionStateChanged == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireConnectionStateChanged event.");
					return;
				}

				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// Read at run time on the pool thread, and split so that each
						// ConnectionStateEventHandler is guarded on its own.
						Delegate[] allDele = this.FireConnectionStateChanged.GetInvocationList();

						foreach (ConnectionStateEventHandler dele in allDele)
						{
							try
							{
								// A throwing handler is traced and skipped, so the remaining
								// subscribers still get connectionState.
								dele(connectionState);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireConnectionStateChanged for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Returns before any connection handler has run, and the handlers run on a pool
				// thread.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				m_LogHandlerObj.Trace("There is an exception catched in OnConnectionStateChanged.\n" + exp.ToString());
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnReadyStateChanged()
		// This method is called when the ready state changed
		public void OnReadyStateChanged(
			CommonEnum.DeviceReadyStates readyState)
		{
			// Follows the same asynchronous pattern as OnRunStateChanged for readyState, raising
			// FireDeviceReadyStateChanged.
			string functionName = "OutGoingEvent.OnReadyStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				string szTempMessage = String.Format("Fire LI Ready State changed: New Ready State= {0}\n", readyState);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
				if (this.FireDeviceReadyStateChanged == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireDeviceReadyStateChanged event.");
					return;
				}

				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// The invocation list is taken when the work item runs, so subscriptions
						// made after the call but before then are included.
						Delegate[] allDele = this.FireDeviceReadyStateChanged.GetInvocationList();

						foreach (DeviceReadyEventHandler dele in allDele)
						{
							try
							{
								// Each handler is isolated, and an exception here affects only
								// this subscriber.
								dele(readyState);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireDeviceReadyStateChanged for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Hands delivery to the ThreadPool, and the caller does not wait for the ready
				// handlers.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				m_LogHandlerObj.Trace("There is an exception catched in OnReadyStateChanged.\n" + exp.ToString());
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnErrorStateChanged()
		// This method is called when the error state changed
		public void OnErrorStateChanged(
			CommonEnum.DeviceErrorStates errorState)
		{
			// Follows the same asynchronous pattern for errorState, raising FireErrorStateChanged.
			string functionName = "OutGoingEvent.OnErrorStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				string szTempMessage = String.Format("Fire LI Error State changed: New Error State= {0}\n", errorState);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TracePrint(TraceLevel.VERBOSE, functionName, szTempMessage);
				if (this.FireErrorStateChanged == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireErrorStateChanged event.");
					return;
				}

				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// Split into separate handlers so that one failing subscriber does not
						// block the error state from reaching the others.
						Delegate[] allDele = this.FireErrorStateChanged.GetInvocationList();

						foreach (ErrorStateEventHandler dele in allDele)
						{
							try
							{
								// Each handler is isolated, and an exception here is traced as a
								// warning.
								dele(errorState);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireErrorStateChanged for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Returns before any error handler has run.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				m_LogHandlerObj.Trace("There is an exception catched in OnErrorStateChanged.\n" + exp.ToString());
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnRawDataStateChanged()
		// This method is called when the raw data state changed (data enabled, data disabled)
		public void OnRawDataStateChanged (CommonEnum.RawDataStates rawDataState)
		{
			// Follows the same asynchronous pattern for rawDataState, raising
			// FireRawDataStateChanged.
			string functionName = "OutGoingEvent.OnRawDataStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				string szTempMessage = String.Format("Fire LI RawData State changed: New RawData State= {0}\n", rawDataState);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
				if (this.FireRawDataStateChanged == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireRawDataStateChanged event.");
					return;
				}

				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// Read on the pool thread at run time and split so that each
						// RawDataEventHandler is called separately.
						Delegate[] allDele = this.FireRawDataStateChanged.GetInvocationList();

						foreach (RawDataEventHandler dele in allDele)
						{
							try
							{
								// Each handler is isolated, and an exception here affects only
								// this subscriber.
								dele(rawDataState);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireRawDataStateChanged for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Returns before any raw data handler has run.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				m_LogHandlerObj.Trace("There is an exception catched in OnRawDataStateChanged.\n" + exp.ToString());
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireLogErrorEvent()
		// This method informs the listening clients that an error occurred on a device.
		// Only use ThreadPool thread for asynchronous event as Host server has limit on the number of threads.
		public void OnFireLogErrorEvent(
			string devName, 
			ELogErrorCodes errorCode, 
			string errorMessage, 
			string ENerrorMessage)
		{
			// Follows the same asynchronous pattern, with all four arguments captured by the work
			// item for delivery.
			string functionName = "OutGoingEvent.OnFireLogErrorEvent";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// ENerrorMessage is left out of the log line, though all four values are passed to
				// the handlers.
				string szTempMessage = String.Format("Fire LI LogError from Device: {0} errorCode= {1} errorString= {2}\n", devName, errorCode, errorMessage);
				m_LogHandlerObj.Trace(szTempMessage);
				TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
				if (this.FireLogErrorEvent == null)
				{
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, "No client is listening to FireLogErrorEvent event.");
					return;
				}

				WaitCallback asyncCallback = delegate(object obj)
				{
					try
					{
						// Taken when the work item runs, and each LogErrorEventHandler is called
						// and guarded on its own.
						Delegate[] allDele = this.FireLogErrorEvent.GetInvocationList();
						foreach (LogErrorEventHandler dele in allDele)
						{
							try
							{
								// Passes both message strings as given, and a throwing handler is
								// traced and skipped.
								dele(devName, errorCode, errorMessage, ENerrorMessage);
							}
							catch(Exception ex)
							{
								// Here "catch any exception" is required. Don't catch specific known exception. 
								TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireLogErrorEvent for current client or client's event handler thrown exception."
									+ " Ignored current client and continued raising event for other clients. Exception was: " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);
						// Can't throw any exception here, as this thread is just a ThreadPool thread which does not take care of unhandled exceptions.
					}
				};

				// Returns before any log-error handler has run.
				ThreadPool.QueueUserWorkItem(asyncCallback);
			}
			catch (Exception exp)
			{
				// Unlike the state methods, this catch logs only the exception message, traces at
				// INFO level and then rethrows.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireLogErrorEvent.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.INFO, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDeviceConnectionStateChanged()
		// This method is called when the device connection state of the specific module changed.
		// This event should be called synchornously as application need to adjust acquisition command sequence for offline device.
		public void OnFireSingleDeviceConnectionStateChanged(
		   string resourceName, 
		   CommonEnum.DeviceConnectionStates connectionState)
		{
			// Runs the handlers on the calling thread before returning, so a handler can react to
			// the new connection state before the caller's next step.
			string functionName = "OutGoingEvent.OnFireSingleDeviceConnectionStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// Nothing is logged when no one subscribes, unlike the aggregate methods, which
				// log first.
				if (this.FireSingleDeviceConnectionStateChanged != null)
				{
					string szTempMessage = String.Format("Fire Single Device ConnectionState: resourceName= {0} connectionState= {1}\n", resourceName, connectionState);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Invokes the whole multicast delegate at once, so handlers run in
						// subscription order and one that throws stops the handlers after it.
						this.FireSingleDeviceConnectionStateChanged(resourceName, connectionState);
					}
					catch (Exception exp)
					{
						// The exception is traced and not rethrown, so the caller carries on as
						// though delivery had succeeded.
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceConnectionStateChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Reached only when formatting or logging fails. That failure is logged and
				// rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceConnectionStateChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDeviceErrorStateChanged()
		// This method is called when the device error state of the specific module changed.
		// This event should be called synchornously as application need to adjust acquisition command sequence for offline device.
		public void OnFireSingleDeviceErrorStateChanged(
			string resourceName,
			CommonEnum.DeviceErrorStates errorState)
		{
			// Follows the same synchronous pattern as OnFireSingleDeviceConnectionStateChanged for
			// one module's error state.
			string functionName = "OutGoingEvent.OnFireSingleDeviceErrorStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDeviceErrorStateChanged != null)
				{
					string szTempMessage = String.Format("Fire Single Device ErrorState: resourceName= {0} errorState= {1}\n", resourceName, errorState);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDeviceErrorStateChanged(resourceName, errorState);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceErrorStateChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown, because handler
				// exceptions were already caught above.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceErrorStateChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDeviceRunStateChanged()
		// This method is called when the device run state of the specific module changed.
		// This event should be called synchornously as application need to adjust acquisition command sequence.
		public void OnFireSingleDeviceRunStateChanged(
			string resourceName,
			CommonEnum.DeviceRunStates runState)
		{
			// Follows the same synchronous pattern for one module's run state, so the caller waits
			// for every handler.
			string functionName = "OutGoingEvent.OnFireSingleDeviceRunStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDeviceRunStateChanged != null)
				{
					string szTempMessage = String.Format("Fire Single Device RunState: resourceName= {0} runState= {1}\n", resourceName, runState);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDeviceRunStateChanged(resourceName, runState);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceRunStateChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceRunStateChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDeviceReadyStateChanged()
		// This method is called when the device ready state of the specific module changed.
		public void OnFireSingleDeviceReadyStateChanged(
			string resourceName,
			CommonEnum.DeviceReadyStates readyState)
		{
			// Follows the same synchronous pattern for one module's ready state.
			string functionName = "OutGoingEvent.OnFireSingleDeviceReadyStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDeviceReadyStateChanged != null)
				{
					string szTempMessage = String.Format("Fire Single Device readyState: resourceName= {0} readyState= {1}\n", resourceName, readyState);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TracePrint(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDeviceReadyStateChanged(resourceName, readyState);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceReadyStateChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceReadyStateChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDeviceMethodChanged()
		// This method is called when a module's method loaded
		public void OnFireSingleDeviceMethodChanged(
			string resourceName, 
			string newMethod)
		{
			// Follows the same synchronous pattern, passing the newly loaded method for the named
			// module.
			string functionName = "OutGoingEvent.OnFireSingleDeviceMethodChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDeviceMethodChanged != null)
				{
					// Only the resource name is logged. The newMethod text reaches the handlers
					// but not the log.
					string szTempMessage = String.Format("Fire Single Device Method Changed: resourceName= {0}\n", resourceName);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TracePrint(TraceLevel.INFO, szTempMessage, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDeviceMethodChanged(resourceName, newMethod);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceMethodChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceMethodChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		//	OnFireSingleDevicePretreatMethodChanged()
		// This method is called when a module's method loaded
		public void OnFireSingleDevicePretreatMethodChanged(
			string resourceName, 
			string newPretreatment)
		{
			// Follows the same synchronous pattern for a module's pretreatment method.
			string functionName = "OutGoingEvent.OnFireSingleDevicePretreatMethodChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDevicePretreatMethodChanged != null)
				{
					// As with the method change, newPretreatment is passed to the handlers but
					// left out of the log line.
					string szTempMessage = String.Format("Fire Single Device Pretreat Method Changed: resourceName= {0}\n", resourceName);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDevicePretreatMethodChanged(resourceName, newPretreatment);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDevicePretreatMethodChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDevicePretreatMethodChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}
	
		//	OnFireSingleDeviceConfigChanged()
		// This method is called when a module's configuration is downloaded or setting is changed.
		public void OnFireSingleDeviceConfigChanged(
			string resourceName, 
			string newConfigSetting)
		{
			// Follows the same synchronous pattern for a module's configuration.
			string functionName = "OutGoingEvent.OnFireSingleDeviceConfigChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				if (this.FireSingleDeviceConfigChanged != null)
				{
					// Unlike the method-change messages, this log line includes the new
					// configuration text.
					string szTempMessage = String.Format("Fire Single Device config Changed: resourceName= {0} new config= {1}\n", resourceName, newConfigSetting);
					m_LogHandlerObj.Trace(szTempMessage);
					TraceMe.TraceInfo(TraceLevel.VERBOSE, functionName, szTempMessage);
					try
					{
						// Runs the handlers in order on this thread, and a throwing handler stops
						// the rest.
						this.FireSingleDeviceConfigChanged(resourceName, newConfigSetting);
					}
					catch (Exception exp)
					{
						TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireSingleDeviceConfigChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
					}
				}
			}
			catch (Exception exp)
			{
				// Only logging failures reach this point and are rethrown.
				m_LogHandlerObj.Trace("There is an exception catched in OnFireSingleDeviceConfigChanged.\n");
				m_LogHandlerObj.Trace(exp.Message);
				TraceMe.TraceException(TraceLevel.VERBOSE, functionName, exp);

				throw;
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

		// Fires the mass ion state changed event synchronously.
		public void OnFireMassIonStateChanged(string resourceName, int state)
		{
			// Writes nothing to m_LogHandlerObj and rethrows nothing, so it does not depend on
			// SetLogHandlerObj having run.
			string functionName = "OutGoingEvent.OnFireMassIonStateChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// Any exception from this invocation is traced as a warning below, and handlers
				// after a throwing one are not called.
				this.FireMassIonStateChanged(resourceName, state);
			}
			catch (Exception exp)
			{
				TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireMassIonStateChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}	
		}

		/// <summary>
		/// Uses the Fire... prefix rather than On..., but works like OnFireMassIonStateChanged: it
		/// raises the event synchronously, logs only to TraceMe and swallows exceptions.
		/// </summary>
		public void FireSCICConfigChanged(string deviceID, string name, string value)
		{
			string functionName = "OutGoingEvent.FireSCICConfigChanged";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// Passes deviceID as the handler's resourceName argument, and a throwing handler
				// stops the rest.
				this.SCICConfigChanged(deviceID, name, value);
			}
			catch (Exception exp)
			{
				TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire SCICConfigChanged or client's event handler thrown exception. Exception was: " + exp.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}   
		}

	   // device has started the run on device command.
		public void OnFireDeviceHasStartTheRun()
		{
			// Raises the parameterless run-started event synchronously, with the same warning-only
			// exception handling.
			string functionName = "OutGoingEvent.OnFireDeviceHasStartTheRun";
			TraceMe.Entry(TraceLevel.VERBOSE, functionName);
			try
			{
				// A throwing handler is traced below and not rethrown to the caller.
				this.FireDeviceHasStartedRun();
			}
			catch (Exception exp)
			{
				TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire FireDeviceHasStartedRun or client's event handler thrown exception. Exception was: " + exp.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceLevel.VERBOSE, functionName);
			}
		}

        // OnDeviceNotification event.
        internal void FireDeviceNotificationEvent(string resourceName, string eventData)
		{
			// Internal, and traced at DATA level rather than VERBOSE for entry and exit. Unlike
			// the three methods above, it checks for subscribers before invoking.
			string functionName = "OutGoingEvent.FireDeviceNotificationEvent";
			TraceMe.Entry(TraceLevel.DATA, functionName);
			try
			{
				if (this.OnDeviceNotification != null)
				{
					// Runs the handlers synchronously, and a throwing one stops the rest and is
					// traced as a warning.
					this.OnDeviceNotification(resourceName, eventData);
				}
			}
			catch (Exception exp)
			{
				TraceMe.TraceWarning(TraceLevel.VERBOSE, functionName, "Either failed to fire OnDeviceNotification or client's event handler thrown exception. Exception was: " + exp.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceLevel.DATA, functionName);
			}
		}	

		/// <summary>
		/// The signature for log errors, carrying the device name, the error code and two message
		/// strings that are passed on as given.
		/// </summary>
		public delegate void LogErrorEventHandler(
			string devName, 
			ELogErrorCodes errorCode,
			string errorMessage, 
			string ENerrorMessage);
		/// <summary>
		/// The aggregate delegates take only the new state, while the per-device delegates below
		/// add the resource name of the module.
		/// </summary>
		public delegate void ConnectionStateEventHandler(CommonEnum.DeviceConnectionStates connectionState);
		public delegate void ErrorStateEventHandler(CommonEnum.DeviceErrorStates errorState);
		public delegate void RunStateEventHandler(CommonEnum.DeviceRunStates runState);
		public delegate void DeviceReadyEventHandler(CommonEnum.DeviceReadyStates readyState);
		public delegate void RawDataEventHandler(CommonEnum.RawDataStates rawDataState);
		/// <summary>
		/// The first of the per-device signatures, each of which starts with the resource name.
		/// </summary>
		public delegate void SingleDeviceConnectionStateEventHandler(
			string resourceName, 
			CommonEnum.DeviceConnectionStates connectionState);
		public delegate void SingleDeviceConfigChangedEventHandler(string resourceName, string newConfigSetting);
		public delegate void SingleDeviceErrorStateEventHandler(
			string resourceName, 
			CommonEnum.DeviceErrorStates errorState);
		public delegate void SingleDeviceRunStateEventHandler(
			string resourceName, 
			CommonEnum.DeviceRunStates runState);
		public delegate void SingleDeviceReadyEventHandler(
			string resourceName, 
			CommonEnum.DeviceReadyStates readyState);
		public delegate void SingleDeviceMethodChangedEventHandler(
			string resourceName, 
			string newMethod);
		public delegate void SingleDevicePretreatMethodChangedEventHandler(
			string resourceName, 
			string newPretreatment);
		// MS interface
		public delegate void FireMassIonStateChangeEventHandler(string resourceName, int state);

		// Add event handler for device that device has started the run
		public delegate void FireDeviceHasStartedRunHandler();
		// Interface for SCIC config changed event handler
		public delegate void SCICConfigChangeEventHandler(string resourceName, string name, string value);
		// Interface for device notification event handler
		public delegate void DeviceNotificationEventHandler(string resourceName, string eventData);
	}
}
