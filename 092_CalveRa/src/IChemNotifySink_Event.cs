namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The event interface of HpChemIfc.IChemNotifySink, which the type library's import holds and the part's files
    /// lack. The source interface declares no member the part or its callers use, so neither does this.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IChemNotifySink_Event {
    }
}
