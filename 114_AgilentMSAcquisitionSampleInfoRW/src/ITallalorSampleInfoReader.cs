namespace Agilent.MSAcquisition.SampleInfoRW
{
    /// <summary>
    /// Reads the sample information of a data file (.d) folder.
    /// </summary>
    public interface ITallalorSampleInfoReader
    {
        void SetSchemaPath(string SchemaPath);

        void GetSampleInfo(string DataFilePath, string ProcessingMode, out string[] ArrSystemNames, out string[] ArrDisplayNames,
            out string[] ArrDataValues, out int[] ArrDataType, out string[] ArrUnits);
    }
}
