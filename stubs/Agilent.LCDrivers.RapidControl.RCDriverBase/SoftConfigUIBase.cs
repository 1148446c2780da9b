// Stand-in for the RC driver framework's soft configuration UI base (outside code): the options a user sets while the module runs; creates the
// driver's bindings once the configuration is set and passes its requests to the host; with no host (080 hands it none), the module answers its
// device state as a connected, idle one.
using System;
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

        /// <summary>The host's answer to a request (the control interface's DoRequestResponse); none: the module's own answer.</summary>
        public Func<IRequest, IResponse> RequestResponseHandler { get; set; }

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
            if (RequestResponseHandler != null)
                OnReceivedResponse(RequestResponseHandler(request));
            else if (request is CommonRequest_GetDeviceState)
                OnReceivedResponse(new CommonResponse_ReturnDeviceState(request, new DeviceState(DeviceConnectionStates.Connected, DeviceRunStates.Ready)));
        }

        protected virtual void OnReceivedResponse(IResponse response)
        {
        }
    }
}
