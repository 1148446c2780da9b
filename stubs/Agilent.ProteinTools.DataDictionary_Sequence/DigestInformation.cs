// Stand-in for the protein tools' sequence data dictionary (outside code): a piece of an in-silico digest with its target masses and modifications.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A piece of an in-silico digest with its target masses and modifications.</summary>
    public class DigestInformation : ICloneable
    {
        public string EnzymeName { get; set; }
        public string DigestLocationName { get; set; }
        public DigestLocationCollection Locations { get; set; } = new DigestLocationCollection();
        public SequenceModificationCollection Modifications { get; set; } = new SequenceModificationCollection();
        public SequenceLinkCollection Links { get; set; } = new SequenceLinkCollection();
        public string PredictedModification { get; set; }
        public ModificationCollection PredictedModificationCollection { get; set; } = new ModificationCollection();
        public double TargetMass { get; set; }
        public double TargetAvgMass { get; set; }

        /// <summary>A copy whose collections are new lists of the same entries.</summary>
        public object Clone()
        {
            var copy = (DigestInformation)MemberwiseClone();
            copy.Locations = new DigestLocationCollection();
            copy.Locations.AddRange(Locations);
            copy.Modifications = new SequenceModificationCollection();
            copy.Modifications.AddRange(Modifications);
            copy.Links = new SequenceLinkCollection();
            copy.Links.AddRange(Links);
            copy.PredictedModificationCollection = new ModificationCollection();
            foreach (Modification m in PredictedModificationCollection) copy.PredictedModificationCollection.Add(m);
            return copy;
        }
    }
}
