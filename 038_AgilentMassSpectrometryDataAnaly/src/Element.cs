namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Holds one element's name, symbol and three masses. Every property locks this instance, so a
	/// caller locking the same object can read several properties as one consistent set.
	/// </summary>
	public class Element : IElement
	{
		private string strName;
		private string strSymbol;
		private double  dblAvgMass;
		private double  dblMonoMass;
		private double  dblApexMass;
		private E_ITEMTYPE eType;
		/// <summary>
		/// Class version for de/serialization
		/// </summary>
		private readonly int m_version = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		public Element()
		{
			// The default constructor starts every string as empty rather than null, so the
			// getters never return null until a caller assigns one.
			strName = "";
			strSymbol = "";
			dblAvgMass = (double)0;
			dblMonoMass = (double)0;
			dblApexMass = (double)0;
			// Zero is whatever E_ITEMTYPE member has the value 0, even if no member is declared
			// with it.
			eType = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="szName">The full name of this elment</param>
		/// <param name="szSymbol">The symbol of this element</param>
		/// <param name="dAvgMass">The average mass of this element</param>
		/// <param name="dMonoMass">The mono mass of this element</param>
		/// <param name="dApexMass">The apex mass of this element</param>
		/// <param name="eType">The item type of this element (static or user type).</param>
		public Element( string szName,
						string szSymbol,
						double  dAvgMass,
						double  dMonoMass,
						double  dApexMass,
						E_ITEMTYPE eType )
		{
			// string.Copy throws ArgumentNullException on null, so a null name or symbol fails
			// here instead of being stored.
			strName        = string.Copy(szName);
			strSymbol      = string.Copy(szSymbol);
			dblAvgMass     = dAvgMass;
			dblMonoMass    = dMonoMass;
			dblApexMass    = dApexMass;
			this.eType     = eType;
		}

		/// <summary>
		/// (Read/Write) The full name of this elment
		/// </summary>
		public string ElementName
		{ 
			get { lock ( this ) { return strName; } }
			// Assigning null throws from string.Copy and leaves the old name in place.
			set { lock ( this ) { strName = string.Copy(value); } }
		}

		/// <summary>
		/// (Read/Write) The symbol of this element
		/// </summary>
		public string ElementSymbol
		{
			get { lock ( this ) { return strSymbol; } }
			set { lock ( this ) { strSymbol = string.Copy(value); } }
		}

		/// <summary>
		/// (Read/Write) The average mass of this element
		/// </summary>
		public double ElementAvgMass
		{ 
			get { lock ( this ) { return dblAvgMass; } }
			set { lock ( this ) { dblAvgMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The mono mass of this element
		/// </summary>
		public double ElementMonoMass
		{ 
			get { lock ( this ) { return dblMonoMass; } }
			set { lock ( this ) { dblMonoMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The apex mass of this element
		/// </summary>
		public double ElementApexMass
		{ 
			get { lock ( this ) { return dblApexMass; } }
			set { lock ( this ) { dblApexMass = value; } }
		}
		
		/// <summary>
		/// (Read/Write) The item type of this element (static or user type).
		/// </summary>
		public E_ITEMTYPE ElemetType 
		{ 
			// The property name is spelled ElemetType; callers and the interface bind to that
			// spelling, so renaming it breaks them.
			get { lock ( this ) { return eType; } }
			set { lock ( this ) { eType = value; } }
		}		
	}
}
