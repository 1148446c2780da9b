// Stand-in for the LC base business objects' contract of a status business object (outside code): its status and its XML.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface IGenericLCStatusBO : IGenericStatusBO
    {
        new ILCStatus Status { get; }
        string Serialize();
        void Deserialize(string xml);
    }
}
