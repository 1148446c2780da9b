// Stand-in for the suite's checksum library (outside code): the contract its callers use to seal a study, method or data folder.
namespace Agilent.MSAcquisition.HashSignature
{
    public interface IHashComponent
    {
        void GenerateHash(string folderPath, string fileName);
    }
}
