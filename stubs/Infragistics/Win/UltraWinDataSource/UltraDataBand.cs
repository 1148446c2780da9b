// Stand-in for the third-party UI suite's data source band: the columns of the data source's rows.
namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataBand
    {
        public UltraDataColumnsCollection Columns { get; private set; } = new UltraDataColumnsCollection();
    }
}
