using System.Xml.Serialization;

using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.Shared.CustomEnterpriseLogging;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
  /// <summary>
  /// Class containing the carry-over reduction timing settings (cycle time
  /// and overhead).
  /// </summary>
  public sealed class CarryOverReductionTimeType : ConfigPart, ICarryOverReductionTimeType
  {
    #region private fields
    /// <summary>
    /// Timing values for carry-over reduction; they have no unit or range check here.
    /// </summary>
    private double m_cycleTime;
    private double m_overhead;
    #endregion private fields

    /// <summary>
    /// Initializes a new instance of the <see cref="CarryOverReductionTimeType"/> class.
    /// </summary>
    /// <param name="isInfrastructure">Specifies whether the new object will contain
    /// only infrastructure data.</param>
    /// <param name="root">The root configuration object where this 
    /// <see cref="CarryOverReductionTimeType"/> object belongs to.</param>
    /// <param name="defaultData">If this argument is not null, the initial data is
    /// taken from it.</param>
    public CarryOverReductionTimeType(bool isInfrastructure, ChipCubeConfig root,
      CarryOverReductionTimeType defaultData)
      : base(isInfrastructure, root, defaultData)
    {
    }

    #region ICarryOverReductionTimeType properties
    public double CycleTime
    {
      get { return m_cycleTime; } 
      internal set
      {
        // An exact double comparison: any change in value, however small, raises PropertyChanged,
        // and an equal value raises none.
        if (m_cycleTime != value)
        {
          m_cycleTime = value;
          OnPropertyChanged("CycleTime");
        }
      }
    }

    public double Overhead
    {
      get { return m_overhead; }
      internal set
      {
        if (m_overhead != value)
        {
          m_overhead = value;
          OnPropertyChanged("Overhead");
        }
      }
    }
    #endregion ICarryOverReductionTimeType properties

    #region ConfigPart abstract members

    /// <summary>
    /// Creates a serializer object that is to be used at configuration
    /// serialization.
    /// </summary>
    /// <returns>An appropriate serializer object for this object.</returns>
    protected override object CreateSerializerObject()
    {
      return new Serializer.CarryOverReductionTimeType();
    }

    /// <summary>
    /// Copies the data of the given object to this object.
    /// </summary>
    /// <param name="src">The source object.</param>
    protected override void OnCopyFrom(IBusinessObject src)
    {
      base.OnCopyFrom(src);
      // Throws InvalidCastException if src is not a CarryOverReductionTimeType.
      CarryOverReductionTimeType srcctt = (CarryOverReductionTimeType)src;

      CycleTime = srcctt.CycleTime;
      Overhead = srcctt.Overhead;
    }

    /// <summary>
    /// Copies the data from the given serializer object to this object.
    /// </summary>
    /// <param name="serObj">The serializer object.</param>
    protected override void OnCopyFromSerializer(object serObj)
    {
      base.OnCopyFromSerializer(serObj);
      Serializer.CarryOverReductionTimeType ctd =
        (Serializer.CarryOverReductionTimeType)serObj;

      // Values pass through FromSerDouble rather than being read directly, so the base class
      // decides what an absent or unset value from the stored format becomes.
      CycleTime = FromSerDouble(ctd.CycleTime);
      Overhead = FromSerDouble(ctd.Overhead);
    }

    /// <summary>
    /// Copies the data from this object to the given serializer object.
    /// </summary>
    /// <param name="serObj">The serializer object.</param>
    protected override void OnCopyToSerializer(object serObj)
    {
      base.OnCopyToSerializer(serObj);
      Serializer.CarryOverReductionTimeType ctd =
        (Serializer.CarryOverReductionTimeType)serObj;

      // Written directly with no ToSer conversion, so a value read in and then written out may not
      // match the stored form it came from.
      ctd.CycleTime = CycleTime;
      ctd.Overhead = Overhead;
    }
    #endregion ConfigPart abstract members
  }
}
