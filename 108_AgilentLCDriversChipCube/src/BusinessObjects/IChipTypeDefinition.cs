/*
 * Describes one chip type by its id and name, with an integer type-of-use code and its analytical
 * and enrichment columns. Inner and outer valve positions are read-only binding lists, each with a
 * Specified flag. GetInnerValvePositionName and GetOuterValvePositionName take a position number
 * and return its name, and SupportsCarryOverReduction is a read-only flag. No member has a setter.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // Contains the chip specific configuration informations
    // </summary>
    public interface IChipTypeDefinition : Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        string ChipId
        {
            get;
        }

        string ChipName
        {
            get;
        }

        int TypeOfUse
        {
            get;
        }

        IAnalyticalColumnType AnalyticalColumn
        {
            get;
        }

        IEnrichmentColumnType EnrichmentColumn
        {
            get;
        }

        IReadOnlyBindingList<IValvePositionType> InnerValvePositions
        {
            get;
        }

        IReadOnlyBindingList<IValvePositionType> OuterValvePositions
        {
            get;
        }

        bool InnerValvePositionsSpecified
        {
            get;
        }

        bool OuterValvePositionsSpecified
        {
            get;
        }

        string GetInnerValvePositionName(int position);

        string GetOuterValvePositionName(int position);

        bool SupportsCarryOverReduction
        {
            get;
        }
    }
}
