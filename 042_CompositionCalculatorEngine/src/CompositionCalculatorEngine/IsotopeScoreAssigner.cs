using System;

using CommonAlgorithms;
using BasicTypes;
using Agilent.MassSpectrometry.DataAnalysis;


namespace CompositionCalculatorEngine
{
	/// <summary>
	///	Assign a match score to an observed cluster of isotope peaks ... given 
	///	an hypothesized base formula.
	/// </summary>
	internal class IsotopeScoreAssigner
	{
		#region constructors
		
		/// <summary>
		/// Shared by every instance and set once in the static constructor; fine structure is left
		/// unresolved, so the projected pattern is one peak per nominal isotope step.
		/// </summary>
		static IsotopePatternCalculator.IsotopePatternCalculatorParameters m_instrumentInfo;

		static IsotopeScoreAssigner()
		{
			m_instrumentInfo = new IsotopePatternCalculator.IsotopePatternCalculatorParameters();
			m_instrumentInfo.ResolveFineStructure = false;
		}

		public IsotopeScoreAssigner( ClusterInfo observedCluster, short z, double[] massAccuracyCoeffients, float relativeIntensityAccuracy ) 
		{
			bool scoreSinglePeak = true;
			bool productSpacingScore = true;
			Initialize( observedCluster, z, massAccuracyCoeffients, relativeIntensityAccuracy, scoreSinglePeak, productSpacingScore );
		}

		public IsotopeScoreAssigner( 
			ClusterInfo observedCluster, 
			short z, 
			double[] massAccuracyCoeffients, 
			float relativeIntensityAccuracy, 
			bool scoreSinglePeak,
			bool productSpacingScore )
		{
			Initialize( observedCluster, z, massAccuracyCoeffients, relativeIntensityAccuracy, scoreSinglePeak, productSpacingScore );
		}
		#endregion constructors

		#region public_accessors
		/// <summary>
		/// provides access to the Cluster (being scored) with interpretaions on the composition.
		/// containing the Cluster MZ value, the charge, the relative intensity of the cluster,
		/// the Cluster interpretation and any "Composition" found that matches the Cluster.
		/// It is public to allow access by other Modules.
		/// </summary>
		public ClusterInfo ClusterInfo
		{
			get
			{
				return m_observedCluster;
			}
		}
		#endregion

		#region private_accessors
		private void Initialize( 
			ClusterInfo observedCluster, 
			short z, 
			double[] massAccuracyCoeffients, 
			float relativeIntensityAccuracy, 
			bool scoreSinglePeak,
			bool useProductSpacingScore )
		{
			this.m_z = z;
			this.m_observedCluster = observedCluster;

			// A single observed peak gives no relative intensity pattern to check, so the
			// intensity tolerance is widened by half, for example 0.1 becomes 0.15.
			if ( this.m_observedCluster.Peaks.Length == 1 ) 
				relativeIntensityAccuracy *= 1.5f;
			FunctionPolynomial poly = new FunctionPolynomial( massAccuracyCoeffients );
			m_engine = new CommonAlgorithms.IsotopePatternMatcher( 
				poly, 
				relativeIntensityAccuracy,
				scoreSinglePeak,
				useProductSpacingScore );
		}
		#endregion

		#region private_members
		private short m_z;
		private CommonAlgorithms.IsotopePatternMatcher m_engine;
		private ClusterInfo m_observedCluster;

		#endregion

		#region public_methods

		/// <summary>
		/// scores the ClusterInfo using the Composition supplied as a parameter. 
		/// Essentially it uses the ClusterInfo's data to match with the Composition.
		/// The combined scores are returned, but also the individualized scores are returned 
		/// in the out parameters. The Formula supplied as a parameter will already 
		/// be adjusted for the ionSpecies, if there is one associated with the 
		/// ClusterInfo.
		/// </summary>
		/// <param name="composition">The Composition being scored against the ClusterInfo.</param>
		/// <param name="mzScore">Gets the mass/charge axis component of the Score.</param>
		/// <param name="intensityScore">Gets the relative intensity component of the Score.</param>
		/// <param name="spacingScore">Gets the spacing score.</param>
		/// <returns>The overall score for the ClusterInfo vs. the Composition.</returns>
		public float ScoreIt( 
			IInternalComposition composition, 
			bool useMzScore, 
			bool useNewSpacingScore, 
			out float mzScore, 
			out float intensityScore, 
			out float spacingScore 
			)
		{
			float mzError;
			float intensityError;
			float spacingErrorPOVM;
			float spacingErrorNOVL;

			short z = m_z;
			Molecule baseMolecule 	= Molecule.Parse( composition.Formula );
			IonSpecies io = m_observedCluster.IonSpecies;
			if ( io != null )
			{
				try
				{
				    // When the ion species cannot be combined with the formula and the error is
				    // kScoreNOVM_A, the candidate scores zero on every component instead of
				    // failing; any other error is rethrown.
				    baseMolecule = io.GetMoleculeOfTotalIon( baseMolecule );
				}
                catch ( MSDAApplicationException ex )
                {
                    IUserMessage msg = ex.UserMessages[ 0 ];
                    // The first user message's id is read as an MfeBaseMessage to tell which
                    // failure occurred.
                    Agilent.MassSpectrometry.DataAnalysis.MfeBaseMessage errorID = ( Agilent.MassSpectrometry.DataAnalysis.MfeBaseMessage )Enum.ToObject( typeof( Agilent.MassSpectrometry.DataAnalysis.MfeBaseMessage ), msg.MessageId );
                    if ( errorID == Agilent.MassSpectrometry.DataAnalysis.MfeBaseMessage.kScoreNOVM_A )
                    {
                        mzScore = intensityScore = spacingScore = 0;
                        return 0;
                    }
                    throw;
                }
			}

			IsotopePatternCalculator.IsotopePatternCalculatorAlgebra projectedCluster =
				new IsotopePatternCalculator.IsotopePatternCalculatorAlgebra( baseMolecule, z, m_instrumentInfo );
			// The projected pattern and its ion species are stored on the composition as side
			// effects, even though scoring only uses a truncated copy of the peaks.
			composition.IsotopePattern = new IsotopePattern( projectedCluster );
			composition.IsotopePatternIonSpecies = new IonSpeciesAdapter( io );
			// The matcher takes the charge as a magnitude, so negative ions match the same way as
			// positive ones.
			int ioChargeState = Math.Abs( (int)z );

			PeakList peakList = new PeakList();
			// Compares one more projected peak than were observed, capped at the number of
			// projected peaks; for example 3 observed against 5 projected compares 4.
			int nPeakCount = this.m_observedCluster.Peaks.Length+1;
			if ( nPeakCount > projectedCluster.Peaks.Length ) nPeakCount = projectedCluster.Peaks.Length;
			for ( int i=0; i<nPeakCount; i++ )
				peakList.Add( projectedCluster.Peaks[i] );


			float finalScore = 
				m_engine.CalculateMatchingScore( 
					peakList, 
					this.m_observedCluster.Peaks, 
					ioChargeState, 
					useMzScore, 
					useNewSpacingScore, 
					out mzScore, 
					out intensityScore, 
					out spacingScore, 
					out mzError, 
					out intensityError, 
					out spacingErrorPOVM, 
					out spacingErrorNOVL );

			// Per-component errors are recorded on the composition alongside the returned score.
			composition.SetErrors( mzError, intensityError, spacingErrorPOVM, spacingErrorNOVL );
			return finalScore;
		}

		#endregion // public_members


	}
}
