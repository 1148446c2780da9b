/*
 * Chains the bound-tightening steps for one target mass. A chemistry-and-mass constrainer is
 * always built, plus at most one isotope constrainer picked by IsotopeConstraintChoice, and none
 * when no isotope heights are given. Tighten runs these in a fixed order, passing the same bounds
 * array by reference through each. The isotope steps are skipped once bounds becomes null, which
 * marks an infeasible set. After each step that tightened, an optional tracker is checked, so a
 * known target formula that a step excluded gets a message naming that step.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
    class RelationshipTightener
    {
        /// <summary>
        /// Weak is an alias of A1A2Ratio, so both choose the ratio-based IsotopeConstrainer.
        /// </summary>
        public enum IsotopeConstraintChoice
        {
            None,
            A1A2Ratio,
            Weak = A1A2Ratio,
            Profile
        }

        ChemistryAndMassConstrainer m_chemistryAndMassConstrainer;
        IsotopeConstrainer m_isotopeConstrainer;
        IsotopeProfileConstrainer m_isotopeProfileConstrainer;
        FormulaGenerationRules m_rules;

        public RelationshipTightener(double targetMass, MassIsotopeChoice massChoice, float massError, 
            float[] isotopeHeights, byte multiperNumber, float relativeIntensityAccuracy, FormulaGenerationRules rules, 
            IsotopeConstraintChoice useIsotopeConstraint)
        {
            m_rules = rules;
            m_chemistryAndMassConstrainer = new ChemistryAndMassConstrainer(targetMass, massChoice, massError, m_rules);
            // Without heights, both isotope constrainers stay null whatever useIsotopeConstraint
            // says.
            if (isotopeHeights != null)
            {
                m_isotopeConstrainer = null;
                m_isotopeProfileConstrainer = null;
                switch (useIsotopeConstraint)
                {
                    case IsotopeConstraintChoice.None:
                        break;
                    case IsotopeConstraintChoice.A1A2Ratio:
                        m_isotopeConstrainer = new IsotopeConstrainer(isotopeHeights, relativeIntensityAccuracy, multiperNumber, targetMass, massChoice, m_rules, massError);
                        break;
                    case IsotopeConstraintChoice.Profile:
                        m_isotopeProfileConstrainer = new IsotopeProfileConstrainer(isotopeHeights, relativeIntensityAccuracy, multiperNumber, targetMass); 
                        break;
                    default:
                        // Reached only for a value cast from an integer outside the enum.
                        throw new System.Exception("bug");
                }
            }
        }
        public bool Tighten(ref ElementBounds[] bounds, ITargetFormulaTracker tracker)
        {
            // The chemistry-and-mass step always runs first, so the isotope steps work on bounds
            // it has already narrowed.
            bool bChemMathTightened = m_chemistryAndMassConstrainer.Tighten(ref bounds);
            if (bChemMathTightened)
                ValidateCurrentLimits(tracker, bounds, "ChemMath");

            if (bounds != null && m_isotopeConstrainer != null)
            {
                bool isoRulesTightened = m_isotopeConstrainer.Tighten(ref bounds);
                if (isoRulesTightened)
                    ValidateCurrentLimits(tracker, bounds, "IsoRules");
                // Using |= keeps a true result from an earlier step, so the return value reports
                // whether any step tightened.
                bChemMathTightened |= isoRulesTightened;
            }
            if (bounds != null && m_isotopeProfileConstrainer != null)
            {
                bool isoProfileRulesTightened = m_isotopeProfileConstrainer.Tighten(ref bounds);
                if (isoProfileRulesTightened)
                    ValidateCurrentLimits(tracker, bounds, "IsoProfileRules");
                bChemMathTightened |= isoProfileRulesTightened;
            }
            return bChemMathTightened;
        }
        /// <summary>
        /// Only the profile constrainer can estimate missing leading peaks; without it the result
        /// is InvalidValue.
        /// </summary>
        public Mathematics.RangeInt GetMissingLeadingPeakCount(ElementBounds[] bounds)
        {
            if (m_isotopeProfileConstrainer == null)
                return Mathematics.RangeInt.InvalidValue;
            return m_isotopeProfileConstrainer.GetMissingLeadingPeakCount(bounds);
        }
        /// <summary>
        /// Compares the tracker's target formula with the current bounds and records each reason
        /// the formula no longer fits, prefixed by msgPfx. A formula element missing from bounds,
        /// or a count outside its range, adds one message and ends the check. An element absent
        /// from the formula with a positive minimum adds a message, and checking continues.
        /// </summary>
        private void ValidateCurrentLimits(ITargetFormulaTracker tracker, ElementBounds[] bounds, string msgPfx)
        {
            // All elements we have seen in bounds, must have a value between min and max.
            if (tracker == null)
                return;
            if (tracker.ParsedFormula == null)
                return;
            Dictionary<string, int> parsedFormula = tracker.ParsedFormula;
            foreach (KeyValuePair<string, int> pair in parsedFormula)
            {
                // All elements we have seen in parsedFormula must be permitted
                bool found = false;
                for (int i = 0; i < bounds.Length; i++)
                {
                    if (bounds[i].Element == pair.Key)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    tracker.AppendMessage(string.Format("{0}: {1} not allowed", msgPfx, pair.Key));
                    return;
                }
            }
            for (int i = 0; i < bounds.Length; i++)
            {
                ElementBounds elBounds = bounds[i];
                // An element missing from the formula counts as zero, so only a positive minimum
                // rules the formula out.
                if (!parsedFormula.ContainsKey(elBounds.Element))
                {
                    if (elBounds.MinCount > 0)
                        tracker.AppendMessage(string.Format("{0}: {1} min = {2}", msgPfx, elBounds.Element, elBounds.MinCount));
                    continue;
                }
                int val = parsedFormula[elBounds.Element];
                if (val < elBounds.MinCount)
                {
                    tracker.AppendMessage(string.Format("{0}: {1} min = {2}", msgPfx, elBounds.Element, elBounds.MinCount));
                    return;
                }
                if (val > elBounds.MaxCount)
                {
                    tracker.AppendMessage(string.Format("{0}: {1} max = {2}", msgPfx, elBounds.Element, elBounds.MaxCount));
                    return;
                }
            }
        }
    }
}
