namespace CalveRa {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The coclass interface of TallalorQqQSPIMOClass, which the type library's import holds and the part's files lack:
    /// its default interface together with its default event interface. The default interface comes from another type
    /// library (stand-in, no IID), so this is declared without an IID.
    /// </summary>
    [CoClass(typeof(TallalorQqQSPIMOClass))]
    public interface TallalorQqQSPIMO : HpChemIfc.IChemDataAccess, IChemNotifySink_Event {
    }
}
