// Stand-in for the worklist type library's (COM) data manager interface: it loads a worklist file and holds its
// samples for the worklist engine that runs it; it holds a worklist's columns (attributes) with their order, visibility
// and width, and the jobs (samples, scripts) of a worklist it creates, with each sample's run state.
namespace AGTPICWORKLISTLib
{
    public interface IAgtPicWklDataManager
    {
        void Initialize();

        SWkl_JobInfo LoadWorklist(string bstrWorklistFile, out SWkl_WorklistExecutionInfo pWorklistExecutionInfo);

        void Shutdown();

        string GetWorklistNameLoaded();

        void SaveWorklistCopyAt(string bstrFile);

        EnumProcessingMode ProcessingMode { get; set; }

        object GetAttributeHeaderArray(object batchId);

        int GetTotalAttributes(object batchId);

        void AddAttribute(object batchId, ref SWkl_AttributeInfo attributeInfo, out string systemName);

        void GetUIAttributeInfo(object batchId, ref System.Array orders, ref System.Array shown, ref System.Array widths);

        void SetUIAttributeInfo(object batchId, ref System.Array orders, ref System.Array shown, ref System.Array widths);

        SWkl_WorklistTable GetWorklistTable();

        SWkl_WorklistExecutionInfo WorklistExecutionInfo { get; set; }

        void CreateWorklist(string templateFile);

        void LoadWorklistTemplate(string templateFile, ref SWkl_WorklistExecutionInfo worklistExecutionInfo);

        SWkl_SampleInfo GetSampleInfoDefaultValue();

        void CloseWorklist();

        void SaveWorklist(string worklistFile);

        int GetTotalSystemDefinedAttributes();

        int AddSample(int batchId, ref SWkl_SampleInfo sampleInfo);

        int AddScript(int batchId, ref SWkl_ScriptInfo scriptInfo);

        void GetAllBatchIDs(out System.Array batchIds);

        int GetJobCount(int batchId);

        SWkl_JobData get_Job(int batchId, int jobId);

        bool get_JobRunStatus(int batchId, int jobId);

        void set_JobRunStatus(int batchId, int jobId, bool toRun);

        void set_Job(int batchId, int jobId, ref SWkl_JobData jobData);

        void ClearWorklistTable();

        SWkl_SampleInfo get_Sample(int batchId, int jobId);

        SWkl_ScriptInfo get_Script(int batchId, int jobId);

        void set_AcqTimeForSample(int batchId, int jobId, object acqTime);

        object get_AcqTimeForSample(int batchId, int jobId);

        void set_SampleRunCompleted(int batchId, int jobId, bool completed);

        bool get_SampleRunCompleted(int batchId, int jobId);

        void set_SampleRunInLockedMode(int batchId, int jobId, bool locked);

        bool get_SampleRunInLockedMode(int batchId, int jobId);

        void GetLastWorklistSampleData(out System.Array fieldID, out System.Array fieldName, out System.Array dataCategory, out System.Array fieldValue);
    }
}
