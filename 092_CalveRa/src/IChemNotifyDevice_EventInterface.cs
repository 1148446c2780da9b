namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The device notification event interface, which the type library's import holds and the part's files lack: the
    /// events of the delegates in IChemNotifyDevice_Event.cs.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IChemNotifyDevice_Event {
        
        event IChemNotifyDevice_OnEventEventHandler OnEvent;
        
        event IChemNotifyDevice_OnErrorEventHandler OnError;
    }
}
