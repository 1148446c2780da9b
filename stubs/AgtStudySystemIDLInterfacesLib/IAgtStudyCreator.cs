// Stand-in for the study system's COM type library (outside code): the contract a study creator offers the study submitter.
namespace AgtStudySystemIDLInterfacesLib
{
    public interface IAgtStudyCreator
    {
        void Initialize(string bstrStudyCreatorID, string bstrStudyCreatorName, string bstrStudyCreatorFolderPath);

        StudyCreatorDlgResult Start(string bstrInputParameterString, ref string bstrStudyPath);
    }
}
