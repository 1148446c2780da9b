/*
 * Wraps an isotope pattern engine's result as a plain peak array plus the cluster's centroid m/z
 * and the m/z of its tallest point. The constructor copies these once. The engine's
 * high-resolution profile spectrum is fetched only when one of the three profile properties is
 * first read, and all three are then filled together.
 */
using BasicTypes;
using IsotopePatternCalculator;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class IsotopePattern
    {
		public SpectralPeak[] Peaks;
		private IsotopePatternCalculator.IIsotopePattern m_engine; 

		public double MZOfClusterCentroid;
		public double MZAtClusterMaxHeight;

		private double[] m_profileSpectrumData;

		public double [] ProfileSpectrumData
		{
			// Null here, and NaN in the two fields below, mean "not fetched yet", so whichever
			// profile property is read first fills all three values at once.
			get { if ( m_profileSpectrumData == null ) ConstructProfileSpectrum();  return m_profileSpectrumData; }
		}

		private double m_profileSpectrumStartingMZ = double.NaN;

		public double ProfileSpectrumStartingMZ
		{
			get { if ( double.IsNaN( m_profileSpectrumStartingMZ ) ) ConstructProfileSpectrum();  return m_profileSpectrumStartingMZ; }
		}

		private double m_profileSpectrumDeltaMZ = double.NaN;

		public double ProfileSpectrumDeltaMZ
		{
			get { if ( double.IsNaN( m_profileSpectrumDeltaMZ ) ) ConstructProfileSpectrum();  return m_profileSpectrumDeltaMZ; }
		}
	
		private void ConstructProfileSpectrum()
		{
			// we trust that this is a summed, uniform compilation of the individual
			// objects in our Peaks[] array so instead of recomputing it, 
			// we simply ask the pattern engine for its 'high resolution' profile.

			m_profileSpectrumData       = m_engine.Spectrum;
			m_profileSpectrumStartingMZ = m_engine.StartMZ;
			m_profileSpectrumDeltaMZ    = m_engine.DeltaMZ;
		}

		//---------------------------------------------------------------------
		internal IsotopePattern( IIsotopePattern engine )
		{
			// This local shadows the public Peaks field; this.Peaks is the array being filled.
			PeakList Peaks = engine.Peaks;
			int nPeaks = Peaks.Length;
			this.Peaks = new SpectralPeak[ nPeaks ];
			for ( int i=0; i<nPeaks; i++ )
			{
				Peak2D thisPeak = (Peak2D)Peaks[i];
				this.Peaks[i].CentroidMZ = thisPeak.Location;
				this.Peaks[i].Height     = thisPeak.Height;
			}
			// The engine reference is kept only so ConstructProfileSpectrum can read its profile
			// later.
			m_engine = engine;
			MZOfClusterCentroid = engine.MZCentroid;
			MZAtClusterMaxHeight = engine.MZAtMax;
		}

    }
}
