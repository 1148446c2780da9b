// Stand-in for the LC driver framework's XML data class UnitDefinitionType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class UnitDefinitionType
    {
        public string Type;
        public string PropertyName;
        public UnitDescriptionType BaseUnit;
        public System.Collections.Generic.List<UnitDescriptionType> ConversionUnits;
    }
}
