// Stand-in for the third-party UI suite's grid data error details: the cell whose value was refused.
namespace Infragistics.Win.UltraWinGrid
{
    public class DataErrorInfo
    {
        public DataErrorInfo(UltraGridCell cell) { Cell = cell; }

        public UltraGridCell Cell { get; private set; }
    }
}
