// Stand-in for the LC driver framework's module identity (outside code): serial number and "type:serial" identifier.
namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public class ModuleIdent
    {
        public ModuleIdent(string moduleType, string moduleSerial)
        {
            ModuleType = moduleType;
            ModuleSerial = moduleSerial;
        }

        public string ModuleType { get; private set; }
        public string ModuleSerial { get; private set; }

        public string ModuleUniqueIdentifier
        {
            get { return ModuleType + ":" + ModuleSerial; }
        }
    }
}
