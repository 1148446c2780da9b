/*
 * Checks the optimizer's input validator against an adapter whose parameter ranges, mass range,
 * model and folder roots are fixed in memory, with every folder rooted under one temp Home. xUnit
 * builds a fresh class instance for each test, so each test gets a new adapter and a new
 * validator, built on it in the constructor, and a test that changes Model affects only itself.
 * Methods are written as folders holding a 192_1.xml that names a tune file, and databases come
 * from OptimizerDatabase.Create. Single-error checks report through the shared error field, which
 * each call overwrites, so every assert on it reads the call just before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AGTQQQSHAREDTYPESLib;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.OptimizerDataValidator;
using Tests.P056;
using Xunit;

namespace Tests.P047
{
    /// <summary>
    /// The optimizer's input validator as the input wizard creates it, on the adapter of a connected QQQ (its parameter
    /// ranges, model and source; the driver that would give them is not on this machine), with an optimizer database,
    /// methods and a tune file made in temp folders.
    /// </summary>
    [Collection("Registry")]
    public class OptDataValidatorTests
    {
        /// <summary>The adapter's answers for a connected QQQ (a 6460 unless set) with an ESI source; a sampler that writes positions in capitals.</summary>
        sealed class ConnectedQQQ : IOptVoyagerAdapter
        {
            /// <summary>
            /// The trailing slash lets every other path here be built by plain concatenation, such
            /// as Home + "methods/", and all the homes the adapter reports share this one temp
            /// root.
            /// </summary>
            public string Home = TestUtil.TempDir() + "/";

            /// <summary>
            /// Fragmentor is 50 to 250 in steps of 5 and collision energy is 0 to 100 in steps of
            /// 1. Every other parameter falls to 0 to 8 in steps of 1, which matches the [0-8] in
            /// the cell accelerator message further down: 7 passes there and 9 fails.
            /// </summary>
            public SteppedRange GetParamRange(MSParameterType paramID)
            {
                switch (paramID)
                {
                    case MSParameterType.PARAM_FRAGMENTOR: return new SteppedRange { low = 50, high = 250, step = 5 };
                    case MSParameterType.PARAM_COLLENERGY: return new SteppedRange { low = 0, high = 100, step = 1 };
                    default: return new SteppedRange { low = 0, high = 8, step = 1 };
                }
            }

            /// <summary>
            /// Upper-cases the position, so the position the validator returns shows that it went
            /// through the adapter: "p1-a1" comes back as "P1-A1".
            /// </summary>
            public string ValidateVialPositionString(string posString) { return posString.ToUpperInvariant(); }
            /// <summary>
            /// A mass range of 5 to 1400 makes 194.08 pass and 1500 fail, and it puts an unset
            /// minimum scan mass of 0 below the range.
            /// </summary>
            public SteppedRange InstrumentMassRange { get { return new SteppedRange { low = 5, high = 1400, step = 0.1f }; } }
            /// <summary>
            /// Model is a mutable field, so a test can switch the model after the validator is
            /// built; the validator reads it through MSModel, and the later checks do change with
            /// it.
            /// </summary>
            public string Model = "G6460A";
            public string MSModel { get { return Model; } }
            public MSSourceType SourceInstalled { get { return MSSourceType.ESI_TBA_Source; } }
            public string GetMHCustomerHome() { return Home; }
            public string VoyagerCustomerHome { get { return Home; } }
            public void Init() { }
            public string GetMHInstallHome() { return Home; }
            public string GetOptimatorInstallHome() { return Home; }
            public SIGNALBUFFERSERVICELib.IChemSignalBuffer GetSBS() { return null; }
            /// <summary>
            /// A validator path that reaches any of these three fails the test with
            /// NotSupportedException instead of receiving made-up data.
            /// </summary>
            public void GetMethodInfo(string methodFullPath, out METHOD_INFO methodInfo) { throw new NotSupportedException(); }
            public void GetAvailableSourceInfo(out Array arrTypeID, out Array arrNames) { throw new NotSupportedException(); }
            public bool UpdateWorklist(string worklistPath, Dictionary<string, string> mapSampleGroupVsMethods) { throw new NotSupportedException(); }
            public bool IsAcquisitionInTuneMode() { return false; }
            public string VoyagerHome { get { return Home; } }
            public string VoyagerMethodHome { get { return Home + "methods/"; } }
            public string VoyagerDataHome { get { return Home + "data/"; } }
            public string OptimatorDataHome { get { return Home + "data/Optimizer/"; } }
            /// <summary>
            /// The instrument reports ready, engines running and no run in progress, and the
            /// tune-mode check above returns false, so no instrument-state check blocks validation.
            /// </summary>
            public bool InstrumentReadyState { get { return true; } }
            public bool EnginesRunning { get { return true; } }
            public bool RunInProgress { get { return false; } }
        }

        readonly ConnectedQQQ qqq = new ConnectedQQQ();
        readonly IOptDataValidator validator;
        string error;

        /// <summary>
        /// The validator keeps this adapter, so a later change to qqq.Model is seen by the checks
        /// that follow.
        /// </summary>
        public OptDataValidatorTests() { validator = new OptDataValidator(qqq); }

        /// <summary>A method folder with its 192_1.xml naming a tune file.</summary>
        string Method(string name, string tuneFile)
        {
            // The path has no trailing slash, and the XML file goes inside it, so the folder
            // itself is what the validator is given.
            string method = qqq.Home + "methods/" + name;
            // The method XML holds only the tune file name and an empty timeSegments element. That
            // is enough for ValidateMethodName to accept it and for IsFastScanMethod to find the
            // tune file.
            TestUtil.Write(method + "/192_1.xml", "<QqqMethod><tuneFile>" + tuneFile + "</tuneFile><timeSegments /></QqqMethod>");
            return method;
        }

        [Fact]
        public void ValidatesTheDatabaseFolder()
        {
            // A fresh database for this test, so the checks never see another test's files.
            string db = OptimizerDatabase.Create();
            Assert.True(validator.ValidateDatabaseName(db, out error));
            // The default database as 068 ships it.
            Assert.True(validator.ValidateDatabaseName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../068_AgilentMassSpectrometryOptimator/config/Databases/Optimizer"), out error), error);
            // Home exists but holds no database and gives "Invalid database.", while a path that
            // does not exist gives a different message, so the two failures can be told apart by
            // text.
            Assert.False(validator.ValidateDatabaseName(qqq.Home, out error));
            Assert.Equal("Invalid database.", error);
            Assert.False(validator.ValidateDatabaseName(qqq.Home + "none", out error));
            Assert.Equal("Folder is not exist.", error);
        }

        [Fact]
        public void ValidatesTheProjectAndItsSettingsAgainstTheInstrument()
        {
            string db = OptimizerDatabase.Create();
            // Only projects of the normal (compound) type count: P3 is one, P1 a peptide project.
            Assert.True(validator.ValidateProjectName(db, "P3", out error));
            // The error repeats the project name and the database path exactly as given, which is
            // why the expected string is built from db.
            Assert.False(validator.ValidateProjectName(db, "P1", out error));
            Assert.Equal("Project 'P1' does not exist in database '" + db + "'.", error);

            // P1's fragmentor (80 to 160) and CE (5 to 40) ranges, adducts and charges suit the instrument; its low-mass cut-off
            // is not set, so its minimum scan mass (0) is checked, and is below the instrument's mass range.
            List<string> errors;
            Assert.False(validator.ValidateProject(db, "P1", out errors));
            // ValidateProject collects every failure in a list; comparing the whole sequence also
            // fails if any error beyond this one appears.
            Assert.Equal(new[] { "Invalid mass. The mass must be within the instrument's mass range." }, errors);

            // With the cut-off set, the minimum scan mass is a percentage, checked against 0 to 100.
            db = OptimizerDatabase.Create();
            // OptimizerDatabase.Project is taken as the file's content, and the cut-off flag and a
            // percentage of 150 are inserted just before MethodList, so only these two settings
            // differ from the first database.
            File.WriteAllText(Path.Combine(db, "QQQOptProject.xml"), OptimizerDatabase.Project.Replace("<MethodList>",
                "<MinLowMassCutOffChecked>1</MinLowMassCutOffChecked><MinLowMassInPercentage>150</MinLowMassInPercentage><MethodList>"));
            Assert.False(validator.ValidateProject(db, "P1", out errors));
            // 150 lies outside 0 to 100. The mass-range error from before is gone, so with the
            // cut-off on the percentage check takes the place of the mass check.
            Assert.Equal(new[] { "Minimum scan mass is invalid. The valid percentage is [0, 100]." }, errors);
        }

        [Fact]
        public void ValidatesQQQMethodFoldersAndFindsFastScanTuneFiles()
        {
            string method = Method("Caffeine.m", "fast.tune.xml");
            Assert.True(validator.ValidateMethodName(method, out error));
            // An existing folder without 192_1.xml fails with the "not a QQQ method" message, and
            // a folder that does not exist fails as well.
            Directory.CreateDirectory(qqq.Home + "methods/Empty.m");
            Assert.False(validator.ValidateMethodName(qqq.Home + "methods/Empty.m", out error));
            Assert.Equal("Method '" + qqq.Home + "methods/Empty.m' is not a QQQ method.", error);
            Assert.False(validator.ValidateMethodName(qqq.Home + "methods/None.m", out error));

            // The tune file named in the method, under the model's tune folder: an m/z step of 0.2 is a fast-scan profile.
            // Only a 6490 has fast-scan tune files.
            Assert.False(validator.IsFastScanMethod(method));
            // Before this switch the method is not fast-scan even though no tune file exists yet,
            // so the model is checked before any file is read. After it, the tune file is looked
            // up under Home/tune/QQQ/<model>/.
            qqq.Model = "G6490A";
            TestUtil.Write(qqq.Home + "tune/QQQ/G6490A/fast.tune.xml", "<QQQTuneFile><profile><mzStep>0.2</mzStep></profile></QQQTuneFile>");
            // The slow file differs from the fast one only in its mzStep of 0.1.
            TestUtil.Write(qqq.Home + "tune/QQQ/G6490A/slow.tune.xml", "<QQQTuneFile><profile><mzStep>0.1</mzStep></profile></QQQTuneFile>");
            Assert.True(validator.IsFastScanMethod(method));
            Assert.False(validator.IsFastScanMethod(Method("Slow.m", "slow.tune.xml")));
            // A named tune file that is absent from the model's folder throws
            // FileNotFoundException instead of returning false.
            Assert.Throws<FileNotFoundException>(() => validator.IsFastScanMethod(Method("Lost.m", "lost.tune.xml")));
        }

        [Fact]
        public void ValidatesCompoundInputs()
        {
            Assert.True(validator.ValidateCompoundName("Caffeine", out error));
            // A name made only of whitespace counts as empty, not as an invalid name.
            Assert.False(validator.ValidateCompoundName(" ", out error));
            Assert.Equal("Compound name is Empty.", error);
            Assert.False(validator.ValidateCompoundName("A/B", out error));
            // The message lists the forbidden characters, which are escaped here for C#; the slash
            // in A/B is one of them.
            Assert.Equal("A/B is an invalid compound name: it must not contain any of \\ / : * ? < > | \" '", error);
            Assert.True(validator.ValidateFormula("C8H10N4O2", out error));
            // An unmatched bracket is enough to make the formula invalid.
            Assert.False(validator.ValidateFormula("C8H10[N4O2", out error));
            Assert.Equal("C8H10[N4O2 is not a valid formula.", error);
            Assert.True(validator.ValidateMass(194.08f, out error));
            // 1500 is above the adapter's upper mass of 1400.
            Assert.False(validator.ValidateMass(1500, out error));
            // Adducts may mix named forms and plain masses, separated by commas and spaces; an
            // empty list is refused as missing.
            Assert.True(validator.ValidateAdducts("+H, +Na, 22.99", out error));
            Assert.False(validator.ValidateAdducts("", out error));
            Assert.Equal("Adduct is required.", error);
            Assert.True(validator.ValidateCharges("1,2", out error));
            // Two charges pass and five are refused; text that is not a number is refused too.
            Assert.False(validator.ValidateCharges("1,2,3,4,5", out error));
            Assert.False(validator.ValidateCharges("one", out error));
            // Neutral losses, like adducts, accept a formula and a mass in the same list.
            Assert.True(validator.ValidateNeutralLosses("H2O, 17.03", out error));
        }

        [Fact]
        public void ValidatesInstrumentParametersAgainstTheInstrumentRanges()
        {
            // 80 to 160 lies inside the adapter's fragmentor range of 50 to 250. Each bound that
            // falls outside it gets its own message, which names the instrument's limit.
            Assert.True(validator.ValidateFragRange(80, 160, out error));
            Assert.False(validator.ValidateFragRange(40, 160, out error));
            Assert.Equal("Fragmentor starts from 40, which is less than the instrument's minimum of 50.", error);
            Assert.False(validator.ValidateFragRange(80, 300, out error));
            Assert.Equal("Fragmentor ends at 300, which exceeds the instrument's maximum of 250.", error);
            // A reversed range fails with its own message, separate from the bound checks.
            Assert.False(validator.ValidateFragRange(160, 80, out error));
            Assert.Equal("Fragmentor starts from shall be less than Fragmentor ends at.", error);
            // A step of 2 is below the adapter's fragmentor step of 5.
            Assert.False(validator.ValidateFragStepSize(2, out error));
            Assert.Equal("The fragmentor step should be at least 5.", error);
            Assert.True(validator.ValidateFixedFrag(120, out error));
            // 300 is outside the adapter's 50 to 250, and the message quotes that range.
            Assert.False(validator.ValidateFixedFrag(300, out error));
            Assert.Equal("300 - Invalid Fragmentor Voltage which is out of method range [50-250].", error);
            // A 6490's fragmentor range is not checked.
            qqq.Model = "G6490A";
            // 40 is below the adapter's minimum of 50, yet it passes once the model has changed.
            Assert.True(validator.ValidateFragRange(40, 160, out error));
            // Collision energy 0 to 40 lies inside 0 to 100; the reversed 40 to 10 fails.
            Assert.True(validator.ValidateCERange(0, 40, out error));
            Assert.False(validator.ValidateCERange(40, 10, out error));
            Assert.True(validator.ValidateFixedCellAccelV(7, out error));
            Assert.False(validator.ValidateFixedCellAccelV(9, out error));
            Assert.Equal("9 - Invalid Cell Accelerator Voltage which is out of range [0-8].", error);
            // Negative dwell time and negative abundance are both refused.
            Assert.False(validator.ValidateDwellTime(-1, out error));
            Assert.False(validator.ValidateMinAbundance(-1, out error));
            // The source is matched as the enum name string against what the adapter reports, so
            // any other name fails.
            Assert.True(validator.ValidateIonSource(MSSourceType.ESI_TBA_Source.ToString(), out error));
            Assert.False(validator.ValidateIonSource("APCI", out error));
        }

        [Fact]
        public void ValidatesRunInputs()
        {
            string position;
            // The returned position is the adapter's upper-cased form of the input.
            Assert.True(validator.ValidateSamplePosition("p1-a1", out position, out error));
            Assert.Equal("P1-A1", position);
            Assert.False(validator.ValidateSamplePosition("", out position, out error));
            Assert.Equal("Vial Position should not be empty.", error);
            // Sample introduction is matched by enum name, and an unknown word fails with that
            // word as the message's prefix.
            Assert.True(validator.ValidateSampleIntro(SampleIntroductionMethod.LoopInjection.ToString(), out error));
            Assert.False(validator.ValidateSampleIntro("Vial", out error));
            Assert.Equal("Vial- Invalid Sample Introduction method.", error);
            // 30 days is accepted and 400 is refused.
            Assert.True(validator.ValidateReoptimizeDays(30, out error));
            Assert.False(validator.ValidateReoptimizeDays(400, out error));
            Assert.True(validator.ValidateWorklistName("opt.wkl", out error));
            // An existing folder is accepted as the data output path.
            Assert.True(validator.ValidateDataOutputPath(qqq.Home, out error));
        }
    }
}
