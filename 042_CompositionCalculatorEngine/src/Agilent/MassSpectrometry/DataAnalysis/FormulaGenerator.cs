namespace Agilent.MassSpectrometry.DataAnalysis
{
    using Biochemistry;
    using System.Collections.Generic;
    using CompositionCalculatorEngine;
    using MassHunter;
    using Mathematics;
    using System;

    /// <summary>
    /// Represent a molecular formula that satisfies the element constraints, and is a potential candidate for
    /// some spectral interpretation.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
	public class FormulaGenerator
    {
		/// <summary>
		/// Provided after each formula generation by the current thread. Can be null.
		/// </summary>
		public static ITargetFormulaTracker LastTargetFormulaTracker
		{
			get
			{
				// Reads the tracker left by the most recent formula generation.
				return CompositionFinder.m_tracker;
			}
		}

        /// <summary>
        /// The category of elements whose constraints are provided.
        /// </summary>
        public enum ElementCategory
        {
            /// <summary>
            /// Standard chemical element symbols.
            /// </summary>
            ChemicalElement,
            /// <summary>
            /// Amino acid residues.
            /// </summary>
            AminoAcid,
            /// <summary>
            /// RNA nucleotides.
            /// </summary>
            RNA
        }

        /// <summary>
        /// Contains all the adjustable parameters that control formula generation.
        /// </summary>
        public class UserParameters
        {
            private ElementBounds[] m_constituentElementBounds;
            private double[] m_massAccuracyCoeffients;
            private float m_relativeIntensityAccuracy;
            private ElementCategory m_elementCategory;
            private CompoundElectronState m_electronState;
            private bool m_applyDBConfirming;
			private float m_massWeight;
			private float m_intensityWeight;
			private float m_spacingWeight;
            private float m_msMsWeight;
			private bool m_doAbsoluteScoring;
            private FormulaGenerationRules m_rules;
            private string m_targetFormula;
			private float m_minScore = 50;

			/// <summary>
			/// Constructs an instance with default based on no user knowledge (luxuriant mass accuracy & relative intensity accuracy, large element count ranges)
            /// Constructs an instance with default for mass, intensity, database confirming, but not element constituent restrictions
            /// </summary>
            public UserParameters()
            {
                // The default bounds are built fresh on every read, so each instance owns its own
                // objects and editing one instance does not affect another.
                List<ElementBounds> bounds = InitialDefaultElementBounds;

                int count = bounds.Count;
                m_constituentElementBounds = new ElementBounds[count];
                bounds.CopyTo(m_constituentElementBounds);
                // Mass error = 2e-3 + 5.6e-6 * mass; for example, at mass 500 that is 0.002 +
                // 0.0028 = 0.0048 AMU.
                m_massAccuracyCoeffients = new double[2] { 2e-3, 5.6e-6 };
                m_relativeIntensityAccuracy = 0.075f;
                m_elementCategory = ElementCategory.ChemicalElement;
                m_rules = FormulaGenerationRules.SeniorityRule;
                m_targetFormula = string.Empty;
				m_doAbsoluteScoring = false;
				// these default weights came from the long evaluation report "Compound scoring evaluation.docx", except for m_MsMsWeight
				m_massWeight = 1;
				m_intensityWeight = 0.6F;
				m_spacingWeight = 0.55f;
                m_msMsWeight = 0.5f;     // need to alter fragmentor factor when this is present otherwise baseline deduction may totally eliminate the fragment pattern
            }

            /// <summary>
            /// The element category in which user wants to put constraints, and possibly limit results.
            /// Currently only ChemicalElement is supported. If amino acids or RNA is desired, specialized
            /// element compositon calculation engine must be used.
            /// </summary>
            public ElementCategory ElementCategory
            {
                get { return m_elementCategory; }
                set { m_elementCategory = value; }
            }

            /// <summary>
            /// Composition scoring goes from 0.0 (impossible candidate) to 100.0 (best candidate).
            /// This property controls how selective the element composition generation is. A larger value
            /// could result in fewer formulas.
            /// </summary>
            public float MinMatchingScore
            {
                get { return m_minScore; }
                set { m_minScore = value; }
            }

            /// <summary>
            /// Whether to discard scores if the supplied formula is in PCDL
            /// </summary>
            public bool ApplyDBConfirming
            {
                get { return m_applyDBConfirming; }
                set { m_applyDBConfirming = value; }
            }

            /// <summary>
            /// Rules of molecuar formula generation
            /// </summary>
            public FormulaGenerationRules FormulaGenerationRules
            {
                get { return m_rules; }
                set { m_rules = value; }
            }

            /// <summary>
            /// Element count bounds are user requirements that filter formula candidates.
            /// </summary>
            public ElementBounds[] ElementBounds
            {
                get { return m_constituentElementBounds; }
                set
                {
                    // The setter copies every bound, so later edits to the caller's array do not
                    // reach these parameters.
                    ElementBounds[] cleanCopy = value;
                    int n = cleanCopy.Length;
                    m_constituentElementBounds = new ElementBounds[n];
                    for (int i = 0; i < n; i++)
                    {
                        ElementBounds b = cleanCopy[i];
                        string symbol = b.Element.Trim();
                        // "D" is stored as "[2H]", so the isotope path in the estimator handles it
                        // and a later "[2H]" entry counts as a duplicate.
                        if (symbol == "D")
                        {
                            symbol = "[2H]";        // user should not be allowed to set double byte deuterium element amount bound like this
                        }
                        for (int j = 0; j < i; j++)
                        {
                            // The duplicate check runs only against entries already copied, which
                            // is enough because every pair is compared once.
                            if (m_constituentElementBounds[j].Element == symbol)
                                throw new Exception("Duplicated elements");
                        }
                        if (b.MinCount > b.MaxCount)
                            throw new Exception("Min element count larger than max");

                        ElementBounds copyOfB = new ElementBounds();
                        copyOfB.Element = symbol;
                        copyOfB.MinCount = b.MinCount;
                        copyOfB.MaxCount = b.MaxCount;
                        this.m_constituentElementBounds[i] = copyOfB;
                    }
                }
            }

			/// <summary>
			/// Mass error as a function of mass. Two numbers represent the parameters.
			/// Mass error = array(0) + array(1) * mass, where array contains two elements.
			/// Unit: A.M.U.
			/// </summary>
			public double[] MassAccuracyCoeffients
			{
				get { return m_massAccuracyCoeffients; }
				set	{ m_massAccuracyCoeffients = value; }
			}

			/// <summary>
			/// Allowable relative error between isotope peaks.
			/// Unit: fraction of percentage
			/// </summary>
			public float RelativeIntensityAccuracy
			{
				get { return m_relativeIntensityAccuracy; }
				set	{ m_relativeIntensityAccuracy = value; }
			}

            /// <summary>
            /// When the MassHunter compound class is not accessible, user may specify if the neutral molecule must carry
            /// an odd or even number of electrons.
            /// </summary>
            public CompoundElectronState RequiredElectronState
            {
                get { return m_electronState; }
                set { m_electronState = value; }
            }

			/// <summary>
			/// If this value is true then the score will be graded based on the theoretical max score possible if the supplied info was perfect.
			/// If it was false then any missing info will not be included in the max possible score.
			/// Defaults it false, where in order to justify the inclusion of spacing/MsMs, the scores should be normalized relative to max.
			/// </summary>
			public bool DoAbsoluteScoring
			{
				get { return m_doAbsoluteScoring; }
				set { m_doAbsoluteScoring = value; }
			}
			
			/// <summary>
			/// Factors that may be used to weight the assumptions made about the cluster of peaks and fragments.
			/// All factors must be from 0 to MaxValue, which mean equivalent to no weighting.
			/// </summary>
			public float MassScoreWeight
			{
				get { return m_massWeight; }
				set { m_massWeight = value; }
			}
			/// <summary>
			/// Factors that may be used to weight the assumptions made about the cluster of peaks and fragments.
			/// All factors must be from 0 to MaxValue, which mean equivalent to no weighting.
			/// </summary>
			public float IntensityScoreWeight
			{
				get { return m_intensityWeight; }
				set { m_intensityWeight = value; }
			}
			/// <summary>
			/// Factors that may be used to weight the assumptions made about the cluster of peaks and fragments.
			/// All factors must be from 0 to MaxValue, which mean equivalent to no weighting.
			/// </summary>
			public float SpacingScoreWeight
			{
				get { return m_spacingWeight; }
				set { m_spacingWeight = value; }
			}
			/// <summary>
			/// Factors that may be used to weight the assumptions made about the cluster of peaks and fragments.
			/// All factors must be from 0 to MaxValue, which mean equivalent to no weighting.
			/// </summary>
            public float MsMsScoreWeight
			{
				get { return m_msMsWeight; }
				set { m_msMsWeight = value; }
			}

            /// <summary>
            /// Force turning the target formula into one of the final results, could be lower scored initially.
            /// </summary>
            public string TargetFormula
            {
                get { return m_targetFormula; }
                set { m_targetFormula = value; }
            }

            private static List<ElementBounds> InitialDefaultElementBounds
            {
                get
                {
                    List<ElementBounds> bounds = new List<ElementBounds>(8);
                    ElementBounds bound = new ElementBounds();
                    bound.Element = "H";
                    bound.MinCount = 2;
                    bound.MaxCount = 1000;
                    bounds.Add(bound);

                    bound = new ElementBounds();
                    bound.Element = "C";
                    bound.MinCount = 1;
                    bound.MaxCount = 1000;
                    bounds.Add(bound);

                    bound = new ElementBounds();
                    bound.Element = "N";
                    bound.MinCount = 0;
                    bound.MaxCount = 1000;
                    bounds.Add(bound);

                    bound = new ElementBounds();
                    bound.Element = "O";
                    bound.MinCount = 0;
                    bound.MaxCount = 1000;
                    bounds.Add(bound);

                    bound = new ElementBounds();
                    bound.Element = "S";
                    bound.MinCount = 0;
                    bound.MaxCount = 1000;
                    bounds.Add(bound);
                    return bounds;
                }
            }
        }

        private const int MaxFormulaCountAtEnd = 100;

        /// <summary>
		/// Returns a list of probable molecular formulas whose mass, isotopic abundance, and spacing correspond well with
		/// the input measured data. Returns null if the rejection criteria are too severe.
		/// </summary>
		/// <param name="compound">Provides the lowest isotope mass, isotopic pattern
		/// and possibly other information about the ion species.</param>
		/// <param name="parameters">The user settings that control composition generation.</param>
		public static IComposition[] FindCompositions(ICompound compound, UserParameters parameters)
		{
			BasicTypes.IsotopeCluster ic = compound.MostReliableIsotopeCluster as BasicTypes.IsotopeCluster;
			if (ic == null)
			{
				// Only the concrete IsotopeCluster type is supported; any other implementation
				// throws an exception.
				throw new Exception("code changed needed");
			}
            ClusterInfo cluster = new ClusterInfo();
            // Peak heights are corrected for saturation before they are used for isotope ratio
            // scoring.
            cluster.Peaks = ic.GetSaturationCorrectedIsotopePattern();
            cluster.IonSpecies = ic.IonSpecies;
            double mass = compound.LowestIsotopeMass;
            return FindCompositions(mass, MassIsotopeChoice.LowestIsotopeMass, cluster, parameters, parameters.RequiredElectronState, false);
        }

        /// <summary>
        /// Get relevant element counts for a set of isotope peaks, relative heights, and mass measurement, which
        /// can be from a compound entry or a live spectrometer.
        /// 
        /// To fulfill a very special need, averaged mass will be used instead of the centroid mass of representative isotope in the internal calculations if the
        /// lowestIsotopeNeutralMass argument is not positive.
        /// </summary>
        /// <param name="lowestIsotopeNeutralMass">Monomer or multimer neutral mass in A.M.U., based on the lowest isotopes (e.g. [16O]).</param>
        /// <param name="clusterIonSpeciesInfo">Precursor ion identity.</param>
        /// <param name="representativeIsotopeCluster">Precursor ion isotope positions and heights</param>
        /// <param name="parameters">User-specified parameters for algorithmic control.</param>
        public static IComposition[] FindCompositions(double lowestIsotopeNeutralMass, SpectralPeak[] representativeIsotopeCluster, IIonSpeciesDetails clusterIonSpeciesInfo, UserParameters parameters)
        {
            if (representativeIsotopeCluster == null ||
                (representativeIsotopeCluster.Length == 1 && representativeIsotopeCluster[0].Height == 0))
            {
                throw new ArgumentException();        // list should have at least one nonzero height entry
            }
            BasicTypes.IonSpecies species = new BasicTypes.IonSpecies(clusterIonSpeciesInfo);
			ClusterInfo cluster = CreateCluster(representativeIsotopeCluster, species);
			bool useAveragedMz = false;
			if (lowestIsotopeNeutralMass <= 0)
			{
				useAveragedMz = true;
				// A mass that is not positive tells the method to derive the mass from the first
				// peak's m/z and to switch on averaged m/z handling.
				lowestIsotopeNeutralMass = species.CalculateMonomerLowestIsotopeMass(representativeIsotopeCluster[0].CentroidMZ);
			}
            return FindCompositions(lowestIsotopeNeutralMass, MassIsotopeChoice.LowestIsotopeMass, cluster, parameters, parameters.RequiredElectronState, useAveragedMz);
		}

        /// <summary>
        /// Get relevant element counts for an unkonwown spectrum, in the form of isotope peaks and relative heights,
        /// as well as charge--which information can be obtained from a compound entry or a live spectrometer. The final results contains electron state information.
        /// </summary>
        /// <param name="isotopeCluster">unordered array of isotope peaks</param>
        /// <param name="clusterZ">
        /// number of protons to make a positive ion;
        /// negative value to take away electrons and protons to make a negative ion.
        /// For citation proper, this parameter should not be 0.
        /// </param>
        /// <param name="radicalCationOrAnion">whether the precursor ion is a hard anion or cation, that does or does not require paired electrons</param>
        /// <param name="parameters">User-specified parameters for algorithmic control.</param>
        public static IComposition[] FindCompositions(SpectralPeak[] isotopeCluster, int clusterZ, RadicalCationOrAnion radicalCationOrAnion, UserParameters parameters)
        {
            if (isotopeCluster == null ||
                (isotopeCluster.Length == 1 && isotopeCluster[0].Height == 0))
            {
                throw new ArgumentException();
            }
            // Zero charge would make the mass zero and leave the ion polarity undefined.
            if (clusterZ == 0)
                throw new Exception(); 
            int protonLossCount = clusterZ < 0 ? -clusterZ : clusterZ;
            // Neutral mass = m/z * |z| + z * electron mass, the ion being charged by electrons
            // alone (as its species below). For example, m/z 250.5 with z = 2 gives 501 + 2 *
            // electron mass. The first peak is taken as the lowest isotope.
            double lowestIsotopeMass = isotopeCluster[0].CentroidMZ * protonLossCount;
            lowestIsotopeMass += clusterZ * Constants.ElectronMass;
            CompoundElectronState actualElectronState = CompoundElectronState.OddEvenIrrelavant;
            // If this check does not pass, electron state value does not matter in composition creation
            if (radicalCationOrAnion != RadicalCationOrAnion.NotHardRadicalCationOrAnion || parameters.RequiredElectronState != CompoundElectronState.OddEvenIrrelavant)
            {
                // If even total charge, we will "demand with tolerance" the precursor ion containing odd total electrons.
                // If odd total charge, the demand of even total electrons does not apply. Here other two cases come into consideration:
                if (protonLossCount % 2 == 0 || radicalCationOrAnion == RadicalCationOrAnion.OddButDoNotRequirePairedElectrons)
                    actualElectronState = parameters.RequiredElectronState;
                else if (parameters.RequiredElectronState == CompoundElectronState.OddElectronCount)
                    actualElectronState = CompoundElectronState.EvenElectronCount;
                else
                    actualElectronState = CompoundElectronState.OddElectronCount;
            }
            // Assumes a monomer with no named adduct, and the only charge information passed on is
            // the sign.
            BasicTypes.IonSpecies species = new BasicTypes.IonSpecies(1, (string)null, 0, clusterZ > 0 ? 1 : -1);
            ClusterInfo cluster = CreateCluster(isotopeCluster, species);
            bool useAveragedMz = true;
            return FindCompositions(lowestIsotopeMass, MassIsotopeChoice.LowestIsotopeMass, cluster, parameters, actualElectronState, useAveragedMz); 
        }


        /// <summary>
        /// Returns a collection of probable molecular formulas whose mass matches, without attempt to match isotope and fragment patterns.
        /// </summary>
        /// <param name="neutralMass">The exact natural mass of the molecule, without any charge</param>
        /// <param name="massChoice">with which only single element count ranges are specified</param>
        /// <param name="parameters">Element constraint parameters</param>
        public static IComposition[] FindCompositions(double neutralMass, MassIsotopeChoice massChoice, UserParameters parameters)
        {
            return FindCompositions(neutralMass, massChoice, null, parameters, parameters.RequiredElectronState, false);
        }

        private static IComposition[] FindCompositions(double neutralMass, MassIsotopeChoice massChoice, ClusterInfo cluster, UserParameters parameters, CompoundElectronState requiredState, bool useAveragedMz)
        {
            // The mass-only stage keeps more candidates than the final list, so isotope scoring
            // still has room to reorder them.
            int maxFormulaCountForMassMatch = GetMaxFormulaCountForMassMatching(parameters.FormulaGenerationRules, MaxFormulaCountAtEnd);
            List<IComposition> iesults = CompositionFinder.FindCompositions(
                neutralMass, massChoice,
                cluster, parameters, requiredState,
                useAveragedMz, maxFormulaCountForMassMatch,
                MaxFormulaCountAtEnd, parameters.MinMatchingScore, false); 
            // Null means the constraints left no candidates; the caller sees null, not an empty
            // array.
            if (iesults == null) return null;
            int count = iesults.Count;
            IComposition[] result = new IComposition[count];
            iesults.CopyTo(result, 0);
            return result;
        }

        #region Internally Defined Functionalities
        internal static ClusterInfo CreateCluster(SpectralPeak[] precursorIsotopes, BasicTypes.IonSpecies species)
        {
            BasicTypes.PeakList list = new BasicTypes.PeakList(precursorIsotopes);
            ClusterInfo result = new ClusterInfo();
            result.Peaks = list;
            result.IonSpecies = species;
            return result;
        }

        internal static int GetMaxFormulaCountForMassMatching(FormulaGenerationRules rule, int finalMaxCount)
        {
            if (rule == FormulaGenerationRules.BruteForce)
                return 5 * finalMaxCount;
            return (int)(1.5 * finalMaxCount + 0.5);
        }
        #endregion
    }
}
