using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    /// <summary>
    /// A worklist column whose row values are turned into device key-values through
    /// KeyIdentification.
    /// </summary>
    [Guid("8536AE34-CF7E-4628-A813-E23039F7FDF4")]
    [ComVisible(true)]
    public interface IDeviceColumn : IWorklistColumn
    {
        /// <summary>
        /// Device id of the device that each row of this column is assoicated with.
        /// </summary>
        string DeviceId { get; }
        /// <summary>
        /// The KeyIdentification that is used to build a KeyValue of the value in each row of this column.
        /// </summary>
        IRCKeyIdentification KeyIdentification { get; }

        /// <summary>
        /// Each list instance needs to initialize a separate IDeviceColumn instance
        /// for representing this column for that instance of list.
        /// 
        /// System will query the IDeviceColumn to create intial value of the column, if the
        /// table view in DA is in Column view mode.
        /// </summary>
        bool TryCreateValue(string stringValue, out IRCKeyValue value, out string errorMessage);
    }

    [Guid("81AA2E38-0E6C-4a90-9AF3-AC31E5165557")]
    [ComVisible(true)]
    public interface IDeviceColumnManager
    {
        void Initialize();
        bool IsConfiguredColumn(string attributeSystemName);
        /// <summary>
        /// The returned int is a count, judging by the name. This code does not show what it
        /// counts.
        /// </summary>
        int AddConfiguredColumns(AGTPICWORKLISTLib.IAgtPicWklDataManager wdm);
        /// <summary>
        /// This follows the same pattern as IColumnValueValidator.Validate: return false and put
        /// the text to show the user in errorMessage.
        /// </summary>
        bool ValidateColumnValue(string attributeSystemName, string rowValue, out string errorMessage);
        IWorklistColumn GetColumn(string attributeSystemName);
        IWorklistColumn[] GetColumns();
    }
}
