/*
 * Extends the LC diagnostics contract with a run start record and a run stop record. Each record
 * is read-only and has a matching Specified flag. No member has a setter, and NotifyRunStart and
 * NotifyRunStop take no arguments and return nothing. Callers therefore signal run boundaries
 * instead of writing the records.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // LC Diagnostic infos parsed from the device driver.
    // </summary>
    public interface IChipCubeDiag : Agilent.LCDrivers.LCBaseBO.ILCDiag, Agilent.DriverBase.DriverBaseBO.IDiag, Agilent.DriverBase.DriverBaseBO.IDiagPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        IRunStartStop RunStart
        {
            get;
        }

        bool RunStartSpecified
        {
            get;
        }

        IRunStartStop RunStop
        {
            get;
        }

        bool RunStopSpecified
        {
            get;
        }

        void NotifyRunStart();

        void NotifyRunStop();
    }
}
