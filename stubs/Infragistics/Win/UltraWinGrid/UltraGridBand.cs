// Stand-in for the third-party UI suite's grid band: the columns of one level of bound rows and its display settings.
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection();
            Override = new UltraGridOverride();
        }

        public string Key { get; private set; }
        public ColumnsCollection Columns { get; private set; }
        public UltraGridOverride Override { get; private set; }
        public bool GroupHeadersVisible { get; set; }
    }
}
