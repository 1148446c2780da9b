/*
 * Holds the chip cube's configuration business object: the installed chip type, the selected
 * analytical and trapping pumps, the pumps available for each role, the carry-over reduction
 * timing, and the injection path volume with its display strings. The constructor builds each part
 * as a nested object against the config root and registers it, so the base class's copy and
 * serialization handling covers them. Values arrive three ways: OnCopyFrom copies from another
 * instance, OnCopyFromSerializer reads the serializer object, and mutators such as SetNewChip,
 * AddAnalyticalPump or SetCarryOverReductionTime change them directly. OnCopyToSerializer writes
 * them back. Instances come from the nested MyConfigurationCapability factory, and
 * OnCheckConfigConsistency validates both selected pumps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.Shared.CustomEnterpriseLogging;
using Agilent.DriverBase.DriverLibrary;
using System.ComponentModel;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
  /// <summary>
  /// The public members expose concrete, mutable types, while the explicit IChipCubeConfiguration
  /// members return the same objects through read-only interfaces.
  /// </summary>
  public sealed class ChipCubeConfig : LCConfigBaseType, IChipCubeConfiguration
  {
    /// <exclude/>
    [NoLimitCheck(doResetToDefault: true)]
    [IncludeIntoReport(false)]
    public IChipTypeDefinitions ChipTypeDefinitions
    {
      get
      {
        // The service is looked up once and cached in m_chipTypeDefinitionService, and later reads
        // go straight to its ChipTypes. If the lookup yields null, the return line throws
        // NullReferenceException. The direct cast throws InvalidCastException for a service of
        // another type.
        if (m_chipTypeDefinitionService == null)
        {
          m_chipTypeDefinitionService = (IChipTypeDefinitionsService)ServiceProvider.GetService(typeof (IChipTypeDefinitionsService));
        }

        return m_chipTypeDefinitionService.ChipTypes;
      }
    }

    /// <exclude/>
    IConfigChipTypeDefinition IChipCubeConfiguration.ChipType
    {
      get { return ChipType; }
    }

    /// <exclude/>
    public ConfigChipTypeDefinition ChipType
    {
      get { return m_chipType; }
    }

    /// <exclude />
    public void SetNewChip(string chipId)
    {
      // The definition is found by chipId through ChipTypeDefinitions, which resolves the service
      // on first use.
      IChipTypeDefinition chipType = ChipTypeDefinitions.GetChipType(chipId);

      // Change events are suspended while the nested ChipType is overwritten from the definition.
      // The finally block resumes them even if the copy throws, so a failure cannot leave this
      // object without events.
      SuspendObjectChangedEvents();
      try
      {
        ChipType.CopyFromChipTypeDefinition(chipType);
      }
      finally
      {
        ResumeObjectChangedEvents();
      }

      // Runs after events resume, so capabilities are recomputed from the fully copied chip type.
      UpdateConfigCapabilities();
    }

    /// <summary>
    /// The volume and its three display strings all take part in OnCopyFrom, but only the volume is
    /// read from or written to the serializer object.
    /// </summary>
    private double m_InjectionPathVolume;

    private string m_InjectionPathVolume_InputMask;
    private string m_InjectionPathVolume_Unit;
    private string m_InjectionPathVolume_FormatString;

    /// <summary>
    /// These are readonly nested objects registered in the constructor, so every copy path updates
    /// them in place instead of replacing them.
    /// </summary>
    private readonly LCDeviceType m_selectedAnalyticalPump;
    private readonly LCDeviceType m_selectedTrappingPump;

    private readonly CarryOverReductionTimeType m_carryOverReductionTime;
    /// <summary>
    /// Tells whether m_carryOverReductionTime holds real data; when it is false, the serializer
    /// object receives null for the timing.
    /// </summary>
    private bool m_carryOverReductionTimeSpecified;

    private readonly ConfigChipTypeDefinition m_chipType;
    private IChipTypeDefinitionsService m_chipTypeDefinitionService;
    /// <summary>
    /// Both available-pump lists are registered as nested scalar lists and serialized as scalar
    /// arrays. The public properties return the inner BindingList, and the interface properties
    /// return the read-only wrapper.
    /// </summary>
    private readonly BindingListWithReadOnlyInterface<LCDeviceType, ILCDeviceType> m_availableTrappingPumps = new BindingListWithReadOnlyInterface<LCDeviceType, ILCDeviceType>();

    private readonly BindingListWithReadOnlyInterface<LCDeviceType, ILCDeviceType> m_availableAnalyticalPumps = new BindingListWithReadOnlyInterface<LCDeviceType, ILCDeviceType>();

    /// <summary>
    /// Returns the factory whose CreateConfig override builds ChipCubeConfig instances.
    /// </summary>
    internal static IConfigurationCapability CreateConfigurationCapability(IServiceProvider serviceprovider, IBOService service, ITemporaryConfigBOAccess boAccess, string moduleType)
    {
      return new MyConfigurationCapability(serviceprovider, service, boAccess, moduleType);
    }

    /// <summary>
    /// defaultData may be null, and each ?. then passes null on to the nested constructor. The
    /// nested objects read ContainsInfrastructureData and Root, which the base constructor has set
    /// by the time this body runs. They are registered only after all of them exist.
    /// </summary>
    internal ChipCubeConfig(IConfigurationCapability configCapability, bool isInfrastructure, ChipCubeDeviceCapabilityType deviceCapability, ChipCubeConfig defaultData)
      : base(configCapability, isInfrastructure, deviceCapability, defaultData)
    {
      // Inizialization order !!!
      // create chip type definition and register as nested object
      m_chipType = new ConfigChipTypeDefinition(isInfrastructure, this, defaultData?.ChipType);

      // create and register nested objects - all have to be nested objects for correct CopyFrom / CopyToSerializer behaviour
      m_selectedAnalyticalPump = CreateLCDeviceType(defaultData?.SelectedAnalyticalPump);
      m_selectedTrappingPump = CreateLCDeviceType(defaultData?.SelectedTrappingPump);
      m_carryOverReductionTime = CreateCarryOverReductionTimeType(defaultData?.CarryOverReductionTime);

      RegisterNestedObject(m_chipType);
      RegisterNestedObject(m_selectedAnalyticalPump);
      RegisterNestedObject(m_selectedTrappingPump);
      RegisterNestedObject(m_carryOverReductionTime);

      RegisterNestedScalarList(m_availableTrappingPumps);
      RegisterNestedScalarList(m_availableAnalyticalPumps);
    }

    /// <exclude/>
    public double InjectionPathVolume
    {
      get { return m_InjectionPathVolume; }
      set
      {
        // Assigning an equal value raises no PropertyChanged. Because NaN never equals itself,
        // assigning NaN raises the event every time.
        if (m_InjectionPathVolume != value)
        {
          m_InjectionPathVolume = value;
          OnPropertyChanged("InjectionPathVolume");
        }
      }
    }

    /// <exclude/>
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public string InjectionPathVolume_Unit
    {
      get { return m_InjectionPathVolume_Unit; }
      set
      {
        // Uses the same change-only notification; string != compares by value, so an equal string
        // raises no event.
        if (m_InjectionPathVolume_Unit != value)
        {
          m_InjectionPathVolume_Unit = value;
          OnPropertyChanged("InjectionPathVolume_Unit");
        }
      }
    }

    /// <exclude/>
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public string InjectionPathVolume_FormatString
    {
      get { return m_InjectionPathVolume_FormatString; }
      set
      {
        if (m_InjectionPathVolume_FormatString != value)
        {
          m_InjectionPathVolume_FormatString = value;
          OnPropertyChanged("InjectionPathVolume_FormatString");
        }
      }
    }

    /// <exclude/>
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public string InjectionPathVolume_InputMask
    {
      get { return m_InjectionPathVolume_InputMask; }
      set
      {
        if (m_InjectionPathVolume_InputMask != value)
        {
          m_InjectionPathVolume_InputMask = value;
          OnPropertyChanged("InjectionPathVolume_InputMask");
        }
      }
    }

    /// <exclude />
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public BindingList<LCDeviceType> AvailableAnalyticalPumps
    {
      // Gives mutable access, used by the copy, serializer and add methods; IChipCubeConfiguration
      // callers get the read-only wrapper instead.
      get { return m_availableAnalyticalPumps.InnerList; }
    }

    /// <exclude/>
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    IReadOnlyBindingList<ILCDeviceType> IChipCubeConfiguration.AvailableAnalyticalPumps
    {
      get { return m_availableAnalyticalPumps; }
    }

    /// <exclude />
    public LCDeviceType SelectedAnalyticalPump
    {
      get { return m_selectedAnalyticalPump; }
    }

    /// <exclude/>
    ILCDeviceType IChipCubeConfiguration.SelectedAnalyticalPump
    {
      get { return SelectedAnalyticalPump; }
    }

    /// <exclude />
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public BindingList<LCDeviceType> AvailableTrappingPumps
    {
      get { return m_availableTrappingPumps.InnerList; }
    }

    /// <exclude />
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    IReadOnlyBindingList<ILCDeviceType> IChipCubeConfiguration.AvailableTrappingPumps
    {
      get { return m_availableTrappingPumps; }
    }

    /// <exclude />
    public LCDeviceType SelectedTrappingPump
    {
      get { return m_selectedTrappingPump; }
    }

    /// <exclude/>
    ILCDeviceType IChipCubeConfiguration.SelectedTrappingPump
    {
      get { return SelectedTrappingPump; }
    }

    /// <exclude />
    ICarryOverReductionTimeType IChipCubeConfiguration.CarryOverReductionTime
    {
      get { return CarryOverReductionTime; }
    }

    /// <exclude />
    [IncludeIntoReport(false)]
    [NoLimitCheck(true)]
    public CarryOverReductionTimeType CarryOverReductionTime
    {
      get { return m_carryOverReductionTime; }
    }

    /// <exclude />
    public bool CarryOverReductionTimeSpecified
    {
      get { return m_carryOverReductionTimeSpecified; }
      // Only SetCarryOverReductionTime, OnCopyFrom and OnCopyFromSerializer set this flag, and it
      // raises PropertyChanged only when the value actually changes.
      private set
      {
        if (value != m_carryOverReductionTimeSpecified)
        {
          m_carryOverReductionTimeSpecified = value;
          OnPropertyChanged("CarryOverReductionTimeSpecified");
        }
      }
    }

    /// <summary>
    /// Called by ListHelper.CopyFromSerializer for each serialized entry. Each new entry is built
    /// from the Default config's selected analytical pump rather than from source, so Default must
    /// be non-null or the member access throws NullReferenceException.
    /// </summary>
    private LCDeviceType CreateAnalyticalPumpType(Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType source, int index)
    {
      // data is used out of defaults.
      return new LCDeviceType(ContainsInfrastructureData, (ChipCubeConfig) Root, ((ChipCubeConfig) Default).SelectedAnalyticalPump);
    }

    /// <summary>
    /// Serves as the shared creator for pump nested objects; defaultata may be null.
    /// </summary>
    private LCDeviceType CreateLCDeviceType(LCDeviceType defaultata)
    {
      return new LCDeviceType(ContainsInfrastructureData, (ChipCubeConfig) Root, defaultata);
    }

    private LCDeviceType CreateTrappingPumpType(Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType source, int index)
    {
      // data is used out of defaults.
      return new LCDeviceType(ContainsInfrastructureData, (ChipCubeConfig) Root, ((ChipCubeConfig) Default).SelectedTrappingPump);
    }

    private CarryOverReductionTimeType CreateCarryOverReductionTimeType(CarryOverReductionTimeType defaultData)
    {
      return new CarryOverReductionTimeType(ContainsInfrastructureData, (ChipCubeConfig) Root, defaultData);
    }

    /// <exclude/>
    protected override void OnCopyFrom(IBusinessObject src)
    {
      // Base fields are copied first. src must be a ChipCubeConfig, or the cast throws
      // InvalidCastException.
      base.OnCopyFrom(src);
      var chipCubeConfig = (ChipCubeConfig) src;

      IsExternalContactsBoardInstalled = chipCubeConfig.IsExternalContactsBoardInstalled;

      // The readonly nested objects are filled in place through their own CopyFrom.
      ChipType.CopyFrom(chipCubeConfig.ChipType);
      SelectedAnalyticalPump.CopyFrom(chipCubeConfig.SelectedAnalyticalPump);
      SelectedTrappingPump.CopyFrom(chipCubeConfig.SelectedTrappingPump);

      // The timing values are copied even when the source flag is false, so both objects end up
      // with identical timing.
      CarryOverReductionTimeSpecified = chipCubeConfig.CarryOverReductionTimeSpecified;
      CarryOverReductionTime.CopyFrom(chipCubeConfig.CarryOverReductionTime);

      // The target list objects stay the ones registered in the constructor, because neither the
      // fields nor the properties can be replaced.
      ListHelper.Copy(AvailableAnalyticalPumps, chipCubeConfig.AvailableAnalyticalPumps);
      ListHelper.Copy(AvailableTrappingPumps, chipCubeConfig.AvailableTrappingPumps);
      InjectionPathVolume = chipCubeConfig.InjectionPathVolume;
      InjectionPathVolume_FormatString = chipCubeConfig.InjectionPathVolume_FormatString;
      InjectionPathVolume_Unit = chipCubeConfig.InjectionPathVolume_Unit;

      InjectionPathVolume_InputMask = chipCubeConfig.InjectionPathVolume_InputMask;
    }

    /// <exclude/>
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);
      // serObj must be the ChipCube serializer type, or the cast throws InvalidCastException.
      var chipCubeSer = (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig) serObj;

      IsExternalContactsBoardInstalled = chipCubeSer.IsExternalContactsBoardInstalled;

      // A null timing in the serializer marks it unspecified and leaves the current
      // CarryOverReductionTime values untouched. A non-null timing sets the flag and loads the
      // values.
      CarryOverReductionTimeSpecified = (chipCubeSer.CarryOverReductionTime != null);
      if (CarryOverReductionTimeSpecified)
      {
        BusinessObject.FromSerObject(CarryOverReductionTime, chipCubeSer.CarryOverReductionTime);
      }

      // With infrastructure data, the three nested objects load straight from the serializer.
      // Otherwise the overload also receives the matching object from the Default config plus
      // true, so Default must be non-null on that path.
      if (ContainsInfrastructureData)
      {
        BusinessObject.FromSerObject(ChipType, chipCubeSer.ChipType);
        BusinessObject.FromSerObject(SelectedAnalyticalPump, chipCubeSer.SelectedAnalyticalPump);
        BusinessObject.FromSerObject(SelectedTrappingPump, chipCubeSer.SelectedTrappingPump);
      }
      else
      {
        BusinessObject.FromSerObject(ChipType, chipCubeSer.ChipType, ((ChipCubeConfig) Default).ChipType, true);
        BusinessObject.FromSerObject(SelectedAnalyticalPump, chipCubeSer.SelectedAnalyticalPump, ((ChipCubeConfig) Default).SelectedAnalyticalPump, true);
        BusinessObject.FromSerObject(SelectedTrappingPump, chipCubeSer.SelectedTrappingPump, ((ChipCubeConfig) Default).SelectedTrappingPump, true);
      }

      // Entries are created through CreateAnalyticalPumpType and CreateTrappingPumpType, which
      // seed them from the Default config's selected pumps.
      ListHelper.CopyFromSerializer(AvailableAnalyticalPumps, chipCubeSer.AvailableAnalyticalPumps, CreateAnalyticalPumpType);
      ListHelper.CopyFromSerializer(AvailableTrappingPumps, chipCubeSer.AvailableTrappingPumps, CreateTrappingPumpType);
      // Only the volume is read back; the unit, format string and input mask keep whatever values
      // they already had.
      InjectionPathVolume = BusinessObject.FromSerDouble(chipCubeSer.InjectionPathVolume);
    }

    /// <exclude/>
    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);
      var chipCubeSer = (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig) serObj;

      chipCubeSer.IsExternalContactsBoardInstalled = IsExternalContactsBoardInstalled;

      chipCubeSer.ChipType = BusinessObject.ToSerObject<Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType>(ChipType);
      chipCubeSer.SelectedAnalyticalPump = BusinessObject.ToSerObject<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>(SelectedAnalyticalPump);
      chipCubeSer.SelectedTrappingPump = BusinessObject.ToSerObject<Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>(SelectedTrappingPump);

      // Writes null when the timing is unspecified, which OnCopyFromSerializer reads back as a
      // false flag, so a round trip keeps the flag.
      chipCubeSer.CarryOverReductionTime = CarryOverReductionTimeSpecified ? BusinessObject.ToSerObject<Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType>(CarryOverReductionTime) : null;

      // Both lists are written as scalar arrays, in step with RegisterNestedScalarList in the
      // constructor.
      chipCubeSer.AvailableAnalyticalPumps = ListHelper.CopyToSerializer<LCDeviceType, Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>(AvailableAnalyticalPumps, asScalarArray: true);
      chipCubeSer.AvailableTrappingPumps = ListHelper.CopyToSerializer<LCDeviceType, Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>(AvailableTrappingPumps, asScalarArray: true);

      chipCubeSer.InjectionPathVolume = InjectionPathVolume;
    }

    /// <summary>
    /// Sets both timing values and marks them specified, so the next OnCopyToSerializer writes them
    /// out. Nothing here clears the flag.
    /// </summary>
    void IChipCubeConfiguration.SetCarryOverReductionTime(double cylceTime, double overhead)
    {
      CarryOverReductionTime.CycleTime = cylceTime;
      CarryOverReductionTime.Overhead = overhead;
      CarryOverReductionTimeSpecified = true;
    }

    public void AddAnalyticalPump(string moduleIdentifier) 
    {
      InternalAddAvailablePump(moduleIdentifier, AvailableAnalyticalPumps);
    }

    public void AddTrappingPump(string moduleIdentifier)
    {
      InternalAddAvailablePump(moduleIdentifier, AvailableTrappingPumps);
    }

    private void InternalAddAvailablePump(string moduleIdentifier, ICollection<LCDeviceType> pumpList)
    {
      // Existing identifiers are gathered so the duplicate check is a plain string Contains. For
      // example, with PumpA present, adding PumpA logs a low-priority debug message and returns
      // unchanged. Adding pumpa differs by case, so it is added.
      List<string> pumpNameList = new List<LCDeviceType>(pumpList).ConvertAll(deviceType => deviceType.ModuleIdentifier);

      if (pumpNameList.Contains(moduleIdentifier))
      {
        CustomLogger.AddDebugLog(String.Format("Warning AvailablePumpList contains already the device {0}. => will not be added", moduleIdentifier), LoggingPriorities.Low);
        return;
      }

      // For either list, the new entry starts from the Default config's selected trapping pump
      // when Default exists, or from null otherwise. It then takes the given identifier before
      // being appended.
      var newDeviceType = CreateLCDeviceType(Default != null ? ((ChipCubeConfig) Default).SelectedTrappingPump : null);
      newDeviceType.ModuleIdentifier = moduleIdentifier;

      pumpList.Add(newDeviceType);
    }

    /// <exclude/>
    protected override void OnCheckConfigConsistency(IValidationContext context, List<BOValidationError> errors)
    {
      // Both selected pumps are checked, and each invalid one adds its own error, so zero, one or
      // two errors may be appended.
      base.OnCheckConfigConsistency(context, errors);

      CheckSelectedPump(errors, SelectedAnalyticalPump, Root);
      CheckSelectedPump(errors, SelectedTrappingPump, Root);
    }

    /// <summary>
    /// Reports the error on the ModuleIdentifierForDataBinding property, with the device and root
    /// passed along as context.
    /// </summary>
    private static void CheckSelectedPump(List<BOValidationError> errors, LCDeviceType deviceType, object root)
    {
      // check if external pump module identifier string contains a valid value (an empty string is valid)
      if (!LCDeviceType.IsValid(deviceType.ModuleIdentifierForDataBinding))
      {
        errors.Add(new BOValidationError("ModuleIdentifierForDataBinding",
                                         ChipCubeConfigResources.ConfigVerificationError_InvalidModuleIdentifier,
                                         deviceType, root));
      }
    }
    
    /// <exclude/>
    protected override object CreateSerializerObject()
    {
      // The type returned here must match the casts in OnCopyFromSerializer and
      // OnCopyToSerializer.
      return new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig();
    }

    /// <exclude />
    [NoLimitCheck(doResetToDefault: true)]
    [IncludeIntoReport(false)]
    public new ChipCubeDeviceCapabilityType DeviceCapability // hides LCConfigBaseType.DeviceCapability - more specified object
    {
      get
      {
        // The cast throws InvalidCastException if the base holds another capability type; the
        // constructor accepts only ChipCubeDeviceCapabilityType.
        return (ChipCubeDeviceCapabilityType) base.DeviceCapability;
      }
    }

    /// <exclude/>
    IChipCubeDeviceCapability IChipCubeConfiguration.DeviceCapability
    {
      get { return DeviceCapability; }
    }

    private class MyConfigurationCapability : ConfigurationCapabilityBase
    {
      /// <exclude />
      public MyConfigurationCapability(IServiceProvider serviceprovider, IBOService service, ITemporaryConfigBOAccess boAccess, string moduleType)
        : base(serviceprovider, service, boAccess, moduleType)
      {
      }

      protected override ConfigBaseType CreateConfig(bool isInfrastructure, DeviceCapabilityBaseType deviceCapability, ConfigBaseType defaultData)
      {
        // Casts the base-typed arguments to the chip cube types. A null defaultData passes the
        // cast, and the constructor handles it through its null-conditional accesses.
        return new ChipCubeConfig(this, isInfrastructure, (ChipCubeDeviceCapabilityType)deviceCapability, (ChipCubeConfig)defaultData);
      }
    }
  }
}
