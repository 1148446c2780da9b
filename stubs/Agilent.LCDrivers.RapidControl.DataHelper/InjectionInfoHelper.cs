// Stand-in for the LC drivers' injection information handed to the logical instrument for a run (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.DataHelper
{
    public class InjectionInfoHelper : IRCInjectionInfo
    {
        public IRCInjectorType[] Injectors { get; set; }
    }
}
