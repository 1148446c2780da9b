// Stand-in for the LC drivers' shared UI controls (outside code): edits the method's stop time (no limit, or the minutes set).
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class StopTimeUserCtrl : ValueUserCtrl
    {
        public StopTimeUserCtrl()
            : base("Stop time (min)", "StopTimeMode", "StopTimeValue")
        {
        }
    }
}
