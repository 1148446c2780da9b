/*
 * Defines the chip cube configuration contract on top of the LC configuration base. It exposes the
 * device capability and a settable injection path volume with its unit, format and input mask
 * strings. The chip type and the carry-over reduction time are exposed as read-only parts.
 * Analytical and trapping pump types are offered as read-only binding lists, and the selected pump
 * of each kind is also read-only. AddAnalyticalPump and AddTrappingPump each take a module
 * identifier string, and SetNewChip and SetCarryOverReductionTime replace chip and carry-over data
 * instead of property setters.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IChipCubeConfiguration interface
    // </summary>
    public interface IChipCubeConfiguration : Agilent.LCDrivers.LCBaseBO.ILCConfiguration, Agilent.DriverBase.DriverBaseBO.IConfiguration, Agilent.DriverBase.DriverBaseBO.IConfigPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        IChipCubeDeviceCapability DeviceCapability
        {
            get;
        }

        double InjectionPathVolume
        {
            get;
        set;
        }

        string InjectionPathVolume_Unit
        {
            get;
        }

        string InjectionPathVolume_FormatString
        {
            get;
        }

        string InjectionPathVolume_InputMask
        {
            get;
        }

        IReadOnlyBindingList<Agilent.LCDrivers.LCBaseBO.ILCDeviceType> AvailableAnalyticalPumps
        {
            get;
        }

        IReadOnlyBindingList<Agilent.LCDrivers.LCBaseBO.ILCDeviceType> AvailableTrappingPumps
        {
            get;
        }

        Agilent.LCDrivers.LCBaseBO.ILCDeviceType SelectedAnalyticalPump
        {
            get;
        }

        Agilent.LCDrivers.LCBaseBO.ILCDeviceType SelectedTrappingPump
        {
            get;
        }

        IConfigChipTypeDefinition ChipType
        {
            get;
        }

        ICarryOverReductionTimeType CarryOverReductionTime
        {
            get;
        }

        /// <summary>
        /// Follows the XmlSerializer ...Specified naming pattern and reports whether the
        /// CarryOverReductionTime part is present.
        /// </summary>
        bool CarryOverReductionTimeSpecified
        {
            get;
        }

        void SetCarryOverReductionTime(double cylceTime, double overhead);

        void SetNewChip(string chipId);

        void AddAnalyticalPump(string moduleIdentifier);

        void AddTrappingPump(string moduleIdentifier);
    }
}
