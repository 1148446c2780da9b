using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	/// <summary>
	/// This class holds method informations about the usable chip on the Chip Cube Pump.
	/// </summary>
    public sealed class MethodChipTypeInformation : MethodPart, IMethodChipTypeInformation
    {
        private string m_chipTypeID;
        private string m_chipName;
        private int m_typeOfUse;

        /// <summary>
        /// Constructor that is used for <see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/>
        /// </summary>
        /// <param name="root"><see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/></param>
        /// <param name="type"><see cref="MethodPart.DataType"/></param>
        public MethodChipTypeInformation(ChipCubeMethod root, MethodPart.DataType type)
            : base(root, type)
        { }

        /// <summary>
        /// Constructor that is used for <see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/>
        /// </summary>
        /// <param name="root"><see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/></param>
        /// <param name="lower"><see cref="MethodChipTypeInformation"/></param>
        /// <param name="upper"><see cref="MethodChipTypeInformation"/></param>
        /// <param name="fullDefault"><see cref="MethodChipTypeInformation"/></param>
        /// <param name="defaultData"><see cref="MethodChipTypeInformation"/></param>
        public MethodChipTypeInformation(ChipCubeMethod root, MethodChipTypeInformation lower,
            MethodChipTypeInformation upper, MethodChipTypeInformation fullDefault, MethodChipTypeInformation defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        { }

        /// <summary>
        /// Let the <see cref="IChipTypeDefinition"/> check also if this <see cref="IMethodChipTypeInformation"/> is consistent.
        /// </summary>
        protected override ResolutionEnum OnIsConsistentWithConfig(IList<BOValidationError> inconsistencies)
        {
            // The base result is the starting point; the checks below can only raise it, never
            // lower it.
            ResolutionEnum inconsResult = base.OnIsConsistentWithConfig(inconsistencies);

            // Assumes the root configuration is a ChipCubeConfig; any other configuration type
            // makes this cast throw.
            ChipCubeConfig config = (ChipCubeConfig)Root.Configuration;
            IChipTypeDefinition chipDefinition = config.ChipType;

            // A type-of-use mismatch makes the method unusable on this chip, so the result becomes
            // NotAdjustable whatever the base check returned. Both mismatches can be reported at
            // once, each as its own error on "ChipId".
            if (TypeOfUse != chipDefinition.TypeOfUse)
            {
                string errmsg = string.Format(ChipCubeMethodResources.String_IncompatibleTypeOfUse, ChipId, chipDefinition.ChipId);
                inconsistencies.Add(new BOValidationError("ChipId", "Property_ChipType_ChipId", (double[])null, errmsg, this, Root));
                inconsResult = ResolutionEnum.NotAdjustable;
            }
            // A chip-ID mismatch alone can be fixed by adopting the installed chip, so it only
            // raises the result to AutoAdjustable; a stronger result already set, such as
            // NotAdjustable from the type-of-use check, is kept.
            if (!(ChipId == chipDefinition.ChipId))
            {
                string errmsg = string.Format(ChipCubeMethodResources.String_ChipIdHasChanged, ChipId, chipDefinition.ChipId);
                inconsistencies.Add(new BOValidationError("ChipId", "Property_ChipType_ChipId", (double[])null, errmsg, this, Root));
                if (inconsResult < ResolutionEnum.AutoAdjustable)
                {
                    inconsResult = ResolutionEnum.AutoAdjustable;
                }
            }

            return inconsResult;
        }

        /// <summary>
        /// Overwrite this <see cref="IChipTypeDefinition"/> with the one that is set at <see cref="IChipCubeConfiguration"/>.
        /// </summary>
        protected override void OnAdaptToConfig()
        {
            base.OnAdaptToConfig();

            IChipCubeConfiguration config = (IChipCubeConfiguration)Root.Configuration;

            // Only the chip ID decides whether to adopt; if the IDs already match, a differing
            // name or type of use stays as it is.
            if (config.ChipType.ChipId == this.ChipId)
            {
                return;
            }

            // Takes ID, name and type of use together from the installed chip, so the next
            // consistency check finds neither mismatch.
            CopyFromChipTypeDefinition(config.ChipType);
        }

        /// <summary>
        /// ChipId from <see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/>.
        /// </summary>
        public string ChipId
        {
            get { return this.m_chipTypeID; }
            set
            {
                // Change notification fires only on a real change, so assigning the same ID again
                // raises no event.
                if (value != this.m_chipTypeID)
                {
                    this.m_chipTypeID = value;
                    OnPropertyChanged("ChipId");
                }
            }
        }

        /// <summary>
        /// Name from <see cref="Agilent.LCDrivers.ChipCube.BusinessObjects.ChipCubeMethod"/>.
        /// </summary>
        public string ChipName
        {
            get { return this.m_chipName; }
            set
            {
                if (value != this.m_chipName)
                {
                    this.m_chipName = value;
                    OnPropertyChanged("ChipName");
                }
            }
        }

        /// <summary>
        /// Used chip type.
        /// </summary>
        [NoLimitCheck(true)]
        [IncludeIntoReport(false)]
        public int TypeOfUse
        {
            get { return this.m_typeOfUse; }
            set
            {
                if (value != this.m_typeOfUse)
                {
                    this.m_typeOfUse = value;
                    OnPropertyChanged("TypeOfUse");
                }
            }
        }

        #region Serialization

        /// <summary>
        /// Create serializer object.
        /// </summary>
        protected override object CreateSerializerObject()
        {
            return new MethodChipTypeInformationType();
        }

        private void CopyFromChipTypeDefinition(IChipTypeDefinition source)
        {
            this.ChipId = source.ChipId;
            this.ChipName = source.ChipName;
            this.TypeOfUse = source.TypeOfUse;
        }

        /// <summary>
        /// Copy all properties from source to this business object.
        /// </summary>
        /// <param name="src">Business Object from which the properties should be copied.</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);            

            // The source must be a MethodChipTypeInformation, otherwise the cast throws; assigning
            // through the properties raises change events for fields that differ.
            MethodChipTypeInformation source = (MethodChipTypeInformation)src;
            ChipId = source.ChipId;
            ChipName = source.ChipName;
            TypeOfUse = source.TypeOfUse;
        }

        /// <summary>
        /// Copy all properties from serializer object into this business object.
        /// </summary>
        /// <param name="serObj">Serializer object which should be copied.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            MethodChipTypeInformationType source = (MethodChipTypeInformationType)serObj;
            // The stored element names the ID ChipTypeID; a method written by OnCopyToSerializer
            // reads back into the same three properties.
            ChipId = BusinessObject.FromSerString(source.ChipTypeID);
            ChipName = BusinessObject.FromSerString(source.ChipName);
            TypeOfUse = BusinessObject.FromSerInt(source.TypeOfUse);
        }

        /// <summary>
        /// Copy all properties into serializer object that shall be serialized.
        /// </summary>
        /// <param name="serObj">Serializer object.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            MethodChipTypeInformationType deser = (MethodChipTypeInformationType)serObj;
            deser.ChipTypeID = BusinessObject.ToSerString(this.ChipId);
            deser.ChipName = BusinessObject.ToSerString(this.ChipName);
            // TypeOfUse is written directly, while the strings go through ToSerString, matching
            // FromSerString and FromSerInt on the read side.
            deser.TypeOfUse = this.TypeOfUse;
        }
        #endregion
    }
}
