/*
 * Holds one cluster's peak list and its ion species for the composition search. GetPeakHeights
 * copies each peak's Height into a new float array, keeping the peak order.
 */
namespace CompositionCalculatorEngine
{
    using Agilent.MassSpectrometry.DataAnalysis;
    using BasicTypes;
    internal class ClusterInfo
    {
        public float[] GetPeakHeights()
        {
            int length = this.Peaks.Length;
            float[] mzs = new float[length];
            for (int i = 0; i < length; i++)
            {
                mzs[i] = this.Peaks[i].Height;
            }
            return mzs;
        }

        public PeakList Peaks;
        public IonSpecies IonSpecies;
    }
}
