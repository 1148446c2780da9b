// Stand-in for the LC base business objects' capabilities root (outside code): the LC XML root of the device capabilities.
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.LCBaseBO
{
    public abstract class LCCapabilitiesBaseType : CapabilitiesBaseType
    {
        protected LCCapabilitiesBaseType(IBOService service)
            : base(service)
        {
            EMFEvents = new List<int>();
        }

        public List<int> EMFEvents { get; private set; }

        protected override object CreateSerializerObject()
        {
            return new Serializer.LCCapabilitiesBaseType();
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var ser = (Serializer.LCCapabilitiesBaseType)serObj;
            EMFEvents = ser.EMFEvents ?? new List<int>();
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((Serializer.LCCapabilitiesBaseType)serObj).EMFEvents = EMFEvents;
        }
    }
}
