// Stand-in for the protein tools' sequence data dictionary (outside code): the MS/MS evidence of a match: precursor, scan settings, matched fragments and scores.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>The MS/MS evidence of a match: precursor, scan settings, matched fragments and scores.</summary>
    public class BioMatchMsMsDetails
    {
        public double PrecursorMZ { get; set; }
        public double PrecursorTargetedMZ { get; set; }
        public int PrecursorZ { get; set; }
        public double CollisionEnergy { get; set; }
        public double FragmentorVoltage { get; set; }
        public int BIonCount { get; set; }
        public int YIonCount { get; set; }
        public double MatchedIonScore { get; set; }
        public double SPI { get; set; }
        public double BioMSMSScore { get; set; }
        public List<BioMatchProductIon> Fragments { get; set; } = new List<BioMatchProductIon>();
    }
}
