/*
 * Describes an analytical column by adding a settable length and diameter to the shared column
 * data contract. Each of the two numbers comes with four read-only strings: the value with its
 * unit for display, a format string, an input mask and the unit itself. A bound editor can use
 * these to show and check the value.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IAnalyticalColumnType interface
    // </summary>
    public interface IAnalyticalColumnType : IColumnDataType, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        double Length
        {
            get;
        set;
        }

        string LengthWithUnit
        {
            get;
        }

        string Length_FormatString
        {
            get;
        }

        string Length_InputMask
        {
            get;
        }

        string Length_Unit
        {
            get;
        }

        /// <summary>
        /// Diameter follows the same pattern of four companion strings as Length.
        /// </summary>
        double Diameter
        {
            get;
        set;
        }

        string DiameterWithUnit
        {
            get;
        }

        string Diameter_FormatString
        {
            get;
        }

        string Diameter_InputMask
        {
            get;
        }

        string Diameter_Unit
        {
            get;
        }
    }
}
