// Stand-in for the LC drivers' shared UI controls (outside code): the timetable editor of an external contacts entry.
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class TTExternalContacts : System.Windows.Forms.UserControl
    {
    }
}
