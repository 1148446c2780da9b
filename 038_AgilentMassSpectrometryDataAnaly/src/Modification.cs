namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// One modification: name, loss and gain formulas, specificity, and mono and average delta
	/// masses. ModificationCollection.Contains compares four of these string fields, not the
	/// masses.
	/// </summary>
	public class Modification : IModification
	{
		private string strName;
		private string strLossFormula;
		private string strGainFormula;
		private string strSpecificity;
		private double  dblDeltaMass;
		private double  dblDeltaAvgMass;
		private E_ITEMTYPE eType;

		/// <summary>
		/// Constructor
		/// </summary>
		public Modification()
		{
			// All strings start empty, never null, so Contains can compare a default instance.
			strName = "";
			strLossFormula = "";
			strGainFormula = "";
			strSpecificity = "";
			dblDeltaMass = (double) 0;
			dblDeltaAvgMass = (double) 0;
			eType = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="szName">The name of this Modification</param>
		/// <param name="szLossFormula">The loss formula of this Modification</param>
		/// <param name="szGainFormula">The gain formula of this Modification</param>
		/// <param name="szSepcificity">The specificity of this Modification</param>
		/// <param name="dDeltaMass">The delta mono mass of this Modification</param>
		/// <param name="dDeltaAvgMass">The delta average mass of this Modification</param>
		/// <param name="eType">The item type of this product ion (static or user type).</param>
		public Modification( string   szName,
							 string   szLossFormula,
							 string   szGainFormula,
							 string   szSepcificity,
							 double   dDeltaMass,
							 double   dDeltaAvgMass,
							 E_ITEMTYPE eType )
		{
			strName = string.Copy(szName);
			strLossFormula = string.Copy(szLossFormula);
			strGainFormula = string.Copy(szGainFormula);
			// The constructor rejects a null specificity through string.Copy, but the
			// ModificationSpecificity setter stores null without complaint.
			strSpecificity = string.Copy(szSepcificity);
			dblDeltaMass = dDeltaMass;
			dblDeltaAvgMass = dDeltaAvgMass;
			this.eType = eType;
		}

		/// <summary>
		/// Returns a clone of this instance
		/// </summary>
		/// <returns></returns>
		public Modification Clone()
		{
			// Each getter takes the lock separately, so a clone made while another thread writes
			// can mix old and new values. The constructor copies every string, so the clone shares
			// no field state with this instance.
			return new Modification(this.ModificationName,
									this.ModificationLossFormula,
									this.ModificationGainFormula,
									this.ModificationSpecificity,
									this.ModificationDeltaMass,
									this.ModificationDeltaAvgMass,
									this.ModificationType);
		}

		/// <summary>
		/// (Read/Write) The name of this Modification
		/// </summary>
		public string ModificationName
		{ 
			get { lock ( this ) { return strName; } }
			set { lock ( this ) { strName = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The loss formula of this Modification
		/// </summary>
		public string ModificationLossFormula
		{ 
			get { lock ( this ) { return strLossFormula; } }
			set { lock ( this ) { strLossFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The gain formula of this Modification
		/// </summary>
		public string ModificationGainFormula
		{
			get { lock ( this ) { return strGainFormula; } }
			set { lock ( this ) { strGainFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The specificity of this Modification
		/// </summary>
		public string ModificationSpecificity
		{
			get { lock ( this ) { return strSpecificity; } }
			// This setter stores the value as given, so null is accepted here, unlike the other
			// string setters.
			set { lock ( this ) { strSpecificity = value; } }
		}
		
		/// <summary>
		/// (Read/Write) The delta mono mass of this Modification
		/// </summary>
		public double  ModificationDeltaMass
		{
			// Mono delta mass; the average delta is kept separately and is not derived from it.
			get { lock ( this ) { return dblDeltaMass; } }
			set { lock ( this ) { dblDeltaMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The delta average mass of this Modification
		/// </summary>
		public double ModificationDeltaAvgMass
		{
			get { lock ( this ) { return dblDeltaAvgMass; } }
			set { lock ( this ) { dblDeltaAvgMass = value; } }
		}

		/// <summary>
		/// (Read/Write) The item type of this Modification (static or user type).
		/// </summary>
		public E_ITEMTYPE ModificationType 
		{ 
			// Clone copies this type as well, so a clone keeps the same static or user
			// classification.
			get { lock ( this ) { return eType; } }
			set { lock ( this ) { eType = value; } }
		}
	}
}
