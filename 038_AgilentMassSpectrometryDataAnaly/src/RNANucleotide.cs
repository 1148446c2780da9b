/*
 * Stores a nucleotide's name, symbol, formula text and item type, exposing each through a property
 * whose getter and setter lock on the instance itself.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public class RNANucleotide : IRNANucleotide
	{
		private string strName;

		private string strSymbol;

		private string strFormula;

		private E_ITEMTYPE eType;

		/// <summary>
		/// Starts with empty strings and the unknown item type.
		/// </summary>
		public RNANucleotide()
		{
			strName = "";
			strSymbol = "";
			strFormula = "";
			eType = E_ITEMTYPE.ITEMTYPE_UNKNOWN;
		}

		/// <summary>
		/// All three strings must be non-null, because string.Copy throws ArgumentNullException on
		/// null.
		/// </summary>
		public RNANucleotide(string szName, string szSymbol, string szFormula, E_ITEMTYPE eType)
		{
			strName = string.Copy(szName);
			strSymbol = string.Copy(szSymbol);
			strFormula = string.Copy(szFormula);
			this.eType = eType;
		}

		public string RNANucleotideName
		{
			get
			{
				// Each accessor takes its own lock, so reading several properties in a row can mix
				// values from different updates.
				lock (this)
				{
					return strName;
				}
			}
			set
			{
				lock (this)
				{
					// A null value throws here, via string.Copy, and leaves the old name
					// unchanged.
					strName = string.Copy(value);
				}
			}
		}

		public string RNANucleotideSymbol
		{
			get
			{
				lock (this)
				{
					return strSymbol;
				}
			}
			set
			{
				lock (this)
				{
					strSymbol = string.Copy(value);
				}
			}
		}

		public string RNANucleotideFormula
		{
			get
			{
				lock (this)
				{
					return strFormula;
				}
			}
			set
			{
				lock (this)
				{
					strFormula = string.Copy(value);
				}
			}
		}

		public E_ITEMTYPE RNANucleotideType
		{
			get
			{
				lock (this)
				{
					return eType;
				}
			}
			set
			{
				lock (this)
				{
					eType = value;
				}
			}
		}
	}
}
