// Stand-in for the third-party UI suite's child bands of a grid row: the grid binds flat lists, so a row has none.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class ChildBandsCollection : List<UltraGridChildBand>
    {
    }
}
