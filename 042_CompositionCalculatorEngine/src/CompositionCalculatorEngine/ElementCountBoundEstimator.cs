namespace CompositionCalculatorEngine
{
    using Agilent.MassSpectrometry.DataAnalysis;

    using BasicTypes;

    using System;

	using Biochemistry;

	/// <summary>
	/// This estimator examines the supplied target mass and (optionally) relative intensities of isotopes.
	/// It tries its best to infer the most likely element count bounds.
	/// </summary>
	internal class ElementCountBoundEstimator
	{
		/// <summary>
		/// Construct by mass (and optionally intensity and charge) only.
		/// </summary>
        /// <param name="input">User input parameter: original element bounds</param>
		/// <param name="mass0">target mass, using the lowest isotope as a reference</param>
		/// <param name="massChoice">which mass scale (average, monoisotopic, lowest isotope)
		/// that the element bounds coefficients are based on.</param>
		/// <param name="massError">Possible positive and negative absolute error allowed.</param>
		/// <param name="peakHeights">Zero, one, or two isotope peaks' heights. </param>
		/// <param name="relativeIntensityAccuracy">Relative error permitted</param>
		public ElementCountBoundEstimator(ElementBounds[] input, double mass0, MassIsotopeChoice massChoice, float massError, float[] peakHeights, float relativeIntensityAccuracy)
		{
			m_targetMass0 = mass0;
			m_massChoice = massChoice;
			m_massError = massError;
			m_multimerNumber = 1;

			// Each constructor works on copies of the input bounds, so the caller's array is never
			// tightened by this estimator.
			this.CreateWorkLists(input);

			// Every pass can feed a tighter bound into the next, because each constraint sums the
			// current MinCount values; looping stops on a pass that changes nothing or on the
			// first pass that finds an empty range.
			while (this.TightenElementBounds(mass0, massError, peakHeights, relativeIntensityAccuracy))
			{
				// repeat until no more bounds are tightened further
			}
		}

        /// <summary>
        /// Construct from user's original element bounds, masses, and isotope peaks
        /// </summary>
        public ElementCountBoundEstimator(ElementBounds[] input, double mass0, MassIsotopeChoice massChoice, float massError, ClusterInfo isotopes, float relativeIntensityAccuracy)
        {
            m_targetMass0 = mass0;
            m_massChoice = massChoice;
            m_massError = massError;
            // The multimer number scales the isotope ratio sums below, since an n-mer carries n
            // copies of each element's A1 and A2 contributions.
            m_multimerNumber = (byte)(isotopes.IonSpecies.MultimerNumber);

            this.CreateWorkLists(input);

            BasicTypes.PeakList peaks = isotopes.Peaks;
            int len = peaks.Length;
            // At most three peak heights are passed on: index 0 is A0, index 1 drives the A1
            // constraint and index 2 drives the A2 constraint; further peaks would be ignored
            // anyway.
            if (len > 3) len = 3;   // doesn't make sense to take more than 3 for now
            float[] peakHeights = new float[len];
            for (int i = 0; i < len; i++)
            {
                peakHeights[i] = peaks[i].Height;
            }

            while (this.TightenElementBounds(mass0, massError, peakHeights, relativeIntensityAccuracy))
            {
                // repeat until no more bounds are tightened further
            }
        }

		/// <summary>
		/// Get the tightened element bounds. The data arrays of the estimator are reused,
		/// only modified.
		/// </summary>
		public ElementBounds[] BoundsOnElementCounts
		{
			get
			{
				// Null means some element ended with MaxCount below MinCount, so no formula can
				// satisfy the input bounds and the measured data.
				if (m_noPosibleBoundsFound) return null;
				return m_bounds;
			}
		}

        /// <summary>
        /// Caps H, O, N, S, F and C using the mass fraction limits at the upper end of the mass
        /// window (target plus error), and raises the minimum carbon count for masses above 300.
        /// </summary>
        private void LimitBoundsByChemistry()    
        {
            double m0 = m_targetMass0 + m_massError;
            short count = -1;
            foreach (ElementBounds bound in m_bounds)
            {
                switch (bound.Element)
                {
                    case "H":
                        // The cast truncates, so the cap rounds down; it only ever lowers MaxCount
                        // and never raises it.
                        count = (short)(m0 * ElementContentLimits.MaxH(m0) / HMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        break;
                    case "O":
                        count = (short)(m0 * ElementContentLimits.MaxO(m0) / OMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        break;
                    case "N":
                        count = (short)(m0 * ElementContentLimits.MaxN(m0) / NMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        break;
                    case "S":
                        count = (short)(m0 * ElementContentLimits.MaxS(m0) / SMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        break;
                    case "F":
                        count = (short)(m0 * ElementContentLimits.MaxF(m0) / FMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        break;
                    case "C":
                        count = (short)(m0 * ElementContentLimits.MaxC(m0) / CMass);
                        if (count < bound.MaxCount)
                        {
                            bound.MaxCount = count;
                        }
                        // Carbon minimum by target mass: for example, 500 gives ceiling(0.12 * 500
                        // / 12) = ceiling(5.0) = 5. The first two ranges overlap between 340 and
                        // 350, and the first match wins, so that stretch gets 2. A mass of exactly
                        // 375 matches no branch and keeps 0.
                        short min = 0;
                        if (m_targetMass0 > 300 && m_targetMass0 < 350)
                        {
                            min = 2;
                        }
                        else if (m_targetMass0 > 340 && m_targetMass0 < 375)
                        {
                            min = 3;
                        }
                        else if (m_targetMass0 > 375)
                        {
                            min = (short)Math.Ceiling(0.12f * m_targetMass0 / 12.0);
                        }
                        // Only raises MinCount; this step never checks the raised MinCount against
                        // MaxCount, so an empty range here is only caught by the tightening pass.
                        if (min > bound.MinCount)
                        {
                            bound.MinCount = min;
                        }
                        break;
                }
            }

        }

        private void CreateWorkLists(ElementBounds[] input)
		{
			int bounderCount = input.Length;
			m_bounds = new ElementBounds[bounderCount];
			for (int i = 0; i < bounderCount; i++)
			{
				m_bounds[i] = new ElementBounds(input[i]);
			}
            // Chemistry limits are applied before sorting, but the sorted lists hold the same
            // objects as m_bounds, so later tightening shows up in all three arrays.
            LimitBoundsByChemistry();

			// Create two lists in decreasing order of the monomer A1 and A2 efficiency.
			// The efficiency here is defined as relative intensity contribution per unit mass.
            float[] effciencies = new float[bounderCount];
			{
				// Clone copies references only, so each sorted list is a reordering of the same
				// ElementBounds objects and not a copy of them.
				m_A1EfficiencySorted = (ElementBounds[])m_bounds.Clone();
				for (int i = 0; i < bounderCount; i++)
				{
					string symbol = m_A1EfficiencySorted[i].Element;
					// Efficiency is isotope ratio per unit mass, negated so the ascending
					// Array.Sort gives the most efficient element first.
					effciencies[i] = -(float)(GetA1_A0Ratio(symbol) / GetMass(symbol, m_massChoice));        // first negative to sort decreasingly
				}
				// The efficiencies array is the sort key, so it is rearranged together with the
				// list and then rewritten for A2.
				Array.Sort(effciencies, m_A1EfficiencySorted);
			}
			{
                m_A2EfficiencySorted = (ElementBounds[])m_bounds.Clone();
				for (int i = 0; i < bounderCount; i++)
				{
					string symbol = m_A2EfficiencySorted[i].Element;
					effciencies[i] = -(float)(GetA2_A0Ratio(symbol) / GetMass(symbol, m_massChoice));        // first negative to sort decreasingly
				}
				Array.Sort(effciencies, m_A2EfficiencySorted);
			}
		}

        private static float GetA1_A0Ratio(string symbol)
        {
            // Explicit isotope symbols such as "[2H]" stand for a single isotope, so they add
            // nothing to A1 or A2.
            if (symbol.StartsWith("["))     // explicit isotope notation
            {
                return 0f;
            }
            return (float)PeriodicTable.GetA1_A0Ratio(symbol);
        }

		private static float GetA2_A0Ratio(string symbol)
		{
			if (symbol.StartsWith("["))     // explicit isotope notation
			{
				return 0f;
			}
			return (float)PeriodicTable.GetA2_A0Ratio(symbol);
		}

        private static double GetMass(string symbol, MassIsotopeChoice massChoice)
        {
            if (symbol.StartsWith("["))     // explicit isotope notation
            {
                // An explicit isotope's mass always comes from its lowest isotope mass, whatever
                // mass choice is given.
                Molecule m = Molecule.Parse(symbol);
                return m.LowestIsotopeMass;
            }
            double mass = 0;
            // Average, monoisotopic and lowest isotope masses are mapped here; any other choice
            // returns 0, and the mass divisions below depend on that result.
            switch (massChoice)
            {
                case MassIsotopeChoice.AverageMass:
                    mass = PeriodicTable.GetMass(symbol, 0);
                    break;
                case MassIsotopeChoice.MonoisotopicMass:
                    mass = PeriodicTable.GetMonoisotopicMass(symbol);
                    break;
                case MassIsotopeChoice.LowestIsotopeMass:
                    mass = Molecule.Parse(symbol).LowestIsotopeMass;
                    break;
            }
            return mass;
        }

        /// <summary>
        /// One tightening pass; returns true if any bound changed. Returns false either when
        /// nothing changed or when m_noPosibleBoundsFound has been set.
        /// </summary>
        private bool TightenElementBounds(double mass, float massError, float[] isotopeHeights, float relativeIntensityAccuracy)
        {
            bool done = false;
            double sum = 0;
            string elementSymbol;
            foreach (ElementBounds bound in m_bounds)
            {
                elementSymbol = bound.Element;
                sum += bound.MinCount * GetMass(elementSymbol, m_massChoice);
            }

            // First, n0 constraint
            {
                // Mass left over once every element is at its minimum, widened by the mass error.
                // No element can use more than this extra mass.
                double mass1 = mass - sum + massError;
                foreach (ElementBounds bound in m_bounds)
                {
                    elementSymbol = bound.Element;
                    // For example, with 50 Da left over, C at minimum 2 and a mass of 12, the cap
                    // is 2 + 4.17, truncated to 6.
                    short maxCount = (short)(bound.MinCount + mass1 / GetMass(elementSymbol, m_massChoice));
                    if (maxCount < bound.MaxCount)
                    {
                        if (maxCount < bound.MinCount)
                        {
                            m_noPosibleBoundsFound = true;
                            return false;
                        }
                        bound.MaxCount = maxCount;
                        done = true;
                    }
                }
            }
            int isotopeCount = isotopeHeights.Length;
            // With fewer than two peaks only the mass constraint can be applied.
            if (isotopeCount < 2) return done;

            // Another constraint from A1 intensity
            int bounderCount = m_bounds.Length;
            {
                // remainder used by A1, handling any multimer
                sum = 0;
                foreach (ElementBounds bound in m_bounds)
                {
                    sum += bound.MinCount * GetA1_A0Ratio(bound.Element);
                }
                sum *= this.m_multimerNumber;
                // The observed A1/A0 ratio minus what the minimum counts already contribute, plus
                // the tolerance, is the largest A1 any element can add above its minimum.
                float remainder = isotopeHeights[1] / isotopeHeights[0] - (float)sum + relativeIntensityAccuracy;
                foreach (ElementBounds bound in m_bounds)
                {
                    double A1_A0 = GetA1_A0Ratio(bound.Element);
                    if (A1_A0 != 0)
                    {
                        // handle any multimer
                        short maxCount = (short)(remainder / A1_A0 + bound.MinCount * this.m_multimerNumber);
                        // Divide by the multimer number to get a per-monomer count; the extra 1
                        // keeps the integer truncation from cutting off a valid count.
                        maxCount = (short)(1 + maxCount / this.m_multimerNumber);
                        if (maxCount < bound.MaxCount)
                        {
                            if (maxCount < bound.MinCount)
                            {
                                m_noPosibleBoundsFound = true;
                                return false;
                            }
                            bound.MaxCount = maxCount;
                            done = true;
                        }
                    }
                }
                // probability of all but one element, from non-sorted list
                float probabilityOthers = isotopeHeights[1] / isotopeHeights[0] - relativeIntensityAccuracy;
                for (int i = 0; i < bounderCount; i++)
                {
                    ElementBounds bound = m_A1EfficiencySorted[i];
                    // The largest A1 the other elements could supply, filling the mass budget
                    // greedily in order of efficiency; whatever they cannot cover has to come from
                    // this element.
                    float overAllA1OtherElements = this.MaxA1RatioFromOthers(i, this.m_multimerNumber);     
                    if (overAllA1OtherElements > probabilityOthers)
                        break;      // break out if the others contribute more than required intensity to make the intensity constraint successful
                    double thisA1 = GetA1_A0Ratio(bound.Element);
                    short minCount = (short)Math.Ceiling((probabilityOthers - overAllA1OtherElements) / thisA1);
                    minCount = (short)(minCount / this.m_multimerNumber);
                    if (minCount > bound.MinCount)
                    {
                        if (minCount > bound.MaxCount)
                        {
                            m_noPosibleBoundsFound = true;
                            return false;
                        }
                        bound.MinCount = minCount;
                        done = true;
                    }
                }
            }

            // Another constraint from A2 intensity
            if (isotopeCount < 3) return done;
            // remainder used by A2, handling any multimer
            sum = 0;
            foreach (ElementBounds bound in m_bounds)
            {
                sum += bound.MinCount * GetA2_A0Ratio(bound.Element);
            }
            sum *= this.m_multimerNumber;
            float remainder2 = isotopeHeights[2] / isotopeHeights[0] - (float)sum + relativeIntensityAccuracy;
            foreach (ElementBounds bound in m_bounds)
            {
                double A2_A0 = GetA2_A0Ratio(bound.Element);
                if (A2_A0 != 0)
                {
                    short maxCount = (short)(remainder2 / A2_A0 + bound.MinCount * this.m_multimerNumber);
                    maxCount = (short)(1 + maxCount / this.m_multimerNumber);
                    if (maxCount < bound.MaxCount)
                    {
                        if (maxCount < bound.MinCount)
                        {
                            m_noPosibleBoundsFound = true;
                            return false;
                        }
                        bound.MaxCount = maxCount;
                        done = true;
                    }
                }
            }
            // probability of all but one element A2, and relying its minimum A1
            float probabilityOthers2 = isotopeHeights[2] / isotopeHeights[0] - 3 * relativeIntensityAccuracy;
            if (probabilityOthers2 > 0)
            {
                for (int i = 0; i < bounderCount; i++)
                {
                    ElementBounds bound = m_A2EfficiencySorted[i];
                    float overAllothers = this.MaxA2RatioFromOthers(i, this.m_multimerNumber);
                    float probabilityOthers = probabilityOthers2 - overAllothers;
                    if (probabilityOthers < 0)
                        break;      // break out if the others contribute more than required intensity to make the intensity constraint successful
                    double thisA2 = GetA2_A0Ratio(bound.Element);
                    double thisA1 = GetA1_A0Ratio(bound.Element);
                    double minCountD = -1;
                    // For an element with no A1 contribution, the A2 count grows linearly with the
                    // element count.
                    if (thisA1 == 0) minCountD = probabilityOthers / thisA2;
                    else
                    {
                        // 2 x^2 A1^2 + 2 x A2 - 2 probabilityOthers = 0
                        double A1squared = thisA1 * thisA1;
                        // A2 for x atoms is about x*A2 + x(x-1)/2 * A1^2. Setting this equal to
                        // the required value gives A1^2 x^2 + (2A2 - A1^2) x - 2p = 0, and the
                        // positive root is the minimum count.
                        double b = 2 * thisA2 - A1squared;
                        double c = -2 * probabilityOthers;
                        // larger root - see Numerical recipes for reason
                        minCountD = (Math.Sqrt(b * b - 4 * A1squared * c) - b) / 2 / A1squared;
                    }
                    short minCount = (short)Math.Ceiling(minCountD);
                    // Integer division converts the multimer total back to a per-monomer count,
                    // rounding down.
                    minCount = (short)(minCount / this.m_multimerNumber);
                    if (minCount > bound.MinCount)
                    {
                        if (minCount > bound.MaxCount)
                        {
                            m_noPosibleBoundsFound = true;
                            return false;
                        }
                        bound.MinCount = minCount;
                        done = true;
                    }
                }
            }
            return done;
        }

		private float MaxA1RatioFromOthers(int thisElementIndex, byte multimerNumber)
		{
			double totalA1 = 0; 
            // cumulative mass sharing from highest A1 efficiency, mass effective for A1
            double massSumSoFar = 0;
			int elementCount = m_A1EfficiencySorted.Length;
			for (int i = 0; i < elementCount; i++)
			{
				if (i == thisElementIndex) continue;	
				ElementBounds bound = m_A1EfficiencySorted[i];
				string symbol = bound.Element;
				int maxCount = bound.MaxCount;
                double mass = GetMass(symbol, m_massChoice);
                // Limits each element to whatever mass is still unused by the earlier, more
                // efficient elements, so the total stays physically reachable.
                int countLimitByMass = (int)((m_targetMass0 - massSumSoFar) / mass);
                // Skips any element too heavy for the remaining mass. A zero mass from GetMass
                // makes the division infinite, which gives an undefined cast instead of this skip.
                if (countLimitByMass == 0)
                    continue;
                maxCount = (maxCount <= countLimitByMass) ? maxCount : countLimitByMass;
                totalA1 += maxCount *  GetA1_A0Ratio(symbol) * multimerNumber;
                massSumSoFar += maxCount * mass;
                if (massSumSoFar >= m_targetMass0)
                    break;
            }
			return (float)totalA1;
		}

		private float MaxA2RatioFromOthers(int thisElementIndex, byte multimerNumber)
		{
			double totalA2 = 0;
			// cumulative mass sharing from highest A2 efficiency, mass effective for A2
			double massSumSoFar = 0;
			int elementCount = m_A2EfficiencySorted.Length;
			for (int i = 0; i < elementCount; i++)
			{
				if (i == thisElementIndex) continue;
				ElementBounds bound = m_A2EfficiencySorted[i];
				string symbol = bound.Element;
				int maxCount = bound.MaxCount;
                double mass = GetMass(symbol, m_massChoice);
                int countLimitByMass = (int)((m_targetMass0 - massSumSoFar) / mass);
				if (countLimitByMass == 0)
					continue;
				maxCount = (maxCount <= countLimitByMass) ? maxCount : countLimitByMass;
                int doubleMaxCount = maxCount * multimerNumber;
                totalA2 += doubleMaxCount * GetA2_A0Ratio(symbol);
				float A1_A0 = GetA1_A0Ratio(symbol);
				// Adds the A2 that comes from two A1 isotopes in one molecule: C(n,2) * A1^2,
				// where n is the count of that element across the multimer.
				totalA2 += 0.5 * doubleMaxCount * (doubleMaxCount - 1) * A1_A0 * A1_A0;
				massSumSoFar += maxCount * mass;
				if (massSumSoFar >= m_targetMass0)
					break;
			}
			return (float)totalA2;
		}

        private ElementBounds[] m_bounds;                 // modified in the middle of this estimation to a more realistic bounds
        private ElementBounds[] m_A1EfficiencySorted,
                                m_A2EfficiencySorted;
        private double m_targetMass0;                    // The low mass target to use
        private MassIsotopeChoice m_massChoice;          // which mass scale is adopted for making the composition bounds
        private double m_massError;
        private bool m_noPosibleBoundsFound;
        private byte m_multimerNumber = 1;

        /// <summary>
        /// The chemistry caps always use average masses, whatever mass choice the estimator was
        /// given.
        /// </summary>
        private static double HMass = PeriodicTable.GetMass("H", 0);
        private static double CMass = PeriodicTable.GetMass("C", 0);
        private static double OMass = PeriodicTable.GetMass("O", 0);
        private static double NMass = PeriodicTable.GetMass("N", 0);
        private static double SMass = PeriodicTable.GetMass("S", 0);
        private static double FMass = PeriodicTable.GetMass("F", 0); 

	}
}
