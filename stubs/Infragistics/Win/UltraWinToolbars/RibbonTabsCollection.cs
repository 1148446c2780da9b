// Stand-in for the third-party UI suite's list of the ribbon's tabs.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonTabsCollection : List<RibbonTab>
    {
    }
}
