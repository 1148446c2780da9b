/*
 * Holds the chip type definitions as a read-only binding list. GetChipType takes a chip id string
 * and returns one definition. GetChipTypesEnumList returns the types as a list of enumeration
 * values that a selector can bind to.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Agilent.DriverBase.DriverLibrary;
    using Agilent.DriverBase.DriverLibrary.DataBindingHelper;
    using Agilent.DriverBase.DriverLibrary.Utils;


    // <summary>
    // The IChipTypeDefinitions interface
    // </summary>
    public interface IChipTypeDefinitions : Agilent.DriverBase.DriverBaseBO.IBusinessObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        IReadOnlyBindingList<IChipTypeDefinition> ChipTypeArray
        {
            get;
        }

        IList<EnumerationValue> GetChipTypesEnumList();

        IChipTypeDefinition GetChipType(string chipId);
    }
}
