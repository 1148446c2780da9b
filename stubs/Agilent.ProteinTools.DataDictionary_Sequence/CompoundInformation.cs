// Stand-in for the protein tools' sequence data dictionary (outside code): a measured compound: masses, retention, area, isotope clusters and MS/MS spectra.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    /// <summary>A measured compound: masses, retention, area, isotope clusters and MS/MS spectra.</summary>
    public class CompoundInformation
    {
        public string AlgorithmName { get; set; }
        public double CompoundMonoMass { get; set; }
        public double CompoundAvgMass { get; set; }
        public double CompoundArea { get; set; }
        public double CompoundRetentionTime { get; set; }
        public double CompoundRetentionTimePeakWidth { get; set; }
        public CompIsotopeClusterInfo[] CompIsotopeClusters { get; set; }
        public List<MSMSSpectrum> cpdMSMSSpectra { get; set; } = new List<MSMSSpectrum>();
    }
}
