// Stand-in for the protein tools' sequence data dictionary (outside code): a protein, peptide or oligonucleotide: its chains, fixed modifications and links, digestion reagents, and masses.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A protein, peptide or oligonucleotide: its chains, fixed modifications and links, digestion reagents, and masses.</summary>
    public class SequenceInformation
    {
        public string SequenceName { get; set; }
        public E_SEQUENCE_TYPE SequenceType { get; set; }
        public string[] Chains { get; set; } = new string[0];
        public string[] Sequences { get; set; } = new string[0];
        public SequenceModificationCollection Modifications { get; set; } = new SequenceModificationCollection();
        public SequenceLinkCollection Links { get; set; } = new SequenceLinkCollection();
        public string[] Reagents { get; set; } = new string[0];
        public long SequenceMissedCleavage { get; set; }
        public string SequenceFormula { get; set; }
        public double SequenceMonoMass { get; set; }
        public double SequenceAvgMass { get; set; }
    }
}
