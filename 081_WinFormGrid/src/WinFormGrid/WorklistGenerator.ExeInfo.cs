using System;
using System.IO;
using AGTPICWORKLISTLib;

namespace WinFormGrid
{
    public partial class WorklistGenerator
    {
        /// <summary>
        /// Points the worklist at the study: its methods folder holds the acquisition methods and the
        /// study folder itself takes the data files.
        /// </summary>
        private void SetWorklistExeInfo(string studyFolder)
        {
            SWkl_WorklistExecutionInfo exeInfo = WkDM.WorklistExecutionInfo;
            exeInfo.m_bstrUserName = Environment.UserName;
            exeInfo.m_bstrAcqMethodPath = Path.Combine(studyFolder, CommonItems.GetInstance().studyMETHODS);
            exeInfo.m_SDataFileDetail.m_bstrDefaultPath = studyFolder;
            WkDM.WorklistExecutionInfo = exeInfo;
        }
    }
}
