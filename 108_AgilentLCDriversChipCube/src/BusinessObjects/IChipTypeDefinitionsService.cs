/*
 * Exposes the chip type definitions as the concrete ChipTypeDefinitions class rather than through
 * its interface. It has Reload, a boolean Save, and Deserialize, which takes a file names string.
 * ImportXml and Import each take a current set together with new types. ExportXml writes the
 * chosen chips to a named file, and ChipTypesChanged is a plain EventHandler event.
 */
namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using Agilent.DriverBase.DriverLibrary;


    // <summary>
    // Service which offers access to Chip Type definitions
    // </summary>
    public interface IChipTypeDefinitionsService
    {
        void Reload();

        ChipTypeDefinitions ChipTypes
        {
            get;
        }

        bool Save();

        ChipTypeDefinitions Deserialize(string newChipTypesFileNames);

        ChipTypeDefinitions ImportXml(ChipTypeDefinitions chipTypesCurrent, string newChipTypeXml);

        void Import(ChipTypeDefinitions chipTypesCurrent, IEnumerable<ChipTypeDefinitionType> newChipTypes);

        void ExportXml(IEnumerable<IChipTypeDefinition> chips, string xmlChipFile);

        event EventHandler ChipTypesChanged;
    }
}
