// Stand-in for the third-party UI suite's list of a ribbon tab's groups.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonGroupsCollection : List<RibbonGroup>
    {
    }
}
