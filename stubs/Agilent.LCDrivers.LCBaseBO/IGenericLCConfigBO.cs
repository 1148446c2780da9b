// Stand-in for the LC base business objects' contract of a configuration business object (outside code): its configuration and its XML.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface IGenericLCConfigBO : IGenericConfigBO
    {
        new ILCConfiguration Config { get; }
        string Serialize();
        void Deserialize(string xml);
    }
}
