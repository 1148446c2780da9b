using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    /// <summary>
    /// Extension dlls that contain columns to be shown in the worklist should implement this interface.
    /// This interface should be implemented in the same class that is marked with the WorklistColumnProviderAttribute.
    /// </summary>
    [Guid("51DE9A3C-8987-4d72-A90C-24B8B9405CD8")]
    [ComVisible(true)]
    public interface IColumnProvider
    {
        /// <summary>
        /// Interface method used by Instrument application to obtain columns contained in the extension dll.
        /// Your implemetation should return a IWorklistColumn object for each column.
        /// </summary>
        IWorklistColumn[] GetColumns(string settings);
    }
}
