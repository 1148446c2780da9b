// Stand-in for the third-party UI suite's label control (a plain WinForms label).
namespace Infragistics.Win.Misc
{
    public class UltraLabel : System.Windows.Forms.Label
    {
    }
}
