// Stand-in for the LC driver framework's complex instruction (outside code): a driver's own translation
// of firmware replies into an object (F2M) and of the object into instructions (M2F).
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Agilent.LCDrivers.FWInstructionBuilder
{
    public abstract class ComplexInstructionsBase<T>
    {
        protected abstract void ProcessF2M(T methodObj, NameValueCollection fwCmds);

        protected abstract void ProcessM2F(T methodObj, List<string> fwCmds);

        internal void FirmwareToMethod(T methodObj, NameValueCollection fwCmds)
        {
            ProcessF2M(methodObj, fwCmds);
        }

        internal void MethodToFirmware(T methodObj, List<string> fwCmds)
        {
            ProcessM2F(methodObj, fwCmds);
        }
    }
}
