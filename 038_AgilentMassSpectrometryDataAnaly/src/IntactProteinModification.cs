namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Class used when predicting Modification for a protein
	/// </summary>
	public class IntactProteinModification : IIntactProteinModification
	{
		string strModName;
		int iMaxLimit;

		/// <summary>
		/// Constructor
		/// </summary>
		public IntactProteinModification()
		{
			strModName = "";
			iMaxLimit = 0;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="modName">The name of the modification</param>
		/// <param name="maxLimit">The maximum number of this modification allowed</param>
		public IntactProteinModification(string modName, int maxLimit)
		{
			// Stored as given, with no null or range check, so a null name or a negative limit is
			// kept.
			strModName = modName;
			iMaxLimit = maxLimit;
		}

		/// <summary>
		/// The name of the modification
		/// </summary>
		public string ModName
		{ 
			get { lock ( this ) { return strModName; } }
			// Null throws here, though the constructor accepts null.
			set { lock ( this ) { strModName = string.Copy(value); } }
		}
		
		/// <summary>
		/// The maximum number of this modification allowed
		/// </summary>
		public int MaxLimit
		{ 
			get { lock ( this ) { return iMaxLimit; } }
			set { lock ( this ) { iMaxLimit = value; } }
		}
	}
}
