// Stand-in for the LC driver framework's XML data class SpectrumProperties (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class SpectrumProperties : SignalProperties
    {
        public UnitEnum XAxisUnit;
        public double XAxisMultiplier;
        public bool X2AxisUnitSpecified;
        public UnitEnum X2AxisUnit;
        public bool X2AxisMultiplierSpecified;
        public double X2AxisMultiplier;
        public bool SpectrumTypeSpecified;
        public SpectrumTypeEnum SpectrumType;
    }
}
