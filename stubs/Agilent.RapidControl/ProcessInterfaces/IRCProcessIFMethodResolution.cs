// Stand-in for the device-control framework's method resolution interface of a module driver (outside code): checks a method against the module and resolves it.
namespace Agilent.RapidControl.ProcessInterfaces
{
    public interface IRCProcessIFMethodResolution
    {
        EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies);
        void AutomaticallyResolveMethod(string methodSettings, out string resolvedSettings);
    }
}
