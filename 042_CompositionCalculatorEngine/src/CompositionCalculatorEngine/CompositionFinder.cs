/*
 * Searches for chemical formulas that match a neutral mass and, when given, an observed isotope
 * cluster, and ranks them by score. FindCompositions first tightens the element bounds, generates
 * compositions whose mass matches, scores them against the cluster and filters them. If that pass
 * finds nothing, it estimates how many leading isotope peaks may be missing, pads the cluster with
 * zero-height peaks for each candidate count, and repeats the search on a corrected mass. Scores
 * come from mass, intensity and spacing, either as a weighted average (absolute) or as a product
 * rescaled to the best score (relative). A static target-formula tracker is reset on every
 * FindCompositions call and read by every later step.
 */
using Agilent.MassSpectrometry.DataAnalysis;
using static Agilent.MassSpectrometry.DataAnalysis.FormulaGenerator;
using System;
using System.Collections;
using System.Collections.Generic;
using Mathematics;
using BasicTypes;

namespace CompositionCalculatorEngine
{
    /// <summary>
    /// Finds formulas given mass in the specific charge state(in single charger) or neutral state(in multiple charger). In multiple charger case, 
    /// the mass and elements(possible composition) are calculate on the neutral state. i.e. M+2H.
    /// </summary>
    internal class CompositionFinder
    {
        /// <summary>
        /// Shared by bound tightening, mass matching and score filtering during one
        /// FindCompositions call; stays null when no target formula is given or when the given one
        /// does not parse.
        /// </summary>
        internal static ITargetFormulaTracker m_tracker; 
        /// <summary>
        /// Returns the first-pass results whenever they are non-empty. Otherwise it runs the padded
        /// retry, which returns null when there is no cluster, the bounds cannot be tightened, or
        /// no leading peaks are estimated to be missing. Retry results are merged, sorted and cut
        /// to maxFormulaCountAtEnd.
        /// </summary>
        public static List<IComposition> FindCompositions( double neutralMass, MassIsotopeChoice massChoice, ClusterInfo cluster, UserParameters parameters,
            CompoundElectronState requiredState, bool useAveragedMz, int maxFormulaCountForMassMatching, int maxFormulaCountAtEnd, float minScore, bool findOneOnly = false)
        {
            //scoring
            var massAccuracyCoeffients = parameters.MassAccuracyCoeffients;
            // Mass tolerance is a polynomial in the neutral mass, so the tolerance grows or
            // shrinks with the mass being searched.
            float massAccuracy = (float)CalculateMassAccuray(massAccuracyCoeffients, neutralMass);
            float relativeIntensityAccuracy = parameters.RelativeIntensityAccuracy;
            IonSpecies speceis = null;
            if(cluster!=null)
                speceis = cluster.IonSpecies;
            
            // Check for target formula and initialize tracker if specified
            m_tracker = null;
            // The tracker is kept only when its formula string parses; otherwise later steps see
            // null and do no tracking.
            if (parameters.TargetFormula != string.Empty)
            {
                m_tracker = new TargetFormulaTracker();
                m_tracker.FormulaString = parameters.TargetFormula;
                if (m_tracker.ParsedFormula == null)
                {
                    m_tracker = null;
                }
            }

            float[] peakHeights = null;
            // Without a cluster, peakHeights stays null, which makes EstimateMissingPeakCount
            // return InvalidValue, so the padded retry can only run when a cluster is present.
            byte multimerNumer = 0;
            if(cluster!=null)
            {
                multimerNumer = (byte)cluster.IonSpecies.MultimerNumber;
                peakHeights = cluster.GetPeakHeights();
            }
            List<IComposition> compositions = Process(neutralMass, massChoice, massAccuracy, parameters, relativeIntensityAccuracy, speceis, requiredState,
                cluster, peakHeights, multimerNumer, maxFormulaCountForMassMatching , massAccuracyCoeffients, useAveragedMz,
                minScore, maxFormulaCountAtEnd, findOneOnly);
            // The first pass takes useAveragedMz as passed and does not use the new spacing score.
            if(compositions != null && compositions.Count>0)
                return compositions;

            // Calculates how many peaks are missing at the front
            ElementBounds[] bounds;
            // Besides the peak-count range, this yields the tightened bounds that PadMissingPeaks
            // and the retry search reuse.
            RangeInt missingPeakCountRange = EstimateMissingPeakCount(out bounds, neutralMass, massChoice, massAccuracy, relativeIntensityAccuracy, parameters, peakHeights, multimerNumer, speceis);
            if (missingPeakCountRange == RangeInt.InvalidValue) return null;
            int maxMissingPeakCount = missingPeakCountRange.Max;
            if(maxMissingPeakCount <= 0) return null;

            int range = missingPeakCountRange.Span;
            // A wide range is narrowed to about two counts around its midpoint; for example Min 2
            // and Max 8 give an average of 5.0, lower (int)4.9 = 4 and upper (int)6.1 = 6, so
            // counts 4 to 6 are tried.
            if (range > 3)
            {
                float aver = 0.5f * (missingPeakCountRange.Min + missingPeakCountRange.Max);
                int lower = (int)(aver - 0.1f);
                int upper = (int)(aver + 1.1f);
                missingPeakCountRange = new RangeInt(lower, upper);
            }
            // Zero missing peaks would repeat the first pass, and PadMissingPeaks divides by the
            // count, so the range is moved to start at 1.
            if (missingPeakCountRange.Min <= 0)
            {
                int danger = Math.Min(maxMissingPeakCount, missingPeakCountRange.Span);
                missingPeakCountRange = new RangeInt(1, danger);
            }

            compositions = new List<IComposition>();
            // Each candidate count gets its own padded cluster and corrected mass, and is searched
            // with averaged m/z and the new spacing score switched on.
            for (int m = missingPeakCountRange.Min; m <= missingPeakCountRange.Max; m++)
            {
                // Assigns a formula. Operation is done in forward direction. i.e. The smallest peak is aligned with a peak consisting only of the most monoisotopic element.
                double correctedMass;
                ClusterInfo correctedCluster = PadMissingPeaks(m, neutralMass, bounds, cluster, out correctedMass);

                IList< IComposition> retval =  InSearchAndPostSearchProcess(correctedMass, massChoice, massAccuracy, parameters, bounds, true, true, 
                    maxFormulaCountForMassMatching, correctedCluster, requiredState, minScore, massAccuracyCoeffients, maxFormulaCountAtEnd, findOneOnly);
                // Each count may add up to maxFormulaCountAtEnd results, so the merged list can
                // exceed the cap until it is trimmed below.
                compositions.AddRange(retval);
            }
            if (compositions.Count > maxFormulaCountAtEnd)
            {
                // Sorting before RemoveRange keeps the best entries according to
                // Composition.Comparer and drops the tail.
                compositions.Sort(new Composition.Comparer());
                compositions.RemoveRange(maxFormulaCountAtEnd, compositions.Count - maxFormulaCountAtEnd);
            }
            return compositions;
        }

        /// <summary>
        /// Only the ChemicalElement category gets an assigner; every other category returns null,
        /// and scoring then falls back to mass alone with intensity and spacing scores of 1. Both
        /// flags passed to the assigner are the inverse of DoAbsoluteScoring.
        /// </summary>
        internal static IsotopeScoreAssigner CreateScoreAssigner(ClusterInfo cluster, short z, double[] massAccuracyCoeffients, UserParameters parameters)
        {
            IsotopeScoreAssigner assigner= null;
            bool doAdsoluteScore = !parameters.DoAbsoluteScoring;
            bool normalizeByScaler = !parameters.DoAbsoluteScoring;
            switch(parameters.ElementCategory)
            {
            case ElementCategory.ChemicalElement:
                assigner = new IsotopeScoreAssigner(cluster, z, massAccuracyCoeffients, parameters.RelativeIntensityAccuracy, doAdsoluteScore, normalizeByScaler);
                break;
            case ElementCategory.AminoAcid:
                break;
            }
            return assigner;
        }

        internal static IList ScoreAndFilter(IList putativeCompositions, double observedMass, MassIsotopeChoice massChoice, float massAccuracy, bool useAveragedMz, bool useNewSpacingScore, IsotopeScoreAssigner assigner, UserParameters parameters)
        {
            // Takes the thresholds and weights from parameters, passes no tracker, and passes zero
            // cluster peaks so the mass-cutoff second phase never runs; at most 100 compositions
            // are kept.
            return ScoreAndFilter(putativeCompositions, observedMass, massChoice, massAccuracy, useAveragedMz, useNewSpacingScore, assigner, parameters.MinMatchingScore, 
                parameters.DoAbsoluteScoring, parameters.MassScoreWeight, parameters.IntensityScoreWeight, parameters.SpacingScoreWeight, null, 0, 100);      
        }

        /// <summary>
        /// Calculates scores for compositions and filters the ones that have score less than threshold
        /// </summary>
        /// <param name="putativeCompositions"></param>
        /// <param name="observedMass"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        internal static List<IComposition> ScoreAndFilter(IList putativeCompositions, double observedMass, MassIsotopeChoice massChoice, float massAccuracy, bool useAveragedMz, bool useNewSpacingScore, IsotopeScoreAssigner assigner, float minMatchingScore , 
            bool doAbsoluteScore, float mWt, float iWt, float sWt, ITargetFormulaTracker tracker, int nClusterPeaks, int maxFormulaCount)
        {
            // Phase one fully scores compositions in input order until maxFormulaCount have a
            // positive score. Phase two, run only with at least three cluster peaks, derives a
            // mass-score cutoff from the kept scores and scores the remaining compositions.
            // SortedList keys are 1 - score, so ascending keys run from best to worst.
            float maxFrontScore = 0.0f;
            SortedList<double, IInternalComposition> sorted = new SortedList<double,IInternalComposition>();
            int nCompoundsInList = putativeCompositions.Count;
            int iFirstAboveThreshold = -1;
            int i;
            IInternalComposition composition;
            float scoreMass, matchingScore;
            for(i = 0; i < nCompoundsInList; i++)
            {
                composition = putativeCompositions[i] as IInternalComposition;
                
                DoFullScoring(composition, observedMass, massChoice, massAccuracy, useAveragedMz, useNewSpacingScore, doAbsoluteScore,  mWt, iWt, sWt, assigner, tracker, out scoreMass, out matchingScore);
                // After the loop this holds the index of the last composition scored; it is below
                // the last index only when the loop stopped because the cap was reached.
                iFirstAboveThreshold = i;
                if (matchingScore <= 0) continue;
                double keySortValue = 1.0 - matchingScore;
                CollisionAvoidingAdd(sorted, keySortValue, composition);
                maxFrontScore = (maxFrontScore < matchingScore) ? matchingScore : maxFrontScore;
                if(sorted.Count == maxFormulaCount) break;
            }
            // Phase two runs only when phase one stopped early at the cap, so the sorted list is
            // full at this point.
            if(nClusterPeaks>=3 && iFirstAboveThreshold<nCompoundsInList - 1)
            {//the +1 means the first after last score-above-threshold composition
                float threshold = float.NaN;
                // Uses the kept score at index 30, or the worst kept score when fewer are held;
                // with a cap of 100 that is the 31st best.
                float nonMassComponentThreshold = 1- (float)sorted.Keys[Math.Min(30, sorted.Count - 1)];// set threshold based on 30th sorted(ie worst) of the sorted first n, typically 31 (index 0 thru 30)
                if(doAbsoluteScore)
                {// This isn't quite right; doesn't take into account zeroed scores, and isotope rel abundance can be below threshold by the time we normalize, so the threshold is too low
                    // Inverts the weighted absolute score to get the lowest mass score that could
                    // still reach the kept threshold if intensity and spacing scored well, for
                    // example mWt=iWt=sWt=1 and key 0.2 give (0.8*3 - 0.85 - 0.75) / 1 = 0.8.
                    threshold = (nonMassComponentThreshold *(mWt + iWt + sWt) - iWt *0.85f - sWt * 0.75f) / mWt;
                }
                else
                {
                    // In relative mode the cutoff is the kept score scaled by a fixed divisor.
                    threshold = nonMassComponentThreshold / 0.63750005f;
                }
                //below the threshold are compositions that are worthless to compute full scores for. and they can not go in
                for (int ib = iFirstAboveThreshold+1; ib < nCompoundsInList; ib++)
                {
                    composition = putativeCompositions[ib] as IInternalComposition;
                    // A cheap mass-only score from the lowest isotope mass is compared with the
                    // cutoff before paying for full isotope scoring.
                    float minEposure = ScoreFromMass(massAccuracy, (composition.LowestIsotopeMass - observedMass));
                    if (minEposure < threshold)
                    {// since mass is ordered if score for this one is not above threshold, we dont have to go any further.
                        break;
                    }
                    DoFullScoring(composition, observedMass, massChoice, massAccuracy, useAveragedMz, useNewSpacingScore, doAbsoluteScore, mWt, iWt, sWt, assigner, tracker, out scoreMass, out matchingScore);
                    if (matchingScore <= 0) continue;
                    double keySortValue = 1.0 - matchingScore;
                    CollisionAvoidingAdd(sorted, keySortValue, composition);
                    maxFrontScore = Math.Max(maxFrontScore, matchingScore);
                    // Each insertion evicts the current worst entry, so the list size stays at the
                    // cap; the evicted entry can be the one just added.
                    sorted.RemoveAt(sorted.Count - 1);
                }
            }
            List<IComposition> retVal = new List<IComposition>();
            float batScore = 0.0f;
            // Absolute scores become percentages directly. Relative scores become a percentage of
            // the best score seen, for example 0.4 against a best of 0.5 gives 80.
            foreach (IInternalComposition comp in sorted.Values)
            {
                IComposition composition1 = comp;
                if (doAbsoluteScore)
                {
                    batScore = 100.0f * composition1.MatchingScore;
                }
                else
                {
                    // Guards the division when every kept score is essentially zero.
                    if (maxFrontScore < 1e-6)
                    {
                        batScore = 0.0f;
                    }
                    else
                    {
                        batScore = 100.0f * composition1.MatchingScore / maxFrontScore;
                    }
                }


                // Rejected formulas are dropped silently unless they match the static tracker's
                // formula, in which case the score and threshold are logged.
                if (batScore < minMatchingScore)
                {
                    if (m_tracker != null) // check if we should track this formula
                    {
                        string formulaString = composition1.Formula;
                        // Normalize formulas written with [2H] notation to their Hill formula for tracker comparison
                        if (formulaString.Contains("[2H]"))
                        {
                            // Parsing and taking the Hill formula lets a formula written with [2H]
                            // be compared with the tracker's string.
                            var normalizedMolecule = Molecule.Parse(formulaString);
                            formulaString = normalizedMolecule.HillFormula;
                        }
                        if (formulaString == m_tracker.FormulaString)
                        {
                            m_tracker.AppendMessage(string.Format("Score ({0:F3}) < {1:F3}",batScore, minMatchingScore));
                        }
                    }
                    continue;
                }

                // The stored score is replaced by the percentage, and the final sort uses it.
                comp.SetMatchingScore(batScore);
                retVal.Add(comp);
            }
            //sort in turn based on the percentage score.
            retVal.Sort(new Composition.Comparer());
            return retVal;
        }
     
        /// <summary>
        /// Calculates the value of a polynomial with the given coefficients. 
        /// coefficients are shown with respect to M+mz^1 + M + mz^2 + ...
        /// coefficient[0]+coefficient[1]*M +coefficient[2]*M^2+... 
        /// </summary>
        /// <param name="coeff">The polynomial</param>
        /// <param name="mz">x</param>
        /// <returns>coeff(x)</returns>
        internal static double CalculateMassAccuray(double[] coeff, double mz)
        {
            // Sums coeff[i] * mz^i, keeping a running power; for example {1, 0.002} at mz 500
            // gives 1 + 1 = 2. At least one coefficient is required.
            double result = coeff[0];
            int length = coeff.Length;
            double multiplier = mz; //mz^1
            for (int i = 1; i < length; ++i)
            {
                result += multiplier * coeff[i];
                multiplier *= mz;
            }
            return result;
        }

        /// <summary>
        /// Calculates the expected mass offset(based on peakIndex, which peak to align with input mass) related to the very first peak in the iput
        /// </summary>
        /// <param name="inputMass"></param>
        /// <param name="peakIndex"></param>
        /// <param name="peaks"></param>
        /// <returns></returns>
        private static float GetExpectedMassOffset(double inputMass, int peakIndex, PeakList peaks, int chargeCount, ICollection<ElementBounds> elementBounds)
        {
            // Totals the lowest-isotope mass at the minimum and at the maximum counts of all
            // elements, to find where the input mass lies between them.
            float largest = 0.0f;
            float smallest = 0.0f;
            foreach(var element in elementBounds)
            {
                Molecule molecule = Molecule.Parse(element.Element);
                float mass = (float)molecule.LowestIsotopeMass;
                smallest +=  mass * element.MinCount;
                largest += mass * element.MaxCount;
            }
            float displacementRatio = 0.0f;
            if(largest > smallest)
            {
                // Subtracts one mass unit per missing peak before interpolating; for example
                // smallest 100, largest 300, inputMass 202 and peakIndex 2 give (202 - 2 - 100) /
                // 200 = 0.5.
                displacementRatio = (float)(inputMass - (peakIndex * 1.0f) - smallest) / (largest - smallest);
            }
            Dictionary<byte, float> averageCount =  new Dictionary<byte, float>();
            foreach(var element in elementBounds)
            {
                string chemicalElementName = element.Element;
                // Deuterium, bracketed isotope labels and single-isotope elements add nothing to
                // the isotope pattern shape, so they are left out of the averaged composition.
                if(chemicalElementName == "D" || chemicalElementName[0] == '[') continue;
                byte atomicNumber = PeriodicTable.GetAtomicNumber(chemicalElementName);
                if (PeriodicTable.GetIsotopeCount(atomicNumber) == 1) continue;

                // Interpolates each element's count by the same ratio; with a ratio of 0.5, bounds
                // 0 to 10 give 5.
                float adjustment = element.MinCount + displacementRatio * (element.MaxCount - element.MinCount);
                averageCount.Add(atomicNumber, adjustment);
            }
            IsotopePatternCalculator.IsotopePatternCalculatorAlgebra ipc = new IsotopePatternCalculator.IsotopePatternCalculatorAlgebra(
                averageCount, peakIndex + peaks.Length, 0, new IsotopePatternCalculator.IsotopePatternCalculatorParameters());
            PeakList calculatedPeaks = ipc.Peaks;
            
            double totalI = 0.0;
            double deltaM = 0.0;
            // The bound keeps i + peakIndex inside the calculated peaks; observed m/z values are
            // multiplied by the charge count to get masses.
            for (int i = 0; i < Math.Min(peaks.Length, calculatedPeaks.Length - peakIndex); ++i)
            {
                var intensity = peaks[i].Intensity;
                var mass = peaks[i].Location * chargeCount;
                deltaM += intensity * (mass - calculatedPeaks[i + peakIndex].Location);
                totalI += intensity;
            }
            deltaM /= totalI;
            // Returns the first observed mass minus the intensity-weighted mean gap between
            // observed peaks and the calculated peaks that follow the missing front.
            return (float)(peaks[0].Location * chargeCount - deltaM);
        }
        private static ClusterInfo PadMissingPeaks( int missingPeakCount, double inputMass, ICollection<ElementBounds> elementBounds, ClusterInfo cluster,
            out double correctedMass)
        {
            // The offset is treated as the mass distance from the missing front to the first
            // observed peak. It is taken from the input mass, and the spacing of the padded peaks
            // is that offset divided by the count; an offset of 2.0 with 2 missing peaks gives a
            // spacing of 1.0.
            float monoisotopicMassOffsetAtFront = GetExpectedMassOffset(inputMass, missingPeakCount, cluster.Peaks, Math.Abs(cluster.IonSpecies.Z), elementBounds);
            correctedMass = inputMass - monoisotopicMassOffsetAtFront;
            float spcing = monoisotopicMassOffsetAtFront / missingPeakCount;

            ClusterInfo retVal = new ClusterInfo();;
            retVal.IonSpecies = cluster.IonSpecies;
            // Padded peaks start at the m/z of the corrected lowest-isotope mass for the same ion
            // species.
            double newStartMz = retVal.IonSpecies.CalculateLowestIsotopeMZ(correctedMass);
            int newLength = missingPeakCount + cluster.Peaks.Length;
            SpectralPeak[] newPeaks = new SpectralPeak[newLength];
            // The front peaks get zero height so they mark positions only; the observed peaks
            // follow them unchanged.
            for (int i = 0; i < missingPeakCount; i++)
            {//rewrite at out(m)[i]->in(m)[i]
                newPeaks[i] = new SpectralPeak(newStartMz + i*spcing, 0.0f);
            }
            for (int i = missingPeakCount; i < newLength; i++)
            {//rewrite at out(m)[i]->in(m)[i]
                Peak peak = cluster.Peaks[i - missingPeakCount];
                newPeaks[i] = new SpectralPeak(peak.Location, peak.Height);
            }
            retVal.Peaks =  new PeakList(newPeaks);
            return retVal;
        }

        private static RangeInt EstimateMissingPeakCount(out ElementBounds[] bounds, double neutralMass, MassIsotopeChoice massChoice, float massAccuracy,
            float relativeIntensityAccuracy, UserParameters parameters, float[] peakHeights, byte multimerNumer, IonSpecies species)
        {
            // Bounds start as null so the out parameter is assigned on the early returns.
            bounds = null;
            if (peakHeights == null) return RangeInt.InvalidValue;

            // Always uses the Profile isotope constraint, whatever the formula generation rules
            // are.
            ElementBoundsTightener tightener = new ElementBoundsTightener(neutralMass, massChoice, massAccuracy,  peakHeights, multimerNumer, relativeIntensityAccuracy, species, parameters.FormulaGenerationRules, RelationshipTightener.IsotopeConstraintChoice.Profile);
            bounds = tightener.Tighten(parameters.ElementBounds, m_tracker);
            if (bounds == null) return RangeInt.InvalidValue;
            
            // The tightener must have run Tighten before it can report the leading peak count.
            return tightener.GetMissingLeadingPeakCount();
        }
        
        /// <summary>
        /// Tightens and loose constraints based on various signals found, and finally generates putative formulas that meet the criterias
        /// </summary>
        /// <param name="neutralMass"></param>
        /// <param name="massAccuracy"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private static List<IComposition> Process(double neutralMass, MassIsotopeChoice massChoice, 
            float massAccuracy, UserParameters parameters, float relativeIntensityAccuracy, IonSpecies species, CompoundElectronState requiredState, ClusterInfo  cluster, float[] peakHeights, byte multimerNumer, int maxFormulaCountForMassMatching, double[] massAccuracyCoeffients,
            bool useAveragedMz,         float minScore, int maxFormulaCountAtEnd, bool findOneOnly)
        {
            // The bound tightening here and the generation and scoring below share m_tracker and
            // must run in this order.
            ElementBounds[] bounds = PreSearchProcess(neutralMass, massChoice, massAccuracy, relativeIntensityAccuracy, peakHeights, multimerNumer, species, parameters);//step 1~2
            if(bounds==null)
                return null;
            return InSearchAndPostSearchProcess(neutralMass, massChoice, massAccuracy, parameters, bounds, useAveragedMz, false, 
                 maxFormulaCountForMassMatching, cluster, requiredState, minScore, massAccuracyCoeffients, maxFormulaCountAtEnd, findOneOnly); 
        }
        private static ElementBounds[] PreSearchProcess(double neutralMass, MassIsotopeChoice massChoice, 
            float massAccuracy, float relativeIntensityAccuracy, float[] peakHeights, byte multimerNumer, IonSpecies species, UserParameters parameters)
        {
            // Switching the formula generation rules off also weakens the isotope-profile
            // constraint used when tightening bounds.
            var isotopeProfileLimiterChoice = (parameters.FormulaGenerationRules == FormulaGenerationRules.Off)?RelationshipTightener.IsotopeConstraintChoice.Weak: RelationshipTightener.IsotopeConstraintChoice.Profile;
            ElementBoundsTightener tightener = new ElementBoundsTightener(neutralMass, massChoice, massAccuracy,  peakHeights, multimerNumer, relativeIntensityAccuracy, species, parameters.FormulaGenerationRules, isotopeProfileLimiterChoice);
            return tightener.Tighten(parameters.ElementBounds, m_tracker);
        }
        private static List<IComposition> InSearchAndPostSearchProcess(double neutralMass, 
            MassIsotopeChoice massChoice, float massAccuracy, UserParameters parameters, ElementBounds[] constituentElementBounds,
             bool useAveragedMz, bool useNewSpacingScre, int maxFormulaCountForMassMatching, ClusterInfo cluster, CompoundElectronState requiredState,
            float minScore, double[] massAccuracyCoeffients, int maxFormulaCountAtEnd ,bool findOneOnly)
        {
            // Any category other than the three listed leaves superAtom null when it is handed to
            // MassMatcher.
            ISuperAtoms superAtom = null;
            switch (parameters.ElementCategory)
            {
            case ElementCategory.ChemicalElement:
                superAtom = new ElementaryAtoms( parameters.FormulaGenerationRules, parameters.ApplyDBConfirming, m_tracker);
                break;
            case ElementCategory.AminoAcid:
                superAtom = new AminoAcidAtoms();
                break;
            case ElementCategory.RNA:
                superAtom = new RnaAtoms();
                break;
            }
            MassMatcher matcher = new MassMatcher(neutralMass, massChoice, massAccuracy,
               constituentElementBounds, requiredState, parameters.FormulaGenerationRules, m_tracker, superAtom, maxFormulaCountForMassMatching, findOneOnly);
            List<IComposition> compositions = matcher.Compositions;
            // In find-one mode the raw matches are returned unscored, which may be null.
            if (findOneOnly)
                return compositions;
            if (compositions == null)
                return null;
            IsotopeScoreAssigner assigner = null;
            int nClusterPeaks = 0;
            // Without a cluster there is no assigner and nClusterPeaks stays 0, so scoring uses
            // mass only and the cutoff phase is skipped.
            if(cluster !=null)
            {
                assigner = CreateScoreAssigner(cluster, (short)cluster.IonSpecies.Z, massAccuracyCoeffients, parameters);
                //to limit to lower scored compositions, we need the number of formulas that are significantly related to the cluster
                //ie theyr above the floor. but simplify for now with try set as num peaks - 1.
                if(cluster.Peaks!=null)
                    nClusterPeaks = cluster.Peaks.Length;
            }
            return ScoreAndFilter(compositions, neutralMass, massChoice, massAccuracy, useAveragedMz, useNewSpacingScre, assigner, minScore, 
                parameters.DoAbsoluteScoring, parameters.MassScoreWeight, parameters.IntensityScoreWeight, parameters.SpacingScoreWeight, m_tracker, nClusterPeaks, maxFormulaCountAtEnd);
       }    
        /// <summary>
        /// On a duplicate key, the key is shrunk by a factor of 1 - 1e-12 until it is free, which
        /// ranks the newer entry just ahead; 0.2 becomes 0.1999999999998. A key of 0.0 (a perfect
        /// score) cannot shrink, so it is moved up by Count * 1e-12 instead.
        /// </summary>
        private static void CollisionAvoidingAdd(SortedList<double, IInternalComposition> list, double key, IInternalComposition composition)
        {
            try
            {
                list.Add(key, composition);
            }
            catch (ArgumentException)
            {
                do 
                {
                    key *=  0.999999999999;
                    if(key == 0.0)
                    {
                        key += list.Count * 1e-12;
                    }
                }while (list.ContainsKey(key));

                list.Add(key, composition);
            }
        }

        /// <summary>
        /// Stores the three partial scores, then combines them into a single matching score. For
        /// example mass 0.9, intensity 0.8 and spacing 0.5 with unit weights give 0.733 as an
        /// absolute score and 0.36 as a relative product.
        /// </summary>
        private static void DoFullScoring(IInternalComposition composition, double observedMass, MassIsotopeChoice massChoice, 
            float massAccuracy, bool useAveragedMz, bool useNewSpacingScore, bool doAbsoluteScore, float mWt, float iWt, float sWt,
            IsotopeScoreAssigner assigner, ITargetFormulaTracker tracker, out float scoreMass, out float matchingScore)
        {
            matchingScore = 0.0f;
            scoreMass = 0.0f;
            float scoreIntensity, scoreSpacing;
            GetScores(composition, observedMass, massChoice, massAccuracy, useAveragedMz, useNewSpacingScore, assigner, tracker, out scoreMass, out scoreIntensity,
                out scoreSpacing);
            composition.SetScoreDetail(scoreMass, scoreIntensity, scoreSpacing);
            if (doAbsoluteScore)
            {
                matchingScore = (mWt * scoreMass + iWt * scoreIntensity + sWt * scoreSpacing) / (mWt + iWt + sWt);
            }
            else
            {
                matchingScore = scoreMass * scoreIntensity*scoreSpacing;
            }
            // reject formulas for which there is no close intensitiy match at the high end of the isotope pattern
            if (null != assigner && null != assigner.ClusterInfo && null != assigner.ClusterInfo.Peaks && assigner.ClusterInfo.Peaks.Length > 1 && scoreIntensity < 0.05f)
            {
                matchingScore = 0;
            }
            composition.SetMatchingScore(matchingScore);
        }

        private static void GetScores(IInternalComposition composition, double observedMass, MassIsotopeChoice massChoice,
            float massAccuracy, bool useAveragedMz, bool useNewSpacingScore, IsotopeScoreAssigner asigner, ITargetFormulaTracker tracker, 
            out float scoreMass, out float scoreIntensity, out float scoreSpacing)
        {
            scoreMass = 0.0f;
            double massError = double.NaN;
            // Mass error is measured from the lowest-isotope or the monoisotopic mass, as chosen;
            // any other choice leaves it NaN.
            if( !useAveragedMz)
            {
                switch(massChoice)
                {
                case MassIsotopeChoice.LowestMassIsotope:
                    massError = composition.LowestIsotopeMass - observedMass;
                    break;
                case MassIsotopeChoice.MonoisotopicMass:
                    massError = composition.MonoisotopicMass - observedMass;
                    break;
                }
                scoreMass = ScoreFromMass(massAccuracy, massError);
            }
            scoreIntensity = 1.0f;
            scoreSpacing = 1.0f;
            if (asigner != null)
            {
                // With averaged m/z, the assigner's first output replaces the mass score; without
                // an assigner, the mass score stays 0 in that mode.
                asigner.ScoreIt(composition, useAveragedMz, useNewSpacingScore, out float unused, out scoreIntensity, out scoreSpacing);
                if(useAveragedMz)
                    scoreMass =  unused;
                if (tracker != null)
                {
                    tracker.FullyScoredFormulas += 1;
                }
            }
            else
            {
                // Without an assigner, intensity and spacing stay 1 and only the mass error is
                // recorded, with NaN for the other errors.
                composition.IsotopePatternIonSpecies = null;
                composition.SetErrors((float)massError, float.NaN, float.NaN, float.NaN);
            }
        }
       
        private static float ScoreFromMass(float massAccuracy, double massError)
        {
            // Gives a Gaussian-shaped score from the error in tolerance units: an error of 0 gives
            // 1, and an error equal to massAccuracy gives exp(-1), about 0.37, before padding.
            double norm = massError / massAccuracy;
            float probDenisty = (float)(Math.Exp(-norm*norm));
            //loss due to approximation
            return CommonAlgorithms.Probability.GetPaddedProbabilityDensity(probDenisty, 0.0f);
        }
    }
}
