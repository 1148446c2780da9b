// Stand-in for the LC drivers' shared UI controls (outside code): edits the method's post time (off, or the minutes set).
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class PostTimeUserCtrl : ValueUserCtrl
    {
        public PostTimeUserCtrl()
            : base("Post time (min)", "PostTimeMode", "PostTimeValue")
        {
        }
    }
}
