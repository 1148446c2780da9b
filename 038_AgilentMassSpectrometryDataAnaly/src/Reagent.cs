namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// A digestion reagent: name, cleavage rule, and N- and C-terminal gain and loss formulas. All
	/// formulas are strings, although the constructor docs name them as amounts.
	/// </summary>
	public class Reagent : IReagent
	{
		private string strName;
		private string strCleavageRule;
		private string strNGainFormula;
		private string strCGainFormula;
		private string strNLossFormula;
		private string strCLossFormula;
		private E_ITEMTYPE eType;

		/// <summary>
		/// Constructor
		/// </summary>
		public Reagent()
		{
			// All six strings start empty, never null.
			strName = "";
			strCleavageRule = "";
			strNGainFormula = "";
			strCGainFormula = "";
			strNLossFormula = "";
			strCLossFormula = "";
			eType = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="szName">The name of this reagent</param>
		/// <param name="szCleavageRule">The cleavage rule of this regent</param>
		/// <param name="dNGain">The amount of N-Gain of this regent</param>
		/// <param name="dCGain">The amount of C-Gain of this regent</param>
		/// <param name="dNLoss">The amount of N-Loss of this regent</param>
		/// <param name="dCLoss">The amount of C-Loss of this regent</param>
		/// <param name="eType">The item type of this regent (static or user type).</param>
		public Reagent( string szName,
						string szCleavageRule,
						string szNGainFormula,
						string szCGainFormula,
						string szNLossFormula,
						string szCLossFormula,
						E_ITEMTYPE eType )
		{
			// Each string argument goes through string.Copy, so a null one throws
			// ArgumentNullException before the object is usable.
			strName = string.Copy(szName);
			strCleavageRule  = string.Copy(szCleavageRule);
			strNGainFormula = string.Copy(szNGainFormula);
			strCGainFormula = string.Copy(szCGainFormula);
			strNLossFormula = string.Copy(szNLossFormula);
			strCLossFormula = string.Copy(szCLossFormula);
			this.eType = eType;
		}

		/// <summary>
		/// (Read/Write) The name of this reagent
		/// </summary>
		public string ReagentName
		{ 
			get { lock ( this ) { return strName; } }
			set { lock ( this ) { strName = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The cleavage rule of this regent
		/// </summary>
		public string ReagentCleavageRule
		{ 
			get { lock ( this ) { return strCleavageRule; } }
			// A null cleavage rule throws and keeps the previous rule.
			set { lock ( this ) { strCleavageRule = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The amount of N-Gain of this regent
		/// </summary>
		public string ReagentNGainFormula
		{
			// Each property locks this instance separately. A caller that needs the N and C
			// formulas to match must lock the reagent itself.
			get { lock ( this ) { return strNGainFormula; } }
			set { lock ( this ) { strNGainFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The amount of C-Gain of this regent
		/// </summary>
		public string ReagentCGainFormula
		{
			get { lock ( this ) { return strCGainFormula; } }
			set { lock ( this ) { strCGainFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The amount of N-Loss of this regent
		/// </summary>
		public string ReagentNLossFormula
		{
			get { lock ( this ) { return strNLossFormula; } }
			set { lock ( this ) { strNLossFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The amount of C-Loss of this regent
		/// </summary>
		public string ReagentCLossFormula
		{
			get { lock ( this ) { return strCLossFormula; } }
			set { lock ( this ) { strCLossFormula = string.Copy(value); } }
		}
		
		/// <summary>
		/// (Read/Write) The item type of this regent (static or user type).
		/// </summary>
		public E_ITEMTYPE ReagentType 
		{ 
			// Item type, read and written under the same lock as the strings.
			get { lock ( this ) { return eType; } } 
			set { lock ( this ) { eType = value; } }
		}
	}
}
