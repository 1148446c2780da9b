/*
 * Models one chip type as a change-notifying business object: an id, a name, a use code, a
 * carry-over-reduction flag, analytical and enrichment column objects, and two lists of valve
 * positions. A static lookup searches a chip-definition collection by id and falls back to a
 * shared Unknown instance. Changes to either valve list recompute a matching "Specified" flag, and
 * that flag is passed along when the list is written to the serializer. Copying goes three ways:
 * from another business object, from a serializer object, and to a serializer object.
 */
using System;
using System.ComponentModel;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipTypeDefinitionType : BusinessObject, IChipTypeDefinition
    {
        /// <summary>
        /// Declared before Unknown so that it is already set when Unknown is built; static fields
        /// initialise in textual order, so with the order swapped Unknown would get a null id.
        /// </summary>
        public static readonly String UnknownId = "unknownId";
        /// <summary>
        /// Shared fallback returned by both lookups when no definition matches; every caller gets
        /// the same instance.
        /// </summary>
        public static readonly ChipTypeDefinitionType Unknown = new ChipTypeDefinitionType( UnknownId );

        // for Unknown
        private ChipTypeDefinitionType( String chipId )
        {
            m_chipTypeID = chipId;
        }

        /// <summary>
        /// Returns the ChipType for the given ChipId. For id not found the result is ChipTypeDefinition.Unknown; for chipId null or empty an exception is thrown
        /// </summary>
        /// <returns></returns>
        public static IChipTypeDefinition GetCurrentChipType( IChipTypeDefinitions chipTypeDefinitions, string chipId )
        {
            if (String.IsNullOrEmpty( chipId ))
            {
                throw new InvalidOperationException( "configured ChipId is null or empty. This is not allowed" );
            }

            foreach (ChipTypeDefinitionType chipTypeDef in chipTypeDefinitions.ChipTypeArray)
            {
                if (chipTypeDef.ChipId == chipId)
                {
                    return chipTypeDef;
                }
            }

            return Unknown;
        }

        /// <summary>
        /// Hooks both valve lists so the Specified flags follow every add, remove or reset. Code
        /// that builds lists some other way has to keep the flags right by hand.
        /// </summary>
        public ChipTypeDefinitionType()
        {
            m_innerValvePositions.ListChanged += innerValvePositions_ListChanged;
            m_outerValvePositions.ListChanged += m_outerValvePositions_ListChanged;
        }
        void m_outerValvePositions_ListChanged( object sender, ListChangedEventArgs e )
        {
            this.UpdateOuterValvePositionsSpecified();
        }

        void innerValvePositions_ListChanged( object sender, ListChangedEventArgs e )
        {
            this.UpdateInnerValvePositionsSpecified();
        }

        /// <summary>
        /// Scans for the first entry whose Position equals the argument and throws when none
        /// matches. It never returns null, so callers must catch or first check that the position
        /// exists.
        /// </summary>
        public string GetInnerValvePositionName( int position )
        {
            foreach (ValvePositionType valvePositionType in this.InnerValvePositions)
            {
                if (valvePositionType.Position == position)
                {
                    return valvePositionType.Name;
                }
            }
            throw new ArgumentOutOfRangeException( string.Format( "Inner Valve Position {0} not found", position ) );
        }

        public string GetOuterValvePositionName( int position )
        {
            foreach (ValvePositionType valvePositionType in this.OuterValvePositions)
            {
                if (valvePositionType.Position == position)
                {
                    return valvePositionType.Name;
                }
            }

            throw new ArgumentOutOfRangeException( string.Format( "Outer Valve Position {0} not found", position ) );
        }

        #region IChipTypeDefinition Members

        public string ChipId
        {
            get
            {
                return this.m_chipTypeID;
            }

            set
            {
                // Raises the change only when the value actually differs, so assigning the same id
                // again notifies nothing. The other setters follow the same rule.
                if (value != this.m_chipTypeID)
                {
                    this.m_chipTypeID = value;
                    OnPropertyChanged("ChipId");
                }
                
            }
        }

        public string ChipName
        {
            get
            {
                return this.m_chipName;
            }

            set
            {
                if (value != this.m_chipName)
                {
                    this.m_chipName = value;
                    OnPropertyChanged("ChipName");
                }
            }
        }

        public int TypeOfUse
        {
            get
            {
                return this.m_typeOfUse;
            }

            set
            {
                if (value != this.m_typeOfUse)
                {
                    this.m_typeOfUse = value;
                    OnPropertyChanged("TypeOfUse");
                }
            }
        }

        /// <summary>
        /// The interface view hands out the same object as the public property, typed by its
        /// interface.
        /// </summary>
        IAnalyticalColumnType IChipTypeDefinition.AnalyticalColumn
        {
            get { return this.AnalyticalColumn; }
        }

        public AnalyticalColumnType AnalyticalColumn
        {
            get { return this.m_analyticalColumn;  }
        }

        IEnrichmentColumnType IChipTypeDefinition.EnrichmentColumn
        {
            get { return this.EnrichmentColumn; }
        }

        public EnrichmentColumnType EnrichmentColumn
        {
            get { return this.m_enrichmentColumn; }
        }

        private void UpdateInnerValvePositionsSpecified()
        {
            // Derived from the list size. Adding the first item flips false to true and raises one
            // notification; adding a second raises none, because the setter ignores unchanged
            // values.
            InnerValvePositionsSpecified = m_innerValvePositions.Count != 0;
        }

        public bool InnerValvePositionsSpecified
        {
            get { return this.m_innerValvePositionsSpecified; }
            // Private because the value must only come from the list count through the Update
            // methods.
            private set
            {
                if (value != this.m_innerValvePositionsSpecified)
                {
                    this.m_innerValvePositionsSpecified = value;
                    OnPropertyChanged("InnerValvePositionsSpecified");
                }
            }
        }

        private void UpdateOuterValvePositionsSpecified()
        {
            OuterValvePositionsSpecified = m_outerValvePositions.Count != 0;
        }

        public bool OuterValvePositionsSpecified
        {
            get { return this.m_outerValvePositionsSpecified; }
            private set
            {
                if (value != this.m_outerValvePositionsSpecified)
                {
                    this.m_outerValvePositionsSpecified = value;
                    OnPropertyChanged("OuterValvePositionsSpecified");
                }
            }
        }

        /// <summary>
        /// Returns the inner BindingList, which callers may change. The explicit interface member
        /// below hands out the read-only wrapper instead.
        /// </summary>
        public BindingList<ValvePositionType> InnerValvePositions
        {
            get { return this.m_innerValvePositions.InnerList; }
        }

        IReadOnlyBindingList<IValvePositionType> IChipTypeDefinition.InnerValvePositions
        {
            get { return this.m_innerValvePositions; }
        }


        public BindingList<ValvePositionType> OuterValvePositions
        {
            get { return this.m_outerValvePositions.InnerList; }
        }

        IReadOnlyBindingList<IValvePositionType> IChipTypeDefinition.OuterValvePositions
        {
            get { return this.m_outerValvePositions; }
        }

        public bool SupportsCarryOverReduction
        {
            get { return this.m_supportsCarryOverReduction; }
            set
            {
                if (this.m_supportsCarryOverReduction != value)
                {
                    this.m_supportsCarryOverReduction = value;
                    OnPropertyChanged( "SupportsCarryOverReduction" );
                }
                
            }
        }


        /// <summary>
        /// Alias for ChipName. Setting it raises a "ChipName" change and never a "ChipTypeName"
        /// one.
        /// </summary>
        [NoLimitCheck( true )]
        public string ChipTypeName
        {
            get { return this.ChipName; }
            set { this.ChipName = value; }
        }

        #endregion
        #region BusinessObject copy

        /// <summary>
        /// Readonly and created inline, so the instance owns its lists for its whole life. Copies
        /// fill these lists rather than replacing them, which keeps the event subscriptions valid.
        /// </summary>
        private readonly BindingListWithReadOnlyInterface<ValvePositionType, IValvePositionType> m_innerValvePositions = new BindingListWithReadOnlyInterface<ValvePositionType, IValvePositionType>();
        private readonly BindingListWithReadOnlyInterface<ValvePositionType, IValvePositionType> m_outerValvePositions = new BindingListWithReadOnlyInterface<ValvePositionType, IValvePositionType>();
        private readonly AnalyticalColumnType m_analyticalColumn = new AnalyticalColumnType();
        private readonly EnrichmentColumnType m_enrichmentColumn = new EnrichmentColumnType();

        private String m_chipTypeID;
        private String m_chipName;
        private int m_typeOfUse;
        private bool m_supportsCarryOverReduction;
 
        private bool m_innerValvePositionsSpecified;
        private bool m_outerValvePositionsSpecified;


        protected override object CreateSerializerObject()
        {
            return new Serializer.ChipTypeDefinitionType();
        }

        /// <summary>
        /// Factory for ListHelper that ignores both arguments; each new element starts as a default
        /// ValvePositionType.
        /// </summary>
        private static ValvePositionType CreateValvePositionType( Type type, int index )
        {
            return new ValvePositionType();
        }

        protected override void OnCopyFrom( IBusinessObject src )
        {
            base.OnCopyFrom( src );
            // Hard cast: src must be a ChipTypeDefinitionType, or this throws
            // InvalidCastException.
            ChipTypeDefinitionType srcChipType = (ChipTypeDefinitionType) src;
            // Goes through the property setters, so each field that differs raises its own change
            // notification.
            this.ChipId = srcChipType.ChipId;
            this.ChipName = srcChipType.ChipName;
            this.TypeOfUse = srcChipType.TypeOfUse;
            this.SupportsCarryOverReduction = srcChipType.SupportsCarryOverReduction;

            // Columns are copied into the existing readonly instances, not swapped for the
            // source's objects.
            this.AnalyticalColumn.CopyFrom( srcChipType.AnalyticalColumn );
            this.EnrichmentColumn.CopyFrom( srcChipType.EnrichmentColumn );

            ListHelper.Copy( this.InnerValvePositions, srcChipType.InnerValvePositions );
            ListHelper.Copy( this.OuterValvePositions, srcChipType.OuterValvePositions );
        }

        protected override void OnCopyFromSerializer( object serObj )
        {
            base.OnCopyFromSerializer( serObj );
            Serializer.ChipTypeDefinitionType source = (Serializer.ChipTypeDefinitionType) serObj;
            CopyFromSerializer( source );
        }

        /// <summary>
        /// Internal so other code in the assembly can fill an instance straight from a serializer
        /// object, skipping the base-class step in OnCopyFromSerializer.
        /// </summary>
        internal void CopyFromSerializer( Serializer.ChipTypeDefinitionType source )
        {
            this.ChipId = FromSerString( source.ChipTypeID );
            this.ChipName = FromSerString( source.ChipName );
            this.TypeOfUse = FromSerInt( source.TypeOfUse );
            this.SupportsCarryOverReduction = FromSerBool( source.SupportsCarryOverReduction );

            FromSerObject( this.AnalyticalColumn, source.AnalyticalColumn );
            FromSerObject( this.EnrichmentColumn, source.EnrichmentColumn );

            ListHelper.CopyFromSerializer( this.InnerValvePositions, source.InnerValvePositions, CreateValvePositionType );
            ListHelper.CopyFromSerializer( this.OuterValvePositions, source.OuterValvePositions, CreateValvePositionType ); 
        }

        protected override void OnCopyToSerializer( object serObj )
        {
            base.OnCopyToSerializer( serObj );
            Serializer.ChipTypeDefinitionType dest = (Serializer.ChipTypeDefinitionType) serObj;

            // Strings go through ToSerString, while the use code and the flag are assigned as they
            // are.
            dest.ChipTypeID = ToSerString( this.ChipId );
            dest.ChipName = ToSerString( this.ChipName );
            dest.TypeOfUse = this.TypeOfUse;
            dest.SupportsCarryOverReduction = this.SupportsCarryOverReduction;

            dest.AnalyticalColumn = ToSerObject<Serializer.AnalyticalColumnType>( this.AnalyticalColumn );
            dest.EnrichmentColumn = ToSerObject<Serializer.EnrichmentColumnType>( this.EnrichmentColumn );

            // The Specified flag, derived from the list count, is handed to ListHelper together
            // with the list.
            dest.InnerValvePositions = ListHelper.CopyToSerializer<ValvePositionType, Serializer.ValvePositionType>( this.InnerValvePositions, InnerValvePositionsSpecified );
            dest.OuterValvePositions = ListHelper.CopyToSerializer<ValvePositionType, Serializer.ValvePositionType>( this.OuterValvePositions, OuterValvePositionsSpecified );
        }
        #endregion
    }
}
