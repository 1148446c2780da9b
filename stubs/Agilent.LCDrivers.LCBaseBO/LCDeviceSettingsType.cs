// Stand-in for the LC base business objects' device settings base (outside code): the configuration the settings belong to and the automatic turn-on.
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCDeviceSettingsType : BusinessObject, ILCDeviceSettings
    {
        private readonly LCConfigBaseType m_configuration;

        protected LCDeviceSettingsType(LCConfigBaseType configuration)
        {
            m_configuration = configuration;
        }

        public LCConfigBaseType Configuration
        {
            get { return m_configuration; }
        }

        private bool m_automaticTurnOn;

        /// <summary>Whether the module turns on by itself at a set time.</summary>
        public bool AutomaticTurnOn
        {
            get { return m_automaticTurnOn; }
            set { if (m_automaticTurnOn != value) { m_automaticTurnOn = value; OnPropertyChanged("AutomaticTurnOn"); } }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            AutomaticTurnOn = ((LCDeviceSettingsType)src).AutomaticTurnOn;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.DeviceSettingsBaseType)serObj;
            AutomaticTurnOn = ser.AutomaticTurnOn != null && ser.AutomaticTurnOn.TurnOn;
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((Serializer.DeviceSettingsBaseType)serObj).AutomaticTurnOn = new Serializer.AutomaticTurnOnType { TurnOn = AutomaticTurnOn };
        }
    }
}
