/*
 * Tests the chemical data dictionary against a private customer home built by DictionaryHome. That
 * home holds the shipped preset peptide dictionary, an empty custom folder, and a registry
 * CustomerHome value pointing at it. Each test builds new ChemDataDictionary instances, which read
 * preset and custom files from that home. Saves go to the custom file and are read back by later
 * instances, so save order matters. The test class belongs to the "Registry" collection because it
 * changes a shared registry value.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Agilent.MassSpectrometry.DataAnalysis;
using Microsoft.Win32;
using Xunit;

namespace Tests.P038
{
    /// <summary>A customer home of its own with the shipped preset dictionary, named in the registry for the test's time.</summary>
    public sealed class DictionaryHome : IDisposable
    {
        // The key as the system services stand-in spells it (Mono keeps one value cache per spelling).
        static readonly string Key = @"HKEY_LOCAL_MACHINE\" + (string)typeof(AGTPICSYSSERVICESLib.UtilityClass)
            .GetMethod("Constant", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "AGTPIC_AGILENT_MASSHUNTER" });
        /// <summary>
        /// A fresh folder for each instance; xUnit makes a new test-class instance, and so a new
        /// home, for every test.
        /// </summary>
        public readonly string Dir = TestUtil.TempDir();

        public DictionaryHome()
        {
            // A constructor that throws never reaches Dispose, so the folder and links are removed
            // here before rethrowing.
            try { Build(); }
            catch { Remove(); throw; }
            // The registry is changed only after Build succeeds. Substring drops the hive prefix
            // up to the first backslash, leaving the key path that SetRegistry takes.
            TestUtil.SetRegistry(Key.Substring(Key.IndexOf('\\') + 1), "CustomerHome", Dir);
        }

        void Build()
        {
            // The shipped dictionary sits beside the test binaries.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChemicalDataDictionary");
            // The preset and custom folders each get a real folder plus a link spelled with
            // backslashes.
            foreach (string kind in new[] { "preset", "custom" })
            {
                string real = Path.Combine(Dir, "ChemicalDataDictionary", kind, "B.06.00");
                Directory.CreateDirectory(real);
                // The code joins its folders with backslashes: under Mono those name one literal folder when
                // writing, real folders when XML is read; the literal name is linked to the real folder.
                Process.Start("ln", "-s \"" + real + "\" \"" + Path.Combine(Dir, @"ChemicalDataDictionary\" + kind + @"\B.06.00") + "\"").WaitForExit();
            }
            // Only the peptide preset is copied; the custom folder starts empty, and the first
            // test checks that loading creates its file.
            File.Copy(Path.Combine(shipped, "preset", "B.06.00", "datadictionarypreset_peptide.xml"),
                Path.Combine(Dir, "ChemicalDataDictionary", "preset", "B.06.00", "datadictionarypreset_peptide.xml"));
        }

        /// <summary>
        /// Path of a file in the real custom folder, where saves land.
        /// </summary>
        public string Custom(string file) { return Path.Combine(Dir, "ChemicalDataDictionary", "custom", "B.06.00", file); }

        /// <summary>Removes the home with its links (the registry value is put back after the test).</summary>
        public void Dispose() { Remove(); }

        /// <summary>
        /// Removes the tree and its links through the shell and waits, so the folder is gone before
        /// the next test builds its own.
        /// </summary>
        void Remove() { Process.Start("rm", "-rf \"" + Dir + "\"").WaitForExit(); }
    }

    [Collection("Registry")]
    public class ChemDataDictionaryTests : IDisposable
    {
        /// <summary>
        /// The home is built before each test and removed by Dispose after it.
        /// </summary>
        readonly DictionaryHome home = new DictionaryHome();

        public void Dispose() { home.Dispose(); }

        [Fact]
        public void LoadingMergesThePresetAndMakesAnEmptyCustomDictionary()
        {
            var dd = new ChemDataDictionary();

            // The merged table holds 22 amino-acid rows while GetAllAminoAcid gives 20, so that
            // list is not a plain row count.
            Assert.Equal(22, dd.GetDataDictionary().Tables["AminoAcidTable"].Rows.Count);
            Assert.True(File.Exists(home.Custom("datadictionarycustom_peptide.xml")));
            Assert.Equal(20, dd.GetAllAminoAcid().Length);
            // Reloading gives the same reagent rows as the first load.
            Assert.Equal(dd.GetDataDictionary().Tables["ReagentTable"].Rows.Count, dd.ReLoadDataDictionary().Tables["ReagentTable"].Rows.Count);
        }

        [Fact]
        public void LookupsGiveTypedItemsWithTheirMasses()
        {
            var dd = new ChemDataDictionary();

            IElement carbon = dd.GetElement("C");
            // The second argument is the number of decimal places compared: 6 for the monoisotopic
            // mass, 3 for the average.
            Assert.Equal(12.0, carbon.ElementMonoMass, 6);
            Assert.Equal(12.0107, carbon.ElementAvgMass, 3);
            Assert.Equal("Lysine", dd.GetAminoAcid("K").AminoAcidName);
            IModification ox = dd.GetModification("Oxidation");
            Assert.Equal("M", ox.ModificationSpecificity);
            Assert.Equal(15.9949, ox.ModificationDeltaMass, 4);
            Assert.Equal("[KR][^P]", dd.GetReagent("Trypsin").ReagentCleavageRule);
            Assert.Equal("C", dd.GetLink("Cysteine disulphide bond").LinkSpecificity);
            Assert.Equal(new[] { "Fmoc" }, dd.GetAllFmoc());
            Assert.Equal(3, dd.GetPredictedModificationMaxLimit().ProteinMaxLimit);
            Assert.Equal(4, dd.GetMatchSetsForProteinDigest().Length);
            // An unknown name gives null rather than throwing.
            Assert.Null(dd.GetModification("No such modification"));
        }

        [Fact]
        public void FormulasAndMassesOfSequencesAndFormulas()
        {
            var dd = new ChemDataDictionary();

            string formula;
            // One sequence string, "PEPTIDE", gives the formula C34H53N7O15, whose monoisotopic
            // mass is checked next.
            dd.GetSequenceFormula(E_SEQUENCE_TYPE.PEPTIDE, new[] { "PEPTIDE" }, true, out formula);
            Assert.Equal("C34H53N7O15", formula);
            double mono, avg, apex;
            dd.GetFormulaMass(formula, out mono, out avg, out apex);
            Assert.Equal(799.3600, mono, 3);
            // Going from H to CH3 adds CH2: 12 + 2 × 1.007825 ≈ 14.0157.
            dd.ComputeDeltaMass("H", "CH3", out mono, out avg, out apex);
            Assert.Equal(14.0157, mono, 4);
            SortedList counts;
            // The counts list is keyed by element symbol; glucose C6H12O6 holds 12 H.
            Assert.True(dd.GetElementCountsList("C6H12O6", out counts));
            Assert.Equal(12, counts["H"]);
            string[] elements; int[] n;
            // An unknown symbol "Xx" in a formula, or an unknown residue X in a sequence, throws
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => dd.ValidateParseFormula("C6Xx2", out elements, out n));
            Assert.Throws<ArgumentOutOfRangeException>(() => dd.GetSequenceFormula(E_SEQUENCE_TYPE.PEPTIDE, new[] { "PEPXIDE" }, true, out formula));
        }

        [Fact]
        public void UserEntriesAreSavedToTheCustomDictionaryAndReadBack()
        {
            var dd = new ChemDataDictionary();
            // A modification adding one O, whose delta mass is read back as 15.9949, the
            // monoisotopic mass of oxygen.
            dd.AddModification(new Modification("Hydroxylation", "", "O", "PK", 0, 0, E_ITEMTYPE.E_USER_DEFINE));
            dd.SaveCustomDataDictionary();
            // The reported latest write time must equal the custom file's own last-write time.
            DateTime written = ChemDataDictionary.GetLatestDictionaryWriteTime();

            var again = new ChemDataDictionary();
            IModification mod = again.GetModification("Hydroxylation");
            Assert.Equal(E_ITEMTYPE.E_USER_DEFINE, mod.ModificationType);
            Assert.Equal("PK", mod.ModificationSpecificity);
            Assert.Equal(15.9949, mod.ModificationDeltaMass, 4);
            Assert.Equal(File.GetLastWriteTime(home.Custom("datadictionarycustom_peptide.xml")), written);

            // Deleting on its own is not enough; the dictionary must be saved again before a new
            // instance stops finding the entry.
            again.DeleteModification("Hydroxylation");
            again.SaveCustomDataDictionary();
            Assert.Null(new ChemDataDictionary().GetModification("Hydroxylation"));
        }

        [Fact]
        public void AModificationReadOnceIsReadAgainByItsNameAndAsChanged()
        {
            var dd = new ChemDataDictionary();
            dd.AddModification(new Modification("Hydroxylation", "", "O", "P", 0, 0, E_ITEMTYPE.E_USER_DEFINE));
            Assert.Equal("P", dd.GetModification("Hydroxylation").ModificationSpecificity);
            // A trailing space in the name still finds the entry.
            Assert.Equal("P", dd.GetModification("Hydroxylation ").ModificationSpecificity);

            // The entry is replaced by name; the later lookup must see the new specificity.
            dd.ModifyModification("Hydroxylation", new Modification("Hydroxylation", "", "O", "PK", 0, 0, E_ITEMTYPE.E_USER_DEFINE));
            Assert.Equal("PK", dd.GetModification("Hydroxylation").ModificationSpecificity);
        }

        [Fact]
        public void ThePresetSchemaIsWrittenBesideTheDictionary()
        {
            // The schema file datadictionarypreset_peptide_test.xml is written into the preset
            // folder of the home.
            new ChemDataDictionary().CreatePresetDataDictionary();

            Assert.True(File.Exists(Path.Combine(home.Dir, "ChemicalDataDictionary", "preset", "B.06.00", "datadictionarypreset_peptide_test.xml")));
        }
    }
}
