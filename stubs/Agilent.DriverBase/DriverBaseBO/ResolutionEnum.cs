// Stand-in for the LC driver framework's consistency resolution levels (outside code), mildest first.
namespace Agilent.DriverBase.DriverBaseBO
{
    public enum ResolutionEnum
    {
        Resolved = 0,
        AutoAdjustable = 1,
        ConvertOther = 2,
        Affected = 3,
        NotAdjustable = 4
    }
}
