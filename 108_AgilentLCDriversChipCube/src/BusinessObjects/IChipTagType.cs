/*
 * Models the data read from a chip tag as a status part. It holds identity strings (chip id,
 * serial number, revision), an integer application key, and counts of tips, trapping columns and
 * analytical columns. It also holds a maximum pressure with unit, format and input mask strings, a
 * free comment, an injection count, and the first and last load times. Every member has a setter
 * except the three companion strings for the maximum pressure.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IChipTagType interface
    // </summary>
    public interface IChipTagType : Agilent.DriverBase.DriverBaseBO.IStatusPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        string ChipId
        {
            get;
        set;
        }

        string SerialNumber
        {
            get;
        set;
        }

        string Revision
        {
            get;
        set;
        }

        int ApplicationKey
        {
            get;
        set;
        }

        int NumberOfTips
        {
            get;
        set;
        }

        int NumberOfTrappingColumns
        {
            get;
        set;
        }

        int NumberOfAnalyticalColumns
        {
            get;
        set;
        }

        double MaximumPressure
        {
            get;
        set;
        }

        string MaximumPressure_Unit
        {
            get;
        }

        string MaximumPressure_FormatString
        {
            get;
        }

        string MaximumPressure_InputMask
        {
            get;
        }

        string Comment
        {
            get;
        set;
        }

        int NumberOfInjections
        {
            get;
        set;
        }

        /// <summary>
        /// This is a plain System.DateTime with no time zone member beside it, so its Kind property
        /// is the only zone hint it carries.
        /// </summary>
        DateTime TimeOfFirstLoad
        {
            get;
        set;
        }

        DateTime TimeOfLastLoad
        {
            get;
        set;
        }
    }
}
