// Stand-in for the protein tools' sequence data dictionary (outside code): where a synthetic target lies: chain and subsequence.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>Where a synthetic target lies: chain and subsequence.</summary>
    public class SyntheticSeqLocation
    {
        public string ChainName { get; set; }
        public string SubSequence { get; set; }
    }
}
