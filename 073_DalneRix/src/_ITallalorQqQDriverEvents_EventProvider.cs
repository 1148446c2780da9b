/*
 * Bridges COM connection-point events to .NET delegates. For each event there is an add_ method
 * that wraps the caller's delegate in a new _ITallalorQqQDriverEvents_SinkHelper, advises that
 * helper on one shared connection point, and keeps the helper with its cookie in one shared list.
 * The matching remove_ method finds and unadvises that helper. The connection point is looked up
 * lazily through Init, from the container given to the constructor, whenever an add_ method finds
 * it null. Every add_ and remove_ method locks this instance, so the two shared fields always
 * change under one lock. When a remove_ call takes out the last helper of any event kind, the
 * connection point is released and both fields are nulled, so the next add_ call runs Init again.
 */
namespace DalneRix {


    internal sealed partial class _ITallalorQqQDriverEvents_EventProvider : _ITallalorQqQDriverEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set by the constructor and queried by Init for the connection point. No add_ or remove_
        /// method clears it, so after each teardown the same container is asked again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one helper for each add_ call whose Advise succeeded, across all event kinds, in
        /// subscription order. It is null before Init and after the last helper is removed. remove_
        /// methods read its Count to decide when to release the connection point.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add_ call and again after the last remove_. Every add_ method tests
        /// this field, not the list, to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface whose GUID is built below, stores
        /// it, and starts a new, empty helper list. It is called only from add_ methods, which
        /// already hold the lock. If the lookup throws, m_ConnectionPoint stays null and the list
        /// is untouched, so the next add_ call tries Init again.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // These sixteen bytes are the interface identifier passed to FindConnectionPoint.
            // Changing any of them makes the lookup ask the container for a different interface.
            System.Guid g = new System.Guid(new byte[] {
                        151,
                        203,
                        84,
                        208,
                        4,
                        140,
                        224,
                        72,
                        128,
                        74,
                        126,
                        236,
                        229,
                        30,
                        232,
                        49});
            // g is passed by ref only because the interop signature requires it. The result lands
            // in the local pCP and reaches the field only after the call returns normally.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            // Setting this field is what makes later add_ calls skip Init, so it must stay
            // non-null for as long as any helper is advised on it.
            m_ConnectionPoint = pCP;
            // The list is created together with the connection point because remove_ nulls both
            // together. After a teardown, the two are always rebuilt as a pair here.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        #region _ITallalorQqQDriverEvents_Event Members		
        /// <summary>
        /// Subscribes one OnDataRecordAvailable2 handler. Under the lock it makes sure the
        /// connection point exists, advises a brand-new helper, and stores the returned cookie and
        /// the delegate in that helper before listing it. Each call advises its own helper, so
        /// adding the same delegate twice produces two listed helpers with two cookies.
        /// </summary>
        public void add_OnDataRecordAvailable2(_ITallalorQqQDriverEvents_OnDataRecordAvailable2EventHandler value)
        {
            // Every add_ and remove_ method locks this same instance. That way the null test,
            // Init, Advise and the list update cannot interleave with another subscription change
            // on any event.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Only the connection point is tested. The list is taken to exist whenever this
                // field is set, because Init sets both and remove_ clears both.
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                // A helper carries exactly one delegate. Its other event fields stay unset, which
                // is how the remove_ methods of other events pass over it.
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                // Advise hands back the cookie that later identifies this helper to Unadvise. If
                // Advise throws, the helper never reaches the list and the finally block still
                // releases the lock.
                m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie is kept only in the helper. Losing the helper from the list would
                // leave no way to unadvise it.
                helper.m_dwCookie = cookie;
                helper.m_OnDataRecordAvailable2Delegate = value;
                // A remove_ call can find the helper only after this line. Its position decides
                // which of several equal delegates is removed first, because removal scans from
                // index 0.
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Exiting in finally stops the monitor from staying held when Init, Advise or the
                // list update throws.
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Unsubscribes one OnDataRecordAvailable2 handler. Under the lock it scans the shared list
        /// from the front for the first helper whose delegate equals value, takes that helper out
        /// of the list and off the connection point, then stops. A value that matches nothing,
        /// including null, changes nothing, because Equals(null) on a non-null delegate is false.
        /// </summary>
        public void remove_OnDataRecordAvailable2(_ITallalorQqQDriverEvents_OnDataRecordAvailable2EventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The list is null before any add_ call and after the last helper is removed. A
                // remove_ in either state therefore does nothing instead of dereferencing null.
                if ((m_aEventSinkHelpers != null))
                {
                    // The count is captured once, before the loop. That is sound because the loop
                    // breaks right after its only RemoveAt. The same value is the pre-removal size
                    // compared with 1 below.
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        // Helpers made by other add_ methods have null in this field and are
                        // skipped by the null test. Delegate.Equals matches on target and method,
                        // so a newly built delegate for the same method on the same object still
                        // matches.
                        if ((((helper.m_OnDataRecordAvailable2Delegate != null) && helper.m_OnDataRecordAvailable2Delegate.Equals(value)) 
                                    == true))
                        {
                            // The helper leaves the list before Unadvise is called. If Unadvise
                            // throws, the helper is already gone and finally still releases the
                            // lock.
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            // Passing the stored cookie tells the connection point which advised
                            // sink to drop. Other helpers keep their own cookies and stay advised.
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // helperCount is the size before removal, so 1 means the list is now
                            // empty. Example: with helpers [A, B], removing A sees 2 and keeps the
                            // connection point; removing B then sees 1 and tears it down.
                            if ((helperCount == 1))
                            {
                                // ReleaseComObject drops the runtime wrapper's reference to the
                                // connection point now instead of at garbage collection. Nulling
                                // both fields afterwards makes the next add_ of any event call
                                // Init for a fresh one.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed. A delegate subscribed twice needs
                            // two remove_ calls, and each call removes the earlier listed copy
                            // first.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnDataAtomAvailable handler by storing it in m_OnDataAtomAvailableDelegate
        /// of its own helper. If an earlier subscription to any other event already created the
        /// connection point, this call reuses it and skips Init.
        /// </summary>
        public void add_OnDataAtomAvailable(_ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                // A new cookie is issued for every helper, even when the same delegate is already
                // subscribed to this event. Each cookie therefore identifies exactly one list
                // entry.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDataAtomAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest listed helper whose m_OnDataAtomAvailableDelegate equals value.
        /// Helpers for other events stay advised unless this removal empties the whole shared list.
        /// Example: with [RunState, DataAtom], helperCount is 2, so only the DataAtom helper is
        /// unadvised and the connection point stays.
        /// </summary>
        public void remove_OnDataAtomAvailable(_ITallalorQqQDriverEvents_OnDataAtomAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnDataAtomAvailableDelegate != null) && helper.m_OnDataAtomAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            // RemoveAt shifts every later helper down one index. That shift does
                            // not matter here because the loop ends immediately after.
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnScheduleMRMInfoAvailable handler. Init runs only when no subscription of
        /// any kind is live, so the first handler on any event pays for the connection point lookup
        /// and later ones do not.
        /// </summary>
        public void add_OnScheduleMRMInfoAvailable(_ITallalorQqQDriverEvents_OnScheduleMRMInfoAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                // Advise is called on the shared connection point, so every event kind's helpers
                // are sinks on the same point and are told apart only by which delegate field is
                // set.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnScheduleMRMInfoAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the first helper with a non-null m_OnScheduleMRMInfoAvailableDelegate equal to
        /// value. If that helper was the only entry of any kind, the connection point is released
        /// as well.
        /// </summary>
        public void remove_OnScheduleMRMInfoAvailable(_ITallalorQqQDriverEvents_OnScheduleMRMInfoAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnScheduleMRMInfoAvailableDelegate != null) && helper.m_OnScheduleMRMInfoAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // This tests the whole list, not just this event's helpers. One
                            // remaining helper for any other event keeps the connection point
                            // alive.
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnDataRecordAvailable handler. It writes m_OnDataRecordAvailableDelegate,
        /// which is not the field add_OnDataRecordAvailable2 uses, so only
        /// remove_OnDataRecordAvailable can later find this helper.
        /// </summary>
        public void add_OnDataRecordAvailable(_ITallalorQqQDriverEvents_OnDataRecordAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                // If this throws after Init has just run, the new connection point and empty list
                // stay in place. A later remove_ on the empty list loops zero times and changes
                // nothing.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDataRecordAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnDataRecordAvailableDelegate equals value. A
        /// delegate passed to add_OnDataRecordAvailable2 is never found here, because that method
        /// stores into a different field.
        /// </summary>
        public void remove_OnDataRecordAvailable(_ITallalorQqQDriverEvents_OnDataRecordAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnDataRecordAvailableDelegate != null) && helper.m_OnDataRecordAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: helpers [DataRecord, DataRecord] for the same delegate. The
                            // first call sees 2 and removes index 0; the second sees 1, removes
                            // the remaining entry and releases the connection point.
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnRampDataAvailable handler. The helper is built fresh before Advise, so
        /// its cookie field is zero until Advise returns and the assignment below runs.
        /// </summary>
        public void add_OnRampDataAvailable(_ITallalorQqQDriverEvents_OnRampDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The delegate is stored after the cookie, but both are set before the helper is
                // listed. No remove_ call can see the helper half-filled, because they run under
                // the same lock.
                helper.m_OnRampDataAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnRampDataAvailableDelegate equals value. Equality
        /// for a multicast delegate compares its whole invocation list, so a combined delegate must
        /// be removed with an equal combined delegate, not with one of its parts.
        /// </summary>
        public void remove_OnRampDataAvailable(_ITallalorQqQDriverEvents_OnRampDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnRampDataAvailableDelegate != null) && helper.m_OnRampDataAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSActualChanged handler. N calls produce N separately advised helpers
        /// rather than one helper with a combined delegate, so the list grows by one entry per
        /// call.
        /// </summary>
        public void add_OnMSActualChanged(_ITallalorQqQDriverEvents_OnMSActualChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                // The out cookie is first written to the local, then copied into the helper. The
                // initial 0 is overwritten whenever Advise returns normally.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMSActualChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSActualChangedDelegate equals value. The
        /// similarly named OnMSActualsChanged event uses a different field, so its helpers never
        /// match here.
        /// </summary>
        public void remove_OnMSActualChanged(_ITallalorQqQDriverEvents_OnMSActualChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSActualChangedDelegate != null) && helper.m_OnMSActualChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSSourceActualChanged handler. The lock is held across the Advise call,
        /// so a slow Advise delays every other add_ and remove_ on this provider until it returns.
        /// </summary>
        public void add_OnMSSourceActualChanged(_ITallalorQqQDriverEvents_OnMSSourceActualChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only this field is set on the helper, marking it as belonging to
                // OnMSSourceActualChanged for the remove_ scan.
                helper.m_OnMSSourceActualChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSSourceActualChangedDelegate equals value. If the
        /// list is null because everything was already removed, the method returns without touching
        /// the connection point.
        /// </summary>
        public void remove_OnMSSourceActualChanged(_ITallalorQqQDriverEvents_OnMSSourceActualChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSSourceActualChangedDelegate != null) && helper.m_OnMSSourceActualChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSSettingFromFWChanged handler. Whether Init runs depends only on
        /// m_ConnectionPoint being null, so after a full teardown the first add_ of any event
        /// restores both shared fields.
        /// </summary>
        public void add_OnMSSettingFromFWChanged(_ITallalorQqQDriverEvents_OnMSSettingFromFWChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMSSettingFromFWChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSSettingFromFWChangedDelegate equals value. The
        /// loop visits at most helperCount entries and stops after the first match, so each call
        /// costs at most one Unadvise.
        /// </summary>
        public void remove_OnMSSettingFromFWChanged(_ITallalorQqQDriverEvents_OnMSSettingFromFWChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSSettingFromFWChangedDelegate != null) && helper.m_OnMSSettingFromFWChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSSourceSettingFromFWChanged handler. Like every add_ method, it returns
        /// only after the helper is both advised and listed, or after an exception that leaves the
        /// list unchanged.
        /// </summary>
        public void add_OnMSSourceSettingFromFWChanged(_ITallalorQqQDriverEvents_OnMSSourceSettingFromFWChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMSSourceSettingFromFWChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSSourceSettingFromFWChangedDelegate equals value.
        /// Helpers subscribed to OnMSSettingFromFWChanged use another field and are skipped even if
        /// they wrap the same method.
        /// </summary>
        public void remove_OnMSSourceSettingFromFWChanged(_ITallalorQqQDriverEvents_OnMSSourceSettingFromFWChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSSourceSettingFromFWChangedDelegate != null) && helper.m_OnMSSourceSettingFromFWChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCaptureDataAvailable handler. The helper's cookie is what ties this
        /// subscription to the connection point; the delegate only decides which remove_ method can
        /// find the helper.
        /// </summary>
        public void add_OnCaptureDataAvailable(_ITallalorQqQDriverEvents_OnCaptureDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCaptureDataAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCaptureDataAvailableDelegate equals value.
        /// Example: with [CaptureA, CaptureB, CaptureA], removing CaptureA takes out index 0 and
        /// leaves [CaptureB, CaptureA].
        /// </summary>
        public void remove_OnCaptureDataAvailable(_ITallalorQqQDriverEvents_OnCaptureDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCaptureDataAvailableDelegate != null) && helper.m_OnCaptureDataAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCommunicationChanged handler. Init is reached from inside the locked
        /// region, so two threads making the first subscription at once cannot both look up a
        /// connection point.
        /// </summary>
        public void add_OnCommunicationChanged(_ITallalorQqQDriverEvents_OnCommunicationChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCommunicationChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCommunicationChangedDelegate equals value. If
        /// nothing matches, the loop runs to helperCount and exits without any Unadvise or release.
        /// </summary>
        public void remove_OnCommunicationChanged(_ITallalorQqQDriverEvents_OnCommunicationChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCommunicationChangedDelegate != null) && helper.m_OnCommunicationChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnRunStateChanged handler in its own helper. That helper counts toward the
        /// shared list size, so it alone is enough to keep the connection point alive for all
        /// events.
        /// </summary>
        public void add_OnRunStateChanged(_ITallalorQqQDriverEvents_OnRunStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnRunStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnRunStateChangedDelegate equals value. Example:
        /// with [RunState, ErrorIssued], helperCount is 2, so this removal unadvises only the
        /// RunState helper and the ErrorIssued subscription keeps working.
        /// </summary>
        public void remove_OnRunStateChanged(_ITallalorQqQDriverEvents_OnRunStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnRunStateChangedDelegate != null) && helper.m_OnRunStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnRemoteShutdown handler. The helper is added at the end of the list, so
        /// it is found after any equal OnRemoteShutdown helpers subscribed earlier.
        /// </summary>
        public void add_OnRemoteShutdown(_ITallalorQqQDriverEvents_OnRemoteShutdownEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnRemoteShutdownDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnRemoteShutdownDelegate equals value. Once the
        /// connection point has been released, the list is null and this call does nothing until a
        /// new add_ rebuilds both fields.
        /// </summary>
        public void remove_OnRemoteShutdown(_ITallalorQqQDriverEvents_OnRemoteShutdownEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnRemoteShutdownDelegate != null) && helper.m_OnRemoteShutdownDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnErrorStateChanged handler. The connection point it advises on is the one
        /// Init found by the fixed GUID, the same for every event handled here.
        /// </summary>
        public void add_OnErrorStateChanged(_ITallalorQqQDriverEvents_OnErrorStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnErrorStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnErrorStateChangedDelegate equals value.
        /// OnErrorIssued helpers use a different field and are left advised.
        /// </summary>
        public void remove_OnErrorStateChanged(_ITallalorQqQDriverEvents_OnErrorStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnErrorStateChangedDelegate != null) && helper.m_OnErrorStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnRunTimeChanged handler. Each successful call adds exactly one list
        /// entry, so the list Count equals the number of live subscriptions across all events.
        /// </summary>
        public void add_OnRunTimeChanged(_ITallalorQqQDriverEvents_OnRunTimeChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnRunTimeChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnRunTimeChangedDelegate equals value. The teardown
        /// below fires only if this was the single live subscription of any kind.
        /// </summary>
        public void remove_OnRunTimeChanged(_ITallalorQqQDriverEvents_OnRunTimeChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnRunTimeChangedDelegate != null) && helper.m_OnRunTimeChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnTimeSegmentChanged handler. If Init throws here, no helper is created,
        /// because the helper is constructed only after the Init check.
        /// </summary>
        public void add_OnTimeSegmentChanged(_ITallalorQqQDriverEvents_OnTimeSegmentChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnTimeSegmentChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnTimeSegmentChangedDelegate equals value. The cast
        /// from the ArrayList entry holds because only add_ methods put items in the list, and they
        /// add only helpers.
        /// </summary>
        public void remove_OnTimeSegmentChanged(_ITallalorQqQDriverEvents_OnTimeSegmentChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnTimeSegmentChangedDelegate != null) && helper.m_OnTimeSegmentChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnSourceChanged handler. A repeat subscription of the same delegate is not
        /// merged; a second helper and cookie are added.
        /// </summary>
        public void add_OnSourceChanged(_ITallalorQqQDriverEvents_OnSourceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnSourceChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnSourceChangedDelegate equals value. After two
        /// identical adds, one remove leaves one helper advised, and that handler stays subscribed
        /// until a second remove.
        /// </summary>
        public void remove_OnSourceChanged(_ITallalorQqQDriverEvents_OnSourceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnSourceChangedDelegate != null) && helper.m_OnSourceChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnIonModeChanged handler. The helper becomes a live sink on the shared
        /// connection point as soon as Advise returns, before the fields below are filled.
        /// </summary>
        public void add_OnIonModeChanged(_ITallalorQqQDriverEvents_OnIonModeChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnIonModeChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnIonModeChangedDelegate equals value.
        /// OnIonPolarityChanged helpers use a separate field and are untouched.
        /// </summary>
        public void remove_OnIonModeChanged(_ITallalorQqQDriverEvents_OnIonModeChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnIonModeChangedDelegate != null) && helper.m_OnIonModeChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnIonPolarityChanged handler. It follows the same lock, Init check, Advise
        /// and list-append order as every other add_ method, and that order is what lets remove_
        /// rely on the cookie being set.
        /// </summary>
        public void add_OnIonPolarityChanged(_ITallalorQqQDriverEvents_OnIonPolarityChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnIonPolarityChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnIonPolarityChangedDelegate equals value. Unadvise
        /// uses the cookie recorded when that helper was advised, not a lookup by delegate.
        /// </summary>
        public void remove_OnIonPolarityChanged(_ITallalorQqQDriverEvents_OnIonPolarityChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnIonPolarityChangedDelegate != null) && helper.m_OnIonPolarityChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnDiverterValveStateChanged handler. Concurrent subscribers on other
        /// threads wait on the instance lock until this method returns or throws.
        /// </summary>
        public void add_OnDiverterValveStateChanged(_ITallalorQqQDriverEvents_OnDiverterValveStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDiverterValveStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnDiverterValveStateChangedDelegate equals value.
        /// Example: with [DiverterValve] only, helperCount is 1, so after the Unadvise the
        /// connection point is released and both shared fields become null.
        /// </summary>
        public void remove_OnDiverterValveStateChanged(_ITallalorQqQDriverEvents_OnDiverterValveStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnDiverterValveStateChangedDelegate != null) && helper.m_OnDiverterValveStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCDSValveStateChanged handler. The helper is distinct from one made by
        /// add_OnCDSValveNotReadyChanged, even though both events share the connection point.
        /// </summary>
        public void add_OnCDSValveStateChanged(_ITallalorQqQDriverEvents_OnCDSValveStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCDSValveStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCDSValveStateChangedDelegate equals value. Helpers
        /// added through add_OnCDSValveNotReadyChanged never match here.
        /// </summary>
        public void remove_OnCDSValveStateChanged(_ITallalorQqQDriverEvents_OnCDSValveStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCDSValveStateChangedDelegate != null) && helper.m_OnCDSValveStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCollisionGasStateChanged handler. After a previous full teardown, this
        /// call re-runs Init and gets a new connection point and a new, empty list.
        /// </summary>
        public void add_OnCollisionGasStateChanged(_ITallalorQqQDriverEvents_OnCollisionGasStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCollisionGasStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCollisionGasStateChangedDelegate equals value.
        /// Cookies issued before a teardown are gone with their helpers, so only current helpers
        /// can be unadvised.
        /// </summary>
        public void remove_OnCollisionGasStateChanged(_ITallalorQqQDriverEvents_OnCollisionGasStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCollisionGasStateChangedDelegate != null) && helper.m_OnCollisionGasStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnZonesInToleranceChanged handler. This field is not the one used by
        /// add_OnAnalyzerZonesInToleranceChanged, so the two subscriptions are tracked apart.
        /// </summary>
        public void add_OnZonesInToleranceChanged(_ITallalorQqQDriverEvents_OnZonesInToleranceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnZonesInToleranceChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnZonesInToleranceChangedDelegate equals value.
        /// Analyzer-zone helpers keep their subscription and keep the connection point alive.
        /// </summary>
        public void remove_OnZonesInToleranceChanged(_ITallalorQqQDriverEvents_OnZonesInToleranceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnZonesInToleranceChangedDelegate != null) && helper.m_OnZonesInToleranceChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSEPeekDataAvailable handler. Like every add_, it leaves the list one
        /// entry longer on success and unchanged on failure.
        /// </summary>
        public void add_OnMSEPeekDataAvailable(_ITallalorQqQDriverEvents_OnMSEPeekDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMSEPeekDataAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSEPeekDataAvailableDelegate equals value. A null
        /// value never matches, because the condition first requires a non-null field and then
        /// Equals on that field.
        /// </summary>
        public void remove_OnMSEPeekDataAvailable(_ITallalorQqQDriverEvents_OnMSEPeekDataAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSEPeekDataAvailableDelegate != null) && helper.m_OnMSEPeekDataAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnFaultState handler. The shared-state check uses m_ConnectionPoint alone,
        /// so this works the same whether the provider is brand new or has just been torn down.
        /// </summary>
        public void add_OnFaultState(_ITallalorQqQDriverEvents_OnFaultStateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnFaultStateDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnFaultStateDelegate equals value. Example: with
        /// [FaultState, WarningIssued, FaultState], this removes index 0, helperCount 3 is not 1,
        /// and two helpers remain advised.
        /// </summary>
        public void remove_OnFaultState(_ITallalorQqQDriverEvents_OnFaultStateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnFaultStateDelegate != null) && helper.m_OnFaultStateDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCDSValveNotReadyChanged handler. The lock stays held through the list
        /// append, so a remove_ running just after this returns always sees the new helper.
        /// </summary>
        public void add_OnCDSValveNotReadyChanged(_ITallalorQqQDriverEvents_OnCDSValveNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCDSValveNotReadyChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCDSValveNotReadyChangedDelegate equals value. The
        /// release step depends on the total list size, not on how many CDSValveNotReady helpers
        /// exist.
        /// </summary>
        public void remove_OnCDSValveNotReadyChanged(_ITallalorQqQDriverEvents_OnCDSValveNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCDSValveNotReadyChangedDelegate != null) && helper.m_OnCDSValveNotReadyChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnCCGasNotReadyChanged handler. Each subscription is its own COM advise,
        /// so the connection point sees one sink per handler added here.
        /// </summary>
        public void add_OnCCGasNotReadyChanged(_ITallalorQqQDriverEvents_OnCCGasNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCCGasNotReadyChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnCCGasNotReadyChangedDelegate equals value. The
        /// loop ends either at the first match or after helperCount entries, whichever comes first.
        /// </summary>
        public void remove_OnCCGasNotReadyChanged(_ITallalorQqQDriverEvents_OnCCGasNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnCCGasNotReadyChangedDelegate != null) && helper.m_OnCCGasNotReadyChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnQQQStateChanged handler. The value parameter has this event's own
        /// delegate type, so a handler can only be stored in the matching helper field.
        /// </summary>
        public void add_OnQQQStateChanged(_ITallalorQqQDriverEvents_OnQQQStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnQQQStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnQQQStateChangedDelegate equals value. After the
        /// release path runs, m_ConnectionPoint is null, and the next add_ call of any event will
        /// look it up again.
        /// </summary>
        public void remove_OnQQQStateChanged(_ITallalorQqQDriverEvents_OnQQQStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnQQQStateChangedDelegate != null) && helper.m_OnQQQStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnMSActualsChanged handler. This event is stored apart from
        /// OnMSActualChanged, in m_OnMSActualsChangedDelegate, so the two names are never confused
        /// during removal.
        /// </summary>
        public void add_OnMSActualsChanged(_ITallalorQqQDriverEvents_OnMSActualsChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMSActualsChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnMSActualsChangedDelegate equals value. Helpers of
        /// OnMSActualChanged are skipped because their field here is null.
        /// </summary>
        public void remove_OnMSActualsChanged(_ITallalorQqQDriverEvents_OnMSActualsChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnMSActualsChangedDelegate != null) && helper.m_OnMSActualsChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnFirmwareVersionAvailable handler. The helper is appended only after its
        /// cookie is known, so every listed helper can be unadvised.
        /// </summary>
        public void add_OnFirmwareVersionAvailable(_ITallalorQqQDriverEvents_OnFirmwareVersionAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnFirmwareVersionAvailableDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnFirmwareVersionAvailableDelegate equals value.
        /// Example: with an empty list after an earlier failed Advise, helperCount is 0, the loop
        /// does not run, and nothing is released.
        /// </summary>
        public void remove_OnFirmwareVersionAvailable(_ITallalorQqQDriverEvents_OnFirmwareVersionAvailableEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnFirmwareVersionAvailableDelegate != null) && helper.m_OnFirmwareVersionAvailableDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnAnalyzerZonesInToleranceChanged handler. It shares the list with
        /// OnZonesInToleranceChanged helpers but uses its own delegate field.
        /// </summary>
        public void add_OnAnalyzerZonesInToleranceChanged(_ITallalorQqQDriverEvents_OnAnalyzerZonesInToleranceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAnalyzerZonesInToleranceChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnAnalyzerZonesInToleranceChangedDelegate equals
        /// value. Helpers of OnZonesInToleranceChanged stay subscribed and are unaffected.
        /// </summary>
        public void remove_OnAnalyzerZonesInToleranceChanged(_ITallalorQqQDriverEvents_OnAnalyzerZonesInToleranceChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnAnalyzerZonesInToleranceChangedDelegate != null) && helper.m_OnAnalyzerZonesInToleranceChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnWarningIssued handler. The first subscription of any event on a new
        /// provider triggers Init here, and later ones reuse the stored connection point.
        /// </summary>
        public void add_OnWarningIssued(_ITallalorQqQDriverEvents_OnWarningIssuedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnWarningIssuedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnWarningIssuedDelegate equals value. Its cookie
        /// goes to Unadvise only after the helper has left the list.
        /// </summary>
        public void remove_OnWarningIssued(_ITallalorQqQDriverEvents_OnWarningIssuedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnWarningIssuedDelegate != null) && helper.m_OnWarningIssuedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnAPPILampStateChanged handler. Its helper is kept apart from
        /// OnAPPILampNotReadyChanged helpers by the field set below.
        /// </summary>
        public void add_OnAPPILampStateChanged(_ITallalorQqQDriverEvents_OnAPPILampStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAPPILampStateChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnAPPILampStateChangedDelegate equals value.
        /// OnAPPILampNotReadyChanged helpers are skipped, so unsubscribing one event does not drop
        /// the other.
        /// </summary>
        public void remove_OnAPPILampStateChanged(_ITallalorQqQDriverEvents_OnAPPILampStateChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnAPPILampStateChangedDelegate != null) && helper.m_OnAPPILampStateChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnAPPILampNotReadyChanged handler. The list keeps it until a matching
        /// remove_ call, whatever other subscriptions come and go.
        /// </summary>
        public void add_OnAPPILampNotReadyChanged(_ITallalorQqQDriverEvents_OnAPPILampNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAPPILampNotReadyChangedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnAPPILampNotReadyChangedDelegate equals value. If
        /// this was the last live subscription, the shared connection point is released here.
        /// </summary>
        public void remove_OnAPPILampNotReadyChanged(_ITallalorQqQDriverEvents_OnAPPILampNotReadyChangedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnAPPILampNotReadyChangedDelegate != null) && helper.m_OnAPPILampNotReadyChangedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes an OnErrorIssued handler. Like every add_, it holds the instance lock from
        /// before the Init check until after the helper is listed.
        /// </summary>
        public void add_OnErrorIssued(_ITallalorQqQDriverEvents_OnErrorIssuedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                _ITallalorQqQDriverEvents_SinkHelper helper = new _ITallalorQqQDriverEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnErrorIssuedDelegate = value;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the earliest helper whose m_OnErrorIssuedDelegate equals value.
        /// OnErrorStateChanged helpers are left in place because they fill a different field.
        /// </summary>
        public void remove_OnErrorIssued(_ITallalorQqQDriverEvents_OnErrorIssuedEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (
                    int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1))
                    {
                        _ITallalorQqQDriverEvents_SinkHelper helper = ((_ITallalorQqQDriverEvents_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                        if ((((helper.m_OnErrorIssuedDelegate != null) && helper.m_OnErrorIssuedDelegate.Equals(value)) 
                                    == true))
                        {
                            m_aEventSinkHelpers.RemoveAt(helperIndex);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with [ErrorIssued] as the only entry, helperCount is 1, so
                            // after this Unadvise the connection point is released and the list is
                            // nulled. Removing the same delegate again then does nothing.
                            if ((helperCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        #endregion
        
        /// <summary>
        /// Casts container to IConnectionPointContainer, which fails with InvalidCastException if
        /// the object does not support that interface. A null container passes the cast and fails
        /// only when Init first uses it. No connection point is looked up until the first add_
        /// call.
        /// </summary>
        public _ITallalorQqQDriverEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        #region IDisposable Members
        /// <summary>
        /// Calls Cleanup first and turns off finalization only after Cleanup returns. If Cleanup
        /// throws, SuppressFinalize is not reached.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
            // Telling the GC not to finalize this object is meant to follow an explicit Dispose,
            // so the order of these two calls matters.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
