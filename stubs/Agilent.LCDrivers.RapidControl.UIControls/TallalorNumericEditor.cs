// Stand-in for the LC drivers' shared UI controls (outside code): the numeric editor of the LC drivers.
namespace Agilent.LCDrivers.RapidControl.UIControls
{
    public class TallalorNumericEditor : Infragistics.Win.UltraWinEditors.UltraNumericEditor
    {
    }
}
