/*
 * Declares the operations on sample information held as an XML string: setting a schema path,
 * filling a cache from a string or a file, adding, reading and updating fields by name, and
 * writing the result back as a string or to a file. Every result comes back through out parameters
 * rather than return values.
 */
namespace Agilent.MSAcquisition.SampleInfoRW
{
    /// <summary>
    /// Edits sample information held as an XML string in memory and saves it.
    /// </summary>
    public interface ITallalorSampleInfoXMLStringMgr
    {
        void SetSchemaPath(string SchemaPath);
        void CacheSampleInfoFromXMLString(string SampleInfoXMLString);
        void LoadSampleInfoXMLStringIntoCache(string FilePath, out string SampleInfoXMLString);
        void ClearSaveXMLString();
        void AddSampleInfoField(string Name, string DisplayName, string Value, string DataType, string Units, string FieldType);
        void GetSampleInfoField(string Name, out string DisplayName, out string Value, out string DataType, out string Units, out string FieldType);
        void UpdateSampleInfoField(string Name, string Value);
        void CreateSampleInfoXMLString(out string SampleInfoXMLString);
        void SaveSampleInfoXMLString(string SampleInfoXMLString, string FilePath);
        void SaveSampleInfoFromCache(string FilePath);
        void GetSampleInfo(out string[] ArrSystemNames, out string[] ArrDisplayNames, out string[] ArrDataValues, out string[] ArrDataType,
            out string[] ArrUnits, out string[] ArrFieldType);
    }
}
