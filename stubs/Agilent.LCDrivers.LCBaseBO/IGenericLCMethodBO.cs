// Stand-in for the LC base business objects' contract of a method business object (outside code): its XML, the expected trace a method makes, its check and its report texts.
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverBaseBO.Serializer;

namespace Agilent.LCDrivers.LCBaseBO
{
    public interface IGenericLCMethodBO : IGenericMethodBO
    {
        string Serialize();
        void Deserialize(string xml);
        void GetExpectedTraceData(ExpectedTracesProperties trace, out double[] time, out double[] data);
        System.Collections.Generic.List<BOValidationError> CheckPlausibility(IValidationContext context);
        void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport);
        void GetReportPropertyAttributes(string propertyName, object value, string formatString, out string localizedName, out string localizedValue, out bool bExcludeFromReport);
    }
}
