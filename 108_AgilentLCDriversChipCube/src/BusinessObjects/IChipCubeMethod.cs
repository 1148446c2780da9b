/*
 * Extends the LC method contract, with limits and full defaults, for chip cube runs. It carries
 * settable inner and outer valve positions as integers. Each position has a Specified flag, a
 * display name with its own Specified flag, and a binding list of enumeration values for choosing
 * a position. GetInnerValvePositionName and GetOuterValvePositionName map a position number to a
 * name. The method also holds a settable sample flush volume with unit, format and input mask
 * strings, a gradient delay reduction switch, and read-only chip type and carry-over reduction
 * parts.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The method interface
    // </summary>
    public interface IChipCubeMethod : Agilent.LCDrivers.LCBaseBO.ILCMethod, Agilent.DriverBase.DriverBaseBO.IMethod, Agilent.DriverBase.DriverBaseBO.IMethodPart, Agilent.DriverBase.DriverBaseBO.IConfigDependentBusinessObject, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithUnits, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithFullDefault, Agilent.DriverBase.DriverBaseBO.IBusinessObjectWithLimits, Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The method uses its own chip type information type here, not the
        /// IConfigChipTypeDefinition type that the configuration uses.
        /// </summary>
        IMethodChipTypeInformation ChipType
        {
            get;
        }

        int InnerValvePosition
        {
            get;
        set;
        }

        bool InnerValvePositionSpecified
        {
            get;
        }

        string InnerValvePositionDisplayName
        {
            get;
        }

        bool InnerValvePositionDisplayNameSpecified
        {
            get;
        }

        double SampleFlushVolume
        {
            get;
        set;
        }

        string SampleFlushVolume_Unit
        {
            get;
        }

        string SampleFlushVolume_FormatString
        {
            get;
        }

        string SampleFlushVolume_InputMask
        {
            get;
        }

        int OuterValvePosition
        {
            get;
        set;
        }

        bool OuterValvePositionSpecified
        {
            get;
        }

        string OuterValvePositionDisplayName
        {
            get;
        }

        bool OuterValvePositionDisplayNameSpecified
        {
            get;
        }

        /// <summary>
        /// The type is BindingList&lt;EnumerationValue&gt;, which raises ListChanged events. Bound
        /// selectors can therefore follow changes to the list, unlike the read-only binding lists
        /// used in the chip type definitions.
        /// </summary>
        BindingList<EnumerationValue> OuterValvePositionValueStringList
        {
            get;
        }

        BindingList<EnumerationValue> InnerValvePositionValueStringList
        {
            get;
        }

        string GetInnerValvePositionName(int position);

        string GetOuterValvePositionName(int position);

        bool UseGradientDelayReduction
        {
            get;
        set;
        }

        IMethodCarryOverReduction CarryOverReduction
        {
            get;
        }
    }
}
