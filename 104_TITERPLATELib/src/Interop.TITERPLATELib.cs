/*
 * Bridges COM connection-point events from a plate control into .NET delegates, and turns off the
 * missing-XML-comment warning for the file. The provider wraps an object that must implement
 * IConnectionPointContainer and finds the events connection point lazily, on the first add. Each
 * add_ call creates a new sink helper that holds that one delegate, advises it to the connection
 * point, and keeps the sink with its cookie in a shared list. The control then calls the sink's
 * methods, which forward to the delegate. Each remove_ call unadvises the first matching sink, and
 * removing the last sink releases the connection point so a later add starts over.
 */
#pragma warning disable CS1591

namespace TITERPLATELib {
    
    
    /// <summary>
    /// ClassInterfaceType.None exposes no class interface to COM, so callers reach the sink only
    /// through the events interface it implements. FHidden marks the type as hidden in type-library
    /// browsers. Each instance carries at most one non-null delegate, because every add_ method in
    /// the provider creates its own sink and sets a single field.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ITiterPlateControlEvents_SinkHelper : _ITiterPlateControlEvents {
        
        /// <summary>
        /// The seven delegate fields are one per event. The provider sets exactly one of them after
        /// advising the sink, and the remove_ methods read that same field to match the handler.
        /// </summary>
        public _ITiterPlateControlEvents_OnZoomLevelChangedEventHandler m_OnZoomLevelChangedDelegate;
        
        public _ITiterPlateControlEvents_OnSelectionChangedEventHandler m_OnSelectionChangedDelegate;
        
        public _ITiterPlateControlEvents_OnShowPopupMenuEventHandler m_OnShowPopupMenuDelegate;
        
        public _ITiterPlateControlEvents_OnSelectionChangedVoidEventHandler m_OnSelectionChangedVoidDelegate;
        
        public _ITiterPlateControlEvents_OnSelectionStartEventHandler m_OnSelectionStartDelegate;
        
        public _ITiterPlateControlEvents_OnSelectionStopEventHandler m_OnSelectionStopDelegate;
        
        public _ITiterPlateControlEvents_OnSelectionStopVoidEventHandler m_OnSelectionStopVoidDelegate;
        
        /// <summary>
        /// Holds the cookie returned by IConnectionPoint.Advise for this sink. The remove_ methods
        /// pass it to Unadvise, so it must stay unchanged while the sink is advised.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every advised sink receives every event, whichever delegate it holds. For example, with
        /// one sink for zoom and one for selection, a zoom change reaches both, but only the zoom
        /// sink calls a delegate; the other returns without doing anything.
        /// </summary>
        public void OnZoomLevelChanged(int zoomLevel) {
            if ((this.m_OnZoomLevelChangedDelegate != null)) {
                this.m_OnZoomLevelChangedDelegate(zoomLevel);
                return;
            }
        }
        
        /// <summary>
        /// Passes the value and the data object through to the handler unchanged. If no
        /// selection-changed delegate is set on this sink, the call is ignored.
        /// </summary>
        public void OnSelectionChanged(int value, object data) {
            if ((this.m_OnSelectionChangedDelegate != null)) {
                this.m_OnSelectionChangedDelegate(value, data);
                return;
            }
        }
        
        /// <summary>
        /// Forwards all five integer arguments in the same order. A sink holding a different
        /// event's delegate ignores the call.
        /// </summary>
        public void OnShowPopupMenu(int arg1, int arg2, int arg3, int arg4, int arg5) {
            if ((this.m_OnShowPopupMenuDelegate != null)) {
                this.m_OnShowPopupMenuDelegate(arg1, arg2, arg3, arg4, arg5);
                return;
            }
        }
        
        /// <summary>
        /// This is the parameterless selection notification; the handler is invoked only when this
        /// sink was added for it.
        /// </summary>
        public void OnSelectionChangedVoid() {
            if ((this.m_OnSelectionChangedVoidDelegate != null)) {
                this.m_OnSelectionChangedVoidDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Forwards the single value to the selection-start handler when one is set; otherwise it
        /// does nothing.
        /// </summary>
        public void OnSelectionStart(int value) {
            if ((this.m_OnSelectionStartDelegate != null)) {
                this.m_OnSelectionStartDelegate(value);
                return;
            }
        }
        
        /// <summary>
        /// Forwards the value and data object to the selection-stop handler only when this sink
        /// holds one.
        /// </summary>
        public void OnSelectionStop(int value, object data) {
            if ((this.m_OnSelectionStopDelegate != null)) {
                this.m_OnSelectionStopDelegate(value, data);
                return;
            }
        }
        
        /// <summary>
        /// This is the parameterless stop notification, which fires only on the sink that holds
        /// this delegate.
        /// </summary>
        public void OnSelectionStopVoid() {
            if ((this.m_OnSelectionStopVoidDelegate != null)) {
                this.m_OnSelectionStopVoidDelegate();
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only the provider creates sinks. The cookie starts at zero and all
        /// delegates start at null; the provider fills in the cookie and one delegate after Advise
        /// succeeds.
        /// </summary>
        internal _ITiterPlateControlEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnZoomLevelChangedDelegate = null;
            this.m_OnSelectionChangedDelegate = null;
            this.m_OnShowPopupMenuDelegate = null;
            this.m_OnSelectionChangedVoidDelegate = null;
            this.m_OnSelectionStartDelegate = null;
            this.m_OnSelectionStopDelegate = null;
            this.m_OnSelectionStopVoidDelegate = null;
        }
    }

    /// <summary>
    /// Implements the add/remove pairs of the events interface and is the only owner of the
    /// connection point and of the sink list. All of its public methods lock on the instance
    /// itself, so concurrent adds and removes are serialized.
    /// </summary>
    internal sealed class _ITiterPlateControlEvents_EventProvider : _ITiterPlateControlEvents_Event, System.IDisposable {

        /// <summary>
        /// The cast runs here, once, so a container that does not implement
        /// IConnectionPointContainer throws InvalidCastException at construction rather than on the
        /// first add.
        /// </summary>
        public _ITiterPlateControlEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Stays null until the first add runs Init, and becomes null again when the last sink is
        /// removed. The remove_ methods treat null as meaning there is nothing to unsubscribe.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not initialized. Every add_ checks this field to decide whether Init must run
        /// first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the events interface and creates an empty sink list.
        /// If FindConnectionPoint fails, neither field is assigned, so the next add retries the
        /// whole lookup.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The events interface id, given as 16 bytes in Guid byte-array order; it must match
            // the interface the sink implements.
            System.Guid eventsInterfaceId = new System.Guid(new byte[] {
                        83,
                        217,
                        28,
                        196,
                        33,
                        201,
                        213,
                        17,
                        189,
                        66,
                        0,
                        144,
                        39,
                        143,
                        179,
                        206});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out connectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            // The list is created here, together with the connection point, so the two are always
            // either both set or both null.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Called when a handler is subscribed. The lock plus try/finally releases the monitor even
        /// if Init or Advise throws. Each call adds a new sink, so subscribing the same handler
        /// twice advises two sinks and fires it twice per event.
        /// </summary>
        public void add_OnZoomLevelChanged(_ITiterPlateControlEvents_OnZoomLevelChangedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // Lazy setup: this applies to the first add, and to the first add after the final
                // remove has torn everything down.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                // The sink is advised before its delegate is set. If Advise throws, the sink never
                // reaches the list and no cookie is recorded.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnZoomLevelChangedDelegate = handler;
                // The list is the only record of the advised sinks and their cookies; without it,
                // remove could not find the cookie that Unadvise needs.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one handler. It removes only the first sink whose zoom delegate equals the
        /// handler, by Delegate.Equals (same target and method). A handler that was never added, or
        /// a null handler, matches nothing and the call does nothing.
        /// </summary>
        public void remove_OnZoomLevelChanged(_ITiterPlateControlEvents_OnZoomLevelChangedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // Null here means no add has run since construction or since the last teardown.
                if ((this.m_aEventSinkHelpers != null)) {
                    // This count is captured before any removal and is used afterwards to decide
                    // whether the removed sink was the last one.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Sinks that hold another event's delegate have null here and are
                            // skipped. For example, with sinks [A: selection h2, B: zoom h1, C:
                            // zoom h1], removing h1 matches B at index 1 and leaves C subscribed.
                            if (((sinkHelper.m_OnZoomLevelChangedDelegate != null) 
                                        && sinkHelper.m_OnZoomLevelChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The sink has already been taken out of the list; Unadvise with
                                // its cookie stops the control from calling it.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Because count is the list size before removal, count > 1 means
                                // at least one sink of any event type is still advised, so the
                                // connection point stays. With count 1, the list is now empty and
                                // teardown follows.
                                if ((count > 1)) {
                                    break;
                                }
                                // The last sink is gone, so the cached connection point is
                                // released. Both fields are then cleared so that the next add
                                // calls Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            // The loop is bounded by the original count. That is sound because the
                            // loop always breaks right after a RemoveAt and never reads past a
                            // shifted index.
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same pattern as the zoom add: lazy Init under the instance lock, one new sink per call,
        /// and the cookie kept on the sink.
        /// </summary>
        public void add_OnSelectionChanged(_ITiterPlateControlEvents_OnSelectionChangedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSelectionChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the selection-changed delegate only. The teardown rule is the same: the
        /// connection point is released only when the removed sink was the sole entry in the list.
        /// </summary>
        public void remove_OnSelectionChanged(_ITiterPlateControlEvents_OnSelectionChangedEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnSelectionChangedDelegate != null) 
                                        && sinkHelper.m_OnSelectionChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Here count is the size before removal, so a value of 1 means
                                // this was the final sink of any kind.
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers a popup-menu handler on a new sink; a failure in Init or Advise leaves the
        /// list unchanged.
        /// </summary>
        public void add_OnShowPopupMenu(_ITiterPlateControlEvents_OnShowPopupMenuEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnShowPopupMenuDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose popup-menu delegate equals the handler, and unadvises it
        /// with that sink's cookie.
        /// </summary>
        public void remove_OnShowPopupMenu(_ITiterPlateControlEvents_OnShowPopupMenuEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnShowPopupMenuDelegate != null) 
                                        && sinkHelper.m_OnShowPopupMenuDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like the other adds; the handler is stored in the parameterless selection-changed
        /// slot.
        /// </summary>
        public void add_OnSelectionChangedVoid(_ITiterPlateControlEvents_OnSelectionChangedVoidEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSelectionChangedVoidDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only sinks added through add_OnSelectionChangedVoid can match, since this delegate field
        /// is null on every other sink.
        /// </summary>
        public void remove_OnSelectionChangedVoid(_ITiterPlateControlEvents_OnSelectionChangedVoidEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnSelectionChangedVoidDelegate != null) 
                                        && sinkHelper.m_OnSelectionChangedVoidDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds one sink that carries the selection-start handler. Repeated calls with the same
        /// handler create separate sinks.
        /// </summary>
        public void add_OnSelectionStart(_ITiterPlateControlEvents_OnSelectionStartEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSelectionStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removing one duplicate leaves any later sinks with an equal delegate subscribed; each
        /// needs its own remove call.
        /// </summary>
        public void remove_OnSelectionStart(_ITiterPlateControlEvents_OnSelectionStartEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnSelectionStartDelegate != null) 
                                        && sinkHelper.m_OnSelectionStartDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same lazy initialization and advise sequence, storing the handler in the selection-stop
        /// slot.
        /// </summary>
        public void add_OnSelectionStop(_ITiterPlateControlEvents_OnSelectionStopEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSelectionStopDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Skips sinks whose selection-stop delegate is null, then unadvises and removes the first
        /// equal one, and releases the connection point if it was the last sink.
        /// </summary>
        public void remove_OnSelectionStop(_ITiterPlateControlEvents_OnSelectionStopEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnSelectionStopDelegate != null) 
                                        && sinkHelper.m_OnSelectionStopDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Advises a fresh sink for the parameterless stop event under the instance lock.
        /// </summary>
        public void add_OnSelectionStopVoid(_ITiterPlateControlEvents_OnSelectionStopVoidEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ITiterPlateControlEvents_SinkHelper sinkHelper = new _ITiterPlateControlEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSelectionStopVoidDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// After the final sink is removed, both the list and the connection point are null, so a
        /// following remove of any event does nothing until another add runs.
        /// </summary>
        public void remove_OnSelectionStopVoid(_ITiterPlateControlEvents_OnSelectionStopVoidEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ITiterPlateControlEvents_SinkHelper sinkHelper = ((_ITiterPlateControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnSelectionStopVoidDelegate != null) 
                                        && sinkHelper.m_OnSelectionStopVoidDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
    
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only tells the garbage collector to skip finalization for this object. Advised sinks and
        /// the cached connection point are released solely through the remove_ methods above.
        /// </summary>
        public void Dispose() {
            System.GC.SuppressFinalize(this);
        }
    }
}
