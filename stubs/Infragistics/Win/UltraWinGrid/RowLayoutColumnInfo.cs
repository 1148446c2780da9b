// Stand-in for the third-party UI suite's placement of a column in a band's row layout (origin and span in layout
// cells, preferred and minimum cell size, sizing).
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public Size PreferredCellSize { get; set; }
        public Size MinimumCellSize { get; set; }
        public RowLayoutSizing AllowCellSizing { get; set; }
    }
}
