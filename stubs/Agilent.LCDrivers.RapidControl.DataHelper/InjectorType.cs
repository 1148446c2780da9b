// Stand-in for the LC drivers' injector of a run: this run's injection and, overlapped, the next one's (outside code).
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.LCDrivers.RapidControl.DataHelper
{
    public class InjectorType : IRCInjectorType
    {
        public IRCInjectionType Injection { get; set; }

        public IRCInjectionType NextInjection { get; set; }

        public int InjectorTypeID { get; set; }
    }
}
