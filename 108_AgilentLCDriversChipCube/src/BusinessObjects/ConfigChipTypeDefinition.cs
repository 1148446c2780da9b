using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;

using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
  /// <summary>
  /// Business object used in configuration working copy.
  /// </summary>
  public sealed class ConfigChipTypeDefinition : ConfigPart, IConfigChipTypeDefinition
  {
    #region private fields
    /// <summary>
    /// The chip identifier; a change to it is what raises ChipTypeChangedEvent in the copy methods.
    /// </summary>
    private string m_chipTypeID;
    private string m_chipName;
    private int m_typeOfUse;
    private bool m_supportsCarryOverReduction;
    private readonly ConfigAnalyticalColumnType m_analyticalColumn;
    private readonly ConfigEnrichmentColumnType m_enrichmentColumn;
    /// <summary>
    /// Each list wraps a BindingList and also exposes it read-only as IValvePositionType, so the
    /// interface hands out positions without allowing edits to the list.
    /// </summary>
    private readonly BindingListWithReadOnlyInterface<ConfigValvePositionType, IValvePositionType> m_innerValvePositions = new BindingListWithReadOnlyInterface<ConfigValvePositionType, IValvePositionType>();
    private readonly BindingListWithReadOnlyInterface<ConfigValvePositionType, IValvePositionType> m_outerValvePositions = new BindingListWithReadOnlyInterface<ConfigValvePositionType, IValvePositionType>();
    /// <summary>
    /// Kept in step with whether the matching list is non-empty, but only recomputed when the chip
    /// id changes; the value is passed on when writing the serializer object.
    /// </summary>
    private bool m_innerValvePositionsSpecified;
    private bool m_outerValvePositionsSpecified;

    public event EventHandler<EventArgs> ChipTypeChangedEvent; 
    #endregion private fields

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigChipTypeDefinition"/> class.
    /// </summary>
    /// <param name="isInfrastructure">Specifies whether the new object will contain
    /// only infrastructure data.</param>
    /// <param name="root">The root configuration object where this 
    /// <see cref="ConfigChipTypeDefinition"/> object belongs to.</param>
    /// <param name="defaultData">If this argument is not null, the initial data is
    /// taken from it.</param>
    public ConfigChipTypeDefinition(bool isInfrastructure, ChipCubeConfig root,
      ConfigChipTypeDefinition defaultData)
      : base(isInfrastructure, root, defaultData)
    {
      // create instances of nested objects
      m_analyticalColumn = new ConfigAnalyticalColumnType(
        isInfrastructure, root, 
        defaultData == null ? null : defaultData.AnalyticalColumn);
      // Each nested column takes its start values from the matching column of defaultData, or from
      // none when defaultData is null.
      m_enrichmentColumn = new ConfigEnrichmentColumnType(
        isInfrastructure, root, 
        defaultData == null ? null : defaultData.EnrichmentColumn);

      // register them so that they buble up change notifications
      RegisterNestedObject(m_analyticalColumn);
      // Registration lets edits inside the columns and valve position lists raise change
      // notifications on this object too.
      RegisterNestedObject(m_enrichmentColumn);
      RegisterNestedObjectList(m_innerValvePositions);
      RegisterNestedObjectList(m_outerValvePositions);

    }

    public string GetInnerValvePositionName(int position)
    {
      return GetPositionName(m_innerValvePositions, position);
    }

    public string GetOuterValvePositionName(int position)
    {
      return GetPositionName(m_outerValvePositions, position);
    }

    /// <summary>
    /// Returns the name of the first entry whose Position matches; with no match, or an empty list,
    /// it returns the formatted unsupported-position text instead of null.
    /// </summary>
    internal static string GetPositionName(IEnumerable<IValvePositionType> valvePositions,
      int position)
    {
      foreach (IValvePositionType v in valvePositions)
      {
        if (v.Position == position)
        {
          return v.Name;
        }
      }

      return String.Format(ChipCubeConfigResources.String_UnsupportedPosition, position);
    }

    /// <summary>
    /// Returns a new list of names in list order, so later changes to the positions do not show up
    /// in it.
    /// </summary>
    public IEnumerable<string> GetInnerValvePositionNames()
    {
      return
        new List<ConfigValvePositionType>(InnerValvePositions).ConvertAll<string>
          (
            delegate(ConfigValvePositionType valvePosition)
            {
              return valvePosition.Name;
            }
          );
    }

    public IEnumerable<string> GetOuterValvePositionNames()
    {
      return
        new List<ConfigValvePositionType>(OuterValvePositions).ConvertAll<string>
          (
            delegate(ConfigValvePositionType valvePosition)
            {
              return valvePosition.Name;
            }
          );
    }

    #region IChipTypeDefinition properties
    /// <summary>
    /// Gets the identifier that uniquely identifies the chip type.
    /// </summary>
    /// <remarks>For example a partnumber or a serial number of the chip.</remarks>
    public string ChipId
    {
      get { return m_chipTypeID; }
      private set
      {
        // Assigning an equal value raises no PropertyChanged.
        if (value != m_chipTypeID)
        {
          m_chipTypeID = value;
          OnPropertyChanged("ChipId");
        }
      }
    }

    /// <summary>
    /// Gets user readable name of the type of chip that uniquely identifies chip type.
    /// </summary>
    public string ChipName
    {
      get { return m_chipName; }
      private set
      {
        if (value != m_chipName)
        {
          m_chipName = value;
          OnPropertyChanged("ChipName");
        }
      }
    }

    /// <summary>
    /// Gets the text identifier specifying whether the chip is to be used as
    /// enrichment chip, analytical chip, or both.
    /// </summary>
    [NoLimitCheck(true)]
    [IncludeIntoReport(false)]
    public int TypeOfUse
    {
      get { return m_typeOfUse; }
      set
      {
        if (value != m_typeOfUse)
        {
          m_typeOfUse = value;
          OnPropertyChanged("TypeOfUse");
        }
      }
    }

    IAnalyticalColumnType IChipTypeDefinition.AnalyticalColumn
    {
      get { return this.AnalyticalColumn; }
    }

    public ConfigAnalyticalColumnType AnalyticalColumn
    {
      get { return m_analyticalColumn; }
    }

    IEnrichmentColumnType IChipTypeDefinition.EnrichmentColumn
    {
      get { return EnrichmentColumn; }
    }

    public ConfigEnrichmentColumnType EnrichmentColumn
    {
      get { return m_enrichmentColumn; }
    }

    /// <summary>
    /// Only called from OnChipTypeChanged, so edits to the list alone leave the flag unchanged.
    /// </summary>
    private void UpdateInnerValvePositionsSpecified()
    {
      InnerValvePositionsSpecified = (m_innerValvePositions.Count != 0);
    }

    public bool InnerValvePositionsSpecified
    {
      get { return m_innerValvePositionsSpecified; }
      private set
      {
        if (value != m_innerValvePositionsSpecified)
        {
          m_innerValvePositionsSpecified = value;
          OnPropertyChanged("InnerValvePositionsSpecified");
        }
      }
    }

    private void UpdateOuterValvePositionsSpecified()
    {
      OuterValvePositionsSpecified = (m_outerValvePositions.Count != 0);
    }

    public bool OuterValvePositionsSpecified
    {
      get { return m_outerValvePositionsSpecified; }
      private set
      {
        if (value != m_outerValvePositionsSpecified)
        {
          m_outerValvePositionsSpecified = value;
          OnPropertyChanged("OuterValvePositionsSpecified");
        }
      }
    }

    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public BindingList<ConfigValvePositionType> InnerValvePositions
    {
      get { return m_innerValvePositions.InnerList; }
    }

    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    IReadOnlyBindingList<IValvePositionType> IChipTypeDefinition.InnerValvePositions
    {
      get { return m_innerValvePositions; }
    }

    [NoLimitCheck(true)]
    [IncludeIntoReport(false)]
    public BindingList<ConfigValvePositionType> OuterValvePositions
    {
      get { return m_outerValvePositions.InnerList; }
    }

    [NoLimitCheck(true)]
    [IncludeIntoReport(false)]
    IReadOnlyBindingList<IValvePositionType> IChipTypeDefinition.OuterValvePositions
    {
      get { return m_outerValvePositions; }
    }

    public bool SupportsCarryOverReduction
    {
      get { return m_supportsCarryOverReduction; }
      set 
      {
        if (value != m_supportsCarryOverReduction)
        {
          m_supportsCarryOverReduction = value;
          OnPropertyChanged("SupportsCarryOverReduction");
        }
      }
    }
    #endregion IChipTypeDefinition properties

    /// <summary>
    /// Creates a serializer object that is to be used at configuration
    /// serialization.
    /// </summary>
    /// <returns>An appropriate serializer object for this object.</returns>
    protected override object CreateSerializerObject()
    {
      return new Serializer.ChipTypeDefinitionType();
    }

    /// <summary>
    /// The type and index arguments are not used; they only match the delegate shape that
    /// ListHelper expects.
    /// </summary>
    private ConfigValvePositionType CreateConfigValvePositionType(Type type, int index)
    {
      ConfigValvePositionType valvePosition = 
        new ConfigValvePositionType(true, (ChipCubeConfig)Root, null); 

      // An infrastructure part gets the infrastructure position object itself; a normal part gets
      // a normal object filled by copying from that one.
      if (ContainsInfrastructureData)
      {
        return valvePosition;
      }
      else
      {
        // create a new normal valve position object
        ConfigValvePositionType returnValue =
          new ConfigValvePositionType(false, (ChipCubeConfig)Root, null);
        returnValue.CopyFrom(valvePosition);
        return returnValue;
      }
    }

    #region IChipTypeDefinition members
    /// <summary>
    /// Copies from any IChipTypeDefinition. The valve positions are first rebuilt as config objects
    /// so that ListHelper can copy between lists of the same element type.
    /// </summary>
    internal void CopyFromChipTypeDefinition(IChipTypeDefinition source)
    {
      // Remember the old id so the change event fires once, after every field and list has been
      // copied, and only if the id differs.
      string prevId = ChipId;

      ChipId = source.ChipId;
      ChipName = source.ChipName;
      TypeOfUse = source.TypeOfUse;
      SupportsCarryOverReduction = source.SupportsCarryOverReduction;

      AnalyticalColumn.CopyFromColumnType(source.AnalyticalColumn);
      EnrichmentColumn.CopyFromColumnType(source.EnrichmentColumn);

      BindingList<ConfigValvePositionType> innerValvePositions =
        GetConfigValvePositionList(source.InnerValvePositions);

      BindingList<ConfigValvePositionType> outerValvePositions =
        GetConfigValvePositionList(source.OuterValvePositions);

      ListHelper.CopyFrom(InnerValvePositions, innerValvePositions,
        CreateConfigValvePositionType);
      ListHelper.CopyFrom(OuterValvePositions, outerValvePositions,
        CreateConfigValvePositionType);

      // if the id has changed, notify everybody that may be interested
      if (prevId != ChipId)
      {
        OnChipTypeChanged();
      }
    }

    /// <summary>
    /// Builds new config valve positions in source order; an empty source gives an empty list.
    /// </summary>
    private BindingList<ConfigValvePositionType> GetConfigValvePositionList(
      IEnumerable<IValvePositionType> source)
    {
      BindingList<ConfigValvePositionType> result =
        new BindingList<ConfigValvePositionType>();

      // create valve position objects in the same as from the source
      int i = 0;
      foreach(IValvePositionType valvePosition in source)
      {
        ConfigValvePositionType newValvePosition =
          CreateConfigValvePositionType(typeof(ConfigValvePositionType), i);

        // copy values of the configuration interface
        newValvePosition.CopyFrom((IBusinessObject)valvePosition);

        result.Add(newValvePosition);

        i++;
      }

      return result;
    }
    #endregion IChipTypeDefinition members

    #region ConfigPart abstract members
    /// <summary>
    /// Copies the data of the given object to this object.
    /// </summary>
    /// <param name="src">The source object.</param>
    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);
      // Throws InvalidCastException if src is not a ConfigChipTypeDefinition.
      ConfigChipTypeDefinition srcctd = (ConfigChipTypeDefinition)src;

      // The same id check as in CopyFromChipTypeDefinition: notify only after all data has been
      // copied.
      string prevId = ChipId;

      ChipId = srcctd.ChipId;
      ChipName = srcctd.ChipName;
      TypeOfUse = srcctd.TypeOfUse;
      SupportsCarryOverReduction = srcctd.SupportsCarryOverReduction;

      AnalyticalColumn.CopyFrom(srcctd.AnalyticalColumn);
      EnrichmentColumn.CopyFrom(srcctd.EnrichmentColumn);

      ListHelper.CopyFrom(InnerValvePositions, srcctd.InnerValvePositions,
        CreateConfigValvePositionType);
      ListHelper.CopyFrom(OuterValvePositions, srcctd.OuterValvePositions,
        CreateConfigValvePositionType);
     
      // if the id has changed, notify everybody that may be interested
      if (prevId != ChipId)
      {
        OnChipTypeChanged();
      }
    }

    /// <summary>
    /// Copies the data from the given serializer object to this object.
    /// </summary>
    /// <param name="serObj">The serializer object.</param>
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);
      Serializer.ChipTypeDefinitionType ctd =
        (Serializer.ChipTypeDefinitionType)serObj;

      // The same id check applies when reading from the serializer, so loading a different chip
      // type refreshes the Specified flags and raises the event.
      string prevId = ChipId;

      ChipId = FromSerString(ctd.ChipTypeID);
      ChipName = FromSerString(ctd.ChipName);
      TypeOfUse = FromSerInt(ctd.TypeOfUse);
      SupportsCarryOverReduction = FromSerBool(ctd.SupportsCarryOverReduction);

      AnalyticalColumn.FromSerializer(ctd.AnalyticalColumn);
      EnrichmentColumn.FromSerializer(ctd.EnrichmentColumn);

      ListHelper.CopyFromSerializer(InnerValvePositions, ctd.InnerValvePositions,
        CreateConfigValvePositionType);
      ListHelper.CopyFromSerializer(OuterValvePositions, ctd.OuterValvePositions,
        CreateConfigValvePositionType);
     
      // if the id has changed, notify everybody that may be interested
      if (prevId != ChipId)
      {
        OnChipTypeChanged();
      }
    }
    /// <summary>
    /// The flags are updated before the event is raised, so handlers see flags that match the newly
    /// copied lists.
    /// </summary>
    private void OnChipTypeChanged()
    {
      UpdateInnerValvePositionsSpecified();
      UpdateOuterValvePositionsSpecified();

      // Raising the event with no subscribers would throw NullReferenceException, so it is checked
      // first.
      if (ChipTypeChangedEvent != null)
      {
        ChipTypeChangedEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Copies the data from this object to the given serializer object.
    /// </summary>
    /// <param name="serObj">The serializer object.</param>
    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);
      Serializer.ChipTypeDefinitionType ctd =
        (Serializer.ChipTypeDefinitionType)serObj;

      ctd.ChipTypeID = ToSerString(ChipId);
      ctd.ChipName = ToSerString(ChipName);
      // TypeOfUse and SupportsCarryOverReduction are assigned directly, unlike the strings, which
      // go through ToSerString.
      ctd.TypeOfUse = TypeOfUse;
      ctd.SupportsCarryOverReduction = SupportsCarryOverReduction; 

      ctd.AnalyticalColumn = ToSerObject<Serializer.AnalyticalColumnType>(AnalyticalColumn);
      ctd.EnrichmentColumn = ToSerObject<Serializer.EnrichmentColumnType>(EnrichmentColumn);

      // Pass "Specified" flag
      ctd.InnerValvePositions =
        ListHelper.CopyToSerializer<ConfigValvePositionType,
        Serializer.ValvePositionType>(InnerValvePositions, 
        InnerValvePositionsSpecified);
      ctd.OuterValvePositions =
        ListHelper.CopyToSerializer<ConfigValvePositionType,
        Serializer.ValvePositionType>(OuterValvePositions,
        OuterValvePositionsSpecified);
    }
    #endregion ConfigPart abstract members
  }
}
