// Stand-in for the third-party UI suite's child band of a grid row: the child rows of one band.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridChildBand
    {
        public List<UltraGridRow> Rows { get; } = new List<UltraGridRow>();
    }
}
