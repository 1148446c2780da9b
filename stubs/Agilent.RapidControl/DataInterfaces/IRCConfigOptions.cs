// Stand-in for the device-control framework's configuration options of a module (outside code): callers hand it on, the method loader reads the module's storage name.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCConfigOptions
    {
        /// <summary>The name under which the module's settings are stored.</summary>
        string UniqueStorageName { get; }
    }
}
