using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    /// <summary>
    /// COM-visible with a fixed Guid. The member order fixes the numeric values (String = 0,
    /// Numeric = 1), so reordering would change what COM clients see.
    /// </summary>
    [Guid("96180E8B-10AA-40cb-807B-1DD60AEB69E4")]
    [ComVisible(true)]
    public enum ColumnDataType
    {
        String,
        Numeric
    }

    /// <summary>
    /// The Guid fixes the COM identity. Changing members means changing the contract for every
    /// extension library that implements it.
    /// </summary>
    [Guid("D0C4888A-C7C4-4ee0-BD5B-763E34937AB9")]
    [ComVisible(true)]
    public interface IWorklistColumn
    {
        /// <summary>
        /// Name of the column is unique throughout the worklist
        /// Do not use spaces or special characters.
        /// Name will be used in the UI, as well as in the correspondent DA method table
        /// </summary>
        string Name { get; } //system name

        string DisplayName { get; }

        ColumnDataType ColumnType { get; }

        /// <summary>
        /// The value is given as a string even when ColumnType is Numeric.
        /// </summary>
        string DefaultDataValue { get; }

        bool MultiInstanceSupported { get; }
        
        /// <summary>
        /// This is the only settable member, so the host can assign it after the column is created.
        /// </summary>
        string SystemName { get; set; }

        /// <summary>
        /// Returns the implementation of IColumnInputControl 
        /// </summary>
        /// <returns>IColumnInputControl implementor</returns>
        IColumnInputControl GetInputControl();

        /// <summary>
        /// Returns the implementation of ColumnValueValidator which contains
        /// all the rules for validation of the column data values entered by 
        /// the end user
        /// </summary>
        /// 
        /// <returns>IColumnValueValidator implementor. This is allowed to return
        /// null if ColumnValueValidator is not required</returns>
        IColumnValueValidator GetValueValidator();

    }

    [Guid("61FDDC6B-4290-488a-A6EA-A37419E65189")]
    [ComVisible(true)]
    public interface IColumnInputControl
    {
        /// <summary>
        /// The value is returned as a string whatever the column's ColumnType is.
        /// </summary>
        string GetValue();
    }
}
