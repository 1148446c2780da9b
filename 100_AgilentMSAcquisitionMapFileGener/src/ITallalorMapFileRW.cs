namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// A map file reader and writer in one: what TallalorMapFileRW implements and the form uses.
    /// </summary>
    public interface ITallalorMapFileRW : ITallalorMapFileReader, ITallalorMapFileWriter
    {
    }
}
