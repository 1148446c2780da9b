/*
 * Tests a mass spectrometry calculation library: formula checks and masses, isotope patterns,
 * formula search by neutral mass or by isotope cluster, element-bound compatibility, MS2 precursor
 * and fragment formulas, and isotope uptake analysis. Cluster builds test spectra by calculating
 * the [M+H]+ isotope pattern of a known formula. Most tests feed those peaks back to a search
 * method and expect the same formula to be recovered. Protonated and Species describe ions for the
 * calls, and the constructor and Dispose set and restore the processor count variable around each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace Tests.P042
{
    /// <summary>An ion species as the engine's callers describe one: [M+H]+ here.</summary>
    public class Protonated : IIonSpeciesDetails
    {
        /// <summary>
        /// The ion is a single molecule, not a multimer.
        /// </summary>
        public int MultimerNumber { get { return 1; } }
        public string GainedFormula { get { return "H"; } }
        public string LostFormula { get { return null; } }
        /// <summary>
        /// One electron is removed: the added hydrogen atom becomes a proton, giving a charge of
        /// +1.
        /// </summary>
        public int ElectronCount { get { return -1; } }
    }

    public class FormulaGeneratorTests : IDisposable
    {
        static readonly double[] Accuracy = { 2e-3, 5.6e-6 };
        readonly IIonSpeciesDetails protonated = new Protonated();
        // The engine sizes its worker threads by the Windows processor count variable, read once.
        readonly string oldProcessors = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS");

        public FormulaGeneratorTests()
        {
            // The variable is set from the runtime's own count, so it exists even where the
            // operating system never defines it. xUnit runs the constructor before each test.
            Environment.SetEnvironmentVariable("NUMBER_OF_PROCESSORS", Environment.ProcessorCount.ToString());
        }

        public void Dispose()
        {
            // Passing null, when the variable was not set before, removes it again.
            Environment.SetEnvironmentVariable("NUMBER_OF_PROCESSORS", oldProcessors);
        }

        /// <summary>The first isotope peaks of a formula's [M+H]+ ion, as an instrument would centroid them.</summary>
        SpectralPeak[] Cluster(string formula, int peaks)
        {
            // Take returns fewer than the number asked for when the pattern has fewer peaks.
            return MSCalculator.CalculateIsotopePattern(formula, protonated, null).Peaks.Take(peaks).ToArray();
        }

        [Fact]
        public void CalculatorChecksFormulasAndComputesMasses()
        {
            Assert.True(MSCalculator.FormulaIsValid("C6H12O6"));
            // A formula that is all blank counts as valid.
            Assert.True(MSCalculator.FormulaIsValid(" "));
            Assert.False(MSCalculator.FormulaIsValid("C6H12Xx"));
            // The fourth argument sets the decimal places compared.
            Assert.Equal(180.06339, MSCalculator.CalculateMonoisotopicMass("C6H12O6"), 4);
            // The nominal mass is 6×12 + 12×1 + 6×16 = 180.
            Assert.Equal(180, MSCalculator.CalculateMonoisotopicNominalMass("C6H12O6"));
            // For benzene the double bond equivalent is C − H/2 + 1 = 6 − 3 + 1 = 4.
            Assert.Equal(4f, MSCalculator.CalculateDoubleBondEquivalent("C6H6"));
            // The m/z is the neutral mass plus a proton: 180.06339 + 1.00728 ≈ 181.07066.
            Assert.Equal(181.07066, MSCalculator.CalculateMonoisotopicMZ("C6H12O6", protonated), 4);
            Assert.True(MSCalculator.SymbolIsElement("D"));

            IsotopePattern pattern = MSCalculator.CalculateIsotopePattern("C6H12O6", protonated, null);
            Assert.Equal(181.07066, pattern.Peaks[0].CentroidMZ, 4);
            // The second peak is checked against a range. With six carbons at about 1.07% 13C
            // each, it comes to roughly 6.5% of the first, plus smaller shares from the other
            // isotopes.
            Assert.InRange(pattern.Peaks[1].Height / pattern.Peaks[0].Height, 0.065, 0.072);
        }

        [Fact]
        public void AnIonThatLosesWhatTheFormulaLacksIsNotCompatible()
        {
            // This is [M−H2O]+: nothing is gained, water is lost, and one electron is removed.
            var waterLoss = new Species(null, "H2O", -1);

            Assert.True(MSCalculator.IonSpeciesIsCompatible("C6H12O6", waterLoss));
            // CH4 has no oxygen, so it cannot lose water.
            Assert.False(MSCalculator.IonSpeciesIsCompatible("CH4", waterLoss));
        }

        [Fact]
        public void FormulasAreFoundForANeutralMassAndForAnIsotopeCluster()
        {
            var parameters = new FormulaGenerator.UserParameters();

            // The top-ranked candidate comes first in the result.
            IComposition[] byMass = FormulaGenerator.FindCompositions(180.06339, MassIsotopeChoice.MonoisotopicMass, parameters);
            Assert.Equal("C6H12O6", byMass[0].Formula);

            // Three peaks of glucose's [M+H]+ pattern are passed instead of a mass.
            IComposition[] byCluster = FormulaGenerator.FindCompositions(-1, Cluster("C6H12O6", 3), protonated, parameters);
            Assert.Equal("C6H12O6", byCluster[0].Formula);
            Assert.Equal(100f, byCluster[0].MatchingScore);
            // The isotope cluster rules out candidates that the mass alone allows.
            Assert.True(byCluster.Length < byMass.Length);

            // A single peak of zero height is rejected with an ArgumentException.
            Assert.Throws<ArgumentException>(() => FormulaGenerator.FindCompositions(-1, new[] { new SpectralPeak(181.07, 0) }, protonated, parameters));
        }

        [Fact]
        public void AResidueCandidateGivesBackTheMassMeasured()
        {
            // Ala-Gly-Gly (C7H13N3O4, 203.0906) as the engine builds an amino-acid candidate, scored against a mass measured
            // 1 mDa high: its lowest isotope mass from the data is the measured one.
            var engine = typeof(FormulaGenerator).Assembly;
            // Passing true lets Activator use a non-public constructor.
            object residues = Activator.CreateInstance(engine.GetType("CompositionCalculatorEngine.AminoAcidAtoms"), true);
            // Residue counts are keyed by one-letter code: one A and two G, which the formula
            // writes as "AG2".
            var candidate = (IComposition)Activator.CreateInstance(engine.GetType("CompositionCalculatorEngine.PolymerComposition"),
                new object[] { new SortedList<string, int> { { "A", 1 }, { "G", 2 } }, residues });
            // The error passed is the computed mass minus the measured mass, about 203.0906 −
            // 203.0916 = −0.0010. The mass from the data is then 203.0906 − (−0.0010) = 203.0916.
            TestUtil.Call(candidate, "SetErrors", (float)(candidate.MonoisotopicMass - 203.0916), float.NaN, float.NaN, float.NaN);

            Assert.Equal("AG2", candidate.Formula);
            Assert.Equal(203.0916, candidate.LowestIsotopeMassFromData, 4);
        }

        [Fact]
        public void TheCompatibilityTestAnswersWhetherTheBoundsAllowAFormula()
        {
            SpectralPeak[] cluster = Cluster("C6H12O6", 3);

            // Bounds on C, H and O allow C6H12O6, so a formula can be found.
            Assert.True(CompositionCompatabilityTester.CanFindFormulaForIsotopes(cluster, protonated, Accuracy, 0.1f,
                new List<ElementBounds> { new ElementBounds("C", 0, 20), new ElementBounds("H", 0, 40), new ElementBounds("O", 0, 10) }));
            // Without H or O among the bounds, no formula fits the cluster.
            Assert.False(CompositionCompatabilityTester.CanFindFormulaForIsotopes(cluster, protonated, Accuracy, 0.1f,
                new List<ElementBounds> { new ElementBounds("C", 0, 20), new ElementBounds("N", 0, 10) }));
        }

        [Fact]
        public void PrecursorFormulasExplainTheirProductIons()
        {
            // Phenylalanine [M+H]+ and three of its product ions.
            var products = new[] { new SpectralPeak(120.08078, 100f), new SpectralPeak(103.05423, 40f), new SpectralPeak(91.05423, 30f) };
            double neutralMass;
            IPrecursor[] precursors = FormulaGeneratorMS2.FindPrecursorCompositions(Cluster("C9H11NO2", 3), protonated,
                new FormulaGenerator.UserParameters(), new IsotopeCharacteristics(), products, Accuracy, out neutralMass);

            // 165.07898 is the monoisotopic mass of C9H11NO2, the ion's m/z less a proton.
            Assert.Equal(165.07898, neutralMass, 4);
            Assert.Equal("C9H11NO2", precursors[0].Formula);
            // The fragment formulas come back in the order the product peaks were given, from
            // 120.08 down to 91.05.
            Assert.Equal(new[] { "C8H10N", "C8H7", "C7H7" }, precursors[0].FragmentList.Select(f => f.PossibleFormulae[0]).ToArray());
        }

        [Fact]
        public void FragmentFormulasAreAssignedFromThePrecursorFormula()
        {
            string[] formulas;
            // The masses are passed in ascending order, and the formulas come back in that same
            // order.
            double[] predicted = new FragmentAssigner("C9H11NO2", Accuracy, false)
                .GetPredictedMzForSinglyChargedDeisotopedData(1, new List<double> { 91.05423, 103.05423, 120.08078 }, new List<double> { 30, 40, 100 }, out formulas);

            Assert.Equal(new[] { "C7H7", "C8H7", "C8H10N" }, formulas);
            Assert.Equal(91.0542, predicted[0], 3);
            // A charge of 2 is refused with a plain Exception. Assert.Throws requires that exact
            // type.
            Assert.Throws<Exception>(() => new FragmentAssigner("C9H11NO2", Accuracy, false)
                .GetPredictedMzForSinglyChargedDeisotopedData(2, new List<double> { 91.05 }, new List<double> { 1 }, out formulas));
        }

        [Fact]
        public void UptakeAnalysisSplitsALabelledMixtureIntoItsLabelledForms()
        {
            // Half the glucose carries three 13C atoms.
            var plain = Cluster("C6H12O6", 8);
            var labelled = Cluster("[13C]3C3H12O6", 5);
            var peaks = new List<SpectralPeak>();
            // Peak i sits at the monoisotopic m/z plus i × 1.00335, the 13C−12C mass difference.
            // Its height is the plain peak i plus the labelled peak i − 3. For example, peak 3 is
            // plain[3] plus labelled[0], and peak 7 is plain[7] plus labelled[4].
            for (int i = 0; i < 8; i++)
                peaks.Add(new SpectralPeak(plain[0].CentroidMZ + i * 1.00335, (i < plain.Length ? plain[i].Height : 0) + (i >= 3 && i - 3 < labelled.Length ? labelled[i - 3].Height : 0)));
            var engine = new IsotopeUptakeAnalyzerEngine();
            engine.Parameters = new IsotopeUptakeAnalyzerEngine.Userparameters();

            float rate;
            IDictionary<string, float> distribution = engine.GetDistribution(peaks, "C6H12O6", out rate);

            // Half the molecules carry 3 labelled carbons out of 6, so the rate is 0.5 × 3/6 =
            // 0.25.
            Assert.Equal(0.25f, rate, 2);
            // The keys are formulas in the engine's own spaced form.
            Assert.Equal(0.5f, distribution["C6 H12 O6"], 1);
            Assert.Equal(0.5f, distribution["C3 H12 O6 [13C]3"], 1);
            // On the mixed peaks, the composition search still ranks plain glucose first.
            Assert.Equal("C6H12O6", engine.FindCompositions(peaks)[0].Formula);
        }
    }

    public class Species : IIonSpeciesDetails
    {
        /// <summary>
        /// The electron count is signed, as in Protonated, where −1 means one electron is removed.
        /// </summary>
        public Species(string gained, string lost, int electrons) { GainedFormula = gained; LostFormula = lost; ElectronCount = electrons; }
        public int MultimerNumber { get { return 1; } }
        public string GainedFormula { get; private set; }
        public string LostFormula { get; private set; }
        public int ElectronCount { get; private set; }
    }
}
