/*
 * Turns COM connection-point callbacks from a device into .NET events. Adding a handler to any of
 * the four events finds the IChemNotifyDevice connection point if needed, advises a new
 * IChemNotifyDevice_SinkHelper that holds only that delegate, and keeps the sink and its cookie in
 * one shared list. Removing a handler unadvises the first sink holding an equal delegate. When the
 * last sink of any event goes, the connection point is released and both fields are reset, so the
 * next add starts over through Init.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace INSTIFACETYPELIBLib
{
	// Class:    IChemNotifyDevice_EventProvider
	// Guid: 55706A44-35A1-11D3-8FC6-0010A4F2A1F1
	internal sealed partial class IChemNotifyDevice_EventProvider : 
		IChemNotifyDevice_Event,
		IDisposable
	{
        /// <summary>
        /// Source object cast in the constructor and reused by every later Init.
        /// </summary>
        IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink per added handler, across all four events; null before the first add and after
        /// the last remove.
        /// </summary>
        ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until Init and again after the last remove; each add calls Init when it finds this
        /// null.
        /// </summary>
        IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Fetches the connection point for the IChemNotifyDevice IID and starts an empty sink
        /// list; a failing FindConnectionPoint surfaces as an exception and leaves both fields
        /// unchanged.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            Guid eventsGuid = new Guid("55706A44-35A1-11D3-8FC6-0010A4F2A1F1");
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            m_ConnectionPoint = connectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

		public event IChemNotifyDevice_OnErrorEventHandler OnError
        {
			// Synchronized locks on this instance, so adds and removes of all four events run one
			// at a time.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Find the connection point once, when the first handler is added
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// Each handler gets its own sink and its own Advise, so three handlers mean three
				// connections to the source.
				IChemNotifyDevice_SinkHelper EvSink = new IChemNotifyDevice_SinkHelper();
				int dwCookie = 0;
				// Advise runs before the sink is stored, so if it throws, nothing is added to the
				// list.
				m_ConnectionPoint.Advise(EvSink, out dwCookie);
				// The cookie identifies this connection for the later Unadvise.
				EvSink.m_dwCookie = dwCookie;
				EvSink.m_OnErrorDelegate = value;
				m_aEventSinkHelpers.Add(EvSink);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// A null list means nothing was added or the last sink is already gone, so
				// removing does nothing.
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					// cnt is taken before removal and counts the sinks of all four events.
					for (int i = 0; i < cnt; i++)
					{
						IChemNotifyDevice_SinkHelper EvSink = (IChemNotifyDevice_SinkHelper)m_aEventSinkHelpers[i];
						// Delegate equality compares method and target; only the first matching
						// sink is removed, so a handler added twice needs two removes.
						if ((EvSink.m_OnErrorDelegate != null) && (EvSink.m_OnErrorDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EvSink.m_dwCookie);
							// A cnt of 1 means the sink just removed was the only one of any
							// event. For example, with an OnError and an OnEvent handler added,
							// removing OnError sees cnt 2 and keeps the connection point; removing
							// OnEvent then sees cnt 1 and releases it.
							if (cnt == 1) {
								// Last sink..release the connection point
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Stop after the first match: RemoveAt has shifted the later entries
							// and cnt is now stale, so continuing would skip an entry or index
							// past the end.
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Same add and remove pattern as OnError, with the handler stored in m_OnEventDelegate;
		/// its sinks share the one list and connection point.
		/// </summary>
		public event IChemNotifyDevice_OnEventEventHandler OnEvent
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Find the connection point once, when the first handler is added
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IChemNotifyDevice_SinkHelper EvSink = new IChemNotifyDevice_SinkHelper();
				int dwCookie = 0;
				m_ConnectionPoint.Advise(EvSink, out dwCookie);
				EvSink.m_dwCookie = dwCookie;
				EvSink.m_OnEventDelegate = value;
				m_aEventSinkHelpers.Add(EvSink);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						IChemNotifyDevice_SinkHelper EvSink = (IChemNotifyDevice_SinkHelper)m_aEventSinkHelpers[i];
						// A sink made for another event has a null m_OnEventDelegate and is
						// skipped.
						if ((EvSink.m_OnEventDelegate != null) && (EvSink.m_OnEventDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EvSink.m_dwCookie);
							if (cnt == 1) {
								// Last sink..release the connection point
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for completed operations, with the handler held in m_OnOpcodeDoneDelegate.
		/// </summary>
		public event IChemNotifyDevice_OnOpcodeDoneEventHandler OnOpcodeDone
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Find the connection point once, when the first handler is added
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IChemNotifyDevice_SinkHelper EvSink = new IChemNotifyDevice_SinkHelper();
				int dwCookie = 0;
				m_ConnectionPoint.Advise(EvSink, out dwCookie);
				EvSink.m_dwCookie = dwCookie;
				EvSink.m_OnOpcodeDoneDelegate = value;
				m_aEventSinkHelpers.Add(EvSink);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						IChemNotifyDevice_SinkHelper EvSink = (IChemNotifyDevice_SinkHelper)m_aEventSinkHelpers[i];
						if ((EvSink.m_OnOpcodeDoneDelegate != null) && (EvSink.m_OnOpcodeDoneDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EvSink.m_dwCookie);
							if (cnt == 1) {
								// Last sink..release the connection point
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// With the list nulled, the next add of any event goes through
								// Init again.
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for ready data, with the handler held in m_OnDataReadyDelegate.
		/// </summary>
		public event IChemNotifyDevice_OnDataReadyEventHandler OnDataReady
        {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Find the connection point once, when the first handler is added
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IChemNotifyDevice_SinkHelper EvSink = new IChemNotifyDevice_SinkHelper();
				int dwCookie = 0;
				m_ConnectionPoint.Advise(EvSink, out dwCookie);
				EvSink.m_dwCookie = dwCookie;
				EvSink.m_OnDataReadyDelegate = value;
				m_aEventSinkHelpers.Add(EvSink);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						IChemNotifyDevice_SinkHelper EvSink = (IChemNotifyDevice_SinkHelper)m_aEventSinkHelpers[i];
						if ((EvSink.m_OnDataReadyDelegate != null) && (EvSink.m_OnDataReadyDelegate.Equals(value)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EvSink.m_dwCookie);
							if (cnt == 1) {
								// Last sink..release the connection point
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// The cast happens here, so an object without IConnectionPointContainer throws
		/// InvalidCastException at construction rather than at the first add.
		/// </summary>
		public IChemNotifyDevice_EventProvider(Object container) 
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}
		/// <summary>
		/// GC.SuppressFinalize after Cleanup keeps the runtime from also running this object's
		/// finalizer.
		/// </summary>
		public void Dispose()
		{
			Cleanup();
			GC.SuppressFinalize(this);
		}
	}
}
