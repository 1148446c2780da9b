// Stand-in for the lab device toolkit's event data of a module event (outside code).
using System;

namespace LabDeviceToolkit.IO
{
    public class ComponentDataEventArgs : EventArgs
    {
        public ComponentDataEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }
}
