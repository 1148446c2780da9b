// Stand-in for the LC base business objects' contract of a method business object (outside code): its XML and the expected trace a method makes.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverBaseBO.Serializer;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface IGenericLCMethodBO : IGenericMethodBO
    {
        string Serialize();
        void Deserialize(string xml);
        void GetExpectedTraceData(ExpectedTracesProperties trace, out double[] time, out double[] data);
    }
}
