namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The event interface of HpChemIfc.IChemNotifySink, which the type library's import holds and the part's files
    /// lack: that type library's (OnChange, a value changed at a location).
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IChemNotifySink_Event : HpChemIfc.IChemNotifySink_Event {
    }
}
