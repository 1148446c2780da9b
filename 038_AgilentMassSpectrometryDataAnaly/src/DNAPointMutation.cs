namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// This class represents a DNA point mutation.
	/// </summary>
	public class DNAPointMutation : IDNAPointMutation
	{
		private string        strFromAA;    // from-amino acid name
		private string        strToAA;      // to-amino acid name
		private E_ITEMTYPE    eType;
		
		/// <summary>
		/// The constructor
		/// </summary>
		public DNAPointMutation()
		{
			strFromAA = "";
			strToAA = "";
			eType = (E_ITEMTYPE)0;
		}

		/// <summary>
		/// The constructor
		/// </summary>
		public DNAPointMutation( string        szFromAA,    // from-amino acid name
								 string        szToAA,      // to-amino acid name
								 E_ITEMTYPE    eType)
		{
			// Unlike the setters, the constructor stores the names as given, so null is accepted
			// here. A later setter call with null throws.
			this.strFromAA = szFromAA;
			this.strToAA = szToAA;
			this.eType = eType;
		}

		/// <summary>
		/// (Read/Write) from-amino acid name
		/// </summary>
		public string FromAA
		{ 
			get { lock ( this ) { return strFromAA; } }
			// string.Copy throws on null, so a name set after construction must be non-null.
			set { lock ( this ) { strFromAA = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) to-amino acid name
		/// </summary>
		public string ToAA
		{ 
			get { lock ( this ) { return strToAA; } }
			set { lock ( this ) { strToAA = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) contain the type of the static data
		/// </summary>
		public E_ITEMTYPE DNAMutationType
		{ 
			get { lock ( this ) { return eType; } }
			set { lock ( this ) { eType = value; } }
		}		
	}
}
