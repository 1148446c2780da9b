/*
 * Holds the packing properties that column types share: ParticalSize and PoreSize as settable
 * doubles and PackingMaterial as a settable string. Each double comes with read-only strings for
 * the value with its unit, a format string, an input mask and the unit. IAnalyticalColumnType
 * builds on this contract and adds length and diameter.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IColumnDataType interface
    // </summary>
    public interface IColumnDataType : Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        double ParticalSize
        {
            get;
        set;
        }

        string ParticalSizeWithUnit
        {
            get;
        }

        string ParticalSize_FormatString
        {
            get;
        }

        string ParticalSize_InputMask
        {
            get;
        }

        string ParticalSize_Unit
        {
            get;
        }

        /// <summary>
        /// This is the only member in the contract with no unit or formatting companions.
        /// </summary>
        string PackingMaterial
        {
            get;
        set;
        }

        double PoreSize
        {
            get;
        set;
        }

        string PoreSizeWithUnit
        {
            get;
        }

        string PoreSize_FormatString
        {
            get;
        }

        string PoreSize_InputMask
        {
            get;
        }

        string PoreSize_Unit
        {
            get;
        }
    }
}
