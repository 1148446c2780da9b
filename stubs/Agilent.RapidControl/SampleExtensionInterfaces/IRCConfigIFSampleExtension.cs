// Stand-in for the device-control framework's sample extension interfaces (outside code): a driver's configuration object lists the per-sample keys (worklist columns) its module takes.
namespace Agilent.RapidControl.SampleExtensionInterfaces
{
    public interface IRCConfigIFSampleExtension
    {
        Agilent.RapidControl.KeyValueIdentificationInterfaces.IRCKeyIdentification[] GetSampleExtensions();
    }
}
