/*
 * Declares an empty class with no members or behavior.
 */
namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  public class ChipCubeDeviceIcon
  {
  }
}
