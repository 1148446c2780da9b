/*
 * Exposes a config part that holds a cycle time and an overhead as read-only doubles. Unit and
 * default support come from the inherited interfaces.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The ICarryOverReductionTimeType interface
    // </summary>
    public interface ICarryOverReductionTimeType : Agilent.DriverBase.DriverBaseBO.IConfigPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// This is read-only here. The chip cube configuration interface offers
        /// SetCarryOverReductionTime, which takes the cycle time and the overhead together as one
        /// pair.
        /// </summary>
        double CycleTime
        {
            get;
        }

        double Overhead
        {
            get;
        }
    }
}
