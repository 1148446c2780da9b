// Stand-in for the LC drivers' shared UI controls (outside code): shows the method's post time.
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class PostTimeUserCtrl : ValueUserCtrl
    {
    }
}
