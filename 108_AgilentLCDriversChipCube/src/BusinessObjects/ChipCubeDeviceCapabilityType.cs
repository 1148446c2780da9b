/*
 * Describes what a chip cube device supports by extending the common LC device capability with a
 * nested SupportedChipCubeCapabilitiesType on the same ChipCubeDeviceCapabilities root.
 * CreateDeviceCapability lets the base build further instances of this type. Both copy paths run
 * the base copy first and then pass the nested part along.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
  public sealed class ChipCubeDeviceCapabilityType : LCDeviceCapabilityBaseType, IChipCubeDeviceCapability
  {
    private readonly SupportedChipCubeCapabilitiesType m_supportedChipCubeCapabilities;
    /// <exclude />
    internal ChipCubeDeviceCapabilityType(ChipCubeDeviceCapabilities root)
      : base(root) // ctor first because the other members need established references
    {
      // Registering the part lets the base copy and serialization handling include it; the field
      // is readonly, so copies fill it in place.
      m_supportedChipCubeCapabilities = new SupportedChipCubeCapabilitiesType(root);
      RegisterNestedObject(m_supportedChipCubeCapabilities);
    }

    protected override DeviceCapabilityBaseType CreateDeviceCapability(CapabilitiesBaseType root)
    {
      return new ChipCubeDeviceCapabilityType((ChipCubeDeviceCapabilities) root);
    }

    /// <exclude />
    public SupportedChipCubeCapabilitiesType SupportedChipCubeCapabilities
    {
      get { return m_supportedChipCubeCapabilities; }
    }

    /// <exclude/>
    ISupportedChipCubeCapabilities IChipCubeDeviceCapability.SupportedChipCubeCapabilities
    {
      get { return SupportedChipCubeCapabilities; }
    }

    /// <exclude />
    public override bool IsExternalContactsBoardSupported
    {
      // Always returns true for this device, replacing the base answer.
      get { return true; }
    }

    /// <exclude/>
    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);
      var chipCubeLimits = (ChipCubeDeviceCapabilityType) src;
      // src must be a ChipCubeDeviceCapabilityType; the nested part is copied in place from the
      // source's part.
      SupportedChipCubeCapabilities.CopyFrom(((ChipCubeDeviceCapabilityType) src).SupportedChipCubeCapabilities);
    }

    /// <exclude/>
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);
      var chipCubeLimits = (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType) serObj;
      // The serializer object must be the ChipCube capability type, or the cast throws
      // InvalidCastException.
      BusinessObject.FromSerObject(SupportedChipCubeCapabilities, ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType) serObj).SupportedChipCubeCapabilities);      
    }

    /// <exclude/>
    [NoLimitCheck(true)]
    [IncludeIntoReport(false)]
    public new ChipCubeDeviceCapabilities Root  // hides base Root - more specified object
    {
      get
      {
        // Narrows Root to ChipCubeDeviceCapabilities, the only root type the constructor accepts.
        return (ChipCubeDeviceCapabilities) base.Root;
      }
    }
  }
}
