// Stand-in for the protein tools' sequence data dictionary (outside code): a synthetic peptide target (intact or an impurity) with its masses and modifications.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A synthetic peptide target (intact or an impurity) with its masses and modifications.</summary>
    public class SyntheticInformation
    {
        public E_MATCH_MASS_SETS Description { get; set; }
        public SyntheticLocationCollection SyntheticLocations { get; set; } = new SyntheticLocationCollection();
        public SequenceModificationCollection Modifications { get; set; } = new SequenceModificationCollection();
        public SequenceLinkCollection Links { get; set; } = new SequenceLinkCollection();
        public string PredictedModification { get; set; }
        public ModificationCollection PredictedModificationCollection { get; set; } = new ModificationCollection();
        public double TheoreticalMass { get; set; }
        public double TheoreticalAvgMass { get; set; }
    }
}
