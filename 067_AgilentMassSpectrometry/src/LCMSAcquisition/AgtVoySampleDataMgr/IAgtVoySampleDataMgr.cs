using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySampleDataMgr
{
    /// <summary>
    /// The sample data manager as the acquisition and worklist engines drive it: they hand it the sample
    /// information and the worklist, tell it when a job starts and ends, and it keeps the data file's folders,
    /// sample information and checksum.
    /// </summary>
    [ComVisible(true)]
    public interface IAgtVoySampleDataMgr
    {
        void Initialize();

        void StoreInstrumentName(string instrumentName);

        void SetUserName(string userName);

        void SetSampleInfo(string samplInfoXMLString, string runExecInfoXMLString);

        void SetSampleInfoField(string fieldName, string fieldValue);

        void SetWorklistDataManager(AGTPICWORKLISTLib.IAgtPicWklDataManager wdm);

        void JobRunStarted(int wklBatchId, int jobId);

        void JobRunEnded(int wklBatchID, int jobID);

        void ExecutionCompleted(bool success);

        void SetAcquisitionTime(string dataFilePath, DateTime acqTime);

        void SetAcquisitionState(string dataFilePath, int acqState);

        void GetRunModeForDataFile(string dataFilePath, out bool locked);

        void LaunchDataAnalysis(string dataFilePath);

        void SaveInstrConfigInfo(string dataFilePath, Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.IDataFileInfo[] value);
    }
}
