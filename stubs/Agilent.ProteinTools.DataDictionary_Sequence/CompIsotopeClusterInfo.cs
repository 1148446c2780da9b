// Stand-in for the protein tools' sequence data dictionary (outside code): one isotope cluster of a measured compound.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>One isotope cluster of a measured compound.</summary>
    public class CompIsotopeClusterInfo
    {
        public double CompIsotopeClusterMonoMass { get; set; }
        public int CompIsotopeClusterZ { get; set; }
        public string CompIsotopeClusterSpecies { get; set; }
    }
}
