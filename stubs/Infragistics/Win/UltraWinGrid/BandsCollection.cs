// Stand-in for the third-party UI suite's grid bands (the designer adds them through the layout's BandsSerializer).
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class BandsCollection : List<UltraGridBand>
    {
        /// <summary>Adds a band; one of a level the grid has already (its first band, made before the designer's) takes its place.</summary>
        public new void Add(UltraGridBand band)
        {
            int at = FindIndex(b => b.Index == band.Index);
            if (at < 0)
                base.Add(band);
            else
                this[at] = band;
        }
    }
}
