namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The coclass interface of TallalorQqQDDIMOClass, which the type library's import holds and the part's files lack:
    /// its default interface together with its default event interface. The default interface comes from another type
    /// library (stand-in, no IID), so this is declared without an IID.
    /// </summary>
    [CoClass(typeof(TallalorQqQDDIMOClass))]
    public interface TallalorQqQDDIMO : HpChemIfc.IChemDataAccess, IChemNotifySink_Event {
    }
}
