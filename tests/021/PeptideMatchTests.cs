/*
 * Exercises PeptideMatch on small peptide, protein and oligonucleotide sequences, matching them to
 * compounds and building impurity, digest, truncation and fragment ion target lists. Each test
 * builds its sequence through Sequence, which runs ComputeAllSequenceInfo and copies the formula
 * and masses into the sequence before any matching call. Compounds come from Compound, and the
 * allowed mass sets come from ChemDataDictionary, wrapped by Sets. All matches share one
 * MatchParameters: a 10 ppm window, 20 ppm for MS/MS, and UseTopPeak 25. Each test instance
 * creates its own DictionaryHome and disposes it in Dispose, or in the constructor if construction
 * fails.
 */
using System;
using System.Linq;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;
using Agilent.ProteinTools.PeptideServer;
using Tests.P038;
using Xunit;

namespace Tests.P021
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, so these never overlap other classes in
    /// the Registry collection.
    /// </summary>
    [Collection("Registry")]
    public class PeptideMatchTests : IDisposable
    {
        // The matcher reads the shared dictionary (loaded once per process) from a customer home with the shipped preset.
        readonly DictionaryHome home = new DictionaryHome();
        readonly PeptideMatch matcher;
        readonly ChemDataDictionary dictionary;
        /// <summary>
        /// Shared by every match call; only the windows and UseTopPeak are set.
        /// </summary>
        readonly MatchParameters parameters = new MatchParameters
        {
            Window = 10, WindowType = E_MASSWINDOWTYPE.PPM, WindowMSMS = 20, WindowTypeMSMS = E_MASSWINDOWTYPE.PPM, UseTopPeak = 25
        };

        public PeptideMatchTests()
        {
            // If a constructor throws, xUnit has no instance to dispose. The home is therefore
            // disposed here before rethrowing.
            try
            {
                matcher = new PeptideMatch();
                dictionary = new ChemDataDictionary();
            }
            catch
            {
                home.Dispose();
                throw;
            }
        }

        public void Dispose() { home.Dispose(); }

        /// <summary>A sequence with its formula and masses filled in, as the program fills them before matching.</summary>
        SequenceInformation Sequence(E_SEQUENCE_TYPE type, string residues, params string[] reagents)
        {
            // A single chain named A, which is why modification positions below read A plus a
            // residue number. The reagents are passed through as given; Trypsin is used for the
            // protein tests.
            var seq = new SequenceInformation { SequenceName = "s", SequenceType = type, Chains = new[] { "A" }, Sequences = new[] { residues }, Reagents = reagents };
            string formula; double mono, avg, apex;
            // The apex value is computed but not stored; only the formula, monoisotopic mass and
            // average mass are copied.
            matcher.ComputeAllSequenceInfo(seq, out formula, out mono, out avg, out apex);
            seq.SequenceFormula = formula;
            seq.SequenceMonoMass = mono;
            seq.SequenceAvgMass = avg;
            return seq;
        }

        static CompoundInformation Compound(double mass, double retentionTime, double area)
        {
            // Monoisotopic and average mass are set to the same value; every compound peak is 0.1
            // wide.
            return new CompoundInformation
            {
                AlgorithmName = "Find by features", CompoundMonoMass = mass, CompoundAvgMass = mass,
                CompoundArea = area, CompoundRetentionTime = retentionTime, CompoundRetentionTimePeakWidth = 0.1
            };
        }

        static MatchSetCollection Sets(E_MATCH_MASS_SETS[] sets)
        {
            // Copies the dictionary's enum array into the collection type the match methods take.
            var collection = new MatchSetCollection();
            collection.AddRange(sets);
            return collection;
        }

        [Fact]
        public void SequenceInformationGivesFormulaAndMasses()
        {
            string formula; double mono, avg, apex;
            matcher.ComputeAllSequenceInfo(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"), out formula, out mono, out avg, out apex);

            // PEPTIDE comes to C34H53N7O15, with a monoisotopic mass of 799.36 to three decimals.
            Assert.Equal("C34H53N7O15", formula);
            Assert.Equal(799.3600, mono, 3);
            System.Collections.SortedList elements;
            // The element list is a SortedList keyed by element symbol; its 34 carbons agree with
            // the formula.
            matcher.GetSeqInfoElementList(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"), out elements);
            Assert.Equal(34, elements["C"]);
        }

        [Fact]
        public void ASyntheticPeptideIsMatchedToItsCompoundAndItsPurityReported()
        {
            double purity, width; CompIsotopeClusterInfo[] clusters;
            // One compound sits at the peptide's mass with area 1000, the other at 500.25 with
            // area 100.
            SyntheticMatchInformationCollection matches = matcher.MatchSynthetic(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"),
                new[] { Compound(799.3600, 5, 1000), Compound(500.25, 6, 100) }, parameters, Sets(dictionary.GetMatchSetsForSynthetic()),
                out purity, out width, out clusters);

            // Purity is the matched compound's share of total area: 100 × 1000 / 1100 ≈ 90.909.
            Assert.Equal(100 * 1000 / 1100.0, purity, 3);
            // The matched compound carries the peptide's theoretical mass; the unmatched one is
            // still reported, with theoretical mass 0.
            SyntheticMatchInformation intact = matches.Single(m => m.TheoreticalMass > 0);
            Assert.Equal(799.36, intact.MeasuredMass, 3);
            Assert.Equal(0, matches.Single(m => m.TheoreticalMass == 0).MeasuredMass - 500.25, 6);
        }

        [Fact]
        public void TheImpurityTargetListsOfASyntheticPeptide()
        {
            SyntheticInformationCollection intact, missing, extra, fmoc, tboc;
            matcher.GetIntactPeptideInfo(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"), out intact);
            Assert.Equal(799.3600, intact[0].TheoreticalMass, 3);

            // One missing-residue target per residue of PEPTIDE, seven in all; index 3 is the
            // fourth residue, the threonine.
            matcher.GetMissingAATargetList(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"), intact[0], out missing);
            Assert.Equal(7, missing.Count);
            // Without the threonine: minus its residue mass 101.048.
            Assert.Equal(799.3600 - 101.0477, missing[3].TheoreticalMass, 3);
            matcher.GetExtraAATargetList(intact[0], out extra);
            Assert.NotEmpty(extra);
            matcher.GetFmocTargetList(intact[0], out fmoc);
            matcher.GetTbocTargetList(intact[0], out tboc);
            // The Fmoc target is the intact mass plus 222.0681, and the tBoc target's modification
            // text begins with 1*tBoc.
            Assert.Equal(799.3600 + 222.0681, fmoc.Single().TheoreticalMass, 3);
            Assert.StartsWith("1*tBoc", tboc.Single().PredictedModification);
        }

        [Fact]
        public void AMissingOrExtraResidueMovesTheModificationsAfterIt()
        {
            SequenceInformation peptide = Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE");
            SyntheticInformationCollection intact, missing, extra;
            // The modification is added to the intact entry itself, and the target lists below are
            // derived from that entry.
            matcher.GetIntactPeptideInfo(peptide, out intact);
            // a phosphorylation on the threonine, the fourth residue of chain A
            intact[0].Modifications.Add(new SequenceModification("Phosphorylation", "A4", false));

            matcher.GetMissingAATargetList(peptide, intact[0], out missing);
            // without the first proline the threonine is the third residue, and the average mass loses the proline's
            Assert.Equal("A3", missing[0].Modifications.Single().ModificationPosition);
            // Only a range is asserted for the average mass drop, 97.0 to 97.2.
            Assert.InRange(intact[0].TheoreticalAvgMass - missing[0].TheoreticalAvgMass, 97.0, 97.2);

            // The extra-residue list takes only the intact entry, not the sequence.
            matcher.GetExtraAATargetList(intact[0], out extra);
            // with the first proline twice the threonine is the fifth residue
            Assert.Equal("A5", extra[0].Modifications.Single().ModificationPosition);
        }

        [Fact]
        public void ADigestIsMatchedWithAndWithoutAPredictedModification()
        {
            SequenceInformation protein = Sequence(E_SEQUENCE_TYPE.PROTEIN, "MPEPTIDEKAAGRPLLK", "Trypsin");
            // The test takes this as the mass of MPEPTIDEK, the digest peptide asserted below.
            double peptide = 1058.4954;

            // The second compound is 79.96633 heavier and elutes later at 4.5 minutes. It is
            // expected to match as that peptide with one predicted phosphorylation, while the
            // first matches as a plain digest peptide.
            DigestMatchInformationCollection matches = matcher.MatchDigest(protein,
                new[] { Compound(peptide, 4, 500), Compound(peptide + 79.96633, 4.5, 50) },
                parameters, Sets(dictionary.GetMatchSetsForProteinDigest()), new[] { "Phosphorylation" }, 3000);

            DigestMatchInformation plain = matches.Single(m => m.Description == E_MATCH_MASS_SETS.FULLDIGEST);
            Assert.Equal("MPEPTIDEK", plain.Locations[0].SubSequence);
            DigestMatchInformation phospho = matches.Single(m => m.Description == E_MATCH_MASS_SETS.PREDPTM);
            Assert.Equal("1 Phosphorylation", phospho.PredictedModification);
            Assert.Equal(peptide + 79.96633, phospho.MeasuredMass, 3);
        }

        [Fact]
        public void AnIntactProteinAndAnOligonucleotideAreMatched()
        {
            SequenceInformation protein = Sequence(E_SEQUENCE_TYPE.PROTEIN, "MPEPTIDEKAAGRPLLK", "Trypsin");
            SyntheticInformationCollection proteinInfo;
            matcher.GetIntactProteinInfo(protein, out proteinInfo);
            // The compound is placed exactly at the intact protein's theoretical mass and no
            // modifications are passed, so the single match falls in the normal mass set.
            SyntheticMatchInformationCollection proteins = matcher.MatchProtein(protein, new[] { Compound(proteinInfo[0].TheoreticalMass, 3, 100) },
                parameters, Sets(dictionary.GetMatchSetsForProtein()), new string[0]);
            Assert.Equal(E_MATCH_MASS_SETS.NORMAL_MASS_SET, proteins.Single().Description);

            SequenceInformation oligo = Sequence(E_SEQUENCE_TYPE.OLIGONUCLEOTIDE, "ACGT");
            SyntheticInformationCollection oligoInfo, truncations;
            matcher.GetIntactOligoInfo(oligo, out oligoInfo);
            matcher.GetOligoTruncations(oligo, oligoInfo[0], out truncations);
            // ACGT yields four truncation targets.
            Assert.Equal(4, truncations.Count);
            // As with the protein, the compound is put at the intact oligonucleotide's mass, and
            // its one match is described as Intact.
            SyntheticMatchInformationCollection oligos = matcher.MatchOligonucleotide(oligo, new[] { Compound(oligoInfo[0].TheoreticalMass, 3, 100) },
                parameters, Sets(dictionary.GetMatchSetsForOligoNucleotide()));
            Assert.Equal(E_MATCH_MASS_SETS.Intact, oligos.Single().Description);
        }

        [Fact]
        public void FragmentIonsOfASyntheticPeptide()
        {
            FragmentIonInformationCollection fragments;
            matcher.GetPredictedMSMSFragmentIonsForSyntheticPeptide(Sequence(E_SEQUENCE_TYPE.PEPTIDE, "PEPTIDE"), 2, out fragments);

            // Finds the fragment by name, then its detail for charge z; Single throws if either is
            // missing or repeated.
            Func<string, int, double> mz = (name, z) => fragments.Single(f => f.FragmentIonName == name).FragmentIonDetails.Single(d => d.FragmentIonZ == z).FragmentIonMZ;
            Assert.Equal(227.1026, mz("b2", 1), 3);
            Assert.Equal(148.0604, mz("y1", 1), 3);
            // The doubly charged y1 is (singly charged m/z + 1.00728) / 2.
            Assert.Equal((148.0604 + 1.00728) / 2, mz("y1", 2), 3);
            // The y1-H2O ion sits 18.0106 below y1.
            Assert.Equal(148.0604 - 18.0106, mz("y1-H2O", 1), 3);
            // The P fragment is read from its first detail, without choosing a charge.
            Assert.Equal(70.0651, fragments.Single(f => f.FragmentIonName == "P").FragmentIonDetails[0].FragmentIonMZ, 3);
        }
    }
}
