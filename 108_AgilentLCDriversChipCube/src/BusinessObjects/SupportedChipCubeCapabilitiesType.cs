/*
 * Holds the chip-cube-specific limits, the maximum number of inner and outer valve positions, as a
 * part of a ChipCubeDeviceCapabilities root. Both setters are private, so the values change only
 * through OnCopyFrom from another instance or OnCopyFromSerializer from the serializer object.
 * Each actual change raises PropertyChanged.
 */
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
  public sealed class SupportedChipCubeCapabilitiesType : DeviceCapabilitiesPart, ISupportedChipCubeCapabilities
  {
    /// <summary>
    /// Both counts stay at 0 until a copy fills them.
    /// </summary>
    private int m_maxNumberOfInnerValvePositions;
    private int m_maxNumberOfOuterValvePositions;

    /// <exclude />
    public SupportedChipCubeCapabilitiesType(ChipCubeDeviceCapabilities root)
      : base(root)
    {
    }

    /// <exclude />
    public int MaxNumberOfInnerValvePositions
    {
      get { return m_maxNumberOfInnerValvePositions; }
      private set
      {
        // Equal values raise no event, so repeating a copy with the same limits stays silent.
        if (m_maxNumberOfInnerValvePositions != value)
        {
          m_maxNumberOfInnerValvePositions = value;
          OnPropertyChanged("MaxNumberOfInnerValvePositions");
        }
      }
    }

    /// <exclude />
    public int MaxNumberOfOuterValvePositions
    {
      get { return m_maxNumberOfOuterValvePositions; }
      private set
      {
        if (m_maxNumberOfOuterValvePositions != value)
        {
          m_maxNumberOfOuterValvePositions = value;
          OnPropertyChanged("MaxNumberOfOuterValvePositions");
        }
      }
    }

    /// <exclude />
    public bool IsExternalContactsBoardSupported
    {
      // Always returns true; no stored value backs it, and no copy path touches it.
      get { return true; }
    }

    /// <exclude/>
    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);
      var chipCubeLimits = (SupportedChipCubeCapabilitiesType) src;

      // src must be this type, or the cast throws InvalidCastException.
      MaxNumberOfInnerValvePositions = chipCubeLimits.MaxNumberOfInnerValvePositions;
      MaxNumberOfOuterValvePositions = chipCubeLimits.MaxNumberOfOuterValvePositions;
    }

    /// <exclude/>
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);
      // serObj must be the ChipCube serializer type, or the cast throws InvalidCastException.
      var chipCubeLimits = (Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType) serObj;

      MaxNumberOfInnerValvePositions = chipCubeLimits.MaxNumberOfInnerValvePositions;
      MaxNumberOfOuterValvePositions = chipCubeLimits.MaxNumberOfOuterValvePositions;
    }

    /// <exclude/>
    [NoLimitCheck(true)]
    [IncludeIntoReport(false)]
    public new ChipCubeDeviceCapabilities Root // hides base Root - more specified object 
    {
      get
      {
        // Narrows the base root; the constructor accepts only ChipCubeDeviceCapabilities.
        return (ChipCubeDeviceCapabilities) base.Root;
      }
    }
  }
}
