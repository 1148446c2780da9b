/*
 * Turns serialized chip cube command objects into their command business objects, and supplies the
 * XML serializer and schema resources that the base command class works with. CreateCommand tests
 * the incoming serializer object against four chip cube command types in turn and passes anything
 * else on to the base implementation.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;

using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Business object for Commands
    /// </summary>
    public class ChipCubeCommandBO : LCCommandBaseBO<ChipCubeConfig>
    {
        public ChipCubeCommandBO(ChipCubeConfig config)
            : base(config)
        {
        }

        protected override XmlSerializer CreateXMLSerializer()
        {
            return GeneratedSerializers.ChipCubeCommandSerializer.Create();
        }

        #region IXmlSchemaString implementation

        /// <summary>
        /// Returns the shared resource hierarchy as it is, without appending this assembly's schema
        /// resource manager as the configuration business object does.
        /// </summary>
        protected override List<ResourceManager> GetXmlSchemaResources()
        {
            return ResourceHierarchy.GetXmlSchemaResources();
        }

        protected override string GetXmlSchemaString()
        {
            // The command schema text comes from the embedded schema resources of this assembly.
            return CurrentXmlSchemaResources.CHIPCUBECOMMANDS_XSD;
        }
        #endregion

        /// <summary>
        /// The first matching type wins, and every check creates a fresh, empty command for the
        /// given configuration. Note that the serializer type ChangeChipStateType maps to the
        /// business type ChangeChipLoadStateType, which wraps that serializer object. An object
        /// that matches none of the four types goes to the base factory.
        /// </summary>
        protected override CommandBaseType CreateCommand(Object serCommand, ChipCubeConfig configuration)
        {
            if (serCommand is ChipCubeCommand_ChangeChipStateType)
            {
                return new ChipCubeCommand_ChangeChipLoadStateType(configuration);
            }
            if (serCommand is Serializer.ChipCubeCommand_AdjustChipTipType)
            {
                return new ChipCubeCommand_AdjustChipTipType(configuration);
            }
            if (serCommand is Serializer.ChipCubeCommand_EditChipCommentType)
            {
                return new ChipCubeCommand_EditChipCommentType(configuration);
            }
            if (serCommand is Serializer.ChipCubeCommand_ResetChipCube)
            {
                return new ChipCubeCommand_ResetChipCube(configuration);
            }
            return base.CreateCommand(serCommand, configuration);
        }
    }
}
