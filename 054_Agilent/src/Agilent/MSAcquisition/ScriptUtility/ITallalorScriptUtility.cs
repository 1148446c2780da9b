/*
 * Declares a COM-visible interface of read and save pairs, each taking a folder path. Sample and
 * run info travel as two-dimensional string arrays by ref, and results travel as a status and
 * message.
 */
using System.Runtime.InteropServices;
namespace Agilent.MSAcquisition.ScriptUtility
{ 
    [ComVisible(true)]
    [Guid("EAAFE855-FCD1-4e8e-A5CD-E3CE2EFECC42")]
    public interface ITallalorScriptUtility
    {
        void ReadSampleInformation(string FolderPath, ref string[,] ArrSampleInfo);
        void SaveSampleInformation(string FolderPath, ref string[,] ArrSampleInfo);
        
        void ReadScriptInformation(string FolderPath, ref string[,] ArrRunInfo);
        void SaveScriptInformation(string FolderPath, ref string[,] ArrRunInfo);

        /// <summary>
        /// Read hands status and message back through ref, while save takes them by value.
        /// </summary>
        void ReadResults(string FolderPath, ref string errStatus, ref string errMessage);
        void SaveResults(string FolderPath, string errStatus, string errMessage);
    }
}
