/*
 * Holds one observed product ion: its m/z, charge, abundance, lowest isotope mass, mass tolerance
 * and candidate formulae. Each candidate is scored by a Gaussian of its mass error measured
 * against the tolerance. FittingScore returns the score of the candidate whose mass lies nearest,
 * and TrimPooreFormulae uses that score to drop candidates scoring below 60% of it. Marking the
 * product not relevant forces FittingScore to zero.
 */
using System;
using System.Collections.Generic;

using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
	class Product : IProduct
	{
		#region Constructors and members
		/// <summary>
		/// massError is the tolerance that divides each mass difference in GetFittingScore, so it
		/// must be in the same units as LowestIsotopeMass.
		/// </summary>
		public Product(float massError)
		{
			m_massError = massError;
		}

		/// <summary>
		/// The copy gets its own array of formulae, and a null or empty list becomes an empty
		/// array.
		/// </summary>
		public Product(Product another)
		{
			m_lowestIsotopeMass = another.m_lowestIsotopeMass;
			m_observedMZ = another.m_observedMZ;
			m_z = another.m_z;
			m_abundance = another.m_abundance;
			m_massError = another.m_massError;
			m_relevantToPrecursor = another.m_relevantToPrecursor;
			if (another.m_possibleFormulae == null || another.m_possibleFormulae.Count == 0)
			{
				m_possibleFormulae = new string[0];
			}
			else
			{
				string[] formulae = new string[another.m_possibleFormulae.Count];
				another.m_possibleFormulae.CopyTo(formulae,0);
				m_possibleFormulae = formulae;
			}
		}

		/// <summary>
		/// Products start relevant, and clearing this flag makes FittingScore return 0.
		/// </summary>
		bool m_relevantToPrecursor = true;
		#endregion

		#region IProduct Members

		public bool Relevant
		{
			get
			{
				return m_relevantToPrecursor;
			}
			set
			{
				m_relevantToPrecursor = value;
			}
		}

		public float MassAccuracy
		{
			get { return m_massError; }
		}

		public double LowestIsotopeMass
		{
			get
			{
				return m_lowestIsotopeMass;
			}
			set
			{
				m_lowestIsotopeMass = value;
			}
		}

		public double ObservedMZ
		{
			get
			{
				return m_observedMZ;
			}
			set
			{
				m_observedMZ = value;
			}
		}

		public short Z
		{
			get
			{
				return m_z;
			}
			set
			{
				m_z = value;
			}
		}

		public float Abundance
		{
			get
			{
				return m_abundance;
			}
			set
			{
				m_abundance = value;
			}
		}

		public float FittingScore
		{
			get
			{
				if (!m_relevantToPrecursor)
				{
					return 0;
				}

				// calc the closest formula
				string closestFormula = null;
				double minError = Double.MaxValue;
				foreach (string formula in m_possibleFormulae)
				{
					Molecule m = Molecule.Parse(formula);
					double error = Math.Abs(m.LowestIsotopeMass - m_lowestIsotopeMass);
					// The strict comparison keeps the first of several equally close formulae.
					if (minError > error)
					{
						minError = error;
						closestFormula = formula;
					}
				}

				// Then calc the score
				if (closestFormula == null)
				{
					return 0;
				}

				return GetFittingScore(closestFormula);
			}
		}

		public void TrimPooreFormulae()
		{
			if (m_possibleFormulae == null || m_possibleFormulae.Count < 2)
			{
				return;
			}

			// With a best score of 80 the threshold is 48. When the product is not relevant,
			// FittingScore is 0, so every formula is kept.
			float threshold = (float)(FittingScore) * (0.6f); // 60% of the best score
			List<string> formulae = new List<string>();
			foreach (string formula in m_possibleFormulae)
			{
				float fittingScore = GetFittingScore(formula);
				if (fittingScore >= threshold)
				{
					formulae.Add(formula);
				}
			}

			m_possibleFormulae = formulae;
		}

		/// <summary>
		/// Computes 100·exp(-(Δ/tol)²), where Δ is the mass difference. An exact match scores 100.
		/// With Δ = 0.002 and a tolerance of 0.002, the ratio is 1 and the score is about 36.8. A Δ
		/// of twice the tolerance gives about 1.8.
		/// </summary>
		private float GetFittingScore(string formula)
		{
			Molecule m = Molecule.Parse(formula);

			double error = Math.Abs(m.LowestIsotopeMass - m_lowestIsotopeMass);
			error /= (m_massError * 1f);
			return 100.0f * (float)Math.Exp(-error * error);
		}

		public IList<string> PossibleFormulae
		{
			get
			{
				return m_possibleFormulae;
			}
			set
			{
				m_possibleFormulae = value;
			}
		}
		#endregion

		#region Data mem
		double m_lowestIsotopeMass;
		double m_observedMZ;
		short m_z;
		float m_abundance;
		IList<string> m_possibleFormulae;

		float m_massError;
		#endregion
	}
}
