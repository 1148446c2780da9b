namespace Agilent.MSAcquisition.SampleInfoRW
{
    /// <summary>
    /// Writes the sample information (sample_info.xml) into a data file (.d) folder.
    /// </summary>
    public interface ITallalorSampleInfoWriter
    {
        void SaveSampleInfo(string DataFilePath, string ProcessingMode, ref string[] ArrSystemNames, ref string[] ArrDisplayNames,
            ref string[] ArrDataValues, ref int[] ArrDataType, ref string[] ArrUnits);
    }
}
