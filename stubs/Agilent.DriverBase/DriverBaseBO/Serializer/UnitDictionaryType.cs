// Stand-in for the LC driver framework's XML data class UnitDictionaryType (outside code): the fields its generated serializers read and write.
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public class UnitDictionaryType
    {
        public System.Collections.Generic.List<UnitDefinitionType> UnitDefinition;
        public string ModuleType;
    }
}
