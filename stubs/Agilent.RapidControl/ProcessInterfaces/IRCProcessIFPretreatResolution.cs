// Stand-in for the device-control framework's pretreatment resolution interface of a module driver (outside code): checks a pretreatment against the module and resolves it.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFPretreatResolution
    {
        EConsistentPretreat IsConsistentPretreat(string pretreatSettings, out string inconsistencies);
        void AutomaticallyResolvePretreat(string pretreatSettings, out string resolvedSettings);
    }
}
