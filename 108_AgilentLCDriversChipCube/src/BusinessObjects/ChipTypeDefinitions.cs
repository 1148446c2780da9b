/*
 * Holds the list of known chip type definitions and lets callers look one up by id. It also builds
 * "id - name" entries for combo boxes. Copying to and from another instance or a serializer object
 * works on the whole list, using a factory that makes default ChipTypeDefinitionType elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Agilent.DriverBase.DriverLibrary;
using DataBindingHelper = Agilent.DriverBase.DriverLibrary.DataBindingHelper;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipTypeDefinitions : BusinessObject, IChipTypeDefinitions
    {
        #region IChipDefinitions Members

        IList<DataBindingHelper.EnumerationValue> IChipTypeDefinitions.GetChipTypesEnumList()
        {
            return this.GetChipTypesEnumList();
        }

        /// <summary>
        /// Returns a list of chip type selections that can be used in comboboxes.
        /// </summary>
        public List<DataBindingHelper.EnumerationValue> GetChipTypesEnumList()
        {
            List<DataBindingHelper.EnumerationValue> list = new List<DataBindingHelper.EnumerationValue>();
            foreach (ChipTypeDefinitionType chipType in this.ChipTypeArray)
            {

                list.Add( new DataBindingHelper.EnumerationValue( string.Format( "{0} - {1}", chipType.ChipId, chipType.ChipName ), chipType.ChipId ) );
            }
            return list;
        }

        #endregion
        #region BusinessObject copy

        /// <summary>
        /// Readonly and owned by this object. The public property exposes its mutable inner list,
        /// and the interface exposes the read-only wrapper.
        /// </summary>
        private readonly BindingListWithReadOnlyInterface<ChipTypeDefinitionType, IChipTypeDefinition> m_chipTypeArray = new BindingListWithReadOnlyInterface<ChipTypeDefinitionType, IChipTypeDefinition>();

        public ChipTypeDefinitions()
        {
            RegisterNestedObjectList( m_chipTypeArray );
        }

        public BindingList<ChipTypeDefinitionType> ChipTypeArray
        {
            get { return m_chipTypeArray.InnerList; }
        }

        IReadOnlyBindingList<IChipTypeDefinition> IChipTypeDefinitions.ChipTypeArray
        {
            get { return this.m_chipTypeArray; }
        }

        /// <summary>
        /// Unlike FindChipType, it never returns null; a miss gives the shared Unknown. Unlike
        /// GetCurrentChipType, a null or empty id is not rejected.
        /// </summary>
        public IChipTypeDefinition GetChipType( String chipId )
        {
            IChipTypeDefinition chipType = FindChipType( chipId );
            if (chipType != null)
            {
                return chipType;
            }

            return ChipTypeDefinitionType.Unknown;
        }

        /// <summary>
        /// Returns the first entry whose ChipId equals chipId (ordinal ==), or null. A null chipId
        /// matches an entry whose ChipId is null.
        /// </summary>
        public ChipTypeDefinitionType FindChipType( String chipId )
        {
            foreach (ChipTypeDefinitionType chipType in this.ChipTypeArray)
            {
                if (chipType.ChipId == chipId)
                {
                    return chipType;
                }
            }
            return null;
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ChipTypeDefinitions();
        }

        private static ChipTypeDefinitionType CreateChipTypeDef( Type type, int index )
        {
            return new ChipTypeDefinitionType();
        }

        protected override void OnCopyFrom( IBusinessObject src )
        {
            base.OnCopyFrom( src );
            ListHelper.CopyFrom( this.ChipTypeArray, ((ChipTypeDefinitions) src).ChipTypeArray, CreateChipTypeDef );
        }

        protected override void OnCopyFromSerializer( object serObj )
        {
            base.OnCopyFromSerializer( serObj );
            Serializer.ChipTypeDefinitions source = (Serializer.ChipTypeDefinitions) serObj;
            ListHelper.CopyFromSerializer( this.ChipTypeArray, source.ChipTypeArray, CreateChipTypeDef );
        }

        protected override void OnCopyToSerializer( object serObj )
        {
            base.OnCopyToSerializer( serObj );
            Serializer.ChipTypeDefinitions dest = (Serializer.ChipTypeDefinitions) serObj;
            // Always passes true, whereas the chip type passes its count-based Specified flags.
            dest.ChipTypeArray = ListHelper.CopyToSerializer<ChipTypeDefinitionType, Serializer.ChipTypeDefinitionType>( this.ChipTypeArray, true );
        }
        #endregion
        #region Unit convert

        /// <summary>
        /// Builds a composite format string at run time. For example, value 1.5, unit "bar" and
        /// format "F2" give "1.50 bar" under a culture that uses "." as the decimal separator. The
        /// current culture sets the separator, so results differ between machines.
        /// </summary>
        internal static string GetFormatedDisplayValue( object value, string unit, string format )
        {
            return String.Format( CultureInfo.CurrentCulture, "{0:" + format + "} {1}", value, unit );
        }
        #endregion
    }
}
