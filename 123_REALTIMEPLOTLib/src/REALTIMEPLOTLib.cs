/*
 * Connects a realtime plot's COM events to .NET delegates. The event provider wraps the plot's
 * connection point container and looks up the event connection point only when the first handler
 * is added. Each added handler gets its own sink helper, which is advised on that connection point
 * and keeps the cookie it gets back. When the plot raises an event, COM calls the matching method
 * on every advised sink, and each sink forwards the call only to the one delegate it holds.
 * Removing a handler unadvises the first sink holding an equal delegate, and removing the last
 * sink releases the connection point so that a later add starts over.
 */
using System;
using System.Runtime.InteropServices;
namespace REALTIMEPLOTLib
{
	/// <summary>
	/// FHidden keeps this class out of type-library browsing, and ClassInterfaceType.None means COM
	/// reaches it only through the event interface it implements, which is how the connection point
	/// calls it.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IChemRealtimePlotEvents_SinkHelper : IChemRealtimePlotEvents
	{
		/// <summary>
		/// A provider add method sets one of these delegate fields per helper and leaves the others
		/// null, so a helper made for one event does nothing when the plot raises any other event.
		/// </summary>
		public IChemRealtimePlotEvents_OnShowContextMenuEventHandler m_OnShowContextMenuDelegate;
		public IChemRealtimePlotEvents_OnChangeFreezeStateEventHandler m_OnChangeFreezeStateDelegate;
		public IChemRealtimePlotEvents_OnUIItemEnableStateEventHandler m_OnUIItemEnableStateDelegate;
		public IChemRealtimePlotEvents_OnClickLeftEventHandler m_OnClickLeftDelegate;
		public IChemRealtimePlotEvents_OnClickRightEventHandler m_OnClickRightDelegate;
		public IChemRealtimePlotEvents_OnLMouseButtonDownEventHandler m_OnLMouseButtonDownDelegate;
		public IChemRealtimePlotEvents_OnVScrollEventHandler m_OnVScrollDelegate;
		public IChemRealtimePlotEvents_OnHScrollEventHandler m_OnHScrollDelegate;
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this sink; the provider passes it back to
		/// Unadvise to detach exactly this sink.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// If no delegate is set, nothing runs and result goes back to the COM caller with the
		/// value it came in with; otherwise the delegate may overwrite result through the ref.
		/// </summary>
		public void OnShowContextMenu(int param1, int param2, int param3, int param4, ref int result)
		{
			if (m_OnShowContextMenuDelegate != null)
			{
				m_OnShowContextMenuDelegate(param1, param2, param3, param4, ref result);
				return;
			}
		}
		/// <summary>
		/// Forwards the plot's freeze flag unchanged; with no delegate the call is a no-op.
		/// </summary>
		public void OnChangeFreezeState(bool frozen)
		{
			if (m_OnChangeFreezeStateDelegate != null)
			{
				m_OnChangeFreezeStateDelegate(frozen);
				return;
			}
		}
		/// <summary>
		/// item is an E_UI_ITEM value and enabled is its new state; both are passed straight
		/// through.
		/// </summary>
		public void OnUIItemEnableState(E_UI_ITEM item, bool enabled)
		{
			if (m_OnUIItemEnableStateDelegate != null)
			{
				m_OnUIItemEnableStateDelegate(item, enabled);
				return;
			}
		}
		/// <summary>
		/// The x and y coordinates are forwarded as received, with no conversion.
		/// </summary>
		public void OnClickLeft(int x, int y)
		{
			if (m_OnClickLeftDelegate != null)
			{
				m_OnClickLeftDelegate(x, y);
				return;
			}
		}
		/// <summary>
		/// Same pass-through as OnClickLeft, for the right-click event.
		/// </summary>
		public void OnClickRight(int x, int y)
		{
			if (m_OnClickRightDelegate != null)
			{
				m_OnClickRightDelegate(x, y);
				return;
			}
		}
		/// <summary>
		/// Same pass-through as OnClickLeft, for the left-button-down event.
		/// </summary>
		public void OnLMouseButtonDown(int x, int y)
		{
			if (m_OnLMouseButtonDownDelegate != null)
			{
				m_OnLMouseButtonDownDelegate(x, y);
				return;
			}
		}
		/// <summary>
		/// The scroll events carry no arguments, so the delegate only learns that a scroll
		/// happened.
		/// </summary>
		public void OnVScroll()
		{
			if (m_OnVScrollDelegate != null)
			{
				m_OnVScrollDelegate();
				return;
			}
		}
		/// <summary>
		/// Horizontal counterpart of OnVScroll.
		/// </summary>
		public void OnHScroll()
		{
			if (m_OnHScrollDelegate != null)
			{
				m_OnHScrollDelegate();
				return;
			}
		}
		/// <summary>
		/// Internal, so sinks are made only inside this assembly, in practice by the provider's add
		/// methods. The assignments match the field defaults.
		/// </summary>
		internal IChemRealtimePlotEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnShowContextMenuDelegate = null;
			m_OnChangeFreezeStateDelegate = null;
			m_OnUIItemEnableStateDelegate = null;
			m_OnClickLeftDelegate = null;
			m_OnClickRightDelegate = null;
			m_OnLMouseButtonDownDelegate = null;
			m_OnVScrollDelegate = null;
			m_OnHScrollDelegate = null;
		}
	}
	internal sealed partial class IChemRealtimePlotEvents_EventProvider : IChemRealtimePlotEvents_Event, IDisposable
	{
		/// <summary>
		/// Set once by the constructor and read only by Init to look up the connection point.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Every sink currently advised, in the order it was added. This is null before the first
		/// add and again after the last remove.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means not connected. Each add method tests it to decide whether Init must run
		/// first.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Resolves the event connection point and starts an empty sink list. Callers run it under
		/// the lock and only while m_ConnectionPoint is null.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// The GUID identifies the event interface whose connection point is wanted. It is
			// built from 16 bytes in the layout the Guid(byte[]) constructor expects.
			System.Guid gUID = new System.Guid(new byte[]
			{
				213,
				192,
				255,
				46,
				26,
				194,
				209,
				17,
				190,
				97,
				0,
				128,
				173,
				16,
				150,
				135
			});
			// A failing HRESULT surfaces as an exception before the assignment below, so
			// m_ConnectionPoint stays null and the next add tries Init again.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			// Replacing the list is harmless here, because Init runs only when the connection
			// point is null, and the list is null in that state too.
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		/// <summary>
		/// Adds one sink per call, so adding the same delegate twice advises two sinks and the
		/// handler runs twice per event. The lock keeps Init, Advise and the list update together
		/// when several threads subscribe at once.
		/// </summary>
		public void add_OnShowContextMenu(IChemRealtimePlotEvents_OnShowContextMenuEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				// If the plot fires before the delegate is stored below, the sink's null check
				// turns that call into a no-op.
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnShowContextMenuDelegate = h;
				// Keeping the sink in the list holds its cookie for a later remove.
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Removes at most one sink: the first whose context-menu delegate equals h. If the list is
		/// null or empty, or nothing matches, the method returns with no change.
		/// </summary>
		public void remove_OnShowContextMenu(IChemRealtimePlotEvents_OnShowContextMenuEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					// count is read before RemoveAt, so the later test count <= 1 means the sink
					// just removed was the only one left.
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							// Delegate Equals compares the target object and the method, so a new
							// delegate built from the same method on the same instance still
							// matches.
							if (iChemRealtimePlotEvents_SinkHelper.m_OnShowContextMenuDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnShowContextMenuDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								// Example with two handlers A then B: removing A gives count 2, so
								// A is unadvised and the connection stays open; removing B gives
								// count 1, so B is unadvised, the connection point is released,
								// and both fields go back to null.
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									// Clearing the list as well puts the provider back in its
									// initial state, so the next add runs Init again.
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									// Falls out after checking every sink without a match; a
									// handler that was never added is ignored quietly.
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same subscribe steps as add_OnShowContextMenu, with the delegate stored in the
		/// freeze-state slot.
		/// </summary>
		public void add_OnChangeFreezeState(IChemRealtimePlotEvents_OnChangeFreezeStateEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnChangeFreezeStateDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Matches only sinks whose freeze-state delegate equals h. The last-sink rule releases the
		/// shared connection point whichever event that sink served.
		/// </summary>
		public void remove_OnChangeFreezeState(IChemRealtimePlotEvents_OnChangeFreezeStateEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnChangeFreezeStateDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnChangeFreezeStateDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Subscribes h to the UI item enable-state event, with the same one-sink-per-call rule.
		/// </summary>
		public void add_OnUIItemEnableState(IChemRealtimePlotEvents_OnUIItemEnableStateEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnUIItemEnableStateDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Same first-match removal, comparing the enable-state delegate slot.
		/// </summary>
		public void remove_OnUIItemEnableState(IChemRealtimePlotEvents_OnUIItemEnableStateEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnUIItemEnableStateDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnUIItemEnableStateDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Advises a new sink for left clicks. The connection point is shared with all other events
		/// of this provider.
		/// </summary>
		public void add_OnClickLeft(IChemRealtimePlotEvents_OnClickLeftEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnClickLeftDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Removes the first left-click sink equal to h. A sink added for another event never
		/// matches, because its left-click slot is null.
		/// </summary>
		public void remove_OnClickLeft(IChemRealtimePlotEvents_OnClickLeftEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnClickLeftDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnClickLeftDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for right clicks.
		/// </summary>
		public void add_OnClickRight(IChemRealtimePlotEvents_OnClickRightEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnClickRightDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Same first-match removal for right-click handlers.
		/// </summary>
		public void remove_OnClickRight(IChemRealtimePlotEvents_OnClickRightEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnClickRightDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnClickRightDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for the left-button-down event.
		/// </summary>
		public void add_OnLMouseButtonDown(IChemRealtimePlotEvents_OnLMouseButtonDownEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnLMouseButtonDownDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Same first-match removal for left-button-down handlers.
		/// </summary>
		public void remove_OnLMouseButtonDown(IChemRealtimePlotEvents_OnLMouseButtonDownEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnLMouseButtonDownDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnLMouseButtonDownDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for the vertical scroll event.
		/// </summary>
		public void add_OnVScroll(IChemRealtimePlotEvents_OnVScrollEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnVScrollDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Same first-match removal for vertical scroll handlers.
		/// </summary>
		public void remove_OnVScroll(IChemRealtimePlotEvents_OnVScrollEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnVScrollDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnVScrollDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern for the horizontal scroll event.
		/// </summary>
		public void add_OnHScroll(IChemRealtimePlotEvents_OnHScrollEventHandler h)
		{
			lock (this)
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = new IChemRealtimePlotEvents_SinkHelper();
				int dwCookie = 0;
				this.m_ConnectionPoint.Advise(iChemRealtimePlotEvents_SinkHelper, out dwCookie);
				iChemRealtimePlotEvents_SinkHelper.m_dwCookie = dwCookie;
				iChemRealtimePlotEvents_SinkHelper.m_OnHScrollDelegate = h;
				this.m_aEventSinkHelpers.Add(iChemRealtimePlotEvents_SinkHelper);
			}
		}
		/// <summary>
		/// Same first-match removal for horizontal scroll handlers. When the sink removed is the
		/// last of any kind, the connection point is released.
		/// </summary>
		public void remove_OnHScroll(IChemRealtimePlotEvents_OnHScrollEventHandler h)
		{
			lock (this)
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					int num = 0;
					if (0 < count)
					{
						while (true)
						{
							IChemRealtimePlotEvents_SinkHelper iChemRealtimePlotEvents_SinkHelper = (IChemRealtimePlotEvents_SinkHelper)this.m_aEventSinkHelpers[num];
							if (iChemRealtimePlotEvents_SinkHelper.m_OnHScrollDelegate != null && iChemRealtimePlotEvents_SinkHelper.m_OnHScrollDelegate.Equals(h))
							{
								this.m_aEventSinkHelpers.RemoveAt(num);
								this.m_ConnectionPoint.Unadvise(iChemRealtimePlotEvents_SinkHelper.m_dwCookie);
								if (count <= 1)
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
							else
							{
								num++;
								if (num >= count)
								{
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The cast throws InvalidCastException if container does not implement
		/// IConnectionPointContainer. No COM lookup happens until the first add.
		/// </summary>
		public IChemRealtimePlotEvents_EventProvider(object container)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}
		/// <summary>
		/// Calls this object's Finalize cleanup directly, then SuppressFinalize stops the garbage
		/// collector from running it a second time.
		/// </summary>
		public void Dispose()
		{
			this.Finalize();
			System.GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Members take implicit values 0, 1, 2 and 3 in declaration order, so inserting or reordering
	/// a member changes the number the plot receives.
	/// </summary>
	[Guid("FB48EB9D-BDEC-4D5C-99C6-4D2D5B313B00")]
	public enum E_VIEW_STYLE
	{
		ALL_BUTTONS,
		SCALE_BUTTONS,
		NO_BUTTONS,
		// The single-signal view the chromatogram pane sets, which the first commit's import lacks.
		E_SINGLE_SIGNAL_VIEW
	}
	/// <summary>
	/// The enable-state event passes one of these members. Their implicit values 0 to 5 follow
	/// declaration order.
	/// </summary>
	[Guid("6537ED6D-D59B-41FF-A965-BC2938C88DF0")]
	public enum E_UI_ITEM
	{
		CHANGE,
		ADJUST,
		SCALE_TIME,
		SCALE_Y,
		eZOOMOUT,
		FREEZE
	}
	/// <summary>
	/// STRETCH is 0 and SHRINK is 1 by declaration order.
	/// </summary>
	[Guid("2ACDDBBB-4EEA-4250-AF2F-BFF2C9D8668C")]
	public enum E_SCALE_MODE
	{
		STRETCH,
		SHRINK
	}
}
