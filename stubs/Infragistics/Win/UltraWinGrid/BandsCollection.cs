// Stand-in for the third-party UI suite's grid bands (the designer adds them through the layout's BandsSerializer).
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class BandsCollection : List<UltraGridBand>
    {
    }
}
