// Stand-in for the protein tools' sequence data dictionary (outside code): a link (cross-link) between two sites of a sequence.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A link (cross-link) between two sites of a sequence.</summary>
    public class SequenceLinks
    {
        public string LinkName { get; set; }
        public string LinkStartPosition { get; set; }
        public string LinkEndPosition { get; set; }
    }
}
