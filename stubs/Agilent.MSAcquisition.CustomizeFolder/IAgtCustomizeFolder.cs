// Stand-in for the suite's folder-customizing library (outside code): the contract its callers use to give a folder an icon.
namespace Agilent.MSAcquisition.CustomizeFolder
{
    public interface IAgtCustomizeFolder
    {
        void SetMassHunterDataFolderIcon(string folderPath);
        void SetFolderIcon(string folderPath, string iconFile, int iconIndex);
    }
}
