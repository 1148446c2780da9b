// Stand-in for the third-party UI suite's filter of a grid column: the rows shown are those whose cell passes its conditions.
namespace Infragistics.Win.UltraWinGrid
{
    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridBand band, string key)
        {
            Band = band;
            Key = key;
            FilterConditions = new FilterConditionsCollection(this);
        }

        internal UltraGridBand Band { get; private set; }
        internal string Key { get; private set; }

        public UltraGridColumn Column { get { return Band.Columns[Key]; } }
        public FilterConditionsCollection FilterConditions { get; private set; }

        internal void Changed()
        {
            if (Band.Grid != null && Band.Grid.BoundList != null)
                Band.Grid.DataBind();
        }
    }
}
