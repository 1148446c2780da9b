/*
 * Turns callbacks from a COM control's event interface into .NET events. The COM side calls a
 * method on AxTiterPlateControlEventMulticaster, which packs the arguments into one of the small
 * event classes below. It then hands that object to the owning AxTiterPlateControl through the
 * matching RaiseOn method, with that control as sender. The delegates give handlers the signature
 * for each event, and the two argument-less callbacks pass a plain EventArgs instead.
 */
namespace AxTITERPLATELib
{
    /// <summary>
    /// Event _ITiterPlateControlEvents_OnZoomLevelChanged
    /// </summary>
    public class _ITiterPlateControlEvents_OnZoomLevelChangedEvent
    {
        
        /// <summary>
        /// This is a public, writable field that only the constructor sets. These event classes do
        /// not derive from EventArgs, so handlers receive them directly through the matching
        /// delegate.
        /// </summary>
        public int zoomLevel;
        
        public _ITiterPlateControlEvents_OnZoomLevelChangedEvent(int zoomLevel)
        {
            this.zoomLevel = zoomLevel;
        }
    }
    
    /// <summary>
    /// Event _ITiterPlateControlEvents_OnSelectionChanged
    /// </summary>
    public class _ITiterPlateControlEvents_OnSelectionChangedEvent
    {
        
        /// <summary>
        /// Copied unchanged from the callback argument; nothing here checks its range.
        /// </summary>
        public int vid;
        
        /// <summary>
        /// Typed as object, so whatever the COM side supplies passes through as-is. A handler must
        /// test and cast it itself, and it may be null.
        /// </summary>
        public object uid;
        
        public _ITiterPlateControlEvents_OnSelectionChangedEvent(int vid, object uid)
        {
            this.vid = vid;
            this.uid = uid;
        }
    }
    
    /// <summary>
    /// Event _ITiterPlateControlEvents_OnShowPopupMenu
    /// </summary>
    public class _ITiterPlateControlEvents_OnShowPopupMenuEvent
    {
        
        public int vid;
        
        /// <summary>
        /// All five values are stored as plain 32-bit ints exactly as the callback received them,
        /// with no conversion.
        /// </summary>
        public int x;
        
        public int y;
        
        public int hRootMenu;

        public int hwnd;
        
        public _ITiterPlateControlEvents_OnShowPopupMenuEvent(int vid, int x, int y, int hRootMenu, int hwnd)
        {
            this.vid = vid;
            this.x = x;
            this.y = y;
            this.hRootMenu = hRootMenu;
            this.hwnd = hwnd;
        }
    }
    
    /// <summary>
    /// Event _ITiterPlateControlEvents_OnSelectionStart
    /// </summary>
    public class _ITiterPlateControlEvents_OnSelectionStartEvent
    {
        
        public int vid;
        
        public _ITiterPlateControlEvents_OnSelectionStartEvent(int vid)
        {
            this.vid = vid;
        }
    }
    
    /// <summary>
    /// Event _ITiterPlateControlEvents_OnSelectionStop
    /// </summary>
    public class _ITiterPlateControlEvents_OnSelectionStopEvent
    {
        
        public int vid;
        
        /// <summary>
        /// Like uid in the selection-changed event, this is kept as object and passed on without
        /// inspection.
        /// </summary>
        public object uids;
        
        public _ITiterPlateControlEvents_OnSelectionStopEvent(int vid, object uids)
        {
            this.vid = vid;
            this.uids = uids;
        }
    }
    
    /// <summary>
    /// Delegate _ITiterPlateControlEvents_OnZoomLevelChangedEventHandler
    /// </summary>
    public delegate void _ITiterPlateControlEvents_OnZoomLevelChangedEventHandler(
        object sender, 
        _ITiterPlateControlEvents_OnZoomLevelChangedEvent e);
    
    /// <summary>
    /// Delegate _ITiterPlateControlEvents_OnSelectionChangedEventHandler
    /// </summary>
    public delegate void _ITiterPlateControlEvents_OnSelectionChangedEventHandler(
        object sender, 
        _ITiterPlateControlEvents_OnSelectionChangedEvent e);
    
    /// <summary>
    /// Delegate _ITiterPlateControlEvents_OnShowPopupMenuEventHandler
    /// </summary>
    public delegate void _ITiterPlateControlEvents_OnShowPopupMenuEventHandler(
        object sender, 
        _ITiterPlateControlEvents_OnShowPopupMenuEvent e);
    
    /// <summary>
    /// Delegate _ITiterPlateControlEvents_OnSelectionStartEventHandler
    /// </summary>
    public delegate void _ITiterPlateControlEvents_OnSelectionStartEventHandler(
        object sender, 
        _ITiterPlateControlEvents_OnSelectionStartEvent e);
    
    /// <summary>
    /// Delegate _ITiterPlateControlEvents_OnSelectionStopEventHandler
    /// </summary>
    public delegate void _ITiterPlateControlEvents_OnSelectionStopEventHandler(
        object sender, 
        _ITiterPlateControlEvents_OnSelectionStopEvent e);
    
    /// <summary>
    /// Wrapper class for event _ITiterPlateControlEvents
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxTiterPlateControlEventMulticaster : TITERPLATELib._ITiterPlateControlEvents
    {
        
        // Parent object
        private AxTiterPlateControl parent;

        /// <summary>
        /// The parent must be non-null before any callback arrives, because every callback method
        /// dereferences it without a check.
        /// </summary>
        public AxTiterPlateControlEventMulticaster(AxTiterPlateControl parent)
        {
            this.parent = parent;
        }
        
        /// <summary>
        /// Each callback builds a fresh event object from its arguments and calls the parent's
        /// raise method. It passes the parent itself as sender, so handlers see the control rather
        /// than this multicaster.
        /// </summary>
        public virtual void OnZoomLevelChanged(int zoomLevel)
        {
            _ITiterPlateControlEvents_OnZoomLevelChangedEvent e = new _ITiterPlateControlEvents_OnZoomLevelChangedEvent(zoomLevel);
            parent.RaiseOnOnZoomLevelChanged(parent, e);
        }
        
        /// <summary>
        /// For example, a callback with vid 3 and some boxed value yields an event whose vid is 3
        /// and whose uid is that same object reference.
        /// </summary>
        public virtual void OnSelectionChanged(int vid, object uid)
        {
            _ITiterPlateControlEvents_OnSelectionChangedEvent e = new _ITiterPlateControlEvents_OnSelectionChangedEvent(vid, uid);
            parent.RaiseOnOnSelectionChanged(parent, e);
        }
        
        public virtual void OnShowPopupMenu(int vid, int x, int y, int hRootMenu, int hwnd)
        {
            _ITiterPlateControlEvents_OnShowPopupMenuEvent e = new _ITiterPlateControlEvents_OnShowPopupMenuEvent(vid, x, y, hRootMenu, hwnd);
            parent.RaiseOnOnShowPopupMenu(parent, e);
        }
        
        /// <summary>
        /// This callback has no arguments, so each call creates a new empty EventArgs rather than a
        /// dedicated event class.
        /// </summary>
        public virtual void OnSelectionChangedVoid()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnSelectionChangedVoid(parent, e);
        }
        
        public virtual void OnSelectionStart(int vid)
        {
            _ITiterPlateControlEvents_OnSelectionStartEvent e = new _ITiterPlateControlEvents_OnSelectionStartEvent(vid);
            parent.RaiseOnOnSelectionStart(parent, e);
        }
        
        public virtual void OnSelectionStop(int vid, object uids)
        {
            _ITiterPlateControlEvents_OnSelectionStopEvent e = new _ITiterPlateControlEvents_OnSelectionStopEvent(vid, uids);
            parent.RaiseOnOnSelectionStop(parent, e);
        }
        
        /// <summary>
        /// Works like OnSelectionChangedVoid: it creates an empty EventArgs per call and routes it
        /// to the parent's raise method for this argument-less variant.
        /// </summary>
        public virtual void OnSelectionStopVoid()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnSelectionStopVoid(parent, e);
        }
    }
}
