/*
 * Narrows the per-element count bounds of a candidate formula so that its theoretical isotope
 * pattern can match an observed isotope profile. The constructor turns the observed peak heights
 * into an intensity-weighted centroid and into allowed ranges for the centroid, the spread around
 * it (deviation) and the even/odd peak-sum ratio (MPR). It gets these ranges by shifting part of
 * the intensity between peaks. With fewer than three peaks those ranges stay NaN, and later calls
 * return without effect. Tighten first raises the minimum counts needed to reach the centroid,
 * then raises minimums and lowers maximums per element by testing trial molecules against the
 * deviation and MPR ranges. GetMissingLeadingPeakCount uses the same extreme molecules to estimate
 * how many theoretical peaks precede the first observed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
    class IsotopeProfileConstrainer
    {

        // Construction parameters
        private const int MinPeakCount = 3;
        
        /// <summary>
        /// Counts in the bounds are per monomer; molecules are built with count times this value,
        /// and the mass budget stops filling below this many mass units.
        /// </summary>
        private int m_multimerNumber;
        private int m_peakCount;
        /// <summary>
        /// All range fields stay NaN when the constructor got fewer than three peaks, and
        /// m_minCentroid is the field tested for that. Centroid and deviation values are in
        /// peak-index units, with the first observed peak at 0.
        /// </summary>
        private float m_minCentroid = float.NaN;
        private float m_maxCentroid = float.NaN;
        private float m_minDeviation = float.NaN;
        private float m_maxDeviation = float.NaN;
        private float m_minMpr = float.NaN;
        private float m_maxMpr = float.NaN;
        /// <summary>
        /// Target mass, used as the budget that extreme molecules are filled up to.
        /// </summary>
        private double m_mass = double.NaN;
        /// <summary>
        /// Intensity-weighted centroid index of the observed peaks, passed to GetDeviationAndMpr to
        /// align the theoretical peak window with the observed one.
        /// </summary>
        private float m_centroid = float.NaN;

        /// <summary>
        /// Default calculator settings, created once and shared by every instance and every call.
        /// </summary>
        private static IsotopePatternCalculator.IsotopePatternCalculatorParameters IsotopeCalculatorParameters = new IsotopePatternCalculator.IsotopePatternCalculatorParameters();
                
		/// <summary>
		/// Does instantiation
		/// </summary>
        public IsotopeProfileConstrainer(IList<float> isotopeHeights, float relativeIntensityAccuracy, byte multimerNumber, double targetMass)
        {
            // Returning early leaves every range field NaN, so Tighten returns false and
            // GetMissingLeadingPeakCount returns InvalidValue.
            if (isotopeHeights.Count < MinPeakCount)
                return;

            m_mass = targetMass;
            m_multimerNumber = multimerNumber;
            m_peakCount = isotopeHeights.Count;
            MeasureProfileRanges(isotopeHeights, relativeIntensityAccuracy, out m_centroid, out m_minCentroid, out m_maxCentroid, 
				out m_minDeviation, out m_maxDeviation, out m_minMpr, out m_maxMpr);
        }

        /// <summary>
        /// Returns true when any bound changed; on infeasible bounds the static overload sets
        /// bounds to null and returns false.
        /// </summary>
        public bool Tighten(ref ElementBounds[] bounds)
        {
            if (float.IsNaN(m_minCentroid))
                return false;
            return Tighten(ref bounds, m_mass, m_multimerNumber, m_minCentroid, m_maxCentroid, m_minDeviation, m_maxDeviation, m_minMpr, m_maxMpr, m_centroid, m_peakCount);
        }

        // Returns missing peak range on the leading side
        public Mathematics.RangeInt GetMissingLeadingPeakCount(ElementBounds[] bounds)
        {
            if (float.IsNaN(m_minCentroid)) // construction failed
                return Mathematics.RangeInt.InvalidValue;

            // The base molecule holds each element at its minimum count; the sort reorders the
            // caller's array in place, as Array.Sort does.
            Molecule baseMolecule = ConstructMinMolecule(bounds, m_multimerNumber);
            bounds = SortByCentroidOffsetPerMass(bounds);
            
            // Min outside centroid --- min number of peaks
            Molecule complementer = ConstructExtremeMoleculeForCentroid(baseMolecule, m_mass, m_multimerNumber, bounds, "", false);
            // Fills the mass budget starting from the elements with the smallest relative centroid
            // shift; the result's centroid above its lowest isotope sets the lower end of the peak
            // count.
            float stretchedCentroid = (float)(complementer.CentroidMass - complementer.LowestIsotopeMass);
            
            // Max outside centroid --- max number of peaks
            Molecule extremeComplementer = ConstructExtremeMoleculeForCentroid(baseMolecule, m_mass, m_multimerNumber, bounds, "", true);
            float shrinkedCentroid = (float)(extremeComplementer.CentroidMass - extremeComplementer.LowestIsotopeMass);
            
            // Peaks are taken as one mass unit apart. For example, a stretched centroid of 2.3
            // with maxCentroid 0.63 gives Ceiling(1.67) = 2, and a shrinked centroid of 3.1 with
            // minCentroid 0.43 gives Floor(2.67) = 2, so the range is 2..2.
            int minPeakCount = (int)(0.1 + Math.Ceiling(stretchedCentroid - m_maxCentroid));
            int maxPeakCount = (int)(0.1 + Math.Floor(shrinkedCentroid - m_minCentroid));
            // An empty range means no count of missing leading peaks fits both extremes.
            if (minPeakCount > maxPeakCount)
                return Mathematics.RangeInt.InvalidValue;

            return new Mathematics.RangeInt(minPeakCount, maxPeakCount);
        }
        /// <summary>
        /// Runs two passes over the sorted bounds and reports whether any count changed. On
        /// infeasible bounds it sets bounds to null and returns false. The centroid limits are peak
        /// indices, while molecule centroids are measured as mass above the lowest isotope, so one
        /// peak is treated as one mass unit.
        /// </summary>
        private static bool Tighten(ref ElementBounds[] bounds, double mass, int multimerNumber, float minCentroid, float maxCentroid, float minDeviation, float maxDeviation, float minMpr, float maxMpr, float centroidOffset, int observedPeakCount)
		{
			// The centroid is off by -0.5; that is, 1.4 and 1.6 are both rounded towards 1.
			// The deviation is off by -0.5 or so. But the MPR should be okay.

            if (maxCentroid < 0.5f) // the number of expected peaks is 1
                return false;

            bool tightened = false;
            Molecule baseMolecule = ConstructMinMolecule(bounds, multimerNumber);

            // The order is decreasing relative centroid shift, so constructMax fills from the
            // start of the array and the other mode fills from the end.
            bounds = SortByCentroidOffsetPerMass(bounds); // heavy elements first

            // Redo min peaks
            foreach (ElementBounds b in bounds)
            {
                string element = b.Element;
                
                // Min outside centroid
                Molecule complementer = ConstructExtremeMoleculeForCentroid(baseMolecule, mass, multimerNumber, bounds, b.Element, true);
                // This is how far the observed minimum centroid lies beyond the highest centroid
                // the other elements can reach within the mass budget. A negative value means the
                // other elements already reach it, so this element needs no raise.
                float offset = (float)(minCentroid - (complementer.CentroidMass - complementer.LowestIsotopeMass));
                if (offset < 0)
                    continue;

                byte atomicNumber = PeriodicTable.GetAtomicNumber(element);
                float centroidOffsetPerMass = multimerNumber * (float)(PeriodicTable.GetCentroidMass(atomicNumber) - PeriodicTable.GetMass(atomicNumber, 0));
                // Rounds up the monomer count of this element needed to cover the offset, each
                // count adding centroidOffsetPerMass. For example, an offset of 0.25 at 0.1 per
                // count gives Ceiling(2.5) = 3.
                int missingCount = (int)(0.1 + Math.Ceiling(offset / centroidOffsetPerMass));
                
                tightened = true;
                b.MinCount += (short)missingCount;
                if (b.MaxCount < b.MinCount)
                {
                    // A null array marks the bounds as infeasible, and RelationshipTightener skips
                    // its later steps when it sees null.
                    bounds = null; // error
                    return false;
                }
                // Keeping the base molecule in step with the raised minimum lets the next
                // element's extreme molecule start from it.
                baseMolecule.Add(Molecule.Parse(element), multimerNumber * missingCount);
            }

            // Redo min MPR and max deviation
            foreach (ElementBounds b in bounds)
            {
                string element = b.Element;
                Molecule thisMolecule = Molecule.Parse(element);

                // Add one high isotope
                Molecule maximumComplementer = ConstructMaxMolecule(bounds, multimerNumber, b.Element);

                int minNumber = b.MinCount;
                int maxNumber = b.MaxCount;
                // Pairs this element's count with every other element at its maximum, so a count
                // is rejected only when even the others' largest counts fail the lower limits.
                Molecule minMolecule = maximumComplementer.Clone();
                if (minNumber > 0)
                    minMolecule.Add(thisMolecule, multimerNumber * minNumber);

                // First tighten min
                int newMinCount = minNumber;
                // Steps the count upward; the first count whose pattern meets both lower limits
                // becomes the new minimum.
                for (int c = minNumber; c <= maxNumber; c++)
                {
                    if (c > minNumber) // move to next round
                        minMolecule.Add(thisMolecule, multimerNumber);

                    float deviation;
                    float mpr;
                    GetDeviationAndMpr(minMolecule, centroidOffset, observedPeakCount, out deviation, out mpr);
                    // The deviation and the MPR must both reach their lower limits.
                    if (deviation >= minDeviation && mpr >= minMpr)
                        break;

                    // Next
                    newMinCount = (short)(c + 1);
                    // Going past MaxCount means no allowed count reaches the limits.
                    if (newMinCount > b.MaxCount)
                    {
                        bounds = null;
                        return false;
                    }
                }
                if (newMinCount > minNumber)
                {
                    tightened = true;
                    b.MinCount = (short)newMinCount;
                    // The base molecule gains the same atoms, so the max pass and later elements
                    // see the new minimum.
                    baseMolecule.Add(thisMolecule, multimerNumber * (newMinCount - minNumber));
                    minNumber = newMinCount;
                }

                // Second, max
                minNumber = b.MinCount;
                // The base molecule carries every element at its current minimum, so this trial
                // pairs this element's maximum with the others' minimums.
                Molecule maxMolecule = baseMolecule.Clone();
                if (maxNumber > minNumber) 
                    maxMolecule.Add(thisMolecule, multimerNumber * (maxNumber - minNumber));
                
                int newMaxCount = maxNumber;
                // Steps the count downward; the first count whose pattern stays within both upper
                // limits becomes the new maximum.
                for (int c = maxNumber; c >= minNumber; c--)
                {
                    if (c < maxNumber)
                        maxMolecule.Add(thisMolecule, -multimerNumber);

                    float deviation;
                    float mpr;
                    GetDeviationAndMpr(maxMolecule, centroidOffset, observedPeakCount, out deviation, out mpr);
                    if (deviation <= maxDeviation && mpr <= maxMpr)
                        break;

                    // Next
                    newMaxCount = c - 1;
                    // A maximum below the minimum leaves no feasible count.
                    if (b.MinCount > newMaxCount)
                    {
                        bounds = null;
                        return false;
                    }
                }
                if (newMaxCount < maxNumber)
                {
                    tightened = true;
                    b.MaxCount = (short)newMaxCount;
                    maxNumber = newMaxCount;
                }
            }

            return tightened;
        }
        /// <summary>
        /// Builds the theoretical isotope pattern of the molecule and measures its deviation and
        /// MPR over as many peaks as were observed. The window is placed so that the theoretical
        /// centroid sits where the observed centroid did.
        /// </summary>
        private static void GetDeviationAndMpr(Molecule molecule, float centroidOffset, int observedPeakCount, out float deviation, out float mpr)
        {
            IsotopePatternCalculator.IIsotopePattern pattern = new IsotopePatternCalculator.IsotopePatternCalculatorAlgebra(
                molecule, 0, IsotopeCalculatorParameters);
            BasicTypes.PeakList peakList = pattern.Peaks;
            int count = peakList.Length;
            float[] heights = new float[count];
            float centroid = 0;
            float totalIntensity = 0;
            for (int i = 0; i < count; i++)
            {
                float h = (float)peakList[i].Intensity;
                heights[i] = h;
                centroid += i * h;
                totalIntensity += h;
            }
            centroid /= totalIntensity;
            
            // For example, a theoretical centroid of 1.8 and an observed centroid of 0.53 give
            // first = (int)(0.5 + 1.27) = 1, and with 3 observed peaks last = 3.
            int first = (int)(0.5 + centroid - centroidOffset);
            // Clamping to 0 and to count - 1 keeps the window inside the pattern, so the window
            // may hold fewer peaks than were observed.
            if (first < 0)
                first = 0;
            int last = first + observedPeakCount - 1;
            if (last > count - 1)
                last = count - 1;
            deviation = 0;
            float[] heights2 = new float[last - first + 1];
            int index = 0;
            for (int i = first; i <= last; i++)
            {
                // Distances are taken from the centroid of the full pattern, not from the window's
                // own centroid.
                float diff = i - centroid;
                deviation += heights[i] * diff * diff;
                heights2[index++] = heights[i];
            }
            // The sum covers only the window but is divided by the intensity of every peak.
            deviation = (float)Math.Sqrt(deviation / totalIntensity);
            mpr = GetMpr(heights2);
        }
        /// <summary>
        /// Builds every element except thisElement at its maximum count times the multimer number,
        /// leaving out zero maxima.
        /// </summary>
        private static Molecule ConstructMaxMolecule(ElementBounds[] bounds, int multimerNumber, string thisElement)
        {
            Molecule m = new Molecule();
            foreach (ElementBounds b in bounds)
            {
                string another = b.Element;
                if (another == thisElement)
                    continue;
                if (b.MaxCount != 0)
                    m.Add(Molecule.Parse(another), multimerNumber * b.MaxCount);
            }
            return m;
        }
        /// <summary>
        /// Builds every element at its minimum count times the multimer number, skipping zero
        /// minima.
        /// </summary>
        private static Molecule ConstructMinMolecule(ElementBounds[] bounds, int multimerNumber)
        {
            Molecule m = new Molecule();
            foreach (ElementBounds b in bounds)
            {
                if (b.MinCount != 0)
                    m.Add(Molecule.Parse(b.Element), multimerNumber * b.MinCount);
            }
            return m;
        }
        /// <summary>
        /// Sorts by the negated (centroid mass − isotope-0 mass) / isotope-0 mass, so the largest
        /// relative shift comes first. The array is sorted in place and the same reference is
        /// returned.
        /// </summary>
        private static ElementBounds[] SortByCentroidOffsetPerMass(ElementBounds[] bounds)
        {
            int length = bounds.Length;
            float[] offsets = new float[length];
            for (int i = 0; i < length; i++)
            {
                string element = bounds[i].Element;
                // Deuterium and bracketed isotope labels get key 0 without a periodic-table
                // lookup.
                if (element == "D" || element[0] == '[')
                    offsets[i] = 0;
                else
                {
                    byte atomicNumber = PeriodicTable.GetAtomicNumber(element);
                    double mo = PeriodicTable.GetMass(atomicNumber, 0);
                    offsets[i] = - (float)((PeriodicTable.GetCentroidMass(atomicNumber) - mo) / mo);
                }
            }
            Array.Sort(offsets, bounds);
            return bounds;
        }
        /// <summary>
        /// Starts from the base molecule and adds each element up to the room above its minimum,
        /// stopping once less than multimerNumber mass units of budget remain. constructMax walks
        /// the bounds from the start, and the other mode walks them from the end. The element named
        /// by exludedElement stays at its base count.
        /// </summary>
        private static Molecule ConstructExtremeMoleculeForCentroid(Molecule baseMolecule, double targetMass, int multimerNumber, ElementBounds[] bounds, string exludedElement, bool constructMax)
        {
            double targetMass2 = targetMass;
            if (constructMax)
                targetMass2 += 10; // for numerical error
            // The budget is measured from the base molecule's lowest isotope mass, so the minimum
            // counts already present are not counted twice.
            double massDeficit = targetMass2 - baseMolecule.LowestIsotopeMass;

            Molecule molecule = baseMolecule.Clone();
            if (constructMax)
            {
                // "bounds" must be ordered such that the first/last element has the smallest/largest offset per mass.
                foreach (ElementBounds b in bounds)
                {
                    molecule = AddElement(molecule, b, multimerNumber, exludedElement, ref massDeficit);
                    if (massDeficit < multimerNumber)
                        break;
                }
            }
            else
            {
                int nElements = bounds.Length;
                for (int i = nElements - 1; i >= 0; i--)
                {
                    molecule = AddElement(molecule, bounds[i], multimerNumber, exludedElement, ref massDeficit);
                    if (massDeficit < multimerNumber)
                        break;
                }
            }
            return molecule;
        }
        /// <summary>
        /// Adds as many multimer units of the element as both its remaining range and the mass
        /// budget allow, and returns the same molecule object it was given.
        /// </summary>
        private static Molecule AddElement(Molecule molecule, ElementBounds e, int multimerNumber, string excludedElement, ref double massDeficit)
        {
            string element = e.Element;
            if (element == excludedElement)
                return molecule;

            int range = e.MaxCount - e.MinCount;
            // Elements fixed at a single count add nothing.
            if (range == 0)
                return molecule;

            double massRequired = multimerNumber * Molecule.Parse(element).LowestIsotopeMass;
            // For example, a deficit of 50 with multimerNumber 2 and an element of lowest mass 12
            // gives massRequired 24 and max = 2. With a range of 5, only 2 units (4 atoms) are
            // added and 2 mass units remain.
            int max = (int)(massDeficit / massRequired);
            if (max == 0)
                return molecule;

            range = (range <= max) ? range : max;
            // The atoms are added in multimer units, and massDeficit is reduced by
            // range × massRequired.
            molecule.Add(Molecule.Parse(e.Element), multimerNumber * range);
            massDeficit -= range * massRequired;

            return molecule;
        }

		/// <summary>
		/// Derives the observed centroid and the limits by moving half of relativeIntensityAccuracy
		/// × total intensity between peaks in four ways. It moves intensity toward the front for
		/// minCentroid, toward the back for maxCentroid, into the center peak for minDeviation, and
		/// out of it to both ends for maxDeviation. Deviations are measured around the unchanged
		/// observed centroid, and every sum is divided by the original total.
		/// </summary>
		private static void MeasureProfileRanges(IList<float> heights, float relativeIntensityAccuracy, out float centroid,
			out float minCentroid, out float maxCentroid, out float minDeviation, out float maxDeviation, out float minMpr, out float maxMpr)
		{
            int length = heights.Count;
            centroid = 0;
            float sum = 0;
            for (int i = 0; i < length; i++)
            {
                float h = heights[i];
                centroid += h * i;
                sum += h;
            }
            // For example, heights 100, 50, 20 give a sum of 170 and a centroid of (50 + 40)/170 ≈
            // 0.529.
            centroid /= sum;

            float[] minHeights = new float[length];
            float[] maxHeights = new float[length];
            float[] minHeightsSqr = new float[length];
            float[] maxHeightsSqr = new float[length];
            for (int i = 0; i < length; i++)
            {
                float h = heights[i];
                minHeights[i] = h;
                maxHeights[i] = h;
                minHeightsSqr[i] = h;
                maxHeightsSqr[i] = h;
            }
            // With accuracy 0.1 in that example this is 17, and its half, 8.5, is the amount each
            // shift moves.
            float errorToBeCorrected = relativeIntensityAccuracy * sum;
			float halfRelativeIntensityAccuracy = 0.5f * errorToBeCorrected;

            // min => increase 5
            int firstNonZero = 0;
            for (int i = 0; i < length; i++)
                if (minHeights[i] > 0)
                {
                    firstNonZero = i;
                    break;
                }
            // For minHeights, the amount goes onto the first nonzero peak and is taken from the
            // last peaks backward. In the example this gives 108.5, 50, 11.5 and a minCentroid of
            // 73/170 ≈ 0.429.
            minHeights[firstNonZero] +=  halfRelativeIntensityAccuracy;
            errorToBeCorrected = halfRelativeIntensityAccuracy;
            for (int i = length - 1; i >= 0; i--)
            {
                Correct(ref errorToBeCorrected, ref minHeights[i]);
                if (errorToBeCorrected <= 0)
                    break;
            }
            // max => increase 5
            maxHeights[length - 1] += halfRelativeIntensityAccuracy;
            errorToBeCorrected = halfRelativeIntensityAccuracy;
            // For maxHeights, the amount placed on the last peak is taken from the first peaks
            // forward. In the example this gives 91.5, 50, 28.5 and a maxCentroid of 107/170 ≈
            // 0.629.
            for (int i = 0; i < length; i++)
            {
                Correct(ref errorToBeCorrected, ref maxHeights[i]);
                if (errorToBeCorrected <= 0)
                    break;
            }
            // The center is filled or emptied by 1. Center +=0.5. Other variables are +=0.25
            int index = FindCenterPeak(heights, centroid);
            // For minHeightsSqr, the center peak gains the full half amount while a quarter is
            // taken from each end, which narrows the spread.
            minHeightsSqr[index] += halfRelativeIntensityAccuracy;
            errorToBeCorrected = 0.5f * halfRelativeIntensityAccuracy;
            for (int i = 0; i < length; i++)
            {
                Correct(ref errorToBeCorrected, ref minHeightsSqr[i]);
                if (errorToBeCorrected <= 0)
                    break;
            }
            errorToBeCorrected = 0.5f * halfRelativeIntensityAccuracy;
            for (int i = length - 1; i >= 0; i--)
            {
                Correct(ref errorToBeCorrected, ref minHeightsSqr[i]);
                if (errorToBeCorrected <= 0)
                    break;
            }
            // For maxHeightsSqr, each end gains a quarter, and the half amount is removed from the
            // center outward, alternating right then left.
            maxHeightsSqr[0] += 0.5f * halfRelativeIntensityAccuracy;
            maxHeightsSqr[length - 1] += 0.5f * halfRelativeIntensityAccuracy;
            errorToBeCorrected = halfRelativeIntensityAccuracy;
            Correct(ref errorToBeCorrected, ref maxHeightsSqr[index]);
            int offset = 1;
            while (true)
            {
                if (index + offset < length)
                {
                    Correct(ref errorToBeCorrected, ref maxHeightsSqr[index + offset]);
                    if (errorToBeCorrected <= 0)
                        break;
                }
                // Peaks before the first nonzero one are skipped because they have nothing to
                // give.
                if (index - offset >= firstNonZero)
                {
                    Correct(ref errorToBeCorrected, ref maxHeightsSqr[index - offset]);
                    if (errorToBeCorrected <= 0)
                        break;
                }
                offset++;
                // Stops once both sides are exhausted, even if some amount is still left to
                // remove.
                if (index - offset < firstNonZero && index + offset >= length)
                    break;
            }

            minCentroid = 0;
            maxCentroid = 0;
            minDeviation = 0;
            maxDeviation = 0;
            for (int i = 0; i < length; i++)
            {
                minCentroid += minHeights[i] * i;
                maxCentroid += maxHeights[i] * i;
                float diff = i - centroid;
                diff *= diff;
                minDeviation += diff * minHeightsSqr[i];
                maxDeviation += diff * maxHeightsSqr[i];
            }
            minCentroid /= sum;
            maxCentroid /= sum;
            minDeviation = (float)Math.Sqrt(minDeviation / sum);
            maxDeviation = (float)Math.Sqrt(maxDeviation / sum);

            // The MPR range is taken from the unshifted heights.
            MeasureMprRange(heights, relativeIntensityAccuracy, out minMpr, out maxMpr);
        }
        /// <summary>
        /// Removes up to errorToBeCorrected from input, never more than input holds, and lowers the
        /// remaining amount by the same value. For example, an amount of 8.5 with input 5 leaves
        /// input 0 and 3.5 still to remove.
        /// </summary>
        private static void Correct(ref float errorToBeCorrected, ref float input)
        {
            float dropped = errorToBeCorrected;
            if (input < dropped)
                dropped = input;
            errorToBeCorrected -= dropped;
            input -= dropped;
        }
        /// <summary>
        /// Returns the index nearest the centroid, scanning upward only until the first index past
        /// it; on a tie the earlier index wins. For example, a centroid of 0.529 gives index 1.
        /// </summary>
        private static int FindCenterPeak(IList<float> heights, float centroid)
        {
            int length = heights.Count;
            int index = 0;
            float minDiff = float.MaxValue;
            for (int i = 0; i < length; i++)
            {
                float diff = i - centroid;
                float diffAbs = Math.Abs(diff);
                if (diffAbs < minDiff)
                {
                    minDiff = diffAbs;
                    index = i;
                }
                if (diff > 0)
                    break;
            }
            return index;
        }
		/// <summary>
		/// The range is the observed MPR plus or minus intensityError, capped at 1, which is the
		/// largest value GetMpr can return for non-negative heights.
		/// </summary>
		private static void MeasureMprRange(IList<float> heights, float intensityError, out float minMpr, out float maxMpr)
		{
			float middle = GetMpr(heights);
			minMpr = middle - intensityError;
			maxMpr = middle + intensityError;
			if (maxMpr > 1)
				maxMpr = 1;
		}
		/// <summary>
		/// Sums the heights at even and at odd indices and divides the smaller sum by the larger.
		/// For example, 100, 50, 20 give 50/120 ≈ 0.417.
		/// </summary>
		private static float GetMpr(IList<float> heights)
		{
			int length = heights.Count;
			float even = 0;
			for (int i = 0; i < length; i += 2)
				even += heights[i];
			float odd = 0;
			for (int i = 1; i < length; i += 2)
				odd += heights[i];
			return (odd > even) ? (even / odd) : (odd / even);
		}
    }
}
