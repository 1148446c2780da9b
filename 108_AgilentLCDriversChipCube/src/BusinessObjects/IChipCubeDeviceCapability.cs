namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;


    // <summary>
    // All ChipCube HWA relevant information
    // </summary>
    public interface IChipCubeDeviceCapability : Agilent.LCDrivers.LCBaseBO.ILCDeviceCapability, Agilent.DriverBase.DriverBaseBO.IDeviceCapability, Agilent.DriverBase.DriverBaseBO.IDeviceCapabilitiesPart, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        // <summary>
        // Device specific command set information containing ChipCube supported commands
        // </summary>
        ISupportedChipCubeCapabilities SupportedChipCubeCapabilities
        {
            // Commands this module supports, used to decide which chip cube features are offered.
            get;
        }
    }
}
