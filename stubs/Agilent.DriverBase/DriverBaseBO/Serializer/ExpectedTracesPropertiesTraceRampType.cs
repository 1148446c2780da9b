// Stand-in for the LC driver framework's XML enumeration ExpectedTracesPropertiesTraceRampType (outside code).
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public enum ExpectedTracesPropertiesTraceRampType
    {
        RampUp, StepUp
    }
}
