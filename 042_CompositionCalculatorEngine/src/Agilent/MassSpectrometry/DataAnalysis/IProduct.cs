using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	public interface IProduct
	{
		double ObservedMZ {get;} // observed, real, m/z of the product ion
		short Z {get;}
		float Abundance {get;} // observed fragment abundance. May be 0 when IObservedPeakList is unavailable

		IList<string> PossibleFormulae { get;} // Product formulae we can find using this and/or neighbour m/z or m/z pairs

		/// <summary>
		/// When false, the product was not tied to the precursor and its fitting score is treated
		/// as 0.
		/// </summary>
		bool Relevant { get;}
	}
}
