// Stand-in for the third-party UI suite's tab page: the page of controls one tab shows.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabPageControl : TabPage
    {
    }
}
