// Stand-in for the LC driver framework's direct command base (outside code): the configuration the command is for.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class CommandBaseType : BusinessObject, ICommand
    {
        private readonly ConfigBaseType m_configuration;

        protected CommandBaseType(ConfigBaseType configuration)
        {
            m_configuration = configuration;
        }

        public ConfigBaseType Configuration
        {
            get { return m_configuration; }
        }
    }
}
