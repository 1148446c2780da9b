/*
 * Narrows the allowed atom-count range of each element (ElementBounds) for formula generation from
 * a target mass, and returns null when no formula can fit. ElementBoundsTightener works on copies
 * of the caller's bounds. It shifts them by the atoms the ion species adds or removes, reports
 * them against an optional tracker formula, and applies ConcentrationTightener once. It then calls
 * RelationshipTightener repeatedly until a pass reports no change or the array becomes null,
 * shifts the result back, and drops elements capped at zero. ChemistryAndMassConstrainer caps
 * counts by leftover mass, and IsotopeConstrainer caps and raises counts from the A1/A0 and A2/A0
 * peak ratios. Every tightener edits ElementBounds objects in place and signals an empty range by
 * setting the ref array to null.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;
using BasicTypes;
using Biochemistry; 
using Mathematics;


namespace CompositionCalculatorEngine
{
    /// <summary>
    /// Caps each element's maximum count by how many more atoms of it fit into the mass left over
    /// after every element's minimum count.
    /// </summary>
    internal class ChemistryAndMassConstrainer
    {
        private double m_mass;

        private ElementMassCalculator m_calculator;

        private float m_massError;

        private FormulaGenerationRules m_chemistryRules;

        public ChemistryAndMassConstrainer(double mass, MassIsotopeChoice massChoice, float massError, 
            FormulaGenerationRules chemistryRules)
        {
            this.m_mass = mass;
            this.m_calculator = new ElementMassCalculator(massChoice);
            this.m_massError = massError;
            this.m_chemistryRules = chemistryRules;
        }

        public bool Tighten(ref ElementBounds[] bounds)
        {
            return ChemistryAndMassConstrainer.Tighten(ref bounds, m_mass, m_calculator, m_massError, 
                m_chemistryRules);
        }

        /// <summary>
        /// The leftover mass c is target mass plus tolerance minus the mass of all minimum counts.
        /// For example, mass 180 and error 0.01 with only C min 6 (mass 12) give c = 108.01. O
        /// (mass ~15.995) then gets 0 + 6.75, truncated to 6. A result below MinCount means the
        /// minimums already exceed the mass, so the bounds become null and false is returned.
        /// </summary>
        private static bool Tighten(ref ElementBounds[] bounds, double mass, ElementMassCalculator calculator,
            float massError, FormulaGenerationRules chemistryRules)
        {
            bool tightened = false;

            double dynamicMassError = 0;
            foreach(var bound in bounds)
            {
                string element = bound.Element;
                dynamicMassError += bound.MinCount * calculator.GetMass(element);
            }
            var c = mass - dynamicMassError + massError;

            foreach(var bound in bounds)
            {
                string element = bound.Element;

                double elementMass = calculator.GetMass(element);
                double tmp = c / elementMass;
                // The cast truncates toward zero, so a partly fitting extra atom is not counted.
                Int16 max = (Int16)(bound.MinCount + tmp);
                if (max < bound.MaxCount)
                {
                    if (max < bound.MinCount)
                    {
                        bounds = null;
                        return false;
                    }
                    else
                    {
                        bound.MaxCount = max;
                        tightened = true;
                    }
                }
            }
            return tightened;
        }
    }
	
	internal class ConcentrationTightener
	{
		private double m_targetMass;
		private float m_massError;
		private MassIsotopeChoice m_massChoice;
		private double LiMass
		{
			get
			{
				// Stays -1 for any isotope choice other than Average or RelativeIsotopic.
				double result = -1;
				if (this.m_massChoice == MassIsotopeChoice.Average)
					result = PeriodicTable.GetMass("Li", 0);
				else if(this.m_massChoice == MassIsotopeChoice.RelativeIsotopic)
					result = PeriodicTable.GetMass("Li", 1);
				return result;
			}
		}
        private FormulaGenerationRules m_chemistryRules = FormulaGenerationRules.All_Neutral;
        private ITargetFormulaTracker m_tracker;

        public ConcentrationTightener(double targetMass, float massError,
			MassIsotopeChoice massChoice, FormulaGenerationRules chemistryRules)
		{
			this.m_targetMass = targetMass;
			this.m_massError = massError;
			this.m_massChoice = massChoice;
            this.m_chemistryRules = chemistryRules;
            this.m_tracker = null;
        }

		public void Tighten(ref ElementBounds[] bounds)
        {
            Tighten(ref bounds, null);
        }

        /// <summary>
        /// The limits come from the factory for the current isotope choice and rules, evaluated at
        /// the upper mass target + error. The minimum is only raised and the maximum only lowered,
        /// and a negative max0 leaves MaxCount alone. The tracker is checked against the factory
        /// limits themselves rather than the merged bounds. The loop stops at the first empty range
        /// and nulls the array.
        /// </summary>
        public void Tighten(ref ElementBounds[] bounds, ITargetFormulaTracker tracker)
        {
            this.m_tracker = tracker;
            IChemicalElementLimits elementLimits = ChemicalElementLimitsFactory.ChemicalElementLimits(m_massChoice, m_chemistryRules);
            double max = m_targetMass + m_massError;

            foreach(var bound in bounds)
            {
                short min0 = (short)elementLimits.MinCount(bound.Element, max);
                if (min0 > bound.MinCount)
                {
                    bound.MinCount = min0;
                }
                short max0 = (short)elementLimits.MaxCount(bound.Element, max);
                if (max0 >= 0 && max0 < bound.MaxCount)
                {
                    bound.MaxCount = max0;
                }

                TestTargetFormula(bound.Element, min0, max0);

                if (bound.MinCount > bound.MaxCount)
                {
                    bounds = null;
                    break;
                }
            }

        }

		/// <summary>
		/// Older fixed-element version of Tighten that skips all work when the rules are All. Each
		/// count cap is the mass fraction allowed for the element at the upper mass, times that
		/// mass, divided by the element's mass. Only C and H also get a minimum, taken from the
		/// target mass without tolerance. Na gets only a maximum.
		/// </summary>
		public void OriginalTighten(ref ElementBounds[] bounds, ITargetFormulaTracker tracker)
		{
			this.m_tracker = tracker;
            if(m_chemistryRules == FormulaGenerationRules.All)
            {
                return;
            }
            
			double max = m_targetMass + m_massError;
			short maxCount = -1;
			int minCount = -1;
			bool success = true;

			foreach(var bound in bounds)
			{
				minCount = -1;
				maxCount = -1;
				// Elements outside these seven cases keep both limits at -1, which
				// TestTargetFormula treats as no limit to report.
				switch(bound.Element)
				{
					case "C":
						maxCount = (short)(max * ElementContentLimits.MaxC(max) / CMass);
						if(maxCount < bound.MaxCount)
						{
							bound.MaxCount = maxCount;
						}
						minCount = ElementContentLimits.MinCCount(m_targetMass);
						if(minCount <= bound.MinCount)
						{
							break;
						}
						bound.MinCount = (short)minCount;
						break;
					case "H":
						maxCount = (short)(max * ElementContentLimits.MaxH(max) / HMass);
						if(maxCount < bound.MaxCount)
						{
							bound.MaxCount = maxCount;
                        }
						minCount = ElementContentLimits.MinHCount(m_targetMass);
						if(minCount <= bound.MinCount)
						{
							break;
						}
						bound.MinCount = (short)minCount;
						break;
					case "O":
						maxCount = (short)(max * ElementContentLimits.MaxO(max) / OMass);
						if(maxCount >= bound.MaxCount)
						{
							break;
						}
						bound.MaxCount = maxCount;
						break;
					case "N":
						maxCount = (short)(max * ElementContentLimits.MaxN(max) / NMass);
						if(maxCount >= bound.MaxCount)
						{
							break;
						}
						bound.MaxCount = maxCount;
						break;
					case "S":
						maxCount = (short)(max * ElementContentLimits.MaxS(max) / SMass);
						if(maxCount >= bound.MaxCount)
						{
							break;
						}
						bound.MaxCount = maxCount;
						break;
					case "F":
						maxCount = (short)(max * ElementContentLimits.MaxF(max) / FMass);
						if(maxCount >= bound.MaxCount)
						{
							break;
						}
						bound.MaxCount = maxCount;
						break;
					case "Na":
						maxCount = (short)(max * ElementContentLimits.MaxNa(max) / NaMass);
						if(maxCount < bound.MaxCount)
						{
							bound.MaxCount = maxCount;
						}
						break;
				}

                // Runs before the empty-range check, so the tracker still hears about the limit
                // that emptied the range.
                TestTargetFormula(bound.Element, minCount, maxCount);

                if (bound.MinCount > bound.MaxCount)
				{
					success = false;
					break;
				}
			}

			if (!success)
			{
				bounds = null;
			}
		}

        /// <summary>
        /// Appends a "Pre:" message when a limit would exclude the tracker's known formula. An
        /// element missing from the formula counts as 0, so with formula C6H12O6 a limit of N min =
        /// 1 is reported, and so is O max = 5. Negative min or max values are never reported.
        /// </summary>
        private void TestTargetFormula(string element, int min, int max)
        {
            if (this.m_tracker == null || this.m_tracker.ParsedFormula == null)
            {
                return;
            }

            Dictionary<string, int> analysis = this.m_tracker.ParsedFormula;
            int analysisCount = 0;
            if (!analysis.ContainsKey(element))
            {
                if (min == 0)
                {
                    // This test must be here, 
                    // an ion fragment such as 'CO2' may be pruned off.
                    // To exclude CO2 from the prediction result
                    // the C lower bonder must be zero.
                    return;
                }
            }
            else
            {
                analysisCount = analysis[element];
            }

            if (min >= 0 && min > analysisCount)
            {
                this.m_tracker.AppendMessage(String.Format("Pre: {0} min = {1}", element, min));
            }
            if (max >= 0 && max < analysisCount)
            {
                this.m_tracker.AppendMessage(String.Format("Pre: {0} max = {1}", element, max));
            }
        }
		
		/// <summary>
		/// Fixed masses read with index 0 whatever m_massChoice is; OriginalTighten divides by
		/// them.
		/// </summary>
		private static double HMass = PeriodicTable.GetMass("H", 0);
		private static double CMass = PeriodicTable.GetMass("C", 0);
		private static double OMass = PeriodicTable.GetMass("O", 0);
		private static double NMass = PeriodicTable.GetMass("N", 0);
		private static double SMass = PeriodicTable.GetMass("S", 0);
		private static double FMass = PeriodicTable.GetMass("F", 0);
		private static double NaMass = PeriodicTable.GetMass("Na", 0);
	}

	/// <summary>
	/// Entry point that turns user element bounds into tightened neutral bounds for one target
	/// mass, ion species and isotope pattern.
	/// </summary>
	internal class ElementBoundsTightener
	{

		private ConcentrationTightener m_concentrationTightener;
		private RelationshipTightener m_relationshipTightener;
        
        private ElementBounds[] m_ionBounds;
        private FormulaGenerationRules m_rules = FormulaGenerationRules.All_Neutral;

		public ElementBoundsTightener(double mass0, 
			MassIsotopeChoice massChoice, float massError, 
			float[] peakHeights, byte multiperNumber, 
			float relativeIntensityAccuracy, IonSpecies ionSpecies,
			FormulaGenerationRules rules,
            RelationshipTightener.IsotopeConstraintChoice useIsotopeConstraint)
		{
            m_rules = rules;

			// The mass is raised by the charge carrier's lowest-isotope mass. The neutral atoms
			// each charge unit gains are added times its multiplicity, and the atoms it loses are
			// subtracted. The net per-element change goes into m_modifierElements.
			if(ionSpecies != null)
			{
				mass0 += ionSpecies.ChargeCarrierLowestIsotopeMass;
				Dictionary<ChargeUnit, UInt16> chargeList = ionSpecies.ChargeList;
				foreach(var pair in chargeList.Keys)
				{
					int count = chargeList[pair];
                    Molecule mPlus, mMinus;

                    pair.GetNeutralPart(out mPlus, out mMinus);

                    CollectElementCount(this.m_modifierElements, mPlus, count);
                    CollectElementCount(this.m_modifierElements, mMinus, -count);
				}
			}

			this.m_concentrationTightener = new ConcentrationTightener(mass0, massError, massChoice, rules);
			this.m_relationshipTightener = new RelationshipTightener(mass0, massChoice, massError, 
                peakHeights, multiperNumber, relativeIntensityAccuracy, rules, useIsotopeConstraint );
		}

        /// <summary>
        /// Declared after the constructor, but as a field initializer it is created before the
        /// constructor body fills it.
        /// </summary>
        private Dictionary<string, int> m_modifierElements = new Dictionary<string,int>();
        
		public ElementBounds[] Tighten(ElementBounds[] input)
		{
			return Tighten(input, null);
		}

		/// <summary>
		/// Uses the ion bounds kept by the last Tighten call, so it needs a Tighten call first and
		/// passes null if that call found no fit.
		/// </summary>
		public RangeInt GetMissingLeadingPeakCount()
		{
			return this.m_relationshipTightener.GetMissingLeadingPeakCount(this.m_ionBounds);
		}
        
        /// <summary>
        /// The input is copied element by element because the tighteners below change ElementBounds
        /// objects in place, and the caller's objects must stay as they were.
        /// </summary>
        public ElementBounds[] Tighten(ElementBounds[] input, ITargetFormulaTracker tracker)
        {
            int size = input.Length;
			ElementBounds[] inputBounds = new ElementBounds[size];
			for(int i = 0; i < size; i++)
			{
				inputBounds[i] = new ElementBounds(input[i]);
			}

			// Tightening works on ion bounds; the -1 call below undoes the shift on the result.
			ElementBounds[] ionBounds = CorrectModifierEffect(inputBounds, m_modifierElements, 1);

			ValidateInitialLimits(tracker, ionBounds);

			bool tigtened;
			this.m_concentrationTightener.Tighten(ref ionBounds, tracker);
			// Repeats while a pass still narrows something, since a tighter bound can let the next
			// pass narrow others; a null array also ends the loop.
			while(ionBounds != null)
			{
				tigtened = this.m_relationshipTightener.Tighten(ref ionBounds, tracker);
				if(!tigtened)
				{
					break;
				}
			}
			this.m_ionBounds = ionBounds;
			if(ionBounds == null)
			{
				return null;
			}
			ElementBounds[] neutralBounds = CorrectModifierEffect(ionBounds, m_modifierElements, -1);

			// Elements whose maximum is zero cannot appear in any formula and are dropped. This
			// includes a modifier-only element brought back to [0,0].
			int missingElementCount = 0;
			foreach(var neutralBound in neutralBounds)
			{
				if(neutralBound.MaxCount == 0)
				{
					missingElementCount ++;
				}
			}

            if(missingElementCount > 0)
			{
				int resultCount = neutralBounds.Length - missingElementCount;
				var realNeutralBounds = new ElementBounds[resultCount];
				int bitch = 0;
				for(int i = 0; i < neutralBounds.Length; i++)
				{
					if(neutralBounds[i].MaxCount != 0)
					{
						realNeutralBounds[bitch++] = neutralBounds[i];
					}					
				}
				neutralBounds = realNeutralBounds;
			}

			return neutralBounds;
		}

		/// <summary>
		/// Adds atom count times moleculeCount per element, and moleculeCount may be negative for
		/// lost atoms. A null molecule or zero count changes nothing.
		/// </summary>
		private static void CollectElementCount(Dictionary<string, int> counter, 
            Molecule molecule, int moleculeCount)
		{
			if(molecule == null || moleculeCount == 0)
			{
				return;
			}
			foreach(string element in molecule.Elememts)
			{
				int cnt = molecule.GetAtomCountOf(element) * moleculeCount;
				if(counter.ContainsKey(element))
				{
					counter[element] = counter[element] + cnt;
				}
				else
				{
					counter.Add(element, cnt);
				}
			}
		}

		/// <summary>
		/// Shifts bounds by count times each modifier delta. With modifier H:+1 and count 1, H
		/// [0,40] becomes [1,41], and count -1 turns it back. A modifier element absent from the
		/// input is added as a fixed range: Na:+1 adds [1,1], which the reverse shift makes [0,0].
		/// A negative minimum is clamped to 0, and a negative maximum or an absent element with a
		/// negative shift throws.
		/// </summary>
		private static ElementBounds[] CorrectModifierEffect(IList<ElementBounds> input, 
			Dictionary<string, int> modifierElements,
			int count)
		{
			List<ElementBounds> bounds = new List<ElementBounds>();

			HashSet<string> processedElements = new HashSet<string>();
			foreach(var bound in input)
			{
				string element = bound.Element;
				if(modifierElements.ContainsKey(element))
				{
					int add = count * modifierElements[element];
					int min = bound.MinCount + add;
					int max = bound.MaxCount + add;
					if(max < 0)
					{
						throw new Exception("element limits cannot cover loss");
					}
					if(min < 0)
					{
						min = 0;
					}
					ElementBounds newBound = new ElementBounds(element, (short)min, (short)max);
					bounds.Add(newBound);
					processedElements.Add(element);
				}
				else
				{
					bounds.Add(bound);
				}
			}

			foreach(var element in modifierElements.Keys)
			{
				if(!processedElements.Contains(element))
				{
					int add = count * modifierElements[element];
					if(add < 0)
					{
						throw new Exception("element limits cannot cover loss");
					}
					ElementBounds newBound = new ElementBounds(element, (short)add, (short)add);
					bounds.Add(newBound);
				}
			}

			ElementBounds[] corrected = new ElementBounds[bounds.Count];
			bounds.CopyTo(corrected);
			return corrected;
		}

		/// <summary>
		/// Reports only the first conflict between the user's initial ion bounds and the tracker
		/// formula. A formula element with no bound ends the check with "not allowed". An element
		/// absent from the formula but with a positive minimum is reported without stopping the
		/// check. A formula count outside an element's range is reported and ends the check.
		/// </summary>
		private void ValidateInitialLimits(ITargetFormulaTracker tracker, ElementBounds[] bounds)
		{
			if(tracker == null || tracker.ParsedFormula == null)
			{
				return;
			}

			Dictionary<string, int> analysis = tracker.ParsedFormula;
			foreach(var item in analysis)
			{
				bool sign = false;
				for(int i = 0; i < bounds.Length; i++)
				{
					if(bounds[i].Element == item.Key)
					{
						sign = true;
						break;
					}
				}
				if(!sign)
				{
					tracker.AppendMessage(String.Format("Pre: {0} not allowed", item.Key));
					return;
				}
			}

			for(int i = 0; i < bounds.Length; i++)
			{
				ElementBounds bound = bounds[i];
				if(!analysis.ContainsKey(bound.Element))
				{
					if(bound.MinCount > 0)
					{
						tracker.AppendMessage(String.Format("User: {0} min = {1}", bound.Element, bound.MinCount));
					}
					continue;
				}

				int count = analysis[bound.Element];
				if(count < bound.MinCount)
				{
					tracker.AppendMessage(String.Format("User: {0} min = {1}", bound.Element, bound.MinCount));
					return;
				}
				if(count > bound.MaxCount)
				{
					tracker.AppendMessage(String.Format("User: {0} max = {1}", bound.Element, bound.MaxCount));
					return;
				}
			}
		}
	}

	/// <summary>
	/// Attempts to tighten ElementBounds based upon the isotopic constraints
	/// provided.
	/// </summary>
	internal class IsotopeConstrainer
	{
		/// <summary>
		/// Multipliers on the relative intensity tolerance, picked in the constructor by the
		/// isotope rules.
		/// </summary>
		private const float IntensityAccuracy = 1.5f;																							   
        private const float IntensityAccuracyB0201 = 1.7625f;
        
		private float[] m_isotopeHeights;
		private float m_relativeIntensityAccuracy;
		private byte m_multimerNumber;
		private double m_targetMass;
		private float m_massError;
		private ElementMassCalculator m_massCalculator;
        private FormulaGenerationRules m_isotopeRules;

		public IsotopeConstrainer(float[] isotopeHeights, float relativeIntensityAccuracy, 
			byte multimerNumber, double targetMass, MassIsotopeChoice massChoice,
            FormulaGenerationRules isotopeRules, float massError)
		{
			this.m_isotopeHeights = isotopeHeights;
			this.m_multimerNumber = multimerNumber;
			this.m_relativeIntensityAccuracy = relativeIntensityAccuracy;
			this.m_targetMass = targetMass;
			this.m_massError = massError;
            this.m_isotopeRules = isotopeRules;
			this.m_massCalculator = new ElementMassCalculator(massChoice);
            if (this.m_isotopeRules == FormulaGenerationRules.All_Neutral)
            {
                this.m_relativeIntensityAccuracy *= IntensityAccuracyB0201;
            }
            else
            {
                this.m_relativeIntensityAccuracy *= IntensityAccuracy;
            }
		}

		/// <summary>
		/// A zero A0 height returns false at once, since every ratio below divides by it. Before
		/// each stage the bounds array is sorted in place by the element's isotope ratio per unit
		/// mass, largest first, because the key is negated for the ascending sort. This reorders
		/// the caller's array, and MaxA1RatioFromOthers relies on that order for its greedy mass
		/// fill. The A1 stage needs at least two heights and the A2 stage at least three, and a
		/// null from A1 skips A2.
		/// </summary>
		public bool Tighten(ref ElementBounds[] bounds)
		{
			if(m_isotopeHeights[0] == 0.0f)
			{
				return false;
			}

			int ceoCount = bounds.Length;
			float[] manakes = new float[ceoCount];

			bool tightenA1 = false;
			if(m_isotopeHeights.Length > 1)
			{
				for(int i = 0; i < ceoCount; i ++)
				{
					string element = bounds[i].Element;
                    manakes[i] = -(float)(GetA1_A0Ratio(element) / m_massCalculator.GetMass(element));
                }

				Array.Sort(manakes, bounds);

				tightenA1 = TightenByA1(ref bounds, m_isotopeHeights, m_relativeIntensityAccuracy, 
					m_multimerNumber, m_targetMass, m_massCalculator, m_massError);
				if(bounds == null)
				{
					return tightenA1;
				}
			}

			bool tightenA2 = false;
			if(m_isotopeHeights.Length > 2)
			{
				for(int i = 0; i < ceoCount; i++)
				{
					string element = bounds[i].Element;
                    manakes[i] = -(float)(GetA2_A0Ratio(element) / m_massCalculator.GetMass(element));
				}

				Array.Sort(manakes, bounds);

				tightenA2 = TightenByA2(ref bounds, m_isotopeHeights, m_relativeIntensityAccuracy, 
					m_multimerNumber, m_targetMass, m_massCalculator, m_massError, m_isotopeRules);
			}

			return tightenA1 || tightenA2;
		}

		/// <summary>
		/// Upper caps come from the measured A1/A0 maximum minus the A1 that all minimum counts
		/// already give; if nothing is left the bounds become null. For example, maxRatio 0.066,
		/// ratio 0.011, min 0 and multimer 1 give 6, plus one atom of slack, so a cap of 7. Counts
		/// past Int16 range are skipped instead of cast.
		/// </summary>
		private static bool TightenByA1(ref ElementBounds[] bounds1, float[] isotopeHeights,
			float relativeIntensityAccuracy, byte multimerNumber, double targetMass,
			ElementMassCalculator calculator, float massError)
		{
			bool tightened = false;

			int isotopeCount = isotopeHeights.Length;
			if(isotopeCount < 2)
			{
				return tightened;
			}

			int elementCount = bounds1.Length;
			double knownA1 = 0;
			foreach(ElementBounds bound in bounds1)
			{
				knownA1 += bound.MinCount * GetA1_A0Ratio(bound.Element);
			}
			knownA1 *= multimerNumber;

			float maxRatio = GetMaxRatio(isotopeHeights[1], isotopeHeights[0], 
				relativeIntensityAccuracy) - (float)knownA1;
            if (maxRatio <= 0)
            {
                bounds1 = null;
                return false;
            }

			foreach(ElementBounds bound in bounds1)
			{
				var element = bound.Element;
				double ratio = GetA1_A0Ratio(element);
				if(ratio == 0)
				{
					continue;
				}

				double doubleMax2 = maxRatio / ratio + bound.MinCount * multimerNumber;
				if(doubleMax2 + 1 > Int16.MaxValue)
				{
					continue;
				}
				
				Int16 max2 = (Int16)doubleMax2;
				max2 = (Int16)(max2 / multimerNumber);
				
				max2 = (Int16)(max2 + 1);
				if(max2 < bound.MaxCount)
				{
					if(max2 < bound.MinCount)
					{
						bounds1 = null;
						return false;
					}
					else
					{
						bound.MaxCount = max2;
						tightened = true;
					}
				}
			}

			// Each element's minimum is raised until its A1 plus the most the others can give
			// reaches the measured minimum. For example, minRatio 0.05, others 0.028 and ratio
			// 0.011 give ceil(2.0) = 2. The loop stops at the first element whose others already
			// reach the minimum.
			float minRatio = GetMinRatio(isotopeHeights[1], isotopeHeights[0],
				relativeIntensityAccuracy);
			for(int thisElementIndex = 0; thisElementIndex < elementCount; thisElementIndex++)
			{
				var bound = bounds1[thisElementIndex];
				float maxA1 = MaxA1RatioFromOthers(bounds1, thisElementIndex, multimerNumber, 
					targetMass, calculator, massError);
				if(maxA1 > minRatio)
				{
					break;
				}
				double ratio = GetA1_A0Ratio(bound.Element);
				Int16 doubleMin = (Int16)Math.Ceiling((minRatio - maxA1) / ratio);
				doubleMin = (Int16)(doubleMin / multimerNumber);
				if(doubleMin > bound.MinCount)
				{
					if(doubleMin > bound.MaxCount)
					{
						bounds1 = null;
						return false;
					}
					else
					{
						bound.MinCount = doubleMin;
						tightened = true;
					}
				}
			}

			return tightened;
		}

		/// <summary>
		/// Same cap step as TightenByA1 using A2 ratios, but without the Int16 overflow guard or
		/// the empty-remainder check. The minimum step runs only for a positive measured minimum.
		/// It skips weak A2 elements under All_Neutral and solves for the smallest count whose
		/// added A2 covers the shortfall.
		/// </summary>
		private static bool TightenByA2(ref ElementBounds[] bounds2, float[] isotopeHeights,
			float relativeIntensityAccuracy, byte multimerNumber, double targetMass,
			ElementMassCalculator calculator, float massError, FormulaGenerationRules rules)
		{
			bool tightened = false;

			int isotopeCount = isotopeHeights.Length;
			if(isotopeCount < 2)
			{
				return tightened;
			}

			int elementCount = bounds2.Length;
			double knownA2 = 0;
			foreach(ElementBounds bound in bounds2)
			{
				knownA2 += bound.MinCount * GetA2_A0Ratio(bound.Element);
			}
			knownA2 *= multimerNumber;

			float maxRatio = GetMaxRatio(isotopeHeights[2], isotopeHeights[0],
				relativeIntensityAccuracy) - (float)knownA2;

            foreach (ElementBounds bound in bounds2)
			{
				var element = bound.Element;
				double ratio = GetA2_A0Ratio(element);
				if(ratio == 0)
				{
					continue;
				}

				Int16 max2 = (Int16)(maxRatio / ratio + bound.MinCount * multimerNumber);
				max2 = (Int16)(max2 / multimerNumber);
				max2 = (Int16)(max2 + 1);
				if(max2 < bound.MaxCount)
				{
					if(max2 < bound.MinCount)
					{
						bounds2 = null;
						return false;
					}
					else
					{
						bound.MaxCount = max2;
						tightened = true;
					}
				}
			}

			float minRatio = GetMinRatio(isotopeHeights[2], isotopeHeights[0],
				relativeIntensityAccuracy);
			if(minRatio > 0)
				for(int thisElementIndex = 0; thisElementIndex < elementCount; thisElementIndex++)
				{
					var bound = bounds2[thisElementIndex];
					float percentA2, percentA1;
					MaxContributionFromOthers(bounds2, thisElementIndex, multimerNumber, out percentA1, out percentA2);
					float relativeA2MinusPercentA2 = minRatio - percentA2;
					if(relativeA2MinusPercentA2 < 0.0)
					{
						break;
					}
					double a2 = GetA2_A0Ratio(bound.Element);
					if (a2 < 0.005 && rules == FormulaGenerationRules.All_Neutral)
                    {
                        continue;
                    }
					double a1 = GetA1_A0Ratio(bound.Element);
					double a1Count;
					
					if(a1 == 0)
					{
						a1Count = relativeA2MinusPercentA2 / a2;
					}
					else
					{
						// For n atoms with per-atom ratios a1 and a2, the added A2 is n*a2 +
						// n(n-1)/2*a1^2 + n*a1*percentA1. Setting it equal to the shortfall and
						// doubling gives a1^2 n^2 + b n + c = 0, and this is its positive root.
						double a1_Square = a1 * a1;
						double b = 2.0 * a2 + 2.0 * a1 * percentA1 - a1_Square;
						double c = -2.0 * relativeA2MinusPercentA2;
						a1Count = (Math.Sqrt(b * b - 4.0 * a1_Square * c) - b) / 2.0 / a1_Square;
					}

					Int16 doubleMin = (Int16)Math.Ceiling(a1Count);
					doubleMin = (Int16)(doubleMin / multimerNumber);
					if(doubleMin > bound.MinCount)
					{
						if(doubleMin > bound.MaxCount)
						{
							bounds2 = null;
							return false;
						}
						else
						{
							bound.MinCount = doubleMin;
							tightened = true;
						}
					}
				}

			return tightened;
		}

		/// <summary>
		/// "D" and symbols starting with "[" give 0, so the cap loops skip them.
		/// </summary>
		private static float GetA1_A0Ratio(string symbol)
		{
            if (symbol == "D" || symbol.StartsWith("["))
            {
                return 0;
            }

            return (float)PeriodicTable.GetA1_A0Ratio(symbol);
		}

		private static float GetA2_A0Ratio(string symbol)
        {
            if (symbol == "D" || symbol.StartsWith("["))
            {
                return 0;
            }

            return (float)PeriodicTable.GetA2_A0Ratio(symbol);
        }

		/// <summary>
		/// Returns the highest theoretical A1 value that can be produced by the elements other than
		/// the element specified by thisElementIndex.
		/// </summary>
		private static float MaxA1RatioFromOthers(ElementBounds[] bounds,
			int thisElementIndex,
			byte multimerNumber,
			double targetMass, ElementMassCalculator calculator, 
			float massError)
		{
			// Greedy fill in array order: each element takes up to its MaxCount, but no more atoms
			// than fit in the mass still unused below targetMass. It stops once that mass is
			// reached, so elements sorted first take the most mass.
			double percentA1 = 0;
			double mass = 0;
			int elementCount = bounds.Length;
			for(int i = 0; i < elementCount; i++)
			{
				if(i == thisElementIndex)
				{
					continue;
				}
				ElementBounds bound = bounds[i];
				string element = bound.Element;
				int count = bound.MaxCount;
				double elementMass = calculator.GetMass(element);

				int m = (int)((targetMass - mass)/elementMass);
				if(m == 0)
				{
					continue;
				}
				if(count > m)
				{
					count = m;
				}
				
				percentA1 += count * GetA1_A0Ratio(element) * multimerNumber;
				mass += count * elementMass;
				if(mass >= targetMass)
				{
					break;
				}				
			}

			return (float)percentA1;
		}

        /// <summary>
        /// Returns the theoretical maximum values of the A1 abunance and
        /// the A2 abunance.
        /// </summary>
        private static void MaxContributionFromOthers(ElementBounds[] bounds,
			int thisElementIndex,
			byte multimerNumber,
			out float a1, out float a2)
		{
			// Uses every other element at MaxCount times multimer with no mass limit. The A2 sum
			// adds each element's own A2, the A1 pairs within one element (n choose 2 times ratio
			// squared), and the A1 cross terms between each pair of other elements.
			a1 = 0f;
			a2 = 0f;
			int elementCount = bounds.Length;
			float[] ratios = new float[elementCount]; // A1
			int[] counts = new int[elementCount];
			
			for(int i = 0; i < elementCount; i++)
			{
				ElementBounds bound = bounds[i];
				string element = bound.Element;
				ratios[i] = GetA1_A0Ratio(element);
				counts[i] = bound.MaxCount * multimerNumber;
			}

			for(int thisIndex = 0; thisIndex < elementCount; thisIndex++)
			{
				if(thisIndex == thisElementIndex)
				{
					continue;
				}

				ElementBounds bound = bounds[thisIndex];
				string element = bound.Element;
				a1 = a1 + counts[thisIndex] * ratios[thisIndex];
				a2 = a2 + counts[thisIndex] * GetA2_A0Ratio(element);
				a2 = a2 + 0.5f * counts[thisIndex] * (counts[thisIndex] - 1) 
					* ratios[thisIndex] *
					ratios[thisIndex];

				for(int otherIndex = 0; otherIndex < thisIndex; otherIndex ++)
				{
					if(otherIndex == thisElementIndex)
					{
						continue;
					}

					a2 = a2 + 
						ratios[thisIndex] * 
						ratios[otherIndex] * 
						counts[thisIndex] * 
						counts[otherIndex];
				}
			}
		}

		/// <summary>
		/// A smaller or equal numerator gets the tolerance subtracted from the ratio: heights 30
		/// and 100 with 0.05 give 0.25. A larger numerator gets the error scaled by itself and
		/// added to the denominator: 120 and 100 give 120/106, about 1.132.
		/// </summary>
		private static float GetMinRatio(float nunormarator, float denormarator, 
			float relativeError)
		{
			if(nunormarator <= denormarator)
			{
				return nunormarator / denormarator - relativeError;
			}
			else
			{
				return nunormarator / (denormarator + nunormarator * relativeError);
			}
		}

		private static float GetMaxRatio(float nunormarator, float denormarator, 
			float relativeError)
		{
			// With heights 30 and 100 and tolerance 0.05 this gives 0.35, and 120 and 100 give
			// 120/94, about 1.277. The error is capped at half the denominator, so the ratio never
			// exceeds twice numerator over denominator and never divides by zero or less.
			if(nunormarator <= denormarator)
			{
				return nunormarator / denormarator + relativeError;
			}
			else
			{
				float e = nunormarator * relativeError;
				if(e > 0.5f * denormarator)
				{
					e = 0.5f * denormarator;
				}
				return nunormarator / (denormarator - e);
			}
		}
	}
}
