/*
 * Represents a candidate made of residues (super atoms) rather than chemical elements. Its formula
 * and masses are computed once, in the constructor, using the supplied ISuperAtoms dictionary.
 * Several members are fixed values: no isotope pattern, no ion species, DBE 0, isotope scores of
 * 100, and never a target. MassScore returns the matching score.
 */
namespace CompositionCalculatorEngine
{
    using Agilent.MassSpectrometry.DataAnalysis;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    internal class PolymerComposition : IComposition, IInternalComposition
    {
        private float m_matchingScore;
        private SortedList<string, int> m_composition;
        private ISuperAtoms m_elementDictionary;
        private double m_lowestIsotopeMass;
        private double m_monoisotopicMass;
        private string m_formula;
        /// <summary>
        /// This stays NaN until SetErrors is called, so LowestIsotopeMassFromData is NaN before
        /// then.
        /// </summary>
        private double m_mzError = double.NaN;

        /// <summary>
        /// The list is stored by reference, not copied. The formula joins the keys in SortedList
        /// order and appends a count only when it is above 1, so {A:1, G:3} gives "AG3". Each mass
        /// starts from the termini mass and adds count × residue mass for every key. A count of 0
        /// adds no mass, and no count is written after its symbol.
        /// </summary>
        public PolymerComposition(SortedList<string, int> elementList, ISuperAtoms elementDictionary)
        {
            this.m_formula = string.Empty;
            this.m_composition = elementList;
            this.m_elementDictionary = elementDictionary;
            this.m_lowestIsotopeMass = elementDictionary.GetTerminiMass(MassIsotopeChoice.LowestIsotopeMass);
            this.m_monoisotopicMass = elementDictionary.GetTerminiMass(MassIsotopeChoice.MonoisotopicMass);
            foreach (string key in elementList.Keys)
            {
                string component = key;
                int componentCount = elementList[key];
                if (componentCount > 1)
                {
                    component = component + componentCount;
                }
                this.m_formula = this.m_formula + component;
                this.m_lowestIsotopeMass += componentCount * elementDictionary.GetMass(key, MassIsotopeChoice.LowestIsotopeMass);
                this.m_monoisotopicMass += componentCount * elementDictionary.GetMass(key, MassIsotopeChoice.MonoisotopicMass);
            }
        }

        /// <summary>
        /// Score details are discarded. Only the value given to SetMatchingScore is kept.
        /// </summary>
        public void SetScoreDetail(float monoMassScore, float intensityPatternScore, float mzSpacingScore)
        {
        }

        /// <summary>
        /// Of the four errors, only the averaged m/z error is kept.
        /// </summary>
        public void SetErrors(float averagedMzError, float heightError, float s1Error, float s2Error)
        {
            this.m_mzError = averagedMzError;
        }

        public void SetMatchingScore(float v)
        {
            this.m_matchingScore = v;
        }

        public float DoubleBondEquivalent
        {
            get
            {
                return 0.0f;
            }
        }

        public IsotopePattern IsotopePattern
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public IIonSpeciesDetails IsotopePatternIonSpecies
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string Formula
        {
            get
            {
                return this.m_formula;
            }
        }

        public double MonoisotopicMass
        {
            get
            {
                return this.m_monoisotopicMass;
            }
        }

        public double LowestIsotopeMass
        {
            get
            {
                return this.m_lowestIsotopeMass;
            }
        }

        public double LowestIsotopeMassFromData
        {
            get
            {
                // A candidate of residues has no isotope-pattern ion species, so the charge is taken as 1.
                int lowestIsotopePatternCharge = 1;
                // With a mass of 1000.5 and an error of 0.002, this returns 1000.498.
                return (this.m_lowestIsotopeMass - (this.m_mzError * lowestIsotopePatternCharge));
            }
        }

        public float MatchingScore
        {
            get
            {
                return this.m_matchingScore;
            }
        }

        public float MassScore
        {
            get
            {
                // This returns the overall matching score, because no separate mass score is
                // stored.
                return this.m_matchingScore;
            }
        }

        public float IsotopeIntensityScore
        {
            get
            {
                // Residue candidates carry no isotope pattern, so both isotope scores report a
                // fixed 100.
                return 100f;
            }
        }

        public float IsotopeSpacingScore
        {
            get
            {
                return 100f;
            }
        }

        public bool IsTarget
        {
            get
            {
                return false;
            }
            // The assigned value is ignored, and IsTarget always reads false.
            set
            {
            }
        }
    }
}
