// Stand-in for the LC base business objects' contract ILCStatus (outside code).
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface ILCStatus : IStatus
    {
        DeviceConnectionStates ConnectionState { get; }
        DeviceRunStates RunState { get; }
        bool IsAcquisitionJobExecuting { get; }
    }
}
