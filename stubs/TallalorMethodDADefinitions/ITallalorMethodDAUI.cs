// Stand-in for the acquisition framework's data-analysis method contracts (outside code): the editor tab that a DA module shows in the method pane.
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions
{
    /// <summary>
    /// A data-analysis module's part of the acquisition method editor: the method pane (through the
    /// DA method UI that hosts one tab per module) hands each editing step to it.
    /// </summary>
    public interface ITallalorMethodDAUI
    {
        void Activate(bool bActivate);
        bool ApplyDirty { get; set; }
        int GetCurrentHelpTopicId();
        string GetMethodInfo();
        void Init();
        bool IsDirty();
        void Reset();
        void LoadMethodInfo(string methodPath);
        void NewMethodInfo();
        void NotifyRunState(bool runState);
        bool SaveDirty { get; set; }
        void SaveMethodInfo(string methodPath);
        void SetMethodInfo(string methodInfo);
        void Shutdown();
        bool IsConsistent();
        void ShowInConsistentField();
    }
}
