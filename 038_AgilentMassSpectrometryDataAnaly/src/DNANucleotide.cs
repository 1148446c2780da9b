namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// This class represents a DNA Nucleotide.
	/// </summary>
	public class DNANucleotide : IDNANucleotide
	{
		private string        strName;     
		private string        strSymbol;   
		private string        strFormula;  
		private E_ITEMTYPE	  eType;
		
		/// <summary>
		/// The constructor
		/// </summary>
		public DNANucleotide()
		{
			// Strings start empty rather than null, and the type starts as whatever member has the
			// value 0.
			strName = "";
			strSymbol = "";
			strFormula = "";
			eType = (E_ITEMTYPE)0;
		}

		/// <summary>
		/// The constructor
		/// </summary>
		public DNANucleotide( string        szName,
							  string        szSymbol,
							  string        szFormula,
							  E_ITEMTYPE    eType)
		{
			// string.Copy throws on null, so every string argument must be non-null.
			strName = string.Copy(szName);
			strSymbol = string.Copy(szSymbol);
			strFormula = string.Copy(szFormula);
			this.eType = eType;
		}

		/// <summary>
		/// (Read/Write) the full name of this DNA nucleotide
		/// </summary>
		public string DNANucleotideName
		{ 
			get { lock ( this ) { return strName; } } 
            // A null value throws from string.Copy, leaving the old name unchanged.
            set { lock ( this ) { strName = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) the symbol of this DNA nucleotide
		/// </summary>
		public string DNANucleotideSymbol
		{ 
			get { lock ( this ) { return strSymbol; } }
			set { lock ( this ) { strSymbol = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) the formula of this DNA nucleotide
		/// </summary>
		public string DNANucleotideFormula
		{ 
			// The formula is kept as text and is not parsed or checked here.
			get { lock ( this ) { return strFormula; } }
			set { lock ( this ) { strFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The item type of this DNA nucleotide (static or user type).
		/// </summary>
		public E_ITEMTYPE DNANucleotideType 
		{ 
			get { lock ( this ) { return eType; } } 
			set { lock ( this ) { eType = value; } }
		}		
	}
}
