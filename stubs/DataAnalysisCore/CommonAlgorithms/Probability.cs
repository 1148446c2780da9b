// Stand-in for the data-analysis core libraries (outside code): probability helpers.
namespace CommonAlgorithms
{
    public static class Probability
    {
        /// <summary>A probability density lifted by a floor: pad + (1 - pad) * density.</summary>
        public static float GetPaddedProbabilityDensity(float density, float pad) { return pad + (1 - pad) * density; }
    }
}
