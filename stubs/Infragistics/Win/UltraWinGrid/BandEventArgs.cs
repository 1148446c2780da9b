// Stand-in for the third-party UI suite's grid event data: the band concerned (its sort changed).
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public class BandEventArgs : EventArgs
    {
        public BandEventArgs(UltraGridBand band) { Band = band; }

        public UltraGridBand Band { get; private set; }
    }

    public delegate void BandEventHandler(object sender, BandEventArgs e);
}
