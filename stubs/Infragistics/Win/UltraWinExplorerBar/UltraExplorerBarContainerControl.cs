// Stand-in for the third-party UI suite's explorer bar group's container (a plain WinForms panel).
namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBarContainerControl : System.Windows.Forms.Panel
    {
    }
}
