// Stand-in for the LC device toolkit's device state response (outside code): the module's status as it stands.
namespace Agilent.LabDeviceToolkit.IO.AgilentLC
{
    public class CommonResponse_ReturnDeviceState : IResponse
    {
        public CommonResponse_ReturnDeviceState(IRequest request, DeviceState deviceState)
        {
            Request = request;
            DeviceState = deviceState;
        }

        public IRequest Request { get; private set; }

        public DeviceState DeviceState { get; private set; }
    }
}
