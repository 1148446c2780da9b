namespace CalveRa {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    ///Delegate IChemNotifyDevice_OnEventEventHandler 
    ///</summary>
    [ComVisible(false)]
    public delegate void IChemNotifyDevice_OnEventEventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object pChemEvent);

    /// <summary>
    ///Delegate IChemNotifyDevice_OnErrorEventHandler 
    ///</summary>
    [ComVisible(false)]
    public delegate void IChemNotifyDevice_OnErrorEventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object pChemEvent);
}
