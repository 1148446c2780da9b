// Stand-in for the protein tools' sequence data dictionary (outside code): where a digest piece lies: chain, subsequence, first and last residue (1-based) and missed cleavages.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>Where a digest piece lies: chain, subsequence, first and last residue (1-based) and missed cleavages.</summary>
    public class DigestSeqLocation
    {
        public string ChainName { get; set; }
        public string SubSequence { get; set; }
        public int SeqStartPosition { get; set; }
        public int SeqEndPosition { get; set; }
        public int MissCleavage { get; set; }
    }
}
