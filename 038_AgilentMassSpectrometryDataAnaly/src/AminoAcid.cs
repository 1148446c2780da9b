namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Holds one amino acid's name, one- and three-letter symbols, formula and item type. Each
	/// property locks this instance on its own, so reading two properties is not atomic unless the
	/// caller locks the instance too.
	/// </summary>
	public class AminoAcid : IAminoAcid
	{
		private string strName;
		private string strSymbolSingleLetter;
		private string strSymbolThreeLetter;
		private string strFormula;
		private E_ITEMTYPE eType;

		/// <summary>
		/// Constructor
		/// </summary>
		public AminoAcid()
		{
			// Empty strings, not null, so a default-built instance can be read and compared
			// without null checks.
			strName = "";
			strSymbolSingleLetter = "";
			strSymbolThreeLetter = "";
			strFormula = "";
			eType = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="szName">The full name of this amino acid</param>
		/// <param name="szSymbolSingleLetter">The single letter symbol of this amino acid</param>
		/// <param name="szSymbolThreeLetter">The three letter symbol of this amino acid</param>
		/// <param name="szFormula">The formula of this amino acid</param>
		/// <param name="eType">The item type of this amino acid (static or user type).</param>
		public AminoAcid( string szName,
						  string szSymbolSingleLetter,
						  string szSymbolThreeLetter,
						  string szFormula,
						  E_ITEMTYPE eType )
		{
			// string.Copy throws on null, so every string argument must be non-null.
			strName = string.Copy(szName);
			strSymbolSingleLetter = string.Copy(szSymbolSingleLetter);
			strSymbolThreeLetter  = string.Copy(szSymbolThreeLetter);
			strFormula = string.Copy(szFormula);
			this.eType = eType;
		}

		/// <summary>
		/// (Read/Write) The full name of this amino acid
		/// </summary>
		public string AminoAcidName
		{ 
			get { lock ( this ) { return strName; } } 
            // A null value throws from string.Copy and the stored name stays unchanged.
            set { lock ( this ) { strName = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The single letter symbol of this amino acid
		/// </summary>
		public string AminoAcidSingleLetterSymbol
		{ 
			get { lock ( this ) { return strSymbolSingleLetter; } }
			set { lock ( this ) { strSymbolSingleLetter = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The three letter symbol of this amino acid
		/// </summary>
		public string AminoAcidThreeLetterSymbol
		{ 
			get { lock ( this ) { return strSymbolThreeLetter; } }
			set { lock ( this ) { strSymbolThreeLetter = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The formula of this amino acid
		/// </summary>
		public string AminoAcidFormula
		{ 
			get { lock ( this ) { return strFormula; } }
			set { lock ( this ) { strFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The item type of this amino acid (static or user type).
		/// </summary>
		public E_ITEMTYPE AminoAcidType 
		{ 
			get { lock ( this ) { return eType; } } 
			set { lock ( this ) { eType = value; } }
		}
	}
}
