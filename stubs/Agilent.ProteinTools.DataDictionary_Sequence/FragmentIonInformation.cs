// Stand-in for the protein tools' sequence data dictionary (outside code): a predicted fragment ion (b, y, immonium ...) of a precursor.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A predicted fragment ion (b, y, immonium ...) of a precursor.</summary>
    public class FragmentIonInformation
    {
        public string FragmentIonName { get; set; }
        public string FragmentIonSequence { get; set; }
        public string AAonNTerm { get; set; }
        public string AAonCTerm { get; set; }
        public double FragmentIonMass { get; set; }
        public PrecursorIonInformation precursorIon { get; set; } = new PrecursorIonInformation();
        public FragmentIonInfoDetailsCollection FragmentIonDetails { get; set; } = new FragmentIonInfoDetailsCollection();
    }
}
