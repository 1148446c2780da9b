/*
 * Estimates how much of a label isotope a known formula has taken up. GetRelaventData reads one
 * observed height per possible label count, and GetIsotopePattern gives the natural pattern of
 * each partly labelled formula. GetDistribution scales and subtracts those patterns in turn to get
 * per-formula fractions and an incorporation rate. FindCompositions proposes formulas from the
 * first peak's neutral mass. Both public methods read the Userparameters passed to Parameters, so
 * it must be set first.
 */
using System;
using System.Collections.Generic;
using IsotopePatternCalculator;
using Isotope = System.String;
using Formula = System.String;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class IsotopeUptakeAnalyzerEngine
    {
		#region Userparameters

		public class Userparameters
		{
			FormulaGenerator.UserParameters m_mfgParameters = new FormulaGenerator.UserParameters();
			public FormulaGenerator.UserParameters MfgParameters
			{
				get { return m_mfgParameters; }
				set { m_mfgParameters = value; }
			}

			private Isotope m_uptakeIsotope = "[13C]";
			public Isotope UptakeIsotope
			{
				get
				{
					return m_uptakeIsotope;
				}
				set
				{
					// Any symbol outside the four accepted by IsValidUptakeIsotope throws, leaving
					// the previous isotope in place.
					if ( !IsValidUptakeIsotope( value ) ) throw new Exception();
					m_uptakeIsotope = value;
				}
			}

			public static bool IsValidUptakeIsotope( Isotope uptakeIsotope )
			{
				// A candidate must be an element symbol, must not be monoisotopic, and must be one
				// of the four listed labels.
				if ( !MSCalculator.SymbolIsElement( uptakeIsotope ) ) return false;
				if ( PeriodicTable.IsMonoisotopicIsotope( uptakeIsotope ) ) return false;
				return	 uptakeIsotope == "D"
						|| uptakeIsotope == "[13C]"
						|| uptakeIsotope == "[2H]"
						|| uptakeIsotope == "[15N]";
			}

			private IMolModificationSpecies m_ionSpecies = new BasicTypes.IonSpecies( 1, "H", 1, 1);
			public IMolModificationSpecies IonSpecies
			{
				get
				{
					return m_ionSpecies;
				}
				set
				{
					m_ionSpecies = value;
				}
			}

			private Formula m_knownIntactFormula;
			public Formula KnownIntactFormula
			{
				get
				{
					return m_knownIntactFormula;
				}
				set
				{
					m_knownIntactFormula = value;
				}
			}
			internal Molecule UptakeElement
			{
				get { return Molecule.Parse( m_uptakeIsotope ); }
			}
			internal Molecule IntactElement
			{
				get { return UptakeElement.GetChemicallyEquivalentNaturalMolecule(); }
			}
			internal double UptakeElementMassChange
			{
				// The mass shift added by one label atom; for [13C] against C this is about
				// 1.00336.
				get { return UptakeElement.LowestIsotopeMass - IntactElement.LowestIsotopeMass; }
			}
		}

		#endregion Userparameters
		#region public

		private Userparameters m_userParameters;

		public Userparameters Parameters
		{
			set { m_userParameters = value; }
		}

		public IComposition[] FindCompositions( IList<SpectralPeak> peaks )
		{
			// Only the first peak is used, taken as the monoisotopic ion of the cluster.
			double m = MolModificationUtilities.GetBaseMoleculeMass( peaks[ 0 ].CentroidMZ, m_userParameters.IonSpecies );
			return FormulaGenerator.FindCompositions( m, MassIsotopeChoice.kLowestMassIsotope, m_userParameters.MfgParameters );
		}
		#region public_GetDistribution

        public IDictionary<Formula,float> GetDistribution( IList<SpectralPeak> peaks, Formula intactFormula, out float incorporationRate )
            {
			Molecule intactMolecule = Molecule.Parse( intactFormula );

			IList<float> relaventData = GetRelaventData( peaks, intactMolecule, m_userParameters );

			// The data holds one slot per intact-element atom plus one, so maxIndex equals the
			// atom count.
			int maxIndex = relaventData.Count - 1;

			Molecule uptakeElement = m_userParameters.UptakeElement;
			Molecule intactElement = m_userParameters.IntactElement;

			float[] overlapping = new float[ maxIndex + 1 ];
			string[] formulae = new string[ maxIndex + 1 ];

			float totalIntensity = 0f;

			// Each step takes the height left in slot k, scales the formula's natural pattern so
			// its first peak matches that height, and subtracts it from slots k onward. For
			// example, pattern [1.0, 0.3] and height 100 give rate 100; 100 comes off slot k, 30
			// off slot k+1, and the contribution is 130.
			for ( int uptakeElementCount = 0; uptakeElementCount <= maxIndex; uptakeElementCount++ )
			{
				float height = relaventData[ uptakeElementCount ];
				// Earlier subtractions can overshoot, so negative leftovers count as zero.
				if ( height < 0f ) height = 0;

				formulae[ uptakeElementCount ] = Molecule.SpacedFormula( intactMolecule.Formula );
                
				// The fully labelled slot has no later slots to spill into, so its leftover height
				// is used directly.
				if ( uptakeElementCount == maxIndex )
				{
					overlapping[ uptakeElementCount ] = height;
					totalIntensity += height;
					break;
				}

				float[] isotopePattern = GetIsotopePattern( intactMolecule );


				int isotopePatternLength = isotopePattern.Length;

				int lastLoop = uptakeElementCount + isotopePatternLength - 1;
				if ( lastLoop > maxIndex ) lastLoop = maxIndex;
				float rate = height / isotopePattern[ 0 ];
				float totalContribution = 0;
				for ( int loop = uptakeElementCount; loop <= lastLoop; loop++ )
				{
					float thisContribution = isotopePattern[ loop - uptakeElementCount ] * rate;
					relaventData[ loop ] -= isotopePattern[ loop - uptakeElementCount ] * rate;
					totalContribution += thisContribution;
				}
				overlapping[ uptakeElementCount ] = totalContribution;
				totalIntensity += totalContribution;

				intactMolecule.Add( uptakeElement, 1 );
				intactMolecule.Add( intactElement, - 1 );
			}

			var results = new Dictionary<Formula,float>( maxIndex + 1 );

			incorporationRate = 0;
			for ( int labelCount = 0; labelCount <= maxIndex; labelCount++ )
			{
				float relativeHeight = overlapping[ labelCount ] / totalIntensity;
				results.Add( formulae[ labelCount ], relativeHeight );
				// The sum is the mean labelled fraction; with maxIndex 2 and fractions 0.5 at 0
				// and 0.5 at 2, the rate is 0.5.
				incorporationRate += (float) ( relativeHeight * labelCount / maxIndex );
			}
			return results;
		}
		#endregion

		#endregion public
		#region internal

		private static IsotopePatternCalculatorParameters PatternParameters = new IsotopePatternCalculatorParameters();

		private static IList<float> GetRelaventData( IList<SpectralPeak> peaks, Molecule molecule, Userparameters parameters )
		{
			double precursorMass = MolModificationUtilities.GetIonMz( molecule, parameters.IonSpecies );
			int ioChargeState = Math.Abs( MolModificationUtilities.GetNetZ( parameters.IonSpecies ) );
			IFunction massAccuracyCoeffients = new FunctionPolynomial( parameters.MfgParameters.MassAccuracyCoeffients );
			// The m/z tolerance comes from the mass-accuracy polynomial evaluated at the
			// unlabelled ion's m/z.
			double acceptableMassError = massAccuracyCoeffients.Y( precursorMass );

			double labelMassChange = parameters.UptakeElementMassChange;
			// The m/z step per label is the mass change divided by |charge|; for 13C at charge 2
			// this is about 0.50168.
			double massAllowedPerElement = labelMassChange / ioChargeState;

			int maxLabel = molecule.GetAtomCountOf( parameters.IntactElement.Formula );
			float[] heights = new float[ maxLabel + 1 ];

			int peakCount = peaks.Count;
			int beginPeaks = 0;
			// Peaks must be sorted by ascending m/z. Each label count takes the first peak inside
			// its window, or 0 if none is there. beginPeaks lets the next count resume the scan
			// rather than restart it.
			for ( int labelCount = 0; labelCount <= maxLabel; labelCount++ )
			{
				double expectedMZ = precursorMass + ( labelCount * massAllowedPerElement );
				double minMZ = expectedMZ - acceptableMassError;
				double maxMZ = expectedMZ + acceptableMassError;
				float height = 0;
				for ( int peakCounter = beginPeaks; peakCounter < peakCount; peakCounter++ )
				{
					double peakMz = peaks[ peakCounter ].CentroidMZ;
					if ( peakMz > maxMZ ) break;
					beginPeaks = peakCounter;
					if ( peakMz < minMZ ) continue;
					height = peaks[ peakCounter ].Height;
					break;
				}
				heights[ labelCount ] = height;
			}
			return heights;
		}


        private static float[] GetIsotopePattern( Molecule molecule )
        {
			// Charge 0 gives the neutral pattern; only the relative heights are used, so the
			// charge does not shift the result.
			short charge = (short)0;
			IsotopePatternCalculatorAlgebra pattern =
				new IsotopePatternCalculator.IsotopePatternCalculatorAlgebra( molecule, charge, PatternParameters );

            BasicTypes.PeakList peakList = pattern.Peaks;
            int peakCount = peakList.Length;
            float[] result = new float[ peakCount ];
            for ( int i = 0; i < peakCount; i++ )
                result[ i ] = peakList[ i ].Height;
            return result;

        }
        #endregion internal
    }
}
