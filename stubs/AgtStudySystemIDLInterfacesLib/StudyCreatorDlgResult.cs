// Stand-in for the study system's COM type library (outside code): how a study creator's dialog ended.
namespace AgtStudySystemIDLInterfacesLib
{
    public enum StudyCreatorDlgResult
    {
        StudyCreatorDlgResult_OK,
        StudyCreatorDlgResult_Cancel
    }
}
