// Stand-in for the lab device toolkit's LC module event (outside code): an event code and its parameter from one module.
namespace LabDeviceToolkit.IO
{
    public class LCEventData
    {
        public LCEventData(string moduleSerial, int codeNumber, string param)
        {
            ModuleSerial = moduleSerial;
            CodeNumber = codeNumber;
            Param = param;
        }

        public string ModuleSerial { get; private set; }
        public int CodeNumber { get; private set; }
        public string Param { get; private set; }
    }
}
