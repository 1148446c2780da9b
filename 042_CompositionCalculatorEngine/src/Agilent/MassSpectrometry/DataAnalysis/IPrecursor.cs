namespace Agilent.MassSpectrometry.DataAnalysis
{
	public interface IPrecursor: IComposition
	{
		IProduct[] FragmentList{get;}
		float ProductFittingScore {get;} // ProductFittingScore is a weighted sum of the FittingScore of products highly related to this precursor for all products. 
		float TotalProductAbundance {get;} // Sum of Abundance of product ions highly related to this precursor for all products. MS1 forms a part of total product abundance. 
		/// <summary>
		/// Combines the composition scores with the product fitting score and abundance.
		/// </summary>
		float OverallScore {get;} // wighted sum of the above five sorces.

		/// <summary>
		/// Share of product ions explained by this precursor.
		/// </summary>
		float PercetageProductExplained { get;}
	}
}
