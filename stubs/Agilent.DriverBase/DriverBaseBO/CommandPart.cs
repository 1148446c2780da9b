// Stand-in for the LC driver framework's command part base (outside code): knows its root command.
namespace Agilent.DriverBase.DriverBaseBO
{
    public abstract class CommandPart : BusinessObject, ICommandPart, IBusinessObjectWithUnits
    {
        private readonly CommandBaseType m_root;

        protected CommandPart(CommandBaseType root)
        {
            m_root = root;
        }

        public CommandBaseType Root
        {
            get { return m_root; }
        }
    }
}
