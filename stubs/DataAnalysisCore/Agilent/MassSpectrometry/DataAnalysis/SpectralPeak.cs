// Stand-in for the data-analysis core libraries (outside code): a centroided spectral peak.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct SpectralPeak
    {
        public double CentroidMZ;
        public float Height;

        public SpectralPeak(double centroidMZ, float height)
        {
            CentroidMZ = centroidMZ;
            Height = height;
        }
    }
}
