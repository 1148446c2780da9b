// Stand-in for the RC driver framework's soft configuration UI base (outside code): the options a user sets while the module runs; creates the
// driver's bindings once the configuration is set; no host answers its requests (080 hands it none): the module answers its device state as a
// connected, idle one.
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LabDeviceToolkit.IO.AgilentLC;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class SoftConfigUIBase : ConfigUIBase
    {
        protected SoftConfigUIBase(string moduleType)
            : base(moduleType)
        {
        }

        protected void Initialize(HelpProvider helpProvider, string helpFile, string topic)
        {
            InitHelp(helpProvider, helpFile, topic);
        }

        internal override void OnConfigSet()
        {
            OnCreateBindings();
        }

        protected virtual void OnCreateBindings()
        {
        }

        protected void DoRequestResponse(IRequest request)
        {
            if (request is CommonRequest_GetDeviceState)
                OnReceivedResponse(new CommonResponse_ReturnDeviceState(request, new DeviceState(DeviceConnectionStates.Connected, DeviceRunStates.Ready)));
        }

        protected virtual void OnReceivedResponse(IResponse response)
        {
        }
    }
}
