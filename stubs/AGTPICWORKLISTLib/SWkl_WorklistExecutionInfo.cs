// Stand-in for the worklist type library's (COM) execution information of a loaded worklist: the number of samples
// it holds, who runs it and how, its method and data folders, its report output and the script run after each sample's analysis.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_WorklistExecutionInfo
    {
        public int lSampleCount;
        public string m_bstrUserName;
        public string m_bstrMethodExecutionType;
        public string m_bstrAcqMethodPath;
        public string m_bstrDAMethodPath;
        public SWkl_DataFileDetail m_SDataFileDetail;
        public EnumRunType m_enumRunType;
        public int m_lNReadyTimeOut;
        public string m_bstrReportOutputPath;
        public string m_bstrCombinedReportOutputFile;
        public short m_bCombineReportOutput;
        public short m_bCombineOutputbyPlate;
        public short m_bUsePostAnalysisMacro;
        public SWkl_ScriptInfo m_SPostAnalysisMacro;
    }
}
