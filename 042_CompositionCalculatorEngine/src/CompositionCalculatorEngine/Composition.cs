/*
 * Represents one candidate elemental formula, built on a Molecule, together with the scores and
 * errors that the search attaches to it afterwards. Equality and hashing both go through the
 * Formula string, so two candidates with the same formula count as duplicates. The nested Comparer
 * orders candidates by MatchingScore, highest first.
 */
namespace CompositionCalculatorEngine
{
    using Agilent.MassSpectrometry.DataAnalysis;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    internal class Composition : IComposition, IInternalComposition
    {
        private Molecule m_molecule;
        private float m_matchingScore;
        private float m_monoMassScore;
        private float m_intensityPatternScore;
        private float m_mzSpacingScore;
        private IsotopePattern m_isotopePattern;
        private IIonSpeciesDetails m_lsotopePatternIonSpecies;
        private bool m_isTgt;
        private float m_averageMzError;
        private float m_heightError;
        private float m_s1Error;
        private float m_s2Error;

        /// <summary>
        /// Each key and its count are added to a new Molecule. A new candidate always starts as not
        /// a target.
        /// </summary>
        internal Composition(SortedList<string, int> elementList)
        {
            this.m_molecule = new Molecule();
            foreach (string key in elementList.Keys)
            {
                this.m_molecule.AddElements(key, elementList[key]);
            }
            this.m_isTgt = false;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a Composition becomes null here, so the comparison below
            // returns false.
            Composition isotope = obj as Composition;
            return this.Equals(isotope);
        }

        public static bool operator ==(Composition ion1, Composition ion2)
        {
            // The reference check comes first, so two nulls are equal. After it, a null on the
            // left means only one side is null.
            if ((object)ion1 == (object)ion2)
            {
                return true;
            }
            if ((object)ion1 == null)
            {
                return false;
            }
            return ion1.Equals(ion2);
        }

        public static bool operator !=(Composition ion1, Composition ion2)
        {
            return !(ion1 == ion2);
        }

        public override int GetHashCode()
        {
            // The hash comes from Formula, so it stays consistent with Equals. Because of this,
            // the molecule should not change while the object is a key in a hashed collection.
            return this.Formula.GetHashCode();
        }

        public bool Equals(Composition another)
        {
            if ((object)another == null)
            {
                return false;
            }
            return this.Formula.Equals(another.Formula);
        }

        /// <summary>
        /// The search stores these values here, and the error and score properties below read them
        /// back.
        /// </summary>
        public void SetErrors(float averageMzError, float heightError, float s1Error, float s2Error)
        {
            this.m_averageMzError = averageMzError;
            this.m_heightError = heightError;
            this.m_s1Error = s1Error;
            this.m_s2Error = s2Error;
        }

        public void SetScoreDetail(float monoMassScore, float intensityPatternScore, float mzSpacingScore)
        {
            this.m_monoMassScore = monoMassScore;
            this.m_intensityPatternScore = intensityPatternScore;
            this.m_mzSpacingScore = mzSpacingScore;
        }

        public IsotopePattern IsotopePattern
        {
            get
            {
                return this.m_isotopePattern;
            }
            set
            {
                this.m_isotopePattern = value;
            }
        }

        public IIonSpeciesDetails IsotopePatternIonSpecies
        {
            get
            {
                return this.m_lsotopePatternIonSpecies;
            }
            set
            {
                this.m_lsotopePatternIonSpecies = value;
            }
        }

        public double LowestIsotopeMass
        {
            get
            {
                return this.m_molecule.LowestIsotopeMass;
            }
        }

        public double MonoisotopicMass
        {
            get
            {
                return this.m_molecule.MonoisotopicMass;
            }
        }

        /// <summary>
        /// Takes the charge as the absolute value of the ion species' ElectronCount, using 1 when
        /// there is no species or the count is 0. It then removes the averaged m/z error scaled by
        /// that charge. For example, with ElectronCount -2, LowestIsotopeMass 500.0 and an error of
        /// 0.001, the result is 500.0 - 0.002 = 499.998.
        /// </summary>
        public double LowestIsotopeMassFromData
        {
            get
            {
                int zProvided = 1;
                if ((object)this.m_lsotopePatternIonSpecies != null)
                {
                    zProvided = -this.m_lsotopePatternIonSpecies.ElectronCount;
                    if (zProvided < 0)
                    {
                        zProvided = -zProvided;
                    }
                    if (zProvided == 0)
                    {
                        zProvided = 1;
                    }
                }
                return (this.LowestIsotopeMass - (this.m_averageMzError * zProvided));
            }
        }

        public float DoubleBondEquivalent
        {
            get
            {
                return this.m_molecule.DoubleBondEquivalent;
            }
        }

        public string Formula
        {
            get
            {
                return this.m_molecule.Formula;
            }
        }

        public Molecule Molecule
        {
            get
            {
                return this.m_molecule;
            }
        }

        public float MatchingScore
        {
            get
            {
                return this.m_matchingScore;
            }
        }

        public void SetMatchingScore(float score)
        {
            this.m_matchingScore = score;
        }

        public bool IsTarget
        {
            get
            {
                return this.m_isTgt;
            }
            set
            {
                this.m_isTgt = value;
            }
        }

        public float AveragedMzError
        {
            get
            {
                return this.m_averageMzError;
            }
        }

        public float HeightError
        {
            get
            {
                return this.m_heightError;
            }
        }

        public float S1Error
        {
            get
            {
                return this.m_s1Error;
            }
        }

        public float S2Error
        {
            get
            {
                return this.m_s2Error;
            }
        }

        public float MassScore
        {
            get
            {
                return this.m_monoMassScore;
            }
        }

        public float IsotopeIntensityScore
        {
            get
            {
                return this.m_intensityPatternScore;
            }
        }

        public float IsotopeSpacingScore
        {
            get
            {
                return this.m_mzSpacingScore;
            }
        }

        internal class Comparer : IComparer<IComposition>, IComparer
        {
            /// <summary>
            /// Both arguments are cast directly, so an object that does not implement IComposition
            /// throws here.
            /// </summary>
            public int Compare(object o1, object o2)
            {
                IComposition i1 = (IComposition) o1;
                IComposition i2 = (IComposition) o2;
                return this.Compare(i1, i2);
            }

            /// <summary>
            /// Returns the negated ascending result, so a higher score sorts first. For scores 90
            /// and 80, ret is 1 and the method returns -1, which puts 90 ahead. Equal scores, or a
            /// NaN score, return 0.
            /// </summary>
            public int Compare(IComposition c1, IComposition c2)
            {
                if ((object)c1 == (object)c2)
                {
                    return 0;
                }
                float score1 = c1.MatchingScore;
                float score2 = c2.MatchingScore;
                int ret = 0;
                if (score1 < score2)
                {
                    ret = -1;
                }
                else if (score1 > score2)
                {
                    ret = 1;
                }
                return -ret;
            }
        }
    }
}
