/*
 * Reports chip cube module status on top of the LC status contract. The chip tag is a read-only
 * part with a Specified flag. Chip id, load state, inner and outer valve positions, trapping
 * progress, and the timing and volume readings are settable. Each valve position integer has a
 * read-only name beside it. The chip position duration, the total operation time and the actual
 * trap volume each carry unit, format string and input mask strings. The tip position offset is a
 * read-only part.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // Status Information provided by ChipCube modules
    // </summary>
    public interface IChipCubeStatus : Agilent.LCDrivers.LCBaseBO.ILCStatus, Agilent.DriverBase.DriverBaseBO.IStatus, Agilent.DriverBase.DriverBaseBO.IStatusPart, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        IChipTagType ChipTag
        {
            get;
        }

        bool ChipTagSpecified
        {
            get;
        }

        /// <summary>
        /// This can be set separately from ChipTag, which also exposes a ChipId of its own.
        /// </summary>
        string ChipId
        {
            get;
        set;
        }

        /// <summary>
        /// The type is StatusChipLoadStateEnum, not ConfigChipStateEnum.
        /// </summary>
        StatusChipLoadStateEnum ChipLoadState
        {
            get;
        set;
        }

        int InnerValvePosition
        {
            get;
        set;
        }

        /// <summary>
        /// This is read-only text shown beside the integer position. The outer valve position has
        /// the same pairing.
        /// </summary>
        string InnerValvePositionName
        {
            get;
        }

        int OuterValvePosition
        {
            get;
        set;
        }

        string OuterValvePositionName
        {
            get;
        }

        double ChipPositionDuration
        {
            get;
        set;
        }

        string ChipPositionDuration_Unit
        {
            get;
        }

        string ChipPositionDuration_FormatString
        {
            get;
        }

        string ChipPositionDuration_InputMask
        {
            get;
        }

        double TotalOperationTimeOfChip
        {
            get;
        set;
        }

        string TotalOperationTimeOfChip_Unit
        {
            get;
        }

        string TotalOperationTimeOfChip_FormatString
        {
            get;
        }

        string TotalOperationTimeOfChip_InputMask
        {
            get;
        }

        bool IsTrappingInProgress
        {
            get;
        set;
        }

        double ActualTrapVolume
        {
            get;
        set;
        }

        string ActualTrapVolume_Unit
        {
            get;
        }

        string ActualTrapVolume_FormatString
        {
            get;
        }

        string ActualTrapVolume_InputMask
        {
            get;
        }

        IChipTipPositionOffset TipPositionOffset
        {
            get;
        }
    }
}
