// Stand-in for the acquisition framework's data-analysis method contracts (outside code): the reader and writer of a DA module's settings in a method folder.
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorMethodDADefinitions
{
    /// <summary>
    /// Reads and writes a data-analysis module's settings (DaMethod\&lt;module&gt; in the method folder)
    /// and opens the method in the module's analysis program.
    /// </summary>
    public interface ITallalorMethodDARW
    {
        void AddMethodInfoField(string name, string value);
        string GetMethodInfo();
        void GetMethodInfoField(string name, out string value);
        void LoadMethodInfo(string methodPath);
        void OpenMethodInAnalysisSoftware(string methodPath);
        void SaveMethodInfo(string methodPath);
        void SetSchemaPath(string SchemaPath);
        void UpdateMethodInfoField(string name, string value);
    }
}
