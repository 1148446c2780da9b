/*
 * Builds a throwaway optimizer database for the tests. Create makes a customer home holding the
 * shipped XSD schemas and points the registry's CustomerHome at it. It then writes one XML file
 * per table constant into a separate temporary folder and returns that folder's path. The
 * constants hold the rows the tests count on, such as P1's two Caffeine transitions and
 * Theophylline's lack of results.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Tests.P056
{
    /// <summary>
    /// An optimizer database (the table files of part 068) in a temporary folder, read against the schemas that 068
    /// ships, copied into a temporary customer home that the registry names (put back after the test).
    /// </summary>
    public static class OptimizerDatabase
    {
        /// <summary>One project P1 (peptide) with its adducts, exclusion, method, compound and results; P2 (study), P3.</summary>
        public const string Project = "<QQQOptProject>"
            + "<Project><ProjectName>P1</ProjectName><ProjectType>Peptide</ProjectType><FragmentorFrom>80</FragmentorFrom><FragmentorTo>160</FragmentorTo>"
            + "<CEFrom>5</CEFrom><CETo>40</CETo><CEFormulaChecked>true</CEFormulaChecked><CESlope>0.03</CESlope><CEIntercept>2</CEIntercept>"
            + "<OptDwellTime>50</OptDwellTime><ChargeState>1,2,x</ChargeState><AdductList>1,2</AdductList><Exclusionlist>1,2,3</Exclusionlist>"
            + "<MethodList>M1</MethodList><DatafilePath>/data/out</DatafilePath><TransitionsTobeStored>4</TransitionsTobeStored></Project>"
            + "<Project><ProjectName>P2</ProjectName><ProjectType>Study</ProjectType></Project>"
            + "<Project><ProjectName>P3</ProjectName></Project></QQQOptProject>";

        /// <summary>
        /// Three adducts, two of them positive.
        /// </summary>
        public const string Adducts = "<QQQOptAdducts>"
            + "<Adduct><AdductId>1</AdductId><AdductName>+H</AdductName><Polarity>Positive</Polarity></Adduct>"
            + "<Adduct><AdductId>2</AdductId><AdductName>-H</AdductName><Polarity>Negative</Polarity></Adduct>"
            + "<Adduct><AdductId>3</AdductId><AdductName>+Na</AdductName><Polarity>Positive</Polarity></Adduct></QQQOptAdducts>";

        /// <summary>
        /// IDs 1 to 3 are the ones P1's Exclusionlist names, and each has a different EType.
        /// </summary>
        public const string Exclusions = "<QQQOptExclusions>"
            + "<Exclusion><ExclusionID>1</ExclusionID><ExclusionName>low</ExclusionName><ExclusionMass>150,200-250</ExclusionMass><EType>PrecursorIonMz</EType></Exclusion>"
            + "<Exclusion><ExclusionID>2</ExclusionID><ExclusionName>H2O</ExclusionName><EType>NeutralLosses</EType></Exclusion>"
            + "<Exclusion><ExclusionID>3</ExclusionID><ExclusionName>abd</ExclusionName><ExclusionThresholdAbundance>500</ExclusionThresholdAbundance><EType>PrecursorIonAbd</EType></Exclusion></QQQOptExclusions>";

        /// <summary>
        /// The single method, M1, of project P1; one study test rewrites its name to point at the
        /// template.
        /// </summary>
        public const string Methods = "<QQQOptMethod><Method><ProjectMethodID>M1</ProjectMethodID><ProjectName>P1</ProjectName><MethodName>ESI pos</MethodName>"
            + "<Polarity>Positive</Polarity><IonSource>ESI</IonSource></Method></QQQOptMethod>";

        /// <summary>
        /// C2 carries no formula.
        /// </summary>
        public const string Compounds = "<QQQOptCompounds><Compound><CompoundID>C1</CompoundID><CompoundName>Caffeine</CompoundName><Formula>C8H10N4O2</Formula></Compound>"
            + "<Compound><CompoundID>C2</CompoundID><CompoundName>Theophylline</CompoundName></Compound></QQQOptCompounds>";

        /// <summary>
        /// Links both compounds to P1; P2 and P3 have none.
        /// </summary>
        public const string ProjectCompounds = "<QQQOptProjectCompound><ProjectCompound><ProjectName>P1</ProjectName><CompoundID>C1</CompoundID></ProjectCompound>"
            + "<ProjectCompound><ProjectName>P1</ProjectName><CompoundID>C2</CompoundID></ProjectCompound></QQQOptProjectCompound>";

        /// <summary>
        /// Only C1 has a compound result, which gives the summary its instrument ID.
        /// </summary>
        public const string CompoundResults = "<QQQOptCompoundsResult><CompoundResult><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID>"
            + "<InstrumentID>QQQ1</InstrumentID></CompoundResult></QQQOptCompoundsResult>";

        public const string MSResults = "<QQQOptMSResults><MSResult><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID><PrecursorIon>195.1</PrecursorIon>"
            + "<Fragmentor>110</Fragmentor></MSResult></QQQOptMSResults>";

        /// <summary>
        /// Two product ions, 138 and 110, for the same precursor 195.1 of C1 under M1.
        /// </summary>
        public const string MSMSResults = "<QQQOptMSMSResults>"
            + "<MSMSResult><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID><PrecursorIon>195.1</PrecursorIon><ProductIon>138</ProductIon><CollisionEnergy>20</CollisionEnergy></MSMSResult>"
            + "<MSMSResult><CompoundID>C1</CompoundID><ProjectMethodID>M1</ProjectMethodID><PrecursorIon>195.1</PrecursorIon><ProductIon>110</ProductIon><CollisionEnergy>28</CollisionEnergy></MSMSResult>"
            + "</QQQOptMSMSResults>";

        /// <summary>The customer home holding the shipped schemas, set in the registry; returns a new database folder with the tables above.</summary>
        public static string Create()
        {
            // The trailing slash lets later paths be appended directly.
            string home = TestUtil.TempDir() + "/";
            Directory.CreateDirectory(home + "Databases/Optimizer");
            foreach (string xsd in Directory.GetFiles(ShippedSchemas(), "*.xsd"))
                File.Copy(xsd, Path.Combine(home + "Databases/Optimizer", Path.GetFileName(xsd)));
            // The registry key name is read by reflection from a constant field of the data access
            // assembly's Globals type, so it matches the library's own constant.
            string key = (string)typeof(TallalorDataAccessManager).Assembly
                .GetType("Agilent.MassSpectrometry.Optimator.DataAccessManager.Globals").GetField("AGTOPT_AGILENT_MASSHUNTER").GetValue(null);
            TestUtil.SetRegistry(key, "CustomerHome", home);

            // The tables go in their own temporary folder, apart from the home that holds the
            // schemas.
            string db = TestUtil.TempDir();
            foreach (string table in new[] { Project, Adducts, Exclusions, Methods, Compounds, ProjectCompounds, CompoundResults, MSResults, MSMSResults,
                "<QQQOptMSFragmentor/>", "<QQQOptMSMSCollisionEnergy/>" })
            {
                // The file name is the root element's name: the text after '<' up to the first '>'
                // or '/'. So <QQQOptProject> gives QQQOptProject.xml, and <QQQOptMSFragmentor/>
                // gives QQQOptMSFragmentor.xml.
                string name = table.Substring(1, table.IndexOfAny(new[] { '>', '/' }) - 1);
                File.WriteAllText(Path.Combine(db, name + ".xml"), table);
            }
            return db;
        }

        static string ShippedSchemas()
        {
            // Walks up from the base directory to the first ancestor that contains a directory
            // with the 068_ prefix; that directory's config/Databases/Optimizer folder holds the
            // schemas.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var part = dir.GetDirectories("068_*").FirstOrDefault();
                if (part != null)
                    return Path.Combine(part.FullName, "config/Databases/Optimizer");
            }
            // Reaching the root without a match fails the test setup with this exception.
            throw new DirectoryNotFoundException("068_*/config");
        }
    }
}
