// Stand-in for the protein tools' sequence data dictionary (outside code): a synthetic target matched to a measured compound.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A synthetic target matched to a measured compound.</summary>
    public class SyntheticMatchInformation
    {
        public E_MATCH_MASS_SETS Description { get; set; }
        public SyntheticLocationCollection SyntheticLocations { get; set; } = new SyntheticLocationCollection();
        public SequenceModificationCollection Modifications { get; set; } = new SequenceModificationCollection();
        public SequenceLinkCollection Links { get; set; } = new SequenceLinkCollection();
        public string PredictedModification { get; set; }
        public SequenceModificationCollection PredictedModificationCollection { get; set; } = new SequenceModificationCollection();
        public double TheoreticalMass { get; set; }
        public double MeasuredMass { get; set; }
        public double DeltaPPM { get; set; }
        public double AreaAbundance { get; set; }
        public double RetentionTime { get; set; }
        public double RetentionTimePeakWidth { get; set; }
        public CompIsotopeClusterInfo[] IsotopeClusters { get; set; }
        public List<MSMSSpectrum> cpdMSMSSpectra { get; set; }
        public List<BioMatchMsMsDetails> BioMatchMsMsDetails { get; set; } = new List<BioMatchMsMsDetails>();
    }
}
