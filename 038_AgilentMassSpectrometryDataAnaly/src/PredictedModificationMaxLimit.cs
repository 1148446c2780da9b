namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Class used when predicting Modification for a protein or a protein digest
	/// </summary>
	public class PredictedModificationMaxLimit : IPredictedModificationMaxLimit
	{
		int iProteinMaxLimit;
		int iProteinDigestMaxLimit;

		/// <summary>
		/// Constructor
		/// </summary>
		public PredictedModificationMaxLimit()
		{
			// Both limits default to 0.
			iProteinMaxLimit = 0;
			iProteinDigestMaxLimit = 0;
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="proteinMaxLimit">The maximum number of Modifications allowed for proteins.</param>
		/// <param name="proteinDigestMaxLimit">The maximum number of Modifications allowed for protein digests.</param>
		public PredictedModificationMaxLimit(int proteinMaxLimit,
											 int proteinDigestMaxLimit)
		{
			// Neither value is range-checked, so negative limits are stored unchanged.
			iProteinMaxLimit = proteinMaxLimit;
			iProteinDigestMaxLimit = proteinDigestMaxLimit;
		}

		/// <summary>
		/// (Read/Write) The maximum number of Modifications allowed for proteins.
		/// </summary>
		public int ProteinMaxLimit
		{ 
			// Each limit is locked on its own, so reading both is not atomic unless the caller
			// locks the instance.
			get { lock ( this ) { return iProteinMaxLimit; } }
			set { lock ( this ) { iProteinMaxLimit = value; } }
		}
		
		/// <summary>
		/// (Read/Write) The maximum number of Modifications allowed for protein digests.
		/// </summary>
		public int ProteinDigestMaxLimit
		{ 
			get { lock ( this ) { return iProteinDigestMaxLimit; } }
			set { lock ( this ) { iProteinDigestMaxLimit = value; } }
		}
	}
}
