/*
 * Declares a COM-visible contract for reading custom column data into arrays passed by reference
 * and for running data-analysis operations on a data file.
 */
using Agilent.MSAcquisition.Compliance;
using System.Runtime.InteropServices;

namespace Agilent.MSAcquisition.DAAutomation
{
    /// <summary>
    /// This fixed GUID is the identity COM clients bind to, so changing it breaks them.
    /// </summary>
    [Guid("A2CF3DC9-09AE-4ef0-86D2-6D1EA6A4C6E3")]
    [ComVisible(true)]
    public interface IIxbeLorInfo
    {
        void GetInstalledCustomColumns(string CustomColumnPath, ref string[,,] ArrCustomColumns);

        void GetColumnInputsForDA(string MethodPath, ref string[] ArrColumnInputs);

        void GetCustomColumnInfo(string ColumnName, ref string[,] ArrColumnInfo);

        void DoDAOperations(string DataFilePath);

        void DoDAOperationsEx(string DataFilePath, ITallalorCompliance pCompliance, ITallalorSecurity pSecurity);

        void DoAutomationOperations(string SampleInfo, ITallalorCompliance complianceobj, ITallalorSecurity securityobj);
    }
}
