namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// One cross-link: name, loss and gain formulas, specificity, and delta masses. It has the same
	/// layout as Modification but no Clone method.
	/// </summary>
	public class Link : ILink
	{
		private string strName;
		private string strLossFormula;
		private string strGainFormula;
		private string strSpecificity;
		private double dblDeltaMass;
		private double dblDeltaAvgMass;
		private E_ITEMTYPE eType;

		/// <summary>
		/// Constructor
		/// </summary>
		public Link()
		{
			// Strings start empty rather than null.
			strName = "";
			strLossFormula = "";
			strGainFormula = "";
			strSpecificity = "";
			dblDeltaMass = (double) 0.0;
			dblDeltaAvgMass = (double) 0.0;
			eType = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="szName">The name of this aminoAcid link</param>
		/// <param name="szLossFormula">The loss formula of this aminoAcid link</param>
		/// <param name="szGainFormula">The gain formula of this aminoAcid link</param>
		/// <param name="szSepcificity">The specificity of this aminoAcid link</param>
		/// <param name="dDeltaMass">The delta mass of this aminoAcid link</param>
		/// <param name="dDeltaAvgMass">The delta average mass of this aminoAcid link</param>
		/// <param name="eType">The item type of this aminoAcid link (static or user type).</param>
		public Link( string szName,
					 string szLossFormula,
					 string szGainFormula,
					 string szSepcificity,
					 double dDeltaMass,
					 double dDeltaAvgMass,
					 E_ITEMTYPE eType )
		{
			// string.Copy throws on null, so every string argument except the masses must be
			// non-null.
			strName = string.Copy(szName);
			strLossFormula = string.Copy(szLossFormula);
			strGainFormula = string.Copy(szGainFormula);
			strSpecificity = string.Copy(szSepcificity);
			dblDeltaMass = dDeltaMass;
			dblDeltaAvgMass = dDeltaAvgMass;
			this.eType = eType;
		}

		/// <summary>
		/// (Read/Write) The name of this link
		/// </summary>
		public string LinkName
		{ 
			get { lock ( this ) { return strName; } }
			set { lock ( this ) { strName = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The loss formula of this link
		/// </summary>
		public string LinkLossFormula
		{ 
			get { lock ( this ) { return strLossFormula; } }
			set { lock ( this ) { strLossFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The gain formula of this link
		/// </summary>
		public string LinkGainFormula
		{
			get { lock ( this ) { return strGainFormula; } }
			set { lock ( this ) { strGainFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The specificity of this link
		/// </summary>
		public string LinkSpecificity
		{
			get { lock ( this ) { return strSpecificity; } }
			// Unlike the other string setters, this one stores the value without copying, so null
			// is accepted.
			set { lock ( this ) { strSpecificity = value; } }
		}
		
		/// <summary>
		/// (Read/Write) The delta mass of this link
		/// </summary>
		public double LinkDeltaMass
		{
			// Delta mono mass; the average delta is stored independently and is not computed from
			// it.
			get { lock ( this ) { return dblDeltaMass; } }
			set { lock ( this ) { dblDeltaMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The delta average mass of this link
		/// </summary>
		public double LinkDeltaAvgMass
		{
			get { lock ( this ) { return dblDeltaAvgMass; } }
			set { lock ( this ) { dblDeltaAvgMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The item type of this link (static or user type).
		/// </summary>
		public E_ITEMTYPE LinkType 
		{ 
			get { lock ( this ) { return eType; } }
			set { lock ( this ) { eType = value; } }
		}
	}
}
