// Stand-in for the data-analysis core libraries (outside code): the product ions of an MS/MS spectrum with their neutral masses, judged against the precursor.
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace BasicTypes
{
    public class ParentFragmentData
    {
        const double ElectronMass = 0.00054857990946;

        public class Parameter
        {
            public double[] ParentMassAccurancyCoefficients;
            public double[] FragmentMassAccurancyCoefficients;
            public IsotopeCharacteristics IsotopeCharacteristics;
            public IsolationWindow IsolationWindow;
            /// <summary>A product closer than this to the precursor's neutral mass is the precursor itself.</summary>
            public double MinNeutralLossMass;
            /// <summary>Only the most intense this many products count as fragments; 0 for all.</summary>
            public int MaxProductIonCount;
        }

        public class FragmentIon
        {
            public SpectralPeak[] SpectralPeaks;
            public short Z;
            public float Intensity;
            /// <summary>Neutral lightest-isotope mass: m/z times |z| plus z electrons.</summary>
            public double NeutralizedMass;
            public bool TrueFragment;
        }

        readonly List<FragmentIon> ions = new List<FragmentIon>();

        /// <summary>Products already grouped into isotope clusters: one lightest peak and charge each.</summary>
        public ParentFragmentData(double precursorMZ, int precursorZ, SpectralPeak[] productPeaks, int[] productZs, Parameter parameter)
        {
            Build(precursorMZ, precursorZ, productPeaks, productZs, parameter);
        }

        /// <summary>Products as single peaks, each taken at the precursor's charge sign and charge 1.</summary>
        public ParentFragmentData(SpectralPeak[] precursorPeaks, int precursorZ, SpectralPeak[] productPeaks, Parameter parameter)
        {
            var zs = new int[productPeaks == null ? 0 : productPeaks.Length];
            for (int i = 0; i < zs.Length; i++) zs[i] = precursorZ < 0 ? -1 : 1;
            Build(precursorPeaks[0].CentroidMZ, precursorZ, productPeaks, zs, parameter);
        }

        void Build(double precursorMZ, int precursorZ, SpectralPeak[] peaks, int[] zs, Parameter parameter)
        {
            if (peaks == null) return;
            double precursorMass = precursorMZ * Math.Abs(precursorZ) + precursorZ * ElectronMass;
            double minLoss = parameter == null ? 0 : parameter.MinNeutralLossMass;
            for (int i = 0; i < peaks.Length; i++)
            {
                int z = zs[i] == 0 ? (precursorZ < 0 ? -1 : 1) : zs[i];
                var ion = new FragmentIon
                {
                    SpectralPeaks = new[] { peaks[i] },
                    Z = (short)z,
                    Intensity = peaks[i].Height,
                    NeutralizedMass = peaks[i].CentroidMZ * Math.Abs(z) + z * ElectronMass
                };
                ion.TrueFragment = ion.NeutralizedMass <= precursorMass - minLoss && ion.Intensity > 0;
                ions.Add(ion);
            }
            int max = parameter == null ? 0 : parameter.MaxProductIonCount;
            if (max > 0)
            {
                var byIntensity = new List<FragmentIon>(ions);
                byIntensity.Sort((a, b) => b.Intensity.CompareTo(a.Intensity));
                for (int i = max; i < byIntensity.Count; i++) byIntensity[i].TrueFragment = false;
            }
        }

        public IList<FragmentIon> FragmentIons { get { return ions; } }
    }
}
