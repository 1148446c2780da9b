// Stand-in for the LC drivers' shared UI controls (outside code): shows the method's stop time.
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class StopTimeUserCtrl : ValueUserCtrl
    {
    }
}
