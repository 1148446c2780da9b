// Stand-in for the LC base business objects' command business object (outside code): turns command XML into command objects and back.
using System.IO;
using System.Text;
using System.Xml;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCCommandBaseBO<TConfig> : DriverBaseBO<CommandBaseType>, IGenericCommandBO
        where TConfig : LCConfigBaseType
    {
        private readonly TConfig m_config;

        protected LCCommandBaseBO(TConfig config)
        {
            m_config = config;
        }

        public TConfig Config
        {
            get { return m_config; }
        }

        IConfiguration IGenericCommandBO.Configuration
        {
            get { return m_config; }
        }

        /// <summary>The command object for a command's XML data class; null when the driver knows no such command.</summary>
        protected virtual CommandBaseType CreateCommand(object serCommand, TConfig configuration)
        {
            return null;
        }

        /// <summary>Reads one command from its XML text.</summary>
        public CommandBaseType CreateCommand(string xml)
        {
            object serCommand;
            using (var reader = XmlReader.Create(new StringReader(xml)))
                serCommand = Serializer.Deserialize(reader);
            var command = CreateCommand(serCommand, m_config);
            if (command != null)
                command.CopyFromSerializer(serCommand);
            return command;
        }

        public string SerializeCommand(CommandBaseType command)
        {
            return Serialize(command);
        }
    }
}
