/*
 * Defines a command-part business object that pairs a moving mode with an integer value, both
 * readable and writable. Units, property-change notification and per-property error reporting come
 * from the inherited driver-base and System.ComponentModel interfaces.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IAdjustChipDirection interface
    // </summary>
    public interface IAdjustChipDirection : Agilent.DriverBase.DriverBaseBO.ICommandPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        MovingModeEnum MovingMode
        {
            get;
        set;
        }

        int Value
        {
            get;
        set;
        }
    }
}
