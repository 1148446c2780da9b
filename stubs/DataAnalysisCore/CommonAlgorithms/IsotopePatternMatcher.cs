// Stand-in for the data-analysis core libraries (outside code): scores an observed isotope cluster against a calculated one (m/z, relative heights, spacing).
using System;
using Agilent.MassSpectrometry.DataAnalysis;
using BasicTypes;

namespace CommonAlgorithms
{
    public class IsotopePatternMatcher
    {
        readonly IFunction massAccuracy;
        readonly float relativeIntensityAccuracy;
        readonly bool scoreSinglePeak;
        readonly bool productSpacingScore;

        /// <param name="massAccuracy">Mass tolerance (u) as a function of mass.</param>
        /// <param name="relativeIntensityAccuracy">Tolerated error of heights relative to the cluster's total.</param>
        public IsotopePatternMatcher(IFunction massAccuracy, float relativeIntensityAccuracy, bool scoreSinglePeak, bool productSpacingScore)
        {
            this.massAccuracy = massAccuracy;
            this.relativeIntensityAccuracy = relativeIntensityAccuracy;
            this.scoreSinglePeak = scoreSinglePeak;
            this.productSpacingScore = productSpacingScore;
        }

        static float Gauss(double error, double tolerance) { double x = error / tolerance; return (float)Math.Exp(-x * x); }

        /// <summary>
        /// Each score is exp(-(error/tolerance)^2): the m/z error is the height-weighted mean offset of the
        /// observed peaks, the intensity error the root mean square difference of the heights (each set
        /// normalised to its sum), the spacing error the root mean square difference of neighbouring peak
        /// spacings. Returns the product of the scores in use.
        /// </summary>
        public float CalculateMatchingScore(PeakList calculated, PeakList observed, int z, bool useMzScore, bool useNewSpacingScore,
            out float mzScore, out float intensityScore, out float spacingScore, out float mzError, out float intensityError,
            out float spacingErrorPOVM, out float spacingErrorNOVL)
        {
            int chargeCount = Math.Max(1, Math.Abs(z));
            int n = Math.Min(calculated.Length, observed.Length);
            mzScore = intensityScore = spacingScore = 1f;
            mzError = intensityError = spacingErrorPOVM = spacingErrorNOVL = 0f;
            if (n == 0) { mzScore = intensityScore = spacingScore = 0f; return 0f; }

            double tolerance = massAccuracy.Y(observed[0].Location * chargeCount) / chargeCount;
            double sumObserved = 0, sumCalculated = 0, weightedError = 0;
            for (int i = 0; i < n; i++) { sumObserved += observed[i].Height; sumCalculated += calculated[i].Height; }
            for (int i = 0; i < n; i++) weightedError += observed[i].Height * (observed[i].Location - calculated[i].Location);
            mzError = (float)(sumObserved > 0 ? weightedError / sumObserved : observed[0].Location - calculated[0].Location);
            if (useMzScore) mzScore = Gauss(mzError, tolerance);

            if (n > 1 || scoreSinglePeak)
            {
                double squares = 0;
                for (int i = 0; i < n; i++)
                {
                    double d = observed[i].Height / sumObserved - calculated[i].Height / sumCalculated;
                    squares += d * d;
                }
                intensityError = (float)Math.Sqrt(squares / n);
                if (n > 1) intensityScore = Gauss(intensityError, relativeIntensityAccuracy);
            }

            if (n > 1)
            {
                double squares = 0, largest = 0;
                for (int i = 0; i + 1 < n; i++)
                {
                    double d = (observed[i + 1].Location - observed[i].Location) - (calculated[i + 1].Location - calculated[i].Location);
                    squares += d * d;
                    largest = Math.Max(largest, Math.Abs(d));
                }
                spacingErrorPOVM = (float)Math.Sqrt(squares / (n - 1));
                spacingErrorNOVL = (float)largest;
                spacingScore = Gauss(useNewSpacingScore || productSpacingScore ? spacingErrorPOVM : spacingErrorNOVL, tolerance);
            }
            return mzScore * intensityScore * spacingScore;
        }
    }
}
