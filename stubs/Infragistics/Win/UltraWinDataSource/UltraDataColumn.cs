// Stand-in for the third-party UI suite's data source column: a keyed field of the data source's rows.
namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumn
    {
        public UltraDataColumn(string key) { }
    }
}
