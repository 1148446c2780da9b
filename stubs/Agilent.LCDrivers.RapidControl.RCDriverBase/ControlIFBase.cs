// Stand-in for the RC driver framework's control interface of a driver (outside code): keeps the configuration and status business objects,
// connects the module through the driver's module access and sends it direct control commands.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.Common.ModuleAccess;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LabDeviceToolkit.IO.AgilentLC;
using LabDeviceToolkit.IO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class ControlIFBase<TConfigBO, TMethodBO, TStatusBO, TModuleAccess> : DriverIFBase, ICommandService
        where TConfigBO : class, IGenericLCConfigBO
        where TMethodBO : class, IGenericMethodBO
        where TStatusBO : class, IGenericLCStatusBO
        where TModuleAccess : ModuleAccessBase
    {
        protected AgilentLCDevDrv m_LCDevDrv;
        private TConfigBO m_configBO;
        private TStatusBO m_statusBO;

        protected ControlIFBase(string moduleType)
            : base(moduleType)
        {
        }

        public TConfigBO ConfigBO
        {
            get { return m_configBO; }
        }

        public TStatusBO StatusBO
        {
            get { return m_statusBO; }
        }

        public TModuleAccess ModuleAccess { get; private set; }

        protected abstract TModuleAccess CreateModuleAccess();

        protected override void OnAddServices(ServiceProvider provider)
        {
            base.OnAddServices(provider);
            provider.Add(typeof(ICommandService), this);
        }

        /// <summary>The configuration the host hands in: the first makes the business objects, a later one is merged.</summary>
        public void SetConfigSettings(string configSettings)
        {
            var configBO = CreateConfigBO<TConfigBO>(BOService, ServiceProvider, ModuleType);
            configBO.Deserialize(configSettings);
            if (m_configBO == null)
            {
                m_configBO = configBO;
                m_statusBO = (TStatusBO)((IStatusBOService)BOService).Create(m_configBO);
            }
            else
            {
                OnMergeConfigChanges(configBO);
            }
        }

        protected virtual void OnMergeConfigChanges(TConfigBO newConfigBo)
        {
        }

        /// <summary>Opens the module of the configuration's serial number and connects it.</summary>
        public bool Connect()
        {
            m_LCDevDrv = new AgilentLCDevDrv(ModuleType, m_configBO.Config.SerialNumber);
            ModuleAccess = CreateModuleAccess();
            bool connected = ModuleAccess.Connect();
            var status = m_statusBO.Status as LCStatusBaseType;
            if (status != null)
                status.ConnectionState = connected ? DeviceConnectionStates.Connected : DeviceConnectionStates.Disconnected;
            return connected;
        }

        public void Disconnect()
        {
            if (ModuleAccess != null)
                ModuleAccess.Disconnect();
            var status = m_statusBO.Status as LCStatusBaseType;
            if (status != null)
                status.ConnectionState = DeviceConnectionStates.Disconnected;
        }

        public void DoDirectControl(ICommand command)
        {
            ModuleAccess.SendDirectControlCommand(command);
        }

        /// <summary>Answers a UI's request about the module: its device state is the status as it stands.</summary>
        public IResponse DoRequestResponse(IRequest request)
        {
            if (request is CommonRequest_GetDeviceState)
                return new CommonResponse_ReturnDeviceState(request, new DeviceState(m_statusBO.Status.ConnectionState, m_statusBO.Status.RunState));
            throw new System.NotSupportedException(request.GetType().Name);
        }
    }
}
